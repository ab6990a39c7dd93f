/*
 * Applies the colors held in the shared static Variables fields to a form's controls, and resets
 * those fields to fixed dark or light palettes. ColorContestConfigurable walks only the form's
 * direct child controls, choosing colors by control type and by name prefix or label text, and
 * finally sets the form's own background. The two reset methods overwrite the same Variables
 * fields, then call MainWorker.SaveColorsAndFonts and send a list command through
 * N3FJPTCP.FormAction. VerifyResetMessage asks the user to confirm a reset, returns true only on
 * Yes, and updates a status label to match the answer.
 */
using ZalleDor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Speech.Synthesis;
using System.Windows.Forms;
using System.Collections;
using TreeView = System.Windows.Forms.TreeView;
using TextBox = System.Windows.Forms.TextBox;
using Label = System.Windows.Forms.Label;

namespace ZalleDor
{
    class DarkMode
    {
        /// <summary>
        /// Only f.Controls is enumerated, so controls nested inside panels or group boxes keep
        /// their colors. Each control is tested against the type checks in order; a continue ends
        /// the tests for that control early.
        /// </summary>
        public static void ColorContestConfigurable(Form f, ListView lv, ListView lvDXSpot, bool adjustFonts = true)
        {
            // Captured before any change so the visibility toggle at the end returns a hidden form
            // to hidden and a shown form to shown.
            bool FormVisible = f.Visible;
            IEnumerator ienumerator = f.Controls.GetEnumerator();
            while (ienumerator.MoveNext())
            {
                if (ienumerator.Current is TextBox)
                {
                    TextBox t = (TextBox)ienumerator.Current;
                    // Only entry boxes take the text box palette; the focused one gets the active
                    // background instead of the normal one.
                    if (t.Name.StartsWith("txtEntry"))
                    {
                        t.ForeColor = Variables.TextBoxForeColor;
                        t.BackColor = Variables.TextBoxBackColor;
                        if (adjustFonts) t.Font = Variables.TextBoxFont;
                        if (ienumerator.Current == f.ActiveControl) t.BackColor = Variables.ActiveTextBoxBackColor;
                    }
                    // The prefix box is shown in the worked multiplier color on the form
                    // background rather than as an entry field.
                    if (t.Name == "txtPrefix")
                    {
                        t.ForeColor = Variables.MultiplierColorWorked;
                        t.BackColor = Variables.FormColor;
                    }
                }
                if (ienumerator.Current is ComboBox)
                {
                    ComboBox cb = (ComboBox)ienumerator.Current;
                    if (cb.Name.StartsWith("txtEntry"))
                    {
                        cb.ForeColor = Variables.TextBoxForeColor;
                        cb.BackColor = Variables.TextBoxBackColor;
                        continue;
                    }
                }
                if (ienumerator.Current is ListView)
                {
                    ListView lv1 = (ListView)ienumerator.Current;
                    // Any list view whose name does not start with listView is treated as a DX
                    // spot list.
                    if (lv1.Name.StartsWith("listView"))     // Main lists
                    {
                        lv1.ForeColor = Variables.MainListForecolor;
                        lv1.BackColor = Variables.MainListBackcolor;
                    }
                    else
                    {
                        lv1.ForeColor = Variables.DXListForecolor;     // DX spot lists
                        lv1.BackColor = Variables.DXListBackcolor;
                    }
                    continue;
                }
                if (ienumerator.Current is ListBox)
                {
                    ListBox lb = (ListBox)ienumerator.Current;
                    lb.ForeColor = Variables.MultiplierColorWorked;
                    lb.BackColor = Variables.FormColor;
                    // When the form uses the light palette's 240,240,240, the list box gets
                    // WhiteSmoke rather than that same gray as its background.
                    if (Variables.FormColor == StringFunctions.StringToColor("240,240,240")) lb.BackColor = Color.WhiteSmoke;
                }
                if (ienumerator.Current is Button)
                {
                    Button b = (Button)ienumerator.Current;
                    // Buttons named btnEdit or btnDelete keep their current colors.
                    if (b.Name != "btnEdit" && b.Name != "btnDelete")   // Don't change log color
                    {
                        b.ForeColor = Variables.btnForecolor;
                        b.BackColor = Variables.btnBackcolor;
                        // With the light palette, btnBackcolor and FormColor are both 240,240,240,
                        // so every recolored button goes back to the system visual-style
                        // background.
                        if (b.BackColor == Variables.FormColor && Variables.FormColor == StringFunctions.StringToColor("240,240,240")) b.UseVisualStyleBackColor = true;
                    }
                    continue;
                }
                if (ienumerator.Current is Label)
                {
                    Label l = (Label)ienumerator.Current;
                    // Set by the name-specific rules so the general label rule below does not
                    // overwrite their colors.
                    bool Done = false;
                    if (l.Name.StartsWith("lblEntry") || l.Name.StartsWith("lblListedItems")) { 
                        l.ForeColor = Variables.LabelForeColor;
                        l.BackColor = Variables.LabelBackColor;
                        Done = true;
                    }
                    // Labels starting with lblSmallDialogue are marked done without any color
                    // change.
                    if (l.Name.StartsWith("lblSmallDialogue")) Done = true;
                    if (l.Name.StartsWith("lblPossibleDuplicates"))
                    {
                        // Only the background changes here; the foreground stays whatever it was.
                        l.BackColor = Variables.FormColor;
                        Done = true;
                    }
                    // Labels starting with lblSec, lblDialogue or lblNew are left untouched.
                    if (!Done && !l.Name.StartsWith("lblSec") && !l.Name.StartsWith("lblDialogue") && !l.Name.StartsWith("lblNew") && 
                        !l.Name.StartsWith("lblNew2"))        // Don't change Section panel or New Mult panel
                    {
                        l.ForeColor = Variables.LabelOtherForeColor;
                        l.BackColor = Variables.LabelOtherBackColor;
                        // A label one pixel wide or high is drawn as a line, so its background
                        // takes the form's foreground color.
                        if (l.Width == 1 || l.Height == 1) l.BackColor = Variables.FormForeColor;
                        // Because && binds tighter than ||, the lblSec test applies only to
                        // AutoSize; since lblSec labels are already excluded, every auto-sized
                        // label matches. A fixed-size label whose text is "Band:" also matches and
                        // ends up with FormForeColor on FormColor, overriding the line color set
                        // just above.
                        if (l.AutoSize && !l.Name.StartsWith("lblSec") || l.Text == "Band:" || l.Text == "Mode:" || l.Name == "lblTimeUTC" || l.Name == "lblTimeRegular" || l.Name == "lblAMPM" || l.Text == "UTC" ||
                            l.Text.StartsWith("Multipliers") || l.Text.StartsWith("Score = M") || l.Text.StartsWith("Total Score = QSOs X"))
                        {
                            l.ForeColor = Variables.FormForeColor;
                            l.BackColor = Variables.FormColor;
                        }
                    }
                    continue;
                }
                if (ienumerator.Current is CheckBox)
                {
                    CheckBox c = (CheckBox)ienumerator.Current;
                    c.ForeColor = Variables.LabelOtherForeColor;
                    c.BackColor = Variables.LabelOtherBackColor;
                    // Every check box first gets the other-label colors; only those starting with
                    // chkViewBandsModes switch to the form colors.
                    if (c.Name.StartsWith("chkViewBandsModes"))
                    {
                        c.ForeColor = Variables.FormForeColor;
                        c.BackColor = Variables.FormColor;
                    }
                }
                if (ienumerator.Current is RadioButton)
                {
                    RadioButton c = (RadioButton)ienumerator.Current;
                    c.ForeColor = Variables.LabelOtherForeColor;
                    c.BackColor = Variables.LabelOtherBackColor;
                }

                if (ienumerator.Current is MenuStrip)
                {
                    MenuStrip m = (MenuStrip)ienumerator.Current;
                    m.ForeColor = Variables.FormForeColor;
                    m.BackColor = Variables.FormColor;
                }
            }
            // The background is set while the form is hidden, between the two visibility changes.
            f.Visible = false;      // Force redraw by toggling visibility (workaround)
            f.BackColor = Variables.FormColor;
            f.Visible = FormVisible;
        }
        public static void ResetDarkThemeColors()
        {
            // Overwrites every palette field with the dark values; the form is not recolored here,
            // so ColorContestConfigurable must run again for open forms to show the change.
            Variables.MultiplierColorWorked = Color.LightGreen;
            Variables.MultiplierColorRemaining = Color.DarkRed;
            Variables.MultiplierColorNeededSpot = Color.WhiteSmoke;
            Variables.MainListBackcolor = Color.Black;
            Variables.MainListAlternatingBackcolor = StringFunctions.StringToColor("30,30,30");
            Variables.MainListForecolor = Color.LightGreen;
            Variables.DXListBackcolor = Color.Black;
            Variables.DXListForecolor = Color.LightGreen;
            Variables.ActiveTextBoxBackColor = Color.Black;
            Variables.TextBoxForeColor = Color.White;
            Variables.TextBoxBackColor = Color.Black;
            Variables.btnBackcolor = Color.DimGray;
            Variables.btnForecolor = Color.WhiteSmoke;
            Variables.LabelBackColor = Color.DimGray;
            Variables.LabelForeColor = Color.WhiteSmoke;
            Variables.LabelOtherBackColor = Color.Black;
            Variables.LabelOtherForeColor = Color.WhiteSmoke;
            Variables.FormColor = Color.Black;
            Variables.FormForeColor = Color.WhiteSmoke;
            // The dark palette turns off alternating main list rows with the default color, while
            // the light palette turns it on.
            Variables.AlternateMainListBackcolorWithDefault = false;
            Variables.UseDXSpotsListBackColorOnBandmap = true;
            // Called only after all fields are assigned, so it sees the complete new palette.
            MainWorker.SaveColorsAndFonts("");
            N3FJPTCP.FormAction("<CMD><MAINFORMLIST><VALUE>20</VALUE></CMD>");      // Force column data refresh to get proper highlighting on rows set by SetColorsAndFonts
        }

