/*
 * Darkens the cloud sprite when GameControl signals thunder and brightens it back to white when
 * thunder ends; each change fades over 3 seconds after a 1-second delay.
 */
using DG.Tweening;
using UnityEngine;

public class CloudControl : MonoBehaviour
{
    public DOTweenAnimation doTween;

    private SpriteRenderer sprite;

    private void Start()
    {
        GameControl.onDisThunderEvent += delegate
        {
            recover();
        };
        GameControl.onDoThunderEvent += delegate
        {
            doThunder();
        };
        sprite = GetComponent<SpriteRenderer>();
    }

    private void doThunder()
    {
        // Dividing by 255 turns 0–255 channel values into Unity's 0–1 range, giving a gray of
        // about 0.21 at full opacity.
        sprite.DOColor(new Color(53f, 53f, 53f, 255f) / 255f, 3f).SetDelay(1f);
    }

    private void recover()
    {
        sprite.DOColor(Color.white, 3f).SetDelay(1f);
    }
}
