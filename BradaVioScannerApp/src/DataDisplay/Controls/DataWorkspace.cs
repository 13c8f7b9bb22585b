/*
 * Binds a display system's state to a tool strip, a data list and a stack of graphs, and turns
 * button clicks back into changes on that system or calls on its controller. Initialise must run
 * first: it stores the controller and system, subscribes to PropertyChanged, then builds rows and
 * graphs and sets the panes and buttons. Each change name is then routed to the narrowest refresh:
 * a sample move updates values and redraws, while a filter or graph-count change rebuilds
 * everything. Each graph carries its data item id in Tag, which RefreshGraphs and the context menu
 * read back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Graphs.SimpleClient;

namespace BradaVio.ScannerApp.DataDisplay.Controls
{
    /// <summary>
    /// The data display: a tool strip (leave, record or pause, play back, choose items, arm a
    /// snapshot), the data list and the graphs of the first items, as the view mode says.
    /// </summary>
    internal class DataWorkspace : UserControl
    {
        private ToolStrip m_toolStrip;
        private ToolStripButton m_exitButton;
        private ToolStripButton m_recordButton;
        private ToolStripButton m_playButton;
        private ToolStripButton m_itemsButton;
        private ToolStripButton m_snapshotButton;
        private SplitContainer m_splitContainer;
        private DataTextMultiList m_dataList;
        private Panel m_graphsPanel;

        /// <summary>
        /// Both stay null until Initialise runs, so the refresh methods and click handlers need it
        /// called first.
        /// </summary>
        private DataDisplayController m_controller;
        private DataDisplaySystem m_displaySystem;

        public DataWorkspace()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the tool strip, for the display's own buttons.
        /// </summary>
        public ToolStrip ToolStrip
        {
            get { return m_toolStrip; }
        }

        /// <summary>
        /// Gets or sets the context menu of the graphs.
        /// </summary>
        public GraphsContextMenu GraphsContextMenu { get; set; }

        /// <summary>
        /// Sets what creates the rows of the data list.
        /// </summary>
        public void SetDataListViewItemCreator(DataTextMultiList.CreateDataListViewItemHandler creator)
        {
            m_dataList.CreateItem = creator;
        }

        /// <summary>
        /// Shows the controller's display and follows its changes.
        /// </summary>
        public void Initialise(DataDisplayController controller)
        {
            m_controller = controller;
            m_displaySystem = controller.DataDisplaySystem;
            m_displaySystem.PropertyChanged += DisplaySystem_PropertyChanged;
            ITriggerable triggerable = m_displaySystem as ITriggerable;
            // The button is shown only for a triggerable system that offers a snapshot, which
            // keeps the cast in the snapshot click from being reached otherwise.
            m_snapshotButton.Visible = (triggerable != null && triggerable.SnapshotAvailable);
            RebuildItems();
            ShowViewMode();
            ShowRecordOrPlaybackState();
        }

        private void DisplaySystem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cases must match the strings DataDisplaySystem raises; any other name is
            // ignored, so a renamed string silently stops that refresh.
            switch (e.PropertyName)
            {
                case "CurrentSampleNumber":
                    m_dataList.UpdateValues(m_displaySystem);
                    RefreshGraphs();
                    break;
                case "DataDisplayInterval":
                case "GraphProperties":
                    RefreshGraphs();
                    break;
                // ClearGraphsProperties also raises this name, so a rebuild here picks up the
                // newly created graph sources and properties.
                case "DataListFilter":
                case "NumberOfGraphs":
                    RebuildItems();
                    break;
                case "DataViewMode":
                    ShowViewMode();
                    break;
                case "RecordOrPlaybackState":
                    ShowRecordOrPlaybackState();
                    break;
                case "SnapshotArmed":
                    m_snapshotButton.Checked = ((ITriggerable)m_displaySystem).SnapshotArmed;
                    break;
            }
        }

        private void RebuildItems()
        {
            m_dataList.SetItems(m_displaySystem);
            // Disposing a control removes it from its parent's Controls, so index 0 is always the
            // next graph until the panel is empty.
            while (m_graphsPanel.Controls.Count > 0)
            {
                m_graphsPanel.Controls[0].Dispose();
            }
            foreach (int id in m_displaySystem.DataListFilter)
            {
                // Graphs follow list order and stop at NumberOfGraphs: with 6 ids and 4 graphs
                // only the first 4 ids get graphs, with 2 ids both do, and with 0 the loop breaks
                // at once.
                if (m_graphsPanel.Controls.Count == m_displaySystem.NumberOfGraphs)
                {
                    break;
                }
                SimpleGraph graph = new SimpleGraph();
                // Tag holds the data item id, unboxed as int by RefreshGraphs and
                // GraphsContextMenu.
                graph.Tag = id;
                graph.DataSource = m_displaySystem.GetDataSourceFor(id);
                graph.Markers = m_displaySystem.GetGraphPropertiesFor(id).PlotMarkers;
                graph.MouseUp += Graph_MouseUp;
                m_graphsPanel.Controls.Add(graph);
            }
            // Raises Layout, so m_graphsPanel_Layout splits the height among the new graphs before
            // they are drawn.
            m_graphsPanel.PerformLayout();
            RefreshGraphs();
        }

        private void RefreshGraphs()
        {
            SharedGraphProperties shared = m_displaySystem.SharedGraphProperties;
            // Every setting is reapplied to each graph on every refresh, so a change to shared
            // colours or axes shows at the next refresh.
            foreach (SimpleGraph graph in m_graphsPanel.Controls)
            {
                graph.YAxisRange = m_displaySystem.GetGraphPropertiesFor((int)graph.Tag).YAxisRange;
                // Each graph ends at the current sample and spans DataDisplayInterval sample
                // steps.
                graph.LastSample = m_displaySystem.CurrentSampleNumber;
                graph.SampleSpan = m_displaySystem.DataDisplayInterval;
                graph.BackColor = shared.GetColor("Graph Background");
                graph.PlotColor = shared.GetColor("Plot");
                graph.ShowGrid = shared.DisplayGrid;
                graph.ShowXAxisValues = shared.ShowXAxisValues;
                graph.ShowYAxisValues = shared.ShowYAxisValues;
                graph.Invalidate();
            }
        }

        private void ShowViewMode()
        {
            // Both panes are uncovered first so a switch from one single-pane mode to the other
            // never leaves the wrong pane hidden; modes other than TableOnly and GraphOnly show
            // both.
            m_splitContainer.Panel1Collapsed = false;
            m_splitContainer.Panel2Collapsed = false;
            if (m_displaySystem.DataViewMode == DataViewMode.TableOnly)
            {
                m_splitContainer.Panel2Collapsed = true;
            }
            else if (m_displaySystem.DataViewMode == DataViewMode.GraphOnly)
            {
                m_splitContainer.Panel1Collapsed = true;
            }
        }

        private void ShowRecordOrPlaybackState()
        {
            RecordOrPlaybackState state = m_displaySystem.RecordOrPlaybackState;
            // Record is enabled only while recording or paused and Play exactly when Record is
            // not, so the two are never enabled together: Recording shows an enabled Pause,
            // PlaybackStopped an enabled Play.
            m_recordButton.Enabled = (state == RecordOrPlaybackState.Recording || state == RecordOrPlaybackState.Paused);
            m_recordButton.Text = (state == RecordOrPlaybackState.Recording) ? "Pause" : "Record";
            m_playButton.Enabled = !m_recordButton.Enabled;
            m_playButton.Text = (state == RecordOrPlaybackState.Playback) ? "Stop" : "Play";
        }

        private void Graph_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a right click opens the menu, and only once one was set; the sender is the
            // graph whose Tag the menu reads.
            if (e.Button == MouseButtons.Right && GraphsContextMenu != null)
            {
                GraphsContextMenu.ShowFor((Control)sender, e.Location);
            }
        }

        private void m_exitButton_Click(object sender, EventArgs e)
        {
            m_controller.ExitDataDisplay();
        }

        private void m_recordButton_Click(object sender, EventArgs e)
        {
            // Recording becomes Paused and any other state Recording; since the button is enabled
            // only while recording or paused, this toggles between the two.
            m_displaySystem.RecordOrPlaybackState = (m_displaySystem.RecordOrPlaybackState == RecordOrPlaybackState.Recording)
                ? RecordOrPlaybackState.Paused : RecordOrPlaybackState.Recording;
        }

        private void m_playButton_Click(object sender, EventArgs e)
        {
            // The state setter restarts from the first sample when playback starts at the last
            // one.
            m_displaySystem.RecordOrPlaybackState = (m_displaySystem.RecordOrPlaybackState == RecordOrPlaybackState.Playback)
                ? RecordOrPlaybackState.PlaybackStopped : RecordOrPlaybackState.Playback;
        }

        private void m_itemsButton_Click(object sender, EventArgs e)
        {
            // This control is passed as the owner of the item dialog.
            m_controller.SelectDataItems(this);
        }

        private void m_snapshotButton_Click(object sender, EventArgs e)
        {
            ITriggerable triggerable = (ITriggerable)m_displaySystem;
            // The button's Checked state follows the "SnapshotArmed" change event, not this click.
            triggerable.SnapshotArmed = !triggerable.SnapshotArmed;
        }

        // The graphs share the panel's height equally.
        private void m_graphsPanel_Layout(object sender, LayoutEventArgs e)
        {
            // Each boundary is computed from the height, not summed from heights: with height 100
            // and 3 graphs the tops are 0, 33 and 66 and the heights 33, 33 and 34, leaving no
            // gap; with no graphs the loop is skipped.
            int count = m_graphsPanel.Controls.Count;
            for (int i = 0; i < count; i++)
            {
                int top = i * m_graphsPanel.ClientSize.Height / count;
                int bottom = (i + 1) * m_graphsPanel.ClientSize.Height / count;
                m_graphsPanel.Controls[i].SetBounds(0, top, m_graphsPanel.ClientSize.Width, bottom - top);
            }
        }

        private void InitializeComponent()
        {
            this.m_toolStrip = new ToolStrip();
            this.m_exitButton = new ToolStripButton();
            this.m_recordButton = new ToolStripButton();
            this.m_playButton = new ToolStripButton();
            this.m_itemsButton = new ToolStripButton();
            this.m_snapshotButton = new ToolStripButton();
            this.m_splitContainer = new SplitContainer();
            this.m_dataList = new DataTextMultiList();
            this.m_graphsPanel = new Panel();
            this.m_toolStrip.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            //
            // m_toolStrip
            //
            this.m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new ToolStripItem[] {
            this.m_exitButton,
            this.m_recordButton,
            this.m_playButton,
            this.m_itemsButton,
            this.m_snapshotButton});
            this.m_toolStrip.Location = new Point(0, 0);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Size = new Size(600, 27);
            this.m_toolStrip.TabIndex = 0;
            //
            // m_exitButton
            //
            this.m_exitButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_exitButton.Name = "m_exitButton";
            this.m_exitButton.Size = new Size(33, 24);
            this.m_exitButton.Text = "Exit";
            this.m_exitButton.Click += new EventHandler(this.m_exitButton_Click);
            //
            // m_recordButton
            //
            this.m_recordButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_recordButton.Name = "m_recordButton";
            this.m_recordButton.Size = new Size(50, 24);
            this.m_recordButton.Text = "Record";
            this.m_recordButton.Click += new EventHandler(this.m_recordButton_Click);
            //
            // m_playButton
            //
            this.m_playButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_playButton.Name = "m_playButton";
            this.m_playButton.Size = new Size(35, 24);
            this.m_playButton.Text = "Play";
            this.m_playButton.Click += new EventHandler(this.m_playButton_Click);
            //
            // m_itemsButton
            //
            this.m_itemsButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_itemsButton.Name = "m_itemsButton";
            this.m_itemsButton.Size = new Size(42, 24);
            this.m_itemsButton.Text = "Items";
            this.m_itemsButton.Click += new EventHandler(this.m_itemsButton_Click);
            //
            // m_snapshotButton
            //
            this.m_snapshotButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_snapshotButton.Name = "m_snapshotButton";
            this.m_snapshotButton.Size = new Size(62, 24);
            this.m_snapshotButton.Text = "Snapshot";
            this.m_snapshotButton.Click += new EventHandler(this.m_snapshotButton_Click);
            //
            // m_splitContainer
            //
            this.m_splitContainer.Dock = DockStyle.Fill;
            this.m_splitContainer.Location = new Point(0, 27);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Panel1.Controls.Add(this.m_dataList);
            this.m_splitContainer.Panel2.Controls.Add(this.m_graphsPanel);
            this.m_splitContainer.Size = new Size(600, 373);
            this.m_splitContainer.SplitterDistance = 250;
            this.m_splitContainer.TabIndex = 1;
            //
            // m_dataList
            //
            this.m_dataList.Dock = DockStyle.Fill;
            this.m_dataList.Location = new Point(0, 0);
            this.m_dataList.Name = "m_dataList";
            this.m_dataList.Size = new Size(250, 373);
            this.m_dataList.TabIndex = 0;
            //
            // m_graphsPanel
            //
            this.m_graphsPanel.Dock = DockStyle.Fill;
            this.m_graphsPanel.Location = new Point(0, 0);
            this.m_graphsPanel.Name = "m_graphsPanel";
            this.m_graphsPanel.Size = new Size(346, 373);
            this.m_graphsPanel.TabIndex = 0;
            this.m_graphsPanel.Layout += new LayoutEventHandler(this.m_graphsPanel_Layout);
            //
            // DataWorkspace
            //
            this.Controls.Add(this.m_splitContainer);
            this.Controls.Add(this.m_toolStrip);
            this.Name = "DataWorkspace";
            this.Size = new Size(600, 400);
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
