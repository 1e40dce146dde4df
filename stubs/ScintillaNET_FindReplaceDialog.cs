// Stand-in for ScintillaNET_FindReplaceDialog (the find/replace and go-to dialogs for ScintillaNET 3.x). The
// dialogs really search the stand-in editor (next, previous, wrapping around, replace, replace all, incremental)
// and move its caret and selection; GoTo moves to a line number.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ScintillaNET;

namespace ScintillaNET_FindReplaceDialog
{
    public class FindReplace
    {
        public FindReplace(Scintilla scintilla)
        {
            Window = new FindReplaceDialog(scintilla);
        }

        public FindReplaceDialog Window { get; }

        public void ShowFind() => Window.Open(false, false);
        public void ShowReplace() => Window.Open(true, false);
        public void ShowIncrementalSearch() => Window.Open(false, true);
    }

    public class FindReplaceDialog : Form
    {
        private readonly Scintilla editor;
        private readonly TextBox findBox = new TextBox { Location = new Point(75, 10), Width = 200 };
        private readonly TextBox replaceBox = new TextBox { Location = new Point(75, 38), Width = 200 };
        private readonly Label replaceLabel = new Label { Text = "Replace:", Location = new Point(10, 41), AutoSize = true };
        /// <summary>
        /// Only case matching is offered here. The real dialog also has whole-word and
        /// regular-expression options.
        /// </summary>
        private readonly CheckBox matchCase = new CheckBox { Text = "Match case", Location = new Point(75, 66), AutoSize = true };
        private readonly Label status = new Label { Location = new Point(10, 100), AutoSize = true };
        private readonly Button replaceButton = new Button { Text = "Replace", Location = new Point(285, 66), Width = 100 };
        private readonly Button replaceAllButton = new Button { Text = "Replace All", Location = new Point(285, 94), Width = 100 };
        private bool incremental;
        private int anchor;

        internal FindReplaceDialog(Scintilla scintilla)
        {
            editor = scintilla;
            var findNextButton = new Button { Text = "Find Next", Location = new Point(285, 9), Width = 100 };
            var findPreviousButton = new Button { Text = "Find Previous", Location = new Point(285, 37), Width = 100 };
            findNextButton.Click += (s, e) => FindNext();
            findPreviousButton.Click += (s, e) => FindPrevious();
            replaceButton.Click += (s, e) => Replace();
            replaceAllButton.Click += (s, e) => ReplaceAll();
            findBox.TextChanged += FindBox_TextChanged;
            Controls.AddRange(new Control[] { new Label { Text = "Find:", Location = new Point(10, 13), AutoSize = true }, findBox, replaceLabel, replaceBox, matchCase, status, findNextButton, findPreviousButton, replaceButton, replaceAllButton });
            AcceptButton = findNextButton;
            ClientSize = new Size(395, 128);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            KeyPreview = true;
        }

        internal void Open(bool replace, bool incrementalSearch)
        {
            incremental = false;
            if (incrementalSearch)
            {
                anchor = editor.SelectionStart;
                findBox.Text = "";
            }
            else if (editor.SelectionLength > 0 && !editor.SelectedText.Contains("\n"))
                findBox.Text = editor.SelectedText;
            incremental = incrementalSearch;
            Text = replace ? "Replace" : incrementalSearch ? "Incremental Search" : "Find";
            replaceLabel.Visible = replaceBox.Visible = replaceButton.Visible = replaceAllButton.Visible = replace;
            status.Text = "";
            Form owner = editor.FindForm();
            if (Owner != owner)
                Owner = owner;
            Show();
            Activate();
            findBox.Focus();
            findBox.SelectAll();
        }

        public void FindNext()
        {
            Find(true);
        }

        public void FindPrevious()
        {
            Find(false);
        }

        private StringComparison Comparison => matchCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

        private bool Find(bool forward)
        {
            string what = findBox.Text, text = editor.Text;
            if (what.Length == 0)
            {
                if (!Visible)
                    Open(false, false);
                return false;
            }
            int pos;
            if (forward)
            {
                pos = text.IndexOf(what, Math.Min(editor.SelectionEnd, text.Length), Comparison);
                if (pos < 0)
                    pos = text.IndexOf(what, Comparison);
            }
            else
            {
                pos = editor.SelectionStart > 0 ? text.LastIndexOf(what, editor.SelectionStart - 1, Comparison) : -1;
                if (pos < 0 && text.Length > 0)
                    pos = text.LastIndexOf(what, text.Length - 1, Comparison);
            }
            status.Text = pos < 0 ? "\"" + what + "\" was not found." : "";
            if (pos < 0)
                return false;
            editor.Select(pos, what.Length);
            editor.ScrollToCaret();
            return true;
        }

        private void Replace()
        {
            if (findBox.Text.Length > 0 && string.Equals(editor.SelectedText, findBox.Text, Comparison))
                editor.SelectedText = replaceBox.Text;
            Find(true);
        }

        private void ReplaceAll()
        {
            string what = findBox.Text, text = editor.Text;
            var result = new StringBuilder();
            int count = 0, from = 0;
            for (int pos; what.Length > 0 && (pos = text.IndexOf(what, from, Comparison)) >= 0; from = pos + what.Length, count++)
                result.Append(text, from, pos - from).Append(replaceBox.Text);
            if (count > 0)
            {
                editor.Text = result.Append(text, from, text.Length - from).ToString();
                editor.Select(from + result.Length - text.Length, 0);
            }
            status.Text = count + " occurrence(s) replaced.";
        }

        private void FindBox_TextChanged(object sender, EventArgs e)
        {
            if (!incremental)
                return;
            editor.Select(anchor, 0);
            Find(true);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
                Hide();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }

    public class GoTo
    {
        private readonly Scintilla editor;

        public GoTo(Scintilla scintilla)
        {
            editor = scintilla;
        }

        public void ShowGoToDialog()
        {
            int count = editor.Lines.Count;
            using (var form = new Form { Text = "Go To Line", ClientSize = new Size(250, 90), FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent })
            {
                var number = new TextBox { Text = (editor.LineFromPosition(editor.CurrentPosition) + 1).ToString(), Location = new Point(10, 30), Width = 230 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(84, 60) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(165, 60) };
                form.Controls.AddRange(new Control[] { new Label { Text = "Line number (1 - " + count + "):", Location = new Point(10, 10), AutoSize = true }, number, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() == DialogResult.OK && int.TryParse(number.Text, out int line) && line >= 1 && line <= count)
                {
                    editor.GotoPosition(editor.Lines[line - 1].Position);
                    editor.Focus();
                }
            }
        }
    }
}
