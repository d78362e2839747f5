using UnityEngine;
using UnityEngine.UI;

public class LanguateHelp : MonoBehaviour {

    public Sprite[] spriteList;
	// Use this for initialization
	void Start () {
        Image img = GetComponent<Image>();
        if (img != null) {
            if (GameControl.isLanguageChinese) {
                // Index 1 holds the Chinese sprite and index 0 the default, so spriteList needs at
                // least two entries.
                img.sprite = spriteList[1];
            } else {
                img.sprite = spriteList[0];
            }
             img.SetNativeSize();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
