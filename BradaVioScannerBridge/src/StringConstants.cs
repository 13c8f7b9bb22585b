using System;
namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// String consants
	/// </summary>
	public static class StringConstants
	{
		/// <summary>
		/// Blank Vinmask
		/// </summary>
		public const string EMPTY_VIN_MASK = "-----------------";

		/// <summary>
		/// Blank character used by Vinmask
		/// </summary>
		public const string VIN_MASK_BLANK_CHARACTER = "-";

		/// <summary>
		/// Placeholder character used in a VIN
		/// </summary>
		public const string VIN_PLACEHOLDER_CHARACTER = "?";
	}
}
