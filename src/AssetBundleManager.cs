using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源管理: each bundle is opened once from the StreamingAssets folder.
/// </summary>
public class AssetBundleManager : MonoBehaviour 
{
	static AssetBundleManager m_Instance;
	Dictionary<AssetBundleNames, AssetBundle> m_BundleDic = new Dictionary<AssetBundleNames, AssetBundle>();

	public static AssetBundleManager Instance {
		get {
			if(m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<AssetBundleManager>();
			}
			return m_Instance;
		}
	}

	public T LoadAsset<T>(AssetBundleNames bundleName, string assetName) where T : Object
	{
		AssetBundle bundle = null;
		if(!m_BundleDic.TryGetValue(bundleName, out bundle))
		{
			bundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/" + bundleName.ToString());
			m_BundleDic.Add(bundleName, bundle);
		}
		return bundle.LoadAsset<T>(assetName);
	}
}
