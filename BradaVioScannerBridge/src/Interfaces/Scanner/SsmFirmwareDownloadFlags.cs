using System;

namespace BradaVio.Interfaces.Scanner
{
	/// <summary>
	/// The state of the scan tool's (SSM's) firmware. VxdOK alone means the tool's loader works
	/// but its firmware is in a fault state and must be restored.
	/// </summary>
	[Flags]
	public enum SsmFirmwareDownloadFlags
	{
		/// <summary>
		/// Nothing works: the tool is not connected.
		/// </summary>
		None = 0,

		/// <summary>
		/// The tool's loader works.
		/// </summary>
		VxdOK = 1,

		/// <summary>
		/// The tool's firmware works.
		/// </summary>
		FirmwareOK = 2
	}
}
