namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Has the results of menu filtering
	/// </summary>
	public enum MenuFilterResponse
	{
		/// <summary>
		/// Result - go back
		/// </summary>
		GoBack = 0,

		/// <summary>
		/// Filtered, hide item
		/// </summary>
		FilteredHideItem,

		/// <summary>
		/// Filtered, display item
		/// </summary>
		FilteredDisplayItem,

		/// <summary>
		/// Filter has no effect
		/// </summary>
		NoEffect,

		/// <summary>
		/// Filtered items match more than one other item in menu
		/// </summary>
		FilteredMultipleMatch
	}
}
