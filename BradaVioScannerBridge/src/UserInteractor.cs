using System;
using System.ComponentModel;
using System.Threading;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Base of the adaptors. Raises their events on the UI thread through the Synchronizer, and
	/// lets the kernel's thread wait until the user's answer arrives.
	/// </summary>
	public class UserInteractor
	{
		private ISynchronizeInvoke m_synchronizer;
		private readonly ManualResetEvent m_answered = new ManualResetEvent(false);
		private int m_answer;
		private bool m_released;

		/// <summary>
		/// Sets the target that events are raised through; without one they are raised on the
		/// calling thread.
		/// </summary>
		public virtual ISynchronizeInvoke Synchronizer
		{
			set { m_synchronizer = value; }
		}

		/// <summary>
		/// Raises the event. With a synchronizer the handler is queued on its thread and this
		/// returns at once, so a handler that shows a modal dialog never blocks the raiser.
		/// </summary>
		protected void RaiseEvent<T>(EventHandler<T> handler, T args) where T : EventArgs
		{
			if (handler != null)
			{
				Raise(handler, args, delegate { handler(this, args); });
			}
		}

		/// <summary>
		/// Raises an event that carries no data, in the same way.
		/// </summary>
		protected void RaiseEvent(EventHandler handler)
		{
			if (handler != null)
			{
				Raise(handler, EventArgs.Empty, delegate { handler(this, EventArgs.Empty); });
			}
		}

		private void Raise(Delegate handler, EventArgs args, ThreadStart direct)
		{
			if (m_synchronizer != null)
			{
				m_synchronizer.BeginInvoke(handler, new object[] { this, args });
			}
			else
			{
				direct();
			}
		}

		/// <summary>
		/// Raises the event and blocks until Answer is called. With no handler, or once released,
		/// the released answer is returned.
		/// </summary>
		protected int Ask<T>(EventHandler<T> handler, T args, int releasedAnswer) where T : EventArgs
		{
			m_answered.Reset();
			if (handler == null || m_released)
			{
				return releasedAnswer;
			}

			RaiseEvent(handler, args);
			m_answered.WaitOne();
			return m_released ? releasedAnswer : m_answer;
		}

		/// <summary>
		/// Hands the user's answer to the waiting kernel thread.
		/// </summary>
		protected void Answer(int answer)
		{
			m_answer = answer;
			m_answered.Set();
		}

		/// <summary>
		/// Releases a waiting question and every later one (true), or lets questions wait again (false).
		/// </summary>
		internal void Release(bool released)
		{
			m_released = released;
			if (released)
			{
				m_answered.Set();
			}
		}
	}
}
