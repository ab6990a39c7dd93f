/*
 * Shows a larger, separate copy of the main window's DX spot list and lets a click on a spot fill
 * the main form's entry fields and retune the rig. On load it clones the main list's columns,
 * colours, font and current items, then subscribes to DXSpotForBigList so each new spot is
 * inserted at the top on a background thread. Column order, column widths and window bounds are
 * saved to per-form XML files under userPathSettings. The LoadingForm flag and the two NeedToSave
 * flags decide when these files are written. Closing the form unsubscribes, saves and clears
 * DXFiltering.SeparateDXForm.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Threading;
using static ZalleDor.MainWorker;
using System.Net.Security;
using System.Drawing;
using System.ComponentModel;
using System.Speech.Recognition;

namespace ZalleDor;

public class frmDXSpotsLarge : Form
{
    private bool NeedToSaveDXColumnOrder = false;

    private bool NeedToSaveDXColumnWidth = false;

    /// <summary>
    /// The main form's spot list; its columns, colours, font and items seed this list on load.
    /// </summary>
    private ListView LVControlFromMainForm = new ListView();

    /// <summary>
    /// Stays true until loading finishes, so the width and order changes made by the load itself
    /// don't set the save flags.
    /// </summary>
    private bool LoadingForm = true;

    /// <summary>
    /// 0 when the last sort on sortColumn was ascending, 1 when it was descending.
    /// </summary>
    private int LastSortOrder = 0;

    /// <summary>
    /// -1 until a column has been sorted, so the first header click always sorts ascending.
    /// </summary>
    private int sortColumn = -1;

    /// <summary>
    /// Makes spot threads run one at a time, so two inserts and trims never interleave.
    /// </summary>
    private readonly object spotLock = new object();

    private TextBox CallField = new TextBox();

    private TextBox FrequencyField = new TextBox();

    private Control DateTB = new Control();

    private Control TimeTB = new Control();

    private Control BandTB = new Control();

    private Control ModeTB = new Control();

    private Control NameTB = new Control();

    private Control CommentsTB = new Control();

    private Control StateTB = new Control();

    private Control CountyTB = new Control();

    private Control RstSnt = new Control();

    private Control RstRcvd = new Control();

    private IContainer components;

    public ListView lvDXSpotLarge;

    private CheckBox chkStayOnTop;

    private System.Windows.Forms.Timer tmrLabelDisplay;

    /// <summary>
    /// The last two controls are optional and stay null if not passed. The fields are assigned
    /// before InitializeComponent, which doesn't use them.
    /// </summary>
    public frmDXSpotsLarge(ListView l, TextBox c, TextBox f, Control d, Control t, Control b, Control m, Control n, Control com, Control s, Control cou, Control rr = null, Control rs = null)
    {
        CallField = c;
        FrequencyField = f;
        DateTB = d;
        TimeTB = t;
        BandTB = b;
        ModeTB = m;
        NameTB = n;
        CommentsTB = com;
        StateTB = s;
        CountyTB = cou;
        RstRcvd = rr;
        RstSnt = rs;
        LVControlFromMainForm = l;
        InitializeComponent();
    }

    private void frmDXSpotsLarge_Load(object sender, EventArgs e)
    {
        lvDXSpotLarge.Columns.Clear();
        for (int i = 0; i < LVControlFromMainForm.Columns.Count; i++)
        {
            ColumnHeader columnHeader = new ColumnHeader();
            // Each header is cloned so this list gets its own header objects rather than the main
            // list's.
            columnHeader = (ColumnHeader)LVControlFromMainForm.Columns[i].Clone();
            lvDXSpotLarge.Columns.Add(columnHeader);
        }

        // 1904 x 553 matches the designer's ClientSize for this form.
        FormResize.Resize(this, 0, 0, 1904, 553, resize_both: true, resize_child_controls: true, userPathSettings + "\\" + Name + ".xml", null_size: false);
        FormResize.OpenFormLocationAndSize(this, userPathSettings + "\\" + Name + ".xml");
        // Widths and order are loaded after the columns exist; the events they raise are ignored
        // while LoadingForm is true.
        LoadColumnWidthDXSpots();
        LoadColumnOrderDXSpots();
        lvDXSpotLarge.BackColor = LVControlFromMainForm.BackColor;
        lvDXSpotLarge.ForeColor = LVControlFromMainForm.ForeColor;
        lvDXSpotLarge.Font = LVControlFromMainForm.Font;
        chkStayOnTop.Top = base.ClientSize.Height - chkStayOnTop.Height;
        chkStayOnTop.Left = base.ClientSize.Width - chkStayOnTop.Width - 35;
        LoadItemsOnStart();
        // The subscription comes after the existing items are copied and before LoadingForm is
        // cleared.
        DXSpotForBigList += NewSpot;
        LoadingForm = false;
    }

    private void NewSpot(ListViewItem lv)
    {
        // Each spot gets its own lowest-priority thread, so the event raiser doesn't wait on the
        // lock or on CW buffering below.
        new Thread(delegate () { ProcessData(lv); }) { Priority = ThreadPriority.Lowest }.Start();
    }

    private void ProcessData(ListViewItem lv)
    {
        lock (spotLock)
        {
        try
        {
            // The check fires once the list holds 200 items, and the helper is called with index
            // 199 before the new spot goes in.
            if (lvDXSpotLarge.Items.Count > 199)
            {
                this.SetRemoveTextListViewItem(lvDXSpotLarge, 199);
            }
            // Inserting waits in 200 ms steps for as long as CW.processingCWBuffer is set.
            while (CW.processingCWBuffer)
            {
                Thread.Sleep(200);
            }

            ListViewItem item = this.SetAddCloneListViewItem(lvDXSpotLarge, lv);
            this.SetInsertAddTextListViewItem(lvDXSpotLarge, item, 0);
        }
        catch
        {
        }
        }
    }

    /// <summary>
    /// Walks the main list from last to first and inserts each item at index 0, so the order comes
    /// out the same. For items A, B, C: C is inserted, then B above it, then A, giving A, B, C. Any
    /// exception stops the copy without notice.
    /// </summary>
    private void LoadItemsOnStart()
    {
        try
        {
            for (int num = LVControlFromMainForm.Items.Count - 1; num > -1; num--)
            {
                ListViewItem item = this.SetAddCloneListViewItem(lvDXSpotLarge, LVControlFromMainForm.Items[num]);
                this.SetInsertAddTextListViewItem(lvDXSpotLarge, item, 0);
            }
        }
        catch
        {
        }
    }

    private void frmDXSpotsLarge_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Unsubscribes first so the shared event stops sending spots to this form once it is
        // disposed.
        DXSpotForBigList -= NewSpot;
        SaveLocationSettings();
        DXFiltering.SeparateDXForm = null;
        Dispose();
    }

    private void SaveLocationSettings()
    {
        // Bounds are not saved while minimized, so a minimized size is never what reopens.
        if (base.WindowState != FormWindowState.Minimized)
        {
            FormResize.SaveFormLocationAndSize(this, userPathSettings + "\\" + Name + ".xml");
        }

        if (NeedToSaveDXColumnOrder)
        {
            SaveColumnOrderDXSpots();
            // The flags are cleared after each save, so later ResizeEnd events don't write the
            // files again unless something changed.
            NeedToSaveDXColumnOrder = false;
        }

        if (NeedToSaveDXColumnWidth)
        {
            SaveColumnWidthDXSpots();
            NeedToSaveDXColumnWidth = false;
        }
    }

    private void lvDXSpotLarge_ColumnReordered(object sender, ColumnReorderedEventArgs e)
    {
        if (!LoadingForm)
        {
            NeedToSaveDXColumnOrder = true;
            // Focus goes back to the call field so typing continues in the main form.
            CallField.Focus();
        }
    }

    private void lvDXSpotLarge_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
    {
        if (!LoadingForm)
        {
            NeedToSaveDXColumnWidth = true;
            CallField.Focus();
        }
    }

    private void lvDXSpotLarge_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private void SaveColumnOrderDXSpots()
    {
        ListviewManager.SaveColumnOrder(lvDXSpotLarge, userPathSettings + "\\DXSpotsColumnOrderLarge.xml");
    }

    private void LoadColumnOrderDXSpots()
    {
        ListviewManager.LoadColumnOrder(lvDXSpotLarge, userPathSettings + "\\DXSpotsColumnOrderLarge.xml");
    }

    private void SaveColumnWidthDXSpots()
    {
        ListviewManager.SaveColumnWidth(this, lvDXSpotLarge, userPathSettings + "\\DXSpotsColumnWidthLarge.xml");
    }

    private void LoadColumnWidthDXSpots()
    {
        ListviewManager.LoadColumnWidth(lvDXSpotLarge, userPathSettings + "\\DXSpotsColumnWidthLarge.xml", this);
    }

    private void frmDXSpotsLarge_ResizeEnd(object sender, EventArgs e)
    {
        SaveLocationSettings();
        CallField.Focus();
    }

    private void frmDXSpotsLarge_Resize(object sender, EventArgs e)
    {
        lvDXSpotLarge.Width = base.ClientSize.Width;
        lvDXSpotLarge.Height = base.ClientSize.Height;
        chkStayOnTop.Top = base.ClientSize.Height - chkStayOnTop.Height;
        chkStayOnTop.Left = base.ClientSize.Width - chkStayOnTop.Width - 35;
    }

    private void lvDXSpotLarge_Click(object sender, EventArgs e)
    {
        ClickTryTwo();
    }

    /// <summary>
    /// Sub-item 1 is read as the call and sub-item 2 as the frequency. If the frequency doesn't
    /// parse, only the call field is set and nothing else changes. Any exception is shown in a
    /// message box.
    /// </summary>
    private void ClickTryTwo()
    {
        try
        {
            if (lvDXSpotLarge.SelectedItems.Count <= 0)
            {
                return;
            }

            string text = (CallField.Text = lvDXSpotLarge.SelectedItems[0].SubItems[1].Text);
            if (double.TryParse(lvDXSpotLarge.SelectedItems[0].SubItems[2].Text, out var result))
            {
                // The fields are cleared and DoEvents runs before the call is put back, so the
                // main form handles the clear before the new call arrives.
                CallField.Text = "";
                DateTB.Text = "";
                TimeTB.Text = "";
                BandTB.Text = "";
                ModeTB.Text = "";
                NameTB.Text = "";
                CommentsTB.Text = "";
                StateTB.Text = "";
                CountyTB.Text = "";
                Application.DoEvents();
                CallField.Text = text;
                CallField.Focus();
                CallField.SelectionLength = 0;
                CallField.SelectionStart = CallField.TextLength;
                // The rig is retuned only while it is being polled and the frequency is positive.
                if (RigInterface.PollingRig && result > 0.0)
                {
                    RigInterface.ChangeFrequency(result, true, false);
                }

                Application.DoEvents();
                string text2 = "SSB";
                text2 = RigInterface.DetermineMode(result, text2);
                // Any mode other than CW is reduced to SSB.
                if (text2 != "CW")
                {
                    text2 = "SSB";
                }

                Variables.currentBand = BandSectionStateLookup.BandFromFrequency(result.ToString());
                // On the 160 band the current mode is kept instead of the one derived from
                // frequency.
                if (Variables.currentBand == "160")
                {
                    text2 = Variables.currentMode;
                }

                Variables.currentMode = text2;
                this.SetTextToControl(ModeTB, text2);
                this.SetTextToControl(BandTB, Variables.currentBand);
                DXFiltering.OnCompletedClicking();
                if (text2 == "CW")
                {
                    this.SetTextToControl(RstRcvd, Variables.RSTDefaultCW);
                    this.SetTextToControl(RstSnt, Variables.RSTDefaultCW);
                }
                else
                {
                    this.SetTextToControl(RstRcvd, Variables.RSTDefaultPH);
                    this.SetTextToControl(RstSnt, Variables.RSTDefaultPH);
                }

                // With FillFieldsWhenTabbingFromCall off, both RST fields end up blank even though
                // defaults were just set.
                if (!Variables.FillFieldsWhenTabbingFromCall)
                {
                    this.SetTextToControl(RstRcvd, "");
                    this.SetTextToControl(RstSnt, "");
                }

                if (result > 0.0)
                {
                    // N5 gives five decimals, e.g. 14.025 becomes "14.02500".
                    this.SetTextToControl(FrequencyField, result.ToString("N5"));
                }

                Application.DoEvents();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    private void frmDXSpotsLarge_KeyPress(object sender, KeyPressEventArgs e)
    {
        if ((Control.ModifierKeys & Keys.Control) != 0)
        {
            // Ctrl+O resets column order and Ctrl+W resets widths. Every key pressed with Ctrl
            // held is swallowed, matched or not.
            if (e.KeyChar == '\u000f')
            {
                ResetOrder();
            }

            if (e.KeyChar == '\u0017')
            {
                ResetWidths();
            }

            e.KeyChar = '\0';
            e.Handled = true;
        }
    }

    public void ResetOrder()
    {
        // No is the default button, so pressing Enter keeps the current order.
        if (MessageBox.Show("Are you sure that you want to reset your DX column order to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        {
            return;
        }

        // Clearing the flag stops the close from saving the current order again and recreating the
        // file just deleted.
        NeedToSaveDXColumnOrder = false;
        // The defaults appear only after reopening; without a saved file nothing is deleted and no
        // notice is shown.
        if (ApplicationPath.FileExists(userPathSettings + "\\DXSpotsColumnOrderLarge.xml"))
        {
            ApplicationPath.DeleteFile(userPathSettings + "\\DXSpotsColumnOrderLarge.xml");
            MessageBox.Show("Please close and reopen this form to complete the default reset.", "Please Close and Reopen this Form", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    public void ResetWidths()
    {
        if (MessageBox.Show("Are you sure that you want to reset your DX Spots column widths to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        {
            return;
        }

        // Cleared so closing the form doesn't write the deleted width file back.
        NeedToSaveDXColumnWidth = false;
        if (ApplicationPath.FileExists(userPathSettings + "\\DXSpotsColumnWidthLarge.xml"))
        {
            ApplicationPath.DeleteFile(userPathSettings + "\\DXSpotsColumnWidthLarge.xml");
            MessageBox.Show("Please close and reopen this form to complete the default reset.", "Please Close and Reopen this Form", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    private void chkStayOnTop_CheckedChanged(object sender, EventArgs e)
    {
        TopMost = chkStayOnTop.Checked;
    }

    private void tmrLabelDisplay_Tick(object sender, EventArgs e)
    {
        chkStayOnTop.Visible = false;
    }

    private void lvDXSpotLarge_MouseMove(object sender, MouseEventArgs e)
    {
        chkStayOnTop.Visible = true;
        // Restarting the timer keeps the checkbox visible until 3000 ms after the last mouse move
        // over the list.
        tmrLabelDisplay.Stop();
        tmrLabelDisplay.Start();
    }

    private void lvDXSpotLarge_ColumnClick(object sender, ColumnClickEventArgs e)
    {
        try
        {
            // A new sorter is made for each click, so numeric mode never carries over from an
            // earlier column.
            lvDXSpotLarge.ListViewItemSorter = new Sorter();
            Sorter sorter = (Sorter)lvDXSpotLarge.ListViewItemSorter;
            sorter.Column = e.Column;
            // Columns 2, 9 and 10 sort as numbers. Any cell there that doesn't parse is
            // overwritten with "0" in the list itself, not only for the sort.
            if (e.Column == 2 || e.Column == 9 || e.Column == 10)
            {
                double result = 0.0;
                for (int i = 0; i < lvDXSpotLarge.Items.Count; i++)
                {
                    if (!double.TryParse(lvDXSpotLarge.Items[i].SubItems[e.Column].Text, out result))
                    {
                        lvDXSpotLarge.Items[i].SubItems[e.Column].Text = "0";
                    }
                }

                sorter.NumericSort = true;
            }

            // Clicking the same column flips the order, while a new column starts ascending.
            // Clicking column 1 three times gives ascending, descending, then ascending.
            if (e.Column == sortColumn)
            {
                if (LastSortOrder == 0)
                {
                    sorter.Order = SortOrder.Descending;
                    LastSortOrder = 1;
                }
                else
                {
                    sorter.Order = SortOrder.Ascending;
                    LastSortOrder = 0;
                }
            }
            else
            {
                sorter.Order = SortOrder.Ascending;
                LastSortOrder = 0;
            }

            lvDXSpotLarge.Sort();
            sortColumn = sorter.Column;
            // The sorter is removed after sorting so spots added later go in at the top instead of
            // being placed by the sorter.
            lvDXSpotLarge.ListViewItemSorter = null;
            sorter = null!;
            CallField.Focus();
        }
        catch
        {
            CallField.Focus();
        }
    }

    /// <summary>
    /// Releases the designer container, which owns tmrLabelDisplay, then the form itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The designer setup sets KeyPreview so the form sees Ctrl keys before the list does. The
    /// timer is enabled from the start, so the checkbox hides 3000 ms after opening unless the
    /// mouse moves over the list.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalleDor.frmDXSpotsLarge));
        this.lvDXSpotLarge = new System.Windows.Forms.ListView();
        this.chkStayOnTop = new System.Windows.Forms.CheckBox();
        this.tmrLabelDisplay = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        // 
        // lvDXSpotLarge
        // 
        this.lvDXSpotLarge.AllowColumnReorder = true;
        this.lvDXSpotLarge.BackColor = System.Drawing.Color.MidnightBlue;
        this.lvDXSpotLarge.Font = new System.Drawing.Font("Arial", 12F);
        this.lvDXSpotLarge.ForeColor = System.Drawing.Color.White;
        this.lvDXSpotLarge.FullRowSelect = true;
        this.lvDXSpotLarge.GridLines = true;
        this.lvDXSpotLarge.Location = new System.Drawing.Point(0, 0);
        this.lvDXSpotLarge.MultiSelect = false;
        this.lvDXSpotLarge.Name = "lvDXSpotLarge";
        this.lvDXSpotLarge.Size = new System.Drawing.Size(1903, 555);
        this.lvDXSpotLarge.TabIndex = 204;
        this.lvDXSpotLarge.TabStop = false;
        this.lvDXSpotLarge.UseCompatibleStateImageBehavior = false;
        this.lvDXSpotLarge.View = System.Windows.Forms.View.Details;
        this.lvDXSpotLarge.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDXSpotLarge_ColumnClick);
        this.lvDXSpotLarge.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.lvDXSpotLarge_ColumnReordered);
        this.lvDXSpotLarge.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvDXSpotLarge_ColumnWidthChanged);
        this.lvDXSpotLarge.SelectedIndexChanged += new System.EventHandler(this.lvDXSpotLarge_SelectedIndexChanged);
        this.lvDXSpotLarge.Click += new System.EventHandler(this.lvDXSpotLarge_Click);
        this.lvDXSpotLarge.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvDXSpotLarge_MouseMove);
        // 
        // chkStayOnTop
        // 
        this.chkStayOnTop.AutoSize = true;
        this.chkStayOnTop.Font = new System.Drawing.Font("Arial", 9F);
        this.chkStayOnTop.Location = new System.Drawing.Point(1038, 471);
        this.chkStayOnTop.Name = "chkStayOnTop";
        this.chkStayOnTop.Size = new System.Drawing.Size(89, 19);
        this.chkStayOnTop.TabIndex = 205;
        this.chkStayOnTop.Text = "Stay on Top";
        this.chkStayOnTop.UseVisualStyleBackColor = true;
        this.chkStayOnTop.Visible = false;
        this.chkStayOnTop.CheckedChanged += new System.EventHandler(this.chkStayOnTop_CheckedChanged);
        // 
        // tmrLabelDisplay
        // 
        this.tmrLabelDisplay.Enabled = true;
        this.tmrLabelDisplay.Interval = 3000;
        this.tmrLabelDisplay.Tick += new System.EventHandler(this.tmrLabelDisplay_Tick);
        // 
        // frmDXSpotsLarge
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(1904, 553);
        this.Controls.Add(this.chkStayOnTop);
        this.Controls.Add(this.lvDXSpotLarge);
        this.Font = new System.Drawing.Font("Arial", 9.75F);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.KeyPreview = true;
        this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.Name = "frmDXSpotsLarge";
        this.Text = "DX Spots Large (Ctrl+Shift D)";
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDXSpotsLarge_FormClosed);
        this.Load += new System.EventHandler(this.frmDXSpotsLarge_Load);
        this.ResizeEnd += new System.EventHandler(this.frmDXSpotsLarge_ResizeEnd);
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmDXSpotsLarge_KeyPress);
        this.Resize += new System.EventHandler(this.frmDXSpotsLarge_Resize);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
