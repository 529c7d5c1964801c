// Stand-in for UnityEngine's ColorUtility (engine stand-in): TryParseHtmlString, as src/ calls it.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class ColorUtility
	{
		static readonly Dictionary<string, string> names = new Dictionary<string, string>
		{
			{ "red", "FF0000" }, { "cyan", "00FFFF" }, { "blue", "0000FF" }, { "darkblue", "0000A0" }, { "lightblue", "ADD8E6" },
			{ "purple", "800080" }, { "yellow", "FFFF00" }, { "lime", "00FF00" }, { "fuchsia", "FF00FF" }, { "white", "FFFFFF" },
			{ "silver", "C0C0C0" }, { "grey", "808080" }, { "black", "000000" }, { "orange", "FFA500" }, { "brown", "A52A2A" },
			{ "maroon", "800000" }, { "green", "008000" }, { "olive", "808000" }, { "navy", "000080" }, { "teal", "008080" },
			{ "aqua", "00FFFF" }, { "magenta", "FF00FF" },
		};

		// "#RGB", "#RGBA", "#RRGGBB" or "#RRGGBBAA" (alpha FF when left out), or one of Unity's colour names.
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = default;
			string hex;
			if (htmlString == null)
			{
				return false;
			}
			if (htmlString.StartsWith("#"))
			{
				hex = htmlString.Substring(1);
			}
			else if (!names.TryGetValue(htmlString.ToLowerInvariant(), out hex))
			{
				return false;
			}
			if (hex.Length == 3 || hex.Length == 4)
			{
				hex = string.Concat(System.Linq.Enumerable.Select(hex, c => new string(c, 2)));
			}
			if (hex.Length == 6)
			{
				hex += "FF";
			}
			if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v))
			{
				return false;
			}
			color = new Color((v >> 24) / 255f, (v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
			return true;
		}
	}
}
