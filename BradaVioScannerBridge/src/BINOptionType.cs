namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// The string constants name the selection levels; the two integer constants choose the VIN
	/// summary screen style.
	/// </summary>
	public static class BINOptionType 
	{
		/// <summary>
		/// Start menu bin option type
		/// </summary>
		public const string STARTMENU = "STARTMENU"; 

		/// <summary>
		/// Manufacturer bin option type
		/// </summary>
		public const string MANUFACTURER = "MANUFACTURER";

		/// <summary>
		/// Year bin option type
		/// </summary>
		public const string YEAR = "YEAR";

		/// <summary>
		/// Make bin option type
		/// </summary>
		public const string MAKE = "MAKE";

		/// <summary>
		/// Model bin option type
		/// </summary>
		public const string MODEL = "MODEL";

		/// <summary>
		/// Engine bin option type
		/// </summary>
		public const string ENGINE = "ENGINE";

		/// <summary>
		/// System bin option type
		/// </summary>
		public const string SYSTEM = "SYSTEM";	

		/// <summary>
		/// ECU bin option type
		/// </summary>
		public const string ECU = "ECU";

		/// <summary>
		/// Indicates that the built-in VIN summary screen should be used.
		/// </summary>
		public const int OLDSUMMARYSTYLE = 0;

		/// <summary>
		/// Indicates that the BradaVio summary built-in VIN summary screen should be
		/// used.
		/// </summary>
		public const int NEWSUMMARYSTYLE = 1;
	}
}
