/*
 * Updates the HUD: the timer slider's value and the current round's coin count label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIControl : MonoBehaviour
{
    public Text CurGameCoin;
    public Slider slider;
    
    public void updateSlider(float f) {
        slider.value = f;
    }

    public void updateCoin(int coin)
    {
        CurGameCoin.text = string.Empty + coin;
    }
}
