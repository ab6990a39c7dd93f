/*
 * Shows the saved station notes as a two-column call and frequency list, rebuilt whenever the main
 * worker raises its note-update event. MouseDown records which button was pressed, so the Click
 * that follows either tunes the rig and sends the call and frequency to the log entry form, or
 * deletes the note. Column clicks sort the list in place. Most actions then return focus to the
 * log's call field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ZalleDor
{
	public class frmNotesList : Form
	{
		/// <summary>
		/// Set by MouseDown before Click fires, because Click itself does not say which button was
		/// used; true means the click deletes the note instead of tuning.
		/// </summary>
		private bool Listview1RightClickDetect;

		/// <summary>
		/// Direction of the last sort on sortColumn: 0 is ascending, 1 is descending.
		/// </summary>
		private int LastSortOrder;

		private IContainer components;

		private ListView listView1;

		private Timer timer1;

		/// <summary>
		/// Column last sorted; it is -1 until the first header click, so the first click on any
		/// column sorts ascending.
		/// </summary>
		private int sortColumn = -1;

		public frmNotesList()
		{
			InitializeComponent();
		}

		private void frmNotesList_Load(object sender, EventArgs e)
		{
			// The flag stays true until FormClosed clears it.
			MainWorker.NotesListFormDisplaying = true;
			// Size and position are kept per form in an XML file named after the form.
			FormResize.Resize(this, 0, 0, 231, 161, true, true, MainWorker.userPathSettings + "\\" + Name + ".xml", false);
			FormResize.OpenFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + Name + ".xml");
			listView1.View = View.Details;
			listView1.HideSelection = true;
			List<string> list = new List<string>();
			List<int> list2 = new List<int>();
			list.Add("Call");
			list2.Add(95);
			list.Add("Frequency");
			list2.Add(100);
			ListviewManager.SetHeaders(listView1, list.ToArray(), true);
			ListviewManager.SetHeaderWidths(listView1, list2.ToArray());
			listView1.Columns[1].TextAlign = HorizontalAlignment.Right;
			ResizeListview();
			ListItems();
			// ListItems reruns on every note change while the form is open.
			MainWorker.UpdatedListNote += ListItems;
			new ToolTip
			{
				AutoPopDelay = 30000,
				ShowAlways = true
			}.SetToolTip(listView1, "Left click to tune to the frequency.\r\nRight click to remove the note.");
		}

		private void frmNotesList_FormClosed(object sender, FormClosedEventArgs e)
		{
			FormResize.SaveFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + Name + ".xml");
			MainWorker.NotesListFormDisplaying = false;
			MainWorker.UpdatedListNote -= ListItems;
		}

		private void ListItems()
		{
			try
			{
				// Each note is a "call|frequency" string, and the view is cleared and refilled
				// from MainWorker.NotesList in stored order. An entry without a '|' throws on
				// array[1], and the empty catch ends the fill there.
				FormFunctions.SetClearListView(this, listView1);
				foreach (string nList in MainWorker.NotesList)
				{
					string[] array = nList.Split('|');
					ListViewItem value = new ListViewItem();
					value.Text = array[0];
					value.SubItems.Add(array[1]);
					FormFunctions.SetAddTextListViewItem(this, listView1, value.Text, new string[] { array[1] });
				}
			}
			catch
			{
			}
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void listView1_Click(object sender, EventArgs e)
		{
			try
			{
				if (listView1.Items.Count > 0 && listView1.SelectedItems != null)
				{
					if (!Listview1RightClickDetect)
					{
						// A value above 1000 is divided by 1000, so 14070 becomes 14.07. Text that
						// does not parse leaves 0, and the rig is retuned only for a positive
						// value while it is being polled.
						double result = 0.0;
						double.TryParse(listView1.SelectedItems[0].SubItems[1].Text, out result);
						if (result > 1000.0)
						{
							result /= 1000.0;
						}
						if (result > 0.0 && RigInterface.PollingRig)
						{
							RigInterface.ChangeFrequency(result);
						}
						FocusMainFormCallField();
						// The entry form is cleared first, so the call and frequency sent next
						// replace what was there instead of mixing with it.
						N3FJPTCP.FormAction("<CMD><ACTION><VALUE>CLEAR</VALUE></CMD>");
						N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYCALL</CONTROL><VALUE>" + listView1.SelectedItems[0].Text + "</VALUE></CMD>");
						N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYFREQUENCY</CONTROL><VALUE>" + listView1.SelectedItems[0].SubItems[1].Text + "</VALUE></CMD>");
					}
					else
					{
						// The key is rebuilt in the same "call|frequency" form that ListItems
						// split, so it matches the stored note.
						MainWorker.DeleteNotesListItem(listView1.SelectedItems[0].Text + "|" + listView1.SelectedItems[0].SubItems[1].Text);
						FocusMainFormCallField();
					}
				}
			}
			catch
			{
			}
		}

		private void FocusMainFormCallField()
		{
			try
			{
				N3FJPTCP.FormAction("<CMD><FOCUS><CONTROL>TXTENTRYCALL</CONTROL></CMD >");
			}
			catch
			{
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// The timer is enabled at startup, fires once after its interval and then turns itself
			// off, moving focus back to the log's call field after the form opens.
			timer1.Enabled = false;
			FocusMainFormCallField();
		}

		private void frmNotesList_ResizeEnd(object sender, EventArgs e)
		{
			FormResize.UserManualResizeEnd(this, horizontal: true, vertical: true);
			ResizeListview();
		}

		private void ResizeListview()
		{
			// Each column gets half of the width minus 25; for example, a width of 229 gives 102
			// for each.
			listView1.Columns[0].Width = (int)((double)(listView1.Width - 25) * 0.5);
			listView1.Columns[1].Width = (int)((double)(listView1.Width - 25) * 0.5);
		}

		private void listView1_MouseDown(object sender, MouseEventArgs e)
		{
			Listview1RightClickDetect = false;
			if (e.Button.ToString() == "Right")
			{
				Listview1RightClickDetect = true;
			}
		}

		private void frmNotesList_ResizeBegin(object sender, EventArgs e)
		{
			FormResize.UserManualResizeBegin(this);
		}

		private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			try
			{
				listView1.ListViewItemSorter = new Sorter();
				Sorter sorter = (Sorter)listView1.ListViewItemSorter;
				sorter.Column = e.Column;
				// The frequency column is compared numerically. Clicking the same column again
				// flips the direction, while a new column always starts ascending.
				if (e.Column == 1)
				{
					sorter.NumericSort = true;
				}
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
				listView1.Sort();
				sortColumn = sorter.Column;
				// Detaching the sorter after Sort keeps later refills from ListItems in note order
				// instead of sorting each item as it is added.
				listView1.ListViewItemSorter = null;
				sorter = null;
				FocusMainFormCallField();
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmNotesList));
			this.listView1 = new ListView();
			this.timer1 = new Timer(this.components);
			base.SuspendLayout();
			this.listView1.BackColor = Color.WhiteSmoke;
			this.listView1.Font = new Font("Arial", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.listView1.ForeColor = Color.Black;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(229, 164);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = View.Details;
			this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.Click += new EventHandler(this.listView1_Click);
			this.listView1.MouseDown += new MouseEventHandler(this.listView1_MouseDown);
			this.timer1.Enabled = true;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			base.AutoScaleMode = AutoScaleMode.None;
			base.ClientSize = new Size(231, 161);
			base.Controls.Add(this.listView1);
			this.Font = new Font("Arial Narrow", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Name = "frmNotesList";
			this.Text = "Notes List  (Ctrl + H)";
			base.FormClosed += new FormClosedEventHandler(this.frmNotesList_FormClosed);
			base.Load += new EventHandler(this.frmNotesList_Load);
			base.ResizeBegin += new EventHandler(this.frmNotesList_ResizeBegin);
			base.ResizeEnd += new EventHandler(this.frmNotesList_ResizeEnd);
			base.ResumeLayout(false);
		}
	}
}
