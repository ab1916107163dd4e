using System.Globalization;

namespace maplorer
{
	public class Tools
	{
		/// <summary>
		/// Reads a number written with a '.' decimal point, whatever the culture. An empty field
		/// gives 0; text that is no number throws a FormatException.
		/// </summary>
		public static double ParseString(string s)
		{
			if (s.Length == 0) return (0);
			return (double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture));
		} // ParseString
	} // Tools
} // namespace
