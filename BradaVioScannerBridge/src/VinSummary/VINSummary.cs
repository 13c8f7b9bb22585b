using System.Collections.Generic;

namespace BradaVio.ScannerBridge.VinSummary
{
	/// <summary>
	/// The vehicle the kernel identified: its VIN, make and the answers to the selection questions.
	/// </summary>
	public class VINSummary
	{
		private readonly int m_summaryType;
		private readonly string m_vin;
		private readonly string m_make;
		private readonly List<VINSummaryItem> m_vinSummaryItems = new List<VINSummaryItem>();

		/// <summary>
		/// Creates the summary from the kernel's values.
		/// </summary>
		/// <param name="summaryType">The summary style (BINOptionType.OLDSUMMARYSTYLE or NEWSUMMARYSTYLE).</param>
		/// <param name="vin">The VIN.</param>
		/// <param name="make">The make.</param>
		/// <param name="questions">The questions, each answered at the same index of answers.</param>
		/// <param name="answers">The answers.</param>
		public VINSummary(int summaryType, string vin, string make, string[] questions, string[] answers)
		{
			m_summaryType = summaryType;
			m_vin = vin;
			m_make = make;
			for (int i = 0; i < questions.Length; i++)
			{
				m_vinSummaryItems.Add(new VINSummaryItem(questions[i], answers[i]));
			}
		}

		/// <summary>
		/// The summary style (BINOptionType.OLDSUMMARYSTYLE or NEWSUMMARYSTYLE).
		/// </summary>
		public int SummaryType
		{
			get { return m_summaryType; }
		}

		/// <summary>
		/// The VIN.
		/// </summary>
		public string VIN
		{
			get { return m_vin; }
		}

		/// <summary>
		/// The make.
		/// </summary>
		public string Make
		{
			get { return m_make; }
		}

		/// <summary>
		/// The questions and their answers, in the kernel's order.
		/// </summary>
		public List<VINSummaryItem> VINSummaryItems
		{
			get { return m_vinSummaryItems; }
		}
	}

	/// <summary>
	/// One question of a VIN summary (e.g. YEAR, MODEL, ENGINE) and its answer.
	/// </summary>
	public class VINSummaryItem
	{
		private readonly string m_question;
		private readonly string m_answer;

		/// <summary>
		/// Creates the item.
		/// </summary>
		/// <param name="question">The question.</param>
		/// <param name="answer">The answer.</param>
		public VINSummaryItem(string question, string answer)
		{
			m_question = question;
			m_answer = answer;
		}

		/// <summary>
		/// The question.
		/// </summary>
		public string Question
		{
			get { return m_question; }
		}

		/// <summary>
		/// The answer.
		/// </summary>
		public string Answer
		{
			get { return m_answer; }
		}
	}
}
