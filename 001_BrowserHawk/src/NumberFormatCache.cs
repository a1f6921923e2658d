using System.Globalization;

internal partial class NumberFormatCache
{
    /// <summary>
    /// Shared across the whole AppDomain; stays null until something assigns it.
    /// </summary>
    private static NumberFormatInfo numberFormat;
}
