/// <summary>
/// One pool to fill before play: the pool key and how many objects to make.
/// </summary>
public class ObjectInit
{
    public int key;
    public int count;

    public ObjectInit(int key, int count)
    {
        this.key = key;
        this.count = count;
    }
}
