using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.Interfaces.Troubleshooter;
using BradaVio.ScanKernel;
using BradaVio.ScannerBridge.Codes;
using BradaVio.ScannerBridge.DTCs;
using BradaVio.ScannerBridge.Firmware;
using BradaVio.ScannerBridge.LegacyDisplay;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge.Messages;
using BradaVio.ScannerBridge.Pids;
using BradaVio.ScannerBridge.UnitsSetup;
using BradaVio.ScannerBridge.VinSummary;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// The bridge to the scan kernel: loads a vehicle database into it, runs it, and hands its
	/// callbacks to the adaptors.
	/// </summary>
	public class Scanner : UserInteractor, IScanner
	{
		private readonly object m_kernelLock = new object();
		private ScanKernel.ScanKernel m_kernel;
		private MenuAdaptor m_menuAdaptor;
		private readonly MessageAdaptor m_messageAdaptor = new MessageAdaptor();
		private readonly ProgressAdaptor m_progressAdaptor = new ProgressAdaptor();
		private readonly BusyNotificationAdaptor m_busyNotificationAdaptor = new BusyNotificationAdaptor();
		private readonly LCDAdaptor m_lcdAdaptor = new LCDAdaptor();
		private readonly LEDAdaptor m_ledAdaptor = new LEDAdaptor();
		private readonly CodeListAdaptor m_codeListAdaptor = new CodeListAdaptor();
		private readonly DTCStatusAdaptor m_dtcStatusAdaptor = new DTCStatusAdaptor();
		private readonly VINSummaryAdaptor m_vinSummaryAdaptor = new VINSummaryAdaptor();
		private readonly CustomPidListAdaptor m_customPidListAdaptor = new CustomPidListAdaptor();
		private readonly PidsData m_pidsData;
		private readonly UnitsSetupAdaptor m_unitsSetupAdaptor = new UnitsSetupAdaptor();
		private readonly TroubleshooterBridge m_troubleshooterBridge = new TroubleshooterBridge();
		private readonly EcStreamFirmwareManager m_firmwareManager = new EcStreamFirmwareManager();

		public event EventHandler<DatabaseLoadingEventArgs> LoadingDatabaseStarted;
		public event EventHandler<UserInteractorEventArgs> LoadingDatabaseFinished;
		public event EventHandler<StateMachineEntryExitEventArgs> EnteringStateMachine;
		public event EventHandler<StateMachineEntryExitEventArgs> LeavingStateMachine;
		public event EventHandler<UserInteractorEventArgs> InitialiseTroubleshooterUI;
		public event EventHandler<EventArgs> ScannerHardwareDisconnected;

		/// <summary>
		/// Raised when the kernel reports the vehicle's BEN.
		/// </summary>
		public event EventHandler<BenUpdateEventArgs> BenUpdated;

		/// <summary>
		/// Creates the bridge; its menu adaptor comes from the factory.
		/// </summary>
		public Scanner(IMenuAdaptorFactory menuAdaptorFactory)
		{
			m_menuAdaptor = menuAdaptorFactory.CreateMenuAdaptor();
			m_pidsData = new PidsData(m_customPidListAdaptor);
		}

		private UserInteractor[] Interactors
		{
			get
			{
				return new UserInteractor[] { m_menuAdaptor, m_messageAdaptor, m_progressAdaptor, m_busyNotificationAdaptor, m_lcdAdaptor, m_ledAdaptor,
					m_codeListAdaptor, m_dtcStatusAdaptor, m_vinSummaryAdaptor, m_customPidListAdaptor, m_pidsData, m_troubleshooterBridge };
			}
		}

		/// <summary>
		/// Loads the vehicle database and runs it. The load goes on on its own thread between
		/// LoadingDatabaseStarted and LoadingDatabaseFinished.
		/// </summary>
		public InitReturnCodes Init(string binFileName)
		{
			Shutdown();
			if (!ScanTool.Connected)
			{
				RaiseEvent(ScannerHardwareDisconnected, EventArgs.Empty);
				return InitReturnCodes.SSMNotConnected;
			}
			if (!File.Exists(binFileName))
			{
				return InitReturnCodes.Error;
			}

			ScanKernel.ScanKernel kernel = null;
			IAssmkEventSink eventSink = new AssmkEventSink();
			m_menuAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_messageAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_progressAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_busyNotificationAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_lcdAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_ledAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_codeListAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_dtcStatusAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_vinSummaryAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_customPidListAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_pidsData.SetupEventSinkHandlers(ref eventSink);
			m_unitsSetupAdaptor.SetupEventSinkHandlers(ref eventSink);
			m_troubleshooterBridge.SetupEventSinkHandlers(ref eventSink);
			eventSink.Ben = delegate(string ben) { RaiseEvent(BenUpdated, new BenUpdateEventArgs(ben)); };
			eventSink.EnterStateMachine = delegate { RaiseRunEvent(kernel, EnteringStateMachine); };
			eventSink.LeaveStateMachine = delegate { RaiseRunEvent(kernel, LeavingStateMachine); };
			eventSink.Disconnected = delegate { RaiseEvent(ScannerHardwareDisconnected, EventArgs.Empty); };

			foreach (UserInteractor interactor in Interactors)
			{
				interactor.Release(false);
			}

			kernel = new ScanKernel.ScanKernel(eventSink);
			lock (m_kernelLock)
			{
				m_kernel = kernel;
			}
			new Thread(delegate() { Load(kernel, binFileName); }) { IsBackground = true }.Start();
			return InitReturnCodes.Success;
		}

		/// <summary>
		/// Raises an entry or exit event of the kernel's run. The event is queued, and it is dropped
		/// when it arrives after that run was shut down, so none reaches the handlers after Shutdown
		/// returns.
		/// </summary>
		private void RaiseRunEvent(ScanKernel.ScanKernel kernel, EventHandler<StateMachineEntryExitEventArgs> handler)
		{
			if (handler != null)
			{
				RaiseEvent(delegate(object sender, StateMachineEntryExitEventArgs e)
				{
					if (m_kernel == kernel)
					{
						handler(sender, e);
					}
				}, new StateMachineEntryExitEventArgs());
			}
		}

		private void Load(ScanKernel.ScanKernel kernel, string binFileName)
		{
			RaiseEvent(LoadingDatabaseStarted, new DatabaseLoadingEventArgs(binFileName));
			int result = kernel.Load(binFileName);
			RaiseEvent(LoadingDatabaseFinished, new UserInteractorEventArgs());
			lock (m_kernelLock)
			{
				if (m_kernel != kernel)
				{
					return;
				}
				if (result == (int)InitReturnCodes.SSMNotConnected)
				{
					RaiseEvent(ScannerHardwareDisconnected, EventArgs.Empty);
				}
				else if (result == (int)InitReturnCodes.Success)
				{
					RaiseEvent(InitialiseTroubleshooterUI, new UserInteractorEventArgs());
					kernel.Start();
				}
			}
		}

		/// <summary>
		/// Ends the kernel's run; every question still waiting is released.
		/// </summary>
		public void Shutdown()
		{
			ScanKernel.ScanKernel kernel;
			lock (m_kernelLock)
			{
				kernel = m_kernel;
				m_kernel = null;
			}
			if (kernel != null)
			{
				kernel.Shutdown(delegate
				{
					foreach (UserInteractor interactor in Interactors)
					{
						interactor.Release(true);
					}
				});
			}
		}

		/// <summary>
		/// True while the kernel runs a database.
		/// </summary>
		internal bool IsRunning
		{
			get
			{
				ScanKernel.ScanKernel kernel = m_kernel;
				return kernel != null && kernel.IsRunning;
			}
		}

		public ITroubleshooterBridge GetTroubleshooterBridge()
		{
			return m_troubleshooterBridge;
		}

		/// <summary>
		/// Sets the synchronization target of the bridge and every adaptor.
		/// </summary>
		public override ISynchronizeInvoke Synchronizer
		{
			set
			{
				base.Synchronizer = value;
				foreach (UserInteractor interactor in Interactors)
				{
					interactor.Synchronizer = value;
				}
			}
		}

		public IScannerSettings ScannerSettings
		{
			set { m_unitsSetupAdaptor.ScannerSettings = value; }
		}

		public MenuAdaptor MenuAdaptor
		{
			get { return m_menuAdaptor; }
			set { m_menuAdaptor = value; }
		}

		public MessageAdaptor MessageAdaptor
		{
			get { return m_messageAdaptor; }
		}

		public ProgressAdaptor ProgressAdaptor
		{
			get { return m_progressAdaptor; }
		}

		public BusyNotificationAdaptor BusyNotificationAdaptor
		{
			get { return m_busyNotificationAdaptor; }
		}

		public LCDAdaptor LCDAdaptor
		{
			get { return m_lcdAdaptor; }
		}

		public LEDAdaptor LEDAdaptor
		{
			get { return m_ledAdaptor; }
		}

		public CodeListAdaptor CodeListAdaptor
		{
			get { return m_codeListAdaptor; }
		}

		public DTCStatusAdaptor DTCStatusAdaptor
		{
			get { return m_dtcStatusAdaptor; }
		}

		public VINSummaryAdaptor VINSummaryAdaptor
		{
			get { return m_vinSummaryAdaptor; }
		}

		/// <summary>
		/// The live PID data.
		/// </summary>
		public PidsData PidsData
		{
			get { return m_pidsData; }
		}

		/// <summary>
		/// Which PIDs of a data stream are read.
		/// </summary>
		public CustomPidListAdaptor CustomPidListAdaptor
		{
			get { return m_customPidListAdaptor; }
		}

		/// <summary>
		/// The unit preferences the kernel shows values in.
		/// </summary>
		public UnitsSetupAdaptor UnitsSetupAdaptor
		{
			get { return m_unitsSetupAdaptor; }
		}

		/// <summary>
		/// The scan tool's firmware.
		/// </summary>
		public EcStreamFirmwareManager EcStreamFirmwareManager
		{
			get { return m_firmwareManager; }
		}
	}
}
