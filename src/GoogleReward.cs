/// <summary>
/// Static entry points for reward videos; as shown, IsReady returns false and the other methods do
/// nothing.
/// </summary>
public class GoogleReward
{

    public static void Init()
    {
    }
    public static bool IsReady()
    {
        return false;
    }

    public static void LoadVideo()
    { }

    public static void ShowVideo(RewardCallBack handleVideo)
    {
                   
    }
}
