/// <summary>
/// Notification kinds, common 0 and energy_full 1, used by TimePushNotify.
/// </summary>
public enum TypeNotify
{
    common,
    energy_full
}
