// STAND-IN: replaces the scan kernel (SMK), the scan tool and the vehicle. The kernel runs a
// vehicle-database file (plain XML, described in the README's stand-ins section) through the IAssmkEventSink
// callbacks; the scan tool's state lives in a small text file (see ScanTool). Every value shown
// comes from those files; nothing here is canned.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScanKernel
{
	/// <summary>
	/// Runs a vehicle database on its own thread, raising the sink's callbacks as a scan kernel would.
	/// </summary>
	public class ScanKernel
	{
		private enum Flow { Next, Abandon, End }

		private static readonly CultureInfo s_inv = CultureInfo.InvariantCulture;

		private readonly IAssmkEventSink m_sink;
		private XmlElement m_database;
		private Thread m_thread;
		private volatile bool m_stop;
		private bool m_inside;

		/// <summary>Creates a kernel that raises its callbacks on <paramref name="sink"/>.</summary>
		public ScanKernel(IAssmkEventSink sink)
		{
			m_sink = sink;
		}

		/// <summary>True while the run thread is alive.</summary>
		public bool IsRunning { get { Thread t = m_thread; return t != null && t.IsAlive; } }

		/// <summary>
		/// Parses the vehicle database. Returns 0 when loaded, 1 when the scan tool is not connected
		/// (checked first), 2 when the file is missing or not a valid database. Sleeps the root's
		/// loadTime attribute (ms, default 0) to simulate loading.
		/// </summary>
		public int Load(string databaseFile)
		{
			if (!ScanTool.Connected) return 1;
			if (string.IsNullOrEmpty(databaseFile) || !File.Exists(databaseFile)) return 2;
			XmlElement root;
			int loadTime;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(databaseFile);
				root = doc.DocumentElement;
				if (root == null || root.Name != "database") return 2;
				loadTime = Int(root, "loadTime", 0, 0);
			}
			catch (Exception e) when (e is XmlException || e is FormatException || e is OverflowException || e is IOException || e is UnauthorizedAccessException)
			{
				return 2;
			}
			Thread.Sleep(loadTime);
			m_database = root;
			return 0;
		}

		/// <summary>Runs the loaded database on the kernel's own background thread and returns at once. Does nothing while a run is going.</summary>
		/// <exception cref="InvalidOperationException">No database was loaded.</exception>
		public void Start()
		{
			if (IsRunning) return;
			XmlElement root = m_database;
			if (root == null) throw new InvalidOperationException("No vehicle database loaded.");
			m_stop = false;
			m_thread = new Thread(() => Run(root)) { IsBackground = true, Name = "ScanKernel" };
			m_thread.Start();
		}

		/// <summary>
		/// Ends the run: sets the stop flag, calls <paramref name="releaseWaits"/> (may be null) so a waiting
		/// callback returns, then joins the run thread (up to 5 s). Safe when not started or already ended.
		/// </summary>
		public void Shutdown(EventCallback releaseWaits)
		{
			m_stop = true;
			if (releaseWaits != null) releaseWaits();
			Thread t = m_thread;
			if (t != null && t != Thread.CurrentThread) t.Join(5000);
		}

		private void Run(XmlElement root)
		{
			try
			{
				try
				{
					Enter();
					if (root.HasAttribute("ben")) { NoticeCallback ben = m_sink.Ben; if (ben != null) ben(root.GetAttribute("ben")); }
					if (!m_stop) RunSteps(root);
				}
				finally
				{
					Leave();
				}
			}
			catch (Exception e)
			{
				// A callback threw, or a step of the database is malformed: the run ends quietly.
				Debug.WriteLine("ScanKernel run ended by an exception: " + e.Message);
			}
		}

		// Runs the step elements below parent in order. Abandon means "back to the enclosing menu".
		private Flow RunSteps(XmlElement parent)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null) continue;
				Flow f = RunStep(e);
				if (f != Flow.Next) return f;
				if (m_stop) return Flow.End;
			}
			return Flow.Next;
		}

		private Flow RunStep(XmlElement e)
		{
			switch (e.Name)
			{
				case "menu": return RunMenu(e);
				case "message": return RunMessage(e);
				case "progress":
				{
					int steps = Int(e, "steps", 10, 1), delay = Int(e, "delay", 0, 0);
					TaskCallback task = m_sink.ProgressTask;
					if (task != null) task(e.GetAttribute("task"));
					for (int k = 1; k <= steps; k++)
					{
						if (!Sleep(delay)) return Flow.End;
						ProgressCallback progress = m_sink.Progress;
						if (progress != null) progress(k * 100 / steps);
						if (m_stop) return Flow.End;
					}
					task = m_sink.ProgressTask;
					if (task != null) task(null);
					return After();
				}
				case "busy":
				{
					TaskCallback busy = m_sink.BusyTask;
					if (busy != null) busy(e.GetAttribute("task"));
					if (!Sleep(Int(e, "duration", 0, 0))) return Flow.End;
					busy = m_sink.BusyTask;
					if (busy != null) busy(null);
					return After();
				}
				case "codelist":
				{
					List<XmlElement> codes = Children(e, "code");
					string[] numbers = new string[codes.Count];
					string[][] attributes = new string[codes.Count][];
					for (int i = 0; i < codes.Count; i++)
					{
						numbers[i] = codes[i].GetAttribute("number");
						attributes[i] = new string[Enum.GetValues(typeof(CodeAttributeType)).Length];
						attributes[i][(int)CodeAttributeType.Description] = codes[i].GetAttribute("description");
						attributes[i][(int)CodeAttributeType.Status] = codes[i].GetAttribute("status");
					}
					CodeListCallback list = m_sink.CodeList;
					if (list == null) return Flow.End;
					int r = Wait(() => list(e.GetAttribute("title"), numbers, attributes));
					return r == -2 ? Flow.End : After();
				}
				case "dtcstatus": return RunDtcStatus(e);
				case "vinsummary":
				{
					List<XmlElement> items = Children(e, "item");
					string[] questions = items.ConvertAll(i => i.GetAttribute("question")).ToArray();
					string[] answers = items.ConvertAll(i => i.GetAttribute("answer")).ToArray();
					VINSummaryCallback vin = m_sink.VINSummary;
					if (vin == null) return Flow.End;
					int r = Wait(() => vin(Int(e, "style", 1, int.MinValue), e.GetAttribute("vin"), e.GetAttribute("make"), questions, answers));
					if (m_stop) return Flow.End;
					return r == 1 ? Flow.Next : Flow.Abandon;
				}
				case "lcd":
				{
					string[] lines = Children(e, "line").ConvertAll(l => l.InnerText).ToArray();
					LCDCallback lcd = m_sink.LCDUpdate;
					if (lcd != null) lcd(lines);
					if (!Sleep(Int(e, "duration", 0, 0))) return Flow.End;
					return After();
				}
				case "led":
				{
					LEDCommandCallback led = m_sink.LEDCommand;
					if (led != null) led((byte)Int(e, "index", 255, 0, 255), (byte)Int(e, "state", 0, 0, 255));
					return After();
				}
				case "ben":
				{
					NoticeCallback ben = m_sink.Ben;
					if (ben != null) ben(e.GetAttribute("value"));
					return After();
				}
				case "pids": return RunPids(e);
				case "troubleshooter":
				{
					TroubleshooterCallback ts = m_sink.Troubleshooter;
					if (ts != null) ts(e.GetAttribute("event"), e.GetAttribute("message"));
					return After();
				}
				case "disconnect":
				{
					EventCallback disconnected = m_sink.Disconnected;
					if (disconnected != null) disconnected();
					return Flow.End;
				}
				default: return After();
			}
		}

		// The scan-tool menu loop: a chosen option runs, then the same menu is shown again.
		private Flow RunMenu(XmlElement e)
		{
			List<XmlElement> options = Children(e, "option");
			string[] texts = options.ConvertAll(o => o.GetAttribute("text")).ToArray();
			bool[] hasChildren = options.ConvertAll(o => o.GetElementsByTagName("menu").Count > 0).ToArray();
			SenderType sender = Named<SenderType>(e, "sender", SenderType.Scanner);
			long id = Long(e, "id", 0);
			while (true)
			{
				MenuCallback menu = m_sink.Menu;
				if (menu == null) return Flow.End;
				int r = Wait(() => menu(sender, id, e.GetAttribute("type"), e.GetAttribute("title"), e.GetAttribute("instruction"), texts, hasChildren));
				if (m_stop || r < -1) return Flow.End;
				if (r == -1) return Flow.Abandon; // back: the enclosing menu is shown again (top level: run ends)
				if (r < options.Count && RunSteps(options[r]) == Flow.End) return Flow.End;
				// Next or Abandon (or an out-of-range choice): show this menu again.
			}
		}

		private Flow RunMessage(XmlElement e)
		{
			MessageCallback message = m_sink.Message;
			if (message == null) return Flow.End;
			int r = Wait(() => message(Named<MessageType>(e, "type", MessageType.Information), e.GetAttribute("title"), e.GetAttribute("text"),
				Named<ConfirmOptions>(e, "confirm", ConfirmOptions.OK), e.GetAttribute("confirmText"),
				Named<RejectOptions>(e, "reject", RejectOptions.None), e.GetAttribute("rejectText"),
				Named<SupplementalInformationType>(e, "supplementalType", SupplementalInformationType.None), e.GetAttribute("supplemental")));
			if (m_stop) return Flow.End;
			if (r == 1) return Flow.Next;
			return r == 0 ? Flow.Abandon : Flow.End;
		}

		private Flow RunDtcStatus(XmlElement e)
		{
			DTCStatusCodeCallback ask = m_sink.DTCStatusCode;
			if (ask == null) return Flow.End;
			string code = null;
			int n = Wait(() => ask(out code));
			if (m_stop) return Flow.End;
			if (n < 0) return Flow.Next;
			int state = -1;
			string error = "No status available for " + code;
			XmlElement dtc = Children(e, "dtc").Find(d => Same(d.GetAttribute("code"), code) && Int(d, "type", 0, 0, 4) == n);
			XmlElement err = Children(e, "error").Find(d => Same(d.GetAttribute("code"), code));
			if (dtc != null) { state = Int(dtc, "state", 0, 0, 6); error = null; }
			else if (err != null) error = err.GetAttribute("text");
			DTCStatusCallback show = m_sink.DTCStatus;
			if (show == null) return Flow.End;
			Wait(() => { show(code, n, state, error); return 0; });
			return After();
		}

		private sealed class Pid
		{
			public string Name, Units, Quantity;
			public int Hint, Index, Dir = 1;
			public double Min, Max, Step, Value;
			public double[] Values;
			public bool Imperial;
		}

		// A live data stream: PidList once, then one PidSample every interval until told to stop.
		private Flow RunPids(XmlElement e)
		{
			List<Pid> pids = Children(e, "pid").ConvertAll(p => new Pid
			{
				Name = p.GetAttribute("name"), Units = p.GetAttribute("units"), Quantity = p.GetAttribute("quantity"),
				Hint = Int(p, "hints", 0, int.MinValue), Min = Dbl(p, "min", 0), Max = Dbl(p, "max", 100), Step = Dbl(p, "step", 1),
				Values = Numbers(p.GetAttribute("values")),
			});
			foreach (Pid p in pids)
			{
				p.Value = p.Min;
				if (p.Quantity.Length == 0) continue;
				UnitsCallback units = m_sink.Units;
				p.Imperial = units != null && units(p.Quantity) == UnitType.Imperial;
				if (m_stop) return Flow.End;
				if (p.Imperial) p.Units = p.Quantity == "Temperature" ? "\u00b0F" : p.Quantity == "Speed" ? "mph" : "psi";
			}
			PidListCallback list = m_sink.PidList;
			if (list != null) list(pids.ConvertAll(p => p.Name).ToArray(), pids.ConvertAll(p => p.Units).ToArray(), pids.ConvertAll(p => p.Hint).ToArray());
			if (m_stop) return Flow.End;
			int interval = Int(e, "interval", 200, 0), lostAfter = Int(e, "lostAfter", 0, 0), sent = 0;
			bool[] chosen = null;
			while (true)
			{
				if (chosen == null)
				{
					CustomPidListCallback custom = m_sink.CustomPidList;
					int[] indexes = custom != null ? custom() : null;
					if (m_stop) return Flow.End;
					chosen = new bool[pids.Count];
					for (int i = 0; i < pids.Count; i++) chosen[i] = indexes == null;
					if (indexes != null) foreach (int i in indexes) if (i >= 0 && i < pids.Count) chosen[i] = true;
				}
				PidSampleCallback sample = m_sink.PidSample;
				if (sample == null) return Flow.Next;
				if (lostAfter > 0 && sent >= lostAfter)
				{
					// The data is lost: the stream stays open, with no data, until it is stopped.
					if (sample(null) == 1 || m_stop) return After();
					if (!Sleep(interval)) return Flow.End;
					continue;
				}
				double[] values = new double[pids.Count];
				for (int i = 0; i < pids.Count; i++) values[i] = chosen[i] ? Current(pids[i]) : double.NaN;
				int r = sample(values);
				sent++;
				if (m_stop || r == 1) return After();
				if (r == 2) chosen = null;
				foreach (Pid p in pids) Advance(p);
				if (!Sleep(interval)) return Flow.End;
			}
		}

		private static double Current(Pid p)
		{
			double x = p.Values != null ? p.Values[p.Index % p.Values.Length] : p.Value;
			if (!p.Imperial) return x;
			if (p.Quantity == "Temperature") return x * 9 / 5 + 32;
			return p.Quantity == "Speed" ? x * 0.621371 : x * 0.145038;
		}

		private static void Advance(Pid p)
		{
			if (p.Values != null) { p.Index = (p.Index + 1) % p.Values.Length; return; }
			double next = p.Value + p.Dir * p.Step;
			if (next > p.Max || next < p.Min) { p.Dir = -p.Dir; next = p.Value + p.Dir * p.Step; }
			p.Value = Math.Max(p.Min, Math.Min(p.Max, next));
		}

		// The child elements of e named name.
		private static List<XmlElement> Children(XmlElement e, string name)
		{
			List<XmlElement> list = new List<XmlElement>();
			foreach (XmlNode n in e.ChildNodes) if (n is XmlElement && n.Name == name) list.Add((XmlElement)n);
			return list;
		}

		private static int Int(XmlElement e, string name, int def, int min, int max = int.MaxValue)
		{
			if (!e.HasAttribute(name)) return def;
			int v = int.Parse(e.GetAttribute(name), NumberStyles.Integer, s_inv);
			if (v < min || v > max) throw new FormatException(name + " out of range");
			return v;
		}

		private static long Long(XmlElement e, string name, long def)
		{
			return e.HasAttribute(name) ? long.Parse(e.GetAttribute(name), NumberStyles.Integer, s_inv) : def;
		}

		private static double Dbl(XmlElement e, string name, double def)
		{
			return e.HasAttribute(name) ? double.Parse(e.GetAttribute(name), NumberStyles.Float, s_inv) : def;
		}

		private static double[] Numbers(string text)
		{
			string[] parts = text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			return Array.ConvertAll(parts, s => double.Parse(s, NumberStyles.Float, s_inv));
		}

		private static T Named<T>(XmlElement e, string name, T def) where T : struct
		{
			if (!e.HasAttribute(name)) return def;
			T v;
			string s = e.GetAttribute(name);
			if (s.Length == 0 || char.IsDigit(s[0]) || s[0] == '-' || !System.Enum.TryParse(s, true, out v) || !System.Enum.IsDefined(typeof(T), v))
				throw new FormatException("Unknown " + typeof(T).Name + " " + s);
			return v;
		}

		private static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		private Flow After() { return m_stop ? Flow.End : Flow.Next; }

		// Waiting callbacks run outside the state machine.
		private T Wait<T>(Func<T> call)
		{
			Leave();
			try { return call(); }
			finally { Enter(); }
		}

		private void Enter()
		{
			m_inside = true;
			EventCallback cb = m_sink.EnterStateMachine;
			if (cb != null) cb();
		}

		private void Leave()
		{
			if (!m_inside) return;
			m_inside = false;
			EventCallback cb = m_sink.LeaveStateMachine;
			if (cb != null) cb();
		}

		// Sleeps in small slices; false when the stop flag was set.
		private bool Sleep(int ms)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!m_stop)
			{
				long left = ms - watch.ElapsedMilliseconds;
				if (left <= 0) return true;
				Thread.Sleep((int)Math.Min(20, left));
			}
			return false;
		}
	}

	/// <summary>
	/// The scan tool's state, kept in a small text file of "key=value" lines so a run can set it:
	/// connected=true|false, firmware=&lt;version&gt;, fault=true|false (failnext=true makes the next download fail).
	/// </summary>
	public static class ScanTool
	{
		private static readonly object s_lock = new object();

		/// <summary>The state file: SCANNER_TOOL_STATE if set, else "ScanTool.state" in the application's base directory.</summary>
		private static string StateFile
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("SCANNER_TOOL_STATE");
				return string.IsNullOrEmpty(env) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScanTool.state") : env;
			}
		}

		/// <summary>Whether the tool is connected (default true). Re-read from the state file on every get.</summary>
		public static bool Connected { get { return Flag("connected", true); } }

		/// <summary>The tool's firmware version (default "0"). Re-read from the state file on every get.</summary>
		public static string FirmwareVersion { get { string v; return ReadState().TryGetValue("firmware", out v) ? v : "0"; } }

		/// <summary>Whether the tool reports a fault (default false). Re-read from the state file on every get.</summary>
		public static bool Fault { get { return Flag("fault", false); } }

		/// <summary>The version ("version=X" line) of a firmware .bin text file; null when absent or unreadable.</summary>
		public static string ReadFirmwareVersion(string binFile)
		{
			try
			{
				if (string.IsNullOrEmpty(binFile) || !File.Exists(binFile)) return null;
				foreach (string line in File.ReadAllLines(binFile))
				{
					string t = line.Trim();
					if (!t.StartsWith("version=", StringComparison.Ordinal)) continue;
					string v = t.Substring("version=".Length).Trim();
					return v.Length > 0 ? v : null;
				}
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			return null;
		}

		/// <summary>
		/// Downloads a firmware .bin into the tool. Returns false (state unchanged) when not connected, when the
		/// bin has no version, or when the state has failnext=true (that key is then removed). Otherwise reports
		/// progress 0..100 in steps of 10 about 50 ms apart, stores firmware=&lt;version&gt; and fault=false, and returns true.
		/// </summary>
		public static bool DownloadFirmware(string binFile, ProgressCallback progress)
		{
			if (!Connected) return false;
			string version = ReadFirmwareVersion(binFile);
			if (version == null) return false;
			string failNext;
			if (ReadState().TryGetValue("failnext", out failNext) && Same(failNext, "true"))
			{
				WriteState(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "failnext", null } });
				return false;
			}
			for (int p = 0; p <= 100; p += 10)
			{
				if (p > 0) Thread.Sleep(50);
				if (progress != null) progress(p);
			}
			WriteState(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "firmware", version }, { "fault", "false" } });
			return true;
		}

		private static bool Flag(string key, bool def)
		{
			string v;
			bool b;
			return ReadState().TryGetValue(key, out v) && bool.TryParse(v, out b) ? b : def;
		}

		private static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		// Keys with empty values count as missing; a missing or unreadable file gives no keys.
		private static Dictionary<string, string> ReadState()
		{
			Dictionary<string, string> state = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			lock (s_lock)
			{
				try
				{
					string file = StateFile;
					if (!File.Exists(file)) return state;
					foreach (string line in File.ReadAllLines(file))
					{
						int eq = line.IndexOf('=');
						if (eq <= 0) continue;
						string value = line.Substring(eq + 1).Trim();
						if (value.Length > 0) state[line.Substring(0, eq).Trim()] = value;
					}
				}
				catch (IOException) { }
				catch (UnauthorizedAccessException) { }
			}
			return state;
		}

		// Sets keys (a null value removes the key), keeping the file's other lines.
		private static void WriteState(Dictionary<string, string> changes)
		{
			lock (s_lock)
			{
				string file = StateFile;
				List<string> lines = new List<string>(File.Exists(file) ? File.ReadAllLines(file) : new string[0]);
				lines.RemoveAll(l => l.IndexOf('=') > 0 && changes.ContainsKey(l.Substring(0, l.IndexOf('=')).Trim()));
				foreach (KeyValuePair<string, string> c in changes) if (c.Value != null) lines.Add(c.Key + "=" + c.Value);
				File.WriteAllLines(file, lines.ToArray());
			}
		}
	}
}
