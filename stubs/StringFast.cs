// Stand-in for the StringFast text builder, which can't be had here: it hands on to StringBuilder.
using System.Text;

public class StringFast
{
    private readonly StringBuilder builder;

    public StringFast(int capacity)
    {
        builder = new StringBuilder(capacity);
    }

    /// <summary>
    /// Starts the text anew with the value.
    /// </summary>
    public StringFast S(object value)
    {
        builder.Clear();
        return A(value);
    }

    /// <summary>
    /// Appends the value.
    /// </summary>
    public StringFast A(object value)
    {
        builder.Append(value);
        return this;
    }

    public override string ToString()
    {
        return builder.ToString();
    }
}
