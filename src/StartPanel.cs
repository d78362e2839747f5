/*
 * Shows head_ch only when GameControl detects a Chinese system language.
 */
using UnityEngine;

public class StartPanel : MonoBehaviour
{
    public GameObject head_ch;

    void Start()
    {
        head_ch.SetActive(GameControl.isLanguageChinese);
    }

    
}
