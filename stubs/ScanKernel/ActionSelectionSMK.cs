// STAND-IN: the scan kernel's (SMK's) contract, written from the bridge's callers. The real kernel
// cannot be had; ScanKernel.cs in this folder runs a vehicle-database file through these callbacks.
using System;

namespace BradaVio.Interfaces.ActionSelectionSMK
{
	/// <summary>Who raised a menu.</summary>
	public enum SenderType { Scanner, Core, VehicleSelectionProvider, AutoNavigation, ScannerApp, VerusKeyboard, RemoteDesktop }

	/// <summary>The attributes every code in a code list carries, in column order.</summary>
	public enum CodeAttributeType { Description, Status }

	/// <summary>The unit system a quantity is shown in.</summary>
	public enum UnitType { Metric, Imperial }

	/// <summary>Kind of message; it chooses the message's watermark.</summary>
	public enum MessageType { Information, Error, Question, DetectorConnection }

	/// <summary>What the supplemental information of a message is.</summary>
	public enum SupplementalInformationType { None, ReturnCode }

	/// <summary>Caption of a message's reject button.</summary>
	public enum RejectOptions { None, OK, Custom, Abort, Cancel, Exit, No, Return, Restart, SelectAnotherSystem }

	/// <summary>Caption of a message's confirm button.</summary>
	public enum ConfirmOptions { None, OK, Custom, Accept, Continue, Resume, Repeat, Retry, Save, Program, Change, Yes }

	/// <summary>Lights (state non-zero) or puts out one LED, or all of them with index 0xff.</summary>
	public delegate void LEDCommandCallback(byte ledIndex, byte state);

	/// <summary>Shows the LCD's lines; an empty array clears it.</summary>
	public delegate void LCDCallback(string[] lines);

	/// <summary>Shows a menu and waits: the chosen option's index, -1 to go back, -2 when interrupted.</summary>
	public delegate int MenuCallback(SenderType sender, long menuId, string optionType, string title, string instruction, string[] options, bool[] hasChildren);

	/// <summary>Shows a message and waits: 1 when confirmed, 0 when rejected, 2 when shut down.</summary>
	public delegate int MessageCallback(MessageType type, string title, string text, ConfirmOptions confirm, string confirmText,
		RejectOptions reject, string rejectText, SupplementalInformationType supplementalType, string supplemental);

	/// <summary>A task (progress or busy) starts; null ends it.</summary>
	public delegate void TaskCallback(string taskName);

	/// <summary>The running task's progress, 0 to 100.</summary>
	public delegate void ProgressCallback(int percent);

	/// <summary>Shows a code list and waits: the chosen code's index, -1 for none, -2 when interrupted.</summary>
	public delegate int CodeListCallback(string title, string[] codeNumbers, string[][] attributes);

	/// <summary>Asks for a DTC and a status type and waits: the type's number, or -1 when cancelled.</summary>
	public delegate int DTCStatusCodeCallback(out string code);

	/// <summary>Shows a DTC's status (state is a DTCStatusState number, or the error text) and waits until closed.</summary>
	public delegate void DTCStatusCallback(string code, int statusType, int state, string error);

	/// <summary>Shows the VIN summary and waits: 1 when the vehicle is confirmed, 0 otherwise.</summary>
	public delegate int VINSummaryCallback(int summaryType, string vin, string make, string[] questions, string[] answers);

	/// <summary>A plain notice with one text: the BEN.</summary>
	public delegate void NoticeCallback(string text);

	/// <summary>A data stream starts: each PID's name, units and display hints.</summary>
	public delegate void PidListCallback(string[] names, string[] units, int[] hints);

	/// <summary>One sample of the streamed PIDs (NaN for a PID not read); null when the data was lost. Returns 0 to go on, 1 to stop, 2 to re-read the custom PID list.</summary>
	public delegate int PidSampleCallback(double[] values);

	/// <summary>Which unit system a quantity (Temperature, Speed, AirPressure, OtherPressure) is shown in.</summary>
	public delegate UnitType UnitsCallback(string quantity);

	/// <summary>Which of the stream's PIDs are read (indexes into its list); null for all.</summary>
	public delegate int[] CustomPidListCallback();

	/// <summary>A troubleshooter event (start, stop, functionaltestend, pidvalue, fatalerror) with its message.</summary>
	public delegate void TroubleshooterCallback(string eventName, string message);

	/// <summary>Something without data happened (state machine entered or left, tool disconnected).</summary>
	public delegate void EventCallback();

	/// <summary>
	/// The callbacks the kernel raises. The bridge's adaptors each set theirs; an unset callback is
	/// skipped (a waiting one answers as interrupted).
	/// </summary>
	public interface IAssmkEventSink
	{
		LEDCommandCallback LEDCommand { get; set; }
		LCDCallback LCDUpdate { get; set; }
		MenuCallback Menu { get; set; }
		MessageCallback Message { get; set; }
		TaskCallback ProgressTask { get; set; }
		ProgressCallback Progress { get; set; }
		TaskCallback BusyTask { get; set; }
		CodeListCallback CodeList { get; set; }
		DTCStatusCodeCallback DTCStatusCode { get; set; }
		DTCStatusCallback DTCStatus { get; set; }
		VINSummaryCallback VINSummary { get; set; }
		NoticeCallback Ben { get; set; }
		PidListCallback PidList { get; set; }
		PidSampleCallback PidSample { get; set; }
		UnitsCallback Units { get; set; }
		CustomPidListCallback CustomPidList { get; set; }
		EventCallback EnterStateMachine { get; set; }
		EventCallback LeaveStateMachine { get; set; }
		EventCallback Disconnected { get; set; }
		TroubleshooterCallback Troubleshooter { get; set; }
	}

	/// <summary>A sink whose callbacks are plain settable properties.</summary>
	public class AssmkEventSink : IAssmkEventSink
	{
		public LEDCommandCallback LEDCommand { get; set; }
		public LCDCallback LCDUpdate { get; set; }
		public MenuCallback Menu { get; set; }
		public MessageCallback Message { get; set; }
		public TaskCallback ProgressTask { get; set; }
		public ProgressCallback Progress { get; set; }
		public TaskCallback BusyTask { get; set; }
		public CodeListCallback CodeList { get; set; }
		public DTCStatusCodeCallback DTCStatusCode { get; set; }
		public DTCStatusCallback DTCStatus { get; set; }
		public VINSummaryCallback VINSummary { get; set; }
		public NoticeCallback Ben { get; set; }
		public PidListCallback PidList { get; set; }
		public PidSampleCallback PidSample { get; set; }
		public UnitsCallback Units { get; set; }
		public CustomPidListCallback CustomPidList { get; set; }
		public EventCallback EnterStateMachine { get; set; }
		public EventCallback LeaveStateMachine { get; set; }
		public EventCallback Disconnected { get; set; }
		public TroubleshooterCallback Troubleshooter { get; set; }
	}
}
