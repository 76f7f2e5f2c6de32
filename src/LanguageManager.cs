/*
 * Loads localized text from the GameData_Language table into a key-to-text dictionary, one
 * language column at a time. Init picks the saved language, or one mapped from the system
 * language. ChangeLanguage cycles to the next language and saves the choice, and GetLanguage looks
 * up text by string or by LanguageID.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager 
{
	static LanguageManager m_Instance;
	public int m_LanguageNow{ get; private set;}
	Dictionary<string, string> m_LanguageDic = new Dictionary<string, string>();

	public LanguageManager() 
	{
	
	}

	public static LanguageManager Instance {
		get {
			if(m_Instance == null)
			{
				m_Instance = new LanguageManager();
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		int language = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLanguage, GetNowLanguage().ToString()).ToInt();
		InitLanguage(language);
	}

	public void ChangeLanguage()
	{
		m_LanguageNow++;
		// Cycles through columns 1 to 7, so 7 wraps to 1; the choice is saved before the table is
		// reloaded.
		if(m_LanguageNow > 7) m_LanguageNow = 1;
		GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLanguage, m_LanguageNow.ToString());
		InitLanguage(m_LanguageNow);
	}

	void InitLanguage(int language)
	{
		m_LanguageDic.Clear();
		TextAsset text = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "GameData_Language");
        GameDatas data = JsonUtility.FromJson<GameDatas>(text.text);
		for(int i = 0; i < data.Datas.Length; i++)
		{
			// Column 0 of each row is the key and column language holds the text, so language must
			// index an existing column. A duplicate key makes Add throw.
			m_LanguageDic.Add(data.Datas[i].Data[0], data.Datas[i].Data[language]);
		}
		m_LanguageNow = language;
	}

	public string GetLanguage(string languageID)
	{
		string value = string.Empty;
		// On a miss, TryGetValue sets value to null, so the method returns null after logging the
		// error.
		if(!m_LanguageDic.TryGetValue(languageID, out value))
		{
			Debug.LogError(string.Format("ID = {0} Language Not Found", languageID));
		}
		return value;
	}

	public string GetLanguage(LanguageID languageID)
	{
		return GetLanguage(((int)languageID).ToString());
	}

	public bool ContainsKey(string languageID)
	{
		return m_LanguageDic.ContainsKey(languageID);
	}

	 public int GetNowLanguage()
     {
     	switch (Application.systemLanguage)
        {
        	case SystemLanguage.ChineseSimplified:
        	case SystemLanguage.ChineseTraditional:
        	case SystemLanguage.Chinese:
                return 1;
            case SystemLanguage.English:
                return 2;
            case SystemLanguage.Japanese:
                return 3;
            case SystemLanguage.Korean:
                return 4;
            default:
                return 2;
        }
     }
}
