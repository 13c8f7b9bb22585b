using System;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Adapts the kernel's busy tasks (work without a measurable progress) to the UI.
	/// </summary>
	public class BusyNotificationAdaptor : UserInteractor
	{
		/// <summary>
		/// Raised when a busy task starts.
		/// </summary>
		public event EventHandler<TaskStartedEventArgs> Started;

		/// <summary>
		/// Raised when the busy task finishes.
		/// </summary>
		public event EventHandler<UserInteractorEventArgs> Finished;

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.BusyTask = new TaskCallback(OnBusyTask);
		}

		// A null task name means the task finished.
		private void OnBusyTask(string taskName)
		{
			if (taskName == null)
			{
				RaiseEvent(Finished, new UserInteractorEventArgs());
			}
			else
			{
				RaiseEvent(Started, new TaskStartedEventArgs(taskName));
			}
		}
	}
}
