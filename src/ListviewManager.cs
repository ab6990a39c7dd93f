namespace ZalleDor
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Drawing;

    //USE:
    //
    //Helpers for listviews: setting column headers and widths, adding and removing rows,
    //copying rows to the clipboard, and saving / loading the column order and widths.
    public static class ListviewManager
    {
        /// <summary>
        /// Sets the list headers.
        /// </summary>
        /// <param name="qlv"> listview control</param>
        /// <param name="qheaders"> string array of headers for the listview</param>
        public static void SetHeaders(ListView qlv, string[] qheaders, bool HideSelection = true)
        {
            qlv.HideSelection = HideSelection;
            // Clearing first means calling this again replaces the headers instead of appending to
            // them.
            qlv.Columns.Clear();

            foreach (string s in qheaders)
            {
                // Every column starts 100 pixels wide and left aligned; SetHeaderWidths can change
                // the widths afterwards.
                qlv.Columns.Add(s, 100, HorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// header index
        /// </summary>
        /// <param name="qlv">list view</param>
        /// <param name="qwidths">header index width</param>
        public static void SetHeaderWidths(ListView qlv, int[] qwidths)
        {

            int index = 0;
            // Widths are applied by position, so qwidths must not hold more entries than the list
            // has columns. Extra columns keep their width.
            foreach (int ww in qwidths)
            {
                qlv.Columns[index].Width = ww;
                index = index + 1;
            }

        } // method: "SetHeaderWidths

        /// <summary>
        /// adds a single item to the list, using subitems
        /// </summary>
        /// <param name="qlv">list view</param>
        /// <param name="qitem">the primary item in the row</param>
        /// <param name="qsubitems">the rest of the items in the row</param>
        public static void AddItem(ListView qlv, string qitem, string[] qsubitems)
        {           
            // The first string fills column 0 and qsubitems fill the columns that follow, in
            // order.
            qlv.Items.Add(qitem).SubItems.AddRange(qsubitems);            
        }

        /// <summary>
        /// does nothing
        /// </summary>
        /// <param name="qlv">the lv control</param>
        /// <param name="qitem">the primary item in the row</param>
        /// <param name="qsubitems">the rest of the items in the row</param>
        /// <param name="row">the row in the list view</param>
        public static void InsertItem(ListView qlv, string qitem, string[] qsubitems, int row)
        {
        }

        /// <summary>
        /// clears all items from lv
        /// </summary>
        /// <param name="qlv">list view</param>
        public static void ClearItems(ListView qlv)
        {
            qlv.Items.Clear();
        }

        /// <summary>
        /// clears a single item from the list, based on a row number
        /// </summary>
        /// <param name="qlv">list view</param>
        /// <param name="item">row number</param>
        public static void RemoveItem(ListView qlv, int item)
        {
            qlv.Items.RemoveAt(item);
        }

        /// <summary>
        /// Builds tab-separated text with one header line and then one line per row. Every line,
        /// including the header, ends with a trailing tab before CRLF.
        /// </summary>
        public static void CopyListViewToClipboard(ListView lv)
        {
            StringBuilder buffer = new StringBuilder();
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                buffer.Append(lv.Columns[i].Text);
                buffer.Append("\t");
            }
            buffer.Append("\r\n");

            // Loop over each line in the ListView
            for (int i = 0; i < lv.Items.Count; i++)
            {
                for (int j = 0; j < lv.Columns.Count; j++)
                {
                    // This reads one subitem per column, so each row needs at least as many
                    // subitems as there are columns.
                    buffer.Append(lv.Items[i].SubItems[j].Text);
                    buffer.Append("\t");
                }
                buffer.Append("\r\n");
            }

            // Copy text to the clipboard
            Clipboard.SetText(buffer.ToString());
        }

        public static void CopyListViewSelectedToClipboard(ListView lv)
        {
            StringBuilder buffer = new StringBuilder();
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                buffer.Append(lv.Columns[i].Text);
                buffer.Append("\t");
            }
            buffer.Append("\r\n");

            // Loop over each line in the ListView
            for (int i = 0; i < lv.Items.Count; i++)
            {
                // Same layout as the full copy, but unselected rows are skipped. The header line
                // is still written when nothing is selected.
                if (lv.Items[i].Selected == true)
                {
                    for (int j = 0; j < lv.Columns.Count; j++)
                    {                        
                            buffer.Append(lv.Items[i].SubItems[j].Text);
                            buffer.Append("\t");                        
                    }
                    buffer.Append("\r\n");
                }
            }

            // Copy text to the clipboard
            Clipboard.SetText(buffer.ToString());
        }

        public static void SaveColumnOrder(ListView l, string path)
        {
            try
            {
                UserPreferencesGeneric c = new UserPreferencesGeneric();

                for (int i = 0; i < l.Columns.Count; i++)
                {
                    // Stored as display position -> column index. For example, column 2 shown
                    // first is saved with key "0" and value "2". LoadColumnOrder reads it back the
                    // same way.
                    c.UpdateUserPreferences(l.Columns[i].DisplayIndex.ToString(), l.Columns[i].Index.ToString());
                }

                c.SaveSettingsFile(path);
            }
            catch (Exception f)
            {
                MessageBox.Show("Error saving colum order.\r\n\r\n" + f.Message + "\r\n\r\n" + path, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        } // method: save order

        /// <summary>
        /// If the file is missing, nothing changes. If reading or applying it fails, the file is
        /// deleted so the same error does not repeat on the next load.
        /// </summary>
        public static void LoadColumnOrder(ListView l, string path)
        {
            try
            {
                if (ApplicationPath.FileExists(path))
                {
                    UserPreferencesGeneric c = new UserPreferencesGeneric();
                    c.LoadSettingsFile(path);

                    for (int i = 0; i < l.Columns.Count; i++)
                    {
                        int idx = -1;
                        // Keys are display positions and values are column indexes, matching
                        // SaveColumnOrder. Assigning display indexes in ascending position order
                        // puts each column where it was saved.
                        string dpidx = c.GetUserPerferences(i.ToString(), "");
                        if (dpidx.Length > 0)
                        {
                            // If parsing fails, idx is set to 0, which still passes the check
                            // below.
                            int.TryParse(dpidx, out idx);
                            if (idx > -1)
                            {
                                l.Columns[idx].DisplayIndex = i;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading column order file.\r\n\r\n" + ex.Message + "\r\n\r\n" + path, "Error Loading Column Order File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ApplicationPath.DeleteFile(path);
            }

        } //method: load order

        /// <summary>
        /// The factor between a column's pixels and its width as saved with resolution adjustment.
        /// </summary>
        private static double ResolutionZoom(Form f)
        {
            //ahh this is awkward - but it works

            Rectangle screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            // Replaces the primary screen's area with that of the screen showing the form.
            screenSize = Screen.FromControl(f).WorkingArea;

            // Widths are scaled by the form's share of the screen and by the screen width
            // against 1920. For example, on a 1280-wide screen with a 640-wide form, ZOOM is
            // 1.5 and ZOOM2 is 0.5, so a 300-pixel column is saved as 400.
            double ZOOM = 1920D / screenSize.Width;
            double ZOOM2 = (double)f.Width / (double)screenSize.Width;
            return ZOOM2 * ZOOM;
        }

        public static void SaveColumnWidth(Form f, ListView l, string path, bool AdjustForResolution = true)
        {
            try
            {
                double zoom = ResolutionZoom(f);
                UserPreferencesGeneric c = new UserPreferencesGeneric();

                for (int i = 0; i < l.Columns.Count; i++)
                {
                    if (AdjustForResolution == true)
                        c.UpdateUserPreferences(l.Columns[i].Index.ToString(), (Math.Round(l.Columns[i].Width / zoom, 0, MidpointRounding.AwayFromZero)).ToString());
                    else
                        c.UpdateUserPreferences(l.Columns[i].Index.ToString(), l.Columns[i].Width.ToString());
                }

                c.SaveSettingsFile(path);
            }
            catch (Exception f0)
            {
                MessageBox.Show("Error saving colum width.\r\n\r\n" + f0.Message + "\r\n\r\n" + path, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        } //method: save width
        /// <summary>
        /// Keys are column indexes. Entries that are empty or not numeric leave that column's width
        /// unchanged. Widths that SaveColumnWidth adjusted for resolution are read back with the
        /// form they were saved from, which turns them into pixels on the screen showing it now.
        /// </summary>
        public static void LoadColumnWidth(ListView l, string path, Form f = null)
        {
            try
            {
                if (ApplicationPath.FileExists(path))
                {
                    UserPreferencesGeneric c = new UserPreferencesGeneric();
                    c.LoadSettingsFile(path);

                    double zoom = f == null ? 1 : ResolutionZoom(f);

                    for (int i = 0; i < l.Columns.Count; i++)
                    {
                        string w = c.GetUserPerferences(i.ToString(), "");
                        if (w.Length > 0)
                        {
                            int j = 0;
                            if (int.TryParse(w, out j))
                            {
                                l.Columns[i].Width = (int)Math.Round(j * zoom, 0, MidpointRounding.AwayFromZero);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading column width file.\r\n\r\n" + ex.Message + "\r\n\r\n" + path, "Error Loading Column Width File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // A file that cannot be loaded is deleted so that the defaults are used next time.
                ApplicationPath.DeleteFile(path);
            }

        } //method: load width
    }//method class
}//namespace
