using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ElreVan.Reports
{
    /// <summary>
    /// Writes a client report definition (RDLC XML) over the data set "dataSet": the report name,
    /// the description and the number of records as title text boxes, then a table with one column
    /// per selected field, its header the field's name and one detail row per record.
    /// </summary>
    public class RdlGenerator
    {
        private static readonly XNamespace Rdl = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
        private static readonly XNamespace Rd = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";

        /// <summary>The columns of the data table; each becomes a field of the data set.</summary>
        public List<string> AllFields { get; set; }

        /// <summary>The fields shown, in order, as the table's columns.</summary>
        public List<string> SelectedFields { get; set; }

        /// <summary>The report's title.</summary>
        public string ReportName { get; set; }

        /// <summary>The line under the title.</summary>
        public string Description { get; set; }

        /// <summary>The number of records shown under the description.</summary>
        public int NoOfRecords { get; set; }

        /// <summary>
        /// Writes the report definition to the stream and leaves the stream open at its end.
        /// </summary>
        public void WriteXml(Stream stream)
        {
            ElreVan.Utilities.Tracer.LogEntrace(AllFields.Count, SelectedFields.Count, ReportName, NoOfRecords);

            // RDL field names must be identifiers; the column itself is the field's DataField.
            Dictionary<string, string> fieldNames = new Dictionary<string, string>();
            foreach (string column in AllFields)
            {
                string name = Regex.Replace(column, @"[^A-Za-z0-9_]", "_");
                if (name.Length == 0 || !char.IsLetter(name[0])) name = "F" + name;
                if (fieldNames.ContainsValue(name)) name += "_" + fieldNames.Count;
                fieldNames[column] = name;
            }

            double width = 1.5 * System.Math.Max(1, SelectedFields.Count);
            XElement table = new XElement(Rdl + "Tablix", new XAttribute("Name", "table"),
                new XElement(Rdl + "TablixBody",
                    new XElement(Rdl + "TablixColumns", SelectedFields.Select(f =>
                        new XElement(Rdl + "TablixColumn", new XElement(Rdl + "Width", "1.5in")))),
                    new XElement(Rdl + "TablixRows",
                        TableRow(SelectedFields.Select((f, i) => TextBox("Header" + i, f, true, "8pt", true, true, null))),
                        TableRow(SelectedFields.Select((f, i) => TextBox("Value" + i, "=Fields!" + fieldNames[f] + ".Value", false, "8pt", true, false, null))))),
                new XElement(Rdl + "TablixColumnHierarchy",
                    new XElement(Rdl + "TablixMembers", SelectedFields.Select(f => new XElement(Rdl + "TablixMember")))),
                new XElement(Rdl + "TablixRowHierarchy",
                    new XElement(Rdl + "TablixMembers",
                        new XElement(Rdl + "TablixMember",
                            new XElement(Rdl + "KeepWithGroup", "After"),
                            new XElement(Rdl + "RepeatOnNewPage", "true")),
                        new XElement(Rdl + "TablixMember", new XElement(Rdl + "Group", new XAttribute("Name", "Details"))))),
                new XElement(Rdl + "DataSetName", "dataSet"),
                Position(0.9, width, 0.5));

            XDocument rdl = new XDocument(
                new XElement(Rdl + "Report",
                    new XAttribute(XNamespace.Xmlns + "rd", Rd.NamespaceName),
                    new XElement(Rdl + "DataSources",
                        new XElement(Rdl + "DataSource", new XAttribute("Name", "dataSource"),
                            new XElement(Rdl + "ConnectionProperties",
                                new XElement(Rdl + "DataProvider", "System.Data.DataSet"),
                                new XElement(Rdl + "ConnectString", "/* Local Connection */")))),
                    new XElement(Rdl + "DataSets",
                        new XElement(Rdl + "DataSet", new XAttribute("Name", "dataSet"),
                            new XElement(Rdl + "Query",
                                new XElement(Rdl + "DataSourceName", "dataSource"),
                                new XElement(Rdl + "CommandText", "/* Local Query */")),
                            new XElement(Rdl + "Fields", AllFields.Select(f =>
                                new XElement(Rdl + "Field", new XAttribute("Name", fieldNames[f]),
                                    new XElement(Rdl + "DataField", f),
                                    new XElement(Rd + "TypeName", "System.String")))))),
                    new XElement(Rdl + "Body",
                        new XElement(Rdl + "ReportItems",
                            TextBox("ReportName", ReportName, true, "14pt", false, false, Position(0, width, 0.3)),
                            TextBox("Description", Description, false, "10pt", false, false, Position(0.35, width, 0.3)),
                            TextBox("NoOfRecords", "Total Number of Records " + NoOfRecords, false, "10pt", false, false, Position(0.6, width, 0.3)),
                            table),
                        new XElement(Rdl + "Height", "1.4in")),
                    new XElement(Rdl + "Width", width.ToString(System.Globalization.CultureInfo.InvariantCulture) + "in"),
                    new XElement(Rdl + "Page",
                        new XElement(Rdl + "PageHeight", "8.5in"),
                        new XElement(Rdl + "PageWidth", "11in"),
                        new XElement(Rdl + "LeftMargin", "0.5in"),
                        new XElement(Rdl + "RightMargin", "0.5in"),
                        new XElement(Rdl + "TopMargin", "0.5in"),
                        new XElement(Rdl + "BottomMargin", "0.5in"))));
            rdl.Save(stream);

            ElreVan.Utilities.Tracer.LogExit();
        }

        /// <summary>A table row of the given cells, a quarter inch high.</summary>
        private static XElement TableRow(IEnumerable<XElement> textBoxes)
        {
            ElreVan.Utilities.Tracer.LogEntrace();

            XElement row = new XElement(Rdl + "TablixRow",
                new XElement(Rdl + "Height", "0.25in"),
                new XElement(Rdl + "TablixCells", textBoxes.Select(t =>
                    new XElement(Rdl + "TablixCell", new XElement(Rdl + "CellContents", t)))));

            ElreVan.Utilities.Tracer.LogExit(row);
            return row;
        }

        /// <summary>
        /// A text box holding one value (a literal or an expression); table header cells are bold on
        /// a shaded ground, table cells are bordered, title boxes carry their position.
        /// </summary>
        private static XElement TextBox(string name, string value, bool bold, string fontSize, bool cell, bool header, object position)
        {
            ElreVan.Utilities.Tracer.LogEntrace(name, value);

            XElement textBox = new XElement(Rdl + "Textbox", new XAttribute("Name", name),
                new XElement(Rdl + "CanGrow", "true"),
                new XElement(Rdl + "Paragraphs",
                    new XElement(Rdl + "Paragraph",
                        new XElement(Rdl + "TextRuns",
                            new XElement(Rdl + "TextRun",
                                new XElement(Rdl + "Value", value ?? string.Empty),
                                new XElement(Rdl + "Style",
                                    new XElement(Rdl + "FontFamily", "Tahoma"),
                                    new XElement(Rdl + "FontSize", fontSize),
                                    new XElement(Rdl + "FontWeight", bold ? "Bold" : "Normal")))))),
                cell ? new XElement(Rdl + "Style",
                    new XElement(Rdl + "Border", new XElement(Rdl + "Style", "Solid")),
                    header ? new XElement(Rdl + "BackgroundColor", "#C0C0DD") : null) : null,
                position);

            ElreVan.Utilities.Tracer.LogExit(textBox);
            return textBox;
        }

        /// <summary>Top, Left (0), Height and Width of a report item, in inches.</summary>
        private static object[] Position(double top, double width, double height)
        {
            ElreVan.Utilities.Tracer.LogEntrace(top, width, height);

            System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
            object[] position = new object[]
            {
                new XElement(Rdl + "Top", top.ToString(invariant) + "in"),
                new XElement(Rdl + "Left", "0in"),
                new XElement(Rdl + "Height", height.ToString(invariant) + "in"),
                new XElement(Rdl + "Width", width.ToString(invariant) + "in")
            };

            ElreVan.Utilities.Tracer.LogExit(position);
            return position;
        }
    }
}
