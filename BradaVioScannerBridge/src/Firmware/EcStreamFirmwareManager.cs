using System;
using System.IO;
using BradaVio.Interfaces.Scanner;
using BradaVio.ScanKernel;

namespace BradaVio.ScannerBridge.Firmware
{
	/// <summary>
	/// Knows the scan tool's firmware: its state, its installed version and the firmware file
	/// that ships with the program.
	/// </summary>
	public class EcStreamFirmwareManager
	{
		/// <summary>
		/// Gets the folder the firmware .bin file ships in: "Firmware" in the program's folder.
		/// </summary>
		public string FirmwareFolder
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware"); }
		}

		/// <summary>
		/// Gets the firmware file: the first *.bin (by name) in the firmware folder, or null.
		/// </summary>
		internal string FirmwareFile
		{
			get
			{
				string folder = FirmwareFolder;
				if (!Directory.Exists(folder))
				{
					return null;
				}
				string[] files = Directory.GetFiles(folder, "*.bin");
				Array.Sort(files, StringComparer.Ordinal);
				return (files.Length > 0) ? files[0] : null;
			}
		}

		/// <summary>
		/// Gets the firmware version installed in the scan tool.
		/// </summary>
		public string InstalledVersion
		{
			get { return ScanTool.FirmwareVersion; }
		}

		/// <summary>
		/// Gets the version of the firmware file, or null when there is none.
		/// </summary>
		public string FirmwareFileVersion
		{
			get { return ScanTool.ReadFirmwareVersion(FirmwareFile); }
		}

		/// <summary>
		/// Gets the state of the scan tool's firmware: None when the tool is not connected, VxdOK
		/// alone when its firmware is in a fault state, otherwise VxdOK | FirmwareOK.
		/// </summary>
		public SsmFirmwareDownloadFlags GetSSMFirmwareStatus()
		{
			if (!ScanTool.Connected)
			{
				return SsmFirmwareDownloadFlags.None;
			}
			if (ScanTool.Fault)
			{
				return SsmFirmwareDownloadFlags.VxdOK;
			}
			return SsmFirmwareDownloadFlags.VxdOK | SsmFirmwareDownloadFlags.FirmwareOK;
		}
	}
}
