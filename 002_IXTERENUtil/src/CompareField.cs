/*
 * Sort comparer that reads one named column from a DataRowView given as x and compares it with y.
 */
using System;
using System.Collections;
using System.Data;

namespace IXTEREN.Util
{
    public class CompareField : IComparer
    {
        string fieldname;

        public CompareField(string pFieldName)
        {
            fieldname = pFieldName;
        }

        public int Compare(object? x, object? y)
        {
            // DBNull is compared as an empty string, and y is used as passed, not read from a
            // column.
            object o = ((DataRowView)x)[fieldname] != DBNull.Value ? ((DataRowView)x)[fieldname] : "";
            return Comparer.Default.Compare(o, y);
        }
    }
}
