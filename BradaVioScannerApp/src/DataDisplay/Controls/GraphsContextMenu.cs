/*
 * A context menu for a graph, with one item that opens the controller's graph-properties dialog
 * for the data item id the graph keeps in Tag.
 */
using System;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.DataDisplay.Controls
{
    /// <summary>
    /// The graphs' context menu: the graph properties of the item a graph shows (its Tag).
    /// </summary>
    internal class GraphsContextMenu : ContextMenuStrip
    {
        private readonly DataDisplayController m_controller;
        private ToolStripMenuItem m_propertiesToolStripMenuItem;
        private Control m_graph;

        public GraphsContextMenu(DataDisplayController controller)
        {
            m_controller = controller;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the menu for a graph.
        /// </summary>
        public void ShowFor(Control graph, System.Drawing.Point location)
        {
            // ShowFor, not Show, must open the menu, because the click reads the graph remembered
            // here.
            m_graph = graph;
            Show(graph, location);
        }

        private void m_propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no dialog set on the controller the click does nothing.
            if (m_controller.ShowPropertiesDialog != null)
            {
                m_controller.ShowPropertiesDialog(m_graph.FindForm(), m_controller.DataDisplaySystem, (int)m_graph.Tag);
            }
        }

        private void InitializeComponent()
        {
            this.m_propertiesToolStripMenuItem = new ToolStripMenuItem();
            this.SuspendLayout();
            //
            // m_propertiesToolStripMenuItem
            //
            this.m_propertiesToolStripMenuItem.Name = "m_propertiesToolStripMenuItem";
            this.m_propertiesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.m_propertiesToolStripMenuItem.Text = "Graph &Properties...";
            this.m_propertiesToolStripMenuItem.Click += new EventHandler(this.m_propertiesToolStripMenuItem_Click);
            //
            // GraphsContextMenu
            //
            this.Items.AddRange(new ToolStripItem[] {
            this.m_propertiesToolStripMenuItem});
            this.Name = "GraphsContextMenu";
            this.Size = new System.Drawing.Size(181, 26);
            this.ResumeLayout(false);
        }
    }
}
