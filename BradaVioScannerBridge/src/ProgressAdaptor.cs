using System;
using System.ComponentModel;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Adapts the kernel's progress tasks to the UI: a task starts, its progress changes, and it
	/// finishes.
	/// </summary>
	public class ProgressAdaptor : UserInteractor
	{
		/// <summary>
		/// Raised when a progress task starts.
		/// </summary>
		public event EventHandler<TaskStartedEventArgs> Started;

		/// <summary>
		/// Raised when the running task's progress changes; ProgressPercentage is 0 to 100.
		/// </summary>
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		/// <summary>
		/// Raised when the progress task finishes.
		/// </summary>
		public event EventHandler<UserInteractorEventArgs> Finished;

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.ProgressTask = new TaskCallback(OnProgressTask);
			eventSink.Progress = new ProgressCallback(OnProgress);
		}

		// A null task name means the task finished.
		private void OnProgressTask(string taskName)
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

		private void OnProgress(int percent)
		{
			RaiseEvent(ProgressChanged, new ProgressChangedEventArgs(percent, null));
		}
	}
}
