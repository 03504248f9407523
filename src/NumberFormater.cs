/*
 * Formats money with invariant culture, so separators don't depend on the machine; -1 gives
 * "$-1.00".
 */
namespace EvnoTra
{
    using System.Globalization;

    public static class NumberFormater
    {
        // 1234.5 with 2 decimals gives "$1,234.50".
        public static string Currency(double value, int decimals)
        {
            return "$" + value.ToString("N" + decimals, CultureInfo.InvariantCulture);
        }
    }
}
