/*
 * Compares two ListViewItems by the subitem at index Column, as floats or as strings depending on
 * NumericSort, in the direction given by Order. Any argument that is not a ListViewItem makes the
 * comparison return equal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace ZalleDor
{
    class Sorter : IComparer
    {
        public int Column;
        // either numeric or text
        public bool NumericSort = false;

        public SortOrder Order = SortOrder.Ascending;

        public int Compare(object x, object y) // IComparer Member
        {

            if (!(x is ListViewItem))
                return (0);
            if (!(y is ListViewItem))
                return (0);

            ListViewItem l1 = (ListViewItem)x;
            ListViewItem l2 = (ListViewItem)y;

            // Marks an untagged column as "Text"; the comparison itself never reads Tag.
            if (l1.ListView.Columns[Column].Tag == null)
            {
                l1.ListView.Columns[Column].Tag = "Text";
            }

            if (NumericSort == true)
            {
                float fl1, fl2;
                // Parses with the current culture first and falls back to the invariant culture.
                // Text that fails both parses leaves 0, so "n/a" ties with "0".
                if (!float.TryParse(l1.SubItems[Column].Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out fl1))
                    float.TryParse(l1.SubItems[Column].Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fl1);
                if (!float.TryParse(l2.SubItems[Column].Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out fl2))
                    float.TryParse(l2.SubItems[Column].Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fl2);

                // Any Order other than Ascending, None included, reverses the comparison.
                if (Order == SortOrder.Ascending)
                {
                    return fl1.CompareTo(fl2);
                }
                else
                {
                    return fl2.CompareTo(fl1);
                }
            }
            else
            {
                string str1 = l1.SubItems[Column].Text;
                string str2 = l2.SubItems[Column].Text;

                if (Order == SortOrder.Ascending)
                {
                    // string.CompareTo orders the text by the current culture's rules, not by
                    // character code.
                    return str1.CompareTo(str2);
                }
                else
                {
                    return str2.CompareTo(str1);
                }
            }
        }
    }
}
