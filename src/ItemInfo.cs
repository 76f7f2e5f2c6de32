/*
 * Builds item data from a split text row, in order: the name, a sprite loaded from the textures
 * bundle, and the item type as a number.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfo
{
    public string m_ItemName;
    public ItemType m_ItemType;
    public Sprite m_Sprite;
    public ItemInfo(string[] infos)
    {
        m_ItemName = infos[0];
        m_Sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, infos[1]);
        m_ItemType = (ItemType)infos[2].ToInt();
    }
}
