using UnityEngine;

/// <summary>
/// Kinds of sound effect that can be played.
/// </summary>
public enum AudioType
{
    btnclick,//按键
    jump,//动物跳跃
    Drop,//落地声音
    Coin,//收钱声音
    ThunderDrop//惊吓落体
}
