using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.VinSummary;

namespace BradaVio.ScannerApp
{
    partial class VINSummaryFormatter
    {
        //this odd looking formatter will be used to format the message accodring to 
        //the type of vehicle information.  There will be types with options, with a single
        //defined vehicle, or possibly no vehicle identified.
        private string[] m_displayMessages = new string[4];

        public string[] DisplayMessages
        {
            get { return m_displayMessages; }
        }

        /// <summary>
        /// generates the message text.  Also checks which type of message formatter
        /// to use and writes the values directly to the DisplayMessage array.
        /// the value returned is used as an error in the calling function
        /// it is important that these selections are null selectable so that the button
        /// items will always upate.
        /// </summary>
        public string GenerateDisplayMessages(VINSummary VINSummary)
        {
            string errorMessage = string.Empty;
            
            // The lines are reset on every call, so values from a previous summary never remain.
            // Types other than 0 and 1 keep the two blank middle lines.
            m_displayMessages[0] = "Current Vehicle Identification is";
            m_displayMessages[1] = string.Empty;
            m_displayMessages[2] = string.Empty;
            m_displayMessages[3] = "Is this correct?";

            if (VINSummary.SummaryType == BINOptionType.OLDSUMMARYSTYLE)
            {
                errorMessage = this.FormatType0Summary(VINSummary);
            }
            else if (VINSummary.SummaryType == BINOptionType.NEWSUMMARYSTYLE)
            {
                this.FormatType1Summary(VINSummary);
            }
            //else summary type 2 has already been catered for by filling
            //with empty strings above

            return errorMessage;
        }

        /// <summary>
        /// Builds line 1 as "year make model" and line 2 as the engine. Missing answers fall back
        /// to the default text.
        /// </summary>
        private void FormatType1Summary(VINSummary VINSummary)
        {
            //first must extract common information from the vehiclesummaryitems
            string year = string.Empty;
            string model = "No Model Defined";
            string engine = "No Engine Defined";

            // If a question appears more than once, the last answer wins.
            for (int i = 0; i < VINSummary.VINSummaryItems.Count; i++)
            {
                if (VINSummary.VINSummaryItems[i].Question == BINOptionType.YEAR)
                {
                    year = VINSummary.VINSummaryItems[i].Answer;
                }
                else if (VINSummary.VINSummaryItems[i].Question == BINOptionType.MODEL)
                {
                    model = VINSummary.VINSummaryItems[i].Answer;
                }
                else if (VINSummary.VINSummaryItems[i].Question == BINOptionType.ENGINE)
                {
                    engine = VINSummary.VINSummaryItems[i].Answer;
                }
            }
            // Keeps only the first 4 characters of the year, e.g. "2004 (4)" becomes "2004 ". A
            // year shorter than 4 characters is dropped entirely.
            m_displayMessages[1] = year.Length >= 4 ? year.Substring(0, 4) + " " : string.Empty;            
            m_displayMessages[1] += VINSummary.Make + " " + model;

            m_displayMessages[2] = engine;
        }
    }
}
