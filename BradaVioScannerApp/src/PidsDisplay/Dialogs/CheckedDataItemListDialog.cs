/*
 * Shows a modal dialog where the user picks which CheckedDataItem entries are checked, then writes
 * the choices back into the caller's collection. OnShown fills a multi-column CheckedListBox with
 * every item not marked AlwaysRetrieved, widens the columns to fit the longest measured text, and
 * pins the button strip to the bottom. Save runs ApplyChanges, which can refuse an empty selection
 * and then copies each row's check state onto its item. Rows and items are matched only by
 * position, so the collection must enumerate in the same order when the list is filled and when it
 * is saved. Cancel closes the dialog without touching any item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using static BradaVio.ScannerApp.DataDisplay.UIBase;
using BradaVio.ScannerApp.DataDisplay;

namespace BradaVio.ScannerApp.PidsDisplay.Dialogs {
    /// <summary>
    /// Holds a reference to the caller's collection and changes its items in place on Save.
    /// </summary>
    internal class CheckedDataItemListDialog : InterruptableModalDialog {
        #region " Constructors

        // Constructor
        public CheckedDataItemListDialog( ICollection<CheckedDataItem> dataList, bool forceSelectAtLeastOne ) : base() {
            // The list is filled in OnShown, not here, so the designer controls exist before the
            // fields below are read.
            this.InitializeComponent();

            this.m_forceSelectAtLeastOne = forceSelectAtLeastOne;
            // Only the reference is kept. Each item's Checked value is overwritten on Save, so the
            // caller sees the result through the same objects.
            this.m_dataList = dataList;
        }
        #endregion

        #region " Event overriders

        // Event: Shown
        protected override void OnShown( EventArgs e ) {
            // Clearing first stops rows being added twice if the form is shown again.
            this.m_checkedListBox.Items.Clear();
            foreach ( CheckedDataItem item in this.m_dataList ) {
                // AlwaysRetrieved items get no row; ApplyChanges sets them checked on Save.
                if ( !item.AlwaysRetrieved )
                    this.m_checkedListBox.Items.Add( item.Text, item.Checked );
            }

            // Uses the same font as SetColumnWidthToMaximumTextWidth, so the measured widths match
            // the drawn text.
            this.m_checkedListBox.Font = XtFontProvider.Font;
            this.SetColumnWidthToMaximumTextWidth();

            // The bottom panel is exactly one button tall plus its margins, e.g. 35 + 3 + 3 = 41
            // with the default button margin.
            this.m_splitContainer.Panel2MinSize = this.m_saveButton.Height + this.m_saveButton.Margin.Vertical;
            // Puts the splitter so the bottom panel gets just that minimum, and the list gets the
            // rest of the form height.
            this.m_splitContainer.SplitterDistance = this.Height - this.m_splitContainer.Panel2MinSize;
            base.OnShown( e );
        }
        #endregion

        #region " Instance methods
        // Set the column width to accomodate the maximum text width
        private void SetColumnWidthToMaximumTextWidth() {
            // Get minimum width
            int maximumWidth = 60;

            // Get maximum text width
            Bitmap bitmap = new Bitmap( this.Width , this.Height );
            // The bitmap only provides a Graphics to measure text with; both are disposed once the
            // loop ends.
            Graphics g = Graphics.FromImage( bitmap );
            int checkBoxSize = SystemInformation.MenuCheckSize.Width;
            int itemWidth;
            // Measures hidden AlwaysRetrieved items as well, so a long hidden name can widen the
            // columns.
            foreach ( CheckedDataItem item in this.m_dataList ) {
                // The width is cut to an int. Anything under the 60 px floor set above keeps the
                // floor.
                itemWidth = ( int ) g.MeasureString( item.Text , XtFontProvider.Font ).Width;
                if ( itemWidth > maximumWidth )
                    maximumWidth = itemWidth;
            }
            g.Dispose();
            bitmap.Dispose();

            // Set column width
            this.m_checkedListBox.ColumnWidth = maximumWidth + this.m_checkedListBox.Margin.Horizontal + checkBoxSize;
        }

        // Set the selection state of all items
        private void SetAll( CheckState state ) {
            // BeginUpdate/EndUpdate hold back redrawing until every row has been set, so the list
            // repaints once.
            this.m_checkedListBox.BeginUpdate();
            for ( int i = 0 ; i < this.m_checkedListBox.Items.Count ; i++ )
                this.m_checkedListBox.SetItemCheckState( i , state );
            this.m_checkedListBox.EndUpdate();
        }

        // Set the changes made in the dialog
        private bool ApplyChanges() {
            // Check whether at least one item has been selected
            if ( this.m_forceSelectAtLeastOne ) {
                bool found = false;
                // More items than rows means at least one AlwaysRetrieved item exists. That item
                // is always saved as checked, so the rule holds without scanning the rows.
                if ( this.m_dataList.Count > this.m_checkedListBox.Items.Count ) {
                    found = true;
                }
                else {
                    for ( int i = 0 ; i < this.m_checkedListBox.Items.Count ; i++ ) {
                        if ( this.m_checkedListBox.GetItemCheckState( i ) == CheckState.Checked ) {
                            found = true;
                            break;
                        }
                    }
                }

                if ( !found ) {
                    // Returning false leaves the dialog open and changes no item.
                    MessageBoxProvider.ShowMessageBox( "Please select at least one DataItem" , "No DataItem Selected!" , MessageBoxButtons.OK , MessageBoxIcon.Information );
                    return false;
                }
            }

            // Apply changes
            int itemIndex = 0;
            // itemIndex advances only for items that have a row. Example: items A (always), B, C
            // map to rows 0 = B and 1 = C, and A is set checked.
            foreach ( CheckedDataItem item in this.m_dataList ) {
                if ( item.AlwaysRetrieved ) {
                    item.Checked = true;
                }
                else {
                    // Only a fully Checked state counts; any other state saves as unchecked.
                    item.Checked = ( this.m_checkedListBox.GetItemCheckState( itemIndex ) == CheckState.Checked );
                    itemIndex++;
                }
            }

            // Return success
            return true;
        }

        // Show the Tool Tip
        private void ShowToolTip() {
            // Remove old tool tip
            this.m_toolTip.Hide( this.m_checkedListBox );

            // Create new tool tip
            int index = this.m_checkedListBox.IndexFromPoint( this.m_mousePosition );
            int lineCount = this.m_checkedListBox.ClientRectangle.Height / this.m_checkedListBox.GetItemHeight( 0 );
            if ( index != ListBox.NoMatches ) {
                int x = ( index / lineCount ) * this.m_checkedListBox.ColumnWidth + SystemInformation.MenuCheckSize.Width + this.m_checkedListBox.Margin.Horizontal;
                int y = ( index % lineCount ) * this.m_checkedListBox.GetItemHeight( 0 );
                this.m_toolTip.Show( this.m_checkedListBox.Items[index].ToString() , this.m_checkedListBox , x , y );
            }
        }

        // Performs the function of clicking mouse on a checkbox.
        // Checks/Unchecks the checkbox of that item
        private void ToggleCheckBox() {
            // Nothing is selected yet, so there is no row to act on.
            if ( this.m_checkedListBox.SelectedIndex < 0 )
                return;
            // Get selected item's rectangle
            Rectangle selectedItemRectangle = this.m_checkedListBox.GetItemRectangle( this.m_checkedListBox.SelectedIndex );
            // Get cursor location with respect to the CheckedListBox
            Point cursorLoc = this.m_checkedListBox.PointToClient( Cursor.Position );
            // A click on no item, such as an empty area of the list, toggles nothing.
            if ( this.m_checkedListBox.IndexFromPoint( cursorLoc ) == ListBox.NoMatches )
                return;
            // If the mouse click is not on a check box
            if ( cursorLoc.X < selectedItemRectangle.Left ||
                cursorLoc.X > selectedItemRectangle.Right ||
                cursorLoc.Y < selectedItemRectangle.Top ||
                cursorLoc.Y > selectedItemRectangle.Bottom ) {
                // Check/Uncheck the selected item
                int selectedItemIndex = this.m_checkedListBox.SelectedIndex;
                // Flips the selected row: Checked becomes Unchecked, and any other state becomes
                // Checked.
                if ( this.m_checkedListBox.GetItemCheckState( selectedItemIndex ).Equals( CheckState.Checked ) ) {
                    this.m_checkedListBox.SetItemCheckState( selectedItemIndex , CheckState.Unchecked );
                }
                else {
                    this.m_checkedListBox.SetItemCheckState( selectedItemIndex , CheckState.Checked );
                }
            }
        }
        #endregion

        #region " Declare private variables
        private Point m_mousePosition = new Point();
        private ToolTip m_toolTip = new ToolTip();
        private bool m_forceSelectAtLeastOne;
        private ICollection<CheckedDataItem> m_dataList;
        #endregion

        #region " Event handlers
        // Event: Clicking of SelectAll button
        private void m_selectAllButton_Click( object sender , EventArgs e ) {
            this.SetAll( CheckState.Checked );
        }

        // Event: Clicking of DeselectAll button
        private void m_deselectAllButton_Click( object sender , EventArgs e ) {
            this.SetAll( CheckState.Unchecked );
        }

        // Event: Clicking of Save button
        private void m_saveButton_Click( object sender , EventArgs e ) {
            // The dialog closes with OK only after ApplyChanges succeeds; a failed check keeps it
            // open.
            if ( this.ApplyChanges() ) {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        // Event: Mouse move
        private void m_checkedListBox_MouseMove( object sender , MouseEventArgs e ) {
            if ( this.m_mousePosition != e.Location ) {
                this.m_mousePosition = e.Location;
            }
        }

        // Event: Load
        private void CheckedDataItemListDialogOnLoad( object sender , EventArgs e ) {
            // Shrinks the form to the primary screen's working area in each direction on its own,
            // whatever monitor the parent is on.
            if ( this.Width > Screen.PrimaryScreen.WorkingArea.Width )
                this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            if ( this.Height > Screen.PrimaryScreen.WorkingArea.Height )
                this.Height = Screen.PrimaryScreen.WorkingArea.Height;
        }
        
        // Event: Click
        private void m_checkedListBox_Click( object sender , EventArgs e ) {
                // Single and double clicks both go through ToggleCheckBox, with the same cursor
                // tests.
                this.ToggleCheckBox();
        }

        // Event: DoubleClick
        private void m_checkedListBox_DoubleClick( object sender , EventArgs e ) {
            this.ToggleCheckBox();
        }

        #endregion

        // clean after ourselves
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( this.components != null ) ) {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        private IContainer components;

        /// <summary>
        /// Lays out the dialog: a fixed horizontal splitter with the multi-column list on top and
        /// four buttons below. CancelButton makes Esc act like the Cancel button, whose
        /// DialogResult closes the form without calling ApplyChanges.
        /// </summary>
        private void InitializeComponent() {
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_checkedListBox = new System.Windows.Forms.CheckedListBox();
            this.m_deselectAllButton = new System.Windows.Forms.Button();
            this.m_selectAllButton = new System.Windows.Forms.Button();
            this.m_saveButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.IsSplitterFixed = true;
            this.m_splitContainer.Location = new System.Drawing.Point(0 , 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add( this.m_checkedListBox );
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add( this.m_deselectAllButton );
            this.m_splitContainer.Panel2.Controls.Add( this.m_selectAllButton );
            this.m_splitContainer.Panel2.Controls.Add( this.m_saveButton );
            this.m_splitContainer.Panel2.Controls.Add( this.m_cancelButton );
            this.m_splitContainer.Size = new System.Drawing.Size( 639 , 451 );
            this.m_splitContainer.SplitterDistance = 403;
            this.m_splitContainer.TabIndex = 0;
            // 
            // m_checkedListBox
            // 
            this.m_checkedListBox.CheckOnClick = true;
            this.m_checkedListBox.ColumnWidth = 100;
            this.m_checkedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_checkedListBox.FormattingEnabled = true;
            this.m_checkedListBox.HorizontalScrollbar = true;
            this.m_checkedListBox.IntegralHeight = false;
            this.m_checkedListBox.Location = new System.Drawing.Point(0 , 0);
            this.m_checkedListBox.MultiColumn = true;
            this.m_checkedListBox.Name = "m_checkedListBox";
            this.m_checkedListBox.Size = new System.Drawing.Size( 639 , 403 );
            this.m_checkedListBox.TabIndex = 0;
            this.m_checkedListBox.DoubleClick += new System.EventHandler( this.m_checkedListBox_DoubleClick );
            this.m_checkedListBox.MouseMove += new System.Windows.Forms.MouseEventHandler( this.m_checkedListBox_MouseMove );
            this.m_checkedListBox.Click += new System.EventHandler( this.m_checkedListBox_Click );
            // 
            // m_deselectAllButton
            // 
            this.m_deselectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom));
            this.m_deselectAllButton.Image = global::BradaVio.ScannerApp.Properties.Resources.UncheckAllImage;
            this.m_deselectAllButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_deselectAllButton.Location = new System.Drawing.Point(322 , 6);
            this.m_deselectAllButton.Name = "m_deselectAllButton";
            this.m_deselectAllButton.Size = new System.Drawing.Size(103 , 35);
            this.m_deselectAllButton.TabIndex = 3;
            this.m_deselectAllButton.Text = "Un-Check All";
            this.m_deselectAllButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_deselectAllButton.UseVisualStyleBackColor = true;
            this.m_deselectAllButton.Click += new System.EventHandler( this.m_deselectAllButton_Click );
            // 
            // m_selectAllButton
            // 
            this.m_selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom));
            this.m_selectAllButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_selectAllButton.Image = global::BradaVio.ScannerApp.Properties.Resources.CheckAllImage;
            this.m_selectAllButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_selectAllButton.Location = new System.Drawing.Point(213 , 6);
            this.m_selectAllButton.Name = "m_selectAllButton";
            this.m_selectAllButton.Size = new System.Drawing.Size(103 , 35);
            this.m_selectAllButton.TabIndex = 2;
            this.m_selectAllButton.Text = "Check All";
            this.m_selectAllButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_selectAllButton.UseVisualStyleBackColor = true;
            this.m_selectAllButton.Click += new System.EventHandler( this.m_selectAllButton_Click );
            // 
            // m_saveButton
            // 
            this.m_saveButton.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_saveButton.Image = global::BradaVio.ScannerApp.Properties.Resources.ButtonOk16;
            this.m_saveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_saveButton.Location = new System.Drawing.Point(3 , 6);
            this.m_saveButton.Name = "m_saveButton";
            this.m_saveButton.Size = new System.Drawing.Size(103 , 35);
            this.m_saveButton.TabIndex = 1;
            this.m_saveButton.Text = "Save List";
            this.m_saveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_saveButton.UseVisualStyleBackColor = true;
            this.m_saveButton.Click += new System.EventHandler( this.m_saveButton_Click );
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Image = global::BradaVio.ScannerApp.Properties.Resources.ButtonCancel16;
            this.m_cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_cancelButton.Location = new System.Drawing.Point(533 , 6);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(103 , 35);
            this.m_cancelButton.TabIndex = 0;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // CheckedDataItemListDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F , 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(639 , 451);
            this.ControlBox = false;
            this.Controls.Add( this.m_splitContainer );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckedDataItemListDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit List";
            this.Load += new System.EventHandler( this.CheckedDataItemListDialogOnLoad );
            this.m_splitContainer.Panel1.ResumeLayout( false );
            this.m_splitContainer.Panel2.ResumeLayout( false );
            this.m_splitContainer.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.CheckedListBox m_checkedListBox;
        private System.Windows.Forms.Button m_deselectAllButton;
        private System.Windows.Forms.Button m_selectAllButton;
        private System.Windows.Forms.Button m_saveButton;
        private System.Windows.Forms.Button m_cancelButton;
    }
}
