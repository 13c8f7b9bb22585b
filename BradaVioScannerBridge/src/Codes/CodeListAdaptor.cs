using System;
using System.Collections.Generic;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Codes
{
	/// <summary>
	/// Adapts the kernel's code lists to the UI and hands the user's choice back.
	/// </summary>
	public class CodeListAdaptor : UserInteractor
	{
		/// <summary>
		/// Raised when the kernel shows a code list; the kernel waits until SelectCode or Exit.
		/// </summary>
		public event EventHandler<CodeListAvailableEventArgs> CodeListAvailable;

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.CodeList = new CodeListCallback(OnCodeList);
		}

		// Returns the chosen code's index, -1 for none, -2 when interrupted.
		private int OnCodeList(string title, string[] codeNumbers, string[][] attributes)
		{
			List<CodeListItem> codeListItems = new List<CodeListItem>();
			for (int i = 0; i < codeNumbers.Length; i++)
			{
				CodeListItem item = new CodeListItem(codeNumbers[i], i);
				foreach (CodeListAttribute attribute in item.CodeListAttributeList)
				{
					attribute.AttributeValue = attributes[i][(int)attribute.CodeListAttributeType];
				}
				codeListItems.Add(item);
			}

			return Ask(CodeListAvailable, new CodeListAvailableEventArgs(title, codeListItems), (int)CodeListScreenResponse.Interupt);
		}

		/// <summary>
		/// Answers the code list with the chosen code.
		/// </summary>
		/// <param name="item">The chosen code.</param>
		public void SelectCode(CodeListItem item)
		{
			Answer(item.CodeId);
		}

		/// <summary>
		/// Leaves the code list without choosing a code.
		/// </summary>
		public void Exit()
		{
			Answer((int)CodeListScreenResponse.NoCodeSelected);
		}
	}
}
