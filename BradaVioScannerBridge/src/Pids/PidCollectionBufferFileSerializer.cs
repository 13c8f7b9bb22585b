using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace BradaVio.ScannerBridge.Pids
{
	/// <summary>
	/// Saves PID data to a text file and loads it back. The file holds, one per line:
	/// the signature "SCANNER PIDS 1"; "pids N"; N lines of name, units and display hints;
	/// "samples M"; M lines of N values ("R" format, invariant culture, NaN for a PID not read).
	/// Fields are tab-separated; backslash, tab, CR and LF in names and units are escaped as
	/// \\, \t, \r and \n.
	/// </summary>
	internal class PidCollectionBufferFileSerializer : IPidCollectionBufferSerializer
	{
		private const string SIGNATURE = "SCANNER PIDS 1";
		private const string PIDS_HEADER = "pids ";
		private const string SAMPLES_HEADER = "samples ";
		private const char SEPARATOR = '\t';

		private static readonly CultureInfo s_invariant = CultureInfo.InvariantCulture;

		private readonly string m_fileName;

		/// <summary>
		/// Creates a serializer for the file.
		/// </summary>
		public PidCollectionBufferFileSerializer(string fileName)
		{
			m_fileName = fileName;
		}

		/// <summary>
		/// Replaces the PIDs and samples of pidsData with the file's.
		/// </summary>
		/// <exception cref="InvalidDataException">The file is not a saved buffer.</exception>
		public void Load(PidsData pidsData)
		{
			string[] lines = File.ReadAllLines(m_fileName, Encoding.UTF8);
			if (lines.Length == 0 || lines[0] != SIGNATURE)
			{
				throw new InvalidDataException("The file is not a saved PID buffer.");
			}

			try
			{
				int line = 1;
				int pidCount = ReadCount(lines, line++, PIDS_HEADER);
				string[] names = new string[pidCount];
				string[] units = new string[pidCount];
				PidDisplayHints[] hints = new PidDisplayHints[pidCount];
				for (int i = 0; i < pidCount; i++)
				{
					string[] fields = ReadFields(lines, line++, 3);
					names[i] = Unescape(fields[0]);
					units[i] = Unescape(fields[1]);
					hints[i] = (PidDisplayHints)int.Parse(fields[2], NumberStyles.AllowLeadingSign, s_invariant);
				}

				int sampleCount = ReadCount(lines, line++, SAMPLES_HEADER);
				List<double[]> samples = new List<double[]>();
				for (int i = 0; i < sampleCount; i++)
				{
					string[] fields = ReadFields(lines, line++, pidCount);
					double[] values = new double[pidCount];
					for (int j = 0; j < pidCount; j++)
					{
						values[j] = double.Parse(fields[j], NumberStyles.Float, s_invariant);
					}
					samples.Add(values);
				}

				if (line != lines.Length)
				{
					throw new InvalidDataException("The PID buffer has extra lines.");
				}
				pidsData.SetContents(names, units, hints, samples);
			}
			catch (FormatException e)
			{
				throw new InvalidDataException("The PID buffer is malformed.", e);
			}
			catch (OverflowException e)
			{
				throw new InvalidDataException("The PID buffer is malformed.", e);
			}
		}

		/// <summary>
		/// Writes the PIDs and samples of pidsData to the file.
		/// </summary>
		public void Save(PidsData pidsData)
		{
			string[] names;
			string[] units;
			PidDisplayHints[] hints;
			List<double[]> samples;
			pidsData.GetContents(out names, out units, out hints, out samples);

			using (StreamWriter writer = new StreamWriter(m_fileName, false, new UTF8Encoding(false)))
			{
				writer.WriteLine(SIGNATURE);
				writer.WriteLine(PIDS_HEADER + names.Length.ToString(s_invariant));
				for (int i = 0; i < names.Length; i++)
				{
					writer.WriteLine(Escape(names[i]) + SEPARATOR + Escape(units[i]) + SEPARATOR + ((int)hints[i]).ToString(s_invariant));
				}

				writer.WriteLine(SAMPLES_HEADER + samples.Count.ToString(s_invariant));
				foreach (double[] values in samples)
				{
					string[] fields = new string[values.Length];
					for (int j = 0; j < values.Length; j++)
					{
						fields[j] = values[j].ToString("R", s_invariant);
					}
					writer.WriteLine(string.Join(SEPARATOR.ToString(), fields));
				}
			}
		}

		// Reads a "header N" line; the N lines it announces must follow.
		private static int ReadCount(string[] lines, int line, string header)
		{
			if (line >= lines.Length || !lines[line].StartsWith(header, StringComparison.Ordinal))
			{
				throw new InvalidDataException("The PID buffer lacks its '" + header.Trim() + "' line.");
			}
			int count = int.Parse(lines[line].Substring(header.Length), NumberStyles.None, s_invariant);
			if (count > lines.Length - line - 1)
			{
				throw new InvalidDataException("The PID buffer ends early.");
			}
			return count;
		}

		// Reads a line of exactly count tab-separated fields (an empty line holds none).
		private static string[] ReadFields(string[] lines, int line, int count)
		{
			if (line >= lines.Length)
			{
				throw new InvalidDataException("The PID buffer ends early.");
			}
			string[] fields = (lines[line].Length == 0) ? new string[0] : lines[line].Split(SEPARATOR);
			if (fields.Length != count)
			{
				throw new InvalidDataException("A line of the PID buffer has the wrong number of fields.");
			}
			return fields;
		}

		private static string Escape(string text)
		{
			if (text == null)
			{
				return string.Empty;
			}
			return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		private static string Unescape(string text)
		{
			StringBuilder result = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c != '\\')
				{
					result.Append(c);
					continue;
				}
				if (++i == text.Length)
				{
					throw new InvalidDataException("A name or units of the PID buffer ends in an escape.");
				}
				switch (text[i])
				{
					case '\\': result.Append('\\'); break;
					case 't': result.Append('\t'); break;
					case 'r': result.Append('\r'); break;
					case 'n': result.Append('\n'); break;
					default: throw new InvalidDataException("A name or units of the PID buffer has an unknown escape.");
				}
			}
			return result.ToString();
		}
	}
}
