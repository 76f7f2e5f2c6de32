using UnityEngine;

/// <summary>
/// 游戏入口, the script of the boot scene: starts the managers and opens the level browser, and the
/// intro on a first run.
/// </summary>
public class GameManager : MonoBehaviour 
{
	public static GameManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if(Debug.isDebugBuild)
		{
			gameObject.AddComponent<FPSCounter>();
			gameObject.AddComponent<LogToScreen>();
		}
		Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot"));

		LanguageManager.Instance.Init();
		SoundManager.Instance.Init();
		WindowManager.Instance.Init();
		IAPManager.Instance.Init();
		AdManager.Instance.Init();

		SoundManager.Instance.PlayBGM(SoundName.bgm_main);
		WindowManager.Instance.OpenWindow<Window_Game>(WindowName.Window_Game);
		if(!GameDataManager.GetSerializeData(AppConst.GameGlobalFile, "NotFirstRun", string.Empty).ToBool())
		{
			WindowManager.Instance.OpenWindow<Window_Level000>(WindowName.Window_Level000);
		}
	}

	// 切到后台时暂停关卡, unless a store dialog or an ad asked for a delay
	void OnApplicationPause(bool pause)
	{
		if(!pause) return;
		Window_Game game = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
		if(game == null || game.m_LevelNow == null || AdManager.Instance.IsDelayPause()) return;
		WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
	}
}
