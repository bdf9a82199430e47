// Stand-in for LocalReport, ReportDataSource and Warning of Microsoft.Reporting.WinForms (Report
// Viewer for Windows Forms), which no package registry serves. It is a plain renderer: it reads the
// report definition (RDL/RDLC XML) it was given - the title text boxes of the body and the rows of
// its table (Tablix) - and fills the table's field expressions (=Fields!Name.Value) from the rows
// of the DataTable bound under the table's data set name. Nothing canned: every line of output
// comes from the definition and the data. "PDF" gives a real PDF of the report as lines of text
// (Courier), "Excel" an Excel 2003 XML workbook (SpreadsheetML) with one cell per value.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>A named DataTable bound to the data set of the same name in the definition.</summary>
    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public DataTable Value { get; set; }
    }

    /// <summary>A problem met while rendering that did not stop it.</summary>
    public class Warning
    {
        internal Warning(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>
    /// A report processed without a server: its definition, its data sources, and rendering to a
    /// file format.
    /// </summary>
    public class LocalReport
    {
        private static readonly Regex FieldExpression = new Regex(@"^=\s*Fields!(\w+)\.Value\s*$");
        private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
        private XDocument definition;

        public Collection<ReportDataSource> DataSources
        {
            get { return dataSources; }
        }

        /// <summary>Reads the report definition (RDL/RDLC XML) from the stream's current position.</summary>
        public void LoadReportDefinition(Stream report)
        {
            definition = XDocument.Load(report);
        }

        /// <summary>
        /// Renders the report. Formats: "PDF" (application/pdf) and "Excel"
        /// (SpreadsheetML 2003, application/vnd.ms-excel). deviceInfo is not read.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            ProcessedReport report = Process();
            encoding = null;
            streams = new string[0];
            warnings = report.Warnings.ToArray();
            if (string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
            {
                mimeType = "application/pdf";
                fileNameExtension = "pdf";
                return PdfWriter.Write(report.ToLines());
            }
            if (string.Equals(format, "Excel", StringComparison.OrdinalIgnoreCase))
            {
                mimeType = "application/vnd.ms-excel";
                fileNameExtension = "xls";
                return SpreadsheetWriter.Write(report);
            }
            throw new NotSupportedException("The rendering extension '" + format + "' is not supported by this stand-in.");
        }

        /// <summary>
        /// Reads the definition's body: its text boxes become title lines, its table the header and
        /// one row per row of the bound DataTable.
        /// </summary>
        internal ProcessedReport Process()
        {
            if (definition == null)
                throw new InvalidOperationException("The report definition has not been specified.");
            XElement root = definition.Root;
            XNamespace ns = root.Name.Namespace;
            ProcessedReport report = new ProcessedReport();
            XElement body = root.Descendants(ns + "Body").First();
            XElement items = body.Element(ns + "ReportItems");
            if (items == null)
                return report;

            foreach (XElement item in items.Elements())
            {
                if (item.Name == ns + "Textbox")
                    report.Titles.Add(Evaluate(TextOf(item, ns), null, null, report));
                else if (item.Name == ns + "Tablix")
                    ProcessTable(root, ns, item, report);
            }
            report.Pad();
            return report;
        }

        private void ProcessTable(XElement root, XNamespace ns, XElement tablix, ProcessedReport report)
        {
            string dataSetName = (string)tablix.Element(ns + "DataSetName");
            XElement dataSet = root.Descendants(ns + "DataSet").FirstOrDefault(d => (string)d.Attribute("Name") == dataSetName);
            if (dataSet == null)
                throw new InvalidOperationException("The table refers to a data set '" + dataSetName + "' the definition does not have.");
            // RDL field name -> column of the DataTable (DataField).
            Dictionary<string, string> fields = dataSet.Descendants(ns + "Field").ToDictionary(
                f => (string)f.Attribute("Name"), f => (string)f.Element(ns + "DataField"));
            ReportDataSource source = dataSources.FirstOrDefault(s => s.Name == dataSetName);
            if (source == null || source.Value == null)
                throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + dataSetName + "'.");

            foreach (XElement row in tablix.Descendants(ns + "TablixRow"))
            {
                List<string> cells = row.Descendants(ns + "Textbox").Select(t => TextOf(t, ns)).ToList();
                if (!cells.Any(c => FieldExpression.IsMatch(c)))
                {
                    string[] values = cells.Select(c => Evaluate(c, null, null, report)).ToArray();
                    if (report.Header == null)
                        report.Header = values;
                    else
                        report.Rows.Add(values);
                    continue;
                }
                foreach (DataRow dataRow in source.Value.Rows)
                    report.Rows.Add(cells.Select(c => Evaluate(c, dataRow, fields, report)).ToArray());
            }
        }

        private static string TextOf(XElement textbox, XNamespace ns)
        {
            return string.Concat(textbox.Descendants(ns + "Value").Select(v => v.Value).ToArray());
        }

        /// <summary>A literal is itself; =Fields!Name.Value is that field of the row.</summary>
        private static string Evaluate(string value, DataRow row, Dictionary<string, string> fields, ProcessedReport report)
        {
            if (!value.StartsWith("="))
                return value;
            Match match = FieldExpression.Match(value);
            string dataField;
            if (!match.Success || row == null || !fields.TryGetValue(match.Groups[1].Value, out dataField))
            {
                report.Warnings.Add(new Warning("The expression '" + value + "' is not evaluated by this stand-in."));
                return value;
            }
            if (!row.Table.Columns.Contains(dataField))
            {
                report.Warnings.Add(new Warning("The data source has no column '" + dataField + "'."));
                return string.Empty;
            }
            return Convert.ToString(row[dataField], CultureInfo.CurrentCulture);
        }
    }

    /// <summary>A report as processed: title lines, the table's header and rows.</summary>
    internal sealed class ProcessedReport
    {
        public readonly List<string> Titles = new List<string>();
        public string[] Header;
        public readonly List<string[]> Rows = new List<string[]>();
        public readonly List<Warning> Warnings = new List<Warning>();
        public int ColumnCount;

        /// <summary>Makes the header and every row as wide as the widest.</summary>
        public void Pad()
        {
            ColumnCount = Rows.Select(r => r.Length).Concat(new[] { Header != null ? Header.Length : 0 }).Max();
            if (Header != null)
                Array.Resize(ref Header, ColumnCount);
            for (int i = 0; i < Rows.Count; i++)
            {
                string[] row = Rows[i];
                Array.Resize(ref row, ColumnCount);
                Rows[i] = row;
            }
        }

        /// <summary>The report as text lines: titles, a blank line, then the table in padded columns.</summary>
        public List<string> ToLines()
        {
            List<string> lines = new List<string>(Titles);
            lines.Add(string.Empty);
            List<string[]> table = new List<string[]>();
            if (Header != null)
                table.Add(Header);
            table.AddRange(Rows);
            int[] widths = new int[ColumnCount];
            foreach (string[] row in table)
                for (int i = 0; i < ColumnCount; i++)
                    widths[i] = Math.Max(widths[i], (row[i] ?? string.Empty).Length);
            foreach (string[] row in table)
            {
                StringBuilder line = new StringBuilder();
                for (int i = 0; i < ColumnCount; i++)
                    line.Append((row[i] ?? string.Empty).PadRight(widths[i] + 2));
                lines.Add(line.ToString().TrimEnd());
                if (row == Header)
                    lines.Add(new string('-', widths.Sum() + 2 * Math.Max(ColumnCount - 1, 0)));
            }
            return lines;
        }
    }

    /// <summary>Writes text lines as a PDF 1.4 file: landscape Letter pages, Courier.</summary>
    internal static class PdfWriter
    {
        private const float PageWidth = 792, PageHeight = 612, Margin = 36;

        public static byte[] Write(List<string> lines)
        {
            // The font shrinks (from 9 pt) until the longest line fits the page width; Courier's
            // glyphs are 0.6 em wide.
            int longest = Math.Max(1, lines.Max(l => l.Length));
            float size = Math.Min(9f, (PageWidth - 2 * Margin) / (0.6f * longest));
            float leading = size * 1.2f;
            int perPage = Math.Max(1, (int)((PageHeight - 2 * Margin) / leading));
            int pages = Math.Max(1, (lines.Count + perPage - 1) / perPage);

            Encoding latin1 = Encoding.GetEncoding(28591);
            MemoryStream pdf = new MemoryStream();
            List<long> offsets = new List<long>();
            Action<string> write = s => { byte[] b = latin1.GetBytes(s); pdf.Write(b, 0, b.Length); };
            Action<string> obj = s => { offsets.Add(pdf.Position); write((offsets.Count) + " 0 obj\n" + s + "\nendobj\n"); };

            write("%PDF-1.4\n");
            obj("<< /Type /Catalog /Pages 2 0 R >>");
            string kids = string.Join(" ", Enumerable.Range(0, pages).Select(p => (4 + 2 * p) + " 0 R").ToArray());
            obj("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
            obj("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < pages; p++)
            {
                obj("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Num(PageWidth) + " " + Num(PageHeight) + "]"
                    + " /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                StringBuilder content = new StringBuilder();
                content.Append("BT /F1 " + Num(size) + " Tf " + Num(leading) + " TL "
                    + Num(Margin) + " " + Num(PageHeight - Margin - size) + " Td\n");
                foreach (string line in lines.Skip(p * perPage).Take(perPage))
                    content.Append("(" + Escape(line) + ") Tj T*\n");
                content.Append("ET");
                obj("<< /Length " + latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }
            long xref = pdf.Position;
            write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in offsets)
                write(offset.ToString("D10") + " 00000 n \n");
            write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return pdf.ToArray();
        }

        private static string Num(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace('\r', ' ').Replace('\n', ' ');
        }
    }

    /// <summary>Writes a processed report as an Excel 2003 XML workbook (SpreadsheetML).</summary>
    internal static class SpreadsheetWriter
    {
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        public static byte[] Write(ProcessedReport report)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter xml = XmlWriter.Create(stream, settings))
            {
                xml.WriteStartDocument();
                xml.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                xml.WriteStartElement("Workbook", Ss);
                xml.WriteAttributeString("xmlns", "ss", null, Ss);
                xml.WriteStartElement("Worksheet", Ss);
                xml.WriteAttributeString("Name", Ss, "Sheet1");
                xml.WriteStartElement("Table", Ss);
                foreach (string title in report.Titles)
                    WriteRow(xml, new[] { title });
                WriteRow(xml, new string[0]);
                if (report.Header != null)
                    WriteRow(xml, report.Header);
                foreach (string[] row in report.Rows)
                    WriteRow(xml, row);
                xml.WriteEndDocument();
            }
            return stream.ToArray();
        }

        private static void WriteRow(XmlWriter xml, string[] cells)
        {
            xml.WriteStartElement("Row", Ss);
            foreach (string cell in cells)
            {
                xml.WriteStartElement("Cell", Ss);
                xml.WriteStartElement("Data", Ss);
                xml.WriteAttributeString("Type", Ss, "String");
                xml.WriteString(cell ?? string.Empty);
                xml.WriteEndElement();
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
        }
    }
}
