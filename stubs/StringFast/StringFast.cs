// Stand-in for StringFast, a string builder that reuses its buffer.
using System.Text;

public class StringFast
{
    private readonly StringBuilder builder;

    public StringFast(int initialCapacity) { builder = new StringBuilder(initialCapacity); }

    public StringFast Clear() { builder.Clear(); return this; }
    public StringFast Append(int value) { builder.Append(value); return this; }
    public StringFast Append(string value) { builder.Append(value); return this; }
    public override string ToString() { return builder.ToString(); }
}
