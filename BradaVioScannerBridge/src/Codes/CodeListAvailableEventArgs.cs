using System;
using System.Collections.Generic;

namespace BradaVio.ScannerBridge.Codes
{
	/// <summary>
	/// The kernel shows a code list.
	/// </summary>
	public class CodeListAvailableEventArgs : EventArgs
	{
		private readonly string m_title;
		private readonly List<CodeListItem> m_codeListItems;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="title">The list's title.</param>
		/// <param name="codeListItems">The codes, in the kernel's order.</param>
		public CodeListAvailableEventArgs(string title, List<CodeListItem> codeListItems)
		{
			m_title = title;
			m_codeListItems = codeListItems;
		}

		/// <summary>
		/// The list's title.
		/// </summary>
		public string Title
		{
			get { return m_title; }
		}

		/// <summary>
		/// The codes, in the kernel's order.
		/// </summary>
		public List<CodeListItem> CodeListItems
		{
			get { return m_codeListItems; }
		}
	}
}
