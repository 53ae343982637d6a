/// <summary>
/// Single hook for an implementer to set up its observer listeners.
/// </summary>
public interface IListenObserver
{
    void InitListenObserver();
}
