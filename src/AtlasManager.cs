/*
 * Serves the item and races atlases by loading their prefab from Resources on every read, with no
 * cache. Each getter returns the prefab's UIAtlas, or null when the prefab is missing or has no
 * UIAtlas.
 */
using UnityEngine;

/// <summary>
/// 共用图集：物品图集（商品、礼物、充值的图标）和比赛图集，每次读取都从 Resources 载入；
/// 没有注册时为 null。
/// </summary>
public static class AtlasManager
{
    public const string ITEM_ATLAS_PATH = "Atlases/Atlas-Item";
    public const string RACES_ATLAS_PATH = "Atlases/Atlas-Races";

    public static UIAtlas itemAtlas
    {
        get
        {
            return Load(ITEM_ATLAS_PATH);
        }
    }

    public static UIAtlas racesAtlas
    {
        get
        {
            return Load(RACES_ATLAS_PATH);
        }
    }

    static UIAtlas Load(string path)
    {
        GameObject go = Resources.Load(path) as GameObject;
        return go == null ? null : go.GetComponent<UIAtlas>();
    }
}