        public static void ResetLightThemeColors()
        {
            // Same fields as the dark reset but with light values; FormColor and btnBackcolor are
            // both 240,240,240, which triggers the special cases for list boxes and buttons in
            // ColorContestConfigurable.
            Variables.MultiplierColorWorked = Color.Blue;
            Variables.MultiplierColorRemaining = Color.DarkRed;
            Variables.MultiplierColorNeededSpot = Color.Green;
            Variables.MainListBackcolor = Color.WhiteSmoke;
            Variables.MainListAlternatingBackcolor = StringFunctions.StringToColor("240,240,240");
            Variables.MainListForecolor = Color.Black;
            Variables.DXListBackcolor = Color.MidnightBlue;
            Variables.DXListForecolor = Color.White;
            Variables.ActiveTextBoxBackColor = Color.White;
            Variables.TextBoxForeColor = Color.Black;
            Variables.TextBoxBackColor = Color.White;
            Variables.LabelBackColor = Color.Navy;
            Variables.LabelForeColor = Color.White;
            Variables.btnBackcolor = StringFunctions.StringToColor("240,240,240");
            Variables.btnForecolor = Color.Black;
            Variables.FormColor = StringFunctions.StringToColor("240,240,240");
            Variables.FormForeColor = Color.Black;
            Variables.LabelOtherBackColor = Color.Navy;
            Variables.LabelOtherForeColor = Color.White;
            Variables.AlternateMainListBackcolorWithDefault = true;
            Variables.UseDXSpotsListBackColorOnBandmap = true;
            MainWorker.SaveColorsAndFonts("");
            N3FJPTCP.FormAction("<CMD><MAINFORMLIST><VALUE>20</VALUE></CMD>");      // Force column data refresh to get proper highlighting on rows set by SetColorsAndFonts
        }
        public static bool VerifyResetMessage(Label l)
        {
            // Button2 (No) is the default, so pressing Enter declines the reset.
            if (MessageBox.Show("Resetting your colors to default will overwrite any unsaved color customizations that you may have created.\r\n\r\n" +
                "If you have customized your form colors and wish to save your customization for later reference, you can click Settings > Appearance > Colors and Fonts and then click the Save Settings button at the lower left of the form that appears.\r\n\r\n" +
                "Are you sure that you wish to proceed with the default color reset now?",
                "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // On Yes, the label is filled only when telnet is enabled and
                // UseDXSpotsListBackColorOnBandmap is already true; otherwise its text is left
                // unchanged.
                if (MainWorker.telnetWorker.TelnetEnabled() && Variables.UseDXSpotsListBackColorOnBandmap) l.Text = "DX Spotting band map updates color on receipt of a DX Spot or closing and reopening the band map (Ctrl + E)"; 
                return true;
            }
            // Declining clears any message left on the label by an earlier confirmation.
            l.Text = "";
            return false;
        }
    }
}
