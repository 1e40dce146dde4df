/*
 * An ANTLR error listener that turns parser syntax messages into rows of a results grid, with
 * localized text in place of the raw message where it can. SyntaxError sorts each message by
 * substrings of its text, pulls quoted tokens out of it, and hands the text and line number to
 * AddErrorToGrid, which adds nothing while the script dialog's _compile_updating_ui flag is false.
 */
using Antlr4.Runtime;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Configuracion
{
    public class valvarioCErrorListener : BaseErrorListener
    {
        /// <summary>
        /// The grid must have at least two columns: message text, then line number.
        /// </summary>
        System.Windows.Forms.DataGridView _grid_result;

        public valvarioCErrorListener(System.Windows.Forms.DataGridView grid_result)
        {
            _grid_result = grid_result;
        }

        public void AddErrorToGrid(string information, int line_number)
        {
            if (FormMain.dlgScript._compile_updating_ui == false)
                return;

            DataGridViewRow datagridview_row = new DataGridViewRow();
            datagridview_row.CreateCells(_grid_result);
            datagridview_row.Cells[0].Value = information;
            // Passing -1 leaves the line cell empty.
            if (line_number != -1)
                datagridview_row.Cells[1].Value = line_number.ToString();
            _grid_result.Rows.Add(datagridview_row);
        }

        public override void SyntaxError(System.IO.TextWriter output, IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            // The order of the checks matters: "mismatched input ... expecting" must be tested
            // before the plain "expecting" case, or it would get the generic text.
            if (msg.Contains("no viable alternative") || msg.Contains("extraneous"))
                AddErrorToGrid(Configuracion.Properties.Resources.Script_syntax_error, line);
            else if (msg.Contains("mismatched input") && msg.Contains("expecting"))
            {
                // Splitting "mismatched input 'x' expecting ';'" on apostrophes gives the found
                // token at index 1 and the expected one at index 3.
                string[] strings = msg.Split('\'');
                if(strings.Length >=4)
                    AddErrorToGrid(string.Format(Configuracion.Properties.Resources.Script_unexpected_token, strings[3], strings[1]), line);
                else
                    AddErrorToGrid(Configuracion.Properties.Resources.Script_syntax_error, line);
            }
            else if (msg.Contains("expecting")|| msg.Contains("missing"))
            {
                // For "missing ';' at 'x'", index 1 is the first quoted token, here ";".
                string[] strings = msg.Split('\'');
                AddErrorToGrid(string.Format(Configuracion.Properties.Resources.Script_Expecting_symbol, strings[1]), line);
            }
            else
                AddErrorToGrid(msg, line);
        }
    }
}
