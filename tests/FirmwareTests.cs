using System;
using System.Collections.Generic;
using System.IO;
using BradaVio.Interfaces.Scanner;
using BradaVio.ScanKernel;
using BradaVio.ScannerBridge.Firmware;
using Xunit;

namespace Scanner.Tests
{
	/// <summary>
	/// The firmware download paths, on the stand-in tool and the Firmware folder the program ships
	/// (version 3.2.1).
	/// </summary>
	public class FirmwareTests : IDisposable, IFirmwareUpdateUI
	{
		private readonly BridgeHarness m_harness = new BridgeHarness();
		private readonly List<string> m_calls = new List<string>();
		private bool m_confirm = true;
		private string m_stateOnRetry;

		public void Dispose()
		{
			m_harness.Dispose();
		}

		private void Download(bool force)
		{
			new EcStreamFirmwareDownloadAdaptor().DownloadFirmware(m_harness.Scanner, this, force);
		}

		[Fact]
		public void MismatchConfirmedDownloadsTheFolderVersion()
		{
			m_harness.WriteToolState("firmware=1.0");
			Download(false);
			Assert.Equal(new[] { "Confirmed?", "Show", "100", "Hide", "Success" }, m_calls.FindAll(c => !c.StartsWith("Progress")));
			Assert.Equal("3.2.1", ScanTool.FirmwareVersion);
		}

		[Fact]
		public void MismatchDeclinedOrVersionsEqualLeaveTheToolAlone()
		{
			m_harness.WriteToolState("firmware=1.0");
			m_confirm = false;
			Download(false);
			m_harness.WriteToolState("firmware=3.2.1");
			Download(false);
			Assert.Equal(new[] { "Confirmed?" }, m_calls);
		}

		[Fact]
		public void ForcedDownloadAsksTheUserEvenWhenVersionsAreEqual()
		{
			m_harness.WriteToolState("firmware=3.2.1");
			Download(true);
			Assert.Equal("Sure?", m_calls[0]);
			Assert.Equal("Success", m_calls[m_calls.Count - 1]);
		}

		[Fact]
		public void ForcedDownloadWithTheToolDisconnectedRetriesUntilConnectedOrDeclined()
		{
			m_harness.WriteToolState("connected=false");
			m_stateOnRetry = "connected=true";
			Download(true);
			Assert.Equal(new[] { "Retry?", "Sure?" }, m_calls.GetRange(0, 2));

			m_calls.Clear();
			m_harness.WriteToolState("connected=false");
			m_stateOnRetry = null;
			m_confirm = false;
			Download(true);
			Assert.Equal(new[] { "Retry?" }, m_calls);
		}

		[Fact]
		public void FailedDownloadShowsTheFailure()
		{
			m_harness.WriteToolState("firmware=1.0\nfailnext=true");
			Download(false);
			Assert.Equal("Failure", m_calls[m_calls.Count - 1]);
			Assert.Equal("1.0", ScanTool.FirmwareVersion);
		}

		[Fact]
		public void DownloadWhileTheKernelRunsAsksToShutDownFirst()
		{
			m_harness.Start();
			Download(true);
			Assert.Equal(new[] { "Busy" }, m_calls);
		}

		[Fact]
		public void FaultyToolReportsVxdOnlyAndRestoreRepairsIt()
		{
			m_harness.WriteToolState("firmware=3.2.1\nfault=true");
			EcStreamFirmwareManager manager = m_harness.Scanner.EcStreamFirmwareManager;
			Assert.Equal(SsmFirmwareDownloadFlags.VxdOK, manager.GetSSMFirmwareStatus());
			new EcStreamFirmwareDownloadAdaptor().RestoreFirmware(m_harness.Scanner, this);
			Assert.Equal(SsmFirmwareDownloadFlags.VxdOK | SsmFirmwareDownloadFlags.FirmwareOK, manager.GetSSMFirmwareStatus());
			Assert.DoesNotContain("Sure?", m_calls);
		}

		void IFirmwareUpdateUI.UpdateProgress(int progressValue, string statusText, string filename)
		{
			m_calls.Add(progressValue == 100 ? "100" : "Progress");
		}

		void IFirmwareUpdateUI.ShowProgress() { m_calls.Add("Show"); }
		void IFirmwareUpdateUI.HideProgress() { m_calls.Add("Hide"); }
		bool IFirmwareUpdateUI.FirmwareDownloadConfirmed() { m_calls.Add("Confirmed?"); return m_confirm; }
		void IFirmwareUpdateUI.ShowDownloadSuccessMessage() { m_calls.Add("Success"); }
		void IFirmwareUpdateUI.ShowDownloadFailureMessage() { m_calls.Add("Failure"); }
		void IFirmwareUpdateUI.ShowShutdownScannerFirstRequestMessage() { m_calls.Add("Busy"); }
		bool IFirmwareUpdateUI.UserConfirmsDownload() { m_calls.Add("Sure?"); return m_confirm; }
		SsmFirmwareDownloadFlags IFirmwareUpdateUI.GetSSMFirmwareStatus() { return m_harness.Scanner.EcStreamFirmwareManager.GetSSMFirmwareStatus(); }
		void IFirmwareUpdateUI.ShowFirmwareRestoreMessage() { }
		void IFirmwareUpdateUI.ForceFirmwareRestore() { }

		bool IFirmwareUpdateUI.ShouldRetryAfterNoConnection()
		{
			m_calls.Add("Retry?");
			if (m_stateOnRetry != null)
			{
				m_harness.WriteToolState(m_stateOnRetry);
			}
			return m_stateOnRetry != null;
		}
	}
}
