/*
 * Turns the visible contents of a WinForms DataGridView into plain collections keyed by column
 * header text. A row counts as selected when its first cell holds boolean true.
 * GetSelectedCollection gathers only those rows, GetCollectionOfDictFromDGV falls back to every
 * row when none is checked, and GetListOfDictFromDGV re-types that result with object values. Each
 * public method brackets its work with Tracer entry and exit calls, passing the result count on
 * exit.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using ElreVan.Utilities;
using System;

namespace ElreVan.ElreVanSystem.Windows.Forms
{
    public class DataGridViewHelper
    {
        /// <summary>
        /// Return List of the header texts of all visible Columns in DataGridView
        /// </summary>
        /// <returns>List of the non-empty header texts of visible Columns in DataGridView</returns>
        public static Collection<string> GetColumnNames(DataGridView datagridView)
        {
            Tracer.LogEntrace();
            Collection<string> ColNames = new Collection<string>();

            foreach (DataGridViewColumn column in datagridView.Columns)
            {
                if (column.Visible)
                {
                    // Columns with an empty header are skipped, and every " * " sequence is
                    // removed from the kept text, so "Name * Id" becomes "NameId".
                    if (column.HeaderText != string.Empty)
                        ColNames.Add(column.HeaderText.Replace(" * ", ""));
                }
            }
            Tracer.LogExit(ColNames.Count);
            return ColNames;
        }

        /// <summary>
        /// Builds one dictionary per checked row; a null or non-boolean first cell counts as
        /// unchecked. Keys are headers with " *" removed, and cells with empty formatted text are
        /// left out, so rows can have different key sets.
        /// </summary>
        static Collection<Dictionary<string, string>> GetSelectedCollection(DataGridView dataGridView)
        {
            Tracer.LogEntrace();
            Collection<Dictionary<string, string>> collDict = new Collection<Dictionary<string, string>>();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                Dictionary<string, string> dictData = new Dictionary<string, string>();
                if ((row.Cells[0].Value as bool?) == true)
                {
                    foreach (DataGridViewColumn column in dataGridView.Columns)
                    {
                        // The exact-type test leaves out only DataGridViewCheckBoxColumn itself,
                        // which keeps the selection column out of the data; two kept columns with
                        // the same stripped header make Add throw.
                        if (!column.GetType().Equals(typeof(DataGridViewCheckBoxColumn)) && column.Visible)
                        {
                            if (!string.IsNullOrEmpty(row.Cells[column.Index].FormattedValue.ToString()))
                            {
                                dictData.Add(column.HeaderText.Replace(" *", ""), row.Cells[column.Index].FormattedValue.ToString());
                            }
                        }
                    }
                    collDict.Add(dictData);
                }
            }
            Tracer.LogExit(collDict.Count);
            return collDict;
        }

        /// <summary>
        /// Returns the checked rows if at least one row is checked; otherwise it reads every row
        /// under the same column rules, so a grid with nothing checked yields all of its data.
        /// </summary>
        public static Collection<Dictionary<string, string>> GetCollectionOfDictFromDGV(DataGridView datagridView)
        {
            Tracer.LogEntrace();
            Collection<Dictionary<string, string>> collDict = new Collection<Dictionary<string, string>>();
            Collection<Dictionary<string, string>> collDictTemp = GetSelectedCollection(datagridView);
            if (collDictTemp.Count == 0)
            {
                foreach (DataGridViewRow row in datagridView.Rows)
                {
                    Dictionary<string, string> dictData = new Dictionary<string, string>();
                    foreach (DataGridViewColumn column in datagridView.Columns)
                    {
                        if (!column.GetType().Equals(typeof(DataGridViewCheckBoxColumn)) && column.Visible)
                        {
                            if (!string.IsNullOrEmpty(row.Cells[column.Index].FormattedValue.ToString()))
                            {
                                dictData.Add(column.HeaderText.Replace(" * ", ""), row.Cells[column.Index].FormattedValue.ToString());
                            }
                        }
                    }
                    // Every row is added here, even one with no non-empty cells, so the count
                    // equals Rows.Count.
                    collDict.Add(dictData);
                }
            }
            else
            {
                collDict = collDictTemp;
            }
            Tracer.LogExit(collDict.Count);
            return collDict;
        }

        /// <summary>
        /// The values are still the formatted strings, only stored as object, so selection and
        /// fallback behave as in GetCollectionOfDictFromDGV.
        /// </summary>
        public static List<Dictionary<string, object>> GetListOfDictFromDGV(DataGridView dataGridView)
        {
            Tracer.LogEntrace();
            List<Dictionary<string, object>> objdict = new List<Dictionary<string, object>>();
            Collection<Dictionary<string, string>> dict = GetCollectionOfDictFromDGV(dataGridView);

            foreach (var d in dict)
            {
                Dictionary<string, object> obj = new Dictionary<string, object>();
                foreach (var coln in d)
                {
                    obj.Add(coln.Key, coln.Value);
                }
                objdict.Add(obj);
            }
            Tracer.LogExit(objdict.Count);
            return objdict;
        }

        /// <summary>
        /// Collects, in grid order, the value of the cell in the column named "Wrapper" for each
        /// row whose first cell is true.
        /// </summary>
        public static List<object> GetSelectedRowWrapper(DataGridView dataGridView)
        {
            Tracer.LogEntrace();
            List<object> objdict = new List<object>();
            foreach (DataGridViewRow row in dataGridView.Rows)
                if ((row.Cells[0].Value as bool?) == true)
                    objdict.Add(row.Cells["Wrapper"].Value);
            Tracer.LogExit(objdict.Count);
            return objdict;
        }
    }
}
