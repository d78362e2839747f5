/*
 * Holds a selectable player's sprites, prefab, name and lock flag, plus an UnlockItem with the
 * score, coin, purchase id and money requirements.
 */
using UnityEngine;
 [SerializeField]
 public struct UnlockItem
 {
     public int needScore;//解锁分数
     public int needCoin;//需要coin
     public string produceId;//对应的内购Id
     public int needMoney;

     public bool canUnlock()
     {
        return true;
     }
 }
 public class PlayerData
{
 public UnlockItem unlockItem;

 public int id;
 public bool unLocked = false;
 public Sprite sprite1;
 public Sprite sprite2;
 public Sprite sprite3;
 public GameObject prefab;
 public string name;
}
