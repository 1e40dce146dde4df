// Stand-in for ScintillaNET 3.x (jacobslusser.ScintillaNET), which wraps the native Win32 SciLexer.dll and cannot
// run under Mono. The editor is a WinForms TextBox; positions are character offsets. Text, line, word, brace,
// search, indentation, call-tip and autocomplete members work; styling, keyword, brace-light, margin, marker and
// indicator members only keep their values.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ScintillaNET
{
    public class Scintilla : TextBox
    {
        public const int InvalidPosition = -1;
        private const int TabWidth = 4;

        private readonly ListBox autoCList = new ListBox { Visible = false, IntegralHeight = false, TabStop = false };
        private readonly Label callTip = new Label { Visible = false, AutoSize = true, BorderStyle = BorderStyle.FixedSingle, BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Padding = new Padding(2), UseCompatibleTextRendering = true };
        private readonly Timer dwellTimer = new Timer();
        private string[] autoCWords = new string[0];
        private int autoCStart;
        private int callTipStart;
        private Point mousePoint;

        public event EventHandler<CharAddedEventArgs> CharAdded;
        public event EventHandler<InsertCheckEventArgs> InsertCheck;
        public event EventHandler<UpdateUIEventArgs> UpdateUI;
        public event EventHandler<DwellEventArgs> DwellStart;

        public Scintilla()
        {
            Multiline = true;
            AcceptsTab = true;
            AcceptsReturn = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            HideSelection = false;
            MaxLength = int.MaxValue;
            Font = new Font(FontFamily.GenericMonospace, 10);
            Lines = new LineCollection(this);
            dwellTimer.Tick += DwellTimer_Tick;
            autoCList.DoubleClick += (s, e) => AutoCComplete();
        }

        public ItemCollection<Style> Styles { get; } = new ItemCollection<Style>();
        public ItemCollection<Margin> Margins { get; } = new ItemCollection<Margin>();
        public ItemCollection<Marker> Markers { get; } = new ItemCollection<Marker>();
        public ItemCollection<Indicator> Indicators { get; } = new ItemCollection<Indicator>();
        public new LineCollection Lines { get; }
        public Lexer Lexer { get; set; }
        public AutomaticFold AutomaticFold { get; set; }
        public int MouseDwellTime { get; set; } = 10000000;
        public bool AutoCDropRestOfWord { get; set; }
        public bool AutoCIgnoreCase { get; set; }
        public int ScrollWidth { get; set; }
        public bool UseTabs { get; set; } = true;
        public int HighlightGuide { get; set; }
        public int IndicatorCurrent { get; set; }
        public int TargetStart { get; set; }
        public int TargetEnd { get; set; }
        public SearchFlags SearchFlags { get; set; }
        public string[] Keywords { get; } = new string[9];
        public int[] LitBraces { get; private set; } = { InvalidPosition, InvalidPosition };
        public bool BraceIsBad { get; private set; }

        /// <summary>
        /// Always the end of the selection, because a TextBox keeps no caret side; in Scintilla the
        /// current position is the caret, which sits at the start of a selection made backwards.
        /// </summary>
        public int CurrentPosition => SelectionStart + SelectionLength;

        public int SelectionEnd
        {
            get { return SelectionStart + SelectionLength; }
            set { Select(SelectionStart, value - SelectionStart); }
        }

        /// <summary>
        /// These three do nothing here, whereas ScintillaNET resets the default style, sets lexer
        /// properties and registers images for autocomplete lists.
        /// </summary>
        public void StyleResetDefault() { }
        public void SetKeywords(int set, string keywords) => Keywords[set] = keywords;
        public void SetProperty(string name, string value) { }
        public void RegisterRgbaImage(int type, Bitmap image) { }
        public void BraceHighlight(int position1, int position2) { LitBraces = new[] { position1, position2 }; BraceIsBad = false; }
        public void BraceBadLight(int position) { LitBraces = new[] { position, InvalidPosition }; BraceIsBad = true; }
        public void IndicatorClearRange(int position, int length) => Indicators[IndicatorCurrent].Filled.RemoveWhere(p => p >= position && p < position + length);

        /// <summary>
        /// Filled positions stay where they are when text is inserted or deleted, whereas Scintilla
        /// moves indicator ranges along with the text.
        /// </summary>
        public void IndicatorFillRange(int position, int length)
        {
            for (int i = position; i < position + length; i++)
                Indicators[IndicatorCurrent].Filled.Add(i);
        }

        public void GotoPosition(int position)
        {
            Select(position, 0);
            ScrollToCaret();
        }

        public int LineFromPosition(int position)
        {
            string text = Text;
            int line = 0;
            for (int i = 0; i < position && i < text.Length; i++)
                if (text[i] == '\n')
                    line++;
            return line;
        }

        internal int LineStart(int line)
        {
            string text = Text;
            int pos = 0;
            for (int i = 0; i < line && pos >= 0; i++)
            {
                pos = text.IndexOf('\n', pos);
                if (pos >= 0)
                    pos++;
            }
            return pos < 0 ? text.Length : pos;
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        /// <summary>
        /// The onlyWordCharacters argument is ignored, and only letters, digits and underscore are
        /// skipped; in Scintilla, false lets the character before the position choose the class to
        /// skip, such as whitespace or punctuation.
        /// </summary>
        public int WordStartPosition(int position, bool onlyWordCharacters)
        {
            string text = Text;
            while (position > 0 && IsWordChar(text[position - 1]))
                position--;
            return position;
        }

        private int WordEndPosition(int position)
        {
            string text = Text;
            while (position >= 0 && position < text.Length && IsWordChar(text[position]))
                position++;
            return position;
        }

        public string GetWordFromPosition(int position)
        {
            if (position < 0 || position > TextLength)
                return "";
            int start = WordStartPosition(position, true);
            return GetTextRange(start, WordEndPosition(position) - start);
        }

        public string GetTextRange(int position, int length)
        {
            string text = Text;
            position = Math.Max(0, Math.Min(position, text.Length));
            return text.Substring(position, Math.Max(0, Math.Min(length, text.Length - position)));
        }

        public int GetCharAt(int position)
        {
            string text = Text;
            return position >= 0 && position < text.Length ? text[position] : 0;
        }

        public int GetColumn(int position)
        {
            string text = Text;
            int column = 0;
            for (int i = LineStart(LineFromPosition(position)); i < position; i++)
                column = text[i] == '\t' ? (column / TabWidth + 1) * TabWidth : column + 1;
            return column;
        }

        /// <summary>
        /// Only ()[]{} are matched, and every brace counts even inside strings or comments;
        /// Scintilla also matches angle brackets and skips braces whose style differs from the one
        /// at the position.
        /// </summary>
        public int BraceMatch(int position)
        {
            const string braces = "()[]{}";
            string text = Text;
            int kind = position >= 0 && position < text.Length ? braces.IndexOf(text[position]) : -1;
            if (kind < 0)
                return InvalidPosition;
            char open = braces[kind & ~1], close = braces[kind | 1];
            int step = (kind & 1) == 0 ? 1 : -1, depth = 0;
            for (int i = position; i >= 0 && i < text.Length; i += step)
            {
                if (text[i] == open)
                    depth += step;
                else if (text[i] == close)
                    depth -= step;
                if (depth == 0)
                    return i;
            }
            return InvalidPosition;
        }

        /// <summary>
        /// The search always runs forward over the ordered target and ignores SearchFlags;
        /// Scintilla searches backwards when TargetStart lies past TargetEnd and honours flags such
        /// as match case.
        /// </summary>
        public int SearchInTarget(string text)
        {
            string all = Text;
            int start = Math.Max(0, Math.Min(TargetStart, TargetEnd)), end = Math.Min(all.Length, Math.Max(TargetStart, TargetEnd));
            int pos = all.IndexOf(text, start, end - start, StringComparison.OrdinalIgnoreCase);
            if (pos >= 0)
            {
                TargetStart = pos;
                TargetEnd = pos + text.Length;
            }
            return pos;
        }

        /// <summary>
        /// Only SCI_GETLINEINDENTATION and SCI_SETLINEINDENTATION act here, with tabs fixed at four
        /// columns; any other message does nothing and returns zero, whereas ScintillaNET passes
        /// every message to the native control, whose tab width defaults to eight.
        /// </summary>
        public IntPtr DirectMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            int line = wParam.ToInt32(), start = LineStart(line), end = start, column = 0;
            string text = Text;
            for (; end < text.Length && (text[end] == ' ' || text[end] == '\t'); end++)
                column = text[end] == '\t' ? (column / TabWidth + 1) * TabWidth : column + 1;
            if (msg == 2127) // SCI_GETLINEINDENTATION
                return new IntPtr(column);
            if (msg == 2126) // SCI_SETLINEINDENTATION
            {
                int indent = Math.Max(0, lParam.ToInt32()), caret = CurrentPosition;
                string spaces = UseTabs ? new string('\t', indent / TabWidth) + new string(' ', indent % TabWidth) : new string(' ', indent);
                Select(start, end - start);
                SelectedText = spaces;
                Select(caret < start ? caret : caret >= end ? caret + spaces.Length - (end - start) : start + spaces.Length, 0);
            }
            return IntPtr.Zero;
        }

        public void CallTipShow(int position, string definition)
        {
            callTipStart = CurrentPosition;
            callTip.Text = definition;
            ShowPopup(callTip, position);
        }

        public void CallTipCancel()
        {
            callTip.Visible = false;
        }

        public void AutoCShow(int lenEntered, string itemList)
        {
            autoCStart = CurrentPosition - lenEntered;
            // A one-digit "?" image suffix is stripped and no image is shown, unlike Scintilla,
            // which draws the registered image; longer suffixes stay in the word.
            autoCWords = itemList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(w => w.Length > 2 && w[w.Length - 2] == '?' ? w.Substring(0, w.Length - 2) : w).ToArray();
            AutoCFilter();
        }

        private void AutoCFilter()
        {
            int caret = CurrentPosition;
            string prefix = caret >= autoCStart ? GetTextRange(autoCStart, caret - autoCStart) : "-";
            var comparison = AutoCIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string[] items = prefix.All(IsWordChar) ? autoCWords.Where(w => w.StartsWith(prefix, comparison)).ToArray() : new string[0];
            if (items.Length == 0)
            {
                autoCList.Visible = false;
                return;
            }
            autoCList.BeginUpdate();
            autoCList.Items.Clear();
            autoCList.Items.AddRange(items);
            autoCList.SelectedIndex = 0;
            autoCList.EndUpdate();
            autoCList.Size = new Size(200, Math.Min(items.Length, 8) * autoCList.ItemHeight + 4);
            ShowPopup(autoCList, autoCStart);
        }

        private void AutoCComplete()
        {
            string word = (string)autoCList.SelectedItem;
            autoCList.Visible = false;
            int end = CurrentPosition;
            while (AutoCDropRestOfWord && end < TextLength && IsWordChar((char)GetCharAt(end)))
                end++;
            Select(autoCStart, end - autoCStart);
            SelectedText = word;
            Focus();
        }

        private void ShowPopup(Control popup, int position)
        {
            if (Parent == null)
                return;
            if (popup.Parent != Parent)
                Parent.Controls.Add(popup);
            Point p = Parent.PointToClient(PointToScreen(GetPositionFromCharIndex(Math.Min(position, TextLength))));
            Size size = popup is Label ? popup.PreferredSize : popup.Size;
            int y = p.Y + Font.Height + 2;
            if (y + size.Height > Parent.ClientSize.Height)
                y = Math.Max(0, p.Y - size.Height - 2);
            popup.Location = new Point(Math.Max(0, Math.Min(p.X, Parent.ClientSize.Width - size.Width)), y);
            popup.Visible = true;
            popup.BringToFront();
        }

        /// <summary>
        /// InsertCheck fires only for typed characters here; Scintilla raises it for every
        /// insertion, including pasted and programmatic text.
        /// </summary>
        private void InsertTyped(string text, char typed)
        {
            SelectedText = "";
            var check = new InsertCheckEventArgs(SelectionStart, text);
            InsertCheck?.Invoke(this, check);
            SelectedText = check.Text;
            ScrollToCaret();
            CharAdded?.Invoke(this, new CharAddedEventArgs(typed));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                CallTipCancel();
            if (autoCList.Visible && !e.Control && !e.Alt)
            {
                int index = autoCList.SelectedIndex, count = autoCList.Items.Count;
                switch (e.KeyCode)
                {
                    case Keys.Up: index--; break;
                    case Keys.Down: index++; break;
                    case Keys.PageUp: index -= 8; break;
                    case Keys.PageDown: index += 8; break;
                    case Keys.Enter:
                    case Keys.Tab: AutoCComplete(); break;
                    case Keys.Escape: autoCList.Visible = false; break;
                    default: base.OnKeyDown(e); return;
                }
                autoCList.SelectedIndex = Math.Max(0, Math.Min(index, count - 1));
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || ReadOnly || (e.KeyChar != '\r' && char.IsControl(e.KeyChar)))
                return;
            e.Handled = true;
            if (e.KeyChar == '\r')
                InsertTyped("\r\n", '\n');
            else
                InsertTyped(e.KeyChar.ToString(), e.KeyChar);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (autoCList.Visible)
                AutoCFilter();
            RaiseUpdateUI();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            RaiseUpdateUI();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            autoCList.Visible = false;
            CallTipCancel();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            RaiseUpdateUI();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Location == mousePoint)
                return;
            mousePoint = e.Location;
            dwellTimer.Stop();
            // A MouseDwellTime of 10000000 still starts a timer here, so DwellStart fires after
            // that many milliseconds; in Scintilla that value turns dwell events off.
            dwellTimer.Interval = MouseDwellTime;
            dwellTimer.Start();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            dwellTimer.Stop();
            base.OnMouseLeave(e);
        }

        private void DwellTimer_Tick(object sender, EventArgs e)
        {
            dwellTimer.Stop();
            DwellStart?.Invoke(this, new DwellEventArgs(GetCharIndexFromPosition(mousePoint)));
        }

        /// <summary>
        /// UpdateUI follows only text changes, key releases and mouse releases here, not scrolling,
        /// which Scintilla also reports.
        /// </summary>
        private void RaiseUpdateUI()
        {
            if (callTip.Visible && CurrentPosition < callTipStart)
                CallTipCancel();
            UpdateUI?.Invoke(this, new UpdateUIEventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                dwellTimer.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ItemCollection<T> where T : new()
    {
        private readonly Dictionary<int, T> items = new Dictionary<int, T>();

        public T this[int index] => items.TryGetValue(index, out T item) ? item : (items[index] = new T());
    }

    public class LineCollection
    {
        private readonly Scintilla scintilla;

        internal LineCollection(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public int Count => scintilla.LineFromPosition(scintilla.TextLength) + 1;

        public Line this[int index] => new Line(scintilla, index);
    }

    public class Line
    {
        private readonly Scintilla scintilla;
        private readonly int index;

        internal Line(Scintilla scintilla, int index)
        {
            this.scintilla = scintilla;
            this.index = index;
        }

        public int Position => scintilla.LineStart(index);
        public int EndPosition => scintilla.LineStart(index + 1);
        public string Text => scintilla.GetTextRange(Position, EndPosition - Position);
    }

    public class Style
    {
        public const int Default = 32;

        public string Font { get; set; }
        public int Size { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }

        public static class Cpp
        {
            public const int Default = 0;
            public const int Comment = 1;
            public const int CommentLine = 2;
            public const int Number = 4;
            public const int Word = 5;
            public const int String = 6;
            public const int Character = 7;
            public const int Preprocessor = 9;
            public const int Operator = 10;
            public const int StringEol = 12;
            public const int Verbatim = 13;
            public const int CommentLineDoc = 15;
            public const int Word2 = 16;
        }
    }

    public class Margin
    {
        public int Width { get; set; }
        public MarginType Type { get; set; }
        public uint Mask { get; set; }
        public bool Sensitive { get; set; }
    }

    public class Marker
    {
        public const int FolderEnd = 25;
        public const int FolderOpenMid = 26;
        public const int FolderMidTail = 27;
        public const int FolderTail = 28;
        public const int FolderSub = 29;
        public const int Folder = 30;
        public const int FolderOpen = 31;
        public const uint MaskFolders = 0xFE000000;

        public MarkerSymbol Symbol { get; set; }
        public Color ForeColor { get; private set; }
        public Color BackColor { get; private set; }

        public void SetForeColor(Color color) => ForeColor = color;
        public void SetBackColor(Color color) => BackColor = color;
    }

    public class Indicator
    {
        public IndicatorStyle Style { get; set; }
        public bool Under { get; set; }
        public Color ForeColor { get; set; }
        public int OutlineAlpha { get; set; }
        public int Alpha { get; set; }
        public HashSet<int> Filled { get; } = new HashSet<int>();
    }

    public enum Lexer { Cpp = 3 }
    public enum MarginType { Symbol = 0 }
    public enum MarkerSymbol { VLine = 9, LCorner = 10, TCorner = 11, BoxPlus = 12, BoxPlusConnected = 13, BoxMinus = 14, BoxMinusConnected = 15 }
    public enum IndicatorStyle { StraightBox = 8 }

    [Flags]
    public enum AutomaticFold { Show = 1, Click = 2, Change = 4 }

    [Flags]
    public enum SearchFlags { None = 0 }

    public class CharAddedEventArgs : EventArgs
    {
        internal CharAddedEventArgs(int ch) { Char = ch; }
        public int Char { get; }
    }

    public class InsertCheckEventArgs : EventArgs
    {
        internal InsertCheckEventArgs(int position, string text) { Position = position; Text = text; }
        public int Position { get; }
        public string Text { get; set; }
    }

    public class DwellEventArgs : EventArgs
    {
        internal DwellEventArgs(int position) { Position = position; }
        public int Position { get; }
    }

    public class UpdateUIEventArgs : EventArgs
    {
    }
}
