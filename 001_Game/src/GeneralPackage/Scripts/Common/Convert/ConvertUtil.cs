/*
 * Lenient string conversions that fall back to zero: a failed int or long parse, such as "12a" or
 * null, gives 0, and null or empty text becomes "0".
 */
namespace GeneralPackage.Scripts.Common.Convert
{
	public static class ConvertUtil
	{
		public static int ToInt(this string s)
		{
			if (!int.TryParse(s, out var val))
				return 0;

			return val;
		}

		public static long ToLong(this string s)
		{
			if (!long.TryParse(s, out var val))
				return 0;

			return val;
		}
		public static string ZeroIfEmpty(this string s)
		{
			return string.IsNullOrEmpty(s) ? "0" : s;
		}
	}
}
