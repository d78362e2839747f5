/*
 * Holds the character roster and which characters are unlocked. initPlayer first loads unlocked
 * ids from PlayerPrefs, then builds one PlayerData per entry of the parallel inspector lists, with
 * 1-based ids. Unlocking is granted by best score or bought with coins, and the unlocked ids are
 * saved as a '|'-separated string.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{
    private static PlayerManager _instance;
    public static PlayerManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// All six lists are read at the same index, so each needs at least as many entries as
    /// playerSpriteList.
    /// </summary>
    public List<Sprite> playerSpriteList;
    public List<Sprite> playerSpriteList2;
    public List<Sprite> playerSpriteList3;
    public List<string> pNameList;
    public List<int> unlockScore;
    public List<int> unlockCoin;
    private List<PlayerData> playerList = new List<PlayerData>();
    private List<int> unlockPlayerList = new List<int>();

    public static string KEY_SAVE_UNLOCKE_PLAYER = "KEY_SAVE_UNLOCKE_PLAYER";
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    public void initPlayer()
    {
        getUnlockPlayer();
        for (int i = playerSpriteList.Count, j = 0; j < i; j++)
        {
            PlayerData tPlayerData = new PlayerData();
            tPlayerData.id = j + 1;
            tPlayerData.unLocked = isunLocked(j + 1);
            tPlayerData.sprite1 = playerSpriteList[j];
            tPlayerData.sprite2 = playerSpriteList2[j];
            tPlayerData.sprite3 = playerSpriteList3[j];
            tPlayerData.name = pNameList[j];
            tPlayerData.unlockItem.needScore = unlockScore[j];
            tPlayerData.unlockItem.needCoin = unlockCoin[j];
            playerList.Add(tPlayerData);
        }
    }

    private void getUnlockPlayer()
    {
        string str = PlayerPrefs.GetString(KEY_SAVE_UNLOCKE_PLAYER, string.Empty);
        // With nothing saved, only character 1 is unlocked.
        if (str == string.Empty)
        {
            unlockPlayerList.Add(1);
        }
        else
        {
            // Example: '1|3|' splits into '1', '3' and a trailing empty entry that is skipped.
            string[] pid = str.Split('|');
            for (int i = 0; i < pid.Length; i++)
            {
                if (string.IsNullOrEmpty(pid[i]))
                    continue;
                unlockPlayerList.Add(int.Parse(pid[i]));
            }
        }


    }

    /// <summary>
    /// Returns null for an unknown id; UnlockPlayer and canUnlock use the result directly, so they
    /// need an existing id.
    /// </summary>
    public PlayerData getPlayerDataById(int id)
    {
        PlayerData r = null;
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].id == id)
            {
                r = playerList[i];
                break;
            }
        }
        return r;
    }

    public bool isunLocked(int id)
    {
        return unlockPlayerList.Contains(id);
    }

    public bool UnlockPlayer(int id)
    {
        PlayerData pd = getPlayerDataById(id);
        // Both tests are strict: a best score equal to needScore does not unlock and falls through
        // to the coin test. A score unlock costs nothing.
        if (GameControl.BestScore > pd.unlockItem.needScore)
        {
            unlock(pd);
            return true;
        }
        if (GameControl.TotalCoinNum > pd.unlockItem.needCoin)
        {
            // The TotalCoinNum setter persists the reduced total and raises OnGetAllCoin.
            GameControl.TotalCoinNum -= pd.unlockItem.needCoin;
            unlock(pd);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same tests as UnlockPlayer, without changing anything.
    /// </summary>
    public bool canUnlock(int id)
    {
        PlayerData pd = getPlayerDataById(id);
        if (GameControl.BestScore > pd.unlockItem.needScore)
        {
            return true;
        }
        if (GameControl.TotalCoinNum > pd.unlockItem.needCoin)
        {
            return true;
        }
        return false;
    }

    private void unlock(PlayerData pd)
    {
        pd.unLocked = true;
        unlockPlayerList.Add(pd.id);
        saveUnlock();

    }

    public void saveUnlock()
    {

        string temp = string.Empty;
        foreach (int id in unlockPlayerList)
        {
            // Each id is followed by '|', giving e.g. '1|3|'.
            temp = string.Format("{0}{1}|", temp, id);
        }
        PlayerPrefs.SetString(KEY_SAVE_UNLOCKE_PLAYER, temp);
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
