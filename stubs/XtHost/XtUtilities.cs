// STAND-IN: the Xt host's utilities (BradaVioXt.XtUtilities): the breadcrumb log, the licence
// challenge helper and the power-event filter, written from the module's callers.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using BradaVioXt.ServiceInterfaces.VDoc;

namespace BradaVioXt.XtUtilities
{
	/// <summary>
	/// Appends a module's traces to the breadcrumb log: the file named by XT_BREADCRUMB_LOG, else
	/// Breadcrumbs.log in the program's folder.
	/// </summary>
	public class XtBreadcrumbRecorder
	{
		private static readonly object s_lock = new object();
		private readonly string m_moduleName;

		/// <summary>
		/// Creates a recorder for the module. The stand-in's lines do not name the document.
		/// </summary>
		public XtBreadcrumbRecorder(string moduleName, IVDocAccessor vdocAccessor)
		{
			m_moduleName = moduleName;
		}

		internal static string LogPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("XT_BREADCRUMB_LOG");
				return string.IsNullOrEmpty(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Breadcrumbs.log") : path;
			}
		}

		/// <summary>
		/// Appends "time module: text" to the log.
		/// </summary>
		public void Record(string text)
		{
			lock (s_lock)
			{
				File.AppendAllText(LogPath, DateTime.Now.ToString("HH:mm:ss.fff") + " " + m_moduleName + ": " + text + Environment.NewLine);
			}
		}
	}

	/// <summary>
	/// The licence challenge: a fresh random string, and the signature an authorizer must return
	/// for it (the stand-in holds no key: nothing can return it).
	/// </summary>
	public static class AuthenticationCryptoHelper
	{
		/// <summary>
		/// A fresh random challenge.
		/// </summary>
		public static string RandomString()
		{
			byte[] bytes = new byte[16];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(bytes);
			}
			return Convert.ToBase64String(bytes);
		}

		/// <summary>
		/// The signature expected for the challenge. Stand-in: no licence exists here, so the expected
		/// response is a fresh random value on every call, which no authorizer can know or compute.
		/// </summary>
		public static string BuildAuthenticationResponse(string challenge)
		{
			return RandomString();
		}
	}

	/// <summary>
	/// Watches the system's power events (SystemEvents.PowerModeChanged, as far as Mono raises it):
	/// a suspend while suspension is not allowed raises SuspendCancelled, a resume raises Resuming.
	/// Both are raised with the owner control as sender.
	/// </summary>
	public class SystemSuspensionFilter
	{
		private readonly Control m_owner;
		private bool m_suspensionAllowed = true;

		/// <summary>
		/// Starts listening for the owner; stops when the owner is disposed.
		/// </summary>
		public SystemSuspensionFilter(Control owner)
		{
			m_owner = owner;
			SystemEvents.PowerModeChanged += OnPowerModeChanged;
			owner.Disposed += delegate { SystemEvents.PowerModeChanged -= OnPowerModeChanged; };
		}

		/// <summary>
		/// The system went to suspend while suspension was not allowed.
		/// </summary>
		public event EventHandler SuspendCancelled;

		/// <summary>
		/// The system resumes.
		/// </summary>
		public event EventHandler Resuming;

		/// <summary>
		/// Whether suspension is allowed now.
		/// </summary>
		public bool SuspensionAllowed
		{
			get { return m_suspensionAllowed; }
		}

		/// <summary>
		/// Allows or forbids suspension.
		/// </summary>
		public void AllowSuspension(bool allow)
		{
			m_suspensionAllowed = allow;
		}

		internal void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			EventHandler handler = null;
			if (e.Mode == PowerModes.Suspend && !m_suspensionAllowed)
			{
				handler = SuspendCancelled;
			}
			else if (e.Mode == PowerModes.Resume)
			{
				handler = Resuming;
			}

			if (handler != null)
			{
				handler(m_owner, EventArgs.Empty);
			}
		}
	}
}
