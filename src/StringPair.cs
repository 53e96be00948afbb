/*
 * Holds two separate mutable strings behind get/set method pairs; both stay null until set, and
 * the setters accept any value, null included.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

public sealed class StringPair
{
    /// <summary>
    /// Both fields are hidden from debugger variable windows, so their values appear there only by
    /// calling the getters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string first;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string second;
    public StringPair() {}

    public string GetFirst()
    {
        return this.first;
    }

    public void SetFirst(string value)
    {
        this.first = value;
    }

    public string GetSecond()
    {
        return this.second;
    }

    public void SetSecond(string value)
    {
        this.second = value;
    }
}
