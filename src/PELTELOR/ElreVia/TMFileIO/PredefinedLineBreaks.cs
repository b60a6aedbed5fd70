namespace PELTELOR.ElreVia.TMFileIO
{
	/// <summary>
	/// Zeilenenden, bereit gestellt
	/// </summary>
	internal static class PredefinedLineBreaks
	{
		/// <summary>
		/// Windows
		/// </summary>
		public const string WINDOWS		= "\\r\\n";

		/// <summary>
		/// Linux
		/// </summary>
		public const string LINUX		= "\\n";
	}

}
