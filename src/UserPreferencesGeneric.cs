/*
 * Keeps user settings as one flat string of uppercase tags after an XML declaration and edits it
 * with plain string searches rather than an XML parser. LoadSettingsFile replaces the string with
 * a file's text, UpdateUserPreferences and GetUserPerferences write and read single tag values,
 * ClearUnusedSettings drops empty tags, and SaveSettingsFile writes the string back, retrying when
 * the file cannot be opened. New tags are appended after "\r\n", the marker ClearUnusedSettings
 * scans for.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    class UserPreferencesGeneric
    {

        /// <summary>
        /// Starts as only the declaration line; LoadSettingsFile replaces it whole, and it stays
        /// unchanged when no file is loaded.
        /// </summary>
        public string preferenceData = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
        /// <summary>
        /// Counts failed attempts to open the settings file within one save; reset to 0 on success
        /// or when the user is asked.
        /// </summary>
        private int iterationcounter = 0;


        /// <summary>
        /// update or add an xml tag to the settings file
        /// </summary>
        /// <param name="FieldToUpdate"></param>
        /// <param name="ValueToUpdate"></param>
        public void UpdateUserPreferences(string FieldToUpdate, string ValueToUpdate)
        {
            if (FieldToUpdate.Length > 0)
            {
                // Field names are uppercased here and in GetUserPerferences, so "width" and
                // "Width" reach the same tag, but tags in a loaded file that are not uppercase are
                // never matched.
                FieldToUpdate = FieldToUpdate.ToUpper();

                int StartPoint = -1;
                int EndPoint = -1;

                StartPoint = preferenceData.IndexOf("<" + FieldToUpdate + ">");                
                if (StartPoint == -1 && FieldToUpdate.Length > 0)
                {
                    preferenceData = preferenceData + "\r\n" + "<" + FieldToUpdate + ">" + ValueToUpdate + "</" + FieldToUpdate + ">";
                    return;
                }
                // Skips past "<" and ">" plus the name; for "<WIDTH>" at index 10 this gives 10 +
                // 5 + 2 = 17, the first character of the value.
                StartPoint = StartPoint + FieldToUpdate.Length + 2;
                EndPoint = preferenceData.IndexOf("</" + FieldToUpdate + ">", StartPoint);
                string SecondHalf = preferenceData.Substring(preferenceData.Length - (preferenceData.Length - EndPoint));
                // Substring(Length - (Length - EndPoint)) is the text from EndPoint on; with value
                // "800" at 17..19 and "</WIDTH>" at 20, updating to "1024" keeps everything before
                // 17, inserts "1024", then the closing tag onward.
                preferenceData = preferenceData.Substring(0, StartPoint) + ValueToUpdate + SecondHalf;
            }
        }


        /// <summary>
        /// returns the value of the xml tag from the settings file
        /// </summary>
        /// <param name="fieldtag"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetUserPerferences(string fieldtag, string defaultValue = "")
        {
            fieldtag = fieldtag.ToUpper();
            string StartTag = "<" + fieldtag.ToUpper() + ">";
            string EndTag = "</" + fieldtag.ToUpper() + ">";
            // For "<WIDTH>800</WIDTH>" starting at index 10, StartPoint is 17 and EndPoint 20,
            // returning the three characters "800"; the first occurrence of each tag is used.
            int StartPoint = preferenceData.IndexOf(StartTag) + StartTag.Length;
            int EndPoint = preferenceData.IndexOf(EndTag);
            if (StartPoint > -1 && EndPoint > -1)
            {
                return preferenceData.Substring(StartPoint, EndPoint - StartPoint);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// function removes any tags from settings file that are not used (or have a blank field)
        /// repeat this twice to remove all empty fields
        /// </summary>
        public void ClearUnusedSettings()
        {
            int beginTag = -1;
            int endTag = 0;
            int searchstring = 0;
            string TagToSearch = "";
            string TagEndToSearch = "";

            bool FinishedParsing = false;
            while (FinishedParsing == false)
            {
                // Stops once a position has run past the end of the text.
                if (beginTag > preferenceData.Length || endTag > preferenceData.Length)
                {
                    FinishedParsing = true;
                    return;
                }
                // Only tags preceded by "\r\n" are examined, which skips the declaration on the
                // first line.
                beginTag = preferenceData.IndexOf("\r\n<", searchstring);
                if (beginTag == -1)
                {
                    FinishedParsing = true;
                    return;
                }
                endTag = preferenceData.IndexOf(">", beginTag);

                // The tag name lies between the "<" at beginTag + 2 and the next ">"; for
                // "\r\n<A>" at b the name starts at b + 3 and ">" is at b + 4, giving "A".
                TagToSearch = preferenceData.Substring(beginTag + 3, endTag - (beginTag + 3));
                TagEndToSearch = "</" + TagToSearch + ">";

                int endtagnew = preferenceData.IndexOf(TagEndToSearch, endTag);
                if (endtagnew == -1)
                {
                    // A tag with no matching closing tag is left alone and the search resumes
                    // after its ">".
                    searchstring = endTag;
                    continue;
                }

                searchstring = endtagnew + TagEndToSearch.Length;

                // A gap of 1 means the closing tag starts right after ">", so the value is empty;
                // in "\r\n<A></A>" at b, ">" is at b + 4 and "</A>" at b + 5.
                if (endtagnew - endTag == 1)
                {
                    //matched in start and end tag. value is empty. remove tag (plus carriage returns and new lines)
                    string AfterStr = preferenceData.Substring(preferenceData.Length - (preferenceData.Length - searchstring));
                    // Cuts from the "\r\n" through the closing tag, for the example b up to b + 9,
                    // then resumes at b so the text that slid into place is checked too.
                    preferenceData = preferenceData.Substring(0, beginTag) + AfterStr;
                    searchstring = beginTag;
                }
            }
        }

        /// <summary>
        /// open a text file and load the data into a memory stream variable to read its data later
        /// </summary>
        public void LoadSettingsFile(string filePath)
        {
            // A missing file is not an error; the current preferenceData is kept.
            if (ApplicationPath.FileExists(filePath))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        try
                        {
                            // The file's whole text replaces the string, with no check that it
                            // holds any tags.
                            preferenceData = sr.ReadToEnd();
                            sr.Close();
                            sr.Dispose();
                        }
                        catch (Exception ex2)
                        {
                            sr.Close();
                            sr.Dispose();
                            MessageBox.Show(ex2.Message + "\r\n\r\n" + "Error reading settings file from: " + filePath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\n\r\nError reading settings file from: " + filePath);
                }
            }
        }

        /// <summary>
        /// Save all user set preferences into an xml file
        /// </summary>
        /// <param name="filePath"></param>
        public void SaveSettingsFile(string filePath)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {

                    // Failures while writing are reported once without retry; only failing to open
                    // the file reaches the retry below.
                    try
                    {
                        sw.Write(preferenceData.ToString());
                        iterationcounter = 0;
                        sw.Close();
                        sw.Dispose();
                    }
                    catch (Exception ex)
                    {
                        sw.Close();
                        sw.Dispose();
                        MessageBox.Show(ex.Message + "\r\n\r\n" + "Error saving settings file to: " + filePath);
                    }


                }
            }
            catch (Exception ex)
            {
                // Opening failures retry after 500 ms; the sixth consecutive failure, after five
                // waits totalling 2.5 s, asks the user instead.
                iterationcounter++;
                if (iterationcounter < 6)
                {
                    Thread.Sleep(500);
                    SaveSettingsFile(filePath);
                }
                else
                {
                    iterationcounter = 0;
                    if (DialogResult.Retry == MessageBox.Show(ex.Message + "\r\n\r\n" + "Error saving settings file to: " + filePath + "\r\n\r\n" +
                        "Would you like to try again?", "Error Saving File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1))
                    {
                        // Retry starts a fresh cycle of six attempts because the counter was just
                        // reset.
                        SaveSettingsFile(filePath);
                    }
                }
            }
        }

    }
}
