/*
 * Renders report data through a locally processed ReportViewer, either to an Excel or PDF file or
 * in a modal window. GetDataAsStream builds the XML stream that SaveReportToFile and ShowReport
 * take, with each Row element holding one record. Those methods create a ReportUtil, whose SetRdl
 * loads the stream into a DataSet and generates a report definition over all its columns.
 * SaveReport or ShowReportFromRdl then binds the first table as the data source named dataSet. The
 * caller's stream is closed afterwards, and the shorter overloads fill in an empty description and
 * a record count of zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Reporting.WinForms;
using System.Windows.Forms;
using System.Data;

using ElreVan.Utilities;
using System.Xml.Linq;
using System.Xml;

namespace ElreVan.Reports
{
    public class ReportUtil
    {
        #region Private Methods

        /// <summary>
        /// Export report to a file
        /// </summary>
        private void SaveReport(string filePath)
        {
            // Requires SetRdl to have run first, since it reads both m_rdl and m_dataSet.
            ElreVan.Utilities.Tracer.LogEntrace(filePath);

            ReportViewer reportViewer = new ReportViewer();
            reportViewer.ProcessingMode = ProcessingMode.Local;

            //loading Rdl file to report viewer
            reportViewer.LocalReport.LoadReportDefinition(m_rdl);

            //bind the report viewer
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("dataSet",m_dataSet.Tables[0]));

            // Any path not ending in .pdf, in any letter case, renders as Excel. For example,
            // report.PDF gives PDF, while report.txt still gets Excel bytes.
            ReportFormat format = ReportFormat.Excel;

            if (filePath.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase))
                format = ReportFormat.PDF;

            Warning[] warnings;
            string[] streamids;
            String mimeType;
            String encoding;
            String extension;
            // format.ToString() passes the enum member name as the rendering format name; the out
            // values are not used afterwards.
            byte[] bytes = reportViewer.LocalReport.Render(
                                                            format.ToString(),
                                                            null,
                                                            out mimeType,
                                                            out encoding,
                                                            out extension,
                                                            out streamids,
                                                            out warnings);

            string directoryPath = Path.GetDirectoryName(filePath);
            // A bare file name has no directory part and is written relative to the current
            // directory; otherwise missing folders are created first.
            if (!String.IsNullOrEmpty(directoryPath)) Directory.CreateDirectory(directoryPath);

            // FileMode.Create replaces any existing file.
            FileStream fs = new FileStream(filePath, FileMode.Create);
            try
            {
                fs.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                if (fs != null) fs.Dispose();
            }
            ElreVan.Utilities.Tracer.LogExit();
        }

        /// <summary>
        /// Generate Report RDL using RDLGenerator
        /// </summary>
        private MemoryStream GenerateRdl(List<string> allFields, List<string> selectedFields, string reportName, string description, int noOfRecords)
        {
            ElreVan.Utilities.Tracer.LogEntrace(allFields, selectedFields, reportName, noOfRecords);

            MemoryStream memStream = new MemoryStream();
            RdlGenerator generator = new RdlGenerator();
            generator.AllFields = allFields;
            generator.SelectedFields = selectedFields;
            generator.ReportName = reportName;
            generator.Description = description;
            generator.NoOfRecords = noOfRecords;
            generator.WriteXml(memStream);
            // Rewinds so LoadReportDefinition reads the definition from its start; without this
            // the reader would be at the end of the written XML.
            memStream.Position = 0;

            ElreVan.Utilities.Tracer.LogExit();

            return memStream;
        }

        /// <summary>
        /// Get available fields from dataset
        /// </summary>
        private List<string> GetAvailableFields()
        {
            ElreVan.Utilities.Tracer.LogEntrace();

            // Only the first table is used, matching the data source bound in SaveReport and
            // ShowReportFromRdl, and field order follows column order.
            DataTable dataTable = m_dataSet.Tables[0];

            List<string> availableFields = new List<string>();
            for (int i = 0; i < dataTable.Columns.Count; i++)
                availableFields.Add(dataTable.Columns[i].ColumnName);

            ElreVan.Utilities.Tracer.LogExit();

            return availableFields;
        }

        private void SetRdl(Stream reportData, string reportName, string description, int noOfRecords)
        {
            ElreVan.Utilities.Tracer.LogEntrace(reportName);

            //load the dataset
            m_dataSet = new DataSet();
            // ReadXml infers tables and columns from the XML itself, so the fields available to
            // the report are whatever element names the stream carries.
            m_dataSet.ReadXml(reportData);

            List<string> availableFields = GetAvailableFields();

            // Every available field is selected, so the report shows all columns.
            List<string> selectedFields = availableFields;  //you may reduce the data fields

            // Disposes any earlier definition stream before replacing it.
            if (m_rdl != null) m_rdl.Dispose();
            m_rdl = GenerateRdl(availableFields, selectedFields, reportName, description, noOfRecords);

            ElreVan.Utilities.Tracer.LogExit();
        }

        #endregion

        /// <summary>
        /// Loaded by SetRdl; its first table supplies the report data.
        /// </summary>
        private DataSet m_dataSet;
        /// <summary>
        /// The report definition produced by GenerateRdl, rewound to position 0 for the viewer to
        /// read.
        /// </summary>
        private MemoryStream m_rdl;

        /// <summary>
        /// ReportData needs an int Count property and an int-indexed Item property, both read by
        /// reflection. value lists the property names that become the columns.
        /// </summary>
        public static MemoryStream GetDataAsStream(object ReportData, string[] value)
        {
            int count = (int)ReportData.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, ReportData, null);

            XElement data = new XElement("Data");
            //if value array is empty
            if (value.Length == 0)
            {
                // With no property names, or below with no records, a single Row holding an empty
                // Value element is written, so the data still yields one table with one column.
                XElement row = new XElement("Row");
                row.Add(new XElement("Value", ""));
                data.Add(row);
            }
            //if record count is zero, then also add empty row
            else if (count == 0)
            {
                XElement row = new XElement("Row");
                row.Add(new XElement("Value", ""));
                data.Add(row);
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    object item = ReportData.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null,
                                                                    ReportData, new object[] { i });

                    XElement row = new XElement("Row");
                    for (int k = 0; k < value.Length; k++)
                    {
                        var val = item.GetType().InvokeMember(value[k], System.Reflection.BindingFlags.GetProperty, null, item, null);
                        // EncodeLocalName turns each property name into a valid XML name, so First
                        // Name becomes First_x0020_Name. A null property value gives an empty
                        // element.
                        row.Add(new XElement(XmlConvert.EncodeLocalName(value[k]), val != null ? val.ToString() : null));
                    }
                    data.Add(row);
                }
            }

            MemoryStream ms = new MemoryStream();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            // No XML declaration is written, so the stream starts directly at the Data element.
            xmlWriterSettings.OmitXmlDeclaration = true;

            XmlWriter xmlWriter = XmlWriter.Create(ms, xmlWriterSettings);
            data.Save(xmlWriter);
            // Flush pushes the writer's buffered output into ms before it is rewound to 0. The
            // writer is never closed, so ms stays open for the reader.
            xmlWriter.Flush();
            ms.Position = 0;

            return ms;
        }
        /// <summary>
        /// Get Stream from "List< Dictionary< string, object>>" Object
        /// </summary>
        public static MemoryStream GetDataAsStream(List<Dictionary<string, object>> ReportData, string[] value)
        {
            // Uses the same XML layout as the reflection overload, but records are dictionaries
            // and a missing key gives an empty element.
            int count = ReportData.Count;
            int columnCount = 0;
            // With 300 names, only the first 250 become elements in each row; the rest are
            // dropped.
            if (value.Length <= 250)
                columnCount = value.Length;
            else
                columnCount = 250;  //dot net framework report viewer can not show more than 256 fields
            
            XElement data = new XElement("Data");
            //if value array is empty
            if (value.Length == 0)
            {
                XElement row = new XElement("Row");
                row.Add(new XElement("Value", ""));
                data.Add(row);
            }
            //if record count is zero, then also add empty row
            else if (count == 0)
            {
                XElement row = new XElement("Row");
                row.Add(new XElement("Value", ""));
                data.Add(row);
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    Dictionary<string, object> item = ReportData[i];
                                       
                    XElement row = new XElement("Row");
                    for (int k = 0; k < columnCount; k++)
                    {
                        object val = null;
                        //again this is to test existence of the key in the dictionary
                        //for each element
                        if (item.ContainsKey(value[k]))
                            val = item[value[k]];

                        row.Add(new XElement(XmlConvert.EncodeLocalName(value[k]), val != null ? val.ToString() : null));
                    }
                    data.Add(row);
                }
            }

            MemoryStream ms = new MemoryStream();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.OmitXmlDeclaration = true;

            XmlWriter xmlWriter = XmlWriter.Create(ms, xmlWriterSettings);
            data.Save(xmlWriter);
            xmlWriter.Flush();
            ms.Position = 0;

            return ms;
        }

        public static void SaveReportToFile(Stream reportData, string fileName, string reportName)
        {
            SaveReportToFile(reportData, fileName, reportName, String.Empty);
        }

        public static void SaveReportToFile(Stream reportData, string fileName, string reportName, string description)
        {
            ElreVan.Utilities.Tracer.LogEntrace(fileName, reportName, description);

            SaveReportToFile(reportData, fileName, reportName, description, 0);
            
            ElreVan.Utilities.Tracer.LogExit();
        }

        public static void SaveReportToFile(Stream reportData, string fileName, string reportName, string description, int noOfRecords)
        {
            ElreVan.Utilities.Tracer.LogEntrace(fileName, reportName, noOfRecords);

            ReportUtil report = new ReportUtil();
            report.SetRdl(reportData, reportName, description, noOfRecords);
            report.SaveReport(fileName);
            // The caller's stream is closed here once the file has been written.
            reportData.Close();

            ElreVan.Utilities.Tracer.LogExit();
        }

        public static void ShowReport(Stream reportData, string reportName)
        {
            ShowReport(reportData, reportName, String.Empty);
        }

        public static void ShowReport(Stream reportData, string reportName, string description)
        {
            ElreVan.Utilities.Tracer.LogEntrace(reportName);

            ShowReport(reportData, reportName, description, 0);

            ElreVan.Utilities.Tracer.LogExit();
        }

        /// <summary>
        /// Prepares the report the same way as SaveReportToFile but shows it in a window, and
        /// closes the stream only after that window is dismissed.
        /// </summary>
        static public void ShowReport(Stream reportData, string reportName, string description, int noOfRecords)
        {
            ElreVan.Utilities.Tracer.LogEntrace(reportName, description);

            ReportUtil report = new ReportUtil();
            report.SetRdl(reportData, reportName, description, noOfRecords);
            report.ShowReportFromRdl();
            reportData.Close();

            ElreVan.Utilities.Tracer.LogExit(); 
        }

        /// <summary>
        /// Binds the same definition and first table as SaveReport, then hosts the viewer in a new
        /// 750 by 800 form that it fills and that opens centred on its parent.
        /// </summary>
        private void ShowReportFromRdl()
        {
            ElreVan.Utilities.Tracer.LogEntrace();

            ReportViewer reportViewer = new ReportViewer();
            reportViewer.ProcessingMode = ProcessingMode.Local;

            //loading Rdl file to report viewer
            reportViewer.LocalReport.LoadReportDefinition(m_rdl);

            //bind the report viewer
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("dataSet", m_dataSet.Tables[0]));
            reportViewer.Show();
            reportViewer.RefreshReport();

            Form form = new Form();
            form.Text = "Report Viewer";
            reportViewer.Dock = DockStyle.Fill;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Controls.Add(reportViewer);
            form.Size = new System.Drawing.Size(750, 800);
            // ShowDialog blocks until the user closes the form, and only then are the form and
            // viewer disposed.
            form.ShowDialog();
            form.Dispose();

            reportViewer.Dispose();
            ElreVan.Utilities.Tracer.LogExit();
        }
    }
}
