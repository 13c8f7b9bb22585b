using System;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Arguments of an adaptor's event that carries no data.
	/// </summary>
	public class UserInteractorEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Raised when the bridge enters or leaves the kernel's state machine.
	/// </summary>
	public class StateMachineEntryExitEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Raised when a unit preference changes.
	/// </summary>
	public class UnitsChangedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// A vehicle database starts loading.
	/// </summary>
	public class DatabaseLoadingEventArgs : EventArgs
	{
		private readonly string m_databaseFilename;

		public DatabaseLoadingEventArgs(string databaseFilename)
		{
			m_databaseFilename = databaseFilename;
		}

		/// <summary>
		/// The database being loaded.
		/// </summary>
		public string DatabaseFilename
		{
			get { return m_databaseFilename; }
		}
	}

	/// <summary>
	/// The kernel reported the vehicle's BEN.
	/// </summary>
	public class BenUpdateEventArgs : EventArgs
	{
		private readonly string m_ben;

		public BenUpdateEventArgs(string ben)
		{
			m_ben = ben;
		}

		/// <summary>
		/// The BEN.
		/// </summary>
		public string Ben
		{
			get { return m_ben; }
		}
	}

	/// <summary>
	/// A progress or busy task started.
	/// </summary>
	public class TaskStartedEventArgs : EventArgs
	{
		private readonly string m_taskName;

		public TaskStartedEventArgs(string taskName)
		{
			m_taskName = taskName;
		}

		/// <summary>
		/// The task's name.
		/// </summary>
		public string TaskName
		{
			get { return m_taskName; }
		}
	}
}
