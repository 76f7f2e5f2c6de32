/*
 * Wraps Unity IAP as a lazily created singleton. Init registers every ProductName member as a
 * non-consumable product, and the store then calls back into OnInitialized; only after that can
 * BuyProduct and GetProdectPrice reach the controller. A completed purchase becomes a persisted
 * flag in GameGlobalFile plus a floating message. When the store is not yet initialised, a
 * caller's request starts initialisation instead of running, so the caller must call again later.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : IStoreListener 
{
	static IAPManager m_Instance;
	IStoreController m_Controller;
	IExtensionProvider m_Extensions;
	bool m_Inited;

	public IAPManager() 
	{
	
	}

	public static IAPManager Instance {
		get {
			if(m_Instance == null)
			{
				m_Instance = new IAPManager();
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Product ids are the enum member names, which is why ProcessPurchase can parse the id
		// back into ProductName.
		foreach (var n in System.Enum.GetNames(typeof(ProductName)))
		{
			builder.AddProduct(n, ProductType.NonConsumable);
		}

		UnityPurchasing.Initialize(this, builder);
	}
    	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_Controller = controller;
		m_Extensions = extensions;
		m_Inited = true;

		// The store window may be showing placeholder prices, so it is refreshed only if it exists
		// and is visible.
		Window_Store store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
		if(store != null && store.gameObject.activeInHierarchy)
		{
			store.RefreshPrice();
		}
	}
		
	public void OnInitializeFailed (InitializationFailureReason error)
	{
		m_Inited = false;
	}

	public void RestoreTransaction()
	{
		m_Extensions.GetExtension<IAppleExtensions> ().RestoreTransactions((result) => {
			if(result)
			{
				UIRoot.Instance.ShowFloat(LanguageID.TxtRestoreSuccess);
			}
			else
			{
				UIRoot.Instance.ShowFloat(LanguageID.TxtRestoreFailed);
			}
		});
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		AdManager.Instance.DelayPause(5);
		UIRoot.Instance.HideLoading();
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		ProcessPurchase(e.purchasedProduct.definition.id);
		AdManager.Instance.DelayPause(30);
		UIRoot.Instance.HideLoading();
		// Complete tells Unity IAP the purchase is fully handled, because the flag has already
		// been saved.
		return PurchaseProcessingResult.Complete;
	}

	private void ProcessPurchase(string productID)
	{
		ProductName n = (ProductName)System.Enum.Parse(typeof(ProductName), productID);
		// The member with value 0 unlocks hints. The stored value is the string "True", which is
		// read back with ToBool.
		if((int)n == 0)
		{
			GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGetHint, true.ToString());
			UIRoot.Instance.ShowFloat(LanguageID.BtnGetHint);
		}
		else if(n == ProductName.dohomework_removead)
		{
			GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyRemoveAD, true.ToString());
			UIRoot.Instance.ShowFloat(LanguageID.BtnRemoveAD);
		}
	}

	public void BuyProduct(string productID)
	{
		if(!m_Inited)
		{
			Init();
			return;
		}
		AdManager.Instance.DelayPause(30);
		m_Controller.InitiatePurchase(productID);
	}

	public string GetProdectPrice(string productID)
	{
		if(!m_Inited)
		{
			Init();
			return "Loading";
		}

	 	Product[] p = m_Controller.products.all;
		for(int i = 0; i < p.Length; i++)
		{
			if(p[i].definition.id.Equals(productID))
			{
				return p[i].metadata.localizedPriceString;
			}
		}
		return "Loading";
	}
}
