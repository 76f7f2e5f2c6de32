/*
 * Store window showing two products with their prices and passing purchase and restore clicks to
 * IAPManager. Product IDs are the ProductName member names, read once in Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Store : WindowBase
{
    private string[] m_ProductNames;

    public override void Init()
    {
        base.Init();

        m_ProductNames = System.Enum.GetNames(typeof(ProductName));
    }

    public override void OnOpen()
    {
        base.OnOpen();

        RefreshPrice();
    }

    public void RefreshPrice()
    {
        RefreshLanguage();
        // Texts 0 and 1 take the prices of the first and second ProductName members, in
        // declaration order.
        m_LnaguageTexts[0].text += " <color=orange> " + IAPManager.Instance.GetProdectPrice(m_ProductNames[0]) + "</color>";
        m_LnaguageTexts[1].text += " <color=orange> " + IAPManager.Instance.GetProdectPrice(m_ProductNames[1]) + "</color>";
    }

    public void Btn_Purchase(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // index must be 0 or 1; any other value throws IndexOutOfRangeException.
        IAPManager.Instance.BuyProduct(m_ProductNames[index]);
    }

    public void Btn_RestorePurchase()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        IAPManager.Instance.RestoreTransaction();
    }
}
