using System;
using System.IO;
using System.Linq;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Codes;
using BradaVio.ScannerBridge.LegacyDisplay;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge.Messages;
using BradaVio.ScannerBridge.Pids;
using BradaVio.ScannerBridge.VinSummary;
using Xunit;

namespace Scanner.Tests
{
	public class BridgeTests : IDisposable
	{
		private readonly BridgeHarness m_harness = new BridgeHarness();

		public void Dispose()
		{
			m_harness.Dispose();
		}

		[Fact]
		public void MenuAnsweredBySelectLeadsToSubMenuAndGoBackReturns()
		{
			Menu functions = m_harness.Start();
			Assert.Equal("Functions", functions.Title);
			Assert.True(functions.MenuItems.Single(item => item.OptionDescription == "Sub").HasChildren);

			m_harness.Choose(functions, "Sub");
			Menu sub = m_harness.Next<MenuAvailableEventArgs>().Menu;
			Assert.Equal(11, sub.Id);
			Assert.Equal(4, m_harness.Scanner.MenuAdaptor.SelectedId);

			m_harness.Scanner.MenuAdaptor.GoBack();
			Assert.Equal(functions, m_harness.Next<MenuAvailableEventArgs>().Menu);
		}

		[Fact]
		public void MessageConfirmedGoesOnAndRejectedReturnsToTheMenu()
		{
			Menu functions = m_harness.Start();
			m_harness.Choose(functions, "Message");
			ScannerMessage message = m_harness.Next<MessageAvailableEventArgs>().Message;
			Assert.Equal(MessageType.Question, message.MessageType);
			Assert.Equal(ConfirmOptions.Continue, message.ConfirmOption);
			Assert.Equal(RejectOptions.Cancel, message.RejectOption);

			m_harness.Scanner.MessageAdaptor.SetResult(MessageResult.Confirm);
			Assert.Equal("Ignition on", m_harness.Next<LCDChangedEventArgs>().LCD.Lines[0]);
			m_harness.Next<MenuAvailableEventArgs>();

			m_harness.Choose(functions, "Message");
			m_harness.Next<MessageAvailableEventArgs>();
			m_harness.Scanner.MessageAdaptor.SetResult(MessageResult.Reject);
			m_harness.Next<MenuAvailableEventArgs>();
		}

		[Fact]
		public void CodeListCarriesEachCodesAttributes()
		{
			m_harness.Choose(m_harness.Start(), "Codes");
			CodeListAvailableEventArgs codes = m_harness.Next<CodeListAvailableEventArgs>();
			Assert.Equal(new[] { "P0300", "P0171" }, codes.CodeListItems.Select(code => code.CodeNumber));
			CodeListItem misfire = codes.CodeListItems[0];
			Assert.Equal("Random misfire", misfire.CodeListAttributeList.Single(a => a.CodeListAttributeType == CodeAttributeType.Description).AttributeValue);
			Assert.Equal("Confirmed", misfire.CodeListAttributeList.Single(a => a.CodeListAttributeType == CodeAttributeType.Status).AttributeValue);

			m_harness.Scanner.CodeListAdaptor.SelectCode(misfire);
			m_harness.Next<MenuAvailableEventArgs>();
		}

		[Fact]
		public void VinSummaryConfirmedRaisesVehicleConfirmedAndGoesOn()
		{
			m_harness.Choose(m_harness.Start(), "Vehicle");
			VINSummary summary = m_harness.Next<VINSummaryAvailableEventArgs>().VINSummary;
			Assert.Equal("1FTFW1E50AFA00001", summary.VIN);
			Assert.Equal("F-150", summary.VINSummaryItems.Single(item => item.Question == "MODEL").Answer);

			m_harness.Scanner.VINSummaryAdaptor.SetResponse(VINSummaryResponse.VehicleDetailsConfirmed, "2010 Ford F-150");
			Assert.Equal("2010 Ford F-150", m_harness.Next<VehicleConfirmedEventArgs>().VehicleDetails);
			Assert.Equal("Vehicle confirmed", m_harness.Next<MessageAvailableEventArgs>().Message.Text);
		}

		[Fact]
		public void VinSummaryNotReadyReturnsToTheMenu()
		{
			Menu functions = m_harness.Start();
			m_harness.Choose(functions, "Vehicle");
			m_harness.Next<VINSummaryAvailableEventArgs>();
			m_harness.Scanner.VINSummaryAdaptor.SetResponse(VINSummaryResponse.NotReady, null);
			Assert.Equal(functions, m_harness.Next<MenuAvailableEventArgs>().Menu);
		}

		[Fact]
		public void PidSamplesAreCollectedUntilTheDataIsLost()
		{
			m_harness.Choose(m_harness.Start(), "Data");
			m_harness.Next<EventArgs>();
			PidsData pids = m_harness.Scanner.PidsData;
			Assert.Equal(3, pids.SampleCount);
			Assert.Equal(new double[] { 800, 850, 900 }, Enumerable.Range(0, 3).Select(i => pids.GetSampleValue(0, i)));
			Assert.Equal("°C", pids.GetPidUnits(1));
			Assert.Equal(90, pids.GetSampleValue(1, 1));
		}

		[Fact]
		public void SavedPidsLoadBackIntoAnotherScanner()
		{
			m_harness.Choose(m_harness.Start(), "Data");
			m_harness.Next<EventArgs>();
			string file = Path.Combine(m_harness.Folder, "data.pids");
			m_harness.Scanner.PidsData.SaveBuffer(file);

			PidsData loaded = new BradaVio.ScannerBridge.Scanner(m_harness).PidsData;
			bool fileLoaded = false;
			loaded.PidFileDataLoaded += delegate { fileLoaded = true; };
			loaded.LoadBuffer(file);
			Assert.True(fileLoaded);
			Assert.Equal("Coolant", loaded.GetPidName(1));
			Assert.Equal(3, loaded.SampleCount);
			Assert.Equal(850, loaded.GetSampleValue(0, 1));
		}

		[Fact]
		public void LoadingAFileThatIsNoPidsBufferThrowsInvalidData()
		{
			string file = Path.Combine(m_harness.Folder, "notes.pids");
			File.WriteAllText(file, "just some notes");
			Assert.Throws<InvalidDataException>(() => m_harness.Scanner.PidsData.LoadBuffer(file));
		}

		[Fact]
		public void InitWithTheToolDisconnectedRaisesHardwareDisconnected()
		{
			bool disconnected = false;
			m_harness.Scanner.ScannerHardwareDisconnected += delegate { disconnected = true; };
			m_harness.WriteToolState("connected=false");
			Assert.Equal(InitReturnCodes.SSMNotConnected, m_harness.Scanner.Init(Path.Combine(m_harness.Folder, "none.xml")));
			Assert.True(disconnected);
		}
	}
}
