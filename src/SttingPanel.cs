/*
 * A settings panel that mirrors AudioMgr's music and sound flags in two toggles and switches
 * between the settings page and the how-to-play page.
 */
using UnityEngine;
using UnityEngine.UI;
public class SttingPanel : MonoBehaviour {
    /// <summary>
    /// 介绍页
    /// </summary>
    public GameObject howtoplay;
    /// <summary>
    /// 设置页
    /// </summary>
    public GameObject setting;
    public Toggle MusicToggle;
    public Toggle soundToggle;
	// Use this for initialization
	void Start () {
        // Both listeners ignore the new value and only call AudioMgr's change methods.
        MusicToggle.onValueChanged.AddListener(delegate(bool value) {
         AudioMgr.Instance.ChangeMusicEnable();
        });
        soundToggle.onValueChanged.AddListener(delegate(bool value) {
            AudioMgr.Instance.ChangeSoundEnable();
        });
    }
    public void show()
    {
        setSoundState();
    }
    void setSoundState()
    {
        // Runs through show, so the toggles take AudioMgr's current flags each time the panel is
        // opened.
        MusicToggle.isOn = AudioMgr.Instance.isEnableMusic;
        soundToggle.isOn = AudioMgr.Instance.EnableSound;
    }
    public void OnHowToplayClicked()
    {
        howtoplay.SetActive(true);
        setting.SetActive(false);
    }
    public void onGetItClicked(){
        setting.SetActive(true);
        howtoplay.SetActive(false);
    }
}
