/*
 * Lets the user edit the operator call and initials, which are loaded from Variables and written
 * back to them. The window has no control box, so it closes only through Done or Enter in either
 * box. Both paths go through CloseForm, which stores both fields before closing the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ZalleDor
{
	public class frmOperator : Form
	{
		private IContainer components;

		private TextBox txtInitials;

		private Label label7;

		private TextBox txtOperator;

		private Label label6;

		private Button button1;

		public frmOperator()
		{
			InitializeComponent();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		private void CloseForm()
		{
			// Both values are saved even if unchanged or empty, then the form closes (disposing it
			// inside ShowDialog left the main form disabled under Mono).
			Variables.userInitials = txtInitials.Text;
			Variables.userOperator = txtOperator.Text;
			Close();
		}

		private void frmOperator_Load(object sender, EventArgs e)
		{
			FormResize.Resize(this, 0, 0, 296, 195);
			txtInitials.Text = Variables.userInitials;
			txtOperator.Text = Variables.userOperator;
			// An optional OpInitialLabels.xml replaces the two label captions with its LABEL1 and
			// LABEL2 fields; if reading fails, the designer captions stay.
			if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\OpInitialLabels.xml"))
			{
				try
				{
					string inXML = FileFunctions.ReadAsciiFileEntirely(MainWorker.userPathSettings + "\\OpInitialLabels.xml");
					label6.Text = StringFunctions.ParseFieldInXMLRecord(inXML, "LABEL1");
					label7.Text = StringFunctions.ParseFieldInXMLRecord(inXML, "LABEL2");
				}
				catch
				{
				}
			}
		}

		private void txtOperator_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Enter is swallowed so the box does not act on it, and the form closes; every key
				// still goes through CapitalForce.
				e.KeyChar = '\0';
				e.Handled = true;
				CloseForm();
			}
			StringFunctions.CapitalForce(e);
		}

		private void txtInitials_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.KeyChar = '\0';
				e.Handled = true;
				CloseForm();
			}
			StringFunctions.CapitalForce(e);
		}

		private void txtOperator_Leave(object sender, EventArgs e)
		{
			// The call is checked whenever focus leaves the operator box.
			MainWorker.CheckIfValidCall(txtOperator.Text, true, true, txtOperator);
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
			this.txtInitials = new TextBox();
			this.label7 = new Label();
			this.txtOperator = new TextBox();
			this.label6 = new Label();
			this.button1 = new Button();
			base.SuspendLayout();
			this.txtInitials.Font = new Font("Arial", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtInitials.Location = new Point(169, 65);
			this.txtInitials.Name = "txtInitials";
			this.txtInitials.Size = new Size(100, 29);
			this.txtInitials.TabIndex = 1;
			this.txtInitials.KeyPress += new KeyPressEventHandler(this.txtInitials_KeyPress);
			this.label7.AutoSize = true;
			this.label7.Font = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label7.Location = new Point(26, 68);
			this.label7.Name = "label7";
			this.label7.Size = new Size(70, 22);
			this.label7.TabIndex = 1;
			this.label7.Text = "Initials";
			this.txtOperator.Font = new Font("Arial", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtOperator.Location = new Point(169, 24);
			this.txtOperator.Name = "txtOperator";
			this.txtOperator.Size = new Size(100, 29);
			this.txtOperator.TabIndex = 0;
			this.txtOperator.KeyPress += new KeyPressEventHandler(this.txtOperator_KeyPress);
			this.txtOperator.Leave += new EventHandler(this.txtOperator_Leave);
			this.label6.AutoSize = true;
			this.label6.Font = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label6.Location = new Point(26, 27);
			this.label6.Name = "label6";
			this.label6.Size = new Size(93, 22);
			this.label6.TabIndex = 0;
			this.label6.Text = "Operator";
			this.button1.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.button1.Location = new Point(98, 135);
			this.button1.Name = "button1";
			this.button1.Size = new Size(108, 35);
			this.button1.TabIndex = 2;
			this.button1.Text = "&Done";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			base.AutoScaleMode = AutoScaleMode.None;
			base.ClientSize = new Size(296, 195);
			base.ControlBox = false;
			base.Controls.Add(this.button1);
			base.Controls.Add(this.label7);
			base.Controls.Add(this.txtInitials);
			base.Controls.Add(this.label6);
			base.Controls.Add(this.txtOperator);
			this.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.Name = "frmOperator";
			base.ShowInTaskbar = false;
			this.Text = "Operator";
			base.Load += new EventHandler(this.frmOperator_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
