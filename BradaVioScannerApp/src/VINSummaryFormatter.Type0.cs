using BradaVio.ScannerBridge.VinSummary;

namespace BradaVio.ScannerApp
{
    partial class VINSummaryFormatter
    {
        /// <summary>
        /// The older summary style: line 1 is the make and the VIN, line 2 the answers in the
        /// kernel's order. Returns an error text when the summary names no vehicle, else empty.
        /// </summary>
        private string FormatType0Summary(VINSummary vinSummary)
        {
            m_displayMessages[1] = (vinSummary.Make + " " + vinSummary.VIN).Trim();

            string[] answers = new string[vinSummary.VINSummaryItems.Count];
            for (int i = 0; i < answers.Length; i++)
            {
                answers[i] = vinSummary.VINSummaryItems[i].Answer;
            }
            m_displayMessages[2] = string.Join(" ", answers);

            return m_displayMessages[1].Length == 0 ? "No vehicle identification available" : string.Empty;
        }
    }
}
