using System.Collections.Generic;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Menus;

namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// A menu adaptor that lets its filters answer the kernel's menus before the user sees them.
    /// </summary>
    internal class FilterMenuAdaptor : MenuAdaptor
    {
        private readonly List<IMenuFilter> m_filters = new List<IMenuFilter>();

        /// <summary>
        /// The filters, asked in order; the first with an effect decides.
        /// </summary>
        public List<IMenuFilter> Filters
        {
            get { return m_filters; }
        }

        /// <summary>
        /// Answers the menu through Decide, or waits for the user.
        /// </summary>
        protected override int ShowMenu(SenderType sender, Menu menu)
        {
            MenuAvailableEventArgs waitArgs;
            int? answer = Decide(sender, menu, out waitArgs);
            return answer.HasValue ? answer.Value : WaitForAnswer(waitArgs);
        }

        /// <summary>
        /// Passes the menu through the filters. Returns the answer (an item's Id, or
        /// MenuResponse.Back) when a filter gave one, having raised MenuAvailable for a chosen
        /// item; otherwise null, with the arguments to show the menu to the user.
        /// </summary>
        protected virtual int? Decide(SenderType sender, Menu menu, out MenuAvailableEventArgs waitArgs)
        {
            waitArgs = null;
            foreach (IMenuFilter filter in m_filters)
            {
                switch (filter.Filter(menu))
                {
                    case MenuFilterResponse.GoBack:
                        return (int)MenuResponse.Back;
                    case MenuFilterResponse.FilteredDisplayItem:
                        // One chosen item: the side-by-side view keeps the menu without waiting.
                        OnMenuAvailable(new MenuAvailableEventArgs(SenderType.AutoNavigation, menu, filter.SelectedItem, CurrentVINMask, false));
                        return filter.SelectedItem[0].Id;
                    case MenuFilterResponse.FilteredMultipleMatch:
                        waitArgs = new MenuAvailableEventArgs(sender, menu, filter.SelectedItem, CurrentVINMask, false);
                        return null;
                }
            }

            waitArgs = new MenuAvailableEventArgs(sender, menu, null, CurrentVINMask, false);
            return null;
        }
    }
}
