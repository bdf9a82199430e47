/*
 * Writes CSV data to a file. Export deletes any existing file, opens a writer, writes a header
 * line from the column names, then writes one line per row dictionary and closes the writer. Every
 * field goes through one quoting routine, and each row follows the column-name order, so the
 * header and every row line up field by field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ElreVan.Reports
{
    public class CSVExport
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        private CSVExport(CSVData dataToExport, string filePath)
        {
            // The constructor is private, so instances exist only inside Export, which sets both
            // fields before any write.
            FilePath = filePath;
            DataToExport = dataToExport;
        }
        #endregion

        private FileStream fileStream;       
        private StreamWriter streamWriter;   

        public string FilePath;
        public CSVData DataToExport;


        /// <summary>
        /// Flushes and closes the writer before the underlying file stream, and does nothing if the
        /// file stream was never opened.
        /// </summary>
        private void CleanUp()
        {
            if (fileStream != null)
            {
                if (streamWriter != null)
                {
                    streamWriter.Flush();
                    streamWriter.Close();
                    streamWriter = null;
                }

                fileStream.Close();
                fileStream = null;
            }
        }

        private string ConvertPropertyNamesCSV()
        {
            StringBuilder sb = new StringBuilder();
            bool insertComma = true;
            foreach (string p in DataToExport.ColumnNames)
            {
                if (insertComma)
                    insertComma = false;
                else
                    sb.Append(',');
                EscapeAndAppendString(sb, p);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keys missing from the row give an empty field, and keys not among the column names are
        /// dropped. For example, columns Name, City and the row {Name: "Smith, J"} give the line
        /// "Smith, J", which is the quoted name followed by an empty City field.
        /// </summary>
        private string ConvertDictionaryToCSV(Dictionary<string, string> mshObject)
        {
            StringBuilder sb = new StringBuilder();
            bool insertComma = true;

            string value;
            foreach (string p in DataToExport.ColumnNames)
            {
                if (insertComma)
                    insertComma = false;
                else
                    sb.Append(',');
                value = string.Empty;
                if (mshObject.ContainsKey(p))
                    value = mshObject[p];

                EscapeAndAppendString(sb, value);
            }

            return sb.ToString();
        }

        private void CreateFileStream()
        {
            // Export deletes any existing file before this, so writing does not start over old
            // contents.
            fileStream = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write);
            streamWriter = new StreamWriter(fileStream);
        }
        /// <summary>
        /// Takes a String and escapes any special chars that may appear in a CSV file(","). 
        /// Appends the result to a supplied StringBuilder
        /// </summary>
        private static void EscapeAndAppendString(StringBuilder dest, string source)
        {
            // A null value appends nothing, leaving an empty field between its commas.
            if (source == null)
                return;

            bool escaping = false;
            char c;
            for (int i = 0; i < source.Length; i++)
            {
                c = source[i];
                // A newline, carriage return, quote, tab, space or comma anywhere in the value
                // triggers quoting; otherwise the value is appended unchanged.
                if (c == '\n' || c == '\r' || c == '"' || c == '\t' || c == ' ' || c == ',')
                {
                    escaping = true;
                    break;
                }
            }

            if (escaping)
            {
                dest.Append('\"');
                for (int i = 0; i < source.Length; i++)
                {
                    // A '"' is escaped with a '""'
                    c = source[i];
                    // For example, say "hi" is written as "say ""hi""": it is wrapped in quotes
                    // and each inner quote is doubled.
                    if (c == '"')
                        dest.Append('\"');

                    dest.Append(c);
                }
                dest.Append('\"');
            }
            else
                dest.Append(source);
        }
        /// <summary>
        /// Export List Of Objects to CSV
        /// </summary>
        public static void Export(CSVData dataToExport, string filePath)
        {
            if (File.Exists(filePath))
                File.Delete(filePath);
            CSVExport export = new CSVExport(dataToExport, filePath);

            export.CreateFileStream();
            // When Data is null the file is still created but left empty, with no header line.
            if (export.DataToExport.Data != null && export.streamWriter != null)
            {
                export.WriteFirstObjectInformation();
                string csv;
                foreach (var row in export.DataToExport.Data)
                {
                    csv = export.ConvertDictionaryToCSV(row);
                    export.WriteToFile(csv);
                }
            }

            export.CleanUp();
        }

        private void WriteFirstObjectInformation()
        {
            WriteToFile(ConvertPropertyNamesCSV());
        }

        private void WriteToFile(string line)
        {
            streamWriter.WriteLine(line);
        }
    }
}
