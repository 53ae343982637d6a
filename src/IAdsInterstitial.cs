/// <summary>
/// Interstitial ad source contract exposing init, request, readiness check and show.
/// </summary>
public interface IAdsInterstitial
{
    void Init();

    void Request();

    bool IsReady();

    void Show();
}
