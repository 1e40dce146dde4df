/*
 * Hosts a ScintillaNET editor for scripts in a C-like language, compiles them with an ANTLR lexer,
 * parser and tree listener, and reports results in a grid of message and line-number rows.
 * CompileScript reads the code from FormMain.configuration.script.code, not from the editor, so
 * callers copy the editor text there first. A successful walk replaces the constants, functions,
 * slaves and variable lists, which then feed autocompletion, call tips and the debug variable
 * dialog. The update, apply and toggle buttons raise public flags that this class never reads
 * back. Editor events add auto-indentation, brace matching, same-word highlighting and search
 * shortcuts.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using ScintillaNET;
using ScintillaNET_FindReplaceDialog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OwnerControls;

namespace Configuracion
{
    public class Script : UserControl
    {
        /// <summary>
        /// Set only after a successful compile from the compile-and-apply button, and cleared by
        /// OnlineMode; nothing in this class reads it.
        /// </summary>
        public bool apply_script;
        public bool is_running;
        /// <summary>
        /// Raised by the toggle button and never cleared here; is_running is what
        /// UpdateScriptExecutionState displays.
        /// </summary>
        public bool toggle_execution;
        /// <summary>
        /// One listener instance is created in the constructor and reused by every compile; it
        /// writes into grid_result and the editor it was given.
        /// </summary>
        public valvarioCListener listener;

        /// <summary>
        /// These lists are replaced by the listener's lists on each successful walk, so they refer
        /// to the listener's own list objects afterwards.
        /// </summary>
        public List<Constant> constants = new List<Constant>();
        public List<Function> functions = new List<Function>();
        public List<Slave> slaves = new List<Slave>();
        public List<Variable> general_variables = new List<Variable>();

        public ScintillaNET_FindReplaceDialog.FindReplace scintillaFindReplace;
        public DebugVariables dlgVariablesMap = new DebugVariables();

        /// <summary>
        /// Starts true, so an update is already requested before the button is ever pressed; this
        /// class only ever sets it to true.
        /// </summary>
        public bool update_script = true;
        /// <summary>
        /// Reset to zero at the start of every compile and compared with Mapa.MAX_TASKS after the
        /// walk.
        /// </summary>
        public int _task_count;
        /// <summary>
        /// Not reset by CompileScript; it is read after the walk for the size limit and the
        /// assembly progress bar.
        /// </summary>
        public int _assembly_length;
        /// <summary>
        /// Copied from the update_ui argument of the latest compile; while false, AddErrorToGrid
        /// adds nothing and the progress bars and the grid are left alone.
        /// </summary>
        public bool _compile_updating_ui = true;

        /// <summary>
        /// Sets up C++ lexer colouring, the margins, folding, the images used by autocompletion and
        /// the brace styles, then creates the find/replace helper and the listener on the finished
        /// editor.
        /// </summary>
        public Script()
        {
            InitializeComponent();

            text_code.StyleResetDefault();
            text_code.Styles[Style.Default].Font = "Courier New";
            text_code.Styles[Style.Default].Size = 10;
            text_code.Styles[Style.Cpp.Default].ForeColor = Color.Silver;
            text_code.Styles[Style.Cpp.Comment].ForeColor = Color.Green;
            text_code.Styles[Style.Cpp.CommentLine].ForeColor = Color.Green;
            text_code.Styles[Style.Cpp.CommentLineDoc].ForeColor = Color.Green;
            text_code.Styles[Style.Cpp.Number].ForeColor = Color.Orange;
            text_code.Styles[Style.Cpp.Word].ForeColor = Color.Teal;
            text_code.Styles[Style.Cpp.Word2].ForeColor = Color.Blue;
            text_code.Styles[Style.Cpp.String].ForeColor = Color.Gray;
            text_code.Styles[Style.Cpp.Character].ForeColor = Color.Black;
            text_code.Styles[Style.Cpp.Verbatim].ForeColor = Color.Black;
            text_code.Styles[Style.Cpp.StringEol].BackColor = Color.Pink;            
            text_code.Styles[Style.Cpp.Operator].ForeColor = Color.Black;
            text_code.Styles[Style.Cpp.Preprocessor].ForeColor = Color.Black;

            text_code.Lexer = ScintillaNET.Lexer.Cpp;
            // Image indices 0 to 3 match the ?0 to ?3 suffixes appended to autocompletion entries
            // in GetAutocompleteList.
            text_code.RegisterRgbaImage(0, Properties.Resources.vartype);
            text_code.RegisterRgbaImage(1, Properties.Resources.genvar);
            text_code.RegisterRgbaImage(2, Properties.Resources.sysvar);
            text_code.RegisterRgbaImage(3, Properties.Resources.function);
            // Hovering one second raises DwellStart, which shows a call tip for the word under the
            // mouse.
            text_code.MouseDwellTime = 1000;

            //Show line numbers margin
            text_code.Margins[0].Width = 35;
            //Hide Fold margin
            text_code.Margins[1].Width = 0;

            // Instruct the lexer to calculate folding
            text_code.SetProperty("fold", "1");
            // Compact folding also folds blank lines that follow a block.
            text_code.SetProperty("fold.compact", "1");

            // Configure a margin to display folding symbols
            text_code.Margins[2].Type = MarginType.Symbol;
            text_code.Margins[2].Mask = Marker.MaskFolders;
            // Must be sensitive for AutomaticFold.Click to receive clicks on the fold symbols.
            text_code.Margins[2].Sensitive = true;
            text_code.Margins[2].Width = 20;

            // Set colors for all folding markers
            for (int i = 25; i <= 31; i++)
            {
                // Markers 25 to 31 are Scintilla's folder markers, the same ones configured with
                // symbols just below.
                text_code.Markers[i].SetForeColor(SystemColors.ControlLightLight);
                text_code.Markers[i].SetBackColor(SystemColors.ControlDark);
            }

            // Configure folding markers with respective symbols
            text_code.Markers[Marker.Folder].Symbol = MarkerSymbol.BoxPlus;
            text_code.Markers[Marker.FolderOpen].Symbol = MarkerSymbol.BoxMinus;
            text_code.Markers[Marker.FolderEnd].Symbol = MarkerSymbol.BoxPlusConnected;
            text_code.Markers[Marker.FolderMidTail].Symbol = MarkerSymbol.TCorner;
            text_code.Markers[Marker.FolderOpenMid].Symbol = MarkerSymbol.BoxMinusConnected;
            text_code.Markers[Marker.FolderSub].Symbol = MarkerSymbol.VLine;
            text_code.Markers[Marker.FolderTail].Symbol = MarkerSymbol.LCorner;

            // Enable automatic folding
            text_code.AutomaticFold = (AutomaticFold.Show | AutomaticFold.Click | AutomaticFold.Change);

            // Hide unused margin
            text_code.Margins[3].Width = 0;

            // Set keywords
            text_code.SetKeywords(1, "if else while for int uint long ulong float alias as const calendar telemetry attribute shared static task slave query");

            // Style 34 is Scintilla's brace-highlight style, used by BraceHighlight in
            // Text_code_UpdateUI.
            text_code.Styles[34].BackColor = System.Drawing.Color.LightGray;
            text_code.Styles[34].ForeColor = System.Drawing.Color.BlueViolet;

            // Style 35 is Scintilla's unmatched-brace style, used by BraceBadLight.
            text_code.Styles[35].ForeColor = System.Drawing.Color.Red;

            scintillaFindReplace = new ScintillaNET_FindReplaceDialog.FindReplace(text_code);

            listener = new valvarioCListener(grid_result, text_code);
        }

        /// <summary>
        /// Enables the buttons that need a connection, shows a grey "--" state when offline, and in
        /// both modes empties the variable dialog and the result grid and drops any pending apply
        /// request.
        /// </summary>
        public void OnlineMode(bool online)
        {
            button_compile_and_apply.Enabled = online;
            button_update.Enabled = online;
            button_toggle_execution.Enabled = online;

            if (!online)
            {
                label_state.Text = "--";
                label_state.BackColor = Color.Gray;
            }

            dlgVariablesMap.ClearVariables();
            grid_result.Rows.Clear();
            apply_script = false;
        }

        public void ConfigToUI_Script(bool popup_error)
        {
            // Compiles with UI updates and without ignoring parse errors, so when it fails the
            // first grid row is also selected in the editor.
            text_code.Text = FormMain.configuration.script.code;
            CompileScript(false, popup_error, true);            
        }

        /// <summary>
        /// Copies the editor text into the configuration before checking its size, so the stored
        /// code changes even when false is returned.
        /// </summary>
        public bool UIToConfig_Script(bool alerts)
        {
            // Almacenamos el código del script en configuration
            FormMain.configuration.script.code = text_code.Text;

            // Verificamos que el texto no sea demasiado largo
            if (FormMain.CompressString(FormMain.configuration.script.code).Length > 8000)
            {
                if (alerts)
                    MessageBox.Show(Properties.Resources.Script_text_too_long, Properties.Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only updates the button caption and the state label; is_running itself is set outside
        /// this class.
        /// </summary>
        public void UpdateScriptExecutionState()
        {
            if (is_running)
            {
                button_toggle_execution.Text = Properties.Resources.Script_stop;
                label_state.Text = Properties.Resources.Script_running;
                label_state.BackColor = Color.FromArgb(60, 201, 131);
            }
            else
            {
                button_toggle_execution.Text = Properties.Resources.Script_run;
                label_state.Text = Properties.Resources.Script_stopped;
                label_state.BackColor = Color.Red;
            }
        }
        public void FocusText()
        {
            text_code.Focus();
        }
        public void ShowMaximizeButton(bool visible)
        {
            button_maximize.Visible = visible;
        }
        private void Button_compile_Click(object sender, EventArgs e)
        {
            if (!UIToConfig_Script(true))
                return;

            // A compile without an apply request; apply_script is left as it was.
            CompileScript(false, true, true);
        }

        private void Button_compile_and_apply_Click(object sender, EventArgs e)
        {
            if (!UIToConfig_Script(true))
                return;

            // apply_script is raised only when both the size check and the compile succeed.
            if (!CompileScript(false, true, true))
                return;

            apply_script = true;
        }

        private void Button_update_Click(object sender, EventArgs e)
        {
            update_script = true;
        }
        private void Button_toggle_execution_Click(object sender, EventArgs e)
        {
            toggle_execution = true;
        }
        /// <summary>
        /// Parses the configured code, walks the tree with the shared listener, checks program size
        /// and task count, and on success fills the progress bars, the debug dialog and an assembly
        /// listing file. It returns false on any error row while updating the UI. With
        /// ignore_parse_errors false, the first grid row is double-clicked programmatically so the
        /// editor jumps to the first error line. Exceptions other than ParseCanceledException
        /// propagate to the caller.
        /// </summary>
        public bool CompileScript(bool ignore_parse_errors, bool popup_error, bool update_ui)
        {
            _compile_updating_ui = update_ui;

            // Limpiamos la interfaz
            if (_compile_updating_ui)
            {
                progress_asm.Value = 0;
                progress_asm.Text = "";

                progress_variables.Value = 0;
                progress_variables.Text = "";

                progress_code.Value = 0;
                progress_code.Text = "";

                grid_result.Rows.Clear();
            }

            _task_count = 0;

            try
            {
                valvarioCParser parser = new valvarioCParser(new CommonTokenStream(new valvarioCLexer(new AntlrInputStream(new StringReader(FormMain.configuration.script.code)))));
                valvarioCErrorListener error_listener = new valvarioCErrorListener(grid_result);

                parser.RemoveErrorListeners();
                parser.AddErrorListener(error_listener);
                // The default strategy recovers from syntax errors and keeps parsing, so all
                // syntax errors reach the error listener in one pass.
                parser.ErrorHandler = new DefaultErrorStrategy();
                valvarioCParser.ProgramContext tree = parser.program();

                // Parse errors are detected only through rows written to the grid by the error
                // listener, which writes none (and the grid keeps older rows) without UI updates.
                if (_compile_updating_ui && grid_result.Rows.Count > 0)
                {
                    if (ignore_parse_errors == false)
                        Grid_result_CellDoubleClick(null, new DataGridViewCellEventArgs(0, 0));
                    if (popup_error)
                        MessageBox.Show(Properties.Resources.Script_error_compiling, Properties.Resources.Global_error);
                    return false;
                }

                // The listener fills its lists, and the walk also produces the data read below,
                // including the asm list written to the listing file.
                ParseTreeWalker.Default.Walk(listener, tree);
                constants = listener.constants;
                functions = listener.functions;
                slaves = listener.slaves;
                general_variables = listener.general_variables;

                // Limite de tamaño del programa
                if (_assembly_length > 8000)
                    AddErrorToGrid(Properties.Resources.Script_insufficient_program_memory, -1);

                // Limite de tasks
                if (_task_count > Mapa.Mapa.MAX_TASKS)
                    AddErrorToGrid(string.Format(Properties.Resources.Script_max_tasks_reached, Mapa.Mapa.MAX_TASKS), -1);

                // Size and task-count errors added just above are detected here the same way as
                // parse errors, by the grid having rows.
                if (_compile_updating_ui && grid_result.Rows.Count > 0)
                {
                    if (ignore_parse_errors == false)
                        Grid_result_CellDoubleClick(null, new DataGridViewCellEventArgs(0, 0));
                    if (popup_error)
                        MessageBox.Show(Properties.Resources.Script_error_compiling, Properties.Resources.Global_error);
                    return false;
                }
                // Added only when the UI is being updated, because AddErrorToGrid returns early
                // otherwise.
                AddErrorToGrid(Properties.Resources.Script_compile_success, -1);        
                
                if (_compile_updating_ui)
                {
                    // Rows over the limit returned false earlier, so this stays within 0–100; for
                    // example, a length of 2000 gives 2000 * 100 / 8000 = 25 percent.
                    progress_asm.Value = (_assembly_length * 100) / 8000;
                    progress_asm.Text = progress_asm.Value.ToString() + "%";

                    progress_variables.Value = listener.variablesMemoryUsePercentage;
                    progress_variables.Text = progress_variables.Value.ToString() + "%";

                    progress_code.Value = (FormMain.CompressString(FormMain.configuration.script.code).Length * 100) / 8000;
                    progress_code.Text = progress_code.Value.ToString() + "%";

                    // Pasa la lista de variables
                    dlgVariablesMap.CrearVariablesDebug(general_variables);
                }
                // The text of this row is matched in Grid_result_CellDoubleClick to open the
                // variables dialog.
                AddErrorToGrid(Properties.Resources.Script_see_map, -1);

                // Imprimimos el código ensamblador
                string script_dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Valvario");
                // Creates the folder under the user's application data if it is missing; it does
                // nothing when the folder exists.
                Directory.CreateDirectory(script_dir);

                StreamWriter w = System.IO.File.CreateText(Path.Combine(script_dir, "asm.txt"));
                w.AutoFlush = true;
                int index = 0;
                // Each line holds the byte offset, up to four hex bytes and the instruction text;
                // the offset grows by each instruction's length, so lengths 1 and 3 give offsets 0
                // and 1 and a final count of 4.
                foreach (Instruction i in FormMain.configuration.script.asm)
                {
                    string data = i.byte0.ToString("X2");
                    if (i.length > 1) data += " " + i.byte1.ToString("X2");
                    if (i.length > 2) data += " " + i.byte2.ToString("X2");
                    if (i.length > 3) data += " " + i.byte3.ToString("X2");
                    w.WriteLine(string.Format("{0,-6}{1,-14}{2, -50}", index.ToString(), data, i.text));
                    index += i.length;
                }
                // The printed count is the sum of the instruction lengths, the same offset that
                // would follow the last instruction.
                w.WriteLine("Instruction count = " + index.ToString());
                w.Close();

                return true;
            }
            catch (ParseCanceledException)
            {
                AddErrorToGrid(Properties.Resources.Script_error_compiling, -1);
                return false;
            }
        }
        /// <summary>
        /// Adds a message row with a 1-based line number in the second column, or an empty second
        /// cell when line_number is -1, which is how general messages are marked.
        /// </summary>
        public void AddErrorToGrid(string information, int line_number)
        {
            if (!_compile_updating_ui)
                return;

            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(grid_result);
            row.Cells[0].Value = information;
            if (line_number != -1)
                row.Cells[1].Value = line_number.ToString();
            grid_result.Rows.Add(row);
        }
        /// <summary>
        /// Runs after each typed character: closes or shows call tips around parentheses and
        /// commas, offers autocompletion after letters, and pulls a lone closing brace back by one
        /// indentation step.
        /// </summary>
        private void Text_code_CharAdded(object sender, CharAddedEventArgs e)
        {
            int caret_pos = text_code.CurrentPosition;

            // The true flag limits the word start to word characters, so last_word is the run of
            // word characters just before the caret.
            int start_pos = text_code.WordStartPosition(caret_pos, true);
            string last_word = text_code.GetTextRange(start_pos, caret_pos - start_pos);

            // Es cierto cuando el char insertado es )
            if (e.Char == 41)
            {
                text_code.CallTipCancel();
            }
            // Es cierto cuando el char insertado es (
            else if (e.Char == 40)
            {
                string text = text_code.GetWordFromPosition(caret_pos - 1);
                string text_call_tip = GetCallTipText(text);
                if (text_call_tip.Length > 0)
                    text_code.CallTipShow(caret_pos, text_call_tip);
            }
            // Es cierto cuando el char insertado es ,
            else if (e.Char == 44)
            {
                // Finds the nearest '(' before the comma so that the call tip of the function
                // being called is shown again while arguments are typed.
                int index_parentesis = text_code.Text.LastIndexOf('(', caret_pos - 1);
                if (index_parentesis != -1)
                {
                    string text = text_code.GetWordFromPosition(index_parentesis - 1);
                    string text_call_tip = GetCallTipText(text);
                    if (text_call_tip.Length > 0)
                        text_code.CallTipShow(caret_pos, text_call_tip);
                }
            }

            if (last_word.Length > 0)
            {
                if (char.IsLetter((char)e.Char))
                    ManageAutocomplete(last_word);
            }

            // Reacomodar la indentación de la última línea de forma automatica
            if (e.Char == '}')
            {
                // Identificar la línea actual o la última línea modificada
                int line = text_code.LineFromPosition(text_code.CurrentPosition);

                // Verificar si la línea debe mantener la indentación actual
                if (text_code.Lines[line].Text.Trim() == "}")
                {
                    // Ajustar la indentación de la línea actual
                    SetIndent(text_code, line, GetIndent(text_code, line) - 4);
                }
            }
        }
        /// <summary>
        /// Runs before text is inserted: when the insert ends a line, the new line gets the current
        /// line's leading spaces and tabs, plus one tab if the current line ends with an opening
        /// brace. For example, Enter after "\tif (x) {" inserts the line break followed by two
        /// tabs.
        /// </summary>
        private void Text_code_InsertCheck(object sender, InsertCheckEventArgs e)
        {
            // Add indentation if inserted char is a newline
            if (e.Text.EndsWith("\r") || e.Text.EndsWith("\n"))
            {
                var curLine = text_code.Lines[text_code.LineFromPosition(text_code.CurrentPosition)];
                var curLineStart = curLine.Position;
                var curLineEnd = e.Position;
                var curLineText = text_code.GetTextRange(curLineStart, curLineEnd - curLineStart);
                var indentPrefix = Regex.Match(curLineText, @"^[ \t]*");
                e.Text += indentPrefix.Value;
                if (Regex.IsMatch(curLineText, @"{\s*$"))
                    e.Text += '\t';
            }
        }
        /// <summary>
        /// Decides from the word being typed whether to show autocompletion and which categories to
        /// include; the length passed to AutoCShow is the number of characters already typed, which
        /// Scintilla replaces when an entry is chosen.
        /// </summary>
        private void ManageAutocomplete(string text)
        {
            string text_aux = text.Replace(" ", "");
            text_aux = text_aux.Replace("\t", "");
            int len = text_aux.Length;

            int caret_pos = text_code.CurrentPosition;

            int start_pos = text_code.WordStartPosition(caret_pos, true);
            int len_entered = caret_pos - start_pos;

            // A single character means the start of a new word, so every category is offered.
            if (len == 1)
            {
                text_code.AutoCShow(len_entered, GetAutocompleteList(true, true, true, true));
                return;
            }
            else if (len < 2)
                return;

            // Existe un símbolo
            // Ejemplo de casos con símbolos a chequear: i = q...  o  i+q... , estos últimos casos no son iguales donde hay que manejar con cuidado el "+"
            // para evitar que se abra el autocompletado en la segunda expresión. Por eso se omiten los casos como "+q" con la comparación de abajo.
            if (IsValidSymbol(text_aux[len - 2]))
            {
                // La letra que insertamos anteriormente no es complemento de alguna variable, por ejemplo sin este check i = if
                if (text_aux[len - 2] == ',' && !text_aux.Contains("("))
                    return;

                text_code.AutoCShow(len_entered, GetAutocompleteList(true, true, false, true));
                return;
            }

            // Enlace con literal tipo string (ocurre al enlazar por ej: modbus_rs485_ext1 as <modbus rtu>)
            len = text.Length;
            // For text "x as m" the length is 6 and Substring(1, 4) is " as ", so only general and
            // system variables are offered after the binding keyword.
            if (len >= 5)
            {
                if (text.Substring(len - 5, 4) == " as ")
                {
                    text_code.AutoCShow(len_entered, GetAutocompleteList(true, true, false, false));
                    return;
                }
            }
        }
        /// <summary>
        /// True when the character is an operator, comma or opening bracket after which a new
        /// operand can start.
        /// </summary>
        private bool IsValidSymbol(char symbol)
        {
            if ("=+-*/&|^!~,([><".IndexOf(symbol) == -1)
                return false;
            return true;
        }
        /// <summary>
        /// Builds the space-separated, sorted list that AutoCShow expects, each entry tagged with
        /// ?N to pick one of the images registered in the constructor. Including general variables
        /// copies the editor text into the configuration and runs a silent compile, which refreshes
        /// the variable lists and rewrites the assembly listing file. Constants are taken from the
        /// previous compile, before that silent compile replaces the lists.
        /// </summary>
        private string GetAutocompleteList(bool include_general_variables, bool include_system_variables, bool include_data_types, bool include_functions)
        {
            List<string> lista = new List<string>();

            string text;
            if (include_general_variables)
            {
                FormMain.configuration.script.code = text_code.Text;

                try
                {
                    foreach (Constant c in constants)
                        lista.Add(c.name + "?1");

                    // Necesario para obtener las variables declaradas en el día
                    CompileScript(true, false, false);

                    foreach (Variable variable in general_variables)
                        lista.Add(variable.name + "?1");
                }
                catch
                {
                    // Nada por aquí
                }
            }

            if (include_system_variables)
            {
                foreach (Variable variable in valvarioCListener.system_variables)
                    lista.Add(variable.name + "?2");

                // Variables system que no existen en el const System_var_type en valvarioCListener porque son enum o strings literales
                lista.Add("modbus_rs485_ext1?0");
                lista.Add("modbus_rs485_ext2?0");
                lista.Add("gavin_rs485_ext1?0");
                lista.Add("gavin_rs485_ext2?0");
                lista.Add("ble?0");
                lista.Add("modbus_wifi?0");
                lista.Add("modbus_modem?0");
                lista.Add("sdi12_ext1?0");
                lista.Add("sdi12_ext2?0");
                lista.Add("big_endian?0");
                lista.Add("little_endian?0");
                lista.Add("coils?0");
                lista.Add("inputs?0");
                lista.Add("input_registers?0");
                lista.Add("holding_registers?0");
                lista.Add("efento?0");
                lista.Add("sdi12?0");
                lista.Add("fuellevel?0");                
            }

            if (include_data_types)
            {
                lista.Add("int?0");
                lista.Add("uint?0");
                lista.Add("long?0");
                lista.Add("ulong?0");
                lista.Add("float?0");
                lista.Add("const?0");
                lista.Add("alias?0");
                lista.Add("calendar?0");
                lista.Add("telemetry?0");
                lista.Add("attribute?0");
                lista.Add("shared?0");
                lista.Add("static?0");
            }

            if (include_functions)
            {
                foreach (Function function in functions)
                    lista.Add(function.name + "?3");

                lista.Add("slave?0");
                lista.Add("query?0");
            }

            // Ordenar la lista
            lista.Sort();

            text = "";
            foreach (string item in lista)
                text += item + " ";

            return text;
        }        
        private void Text_code_DwellStart(object sender, DwellEventArgs e)
        {
            string text = text_code.GetWordFromPosition(e.Position);
            string text_call_tip = GetCallTipText(text);
            if (text_call_tip.Length > 0)
                text_code.CallTipShow(e.Position, text_call_tip);
        }
        /// <summary>
        /// Returns the tooltip of a compiled function with that name first, so such a function
        /// takes precedence over the built-in slave and query texts; an empty string means no tip,
        /// which callers test by length.
        /// </summary>
        private string GetCallTipText(string text)
        {
            // Comprobar si es una función
            foreach (Function function in functions)
            {
                if (text == function.name)
                    return function.tooltip;
            }

            // Comprobar si es slave
            if (text == "slave")
                return "slave(modbus_rs485_ext1, slave_id, polling_period [seconds], little_endian/big_endian)" + 
                        "\nslave(modbus_rs485_ext2, slave_id, polling_period [seconds], little_endian/big_endian)" +
                        "\nslave(modbus_wifi, \"ip\", port, slave_id, polling_period [seconds], little_endian/big_endian)" +
                        "\nslave(modbus_modem, \"ip\", port, slave_id, polling_period [seconds], little_endian/big_endian)" +
                        "\nslave(ble, \"mac\", timeout)" +
                        "\nslave(sdi12_ext1, \"address\", polling_period [seconds])" +
                        "\nslave(sdi12_ext2, \"address\", polling_period [seconds])";

            // Comprobar si es query
            if (text == "query")
                return "query(coils, address, r/w)" + 
                    "\nquery(inputs, address)" +
                    "\nquery(input_registers, address)" +
                    "\nquery(holding_registers, address, r/w)" +
                    "\nquery(efento, temperature/humidity/pressure/iaq/onoff)" +
                    "\nquery(sdi12, index)";

            return "";
        }        
        /// <summary>
        /// Besides user double-clicks, this is called with row 0 after a failed compile to jump to
        /// the first reported error; header clicks give a negative row index and are ignored.
        /// </summary>
        private void Grid_result_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Es click en el cuerpo de los encabezados?
            if (e.RowIndex < 0)
                return;

            // Abrir window variables
            if ((string)grid_result[0, e.RowIndex].Value == Properties.Resources.Script_see_map)
            {
                dlgVariablesMap.Show();
                dlgVariablesMap.Visible = true;
                dlgVariablesMap.BringToFront();
                return;
            }

            // Bajar una linea para que el usuario cuente a partir de cero
            if (grid_result[1, e.RowIndex].Value != null)
            {
                int line = Convert.ToInt16(grid_result[1, e.RowIndex].Value) - 1;
                if (line < 0) line = 0;
                SelectLine(line);
            }
        }

        /// <summary>
        /// Ignores lines outside the document; otherwise scrolls to the line and selects it from
        /// its start to its end.
        /// </summary>
        private void SelectLine(int line)
        {
            if (line >= text_code.Lines.Count || line < 0)
                return;

            // Mover el foco del script hacia la linea de error
            text_code.GotoPosition(text_code.Lines[line].Position);

            // Cambiarle el color para destacarla
            text_code.SelectionStart = text_code.Lines[line].Position;
            text_code.SelectionEnd = text_code.Lines[line].EndPosition;
        }

        /// <summary>
        /// Assumes the control sits directly in a Form, since Parent is cast to Form before closing
        /// it.
        /// </summary>
        private void Button_maximize_Click(object sender, EventArgs e)
        {
            // Evitar que se intente mostrar la ventana (Window) del Find when in non-modal mode cuando la ventana ya se cerró
            scintillaFindReplace.Window.Hide();

            ((Form)Parent).Close();
        }

        /// <summary>
        /// Caret position at the previous UpdateUI event, used to redo brace matching only when the
        /// caret moves.
        /// </summary>
        int last_caret_pos;
        private void Text_code_UpdateUI(object sender, UpdateUIEventArgs e)
        {
            int caret_pos = text_code.CurrentPosition;

            // Has the caret changed position?
            if (last_caret_pos != caret_pos)
            {
                last_caret_pos = caret_pos;
                var bracePos1 = -1;
                var bracePos2 = -1;

                // Is there a brace to the left or right?
                if (caret_pos > 0 && IsBrace(text_code.GetCharAt(caret_pos - 1)))
                    bracePos1 = (caret_pos - 1);
                else if (IsBrace(text_code.GetCharAt(caret_pos)))
                    bracePos1 = caret_pos;

                if (bracePos1 >= 0)
                {
                    // Find the matching brace
                    bracePos2 = text_code.BraceMatch(bracePos1);
                    if (bracePos2 == Scintilla.InvalidPosition)
                    {
                        text_code.BraceBadLight(bracePos1);
                        text_code.HighlightGuide = 0;
                    }
                    else
                    {
                        text_code.BraceHighlight(bracePos1, bracePos2);
                        text_code.HighlightGuide = text_code.GetColumn(bracePos1);
                    }
                }
                else
                {
                    // Turn off brace matching
                    text_code.BraceHighlight(Scintilla.InvalidPosition, Scintilla.InvalidPosition);
                    text_code.HighlightGuide = 0;
                }
            }

            // Highlights only when the selection is exactly the word at its start; any other
            // selection, or a plain caret, clears the highlight.
            if (text_code.GetWordFromPosition(text_code.SelectionStart) == text_code.SelectedText)
            {
                HighlightWord(text_code.SelectedText);
                return;
            }

            HighlightWord("");
        }
        /// <summary>
        /// Clears indicator 8 over the whole document, then, for non-empty text, marks every
        /// occurrence that is a whole word, so selecting "i" does not mark the "i" inside "if".
        /// </summary>
        private void HighlightWord(string text)
        {
            // Remove all uses of our indicator
            text_code.IndicatorCurrent = 8;
            text_code.IndicatorClearRange(0, text_code.TextLength);

            // Highlight the current word
            if (!string.IsNullOrEmpty(text))
            {
                text_code.Indicators[8].Style = IndicatorStyle.StraightBox;
                text_code.Indicators[8].Under = true;
                text_code.Indicators[8].ForeColor = Color.FromArgb(155, 255, 155);
                text_code.Indicators[8].OutlineAlpha = 255;
                text_code.Indicators[8].Alpha = 255;

                this.text_code.TargetStart = 0;
                this.text_code.TargetEnd = text_code.TextLength;
                this.text_code.SearchFlags = SearchFlags.None;
                while (this.text_code.SearchInTarget(text) != -1)
                {
                    if (text_code.GetWordFromPosition(text_code.TargetStart) == text)
                    {
                        // Mark the search results with the current indicator
                        text_code.IndicatorFillRange(text_code.TargetStart, text_code.TargetEnd - text_code.TargetStart);
                    }

                    // Search the remainder of the document
                    text_code.TargetStart = text_code.TargetEnd;
                    text_code.TargetEnd = text_code.TextLength;
                }
            }
        }
        /// <summary>
        /// Takes the int returned by GetCharAt and compares it with the six bracket characters.
        /// </summary>
        private static bool IsBrace(int c)
        {
            switch (c)
            {
                case '(':
                case ')':
                case '[':
                case ']':
                case '{':
                case '}':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Delegates to the shared listener so callers outside this control use the same address
        /// logic as compilation.
        /// </summary>
        public int GetFirstFreeAddress(List<Variable> variable_list)
        {
            return listener.GetFirstFreeAddress(variable_list);
        }

        public void UpdateSystemVariables()
        {
            listener.UpdateSystemVariables();
        }
        /// <summary>
        /// Sends the native Scintilla message directly; indentation is measured in columns, not in
        /// tab characters.
        /// </summary>
        private void SetIndent(Scintilla scin, int line, int indent)
        {
            const int SCI_SETLINEINDENTATION = 2126;
            scin.DirectMessage(SCI_SETLINEINDENTATION,
                               new IntPtr(line),
                               new IntPtr(indent));
        }
        private int GetIndent(Scintilla scin, int line)
        {
            const int SCI_GETLINEINDENTATION = 2127;
            return scin.DirectMessage(SCI_GETLINEINDENTATION,
                               new IntPtr(line),
                               new IntPtr(0)).ToInt32();
        }
        /// <summary>
        /// Shift+F3 is tested before plain F3 because the plain F3 branch ignores modifiers;
        /// SuppressKeyPress keeps the editor from also handling the shortcut.
        /// </summary>
        private void Text_code_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F)
            {
                scintillaFindReplace.ShowFind();
                e.SuppressKeyPress = true;
            }
            else if (e.Shift && e.KeyCode == Keys.F3)
            {
                scintillaFindReplace.Window.FindPrevious();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.F3)
            {
                scintillaFindReplace.Window.FindNext();
                e.SuppressKeyPress = true;
            }
            else if (e.Control && e.KeyCode == Keys.H)
            {
                scintillaFindReplace.ShowReplace();
                e.SuppressKeyPress = true;
            }
            else if (e.Control && e.KeyCode == Keys.I)
            {
                scintillaFindReplace.ShowIncrementalSearch();
                e.SuppressKeyPress = true;
            }
            else if (e.Control && e.KeyCode == Keys.G)
            {
                GoTo MyGoTo = new GoTo((ScintillaNET.Scintilla)sender);
                MyGoTo.ShowGoToDialog();
                e.SuppressKeyPress = true;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_compile;
        private System.Windows.Forms.DataGridView grid_result;
        private ColorProgressBar.ColorProgressBar progress_asm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ColorProgressBar.ColorProgressBar progress_variables;
        private System.Windows.Forms.Button button_update;
        private System.Windows.Forms.Button button_compile_and_apply;
        private System.Windows.Forms.Button button_toggle_execution;
        private System.Windows.Forms.Label label_state;
        private OwnerControls.BitmapButton button_maximize;
        private System.Windows.Forms.Label label3;
        private ColorProgressBar.ColorProgressBar progress_code;
        private ScintillaNET.Scintilla text_code;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;

        /// <summary>
        /// Disposes the designer components container before the base control's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: creates the controls, applies localized layout resources, and attaches
        /// the handlers for the buttons, the result grid and the editor's character, dwell, insert,
        /// update and key events.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Script));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button_compile = new System.Windows.Forms.Button();
            this.grid_result = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_update = new System.Windows.Forms.Button();
            this.button_compile_and_apply = new System.Windows.Forms.Button();
            this.button_toggle_execution = new System.Windows.Forms.Button();
            this.label_state = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.text_code = new ScintillaNET.Scintilla();
            this.progress_code = new ColorProgressBar.ColorProgressBar();
            this.button_maximize = new OwnerControls.BitmapButton();
            this.progress_variables = new ColorProgressBar.ColorProgressBar();
            this.progress_asm = new ColorProgressBar.ColorProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.grid_result)).BeginInit();
            this.SuspendLayout();
            // 
            // button_compile
            // 
            resources.ApplyResources(this.button_compile, "button_compile");
            this.button_compile.Name = "button_compile";
            this.button_compile.UseVisualStyleBackColor = true;
            this.button_compile.Click += new System.EventHandler(this.Button_compile_Click);
            // 
            // grid_result
            // 
            this.grid_result.AllowUserToAddRows = false;
            this.grid_result.AllowUserToDeleteRows = false;
            this.grid_result.AllowUserToResizeColumns = false;
            this.grid_result.AllowUserToResizeRows = false;
            resources.ApplyResources(this.grid_result, "grid_result");
            this.grid_result.BackgroundColor = System.Drawing.Color.White;
            this.grid_result.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_result.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid_result.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_result.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(60, 201, 131);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid_result.DefaultCellStyle = dataGridViewCellStyle2;
            this.grid_result.MultiSelect = false;
            this.grid_result.Name = "grid_result";
            this.grid_result.ReadOnly = true;
            this.grid_result.RowHeadersVisible = false;
            this.grid_result.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_result.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_result_CellDoubleClick);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // button_update
            // 
            resources.ApplyResources(this.button_update, "button_update");
            this.button_update.Name = "button_update";
            this.button_update.UseVisualStyleBackColor = true;
            this.button_update.Click += new System.EventHandler(this.Button_update_Click);
            // 
            // button_compile_and_apply
            // 
            resources.ApplyResources(this.button_compile_and_apply, "button_compile_and_apply");
            this.button_compile_and_apply.Name = "button_compile_and_apply";
            this.button_compile_and_apply.UseVisualStyleBackColor = true;
            this.button_compile_and_apply.Click += new System.EventHandler(this.Button_compile_and_apply_Click);
            // 
            // button_toggle_execution
            // 
            resources.ApplyResources(this.button_toggle_execution, "button_toggle_execution");
            this.button_toggle_execution.Name = "button_toggle_execution";
            this.button_toggle_execution.UseVisualStyleBackColor = true;
            this.button_toggle_execution.Click += new System.EventHandler(this.Button_toggle_execution_Click);
            // 
            // label_state
            // 
            resources.ApplyResources(this.label_state, "label_state");
            this.label_state.BackColor = System.Drawing.Color.Red;
            this.label_state.Name = "label_state";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // text_code
            // 
            resources.ApplyResources(this.text_code, "text_code");
            this.text_code.AutoCDropRestOfWord = true;
            this.text_code.AutoCIgnoreCase = true;
            this.text_code.Name = "text_code";
            this.text_code.ScrollWidth = 100;
            this.text_code.UseTabs = true;
            this.text_code.CharAdded += new System.EventHandler<ScintillaNET.CharAddedEventArgs>(this.Text_code_CharAdded);
            this.text_code.DwellStart += new System.EventHandler<ScintillaNET.DwellEventArgs>(this.Text_code_DwellStart);
            this.text_code.InsertCheck += new System.EventHandler<ScintillaNET.InsertCheckEventArgs>(this.Text_code_InsertCheck);
            this.text_code.UpdateUI += new System.EventHandler<ScintillaNET.UpdateUIEventArgs>(this.Text_code_UpdateUI);
            this.text_code.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text_code_KeyDown);
            // 
            // progress_code
            // 
            resources.ApplyResources(this.progress_code, "progress_code");
            this.progress_code.BarColor = System.Drawing.Color.FromArgb(60, 201, 131);
            this.progress_code.BorderColor = System.Drawing.Color.Black;
            this.progress_code.FillStyle = ColorProgressBar.ColorProgressBar.FillStyles.Solid;
            this.progress_code.Maximum = 100;
            this.progress_code.Minimum = 0;
            this.progress_code.Name = "progress_code";
            this.progress_code.Step = 10;
            this.progress_code.TabStop = false;
            this.progress_code.Value = 0;
            // 
            // button_maximize
            // 
            resources.ApplyResources(this.button_maximize, "button_maximize");
            this.button_maximize.BackColor = System.Drawing.Color.Transparent;
            this.button_maximize.FlatAppearance.BorderSize = 0;
            this.button_maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_maximize.HoldClick = false;
            this.button_maximize.ImgClick = null;
            this.button_maximize.ImgHover = null;
            this.button_maximize.ImgNormal = null;
            this.button_maximize.Name = "button_maximize";
            this.button_maximize.Selected = false;
            this.button_maximize.UseVisualStyleBackColor = true;
            this.button_maximize.Click += new System.EventHandler(this.Button_maximize_Click);
            // 
            // progress_variables
            // 
            resources.ApplyResources(this.progress_variables, "progress_variables");
            this.progress_variables.BarColor = System.Drawing.Color.FromArgb(60, 201, 131);
            this.progress_variables.BorderColor = System.Drawing.Color.Black;
            this.progress_variables.FillStyle = ColorProgressBar.ColorProgressBar.FillStyles.Solid;
            this.progress_variables.Maximum = 100;
            this.progress_variables.Minimum = 0;
            this.progress_variables.Name = "progress_variables";
            this.progress_variables.Step = 10;
            this.progress_variables.TabStop = false;
            this.progress_variables.Value = 0;
            // 
            // progress_asm
            // 
            resources.ApplyResources(this.progress_asm, "progress_asm");
            this.progress_asm.BarColor = System.Drawing.Color.FromArgb(60, 201, 131);
            this.progress_asm.BorderColor = System.Drawing.Color.Black;
            this.progress_asm.FillStyle = ColorProgressBar.ColorProgressBar.FillStyles.Solid;
            this.progress_asm.Maximum = 100;
            this.progress_asm.Minimum = 0;
            this.progress_asm.Name = "progress_asm";
            this.progress_asm.Step = 10;
            this.progress_asm.TabStop = false;
            this.progress_asm.Value = 0;
            // 
            // Script
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.Controls.Add(this.text_code);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.progress_code);
            this.Controls.Add(this.button_maximize);
            this.Controls.Add(this.grid_result);
            this.Controls.Add(this.label_state);
            this.Controls.Add(this.button_toggle_execution);
            this.Controls.Add(this.button_compile_and_apply);
            this.Controls.Add(this.button_update);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progress_variables);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progress_asm);
            this.Controls.Add(this.button_compile);
            this.Name = "Script";
            ((System.ComponentModel.ISupportInitialize)(this.grid_result)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
