/*
 * Reads a delimited text file into a CSVData of header names and one name-to-value dictionary per
 * record. Import opens the streams through CreateFileStream, whose reader uses an encoding picked
 * from the file's leading bytes. It then takes the first parsed record as headers and calls
 * ParseNextRecord until that returns no tokens, pairing each record with the headers by position.
 * ParseNextRecord is a character-level state machine over the shared StreamReader, and
 * ReadTillNextDelimiter finishes a field once its shape is settled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;

namespace ElreVan.Reports
{
    public class CSVImport
    {
        private String FilePath;
        /// <summary>
        /// Created together by CreateFileStream and released by CleanUp; every read helper,
        /// including EOF, assumes they are open.
        /// </summary>
        private FileStream fileStream;
        private StreamReader streamReader;

        private CSVImport(String filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException("File Path can not be null");
            this.FilePath = filePath;
        }

        /// <summary>
        /// Pairs by position: a record shorter than the header list gets null for the missing
        /// names, and values beyond the header count are dropped. Duplicate header names make Add
        /// throw.
        /// </summary>
        private static Dictionary<String, String> BuildRecordDictionary(Collection<String> names, Collection<String> values)
        {
            Dictionary<String, String> nameValueMap = new Dictionary<String, String>();

            for (int i = 0; i < names.Count; i++)
            {
                String key = names[i];
                String value = null;

                if (i < values.Count)
                {
                    value = values[i];
                }

                nameValueMap.Add(key, value);
            }

            return nameValueMap;
        }

        /// <summary>
        /// Closes the reader before its underlying stream; nothing is closed if the file stream was
        /// never opened.
        /// </summary>
        private void CleanUp()
        {
            if (fileStream != null)
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                fileStream.Close();
                fileStream = null;
            }
        }

        private void CreateFileStream()
        {
            fileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
            streamReader = new StreamReader(fileStream, GetEncodingType(FilePath));
        }

        /// <summary>
        /// Opens the file separately, reads up to five leading bytes and maps a recognised
        /// byte-order mark to an encoding, falling back to Encoding.Default.
        /// </summary>
        private static Encoding GetEncodingType(string path)
        {
            Encoding encodingType = Encoding.Default;
            byte[] buffer = new byte[5];
            FileStream file =
            new FileStream(path, FileMode.Open, FileAccess.Read);
            file.Read(buffer, 0, 5);
            file.Close();
            if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
                encodingType = Encoding.UTF8;
            else if (buffer[0] == 0xfe && buffer[1] == 0xff)
                encodingType = Encoding.Unicode;
            else if (buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 0xfe && buffer[3] == 0xff)
                encodingType = Encoding.UTF32;
            else if (buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
                encodingType = Encoding.UTF7;
            return encodingType;
        }

        public static CSVData Import(String filePath)
        {
            CSVImport csvReader = new CSVImport(filePath);
            csvReader.CreateFileStream();

            // Empty names are removed, which shifts later names left: header "A,,B" gives [A, B],
            // and row "1,2,3" then maps A to 1 and B to 2.
            Collection<String> names = CSVImport.RemoveEmptyHeader(csvReader.ParseNextRecord());
            Collection<Dictionary<String, String>> records = new Collection<Dictionary<String, String>>();

            while (true)
            {
                Collection<String> values = csvReader.ParseNextRecord();
                // Only a call that starts at end of stream returns zero tokens; a blank line gives
                // one empty token, so it becomes a record with the first name mapped to an empty
                // string and the rest to null.
                if (values.Count == 0)
                {
                    csvReader.CleanUp();
                    return new CSVData(names, records);
                }
                else
                {
                    records.Add(
                        CSVImport.BuildRecordDictionary(names, values)
                        );
                }
            }
        }

        private static Collection<String> RemoveEmptyHeader(Collection<String> input)
        {
            Collection<String> result = new Collection<String>();

            foreach (String temp in input)
            {
                if (temp != String.Empty)
                    result.Add(temp);
            }

            return result;
        }

        bool EOF { get { return streamReader.EndOfStream; } }

        /// <summary>
        /// A lone '\n', or a '\r' followed by '\n', is a line break; the peek does not consume the
        /// '\n'. A lone '\r' is an ordinary character.
        /// </summary>
        private bool IsNewLine(char ch)
        {
            bool result = false;

            if (ch == '\n') result = true;
            else if (ch == '\r' && PeekNextChar('\n')) result = true;

            return result;
        }

        /// <summary>
        /// literal is true inside a quoted field, where commas, blanks and line breaks are kept as
        /// text. Example: for "x""y" , z followed by end of stream, the doubled quote becomes one
        /// quote, the closing quote is followed by a blank-only remainder that is dropped, giving
        /// x"y. The blank before z is skipped, and z is added after the loop.
        /// </summary>
        private Collection<String> ParseNextRecord()
        {
            Collection<String> tokens = new Collection<String>();
            StringBuilder sb = new StringBuilder();
            bool literal = false;

            while (!EOF)
            {
                char ch = ReadChar();
                if (ch == ',')
                {
                    if (literal)
                        sb.Append(ch);
                    else
                    {
                        tokens.Add(sb.ToString());
                        sb.Remove(0, sb.Length); // clear();
                    }
                }
                else if (ch == '\"')
                {
                    if (literal)
                    {
                        if (PeekNextChar('\"'))
                        {
                            ReadChar();
                            sb.Append('\"');
                        }
                        else
                        {
                            literal = false;
                            bool endOfRecord = false;
                            ReadTillNextDelimiter(sb, ref endOfRecord, true);
                            tokens.Add(sb.ToString());
                            sb.Remove(0, sb.Length); // clear();
                            if (endOfRecord)
                                break;
                        }
                    }
                    else
                    {
                        // A quote opens a literal only at the start of a field; after other
                        // characters it stays as text and the rest of the field is read raw.
                        if (sb.Length == 0)
                            literal = true;
                        else
                        {
                            bool endOfRecord = false;
                            sb.Append(ch);
                            ReadTillNextDelimiter(sb, ref endOfRecord, false);
                            tokens.Add(sb.ToString());
                            sb.Remove(0, sb.Length); // clear();
                            if (endOfRecord)
                                break;
                        }
                    }
                }
                else if (ch == ' ' || ch == '\t')
                {
                    if (literal)
                    {
                        sb.Append(ch);
                    }
                    else
                    {
                        // Blanks before a field's first character are dropped; a blank after
                        // content is kept and ReadTillNextDelimiter appends the rest, so "a b,"
                        // yields "a b".
                        if (sb.Length != 0)
                        {
                            bool endOfRecord = false;
                            sb.Append(ch);
                            ReadTillNextDelimiter(sb, ref endOfRecord, true);
                            tokens.Add(sb.ToString());
                            sb.Remove(0, sb.Length); // clear();
                            if (endOfRecord)
                                break;
                        }
                    }
                }
                else if (IsNewLine(ch))
                {
                    // IsNewLine accepted this '\r' only because '\n' follows, so that '\n' is
                    // consumed here.
                    if (ch == '\r')
                        ReadChar();

                    if (literal)
                    {
                        sb.Append(ch);
                        if (ch == '\r')
                            sb.Append('\n');
                    }
                    else
                    {
                        // Outside quotes the break ends the record and closes the current field
                        // even when it is empty, so "a,\n" gives "a" and an empty token.
                        tokens.Add(sb.ToString());
                        sb.Remove(0, sb.Length); // clear();
                        break;
                    }
                }
                else
                {
                    sb.Append(ch);
                }
            }

            // Adds a field left unfinished at end of stream; an empty field at that point is not
            // added.
            if (sb.Length != 0)
                tokens.Add(sb.ToString());

            return tokens;
        }

        private bool PeekNextChar(char c)
        {
            int r = streamReader.Peek();
            if (r == -1) return false;
            return c == (Char)r;
        }

        private char ReadChar()
        {
            return (char)streamReader.Read();
        }

        private String ReadLine()
        {
            return streamReader.ReadLine();
        }

        /// <summary>
        /// Consumes characters up to and including the next comma or line break, and sets
        /// endOfRecord on a line break or end of stream. When eatTrailingBlanks is set and only
        /// blanks were read, nothing is appended; otherwise the text is appended as read.
        /// </summary>
        private void ReadTillNextDelimiter(StringBuilder current, ref bool endOfRecord, bool eatTrailingBlanks)
        {
            StringBuilder sb = new StringBuilder();
            bool nonBlankEncountered = false;

            while (true)
            {
                if (EOF)
                {
                    endOfRecord = true;
                    break;
                }

                char ch = ReadChar();

                if (ch == ',')
                {
                    break;
                }
                else if (IsNewLine(ch))
                {
                    endOfRecord = true;

                    if (ch == '\r')
                        ReadChar();
                    break;
                }
                else
                {
                    sb.Append(ch);
                    if (ch != ' ' && ch != '\t')
                        nonBlankEncountered = true;
                }
            }

            if (eatTrailingBlanks && !nonBlankEncountered)
            {
                String temp = sb.ToString().Trim();
                current.Append(temp);
            }
            else
            {
                current.Append(sb);
            }
        }
    }
}
