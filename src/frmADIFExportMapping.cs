/*
 * Collects ADIF export options and writes each choice straight into static fields of the ADIF
 * class, which the export code reads after this dialog closes. Load first resets those fields to
 * defaults that match the designer's initial check states. From then on, each checkbox handler
 * copies its box's state as it changes. Three pairs of boxes are exclusive: checking one unchecks
 * its partner, and that partner's own handler then clears its ADIF field. The comment and power
 * text are copied only when Continue is pressed.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class frmADIFExportMapping : Form
    {
        public frmADIFExportMapping()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {

            // These two values are taken from the text boxes only here, so the export gets
            // whatever the boxes hold at the moment Continue is clicked.
            ADIF.CommentsFromForm = txtComment.Text;
            ADIF.PowerFromForm = txtPowerOutput.Text;

            // The dialog has no control box, so Continue is the only way out; it closes the form
            // rather than setting a DialogResult, and the caller reads the choices from the ADIF
            // statics. (Disposing it inside ShowDialog left the main form disabled under Mono.)
            this.Close();
        }

        private void frmADIFExportMapping_Load(object sender, EventArgs e)
        {

            FormResize.Resize(this, 0, 0, 467, 573, true, true, "", false);

            // The comment is prefilled with the contest name unless that name contains "Amateur"
            // (a case-sensitive IndexOf). The user can still edit or clear it.
            if (Constants.CabrilloContestName.IndexOf("Amateur") == -1)
                txtComment.Text = Constants.CabrilloContestName;

            // The configured call sign is appended to both captions, so the user sees exactly
            // which call these options would write.
            chkUserCallInsteadOfOperatorCall.Text += " " + Variables.userCall + " (from Setup).";
            chkAddStationCall.Text += " " + Variables.userCall + " (from Setup).";

            // The statics outlive this form, so they are reset on every load. Assigning them fires
            // no CheckedChanged event, which is why the values must match the designer's check
            // states: only PH to SSB starts checked.
            ADIF.AllToCWPHorDIG = false;
            ADIF.PHtoFM = false;
            ADIF.PHtoSSB = true;
            ADIF.DIGtoRTTY = false;
            ADIF.DIGtoPSK = false;
            ADIF.RTTYtoDIG = false;
            ADIF.DIGtoUserDefined = false;
            ADIF.CommentsFromForm = "";
            ADIF.PowerFromForm = "";
            ADIF.DIGtoUserDefinedValue = "";
            ADIF.UserCallInsteadOfOperatorCall = false;
            ADIF.OperatorFieldBlank = false;
            ADIF.AddStationCallsign = false;
            // The box is already unchecked, so assigning false raises no CheckedChanged; this line
            // only keeps the box in step with the field.
            chkAddStationCall.Checked = ADIF.AddStationCallsign;
            Visible = true;
            button1.Focus();
        }

        /// <summary>
        /// Checking FM while SSB is checked runs this order: the FM handler unchecks SSB, this
        /// handler sets PHtoSSB to false, and then the FM handler sets PHtoFM to true. Unchecking a
        /// box changes only its own field.
        /// </summary>
        private void chkPHtoSSB_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPHtoSSB.Checked)
                chkPHtoFM.Checked = false;

            ADIF.PHtoSSB = chkPHtoSSB.Checked;
        }

        private void chkPHtoFM_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPHtoFM.Checked)
                chkPHtoSSB.Checked = false;

            ADIF.PHtoFM = chkPHtoFM.Checked;
        }

        /// <summary>
        /// DIG to RTTY and DIG to PSK31 are exclusive in the same way as the PH pair, and each
        /// handler updates its own field after unchecking its partner.
        /// </summary>
        private void chkDIGtoRTTY_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDIGtoRTTY.Checked)
                chkDIGtoPSK.Checked = false;

            ADIF.DIGtoRTTY = chkDIGtoRTTY.Checked;
        }

        private void chkDIGtoPSK_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDIGtoPSK.Checked)
                chkDIGtoRTTY.Checked = false;

            ADIF.DIGtoPSK = chkDIGtoPSK.Checked;
        }

        private void txtPowerOutput_KeyPress(object sender, KeyPressEventArgs e)
        {
            StringFunctions.NumberForce(e, true, false);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            MessageBox.Show("If you are transferring your data to another contesting program in the FENVIDEX Software " +
            "package to combine logs, there is no need to select any mode mapping." +
            "\r\n\r\nIn response to requests from folks who asked to keep track of their actual mode " +
            "(usually using rig interface) as well as the contest mode (generally, CW, PH or DIG as needed " +
            "for dupe checking), FENVIDEX Software now has two mode fields.\r\n\r\n" +
            "If rig interface is used, the actual mode returned from the rig is logged in the primary mode field.  " +
            "Otherwise, the mode selected from the main form is logged in the primary mode field and mirrors the " +
            "Contest Mode field.\r\n\r\nThis primary mode field is exported in ADIF with the customary 'Mode' tag.  " +
            "The 'Mode' tag is recognized in all logging programs that support ADIF.\r\n\r\n" +
            "The second mode field, Contest Mode (generally CW, PH or DIG) is utilized for dupe checking and " +
            "uses the 'FENVIDEX_ModeContest' ADIF tag.  The Contest Mode field will only be recognized by newer, " +
            "FENVIDEX Software programs (released since 2013) and is strictly used for dupe checking.\r\n\r\n" +
            "The mapping options here only apply to the primary mode field.  " +
            "If you are transferring to AC Log, another general logging program or for upload to LoTW, " +
            "you may wish to set all your sideband contacts to SSB, as PH is not recognized as a mode by LoTW.\r\n\r\n" +
            "If you are transferring to an older FENVIDEX Software Contest program (which will be looking " +
            "for CW, PH or DIG in the primary mode field) or to another package which may be looking for " +
            "similar mode designations in the primary mode field, you may wish to map the mode field using these " +
            "options as needed.", "ADIF Export Mapping", MessageBoxButtons.OK, MessageBoxIcon.Information);
            button1.Focus();
        }

        private void chkAllToCQPHorDIG_CheckedChanged(object sender, EventArgs e)
        {
            ADIF.AllToCWPHorDIG = chkAllToCQPHorDIG.Checked;
        }

        private void chkRTTYyoDIG_CheckedChanged(object sender, EventArgs e)
        {
            ADIF.RTTYtoDIG = chkRTTYyoDIG.Checked;
        }

        /// <summary>
        /// Focus moves to the mode text box whether the box was just checked or unchecked.
        /// </summary>
        private void chkDigToUserSpec_CheckedChanged(object sender, EventArgs e)
        {
            ADIF.DIGtoUserDefined = chkDigToUserSpec.Checked;
            txtDigUserDefined.Focus();
        }

        /// <summary>
        /// The user-defined mode is stored, trimmed, only when focus leaves the text box. If the
        /// box is never entered, the value stays empty from Load.
        /// </summary>
        private void txtDigUserDefined_Leave(object sender, EventArgs e)
        {
            ADIF.DIGtoUserDefinedValue = txtDigUserDefined.Text.Trim();
        }

        private void txtDigUserDefined_KeyPress(object sender, KeyPressEventArgs e)
        {
            StringFunctions.CapitalForce(e);
        }

        /// <summary>
        /// Replacing the operator call and leaving the operator field blank are exclusive. Each
        /// handler writes its own field first, then unchecks the other box, whose handler clears
        /// that box's field.
        /// </summary>
        private void chkUserCallInsteadOfOperatorCall_CheckedChanged(object sender, EventArgs e)
        {
            ADIF.UserCallInsteadOfOperatorCall = chkUserCallInsteadOfOperatorCall.Checked;
            if (chkUserCallInsteadOfOperatorCall.Checked)
                chkLeaveOperatorBlank.Checked = false;
        }

        private void chkLeaveOperatorBlank_CheckedChanged(object sender, EventArgs e)
        {
            ADIF.OperatorFieldBlank = chkLeaveOperatorBlank.Checked;
            if (chkLeaveOperatorBlank.Checked)
                chkUserCallInsteadOfOperatorCall.Checked = false;
        }

        private void chkAddStationCall_CheckedChanged(object sender, EventArgs e)
        {
            ADIF.AddStationCallsign = chkAddStationCall.Checked;
        }

    }
}
