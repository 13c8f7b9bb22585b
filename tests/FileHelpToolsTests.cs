/*
 * Clicks the module's File, Help and Tools items through their private fields and checks what each
 * yields: saved screenshots, a printed PDF, documents opened by an iexplore program found on PATH,
 * and firmware read back from ScanTool. Dialogs are answered by the harness's handlers and Answer,
 * or by a WinForms timer that finds the open Save Screenshot form. Tool states go into tool.state
 * before a click, and the firmware tests clear the messages first so indexes count from that
 * click.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using BradaVio.ScanKernel;
using BradaVio.ScannerApp;
using BradaVio.ScannerApp.PrintingAndImageSaving;
using Xunit;
using Settings = BradaVio.ScannerApp.Properties.Settings;

namespace Scanner.Tests
{
	/// <summary>
	/// The module's File (screenshot, print), Help (help and manuals) and Tools (firmware download)
	/// menus, clicked as a user does.
	/// </summary>
	public class FileHelpToolsTests
	{
		/// <summary>
		/// Four folders above the test output folder, where the stubs folder is found.
		/// </summary>
		private static readonly string s_root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

		private static void Click(AppHarness h, string menuItem)
		{
			AppHarness.Field<ToolStripMenuItem>(h.Scanner, menuItem).PerformClick();
		}

		private static void WriteToolState(AppHarness h, string state)
		{
			File.WriteAllText(Path.Combine(h.Folder, "tool.state"), state);
		}

		// Answers the next Save Screenshot dialog with the file name and the filter (0 PNG, 1 JPEG, 2 BMP).
		private static void SaveAs(string fileName, int filter)
		{
			// A timer polling every 50 ms answers the dialog while it is open, and stops at the
			// first visible Save Screenshot form, so each call answers one dialog.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Text == "Save Screenshot" && form.Visible)
					{
						timer.Stop();
						foreach (ComboBox box in All<ComboBox>(form))
						{
							// The filter box is recognised as the combo box with three entries.
							if (box.Items.Count == 3)
							{
								box.SelectedIndex = filter;
							}
						}
						// The name box is the combo box whose text starts with Screenshot, and the
						// Save button is matched with its & mnemonic removed.
						All<ComboBox>(form).Find(box => box.Text.StartsWith("Screenshot")).Text = fileName;
						All<Button>(form).Find(button => button.Text.Replace("&", "") == "Save").PerformClick();
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Depth-first walk of every descendant, returning each control of type T in visit order.
		/// </summary>
		private static List<T> All<T>(Control parent) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control child in parent.Controls)
			{
				if (child is T)
				{
					found.Add((T)child);
				}
				found.AddRange(All<T>(child));
			}
			return found;
		}

		[Fact]
		public void ScreenshotSavesThePictureOfTheModuleInTheFormatItsNameGives()
		{
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle("YEAR=2010");
				h.WaitForMenu("Manufacturer");
				string png = Path.Combine(h.Folder, "shot.png");
				// SaveAs must start before the click, since the dialog opens during it.
				SaveAs(png, 0);
				Click(h, "m_screenshotToolStripMenuItem");
				using (Bitmap picture = new Bitmap(png))
				{
					Assert.Equal(ImageFormat.Png, picture.RawFormat);
					Assert.Equal(h.Scanner.Size, picture.Size);
					// The module's child views are painted too, not only its background.
					Assert.NotEqual(picture.GetPixel(2, 2), picture.GetPixel(picture.Width / 2, picture.Height / 2));
				}

				string bmp = Path.Combine(h.Folder, "shot.bmp");
				// The filter is set to index 1 yet BMP is expected, so this checks that the .bmp
				// name, not the filter, picks the format.
				SaveAs(bmp, 1);
				Click(h, "m_screenshotToolStripMenuItem");
				using (Image picture = Image.FromFile(bmp))
				{
					Assert.Equal(ImageFormat.Bmp, picture.RawFormat);
				}
			});
		}

		[Fact]
		public void PrintScreenPrintsThePictureOnTheDefaultPrinter()
		{
			// Runs the printer script under the root and waits for it; the test then expects a
			// printer named PDF that writes to $HOME/PDF.
			Process.Start("bash", Path.Combine(s_root, "stubs/printer")).WaitForExit();
			string pdfFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
			Directory.CreateDirectory(pdfFolder);
			// Existing PDFs are counted first, so only a new file satisfies the wait below.
			int before = Directory.GetFiles(pdfFolder, "*.pdf").Length;
			string chosen = null;
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle("YEAR=2010");
				h.WaitForMenu("Manufacturer");
				h.WhenShown<PrintProperties>(dialog =>
				{
					chosen = dialog.SelectedPrinter;
					dialog.DialogResult = DialogResult.OK;
				});
				Click(h, "m_screenToolStripMenuItem");
				Assert.Equal("PDF", chosen);
				h.Until(() => Directory.GetFiles(pdfFolder, "*.pdf").Length > before, "a PDF in " + pdfFolder);
			});
		}

		[Fact]
		public void HelpAndEachManualOpenTheDocumentAtTheirSettingAndAMissingOneIsReported()
		{
			// Pairs of menu item field and the setting holding that item's document path, read two
			// at a time below.
			string[] items =
			{
				"m_scannerHelpToolStripMenuItem", "HelpFile",
				"m_scannerUserManualToolStripMenuItem", "UserGuideFile",
				"m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem", "USDomesticManual",
				"m_asianImportVehicleCommunicationSoftwareToolStripMenuItem", "AsianImportsManual",
				"m_globalObdVehicleCommunicationSoftwareToolStripMenuItem", "GlobalOBDManual",
				"bMWVehicleCommunicationSoftwareToolStripMenuItem", "BmwManual",
				"mercedesVehicleCommunicationSoftwareToolStripMenuItem", "MercedesManual",
				"volkswagenAudiCommunicationSofToolStripMenuItem", "VagManual",
				"troubleshooterQuickReferenceGuideToolStripMenuItem", "FastTrackGuide",
				"diagnosticSafetyGuideToolStripMenuItem", "DiagSafetyManual",
				"volkswagenAudiReadinessCodeChartsToolStripMenuItem", "VagCodesManual",
			};
			string path = Environment.GetEnvironmentVariable("PATH");
			AppHarness.Run(h =>
			{
				string log = Path.Combine(h.Folder, "iexplore.log");
				Environment.SetEnvironmentVariable("IEXPLORE_LOG", log);
				// The iexplore folder goes first on PATH and IEXPLORE_LOG names its log, so each
				// opened document appears as a line iexplore: <path>.
				Environment.SetEnvironmentVariable("PATH", Path.Combine(s_root, "stubs/iexplore") + ":" + path);
				// The settings are paths under the program's folder (here the test host's).
				string root = "";
				// Adds one /.. per parent of the startup folder: /a/b/c gives /../../.., so from
				// the program's folder root plus an absolute path names that same file.
				for (DirectoryInfo folder = new DirectoryInfo(Application.StartupPath); folder.Parent != null; folder = folder.Parent)
				{
					root += "/..";
				}
				try
				{
					for (int i = 0; i < items.Length; i += 2)
					{
						string document = Path.Combine(h.Folder, items[i + 1] + ".pdf");
						File.WriteAllText(document, "%PDF-1.4");
						Settings.Default[items[i + 1]] = root + document;
						Click(h, items[i]);
						h.Until(() => File.Exists(log) && File.ReadAllText(log).Contains("iexplore: " + document + "\n"), items[i + 1]);
					}
					// None of the documents gave an external file error.
					Assert.Empty(h.Messages.FindAll(m => m.StartsWith("External File Error")));

					Settings.Default.HelpFile = root + Path.Combine(h.Folder, "missing.pdf");
					Click(h, "m_scannerHelpToolStripMenuItem");
					Assert.Contains("External File Error: Unable to find help file.", h.Messages);
				}
				finally
				{
					// Reload puts back the settings as last saved, and the environment is restored
					// even if a wait times out.
					Settings.Default.Reload();
					Environment.SetEnvironmentVariable("IEXPLORE_LOG", null);
					Environment.SetEnvironmentVariable("PATH", path);
				}
			});
		}

		[Fact]
		public void DownloadFirmwareDeclinedLeavesTheToolAloneConfirmedUpdatesItAndAFailureIsShown()
		{
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle("YEAR=2010");
				h.WaitForMenu("Manufacturer");
				h.Messages.Clear();
				WriteToolState(h, "firmware=1.0\n");
				// Cancel declines the confirmation, so the firmware stays 1.0.
				h.Answer = text => DialogResult.Cancel;
				Click(h, "m_downloadFirmwareToolStripMenuItem");
				Assert.Equal("1.0", ScanTool.FirmwareVersion);

				bool progressShown = false;
				h.WhenShown<FirmwareDownloadForm>(form => progressShown = true);
				h.Answer = text => DialogResult.OK;
				Click(h, "m_downloadFirmwareToolStripMenuItem");
				Assert.Equal("3.2.1", ScanTool.FirmwareVersion);
				Assert.True(progressShown);
				// The three are the declined run's question, the confirmed run's question and its
				// success message, in that order.
				Assert.Equal(3, h.Messages.Count);
				Assert.StartsWith("Hardware Firmware Download: Are you sure", h.Messages[0]);
				Assert.StartsWith("Hardware Firmware Download: Are you sure", h.Messages[1]);
				Assert.Equal("Hardware Firmware Download: The firmware has been successfully updated.", h.Messages[2]);

				// failnext makes the next download fail and the firmware stays 1.0.
				WriteToolState(h, "firmware=1.0\nfailnext=true\n");
				Click(h, "m_downloadFirmwareToolStripMenuItem");
				Assert.StartsWith("Hardware Firmware Download: An error occurred during the download operation.", h.Messages[h.Messages.Count - 1]);
				Assert.Equal("1.0", ScanTool.FirmwareVersion);
			});
		}

		[Fact]
		public void DownloadFirmwareWithTheToolNotConnectedOffersARetry()
		{
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle("YEAR=2010");
				h.WaitForMenu("Manufacturer");
				h.Messages.Clear();
				WriteToolState(h, "connected=false\nfirmware=1.0\n");
				h.Answer = text => DialogResult.Cancel;
				Click(h, "m_downloadFirmwareToolStripMenuItem");
				// With Cancel at the connection prompt only that message appears.
				Assert.Single(h.Messages);
				Assert.StartsWith("Hardware Firmware Download: Scanner hardware device must be connected", h.Messages[0]);

				// Answering the prompt also reconnects the tool, so the retry reaches the
				// confirmation after the repeated prompt.
				h.Answer = text =>
				{
					if (text.StartsWith("Scanner hardware device must be connected"))
					{
						WriteToolState(h, "connected=true\nfirmware=1.0\n");
					}
					return DialogResult.OK;
				};
				Click(h, "m_downloadFirmwareToolStripMenuItem");
				Assert.StartsWith("Hardware Firmware Download: Are you sure", h.Messages[2]);
				Assert.Equal("3.2.1", ScanTool.FirmwareVersion);
			});
		}

		[Fact]
		public void DownloadFirmwareWhileTheKernelRunsSaysTheScannerIsBusy()
		{
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle("YEAR=2010");
				// Stopping at Model Year keeps the kernel running, so the download is refused.
				h.Choose(h.WaitForMenu("Manufacturer"), "EOBD / OBD II");
				h.WaitForMenu("Model Year");
				WriteToolState(h, "firmware=1.0\n");
				h.Messages.Clear();
				Click(h, "m_downloadFirmwareToolStripMenuItem");
				Assert.Single(h.Messages);
				Assert.StartsWith("Hardware Firmware Download: Scanner is busy.", h.Messages[0]);
				Assert.Equal("1.0", ScanTool.FirmwareVersion);
			});
		}

		[Fact]
		public void AToolWithFaultyFirmwareIsRestoredAtStart()
		{
			AppHarness.Run(h =>
			{
				WriteToolState(h, "firmware=3.2.1\nfault=true\n");
				h.EnterWithVehicle("YEAR=2010");
				h.WaitForMenu("Manufacturer");
				Assert.False(ScanTool.Fault);
				// The restore warning comes first and the success message directly after it.
				int restore = h.Messages.FindIndex(m => m.StartsWith("Hardware Firmware Restore: The Scan Tool Firmware is in a fault state"));
				Assert.True(restore >= 0);
				Assert.Equal("Hardware Firmware Download: The firmware has been successfully updated.", h.Messages[restore + 1]);
			});
		}
	}
}
