using System;

namespace BradaVio.ScannerBridge.LegacyDisplay
{
	/// <summary>
	/// The lines the legacy LCD shows.
	/// </summary>
	public class LCD
	{
		private readonly string[] m_lines;

		/// <summary>
		/// Creates an LCD showing the lines.
		/// </summary>
		/// <param name="lines">The lines, top first; empty for a clear LCD.</param>
		public LCD(string[] lines)
		{
			m_lines = lines;
		}

		/// <summary>
		/// The lines, top first.
		/// </summary>
		public string[] Lines
		{
			get { return m_lines; }
		}

		/// <summary>
		/// True when no line holds any text (blank lines count as empty).
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				foreach (string line in m_lines)
				{
					if (!string.IsNullOrWhiteSpace(line))
					{
						return false;
					}
				}
				return true;
			}
		}
	}

	/// <summary>
	/// The LCD's lines changed.
	/// </summary>
	public class LCDChangedEventArgs : EventArgs
	{
		private readonly LCD m_lcd;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="lcd">The LCD as it now shows.</param>
		public LCDChangedEventArgs(LCD lcd)
		{
			m_lcd = lcd;
		}

		/// <summary>
		/// The LCD as it now shows.
		/// </summary>
		public LCD LCD
		{
			get { return m_lcd; }
		}
	}
}
