/// <summary>
/// Callback that receives the loaded Unity asset once loading finishes.
/// </summary>
public delegate void LoadFinishCallBack(UnityEngine.Object Asset);
