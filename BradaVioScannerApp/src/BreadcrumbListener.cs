/*
 * Turns scanner events into one-line text traces and passes each one to a breadcrumb recorder. The
 * constructor subscribes all the handlers at once, to the scanner and to its menu, message, VIN
 * summary and code list adaptors. Nothing here unsubscribes them, so the listener keeps recording
 * for as long as those objects raise events. Every handler funnels through AddTrace, the only
 * place that touches the recorder, and Close just adds one more trace.
 */
using System;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Codes;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge.Messages;
using BradaVio.ScannerBridge.VinSummary;
using BradaVioXt.XtUtilities;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Writes a short trace of each of the scanner's events to the breadcrumb recorder.
    /// </summary>
    internal class BreadcrumbListener
    {
        private readonly Scanner m_scanner;
        private readonly MenuAdaptor m_menuAdaptor;
        private readonly XtBreadcrumbRecorder m_recorder;

        /// <summary>
        /// Starts listening to the scanner and its adaptors.
        /// </summary>
        public BreadcrumbListener(Scanner scanner, XtBreadcrumbRecorder recorder)
        {
            m_scanner = scanner;
            m_menuAdaptor = scanner.MenuAdaptor;
            // The recorder must be assigned before the handlers are attached, since each handler
            // ends in a call to it.
            m_recorder = recorder;
            m_menuAdaptor.MenuAvailable += OnMenuAvailable;
            // Message, VIN summary and code list events come from the scanner's adaptors rather
            // than from the scanner itself.
            m_scanner.MessageAdaptor.MessageAvailable += OnMessageAvailable;
            m_scanner.LoadingDatabaseStarted += OnLoadingDatabaseStarted;
            m_scanner.LoadingDatabaseFinished += OnLoadingDatabaseFinished;
            m_scanner.EnteringStateMachine += OnEnteringStateMachine;
            m_scanner.LeavingStateMachine += OnLeavingStateMachine;
            m_scanner.ScannerHardwareDisconnected += OnScannerHardwareDisconnected;
            m_scanner.VINSummaryAdaptor.VINSummaryAvailable += OnVINSummaryAvailable;
            m_scanner.CodeListAdaptor.CodeListAvailable += OnCodeListAvailable;
        }

        /// <summary>
        /// Records the text.
        /// </summary>
        public void AddTrace(string text)
        {
            m_recorder.Record(text);
        }

        /// <summary>
        /// Ends the trail of a scanner run. The module stops and runs the scanner again with the
        /// same listener, so listening goes on.
        /// </summary>
        public void Close()
        {
            // Close records a trace but detaches no handler, so events raised after it are still
            // recorded.
            AddTrace("Scanner stopped");
        }

        private void OnMenuAvailable(object sender, MenuAvailableEventArgs e)
        {
            // Each trace is a fixed label followed by fields of the event, here the menu title
            // with its sender type in brackets.
            AddTrace("Menu offered: " + e.Menu.Title + " (" + e.SenderType + ")");
        }

        private void OnMessageAvailable(object sender, MessageAvailableEventArgs e)
        {
            AddTrace("Message: " + e.Message.Title + ": " + e.Message.Text);
        }

        private void OnLoadingDatabaseStarted(object sender, DatabaseLoadingEventArgs e)
        {
            AddTrace("Database loading started: " + e.DatabaseFilename);
        }

        private void OnLoadingDatabaseFinished(object sender, UserInteractorEventArgs e)
        {
            AddTrace("Database loading finished");
        }

        private void OnEnteringStateMachine(object sender, StateMachineEntryExitEventArgs e)
        {
            AddTrace("Entering state machine");
        }

        private void OnLeavingStateMachine(object sender, StateMachineEntryExitEventArgs e)
        {
            AddTrace("Leaving state machine");
        }

        private void OnScannerHardwareDisconnected(object sender, EventArgs e)
        {
            AddTrace("Scanner hardware disconnected");
        }

        private void OnVINSummaryAvailable(object sender, VINSummaryAvailableEventArgs e)
        {
            // Only the VIN is taken from the summary.
            AddTrace("VIN summary: " + e.VINSummary.VIN);
        }

        private void OnCodeListAvailable(object sender, CodeListAvailableEventArgs e)
        {
            // The trace gives the title and just the number of codes, not the codes themselves.
            AddTrace("Code list: " + e.Title + " (" + e.CodeListItems.Count + " codes)");
        }
    }
}
