/// <summary>
/// The program's own strings and resource names are hidden behind ids. This table decodes none of
/// them: each id reads as its own decimal digits.
/// </summary>
internal static class StringTable
{
    internal static string aso(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
