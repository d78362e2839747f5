using UnityEngine;
using UnityEngine.UI;
public class updateGamescore : MonoBehaviour {

    private Text m_scoreText;
    private string oldString;
    // Use this for initialization
    void Start () {
        m_scoreText = GetComponent<Text>();
        // The text set in the editor is kept as a suffix after the score, e.g. score 12 and suffix
        // " pts" give "12 pts".
        oldString = m_scoreText.text;
	}
	
	// Update is called once per frame
	void Update () {
        // Rebuilt every frame from the global score.
        m_scoreText.text = GameControl.Score.ToString() + oldString;  
	}
}
