/*
 * Wraps one reusable StringBuilder. Clear sets Length to zero, which keeps the buffer's capacity,
 * and ToString builds a new string on each call.
 */
using System.Text;

public class FastString
{
    private StringBuilder builder;

    public FastString(int capacity)
    {
        builder = new StringBuilder(capacity);
    }

    public void Clear()
    {
        builder.Length = 0;
    }

    public void Append(char value)
    {
        builder.Append(value);
    }

    public void Append(long value)
    {
        builder.Append(value);
    }

    public void Append(string value)
    {
        builder.Append(value);
    }

    public override string ToString()
    {
        return builder.ToString();
    }
}
