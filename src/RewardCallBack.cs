/// <summary>
/// Callback that receives how a rewarded ad ended.
/// </summary>
public delegate void RewardCallBack(ShowResult result);
