/*
 * Provides WinForms controls: a flow layout panel that paints double-buffered, and an owner-drawn
 * list view that draws LinkSubItem cells as underlined hot-track text and shows a hand cursor over
 * them. All other cells keep default drawing. LinkSubItem holds a link string and raises
 * LinkClicked when FireLinkClicked is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BradaVio.ScannerApp
{
    class FlickerlessFlowLayoutPanel : FlowLayoutPanel
    {
        public FlickerlessFlowLayoutPanel()
        {
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }

    class ListViewWithLinkColumn : ListView
    {
        public ListViewWithLinkColumn()
            : base()
        {
            this.DrawSubItem += new DrawListViewSubItemEventHandler(ListViewWithLinkColumnOnDrawSubItem);

            this.OwnerDraw = true;
        }

        private void ListViewWithLinkColumnOnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Centres the text vertically; for example, bounds Y 40, height 20 and font height 14
            // give 40 + 10 - 7 = 43.
            int y_cord = e.Bounds.Y + (e.Bounds.Height / 2) - (e.SubItem.Font.Height / 2);
            int x_cord = e.Bounds.X + 2;

            // link sub items are drawn as underlined text
            if (e.SubItem is LinkSubItem)
            {
                // Link cells skip default drawing, so a selected one must paint its own
                // background; unselected ones get none.
                if (e.Item.Selected)
                {
                    if (!this.Focused)
                    {
                        e.Graphics.FillRectangle(SystemBrushes.InactiveBorder, e.Bounds);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                    }
                }

                using (Font underlineFont = new Font(this.Font, System.Drawing.FontStyle.Underline))
                {
                    e.Graphics.DrawString(e.SubItem.Text,
                        underlineFont,
                        SystemBrushes.HotTrack,
                        x_cord,
                        y_cord);
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // HitTest supplies the cell under the pointer.
            ListViewItem.ListViewSubItem h = HitTest(e.Location).SubItem;
            // h is null when the pointer is over no cell.
            if (h != null && h is LinkSubItem)
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
                // The base call runs only off link cells, so MouseMove handlers never see moves
                // over a link.
                base.OnMouseMove(e);
            }
        }
    }

    class LinkSubItem : ListViewItem.ListViewSubItem
    {
        private string m_link = string.Empty;

        public event EventHandler<LinkClickedEventArgs> LinkClicked;

        public LinkSubItem()
            : base()
        {
        }

        public string Link
        {
            get { return m_link; }
            set { m_link = value; }
        }

        /// <summary>
        /// The raised event carries the given argument, not the Link property.
        /// </summary>
        public void FireLinkClicked(string link)
        {
            if (LinkClicked != null)
                LinkClicked(this, new LinkClickedEventArgs(link));
        }
    }
}
