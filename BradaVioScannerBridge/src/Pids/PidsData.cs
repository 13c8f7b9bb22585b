using System;
using System.Collections.Generic;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Pids
{
	/// <summary>
	/// The PIDs of the kernel's data stream (name, units, display hints) and every sample collected
	/// from it. The kernel's thread adds samples while the UI reads them.
	/// </summary>
	public class PidsData : UserInteractor
	{
		// Answers to the kernel's PidSample callback.
		private const int CONTINUE_READING = 0;
		private const int STOP_READING = 1;
		private const int REREAD_CUSTOM_PID_LIST = 2;

		private readonly object m_lock = new object();
		private readonly CustomPidListAdaptor m_customPidListAdaptor;
		private string[] m_names = new string[0];
		private string[] m_units = new string[0];
		private PidDisplayHints[] m_hints = new PidDisplayHints[0];
		private List<double[]> m_samples = new List<double[]>();
		private volatile bool m_pausePidsUpdate;
		private volatile bool m_stopReading;
		private volatile bool m_collecting;
		private bool m_dataLost;

		/// <summary>
		/// Raised when a PID list arrived from the kernel, or a file was loaded.
		/// </summary>
		public event EventHandler PidDataLoaded;

		/// <summary>
		/// Raised when the first sample of a stream arrived.
		/// </summary>
		public event EventHandler CollectingData;

		/// <summary>
		/// Raised for each sample stored.
		/// </summary>
		public event EventHandler SampleAdded;

		/// <summary>
		/// Raised when the kernel lost the data.
		/// </summary>
		public event EventHandler DataLost;

		/// <summary>
		/// Raised when a file was loaded, after PidDataLoaded.
		/// </summary>
		public event EventHandler PidFileDataLoaded;

		/// <summary>
		/// Creates the PID data; the custom PID list tells the kernel when to re-read which PIDs it reads.
		/// </summary>
		public PidsData(CustomPidListAdaptor customPidListAdaptor)
		{
			m_customPidListAdaptor = customPidListAdaptor;
		}

		/// <summary>
		/// Gets the number of PIDs in the stream.
		/// </summary>
		public int PidCount
		{
			get
			{
				lock (m_lock)
				{
					return m_names.Length;
				}
			}
		}

		/// <summary>
		/// Gets a PID's name.
		/// </summary>
		public string GetPidName(int pidId)
		{
			lock (m_lock)
			{
				return m_names[pidId];
			}
		}

		/// <summary>
		/// Gets the units a PID's values are in.
		/// </summary>
		public string GetPidUnits(int pidId)
		{
			lock (m_lock)
			{
				return m_units[pidId];
			}
		}

		/// <summary>
		/// Gets how a PID's values are best shown.
		/// </summary>
		public PidDisplayHints GetPidDisplayHints(int pidId)
		{
			lock (m_lock)
			{
				return m_hints[pidId];
			}
		}

		/// <summary>
		/// Gets the number of samples collected.
		/// </summary>
		public int SampleCount
		{
			get
			{
				lock (m_lock)
				{
					return m_samples.Count;
				}
			}
		}

		/// <summary>
		/// Gets a PID's value in a sample; NaN when the PID was not read.
		/// </summary>
		public double GetSampleValue(int pidId, int sampleIndex)
		{
			lock (m_lock)
			{
				return m_samples[sampleIndex][pidId];
			}
		}

		/// <summary>
		/// Gets or sets whether collecting is paused; samples arriving while paused are dropped.
		/// </summary>
		public bool PausePidsUpdate
		{
			get { return m_pausePidsUpdate; }
			set { m_pausePidsUpdate = value; }
		}

		/// <summary>
		/// Drops the samples collected; the PIDs stay.
		/// </summary>
		public void Clear()
		{
			lock (m_lock)
			{
				m_samples.Clear();
			}
		}

		/// <summary>
		/// Tells the kernel to stop the stream at its next sample.
		/// </summary>
		public void StopReadingData()
		{
			m_stopReading = true;
		}

		/// <summary>
		/// Saves the PIDs and the samples to a file.
		/// </summary>
		public void SaveBuffer(string fileName)
		{
			new PidCollectionBufferFileSerializer(fileName).Save(this);
		}

		/// <summary>
		/// Replaces the PIDs and the samples with those saved in a file.
		/// </summary>
		/// <exception cref="System.IO.InvalidDataException">The file is not a saved buffer.</exception>
		public void LoadBuffer(string fileName)
		{
			new PidCollectionBufferFileSerializer(fileName).Load(this);
			// Raised on the caller's (the UI's) thread before this returns, as the caller goes on
			// from the display these events show.
			if (PidDataLoaded != null)
			{
				PidDataLoaded(this, EventArgs.Empty);
			}
			if (PidFileDataLoaded != null)
			{
				PidFileDataLoaded(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets a copy of the PIDs and the samples, taken at one moment.
		/// </summary>
		internal void GetContents(out string[] names, out string[] units, out PidDisplayHints[] hints, out List<double[]> samples)
		{
			lock (m_lock)
			{
				names = m_names;
				units = m_units;
				hints = m_hints;
				samples = new List<double[]>(m_samples);
			}
		}

		/// <summary>
		/// Replaces the PIDs and the samples; every sample holds one value per PID.
		/// </summary>
		internal void SetContents(string[] names, string[] units, PidDisplayHints[] hints, List<double[]> samples)
		{
			lock (m_lock)
			{
				m_names = names;
				m_units = units;
				m_hints = hints;
				m_samples = samples;
			}
		}

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.PidList = new PidListCallback(OnPidList);
			eventSink.PidSample = new PidSampleCallback(OnPidSample);
		}

		// A new stream starts: its PIDs replace the old ones, the old samples are dropped and it is not paused.
		private void OnPidList(string[] names, string[] units, int[] hints)
		{
			PidDisplayHints[] displayHints = new PidDisplayHints[hints.Length];
			for (int i = 0; i < hints.Length; i++)
			{
				displayHints[i] = (PidDisplayHints)hints[i];
			}
			SetContents(names, units, displayHints, new List<double[]>());
			m_stopReading = false;
			m_collecting = false;
			m_dataLost = false;
			m_pausePidsUpdate = false;
			RaiseEvent(PidDataLoaded);
		}

		// A null sample means the data was lost; DataLost is raised for the first.
		private int OnPidSample(double[] values)
		{
			if (values == null)
			{
				if (!m_dataLost)
				{
					m_dataLost = true;
					RaiseEvent(DataLost);
				}
			}
			else
			{
				if (!m_collecting)
				{
					m_collecting = true;
					RaiseEvent(CollectingData);
				}
				if (!m_pausePidsUpdate)
				{
					lock (m_lock)
					{
						m_samples.Add(values);
					}
					RaiseEvent(SampleAdded);
				}
			}

			if (m_stopReading)
			{
				return STOP_READING;
			}
			if (m_customPidListAdaptor.ListChanged)
			{
				return REREAD_CUSTOM_PID_LIST;
			}
			return CONTINUE_READING;
		}
	}
}
