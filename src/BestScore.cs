/*
 * Displays "BEST" followed by GameControl.BestScore, refreshing on enable and whenever the
 * best-score event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScore : MonoBehaviour
{
    public Text bestScore;

    private void Awake()
    {
        GameControl.OnGetBestScore += OnEnable;
    }

    private void OnDestroy()
    {
        GameControl.OnGetBestScore -= OnEnable;
    }

    private void OnEnable()
    {
        bestScore.text = "BEST " + GameControl.BestScore;
    }
}
