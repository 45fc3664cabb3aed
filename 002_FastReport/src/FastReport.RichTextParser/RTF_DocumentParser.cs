using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace FastReport.RichTextParser
{
    /// <summary>
    /// Reads RTF text into a <see cref="RichDocument"/>: fonts, colors, paragraphs with their format and runs, and tables.
    /// </summary>
    public class RTF_DocumentParser : IDisposable
    {
        private class State
        {
            public RunFormat format = new RunFormat();
            public ParagraphFormat paragraph = new ParagraphFormat();
            public string destination = "";
            public bool skip;
            public bool inTable;
        }

        private RichDocument document;
        private Stack<State> states = new Stack<State>();
        private State state;
        private Paragraph paragraph;
        private StringBuilder text = new StringBuilder();
        private Table table;
        private TableRow row;
        private RichObjectSequence cell;
        private Encoding encoding;
        private int fontIndex;
        private int red, green, blue;

        /// <summary>
        /// Gets the document read.
        /// </summary>
        public RichDocument Document
        {
            get { return document; }
        }

        private RichObjectSequence Sequence
        {
            get { return document.pages[document.pages.Count - 1].sequence; }
        }

        private void FlushText()
        {
            if (text.Length == 0)
                return;
            if (state.destination == "fonttbl")
            {
                string name = text.ToString().Trim().TrimEnd(';');
                while (document.font_list.Count <= fontIndex)
                    document.font_list.Add(new RFont());
                if (name != "")
                    document.font_list[fontIndex].FontName = name;
            }
            else if (state.destination == "")
            {
                if (paragraph == null)
                    paragraph = new Paragraph();
                paragraph.runs.Add(new Run() { format = state.format.Clone(), text = text.ToString() });
            }
            text.Length = 0;
        }

        private void EndParagraph()
        {
            FlushText();
            Paragraph p = paragraph ?? new Paragraph();
            p.format = state.paragraph.Clone();
            paragraph = null;
            RichObject obj = new RichObject() { type = RichObject.Type.Paragraph, pargraph = p };
            if (state.inTable)
            {
                if (cell == null)
                    cell = new RichObjectSequence();
                cell.objects.Add(obj);
            }
            else
            {
                EndTable();
                Sequence.objects.Add(obj);
            }
        }

        private void EndTable()
        {
            if (table == null)
                return;
            if (row != null && row.cells.Count > 0)
                table.rows.Add(row);
            row = null;
            table = null;
        }

        private void EndCell()
        {
            if (paragraph != null || text.Length > 0)
                EndParagraph();
            if (row == null)
                row = new TableRow();
            row.cells.Add(cell ?? new RichObjectSequence());
            cell = null;
        }

        private void EndRow()
        {
            if (row == null)
                return;
            if (table == null)
            {
                table = new Table();
                Sequence.objects.Add(new RichObject() { type = RichObject.Type.Table, table = table });
                int left = 0;
                foreach (int x in row.cellx)
                {
                    table.columns.Add(new Column() { Width = x - left });
                    left = x;
                }
            }
            table.rows.Add(row);
            row = null;
        }

        private void ControlWord(string word, bool hasParam, int param)
        {
            switch (word)
            {
                case "fonttbl":
                case "colortbl":
                    state.destination = word;
                    return;
                case "stylesheet":
                case "info":
                case "pict":
                case "header":
                case "footer":
                case "object":
                case "fldinst":
                case "listtable":
                case "listoverridetable":
                case "generator":
                    state.skip = true;
                    return;
            }
            if (state.destination == "fonttbl")
            {
                if (word == "f")
                    fontIndex = param;
                return;
            }
            if (state.destination == "colortbl")
            {
                if (word == "red") red = param;
                else if (word == "green") green = param;
                else if (word == "blue") blue = param;
                return;
            }
            RunFormat f = state.format;
            ParagraphFormat p = state.paragraph;
            if (word != "u" && word != "par" && word != "cell" && word != "row" && word != "tab" && word != "line")
                FlushText();
            switch (word)
            {
                case "par": EndParagraph(); break;
                case "line": text.Append('\n'); break;
                case "tab": text.Append('\t'); break;
                case "page": EndParagraph(); document.pages.Add(new Page()); break;
                case "pard": state.paragraph = new ParagraphFormat(); state.inTable = false; break;
                case "plain": state.format = new RunFormat(); break;
                case "b": f.bold = !hasParam || param != 0; break;
                case "i": f.italic = !hasParam || param != 0; break;
                case "ul": f.underline = !hasParam || param != 0; break;
                case "ulnone": f.underline = false; break;
                case "fs": f.font_size = param; break;
                case "f": f.font_idx = (uint)Math.Max(0, param); break;
                case "cf": f.color = param < document.color_list.Count ? document.color_list[param] : Color.Black; break;
                case "ql": p.align = ParagraphFormat.HorizontalAlign.Left; break;
                case "qc": p.align = ParagraphFormat.HorizontalAlign.Centered; break;
                case "qr": p.align = ParagraphFormat.HorizontalAlign.Right; break;
                case "qj": p.align = ParagraphFormat.HorizontalAlign.Justified; break;
                case "fi": p.first_line_indent = param; break;
                case "sb": p.space_before = param; break;
                case "sa": p.space_after = param; break;
                case "sl": p.line_spacing = param == 0 ? 24 : Math.Abs(param) / 10; p.lnspcmult = param < 0 ? ParagraphFormat.LnSpcMult.Exactly : p.lnspcmult; break;
                case "slmult": p.lnspcmult = param == 1 ? ParagraphFormat.LnSpcMult.Multiply : ParagraphFormat.LnSpcMult.Exactly; break;
                case "intbl": state.inTable = true; break;
                case "trowd": row = new TableRow(); break;
                case "trrh": if (row != null) row.height = Math.Abs(param); break;
                case "cellx": if (row != null) row.cellx.Add(param); break;
                case "cell": EndCell(); break;
                case "row": EndRow(); break;
                case "u":
                    text.Append((char)(param < 0 ? param + 65536 : param));
                    skipChars = 1;
                    break;
            }
        }

        private int skipChars;

        /// <summary>
        /// Reads the RTF text.
        /// </summary>
        public void Load(string rtf)
        {
            document = new RichDocument();
            document.pages.Add(new Page());
            states.Clear();
            state = new State();
            paragraph = null;
            text.Length = 0;
            List<byte> bytes = new List<byte>();
            int i = 0;
            rtf = rtf ?? "";
            while (i < rtf.Length)
            {
                char c = rtf[i];
                if (c == '\\' && i + 1 < rtf.Length && rtf[i + 1] == '\'' && i + 3 < rtf.Length)
                {
                    byte b = Convert.ToByte(rtf.Substring(i + 2, 2), 16);
                    i += 4;
                    if (skipChars > 0)
                    {
                        skipChars--;
                        continue;
                    }
                    if (!state.skip)
                    {
                        bytes.Add(b);
                        if (!(i + 3 < rtf.Length && rtf[i] == '\\' && rtf[i + 1] == '\''))
                        {
                            text.Append(encoding.GetString(bytes.ToArray()));
                            bytes.Clear();
                        }
                    }
                    continue;
                }
                if (c == '{' || c == '}')
                {
                    if (!state.skip)
                        FlushText();
                    if (c == '{')
                    {
                        states.Push(state);
                        state = new State() { format = state.format.Clone(), paragraph = state.paragraph, destination = state.destination, skip = state.skip, inTable = state.inTable };
                    }
                    else if (states.Count > 0)
                    {
                        ParagraphFormat paragraphFormat = state.paragraph;
                        bool inTable = state.inTable;
                        bool wasDestination = state.destination != states.Peek().destination;
                        state = states.Pop();
                        if (!wasDestination)
                        {
                            state.paragraph = paragraphFormat;
                            state.inTable = inTable;
                        }
                    }
                    i++;
                    continue;
                }
                if (c == '\\' && i + 1 < rtf.Length)
                {
                    char next = rtf[i + 1];
                    if (char.IsLetter(next))
                    {
                        int start = i + 1;
                        int end = start;
                        while (end < rtf.Length && char.IsLetter(rtf[end]))
                            end++;
                        string word = rtf.Substring(start, end - start);
                        int paramStart = end;
                        if (end < rtf.Length && rtf[end] == '-')
                            end++;
                        while (end < rtf.Length && char.IsDigit(rtf[end]))
                            end++;
                        bool hasParam = end > paramStart && rtf.Substring(paramStart, end - paramStart) != "-";
                        int param = hasParam ? int.Parse(rtf.Substring(paramStart, end - paramStart)) : 0;
                        if (end < rtf.Length && rtf[end] == ' ')
                            end++;
                        i = end;
                        if (word == "ansicpg" && hasParam)
                        {
                            try { encoding = Encoding.GetEncoding(param); } catch (Exception) { }
                        }
                        if (!state.skip)
                            ControlWord(word, hasParam, param);
                        continue;
                    }
                    i += 2;
                    if (state.skip)
                        continue;
                    if (next == '*')
                        state.skip = true;
                    else if (next == '~')
                        text.Append('\u00a0');
                    else if (next == '\\' || next == '{' || next == '}')
                        text.Append(next);
                    else if (next == '\r' || next == '\n')
                        ControlWord("par", false, 0);
                    continue;
                }
                i++;
                if (c == '\r' || c == '\n' || state.skip)
                    continue;
                if (skipChars > 0)
                {
                    skipChars--;
                    continue;
                }
                if (state.destination == "colortbl" && c == ';')
                {
                    document.color_list.Add(Color.FromArgb(red, green, blue));
                    red = green = blue = 0;
                    continue;
                }
                text.Append(c);
            }
            state = states.Count > 0 ? states.ToArray()[states.Count - 1] : state;
            if (paragraph != null || text.Length > 0)
                EndParagraph();
            EndTable();
        }

        /// <summary>
        /// Frees the document.
        /// </summary>
        public void Dispose()
        {
            document = null;
        }

        /// <summary>
        /// Initializes a parser.
        /// </summary>
        public RTF_DocumentParser()
        {
            try
            {
                encoding = Encoding.GetEncoding(1252);
            }
            catch (Exception)
            {
                encoding = Encoding.Default;
            }
        }
    }
}
