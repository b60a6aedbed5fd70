namespace PELTELOR.ElreVia.TMFileIO
{
	/// <summary>
	/// Zeichenkodierungen
	/// </summary>
	internal static class SupportedEncodings
	{
		/// <summary>
		/// Default, Kodierungsart des Betriebsystemes
		/// </summary>
		public const string DEFAULT		= "Default";

		/// <summary>
		/// ASCII
		/// </summary>
		public const string ASCII		= "ASCII";

		/// <summary>
		/// UTF-8
		/// </summary>
		public const string UTF8		= "UTF-8";

		/// <summary>
		/// Unicode
		/// </summary>
		public const string Unicode		= "Unicode";
	}
}
