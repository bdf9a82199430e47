/*
 * Renders tabular report data as an HTML fragment and writes it to a file. One SaveReportToFile
 * overload first uses reflection to turn a list-like object into a list of string dictionaries. It
 * then hands off to the other overload, which writes a bold header, the description, a
 * record-count line and the table built by GetHtmlTable. Every header, description, column name
 * and cell value is HTML-encoded, and the output has no html or body tags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Reflection;

namespace ElreVan.Reports
{
    public class HTMLReports
    {
        #region Write Data To HTML File

        /// <summary>
        /// Read the named properties of each item into a list of dictionaries
        /// </summary>
        private static List<Dictionary<string, string>> GetListFromObject(List<string> columnNames, object reportData)
        {
            // reportData must expose an int Count property and an Item indexer taking an int, as
            // List<T> does; both are read by reflection.
            ElreVan.Utilities.Tracer.LogEntrace(columnNames.Count);

            List<Dictionary<string, string>> htmlData = new List<Dictionary<string, string>>();

            int count = (int)reportData.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, reportData, null);
            for (int i = 0; i < count; i++)
            {
                Dictionary<string, string> rowData = new Dictionary<string, string>();
                object item = reportData.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null,
                                                                reportData, new object[] { i });

                for (int k = 0; k < columnNames.Count; k++)
                {
                    // Each column name is read as a property of the item by name, so a name with
                    // no matching property makes InvokeMember throw. A null value becomes an empty
                    // string.
                    var value = item.GetType().InvokeMember(columnNames[k], System.Reflection.BindingFlags.GetProperty, null, item, null);

                    // Duplicate column names would make Add throw, since each name is a dictionary
                    // key.
                    rowData.Add(columnNames[k], value != null ? value.ToString() : string.Empty);
                }
                htmlData.Add(rowData);
            }

            ElreVan.Utilities.Tracer.LogExit(htmlData.Count);
            return htmlData;
        }

        /// <summary>
        /// noofRecords is passed through for the count line; it is not derived from reportData.
        /// </summary>
        public static void SaveReportToFile(List<string> columnNames, object reportData, string filePath, string description, string header, int noofRecords)
        {
            ElreVan.Utilities.Tracer.LogEntrace(columnNames.Count, description, header);

            SaveReportToFile(columnNames, GetListFromObject(columnNames, reportData), filePath, description, header, noofRecords);

            ElreVan.Utilities.Tracer.LogExit();
        }

        public static void SaveReportToFile(List<string> columnNames, List<Dictionary<string, string>> data, string filePath, string description, string header, int noOfRecords)
        {
            ElreVan.Utilities.Tracer.LogEntrace(columnNames.Count, data.Count, description, header, noOfRecords);

            // FileMode.Create truncates an existing file, so each call replaces the previous
            // report.
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Write);
            StreamWriter sw = new StreamWriter(fs);

            StringBuilder sb = new StringBuilder();
            sb.Append("<div style='font-weight:bold;border:0px; border-color: #673D05; font-family:tahoma;'>");
            sb.Append(WebUtility.HtmlEncode(header));
            sb.Append("</div>");
            sb.Append("<br/>");
            sb.Append(WebUtility.HtmlEncode(description));
            sb.Append("<br/>");
            sb.Append("<div style='border:0px; border-color: #673D05; font-family:tahoma;'>");
            // The count comes from the caller's noOfRecords, not from data.Count, so the two can
            // differ.
            sb.Append("Total Number of Records " + noOfRecords);
            sb.Append("</div>");
            sb.Append("<br/>");
            sb.Append(GetHtmlTable(columnNames, data));

            sw.Write(sb);
            // Closing the writer also closes the file stream underneath it.
            sw.Close();

            ElreVan.Utilities.Tracer.LogExit();
        }

        /// <summary>
        /// Builds one header row from the column names, then one row per dictionary, with cells in
        /// column-name order.
        /// </summary>
        public static StringBuilder GetHtmlTable(List<string> columnNames, List<Dictionary<string, string>> data)
        {
            ElreVan.Utilities.Tracer.LogEntrace(columnNames.Count, data.Count);

            StringBuilder htmlTable = new StringBuilder();
            htmlTable.Append("<table border='1' style='border-color: #673D05; font-family:tahoma; FONT-SIZE: 10px; white-space: nowrap; border-collapse: collapse;' >");
            htmlTable.Append("<tr cellpadding='0' cellspacing='0'>");
            foreach (string colName in columnNames)
            {
                htmlTable.Append("<td style='background-color: #C0C0DD'>");
                htmlTable.Append(WebUtility.HtmlEncode(colName));
                htmlTable.Append("</td>");
            }
            htmlTable.Append("</tr>");

            bool colorbase = true;
            foreach (Dictionary<string, string> row in data)
            {
                if (colorbase)
                {
                    htmlTable.Append("<tr cellpadding='0' cellspacing='0'>");
                    colorbase = false;
                }
                else
                {
                    htmlTable.Append("<tr cellpadding='0' cellspacing='0'>");
                    colorbase = true;
                }
                foreach (string col in columnNames)
                {
                    // A row missing a column key still gets an empty cell, which keeps every row
                    // the same width as the header. Values are encoded, so a<b appears as a&lt;b.
                    htmlTable.Append("<td>");
                    //might be some empty values in the report data , so we have to check 
                    //for the key existence
                    if (row.ContainsKey(col))
                        htmlTable.Append(WebUtility.HtmlEncode(row[col]));
                    else
                        htmlTable.Append("");   //empty
                    htmlTable.Append("</td>");
                }
                htmlTable.Append("</tr>");
            }
            htmlTable.Append("</table>");

            ElreVan.Utilities.Tracer.LogExit(htmlTable);
            return htmlTable;
        }
        #endregion
    }
}
