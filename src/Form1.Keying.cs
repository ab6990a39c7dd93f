using System;
using System.Reflection;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// CW keying (serial line, Winkeyer, API), the phone voice keyer and spoken output on the main window:
    /// the F-keys, speed and stop keys, keyboard CW, the keyer events and the CW, Winkeyer and phone settings.
    /// </summary>
    public partial class Form1
    {
        private void SetupKeying()
        {
            CW.CompletedSending += KeyerCompletedSending;
            Winkey.CompletedWKSending += KeyerCompletedSending;
            CW.UpdatedSettings += ShowCWSpeed;
            Winkey.WKEcho += delegate (byte letter) { CW.DisplayWinkeyText(letter, this, lblSmallDialogue); };
            Winkey.WKNewSpeedPot += delegate (byte wpm)
            {
                CW.WordsPerMinute = wpm;
                ShowCWSpeed();
            };
            Winkey.WKMsgProgress += delegate (string msg)
            {
                FormFunctions.SetControlVisibility(this, lblSmallDialogue, true);
                FormFunctions.SetTextToControl(this, lblSmallDialogue, msg);
            };
            tmrCWRepeat.Tick += delegate
            {
                tmrCWRepeat.Enabled = false;
                CW.CWFKeyRigMessages(new KeyEventArgs(Keys.F1), lblSmallDialogue, tmrCWRepeat, this);
            };
            KeyDown += Keying_KeyDown;
            KeyPress += delegate (object sender, KeyPressEventArgs e)
            {
                if (CW.keyboardSending && (!char.IsControl(e.KeyChar) || e.KeyChar == '\b'))
                {
                    e.Handled = true;
                    CW.SendBuffer(e.KeyChar.ToString(), lblSmallDialogue);
                }
            };

            string settings = MainWorker.userPathSettings + "\\";
            Action saveCW = delegate
            {
                CW.ClosePort();
                Winkey.CloseWinkey();
                CW.SaveCWSettings(settings + Constants.CWSettingsFileName);
            };
            Action savePhone = delegate
            {
                PhoneWaves.ClosePort();
                PhoneWaves.SavePhoneSettings(settings + Constants.PHSettingsFileName);
            };
            AddSettingsItem("CW Setup", Keys.Control | Keys.W, typeof(CW), saveCW, "comPortName|CW port (e.g. /dev/ttyUSB0):",
                "KeyingOption|Keying: 1 = RTS line, 2 = DTR line, 3 = Winkeyer, 4 = API:", "WordsPerMinute|Speed (WPM):");
            AddSettingsItem("CW Messages", Keys.Control | Keys.Shift | Keys.W, typeof(CW), saveCW, FKeyPrompts(11, "CW message ($ call, * RST, ! log the contact)"));
            AddSettingsItem("Winkeyer Setup", Keys.None, typeof(Winkey), delegate
            {
                Winkey.CloseWinkey();
                Winkey.SaveWinkeySettings(settings + Constants.WinkeySettingsFileName);
            }, "WK_Weight|Weight (50 = normal):", "WK_LeadIn|PTT lead-in (10 ms units):", "WK_Tail|PTT tail (10 ms units):", "WK_Sidetone|Sidetone (1-10):");
            AddSettingsItem("Phone Setup", Keys.Control | Keys.P, typeof(PhoneWaves), savePhone, "comPortName|PTT port (e.g. /dev/ttyUSB0):",
                "KeyWhilePlaying|PTT: 0 = none, 1 = RTS line, 2 = DTR line, 3 = rig command:", "RepeatDelay|F1 repeat delay (seconds, 0 = no repeat):");
            AddSettingsItem("Phone Messages", Keys.None, typeof(PhoneWaves), savePhone, FKeyPrompts(12, "Wave file (or RI: rig command)"));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("Voice Navigation", null, delegate (object sender, EventArgs e)
            {
                Variables.VoiceNavigationEnabled = (byte)(Variables.VoiceNavigationEnabled > 0 ? 0 : 1);
                ((ToolStripMenuItem)sender).Checked = Variables.VoiceNavigationEnabled > 0;
                MainWorker.SaveSettings();
            }) { Checked = Variables.VoiceNavigationEnabled > 0 });
        }

        private static string[] FKeyPrompts(int count, string prompt)
        {
            string[] fields = new string[count];
            for (int i = 0; i < count; i++)
            {
                fields[i] = "F" + (i + 1) + "String|F" + (i + 1) + " " + prompt + ":";
            }
            return fields;
        }

        /// <summary>
        /// A Settings menu item that asks for each "field|prompt" of the class in turn, then saves. Cancel ends the
        /// questions; a value that does not fit the field leaves it as it was.
        /// </summary>
        private void AddSettingsItem(string title, Keys keys, Type t, Action save, params string[] fields)
        {
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem(title + "...", null, delegate
            {
                PromptSettings(t, title, fields);
                save();
            }) { ShortcutKeys = keys });
        }

        private static void PromptSettings(Type t, string title, string[] fields)
        {
            foreach (string f in fields)
            {
                FieldInfo fi = t.GetField(f.Split('|')[0]);
                string value = Convert.ToString(fi.GetValue(null));
                if (InputBox.Display(title, f.Split('|')[1], ref value) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    fi.SetValue(null, Convert.ChangeType(value.Trim(), fi.FieldType));
                }
                catch (SystemException)
                {
                }
            }
        }

        private void Keying_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                tmrCWRepeat.Enabled = false;
                PhoneWaves.NAudioStop();
                return;
            }
            if (e.Handled)
            {
                return;
            }
            string mode = RigInterface.PH_CWorDig(Variables.currentMode);
            e.Handled = true;
            if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F12 && e.Modifiers == Keys.None && mode == "PH")
            {
                PhoneWaves.ProcessPHFKeys(e.KeyCode.ToString(), this, lblSmallDialogue);
            }
            else if (e.KeyCode == Keys.F12 && e.Modifiers == Keys.None && mode == "CW")
            {
                CW.keyboardSending = false;
                lblSmallDialogue.Visible = false;
            }
            else if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F11 && e.Modifiers == Keys.None && mode == "CW")
            {
                if (!CW.CWFKeyRigMessages(e, lblSmallDialogue, tmrCWRepeat, this))
                {
                    CW.SendBuffer((string)typeof(CW).GetField(e.KeyCode + "String").GetValue(null), lblSmallDialogue);
                }
            }
            else if ((e.KeyData == Keys.Up || e.KeyData == Keys.Down) && mode == "CW")
            {
                if (e.KeyData == Keys.Up)
                {
                    CW.CWSpeedFaster(1);
                }
                else
                {
                    CW.CWSpeedSlower(1);
                }
                ShowCWSpeed();
            }
            else if (e.KeyData == (Keys.Control | Keys.K) && mode == "CW")
            {
                CW.keyboardSending = true;
                lblSmallDialogue.Text = "Press F12 to exit keyboard CW.";
                lblSmallDialogue.Visible = true;
            }
            else if (e.KeyData == (Keys.Control | Keys.Shift | Keys.G))
            {
                MainWorker.GoAutoCWToggle(lblDialogue);
            }
            else if (e.KeyData == (Keys.Control | Keys.Shift | Keys.S))
            {
                new SpeakText().SpeakASynchronously("Next serial number " + MainWorker.DetermineSerialNumberSent(false));
            }
            else
            {
                e.Handled = false;
            }
        }

        private void ShowCWSpeed()
        {
            FormFunctions.SetTextToControl(this, lblDialogue, "CW speed " + CW.WordsPerMinute + " WPM");
        }

        /// <summary>
        /// The end of a CW message from the serial keyer or the Winkeyer: a "!" in it logs the contact.
        /// </summary>
        private void KeyerCompletedSending()
        {
            if (lblSmallDialogue.InvokeRequired)
            {
                lblSmallDialogue.BeginInvoke((MethodInvoker)KeyerCompletedSending);
                return;
            }
            if (!CW.keyboardSending)
            {
                lblSmallDialogue.Visible = false;
            }
            if (CW.NeedToEnterContact)
            {
                CW.NeedToEnterContact = false;
                LogTheContact();
            }
        }

        /// <summary>
        /// With voice navigation on, the call tab reads the call and what the dialogue says about it.
        /// </summary>
        private void SpeakCallTab()
        {
            if (Variables.VoiceNavigationEnabled > 0)
            {
                new SpeakText().SpeakASynchronously(txtEntryCall.Text + ". " + lblDialogue.Text);
            }
        }
    }
}
