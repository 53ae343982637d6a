/*
 * Serializable mutable integer pair; the parameterless constructor gives (0, 0).
 */
using System;

[Serializable]
public class Int2
{
    public int x;
    public int y;
    public Int2(int _x, int _y)
    {
        x = _x;
        y = _y;
    }

    public Int2()
    {
        x = 0;
        y = 0;
    }
}
