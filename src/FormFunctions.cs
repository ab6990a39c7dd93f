/*
 * Windows Forms helpers that apply control and form changes on the thread that owns the window
 * handle. Most methods either make the change directly or, when called from another thread, wrap
 * themselves in one of the private delegates and run again through Invoke. The reads, text length
 * and text box contents, always go through Invoke and copy the value into a local that the
 * anonymous method fills in. Most methods catch every exception, so a failed update leaves the
 * control unchanged and reports nothing. The last few methods handle key presses, clearing text
 * boxes, beeps, tooltips and password masking.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZalleDor
{
    public static class FormFunctions
    {

        /// <summary>
        /// Each delegate has the same signature as the public method that passes itself through it,
        /// so Invoke can call that method again with an identical argument array.
        /// </summary>
        private delegate void SetFont(Form f, Control c, string fontName, float fontSize, FontStyle fontStyle, GraphicsUnit graphicsUnit);
        private delegate void SetText(Form f, Control c, string text, byte CRPrependAppendBothNone, bool ReplaceExistingText);
        private delegate void SetToolTip(Form f, Control c, ToolTip t, string text);
        private delegate void SetAccessibleDefaultActionDescription(Form f, Control c, string text);
        private delegate void SetControlLocation(Form f, Control c, int left, int top);
        private delegate void SetControlColor(Form f, Control c, Color fc, Color bc);
        private delegate void SetControlFocus(Form f, Control c);
        private delegate void SetSelectionStart(Form f, TextBox c, int l);
        private delegate void SetClearListboxTextItems(Form f, ListBox c);
        private delegate void AddControl(Form f, Control c);
        private delegate void RemoveControl(Form f, Control c);
        private delegate void SetTextListboxItem(Form f, ListBox c, string text);
        private delegate void SetTextListViewItem(Form f, ListView c, string firstItem, string[] subItems);
        private delegate void SetInsertTextListViewItem(Form f, ListView c, ListViewItem item, int index);
        private delegate void SetTextRemoveListViewItem(Form f, ListView c, int index);
        private delegate void SetTextRemoveListBoxItem(Form f, ListBox c, int index);
        private delegate void SetTextClearListView(Form f, ListView c);
        private delegate void SetBeginEndUpdateListView(Form f, ListView c, bool BeginUpdate);
        private delegate ListViewItem SetCloneListViewItem(Form f, ListView c, ListViewItem item);
        private delegate void FormShow(Form f);
        private delegate void FormBringSafe(Form f);
        private delegate void BringControlToFront(Form f, Control c);

        /// <summary>
        /// Extension method that writes text to a TextBox, Label, Button or ComboBox; any other
        /// control type is left untouched. CRPrependAppendBothNone is read as two bits: 1 prepends
        /// CR/LF, 2 appends it, 3 does both, and 0 or any other value adds nothing. Example: text
        /// "OK" with 3 and ReplaceExistingText true sets the text to "\r\nOK\r\n". With false, the
        /// same string is added after the existing text.
        /// </summary>
        public static void SetTextToControl(this Form f, Control c, string text, byte CRPrependAppendBothNone = 0, bool ReplaceExistingText = true)
        {
            //instead of inidividually testing for 2 possiblities, combine into 1 byte with this combination possibilities
            string prepend = "";
            string append = "";
            switch (CRPrependAppendBothNone)
            {
                //01, prepend cr
                case 1:
                    prepend = "\r\n";
                    break;
                //10, append cr
                case 2:
                    append = "\r\n";
                    break;
                //11, both cr
                case 3:
                    prepend = "\r\n";
                    append = "\r\n";
                    break;
            }
            try
            {
                // Off the UI thread, the method wraps itself in a delegate and runs through
                // f.Invoke, which waits until the UI thread has made the call. On that thread
                // InvokeRequired is false, so the else branch does the work. The check uses c but
                // the call goes through f, so c is expected to live on f's thread.
                if (c.InvokeRequired)
                {
                    SetText d = new SetText(FormFunctions.SetTextToControl);
                    // The argument array must match the order and types of the SetText delegate's
                    // parameters, including the byte and the bool.
                    f.Invoke(d, new object[] { f, c, text, CRPrependAppendBothNone, ReplaceExistingText});
                }
                else
                {
                    if (c is TextBox)
                    {
                        TextBox tb = (TextBox)c;
                        // A TextBox uses AppendText, which adds to the end and moves the caret
                        // there. The other types rebuild Text by concatenation.
                        if (!ReplaceExistingText)
                            tb.AppendText(prepend + text + append);
                        else
                            tb.Text = prepend + text + append;
                    }
                    // These are separate ifs rather than else-ifs, but none of the four types
                    // inherits from another, so at most one branch runs.
                    if (c is Label)
                    {
                        Label lbl = (Label)c;
                        if (!ReplaceExistingText)
                            lbl.Text = lbl.Text + prepend + text + append;
                        else
                            lbl.Text = prepend + text + append;
                    }
                    if (c is Button)
                    {
                        Button btn = (Button)c;
                        if (!ReplaceExistingText)
                            btn.Text = btn.Text + prepend + text + append;
                        else
                            btn.Text = prepend + text + append;
                    }
                    if (c is ComboBox)
                    {
                        ComboBox cbo = (ComboBox)c;
                        if (!ReplaceExistingText)
                            cbo.Text = cbo.Text + prepend + text + append;
                        else
                            cbo.Text = prepend + text + append;
                    }                    
                }
            }
            catch { }
        }

        /// <summary>
        /// A new Font is built from the name, size, style and unit on every call, and replaces the
        /// control's current font.
        /// </summary>
        public static void SetNewFont(Form f, Control c, string fontName, float fontSize, FontStyle fontStyle, GraphicsUnit graphicsUnit)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetFont d = new SetFont(FormFunctions.SetNewFont);
                    f.Invoke(d, new object[] { f, c, fontName, fontSize, fontStyle, graphicsUnit });
                }
                else
                {
                    c.Font = new Font(fontName, fontSize, fontStyle, graphicsUnit);
                }
            }
            catch { }
        }

        /// <summary>
        /// Calls f.Invoke without checking InvokeRequired; on the UI thread, Invoke runs the
        /// delegate directly. The anonymous method stores the length in textLength, which stays 0
        /// if Invoke or the read throws.
        /// </summary>
        public static int ReadControlTextLength(Form f, Control c)
        {
            int textLength = 0;

            try
            {
                f.Invoke((MethodInvoker)delegate
                {
                    textLength = c.Text.Length;
                });

                return textLength;
            }
            catch
            {
                return textLength;
            }
        }

        /// <summary>
        /// t is a ToolTip the caller supplies; the text is registered for c on that ToolTip, on the
        /// UI thread.
        /// </summary>
        public static void SetNewToolTip(Form f, Control c, ToolTip t, string text)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetToolTip d = new SetToolTip(FormFunctions.SetNewToolTip);
                    f.Invoke(d, new object[] { f, c, t, text });
                }
                else
                {
                    t.SetToolTip(c, text);
                }
            }
            catch { }
        }

        public static void SetNewAccessibleDefaultActionDescription(Form f, Control c, string text)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetAccessibleDefaultActionDescription d = new SetAccessibleDefaultActionDescription(FormFunctions.SetNewAccessibleDefaultActionDescription);
                    f.Invoke(d, new object[] { f, c, text });
                }
                else
                {
                    c.AccessibleDefaultActionDescription = text;
                }
            }
            catch { }
        }


        /// <summary>
        /// Left and Top are assigned one after the other, so the control moves horizontally first
        /// and then vertically.
        /// </summary>
        public static void SetNewControlLocation(Form f, Control c, int left, int top)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetControlLocation d = new SetControlLocation(FormFunctions.SetNewControlLocation);
                    f.Invoke(d, new object[] { f, c, left, top });
                }
                else
                {
                    c.Left = left;
                    c.Top = top;
                }
            }
            catch { }
        }

        /// <summary>
        /// fc becomes the foreground (text) colour and bc the background colour.
        /// </summary>
        public static void SetNewControlColor(Form f, Control c, Color fc, Color bc)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetControlColor d = new SetControlColor(FormFunctions.SetNewControlColor);
                    f.Invoke(d, new object[] { f, c, fc, bc });
                }
                else
                {
                    c.ForeColor = fc;
                    c.BackColor = bc;
                }
            }
            catch { }
        }

        public static void SetNewControlFocus(Form f, Control c)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetControlFocus d = new SetControlFocus(FormFunctions.SetNewControlFocus);
                    f.Invoke(d, new object[] { f, c });
                }
                else
                {
                    c.Focus();
                }
            }
            catch { }
        }

        /// <summary>
        /// l is a character offset from 0. A negative value makes SelectionStart throw, and the
        /// catch swallows it.
        /// </summary>
        public static void SetNewSelectionStart(Form f, TextBox c, int l)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetSelectionStart d = new SetSelectionStart(FormFunctions.SetNewSelectionStart);
                    f.Invoke(d, new object[] { f, c, l });
                }
                else
                {
                    c.SelectionStart = l;
                }
            }
            catch { }
        }
        /// <summary>
        /// Removes every item from the ListBox on its owning thread.
        /// </summary>
        public static void SetClearAllListboxTextItems(Form f, ListBox c)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetClearListboxTextItems d = new SetClearListboxTextItems(FormFunctions.SetClearAllListboxTextItems);
                    f.Invoke(d, new object[] { f, c });
                }
                else
                {
                    c.Items.Clear();
                }
            }
            catch { }
        }

        /// <summary>
        /// Checks f.InvokeRequired instead of c's, because the change is to the form's Controls
        /// collection. A newly created c may have no handle or parent yet, so its own
        /// InvokeRequired would be false on any thread.
        /// </summary>
        public static void AddControlItem(Form f, Control c)
        {
            try
            {
                if (f.InvokeRequired)
                {
                    AddControl d = new AddControl(FormFunctions.AddControlItem);
                    f.Invoke(d, new object[] { f, c });
                }
                else
                {
                    f.Controls.Add(c);
                }
            }
            catch { }
        }
        /// <summary>
        /// Same thread handling as AddControlItem, but detaches c from the form's Controls
        /// collection.
        /// </summary>
        public static void RemoveControlItem(Form f, Control c)
        {
            try
            {
                if (f.InvokeRequired)
                {
                    RemoveControl d = new RemoveControl(FormFunctions.RemoveControlItem);
                    f.Invoke(d, new object[] { f, c });
                }
                else
                {
                    f.Controls.Remove(c);
                }
            }
            catch { }
        }
        /// <summary>
        /// Marshals through c.Invoke rather than f.Invoke; f is passed along only to fill the
        /// delegate's signature.
        /// </summary>
        public static void BringControlToFrontItem(Form f, Control c)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    BringControlToFront d = new BringControlToFront(FormFunctions.BringControlToFrontItem);
                    c.Invoke(d, new object[] { f, c });
                }
                else
                {
                    c.BringToFront();
                }
            }
            catch { }
        }
        /// <summary>
        /// The string itself is added as the ListBox item, at the end of the list.
        /// </summary>
        public static void SetAddTextListboxItem(Form f, ListBox c, string text)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetTextListboxItem d = new SetTextListboxItem(FormFunctions.SetAddTextListboxItem);
                    f.Invoke(d, new object[] { f, c, text });
                }
                else
                {
                    c.Items.Add(text);
                }
            }
            catch { }
        }

        /// <summary>
        /// firstItem becomes the item's text in the first column, and each string in subItems fills
        /// the next column in order.
        /// </summary>
        public static void SetAddTextListViewItem(Form f, ListView c, string firstItem, string[] subItems)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetTextListViewItem d = new SetTextListViewItem(FormFunctions.SetAddTextListViewItem);
                    f.Invoke(d, new object[] { f, c, firstItem, subItems });
                }
                else
                {
                    c.Items.Add(firstItem).SubItems.AddRange(subItems);
                }
            }
            catch { }
        }

        /// <summary>
        /// index may run from 0 to the current item count. An index outside that range throws and
        /// is swallowed, and no item is inserted.
        /// </summary>
        public static void SetInsertAddTextListViewItem(this Form f, ListView c, ListViewItem item, int index)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetInsertTextListViewItem d = new SetInsertTextListViewItem(FormFunctions.SetInsertAddTextListViewItem);
                    f.Invoke(d, new object[] { f, c, item, index });
                }
                else
                {
                    c.Items.Insert(index, item);
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes the row at index; an index outside the list throws and is swallowed.
        /// </summary>
        public static void SetRemoveTextListViewItem(this Form f, ListView c, int index)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetTextRemoveListViewItem d = new SetTextRemoveListViewItem(FormFunctions.SetRemoveTextListViewItem);
                    f.Invoke(d, new object[] { f, c, index });
                }
                else
                {
                    c.Items.RemoveAt(index);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as SetRemoveTextListViewItem, but for a ListBox.
        /// </summary>
        public static void SetRemoveTextListBoxItem(Form f, ListBox c, int index)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetTextRemoveListBoxItem d = new SetTextRemoveListBoxItem(FormFunctions.SetRemoveTextListBoxItem);
                    f.Invoke(d, new object[] { f, c, index });
                }
                else
                {
                    c.Items.RemoveAt(index);
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes all rows but leaves the ListView's columns in place.
        /// </summary>
        public static void SetClearListView(Form f, ListView c)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetTextClearListView d = new SetTextClearListView(FormFunctions.SetClearListView);
                    f.Invoke(d, new object[] { f, c});
                }
                else
                {
                    c.Items.Clear();
                }
            }
            catch { }
        }

        /// <summary>
        /// true calls BeginUpdate, which stops the ListView repainting; false calls EndUpdate. Each
        /// true call should later be matched by a false call, for example around a bulk add, or the
        /// list stays frozen.
        /// </summary>
        public static void SetUDBeginEndListView(Form f, ListView c, bool BeginUpdate)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetBeginEndUpdateListView d = new SetBeginEndUpdateListView(FormFunctions.SetUDBeginEndListView);
                    f.Invoke(d, new object[] { f, c, BeginUpdate });
                }
                else
                {
                    if (BeginUpdate)
                        c.BeginUpdate();
                    else
                        c.EndUpdate();
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns a copy of item made on the UI thread. Invoke returns an object, so the result is
        /// cast back to ListViewItem. Unlike the other methods, a failure shows a message box and
        /// returns the original item instead of a copy.
        /// </summary>
        public static ListViewItem SetAddCloneListViewItem(this Form f, ListView c, ListViewItem item)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetCloneListViewItem d = new SetCloneListViewItem(FormFunctions.SetAddCloneListViewItem);
                    return (ListViewItem)f.Invoke(d, new object[] { f, c, item });
                }
                else
                {
                    return (ListViewItem)item.Clone();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ListView Item Clone Error");
                return item;
            }
        }


        /// <summary>
        /// Shows the form on its own thread.
        /// </summary>
        public static void FormShowSafe(Form f)
        {
            try
            {
                if (f.InvokeRequired)
                {
                    FormShow d = new FormShow(FormShowSafe);
                    f.Invoke(d, new object[] { f });
                }
                else
                {
                    f.Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// Brings the form to the front of the z-order on its own thread.
        /// </summary>
        public static void FormBringFrontSafe(Form f)
        {
            try
            {
                if (f.InvokeRequired)
                {
                    FormBringSafe d = new FormBringSafe(FormBringFrontSafe);
                    f.Invoke(d, new object[] { f });
                }
                else
                {
                    f.BringToFront();
                }
            }
            catch { }
        }

        /// <summary>
        /// Has no InvokeRequired test: BeginInvoke always posts the change and returns at once, so
        /// Checked may not have changed yet when this method returns.
        /// </summary>
        public static void SetMenuItemSafe(Form f, ToolStripMenuItem item, bool c)
        {
            try
            {
                f.BeginInvoke((MethodInvoker)delegate
                {
                    item.Checked = c;
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the text box's text read on the UI thread, or "" if Invoke or the read fails.
        /// </summary>
        public static string ReadTextBoxTextSafe(Form f, TextBox c)
        {
            string tb = "";

            try
            {
            	f.Invoke((MethodInvoker)delegate { tb = c.Text; });

                return tb;
            }
            catch
            {
                return tb;
            }
        }

        private delegate void ControlVisibilitySafe(Form f, Control item, bool c);
        /// <summary>
        /// The thread check uses the form, not item, so item is expected to belong to f's thread.
        /// </summary>
        public static void SetControlVisibility(Form f, Control item, bool c)
        {
            try
            {
                if (f.InvokeRequired)
                {
                    ControlVisibilitySafe ms = new ControlVisibilitySafe(SetControlVisibility);
                    f.Invoke(ms, new object[] { f, item, c });
                }
                else
                {
                    item.Visible = c;
                }
            }
            catch
            {
            }
        }

        private delegate void FormVisibilitySafe(Form f, bool c);
        /// <summary>
        /// Sets the form's Visible property; this shows or hides the whole window.
        /// </summary>
        public static void SetFormVisibility(Form f, bool c)
        {
            try
            {
                if (f.InvokeRequired)
                {
                    FormVisibilitySafe ms = new FormVisibilitySafe(SetFormVisibility);
                    f.Invoke(ms, new object[] { f, c });
                }
                else
                {
                    f.Visible = c;
                }
            }
            catch
            {
            }
        }

        private delegate void SetColorListViewRow(Form f, ListView c, Color fc, Color bc, int index);
        /// <summary>
        /// Colours the item at index. Subitems use the item's style unless UseItemStyleForSubItems
        /// is turned off, so by default the whole row changes colour. An out-of-range index throws
        /// and is swallowed.
        /// </summary>
        public static void SetChangeColorListViewRow(Form f, ListView c, Color fc, Color bc, int index)
        {
            try
            {
                if (c.InvokeRequired)
                {
                    SetColorListViewRow d = new SetColorListViewRow(FormFunctions.SetChangeColorListViewRow);
                    f.Invoke(d, new object[] { f, c, fc, bc, index });
                }
                else
                {
                    c.Items[index].ForeColor = fc;
                    c.Items[index].BackColor = bc;
                }
            }
            catch { }
        }

        private delegate void TimerEnableSafe(Form f, Timer item, bool c);
        /// <summary>
        /// Timer here is the Windows Forms timer. Enabled is set on the form's thread, and false
        /// stops further Tick events.
        /// </summary>
        public static void SetTimerEnableSafe(Form f, Timer item, bool c)
        {
            try
            {
                if (f.InvokeRequired)
                {
                    TimerEnableSafe ms = new TimerEnableSafe(SetTimerEnableSafe);
                    f.Invoke(ms, new object[] { f, item, c });
                }
                else
                {
                    item.Enabled = c;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// KeyPress handler that passes the event args to StringFunctions.CheckForNastyCharacters
        /// with false as the second argument.
        /// </summary>
        public static void formGlobalKeypressGeneric(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e = StringFunctions.CheckForNastyCharacters(e, false);
        }


        //pressing any key skips to the next field without the annoying 'ding' sound
        public static void TabToNextField(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Suits fields that should accept no typed characters. SendKeys.Send queues a Tab
            // keystroke, which moves focus along the tab order.
            try
            {

                //zero out char input
                e.KeyChar = '\0';

                //send out a tab key instead
                System.Windows.Forms.SendKeys.Send("{tab}");

                //display char event is handled
                e.Handled = true;
            }
            catch
            {
            }
        }

        //clears all textboxes on a form
        public static void ClearAllTextBoxes(Form f)
        {
            // f.Controls holds only the form's direct children, so text boxes inside panels or
            // group boxes are not cleared.
            try
            {
                //clear entire text box array via for loop
                foreach (Control c in f.Controls)
                {
                    if (c is System.Windows.Forms.TextBox)
                    {
                        c.Text = "";
                    }
                }
            }
            catch
            {
            }
        }

        public static void ClearAllEntryTextBoxes(Form f)
        {
            try
            {
                //clear entire text box array via for loop
                foreach (Control c in f.Controls)
                {
                    // Clears only direct-child text boxes whose Name starts with "txtEntry". The
                    // comparison is ordinal, so it is case-sensitive, and the null check runs
                    // before StartsWith.
                    if (c is System.Windows.Forms.TextBox && c.Name != null && c.Name.StartsWith("txtEntry", StringComparison.Ordinal))
                    {
                        c.Text = "";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Plays the operating system's standard beep sound.
        /// </summary>
        public static void Beep()
        {
            System.Media.SystemSounds.Beep.Play();
        }

        public static void AddToolTip(Control c, string s)
        {
            // A new ToolTip is created on each call: a balloon with an info icon, shown even when
            // the form is not active.
            ToolTip toolTip1 = new ToolTip();

            toolTip1.ToolTipIcon = ToolTipIcon.Info;
            toolTip1.IsBalloon = true;
            toolTip1.ShowAlways = true;
            toolTip1.SetToolTip(c, s);
        }

        public static void DisplayPassword(TextBox c, bool show)
        {
            // A PasswordChar of '\0' turns masking off and shows the text; '*' masks every
            // character.
            if (show)
                c.PasswordChar = char.Parse("\0");
            else
                c.PasswordChar = char.Parse("*");
        }


    }

}
