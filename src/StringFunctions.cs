using System;
using System.Collections.Generic;
// version 2.0.7.0

using System.Windows.Forms;
using Microsoft.Win32;
using System.Web;
using System.IO.Compression;
using System.Diagnostics;
using System.Linq;

namespace ZalleDor
{
    public class StringFunctions
    {
        /// <summary>
        /// TextBox.  Will convert lower case to upper case, whether keypress/keyboard or injected.
        /// Even works on the clipboard when pasting into the TextBox.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs CapitalForce(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Upper and lower ASCII letters differ by 32, so 'a' (97) becomes 'A' (65). Characters
            // outside a..z are left as they are.
            if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
            {
                int convertChar;
                convertChar = Convert.ToInt32(e.KeyChar);
                // Convert lower-case to Uppercase
                convertChar = convertChar - 32;
                e.KeyChar = (char)convertChar;
            }
            return e;
        }


        /// <summary>
        /// TextBox.  Will convert lower case to upper case, whether keypress/keyboard or injected.
        /// Also forces only letters to be entered.  No numbers.
        /// Even works on the clipboard when pasting into the TextBox.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs CapitalForceLettersOnly(System.Windows.Forms.KeyPressEventArgs e, bool beep)
        {
            // The range '0'..':' is rejected, so the colon is blocked along with the digits. The
            // key is zeroed before the case check, so a rejected key is never upper-cased.
            if (e.KeyChar > '/' && e.KeyChar < ';') // numbers
            {
                e.KeyChar = (char)(0);
                e.Handled = true;
                if (beep)
                {  // means it was a person doing a keypress - NOT an injected keypress where beeping is not appropriate
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
            {
                int convertChar;
                convertChar = Convert.ToInt32(e.KeyChar);
                // Convert lower-case to Uppercase
                convertChar = convertChar - 32;
                e.KeyChar = (char)convertChar;
            }
            return e;
        }


        /// <summary>
        /// TextBox.  Will convert upper case to lower case, whether keypress/keyboard or injected.
        /// Even works on the clipboard when pasting into the TextBox.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs LowerCaseForce(System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
            {
                int convertChar;
                convertChar = Convert.ToInt32(e.KeyChar);
                // Convert Upper-case to lowercase
                convertChar = convertChar + 32;
                e.KeyChar = (char)convertChar;
            }
            return e;
        }


        /// <summary>
        /// TextBox.  Allows only digits, backspace and enter.
        /// Optionally converts cut-number letters to digits first.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs NumberForce(System.Windows.Forms.KeyPressEventArgs e, bool beep, bool convertToCutNumber=false)
        {
            // Backspace (8) and enter (13) always pass, so editing and form submission keep
            // working.
            if (e.KeyChar != 8 && e.KeyChar != 13)
            {  // backspace values  and enter storke here
                // The cut-letter mapping runs before the digit check, so a mapped letter such as
                // 'T' passes as the digit it becomes.
                if(convertToCutNumber)
                    e.KeyChar = (char) ConvertToCutNumbers(e);
                // A rejected key is zeroed and marked Handled so that the TextBox inserts nothing.
                if (e.KeyChar < '0' | e.KeyChar > '9')
                {
                    e.KeyChar = (char)(0);
                    e.Handled = true;
                    if (beep)
                    {  // means it was a person doing a keypress - NOT an injected keypress where beeping is not appropriate
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
            }
            return e;
        }

        /// <summary>
        /// TextBox.  Allows only digits, period, minus sign, backspace and enter.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs NumberForceDecimal(System.Windows.Forms.KeyPressEventArgs e, bool beep)
        {
            if (e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != '.' && e.KeyChar != '-')
            {  // backspace values
                if (e.KeyChar < '0' | e.KeyChar > '9')
                {
                    e.KeyChar = (char)(0);
                    e.Handled = true;
                    if (beep)
                    {  // means it was a person doing a keypress - NOT an injected keypress where beeping is not appropriate
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
            }
            return e;
        }

        /// <summary>
        /// TextBox.  Allows only digits, period, comma, minus sign, backspace and enter.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs NumberForceDecimalComma(System.Windows.Forms.KeyPressEventArgs e, bool beep)
        {
            if (e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != '.' && e.KeyChar != '-' && e.KeyChar != ',')
            {  // backspace values
                if (e.KeyChar < '0' | e.KeyChar > '9')
                {
                    e.KeyChar = (char)(0);
                    e.Handled = true;
                    if (beep)
                    {  // means it was a person doing a keypress - NOT an injected keypress where beeping is not appropriate
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
            }
            return e;
        }

        /// <summary>
        /// TextBox.  Allows only digits, slash, colon, backspace and enter.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs NumberForceDateTime(System.Windows.Forms.KeyPressEventArgs e, bool beep)
        {
            // && binds tighter than |, so this reads (not backspace and not enter and below '/')
            // or above ':'. Backspace and enter still get through because both are below '/'. What
            // is allowed is '/', the digits and ':'.
            if (e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar < '/' | e.KeyChar > ':') // '/' comes just before 0 and ':' just after 9
            {  // backspace values
                    e.KeyChar = (char)(0);
                    e.Handled = true;
                    if (beep)
                    {  // means it was a person doing a keypress - NOT an injected keypress where beeping is not appropriate
                        System.Media.SystemSounds.Beep.Play();
                    }
            }
            return e;
        }

        /// <summary>
        /// TextBox.  Allows only digits, dash, backspace and enter.
        /// </summary>
        public static System.Windows.Forms.KeyPressEventArgs NumberForceDash(System.Windows.Forms.KeyPressEventArgs e, bool beep)
        {
            if (e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != '-')
            {  // backspace values
                if (e.KeyChar < '0' | e.KeyChar > '9')
                {
                    e.KeyChar = (char)(0);
                    e.Handled = true;
                    if (beep)
                    {  // means it was a person doing a keypress - NOT an injected keypress where beeping is not appropriate
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
            }
            return e;
        }

        /// <summary>
        /// TextBox.  Function converts between CUT-NUMBER format used by PacketCluster Software and REGULAR-NUMBER format.  NOTE:  Will NOT pick out the number from your CALL/PREFIX.  To do that use something like <textbox.text>.Contains("2") and change the "2" to the appropriate number  Make sure NumberForce is set up in the KeyPress event handler.  This function to be used with CUT-INCLUDED = True checkbox if User wants auto-changing of Characters to numbers
        /// </summary>
        /// <param name="e">Which number typed directly from the keyboard to be changed to cut number</param>
        /// <returns>Ascii value that matches Cut Number</returns>
        public static int ConvertToCutNumbers(System.Windows.Forms.KeyPressEventArgs e)
        {
            int returnNumber = (int)e.KeyChar; // covers regular key presses that do not need to be translated to cut-numbers
            if (e.KeyChar == 'T' || e.KeyChar == 't')
                returnNumber = 48;
            else if (e.KeyChar == 'A' || e.KeyChar == 'a')
                returnNumber = 49;
            else if (e.KeyChar == 'U' || e.KeyChar == 'u')
                returnNumber = 50;
            else if (e.KeyChar == 'V' || e.KeyChar == 'v')
                returnNumber = 51;
            else if (e.KeyChar == 'E' || e.KeyChar == 'e')
                returnNumber = 53;
            else if (e.KeyChar == 'G' || e.KeyChar == 'g')
                returnNumber = 55;
            else if (e.KeyChar == 'D' || e.KeyChar == 'd')
                returnNumber = 56;
            else if (e.KeyChar == 'N' || e.KeyChar == 'n')
                returnNumber = 57;
            return returnNumber;
        }

        /// <summary>
        /// TextBox.  Function forces the user not to be able to enter an apostrophe/single quote or a double quote
        /// </summary>
        /// <param name="e">The key pressed</param>
        /// <returns>The key press arguments, with quotes suppressed</returns>
        public static System.Windows.Forms.KeyPressEventArgs CheckForNastyCharacters(System.Windows.Forms.KeyPressEventArgs e, bool beep)
        {
            if (e.KeyChar == '\'' | e.KeyChar == '\"')
            {
                e.KeyChar = (char)0;
                e.Handled = true;
                if (beep)
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            return e;
        }

        
        /// <summary>
        /// Keeps digits and letters in a string and replaces every other character with a slash.
        /// </summary>
        public static string DateSlashEnsure(string d)
        {
            string s = d;
            if (s == null)
            {
                return s;
            }
            else
            {
                string newString = "";
                for (int t = 0; t < s.Length; t++)
                {
                    string test = s.Substring(t, 1);
                    int a = test.CompareTo("0");
                    int b = test.CompareTo("9");
                    if (a > -1 && b < 1)
                    {  // is a number keep it
                        newString += test;
                    }
                    else
                    {
                        int c = test.CompareTo("a");
                        b = test.CompareTo("Z");
                        if (c > -1 && b < 1)
                        {
                            newString += test;
                        }
                        else
                        {
                            newString += "/";
                        }
                    }
                }
                return newString;
            }
        }


        /// <summary>
        /// Checks for numeric values in a string.  Used during FormLeave events.  
        /// Returns the parsed value, or the passed-in DefaultIfNotDouble value if the text is not numeric.
        /// </summary>
        public static double CheckForNumericOnleave(System.Windows.Forms.Control t, double DefaultIfNotDouble, bool ShowMessageBox, bool KeepFocusOnControl)
        {
            double d = 0;
            if (double.TryParse(t.Text, out d))
            {
                return d;
            }
            else
            {
                if (ShowMessageBox)
                {
                    MessageBox.Show(t.Text + " is not a numeric value.  Please enter a numeric value.", "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                if (KeepFocusOnControl)
                {
                    t.Focus();
                }
                // The default is written back into the control, so invalid text never stays on
                // leave.
                t.Text = DefaultIfNotDouble.ToString();
                return DefaultIfNotDouble;
            }
        }


        /// <summary>
        /// Function takes a String and returns a String of the PC name that is in that String
        /// </summary>
        public static string GetPCNameFromFilePath(string s)
        {
            string ReturnedComputerName = "";
            try
            {
                int posBegin = 0, posEnd = 0;
                
                posBegin = s.IndexOf(@"\\"); // Has to get it with @ to escape the '\' otherwise bad sequence error is generate on the indexof
                if (posBegin > -1)
                {
                    posEnd = s.IndexOf(@"\", posBegin + 2);
                    if (posEnd > posBegin)
                    {
                        ReturnedComputerName = s.Substring(posBegin + 2, posEnd - (posBegin + 2));
                        return ReturnedComputerName;
                    }
                }
            }
            catch { }
            return ReturnedComputerName;
        }

       
        /// <summary>
        /// Function takes a String and returns a String of the filename that is in that String
        /// </summary>
        public static string GetFileNameFromFilePath(string s)
        {
            string ReturnedFileName = "";
            // String passed to this function is the FULL PATH for the file.  This function returns just the filename from the path
            // Remember String starts at zero and is zero-based
            //
            Console.WriteLine("Received file path " + s);
            try
            {
                for (int i = s.Length - 1; i > -1; i--)
                { // Go from right to left
                    if (s.Substring(i, 1) != @"\" && s.Substring(i, 1) != @"/")
                    { // not a directory symbol Ex:  C:\  USING RETURN START AT RIGHT
                        ReturnedFileName = s.Substring(i, 1) + ReturnedFileName;  // Appending
                    }
                    else
                    {  // have the directory symbol
                        return ReturnedFileName;
                    }
                }
            }
            catch { }
            return "";
        }


        /// <summary>
        /// Checks to see if string passed is a valid and valid date/time
        /// </summary>
        public static bool CheckValidDateTime(string q)
        {
            DateTime a = Convert.ToDateTime("1900/01/01");
            return DateTime.TryParse(q, out a);
        }

        /// <summary>
        /// Right Justifies Text.  Good for following text in a subsequent TextBox
        /// </summary>
        public static string TabRightJustify(string StartingString, string EndingString, int tab)
        {
            string endString = "";
            for (int i = StartingString.Length; i < tab - EndingString.Length; i++)
            {
                endString += " ";
            }
            return endString + EndingString;
        }

        /// <summary>
        /// Left Justifies Text.  Good for following text in a subsequent TextBox
        /// </summary>
        public static string TabLeftJustify(string StartingString, string EndingString, int tab)
        {
            string endString = "";
            for (int i = StartingString.Length; i < tab - 1; i++)
            {
                endString += " ";
            }
            return endString + EndingString;
        }

        /// <summary>
        /// Returns the Ascii value of a String that is only ONE character.
        /// </summary>
        public static int AsciiValueSingleCharacterString(string q)
        {
            return System.Text.Encoding.ASCII.GetBytes(q)[0];
        }

        /// <summary>
        /// Converts Strings to Drawing.Colors.
        /// </summary>
        public static System.Drawing.Color StringToColor(string q)
        {
            try
            {
                string[] colors = q.Split(',');
                return System.Drawing.Color.FromArgb(System.Convert.ToInt32(colors[0]), System.Convert.ToInt32(colors[1]), System.Convert.ToInt32(colors[2]));
            }
            catch
            {
                return System.Drawing.Color.Black;
            }
        }


        /// <summary>
        /// Converts System.Drawing.Color to strings.
        /// </summary>
        public static string ColorToString(System.Drawing.Color c)
        {
            try
            {
                int[] colors = { c.R, c.G, c.B };
                return colors[0].ToString() + "," + colors[1].ToString() + "," + colors[2].ToString();
            }
            catch { return ""; }
        }

        /// <summary>
        /// Converts String to System.Drawing.Font.
        /// </summary>
        public static System.Drawing.Font StringToFont(string q)
        {
            try
            {
                System.Drawing.FontConverter fc = new System.Drawing.FontConverter();
                return fc.ConvertFromString(q) as System.Drawing.Font;
            }
            catch
            {
                System.Drawing.Font f = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                return f;
            }
        }

        /// <summary>
        /// Converts System.Drawing.Font to String.
        /// </summary>
        public static string FontToString(System.Drawing.Font f)
        {
            if (f != null)
            {
                try
                {
                    System.Drawing.FontConverter fc = new System.Drawing.FontConverter();
                    return fc.ConvertToString(f);
                }
                catch { return ""; }
            }
            else
                return "";
        }

        /// <summary>
        /// Method packages up a little bit more error checking for checking the data in a textbox.
        /// The Textbox control text is retrieved and returned.
        /// </summary>
        public static string EnsureNumericTextbox(TextBox t, bool BlankOK)
        {
            if (BlankOK && t.TextLength == 0)
            {  // value may be ok - no characters
                return "";
            }
            int a = 0;
            int.TryParse(t.Text, out a);
            return a.ToString();
        }

        /// <summary>
        /// Method packages up text present in a textbox and returns the converted number.
        /// </summary>
        public static double GetNumericValueFromTextbox(TextBox t)
        {
            if (t.TextLength == 0) return 0;
            int a = 0;
            int.TryParse(t.Text, out a);
            return a;
        }


        /// <summary>
        /// Method builds up exception information into a usable string.
        /// </summary>
        public static string GetExceptionDetails(Exception ex)
        {
            if (ex != null)
            {
                return ("Message: " + ex.Message +
                    "\r\nSource: " + ex.Source +
                    "\r\nStackTrace: " + ex.StackTrace +
                    "\r\nTargetSite: " + ex.TargetSite +
                    "\r\n\r\n" + GetExceptionDetails(ex.InnerException));
            }
            else
                return "";
        }


        /// <summary>
        /// Method reads and returns string in any specific key that is passed into it.
        /// </summary>
        public static string GetRegisteryString(string keyName, string valueName, object defaultValue)
        {
            try
            {
                // Registry.GetValue returns null when the key does not exist, so ToString throws
                // and the catch returns "".
                return Registry.GetValue(keyName, valueName, defaultValue).ToString();
            }
            catch
            {
                return "";
            }
        }

        private static object lockThis = new object();

        

        /// <summary>
        /// Binary search of a sorted array.  Sets qBegin and qEnd to the range of exact (case-insensitive) matches.
        /// SearchComplete is 1 when found and 2 when not found.
        /// </summary>
        public static void FindSortedArray(string q, string[] qArray, int qArrayCounter, ref int qBegin, ref int qEnd, ref byte SearchComplete, bool ShowErrorMessage = false)
        {
            // Every method that takes lockThis shares this single static lock, so these calls run
            // one at a time across threads.
            lock (lockThis)
            {
                try
                {
                    if (q.Length == 0)
                    {
                        SearchComplete = 2;
                        return;
                    }

                    int qFind = 0;
                    qBegin = 0;
                    // qEnd starts one past the last used index, and the bound check below stops
                    // any probe that lands on qArrayCounter.
                    qEnd = qArrayCounter;
                    SearchComplete = 0;

                    if (qArrayCounter == 0)
                    { // zero size array  -- means there's nothing to look through
                        SearchComplete = 2;
                        return;
                    }

                    while (SearchComplete == 0)
                    {
                        // Rounding to one decimal leaves x.5 unchanged and the int cast then
                        // truncates it, so the midpoint is the floor for non-negative bounds; (0 +
                        // 5) / 2 = 2.5 becomes 2.
                        qFind = (int)Math.Round((((double)qBegin + qEnd) / 2), 1);
                        if (qFind < 0 || qFind == qArrayCounter || qFind > qArrayCounter)
                        {
                            SearchComplete = 2;
                            return;
                        }
                        if (qBegin > qEnd || qEnd < 0)
                        {
                            SearchComplete = 2;
                            return;
                        }
                        // A null or empty entry is treated as lower than q, so the search moves
                        // right past it.
                        if (qArray[qFind] == null || qArray[qFind].Length == 0)
                        { // we didn't find a match...
                            qBegin = qFind + 1;
                        }
                        else
                        {
                            int compareValue = q.ToUpper().CompareTo(qArray[qFind].ToUpper());
                            if (compareValue == 0)
                            {
                                SearchComplete = 1;
                            }
                            else if (compareValue < 0)
                            {
                                qEnd = qFind - 1;
                            }
                            else
                            {
                                qBegin = qFind + 1;
                            }
                        }
                    }



                    // Found It, Now go back to grab any more that match the string        
                    while (q.ToUpper() == qArray[qFind].ToUpper())
                    {
                        qFind--;
                        if (qFind < 0)
                        {
                            break;
                        }
                    }
                                     
                    // qFind has stopped one before the first match, or at -1, so +1 gives the
                    // first matching index.
                    qBegin = qFind + 1;
                    qFind = qBegin;
                    // Walk right to one past the last match, stopping at qArrayCounter so no
                    // unused slot is read.
                    while (q.ToUpper() == qArray[qFind].ToUpper())
                    {
                        qFind++;
                        if (qFind == qArrayCounter)
                        {
                            break;
                        }
                    }           

                    qEnd = qFind - 1;

                    return;
                }
                catch (Exception e)
                {
                    // Exit if this ever breaks for any reason
                    SearchComplete = 2;
                    if (ShowErrorMessage)
                        MessageBox.Show(e.Message + "\r\n\r\nError finding: " + q, "FindSortedArray Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
        }

        /// <summary>
        /// Binary search of a sorted array for entries that begin with the search string.  Sets qBegin and qEnd to the range of matches.
        /// SearchComplete is 1 when found and 2 when not found.
        /// </summary>
        public static void FindInstringSortedArray(string q, string[] qArray, int qArrayCounter, ref int qBegin, ref int qEnd, ref byte SearchComplete, bool ShowErrorMessage = false)
        {
            try
            {
                lock (lockThis)
                {
                    if (q.Length == 0)
                    {
                        SearchComplete = 2;
                        return;
                    }
                }
                int qFind = 0;
                qBegin = 0;
                qEnd = qArrayCounter;
                SearchComplete = 0;
                if (qArrayCounter == 0)
                { // zero size array  -- means there's nothing to look through
                    SearchComplete = 2;
                    return;
                }

                while (SearchComplete == 0)
                {
                    // The same floor midpoint as in FindSortedArray: (2 + 7) / 2 = 4.5 becomes 4.
                    qFind = (int)Math.Round((((double)qBegin + qEnd) / 2), 1);
                    if (qFind < 0 || qFind == qArrayCounter || qFind > qArrayCounter)
                    {
                        SearchComplete = 2;
                        return;
                    }
                    if (qBegin > qEnd || qEnd < 0)
                    {
                        SearchComplete = 2;
                        return;
                    }
                    if (qArray[qFind] == null || qArray[qFind].Length == 0)
                    { // we didn't find a match...
                        qBegin = qFind + 1;
                    }
                    else if (qArray[qFind].Length < q.Length)
                    {  // Instring change '>=' changed to '<' so if qArray[qFind] is blank as in "Insert Into the Array" it does not outsmart itself and Out of Bounds Array Exception
                        if (q.Substring(0, qArray[qFind].Length).ToUpper().CompareTo(qArray[qFind].ToUpper()) == -1)
                            qEnd = qFind - 1;
                        else
                            qBegin = qFind + 1;
                    }
                    else
                    {
                        int compareValue = q.ToUpper().CompareTo(qArray[qFind].Substring(0, q.Length).ToUpper());
                        if (compareValue == 0)
                        {
                            SearchComplete = 1;
                        }
                        else if (compareValue < 0)
                        {
                            qEnd = qFind - 1;
                        }
                        else
                        {
                            qBegin = qFind + 1;
                        }
                    }
                }

                // Found It, Now go back to grab any more that match the string        
                while (SearchComplete == 1 && qArray[qFind].Length >= q.Length && q.ToUpper() == qArray[qFind].Substring(0, q.Length).ToUpper())
                {
                    qFind--;
                    if (qFind < 0)
                    {
                        break;
                    }
                }
               
                qBegin = qFind + 1;       
                qFind = qBegin;
                while (SearchComplete == 1 && qArray[qFind].Length >= q.Length && q.ToUpper() == qArray[qFind].Substring(0, q.Length).ToUpper())
                {
                    qFind++;
                    if (qFind == qArrayCounter)
                    {
                        break;
                    }
                }               
                qEnd = qFind - 1;

            }
            catch (Exception e)
            {
                // Exit if this ever breaks for any reason
                SearchComplete = 2;
                if (ShowErrorMessage)
                    MessageBox.Show(e.Message + "\r\n\r\nError finding: " + q, "FindInstringSortedArray Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }

        /// <summary>
        /// Binary search of a sorted list; inserts the string at its sorted position if it is not already present.
        /// </summary>
        private static void FindInSortedListAndAddIfUnique(List<string> l, string q)
        {
            try
            {
                int qBegin = 0, qEnd = l.Count; // 0 = the first index.  Count is the total number of items in that list.
                int qArrayCounter = l.Count;
                int SearchComplete = 0;
                int qFind = 0;

                if (q.Length == 0)
                {
                    return;
                }

                if (qArrayCounter == 0)
                { // zero size array  -- means there's nothing in this list
                    l.Add(q);
                    return;
                }

                while (SearchComplete == 0)
                {
                    qFind = (int)Math.Round((((double)qBegin + qEnd) / 2), 1);
                    // A probe that falls outside the list means q sorts before everything (index
                    // below 0) or after everything (at or past Count), so it goes at the front or
                    // at the end.
                    if (qFind < 0 || qFind == qArrayCounter || qFind > qArrayCounter)
                    {
                        //Specific Issue:  What if the item is before or after the entire list
                        if (qFind < 0)
                        { // before the list happened
                            l.Insert(0, q);
                        }
                        if (qFind >= qArrayCounter)
                        { // after the list happened
                            l.Add(q); // add to the end
                        }
                        SearchComplete = 2;
                        return;
                    }

                    // When the bounds cross, qBegin is the first index whose entry sorts after q,
                    // so inserting there keeps the order; for ["A","C"] with q "B", qBegin ends at
                    // 1.
                    if (qBegin > qEnd || qEnd < 0)
                    {
                        if (qBegin > qEnd)  // means we're finding that it should be inside qBegin where it's not
                            // insert in qBegin as that's the closest match to where we should be
                            l.Insert(qBegin, q);
                        else
                            l.Insert(0, q);

                        SearchComplete = 2;
                        return;
                    }
                    if (l[qFind] == null || l[qFind].Length == 0)
                    { // we didn't find a match...
                        qBegin = qFind + 1;
                    }
                    else
                    {
                        int compareValue = q.ToUpper().CompareTo(l[qFind].ToUpper());
                        if (compareValue == 0)
                        {
                            SearchComplete = 1;
                        }
                        else if (compareValue < 0)
                        {
                            qEnd = qFind - 1;
                        }
                        else
                        {
                            qBegin = qFind + 1;
                        }
                    }
                }

                // Found It, Now go back to grab any more that match the string        
                while (q.ToUpper() == l[qFind].ToUpper())
                {
                    qFind--;
                    if (qFind < 0)
                    {
                        break;
                    }
                }
                qBegin = qFind + 1;
                qFind = qBegin;
                while (q.ToUpper() == l[qFind].ToUpper())
                {
                    qFind++;
                    if (qFind == qArrayCounter)
                    {
                        break;
                    }
                }
                qEnd = qFind - 1;
                return;
            }
            catch (Exception)
            {
                // Exit if this ever breaks for any reason
            }
        }


        /// <summary>
        /// Copies the Strings in a Listbox to the Clipboard so the user can then paste them into a word
        /// processor or spreadsheet as they wish.
        /// </summary>
        public static void CopyListBoxContentsToClipboard(System.Windows.Forms.ListBox l, bool DisplayMessage)
        {
            System.Text.StringBuilder clipboardData = new System.Text.StringBuilder();
            // Getting the listbox items to the clipboard
            for (int i = 0; i < l.Items.Count; i++)
            {
                clipboardData.Append(l.Items[i]);
                clipboardData.Append("\r\n");
            }

            // The clipboard is cleared first so that an empty list leaves it empty. SetText is
            // skipped for empty text because it rejects an empty string.
            Clipboard.Clear();
            if (clipboardData.Length > 0)
                Clipboard.SetText(clipboardData.ToString());

            if (DisplayMessage)
                MessageBox.Show("The listed items have been copied to your Windows clipboard.  Start your spreadsheet or word processsing program and from the menu items in that program click Edit > Paste.", "Copy Successful.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


        /// <summary>
        /// Function takes a Comma Delimited Command in a String Parses that String and returns a List<String>.
        /// 
        /// EX:
        ///     Input:  "YES,NO,"MAYBE,SO",HELLO"
        /// 
        ///     Output chronologically from List Index Zero Onward:  
        ///         [0] = YES
        ///         [1] = NO
        ///         [2] = MAYBE,SO
        ///         [3] = Hello
        /// </summary>
        public static List<string> ParseCommaDelimitedData(string stringToParse)
        {
            List<string> ParsedFieldsArrayOut = new List<string>();
            bool QuoteOpen = false;
            string inputString = "";
            string currentChar = "";


            lock (lockThis)
            {
                for (int pos = 0; pos < stringToParse.Length; pos++)
                {
                    try
                    {
                        currentChar = stringToParse.Substring(pos, 1);
                        switch (currentChar)
                        {

                            case ",":
                                if (QuoteOpen)
                                {  // inside quotes, add to output
                                    inputString = inputString + currentChar;
                                }
                                else
                                {  // normal commas - encode into the array
                                    ParsedFieldsArrayOut.Add(inputString);
                                    inputString = "";
                                }
                                break;
                            case "\"":

                                if (pos == stringToParse.Length - 1)  // so just turn off QuoteOpen if at the end of the line
                                {
                                    QuoteOpen = false;
                                }
                                else if (pos == 0)
                                {
                                    QuoteOpen = true; // cannot do beginning of a line unless open quote
                                }
                                else
                                {
                                    // Both neighbour checks run, so a quote sitting between two
                                    // commas ends up closed.
                                    if (stringToParse.Substring(pos - 1, 1) == ",")
                                    {
                                        QuoteOpen = true; // previous pos was a comma - open a quote
                                    }
                                    if (stringToParse.Substring(pos + 1, 1) == ",")
                                    {
                                        QuoteOpen = false; // next pos is a comma - close a quote
                                    }
                                }
                                break;
                            default:
                                inputString = inputString + currentChar;
                                break;
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message + "\r\n\r\nError parsing string: " + stringToParse, "Error Parsing String", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

            // The last field has no comma after it, so it is added after the loop.
            ParsedFieldsArrayOut.Add(inputString); // Commit the last data in that was accturally part of the line
            inputString = "";
            QuoteOpen = false;
            return ParsedFieldsArrayOut;
        }


        /// <summary>
        /// For using with Binary Lookup Array Searches.
        /// Used with the KeyPress Event so users can find as they type.
        /// Sets the SelectionStart 
        /// </summary>
        public static void InStringKeyPressLookup(System.Windows.Forms.KeyPressEventArgs e, TextBox c, string[] qArray, int qArrayCounter)
        {
            // Only characters from '/' to 'z' start a lookup; control keys such as backspace and
            // enter pass through untouched.
            lock (lockThis) { if (e.KeyChar < '/' || e.KeyChar > 'z') return; } //do not go into lookup unless between '/' and 'z'

            int qBegin = 0, qEnd = 0;
            byte searchComplete = 0;
            // This is the caret position after the new character, which is also where the
            // auto-filled selection begins.
            int cursorPos = c.SelectionStart + 1;
            // Text from the caret onward is discarded first, so the lookup sees exactly what has
            // been typed.
            c.Text = c.Text.Substring(0, c.SelectionStart);
            c.SelectionStart = cursorPos;

            // The typed character is not yet in c.Text at this point, so it is appended for the
            // search.
            StringFunctions.FindInstringSortedArray(c.Text + e.KeyChar.ToString(), qArray, qArrayCounter, ref qBegin, ref qEnd, ref searchComplete);

            if (searchComplete == 1)
            {
                // qBegin is the first entry that starts with the typed text.
                c.Text = qArray[qBegin];

                // Select the Rest of the String
                c.SelectionStart = cursorPos;
                c.SelectionLength = c.TextLength - cursorPos;
                // The character is already part of the filled-in text, so the key press is
                // swallowed to stop it from being inserted twice. On a miss the key is left alone
                // and goes in normally.
                e.KeyChar = (char)(0);  // makes char go away (null)
                e.Handled = true;       // makes TextBox control ignore other keystrokes
            }

        }


        /// <summary>
        /// For using with Binary Lookup Array Searches.
        /// Used with the KeyPress Event so users can find as they type.
        /// Sets the SelectionStart 
        /// </summary>
        public static void InStringKeyPressLookupComboBox(System.Windows.Forms.KeyPressEventArgs e, ComboBox c, string[] qArray, int qArrayCounter)
        {
            lock (lockThis) { if (e.KeyChar < '/' || e.KeyChar > 'z') return; } //do not go into lookup unless between '/' and 'z'

            int qBegin = 0, qEnd = 0;
            byte searchComplete = 0;
            int cursorPos = c.SelectionStart + 1;
            c.Text = c.Text.Substring(0, c.SelectionStart);
            c.SelectionStart = cursorPos;

            StringFunctions.FindInstringSortedArray(c.Text + e.KeyChar.ToString(), qArray, qArrayCounter, ref qBegin, ref qEnd, ref searchComplete);

            if (searchComplete == 1)
            {
                c.Text = qArray[qBegin];

                // Select the Rest of the String
                c.SelectionStart = cursorPos;
                c.SelectionLength = c.Text.Length - cursorPos;
                e.KeyChar = (char)(0);  // makes char go away (null)
                e.Handled = true;       // makes TextBox control ignore other keystrokes
            }
        }


        /// <summary>
        /// Used in TextBox_KeyPressEvents...  See if the TAB key needs tripped after a space has been finished
        /// </summary>
        public static Boolean SeeIfTabRequiredForInStringKeypressLookup(System.Windows.Forms.KeyPressEventArgs e, dynamic t)
        {        
                // The check on Length > SelectionStart has to run before Substring, so reading the
                // character at the caret never goes past the end.
                if ((e.KeyChar == ' ' && (t.Text.Length == 0 || t.SelectionLength == t.Text.Length)) || (t.Text.Length > t.SelectionStart && t.Text.Substring(t.SelectionStart, 1) != " "))
                {
                    return true;
                }
                return false;
        }

        /// <summary>
        /// These two functions are intended to replace the Asc() and Chr() functions from Visual Basic which work out of the box.
        /// Asc(), in particular, does not handle extended ASCII values (128 - 255) without special handling.
        /// These functions are intended to eliminate the Translated From Basic warning.
        /// 
        /// Function returns the Integer value of a ASCII Character
        /// </summary>
        public static int Asc(char c)
        {
            // Values below 128 are the same in UTF-16 and ANSI, so they are returned as they are.
            int result = c;

            lock (lockThis)
            {  // .NET will convert upper ANSI characters (integer values higher than 128) into a double-byte character
                if (result >= 128)
                {
                    byte[] b = new byte[2];
                    // Encoding.Default is the system ANSI code page. A single-byte result gives
                    // the code-page value, for example 128..255, rather than the UTF-16 code
                    // point.
                    if (System.Text.Encoding.Default.GetBytes(new char[] { c }, 0, 1, b, 0) == 1)
                    {
                        result = b[0];
                    }
                    else
                    {
                        // this should be done EXTREMELY rarely
                        result = ((b[0] << 16) | b[1]);
                    }
                }
            }

            return result;
        }

        public static string BuildHexOctet(int intHex)
        {
            lock (lockThis)
            {
                try
                {
                    string strTemp = "";
                    //Converts the decimal to its character equivelant
                    switch (intHex)
                    {
                        case 15:
                            strTemp = "F";
                            break;
                        case 14:
                            strTemp = "E";
                            break;
                        case 13:
                            strTemp = "D";
                            break;
                        case 12:
                            strTemp = "C";
                            break;
                        case 11:
                            strTemp = "B";
                            break;
                        case 10:
                            strTemp = "A";
                            break;
                        default:
                            strTemp = intHex.ToString();
                            break;
                    }
                    return strTemp;
                }
                catch { return ""; }
            }
        }

        public static int DecodeHexSingleCharacterToNumeric(string q)
        {
            lock (lockThis)
            {
                try
                {
                    int returnValue = 0;

                    if (!int.TryParse(q, out returnValue))
                    {  // returns false if it's a letter of the hex alphabet
                        switch (q)
                        {
                            case "A":
                                returnValue = 10;
                                break;
                            case "B":
                                returnValue = 11;
                                break;
                            case "C":
                                returnValue = 12;
                                break;
                            case "D":
                                returnValue = 13;
                                break;
                            case "E":
                                returnValue = 14;
                                break;
                            case "F":
                                returnValue = 15;
                                break;
                            default:
                                break;
                        }
                    }
                    return returnValue;
                }
                catch { return -1; }
            }
        }

        public static int DecodeHexTwoCharacterToNumericDecimal(string q)
        {
            lock (lockThis)
            {
                if (q.Length == 2)
                {
                    int FirstNumber = DecodeHexSingleCharacterToNumeric(q.Substring(0, 1));
                    int SecondNumber = DecodeHexSingleCharacterToNumeric(q.Substring(1, 1));
                    return (FirstNumber * 16) + SecondNumber;
                }
                else
                {
                    return -1;
                }
            }
        }

        public static int DecodeHexTwoCharacterALREADYNumericDecimal(string q)
        {
            lock (lockThis)
            {
                if (q.Length == 2)
                {
                    int FirstNumber = DecodeHexSingleCharacterToNumeric(q.Substring(0, 1));
                    int SecondNumber = DecodeHexSingleCharacterToNumeric(q.Substring(1, 1));
                    return (FirstNumber * 10) + SecondNumber;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Converts each character of a string to its two-digit hexadecimal value,
        /// optionally followed by a space.
        /// </summary>
        public static string ConvertFromHex(string qConvert, bool AddSpace)
        {
            string hexString = "";
            string result;
            try
            {
                result = qConvert;
                for (int i = 0; i < result.Length; i++)
                {
                    int value = Convert.ToInt32((int)result[i]);
                    hexString += value.ToString("X2");
                    if (AddSpace)
                    {
                        hexString += " ";
                    }
                }
                result = hexString;
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Takes a string of two-character hexadecimal pairs and returns the characters they represent.
        /// </summary>
        public static string ConvertTwoCharacterPairsToHex(string q)
        {
            lock (lockThis)
            {
                try
                {
                    LinkedList<byte> bytes = new LinkedList<byte>();
                    for (int i = 0; i < q.Length; i += 2)
                    {
                        string pair = q.Substring(i, 2);
                        bytes.AddLast(Convert.ToByte(pair, 16));
                    }
                    return System.Text.Encoding.GetEncoding("iso-8859-1").GetString(bytes.ToArray());
                }
                catch { return ""; }
            }
        }

        /// <summary>
        /// Takes an ASCII string and converts it to HEX.
        /// </summary>
        public static string ConvertASCIItoHex(string s)
        {
            try
            {
                char[] values = s.ToCharArray();
                string returnVal = "";
                foreach (char letter in values)
                {
                    // Get the integral value of the character.
                    int value = Convert.ToInt32(letter);
                    returnVal += String.Format("{0:X}", value);
                }
                return returnVal;
            }
            catch { return ""; }
        }



        /// <summary>
        /// Convert Hexadecimal Values Split and create characters
        /// </summary>
        public static string HexValuesSplitAndCreateCharacters(string q)
        {
            lock (lockThis)
            {
                try
                {
                    string outPutString = "";

                    string[] a = q.Split(' ');

                    foreach (string s in a)
                    {
                        Int32 v = Convert.ToInt32(s, 16);  //HexToInt
                        outPutString += ((char)v).ToString();
                    }
                    return outPutString;
                }
                catch { return ""; }
            }
        }


        /// <summary>
        /// Returns the Values in a XML-Formatted Record
        /// </summary>
        public static string ParseFieldInXMLRecord(string record, string fieldtag)
        {
            string strBegin = "<" + fieldtag.ToUpper() + ">";
            string strEnd = "</" + fieldtag.ToUpper() + ">";
            // Tags are matched case-insensitively on the upper-cased record, and only the first
            // field with that tag is read.
            int posBegin = record.ToUpper().IndexOf(strBegin) + strBegin.Length;
            int posEnd = record.ToUpper().IndexOf(strEnd);
            if (posBegin > -1 && posEnd > -1)
            {
                return record.Substring(posBegin, posEnd - posBegin);
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Method intended to work for repeating fields,
        /// Returns a List<String> of all the repeating x-tags
        /// </summary>
        public static List<string> ParseRepeatingXMLFields(string s, string fieldtag)
        {
            List<string> returnFields = new List<string>();
            string strBegin = "<" + fieldtag.ToUpper() + ">";
            string strEnd = "</" + fieldtag.ToUpper() + ">";
            int posBegin = s.ToUpper().IndexOf(strBegin);
            int posEnd = s.ToUpper().IndexOf(strEnd);
            try
            {
                while (posBegin > -1 && posEnd > -1)
                {
                    returnFields.Add(s.Substring(posBegin + strBegin.Length, posEnd - (posBegin + strBegin.Length)));

                    // The next search starts at the end of the previous closing tag, so every
                    // field is returned in order.
                    posBegin = s.ToUpper().IndexOf(strBegin, posEnd);
                    posEnd = s.ToUpper().IndexOf(strEnd, posBegin + 1);
                }
                return returnFields;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error parsing repeating XML fields");
                returnFields = null;
                return returnFields;
            }
        }


        /// <summary>
        /// Method intended to work for repeating fields when XML-Embedded data information
        /// is contained in the record itself.
        /// <> Returns a List<String> of all the repeating x-tags
        /// </summary>
        public static List<string> ParseRepeatingXMLFieldsDataEmbedded(string s, string fieldtag)
        {
            List<string> returnFields = new List<string>();
            // Matches "<TAG " with a trailing space, so only tags that carry attributes are found;
            // each result is the text between the tag name and '>'.
            string strBegin = "<" + fieldtag.ToUpper() + " ";
            string strEnd = ">";
            int posBegin = s.ToUpper().IndexOf(strBegin);
            int posEnd = s.ToUpper().IndexOf(strEnd, posBegin + 1);
            try
            {
                while (posBegin > -1 && posEnd > -1)
                {
                    string temp = s.Substring(posBegin + strBegin.Length, posEnd - (posBegin + strBegin.Length));
                    returnFields.Add(temp);

                    posBegin = s.ToUpper().IndexOf(strBegin, posEnd);
                    posEnd = s.ToUpper().IndexOf(strEnd, posBegin + 1);
                }
                return returnFields;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error parsing repeating XML fields with data embedded");
                returnFields = null;
                return returnFields;
            }
        }


        /// <summary>
        /// Returns a XML 1.0 record as a string
        /// </summary>
        public static string CreateFieldForXMLRecord(string fieldtag, string record, bool ForceUpperCase = true)
        {
            // A null or empty record produces no element at all, not an empty pair of tags.
            if (record != null && record.Length > 0)
            {
                if (ForceUpperCase)
                {
                    string strBegin = "<" + fieldtag.ToUpper() + ">";
                    string strEnd = "</" + fieldtag.ToUpper() + ">";
                    return strBegin + record + strEnd;
                }
                else
                {
                    string strBegin = "<" + fieldtag + ">";
                    string strEnd = "</" + fieldtag + ">";
                    return strBegin + record + strEnd;
                }
            }
            else return "";
        }


        /// <summary>
        /// Method returns a String that has been formatted by comparing a character
        /// in that string to the delimeter and truncating that string by adding an \r\n carriage return
        /// If a carriage return is already present it is left alone for the next cycle through the while loop
        /// until the entire remaining string length is much less than maxLength
        /// </summary>
        public static string AddCarriageReturns(string s, int maxLength = 80, string delimeter = " ", int BeginCheckingAtPos = 0)
        {
            string returnedString = "";
            bool DoneTrimming = false;
            string remainingStringToConsider = s;

            try
            {

                if (BeginCheckingAtPos > 0)
                {  // If you know your string to pre-EXCLUDE and not-trim  e.g.  a timestamp
                    returnedString = s.Substring(0, BeginCheckingAtPos - 1);
                    remainingStringToConsider = s.Substring(BeginCheckingAtPos);
                }


                while (DoneTrimming == false)
                {
                    if (remainingStringToConsider.Length <= maxLength)
                    {
                        returnedString += remainingStringToConsider.Trim();
                        DoneTrimming = true;
                    }
                    else
                    {
                        // Starting at i = maxLength means the delimiter may be the (maxLength +
                        // 1)th character; it is trimmed off the line.
                        for (int i = maxLength; i > -1; i--)
                        {
                            if (remainingStringToConsider.Substring(i, 1) == delimeter)
                            {
                                returnedString = returnedString + remainingStringToConsider.Substring(0, i + 1).Trim() + "\r\n";
                                remainingStringToConsider = remainingStringToConsider.Substring(i + 1);
                                break;
                            }
                            else if (i == 0)
                            {
                                returnedString = returnedString + remainingStringToConsider.Substring(0, maxLength).Trim() + "\r\n";
                                remainingStringToConsider = remainingStringToConsider.Substring(maxLength);
                            }
                        }
                    }
                } // while loop
                return returnedString;
            }
            catch (Exception)
            {
                return s;
            }
        }


        /// <summary>
        /// Method returns a time value in HH:MM:SS format
        /// </summary>
        public static string FormatElapsedTime(TimeSpan span)
        {
            try
            {
                return String.Format("{0:00}:{1:00}:{2:00}",
                         (int)span.TotalHours,
                         span.Minutes,
                         span.Seconds);
            }
            catch { return span.ToString(); }
        }

        /// <summary>
        /// Checks to see if String A = String B or
        /// Checks to see if String A begins with String B
        /// </summary>
        public static bool InStringSpaceBeginningEndCheck(string MainString, string StringToFind)
        {
            if (MainString == null || StringToFind == null)
                return false;

            int posFindString1 = -1;

            if (MainString == StringToFind)
            {
                // match String is identical, only found the very beginning (zero)
                posFindString1 = 0;
            }

            int posFindString2 = MainString.IndexOf(StringToFind + " ");

            int posFindString3 = MainString.IndexOf(" " + StringToFind + " ");

            int posFindString4 = MainString.IndexOf(" " + StringToFind);

            // Only a match at index 0 counts for the "word followed by space" form, so it can only
            // stand for the start of the string.
            if (posFindString2 > 0)
            {  // not found at the positoin zero location
                posFindString2 = -1;
            }

            // Only a match that ends exactly at the end of MainString counts for the "space
            // followed by word" form.
            if (posFindString4 != MainString.Length - (StringToFind.Length + 1))
            {  // not found at the end of the string
                posFindString4 = -1;
            }

            if (posFindString1 > -1 || posFindString2 > -1 || posFindString3 > -1 || posFindString4 > -1)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Parses String to Double without European concerns of periods and commas being different around the world
        /// Returns a double value of 0 if error occurs
        /// </summary>
        public static double TryParseStringToDouble(string s)
        {
            double returnValue = 0.0;
            lock (lockThis)
            {
                try
                {
                    double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out returnValue);
                }
                catch { }
            }

            return returnValue;
        }

        /// <summary>
        /// EncryptLight()
        /// 
        /// Receives a string and a positive integer and shifts every character from space to ~ in the ASCII table
        /// up by that amount, wrapping around within that range.
        /// </summary>
        public static string EncryptLight(string s, Int32 shift)
        {
            var str = new System.Text.StringBuilder();
            int totalStart = 32;   // space
            int totalEnd = 126;    // ~
            String c = "";

            if (shift < 0)
            {
                MessageBox.Show("Please enter a positive value for the shift!", "Encrypt Error!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }
            // Shifts of 94 or more are refused, so the shift must be between 0 and 93.
            if (shift >= (totalEnd - totalStart))
            {
                MessageBox.Show("Shift too large for character set!", "Encrypt Error!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }

            foreach (char ch in s)
            {
                if (ch > (totalStart - 1) && ch < (totalEnd + 1))
                {
                    char d = (char)(ch + shift);
                    if (d > totalEnd)
                    {
                        // Excess above 126 is counted back from 31, so an overflow of 1 lands on
                        // the space (32).
                        d = (char)((totalStart - 1) + (d - totalEnd));
                    }
                    c = d.ToString();
                    str.Append(c);
                }
                else
                {
                    str.Append(ch.ToString());
                }
            }

            return str.ToString();
        }

        /// <summary>
        /// DecryptLight
        /// 
        /// Receives an encryted string and a negative Int32 value and returns the decrypted string.
        /// </summary>
        public static string DecryptLight(string s, Int32 shift)
        {
            var str = new System.Text.StringBuilder();
            int totalStart = 32;   // space
            int totalEnd = 126;    // ~
            String c = "";

            if (shift > 0)
            {
                MessageBox.Show("Please enter a negative value for the shift!", "Decrypt Error!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }
            if ((shift * -1) >= (totalEnd - totalStart))
            {
                MessageBox.Show("Shift too large for character set!", "Decrypt Error!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }

            foreach (char ch in s)
            {
                if (ch > (totalStart - 1) && ch < (totalEnd + 1))
                {
                    char d = (char)(ch + shift);
                    if (d < totalStart)
                    {
                        // A shortfall below 32 is counted down from 127, so a shortfall of 1 lands
                        // on '~'.
                        d = (char)((totalEnd + 1) - (totalStart - d));
                    }
                    c = d.ToString();
                    str.Append(c);
                }
                else
                {
                    str.Append(ch.ToString());
                }
            }

            return str.ToString();
        }

        /// <summary>
        /// RemoveSuffix()
        /// 
        /// Takes in a string and a slash delimeter i.e. /P, /A, /M or /AM and returns a call
        /// without the original slash input.
        /// </summary>
        public static string RemoveSuffix(string call, string delimeter)
        {
            int resultPos = call.IndexOf(delimeter);

            if (resultPos == -1)
            {
                return call;
            }
            else
            {
                return call.Substring(0, resultPos);
            }
        }

        /// <summary>
        /// StripLettersFromString()
        /// 
        /// </summary>
        public static string StripLettersFromString(String s, Boolean ReturnDecimals = true, Boolean ReturnCommas = true)
        {
            string result = "";

            foreach (char c in s)
            {
                if (Char.IsNumber(c) || (ReturnDecimals && c == '.') || (ReturnCommas && c == ','))
                {
                    result += c.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// StripNumbersFromString()
        /// 
        /// </summary>
        public static string StripNumbersFromString(String s, Boolean ReturnDecimals = false, Boolean ReturnCommas = false, Boolean ReturnSpaces = false)
        {
            string result = "";

            foreach (char c in s)
            {
                if (!Char.IsNumber(c))
                {
                    // prevents decimals from being stripped if needed.
                    if (!ReturnDecimals && c == '.')
                        continue;
                    if (!ReturnCommas && c == ',')
                        continue;
                    if (!ReturnSpaces && c == ' ')
                        continue;
                    result += c.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Function to check whether decimal format is using periods or commas.
        /// </summary>
        /// <returns></returns>
        public static Boolean CheckIfCommaForDecimalFormat()
        {
            Decimal newDec = 1;
            if (newDec.ToString("N1").Contains(","))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// CheckAndReformatForCommaInsteadOfDecimal(string s)
        /// 
        /// Checks to see if the computer is using comma and not period for decimals. If this property 
        /// is set the it replaces any commas found in the inputted string with periods.
        /// 
        /// Returns the string with periods replacing commas (if comma convention is used).
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string CheckAndReformatForCommaInsteadOfDecimal(string s)
        {
            if (CheckIfCommaForDecimalFormat())
            {
                s = s.Replace(",", ".");
                return s;
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// CheckAndReplaceDecimalWithComma(string s)
        /// 
        /// Checks to see if the computer is using comma and not period for decimals. If this property 
        /// is set the it replaces any periods found in the inputted string with commas so equations including decimals
        /// are properly done.
        /// 
        /// Returns the string with commas replacing periods (if comma convention is used).
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string CheckAndReplaceDecimalWithComma(string s)
        {
            if (CheckIfCommaForDecimalFormat())
            {
                s = s.Replace(".", ",");
                return s;
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// VersionCompare()
        /// 
        /// Takes in two strings and compares them based on their version capability.
        /// -1	-> Current is smaller than compared
        ///  0	-> Both versions are equal
        ///  1	-> Current is larger than compared
        /// -2 -> Exception
        /// </summary>
        /// <param name="CurrentVersion"></param>
        /// <param name="ComparedVersion"></param>
        /// <returns>Integer value indicating whether the version is equal, smaller, or larger based on the input.</returns>
        public static Int32 VersionCompare(String CurrentVersion, String ComparedVersion)
        {
            try
            {
                Version v1 = new Version(CurrentVersion);
                Version v2 = new Version(ComparedVersion);

                return v1.CompareTo(v2);
            }
            catch
            {
                return -2;
            }
        }

        ///<summary>
        ///Ensure6DigitGridHasProperCase
        ///
        ///Takes in a string input and capitalizes the first four characters and lowercases the rest.
        ///
        ///Meant for QRZ/HAMQTH lookups as well as bandmap grid spots.
        ///</summary>
        ///<param name="grid">Defaults as UPPER since most grids entered manually are lowercase.</param>
        public static String Ensure6DigitGridHasProperCase(string grid)
        {
            if (grid.Length < 5)
            {
                // just in case only 4 digits are passed in
                grid = grid.ToUpper();
            }
            else
            {
                // makes sure grid6 is properly casted or else QRZ/HAMQTH lookups don't work
                String firstFourLetters = grid.Substring(0, 4).ToUpper();
                String lastFourLetters = grid.Substring(4, grid.Length - 4).ToLower();
                grid = firstFourLetters + lastFourLetters;
            }
            return grid;
        }
    }
}
