/*
 * Shows the total coin count in a Text and refreshes it whenever the object is enabled or
 * GameControl reports a coin total change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AllCoin : MonoBehaviour
{
    public Text coinText;

    private void Awake()
    {
        // OnEnable doubles as the event handler, so the text also refreshes while the object is
        // inactive.
        GameControl.OnGetAllCoin += OnEnable;
    }

    private void OnDestroy()
    {
        GameControl.OnGetAllCoin -= OnEnable;
    }

    private void OnEnable()
    {
        string text = string.Empty + GameControl.TotalCoinNum;
        // Only the object named "startCoin" gets a trailing plus sign.
        if (name.Equals("startCoin"))
        {
            text += "+";
        }
        coinText.text = text;
    }
}
