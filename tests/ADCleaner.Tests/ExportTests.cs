/*
 * Builds a two-user report grid from ReportDataProcesser's columns and sets the path on one of
 * Export's private save dialogs by reflection. It then calls ExportReport's private SaveReport
 * directly and parses the written file for each format, checking the header, both rows and the
 * record count. CSV is compared line by line, HTML and Excel are read as table rows, and PDF text
 * is taken from its Tj operators.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using ADCleaner.BackGroundWorker;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// Each export format through ExportReport's own save step (the grid read, Export's Save
    /// method, ElreVan's writer and, for PDF and Excel, the report viewer stand-in) on a report
    /// grid of two users built as ADUserList builds it.
    /// </summary>
    public class ExportTests
    {
        static readonly string[] Header = { "Name", "Last Logon", "Description" };
        static readonly string[] Alice = { "alice", "01/02/2025 10:00:00", "Staff" };
        /// <summary>
        /// The description holds a comma, so the CSV test also checks how such a field is quoted.
        /// </summary>
        static readonly string[] Bob = { "bob", "03/04/2025 11:30:00", "Sales, North" };

        /// <summary>
        /// Runs ExportReport's save step for the option into a file chosen in the Export control's
        /// save dialog, as the Export menu leaves it, and returns the file's path.
        /// </summary>
        static string Save(ExportOption option, string dialog, string extension)
        {
            string path = Path.Combine(Path.GetTempPath(), "ExportTests-" + System.Guid.NewGuid().ToString("N") + extension);
            DataGridView grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.AddRange(ReportDataProcesser.GetDataGridColumns(Header.ToList()));
            // Each row begins with two extra values, false and null; the grid rejects more values
            // than it has columns, so the column list holds at least two columns ahead of the
            // three named ones.
            grid.Rows.Add(new object[] { false, null }.Concat(Alice).ToArray());
            grid.Rows.Add(new object[] { false, null }.Concat(Bob).ToArray());
            Export export = new Export();
            ((SaveFileDialog)typeof(Export).GetField(dialog, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(export)).FileName = path;
            using (ExportReport form = new ExportReport(export, "Users of the scope", ReportType.AllUsers, grid, option))
            {
                // SaveReport hands a button change to the form's thread with BeginInvoke, which needs the handle.
                Assert.NotEqual(System.IntPtr.Zero, form.Handle);
                // Called by reflection on the test thread with fresh DoWork arguments, so the file
                // is complete when Invoke returns.
                typeof(ExportReport).GetMethod("SaveReport", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new DoWorkEventArgs(null) });
            }
            return path;
        }

        [Fact]
        public void CsvHoldsTheColumnsAndBothRows()
        {
            string[] lines = File.ReadAllLines(Save(ExportOption.CSV, "csvFileDialog", ".csv"));

            // Only fields with a space or comma are quoted: Last Logon and the dates hold spaces,
            // Sales, North holds a comma, while Name, alice and Staff stay bare.
            Assert.Equal(new[] { "Name,\"Last Logon\",Description", "alice,\"01/02/2025 10:00:00\",Staff", "bob,\"03/04/2025 11:30:00\",\"Sales, North\"" }, lines);
        }

        [Fact]
        public void HtmlTableHoldsTheColumnsAndBothRows()
        {
            string html = File.ReadAllText(Save(ExportOption.HTML, "htmlFileDialog", ".html"));

            // Each tr becomes an array of its td texts; the header row must be written with td
            // cells too, since th cells are not matched.
            List<string[]> rows = Regex.Matches(html, "<tr[^>]*>(.*?)</tr>").Cast<Match>()
                .Select(r => Regex.Matches(r.Groups[1].Value, "<td[^>]*>(.*?)</td>").Cast<Match>().Select(c => c.Groups[1].Value).ToArray()).ToList();
            Assert.Equal(new[] { Header, Alice, Bob }, rows);
            Assert.Contains("Total Number of Records 2", html);
        }

        [Fact]
        public void PdfHoldsTheColumnsAndBothRows()
        {
            // Read with a single-byte code page so every byte of the PDF maps to one char and its
            // text operators can be matched.
            string pdf = File.ReadAllText(Save(ExportOption.PDF, "pdfFileDialog", ".pdf"), Encoding.GetEncoding(28591));

            Assert.StartsWith("%PDF-", pdf);
            // Each (...) Tj operator is one shown line of text.
            List<string> lines = Regex.Matches(pdf, @"\((.*)\) Tj").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Contains("Total Number of Records 2", lines);
            int header = lines.FindIndex(l => l.StartsWith("Name"));
            // Cells in a line are set apart by two or more spaces, so splitting there restores
            // them; the line just after the header is not compared.
            Assert.Equal(new[] { Header, Alice, Bob },
                new[] { lines[header], lines[header + 2], lines[header + 3] }.Select(l => Regex.Split(l, @"\s{2,}")));
            // The last data row must be the last text line of the document.
            Assert.Equal(header + 4, lines.Count);
        }

        [Fact]
        public void ExcelWorkbookHoldsTheColumnsAndBothRows()
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            XDocument book = XDocument.Load(Save(ExportOption.EXCEL, "excelFileDialog", ".xls"));

            List<string[]> rows = book.Descendants(ss + "Row").Select(r => r.Elements(ss + "Cell").Select(c => c.Value).ToArray()).ToList();
            Assert.Contains(new[] { "Total Number of Records 2" }, rows);
            int header = rows.FindIndex(r => r.SequenceEqual(Header));
            // Everything after the header row must be exactly the two data rows, in grid order.
            Assert.Equal(new[] { Alice, Bob }, rows.Skip(header + 1));
        }
    }
}
