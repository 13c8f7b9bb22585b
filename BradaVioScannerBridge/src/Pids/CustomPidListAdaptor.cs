using System.Collections.Generic;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Pids
{
	/// <summary>
	/// Holds which PIDs of the data stream the kernel reads: indexes into the stream's PID list,
	/// or all of them.
	/// </summary>
	public class CustomPidListAdaptor : UserInteractor
	{
		private readonly object m_lock = new object();
		private int[] m_pidIds;
		private bool m_listChanged;

		/// <summary>
		/// Sets which PIDs are read; the kernel takes the new list at its next sample.
		/// </summary>
		/// <param name="pidIds">Indexes into the stream's PID list, or null for all PIDs.</param>
		public void SetCustomPidList(List<int> pidIds)
		{
			lock (m_lock)
			{
				m_pidIds = (pidIds == null) ? null : pidIds.ToArray();
				m_listChanged = true;
			}
		}

		/// <summary>
		/// True when the list changed since the kernel last read it.
		/// </summary>
		internal bool ListChanged
		{
			get
			{
				lock (m_lock)
				{
					return m_listChanged;
				}
			}
		}

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.CustomPidList = new CustomPidListCallback(OnCustomPidList);
		}

		// The kernel reads the list: null means all PIDs.
		private int[] OnCustomPidList()
		{
			lock (m_lock)
			{
				m_listChanged = false;
				return m_pidIds;
			}
		}
	}
}
