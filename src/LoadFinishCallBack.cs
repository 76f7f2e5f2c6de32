/// <summary>
/// Signature for a callback that receives a loaded UnityEngine.Object asset.
/// </summary>
public delegate void LoadFinishCallBack(UnityEngine.Object asset);
