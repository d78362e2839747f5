/*
 * Drives the character shop screen. Show opens it on the currently selected character; next and
 * previous step the shown id by one and undo the step when no character has that id, so browsing
 * stops at both ends. The select button picks an unlocked character or tries to unlock a locked
 * one, and showPlayer redraws portrait, name, lock state, requirements and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManage : MonoBehaviour
{

    public Button nextBtn;
    public Button preBtn;
    public Button SelectBtn;
    public Text selectBtnText;
    public Image playerImage;
    public Text playerName;
    public GameObject unlocked;
    public GameObject locked;

    public GameObject needScoreObj;
    public Text needScoreText;
    public GameObject needCoinObj;
    public Text needCoinText;
    public GameObject needMoneyObj;
    public Text needMoneyText;

    private int curShowPlayerId;
    // Use this for initialization
    void Start()
    {
        init();
    }

    private void init()
    {
        nextBtn.onClick.AddListener(onNextClicked);
        preBtn.onClick.AddListener(onPreClicked);
        SelectBtn.onClick.AddListener(onSelectClicked);
    }

    public void Show()
    {
        curShowPlayerId = GameControl.CurSelectPlayerID;
        PlayerData pd = PlayerManager.Instance.getPlayerDataById(curShowPlayerId);

        if (pd != null)
        {
            showPlayer(pd);
        }
        else
        {
            Debug.LogError("canFind id::" + curShowPlayerId);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void onNextClicked()
    {
        Debug.LogError("++");
        curShowPlayerId++;
        PlayerData pd = PlayerManager.Instance.getPlayerDataById(curShowPlayerId);
        // Example: on the last id, next finds no data and steps back, leaving the view unchanged.
        if (pd == null)
        {
            curShowPlayerId--;
            return;
        }
        showPlayer(pd);
    }

    private void onPreClicked()
    {
        curShowPlayerId--;
        PlayerData pd = PlayerManager.Instance.getPlayerDataById(curShowPlayerId);
        if (pd == null)
        {
            curShowPlayerId++;
            return;
        }
        showPlayer(pd);
    }



    private void onSelectClicked()
    {
        Debug.LogError("selsel clicked");
        if (PlayerManager.Instance.isunLocked(curShowPlayerId))
        {
            // The setter persists the choice and applies it to the character before the button is
            // redrawn as Selected.
            GameControl.CurSelectPlayerID = curShowPlayerId;
            setUnlockStatue();
        }
        else
        {
            // On success the screen is redrawn; on failure nothing changes.
            unLockPlayer();
        }
    }

    private void showPlayer(PlayerData pd)
    {
        playerImage.sprite = pd.sprite1;
        playerName.text = pd.name;
        unlocked.SetActive(pd.unLocked);
        locked.SetActive(!pd.unLocked);
        if (!pd.unLocked)
        {
            // Each requirement row shows only for a positive value.
            needScoreObj.SetActive(pd.unlockItem.needScore > 0);
            needScoreText.text = string.Empty + pd.unlockItem.needScore;
            Debug.LogError(pd.unlockItem.needCoin);
            needCoinObj.SetActive(pd.unlockItem.needCoin > 0);
            needCoinText.text = string.Empty + pd.unlockItem.needCoin;
            needMoneyObj.SetActive(pd.unlockItem.needMoney > 0);
            needMoneyText.text = string.Empty + pd.unlockItem.needMoney;
        }


        if (!pd.unLocked)
        { 
            selectBtnText.text = "Unlock";
            // When canUnlock is false the button is disabled and its text greyed.
            SelectBtn.enabled = PlayerManager.Instance.canUnlock(pd.id);

            playerImage.color = Color.gray;
            selectBtnText.color = PlayerManager.Instance.canUnlock(pd.id) ? Color.white : Color.gray;
        }
        else
            setUnlockStatue();

    }

    private void unLockPlayer()
    {
        if (PlayerManager.Instance.UnlockPlayer(curShowPlayerId))
        {
            showPlayer(PlayerManager.Instance.getPlayerDataById(curShowPlayerId));
        }
    }

    private void setUnlockStatue()
    {
        selectBtnText.color = Color.white;
        selectBtnText.text = "Select";
        SelectBtn.enabled = true;
        playerImage.color = Color.white;
        // Uses curShowPlayerId, so callers must have it set to the shown character.
        if (curShowPlayerId == GameControl.CurSelectPlayerID)
        {
            selectBtnText.text = "Selected";
            SelectBtn.enabled = false;
        }
    }


}
