public enum VideoReason
{
    FreeDiamond,
    Continue,
    Reward,
    Daily
}
