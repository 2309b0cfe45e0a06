// Stand-in für die fremde Bibliothek MarkGwilliam.com.Framework.Convert, die kein Paketserver anbietet:
// nur das Mitglied, das Globals.URLDecode aufruft (Hex-Text hinein, sein Dezimalwert als Text heraus).
namespace MarkGwilliam.com.Framework.Convert
{
	public static class Converter
	{
		public static class HexToDec
		{
			public static string Convert(string hex)
			{
				return System.Convert.ToInt64(hex, 16).ToString();
			}
		}
	}
}
