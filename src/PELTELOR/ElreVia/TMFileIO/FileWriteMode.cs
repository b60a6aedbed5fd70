namespace PELTELOR.ElreVia.TMFileIO
{
	/// <summary>
	/// Invalid is zero, so an unset value never reads as Append or Create.
	/// </summary>
	internal enum FileWriteMode
	{	
		/// <summary>
		/// Ungültig
		/// </summary>
		Invalid = 0,

		/// <summary>
		/// Anhängen
		/// </summary>
		Append = 1,

		/// <summary>
		/// Datei/Verzeichnis erstellen
		/// </summary>
		Create = 2
	}

}
