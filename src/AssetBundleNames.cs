/*
 * Asset bundle kinds that group game data, textures, prefabs, sounds and other assets.
 */
using UnityEngine;

/// <summary>
/// 资源包类型
/// </summary>
public enum AssetBundleNames
{
    gamedatas, //游戏数据
    textures, //纹理资料
    prefabs, //预制件
    sounds, //音频资料
    others, //其它类型
}
