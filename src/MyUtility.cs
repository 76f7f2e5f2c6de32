/*
 * Small platform helpers. Shake and Share call static methods of a native Android class through
 * AndroidJavaClass.
 */
using UnityEngine;

public class MyUtility
{
    public static float ScreenScale()
    {
    	return 1f;
    }

    public static void Shake(int type = 1)
    {
        // Shaking is skipped when the saved KeyShake setting is false; a missing setting counts as
        // enabled.
        if(!GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyShake, true.ToString()).ToBool())
            return;
        using (AndroidJavaClass unityTool = new AndroidJavaClass("com.talletra.unitytool.UnityTool"))
        {
            unityTool.CallStatic("Shake");
        }
    }

    public static void Share()
    {
        string imagePath = Application.persistentDataPath + "/ScreenShot.jpg";
        using (AndroidJavaClass unityTool = new AndroidJavaClass("com.talletra.unitytool.UnityTool")) 
        {
            unityTool.CallStatic("Share", "", "", imagePath);
        }
    }
}
