/*
 * Tests the script screen: compiling text to instruction lists, reading and uploading the script
 * over the TCP link, running and stopping it, the variable map, and the editor's typing aids and
 * dialogs. Keys and characters are sent by calling the editor's protected On... methods on the UI
 * thread. Results are read back from grid_result as "message@line" strings. Tests that connect end
 * in Clear, which zeroes the script registers, disconnects and compiles an empty script, so the
 * next test starts with no script online or offline.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ScintillaNET;
using Xunit;

namespace Configuracion.Tests
{
    [Collection("app")]
    public class ScriptTests
    {
        /// <summary>
        /// Holding and input register addresses of the script area in the simulated controller.
        /// </summary>
        const int HR_SCRIPT_RUN = 5647, HR_SCRIPT = 5648, HR_SCRIPT_CODE = 13648, HR_SCRIPT_APPLY = 19850, IR_SCRIPT_RUNNING = 66;

        /// <summary>
        /// One program that compiles without errors and uses most of the language; also used to
        /// fill the memory bars and as the uploaded text.
        /// </summary>
        const string Sample =
            "// declarations, control flow, tasks and built-in calls\n" +
            "const LIMIT = 10;\nconst GAIN = 2.5;\nconst BIT = 3;\nconst SIZE = 4;\n" +
            "int counter;\nint a, b, c;\nuint flags = 0x00FF;\nfloat temperature = 21.5;\n" +
            "telemetry float level = 0.0;\ntelemetry float history[SIZE];\nint table[3, 4];\n" +
            "uint samples[4] = {1, 2, 3, 4};\nalias first_sample as samples[0];\nalias flag_bit as flags.BIT;\n" +
            "slave(modbus_rs485_ext1, 1, 10, big_endian);\nuint remote_regs[2] = query(holding_registers, 100, r);\n" +
            "a = (LIMIT + 2) * 3 - b / 2 % 5;\nsamples[1] = samples[0] + first_sample;\ntable[1, 2] = a;\ncounter++;\n" +
            "temperature = GAIN * temperature;\n" +
            "if (counter > LIMIT && flag_bit == 1)\n{\n    counter = 0;\n}\nelse\n    counter = counter - 1;\n" +
            "while (a < 100)\n{\n    a = a + 1;\n}\n" +
            "for (c = 0; c < 4; c++)\n{\n    history[c] = level * 1.5;\n}\n" +
            "set_output(1, get_input(2));\ntask\n{\n    delay(1000);\n}\n";

        readonly App app;
        public ScriptTests(App app) { this.app = app; }

        static Script S => FormMain.dlgScript;
        static Scintilla Editor => App.Get<Scintilla>(S, "text_code");
        static DataGridView Results => App.Get<DataGridView>(S, "grid_result");

        /// <summary>Raises a control's event the way the control itself does (its protected On... method).</summary>
        static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        /// <summary>
        /// Each character goes in its own UI call. '\n' is sent as '\r', the character the Enter
        /// key produces.
        /// </summary>
        void Type(string text)
        {
            foreach (char c in text)
            {
                app.Ui(() => Raise(Editor, "OnKeyPress", new KeyPressEventArgs(c == '\n' ? '\r' : c)));
            }
        }

        void Key(Keys keys) => app.Ui(() => Raise(Editor, "OnKeyDown", new KeyEventArgs(keys)));

        void Compile(string code)
        {
            app.Ui(() => Editor.Text = code);
            app.Click(S, "button_compile");
        }

        string[] Rows() => app.Ui(() => Results.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "@" + r.Cells[1].Value).ToArray());

        /// <summary>Shows the script screen online and waits for the read of the controller's script that Connect asks for.</summary>
        void ShowScriptOnline()
        {
            app.Click(app.Form, "tool_script");
            App.WaitFor(() => !S.update_script, what: "the script read");
            app.Ui(() => { }); // lets the editor take the script read before the test changes it
        }

        /// <summary>Leaves the stand-in and the offline configuration without a script.</summary>
        void Clear()
        {
            lock (app.Sim.Lock)
            {
                app.Sim.HoldingRegisters[HR_SCRIPT_CODE] = 0;
                app.Sim.HoldingRegisters[HR_SCRIPT_RUN] = 0;
                app.Sim.InputRegisters[IR_SCRIPT_RUNNING] = 0;
            }
            app.Disconnect();
            Compile("");
        }

        /// <summary>
        /// BlockCopy offsets are in bytes, so register 13648 starts at byte 27296. The compressed
        /// text is written there with no register rounding.
        /// </summary>
        static void StoreScript(ushort[] registers, string code)
        {
            byte[] zip = FormMain.CompressString(code);
            Buffer.BlockCopy(zip, 0, registers, HR_SCRIPT_CODE * 2, zip.Length);
        }

        [Fact]
        public void CompileShowsSuccessAndMemoryUseOrEachErrorWithItsLine()
        {
            app.Click(app.Form, "tool_script");
            try
            {
                Compile(Sample);
                // A successful compile shows exactly two rows: the success message and the row
                // that opens the variable map.
                Assert.Equal(new[] { App.Res("Script.compile_success") + "@", App.Res("Script.see_map") + "@" }, Rows());
                foreach (var bar in new[] { "progress_asm", "progress_variables", "progress_code" })
                {
                    // Each memory bar must show a use strictly between 0 and 100 for the sample.
                    Assert.InRange(app.Ui(() => App.Get<ColorProgressBar.ColorProgressBar>(S, bar).Value), 1, 99);
                }

                (string code, string row)[] errors =
                {
                    (string.Concat(Enumerable.Repeat("task\n{\n}\n", 17)), string.Format(App.Res("Script.max_tasks_reached"), 16) + "@"),
                    ("int a;\n\nb = 1;\n", string.Format(App.Res("Script.variable_not_exist"), "b") + "@3"),
                    ("int a;\na = 1 2;\n", App.Res("Script.syntax_error") + "@2"),
                    ("int a;\nfor (a = 0; a < 2) a++;\n", "Unexpected ), expecting ;.@2"),
                };
                foreach (var error in errors)
                {
                    // An error also opens a dialog, which is answered OK before the rows are read.
                    var dialog = app.AnswerInTurn(DialogResult.OK);
                    Compile(error.code);
                    dialog.Wait();
                    Assert.Equal(error.row, Rows()[0]);
                }

                app.Ui(() => Editor.Select(0, 0));
                app.Ui(() => Raise(Results, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0)));
                Assert.StartsWith("for (a = 0; a < 2) a++;", app.Ui(() => Editor.SelectedText));
            }
            finally
            {
                Compile("");
            }
        }

        [Fact]
        public void AssignmentsCallsAndLogsCompileToTheirInstructions()
        {
            app.Click(app.Form, "tool_script");
            try
            {
                (string code, string asm)[] cases =
                {
                    ("int x;\nint v[3];\nint t[2, 2];\nx -= 2;\nv[x] -= 1;\nt[x, 1] ^= 3;\n",
                        "LD x(0)|LDL 2|SUB|ST x(0)|LD x(0)|LDL 3|MOD|CP|LDI v(1)|LDL 1|SUB|FLIP|STI v(1)|" +
                        "LDL 1|LD x(0)|LDL 2|MOD|LDL 2|MUL|ADD|CP|LDI t(4)|LDL 3|XOR|FLIP|STI t(4)|END"),
                    ("uint flags;\nalias ready as flags.3;\nready = 1;\n", "LDL 1|STBIT ready(0).3|END"),
                    ("delay(100);\n", "LDL 100|CALLS delay|POP|END"),
                    ("telemetry float t[2, 2];\nlog(t[1, 1]);\n", "LDL 1|LDL 1|LDL 2|MUL|ADD|LDL 2|MUL|LDL &t[expr1,expr2]|ADD|LDL 1|CALLS log|POP|END"),
                    ("float f;\nf = 1.5;\n", "LDLF 0|LDH 16320|ST f(0)|END"),
                };
                foreach (var c in cases)
                {
                    // On a machine whose culture writes decimals with a comma.
                    app.Ui(() =>
                    {
                        // CurrentCulture is per thread, so it is set and put back inside the same
                        // UI callback. PerformClick is used there instead of app.Click so the
                        // compile runs under es-ES.
                        var culture = CultureInfo.CurrentCulture;
                        CultureInfo.CurrentCulture = new CultureInfo("es-ES");
                        Editor.Text = c.code;
                        App.Get<Button>(S, "button_compile").PerformClick();
                        CultureInfo.CurrentCulture = culture;
                    });
                    Assert.Equal(App.Res("Script.compile_success") + "@", Rows()[0]);
                    // The instruction texts of the last compile are compared joined with "|".
                    Assert.Equal(c.asm, string.Join("|", FormMain.configuration.script.asm.Select(i => i.text)));
                }
            }
            finally
            {
                Compile("");
            }
        }

        [Fact]
        public void ConnectAndUpdateReadTheScriptAndCompileAndApplyUploadsIt()
        {
            lock (app.Sim.Lock) { StoreScript(app.Sim.HoldingRegisters, "int stored;\n"); }
            app.ConnectTcp();
            try
            {
                ShowScriptOnline();
                Assert.Equal("int stored;\n", app.Ui(() => Editor.Text));

                // Applied is emptied so the wait below only sees writes made by this apply.
                lock (app.Sim.Lock) { app.Sim.Applied.Clear(); }
                app.Ui(() => Editor.Text = Sample);
                app.Click(S, "button_compile_and_apply");
                App.WaitFor(() => { lock (app.Sim.Lock) { return app.Sim.Applied.Contains(HR_SCRIPT_APPLY); } }, what: "the script apply");
                // Each instruction contributes its first length bytes out of byte0..byte3; for
                // example, an instruction of length 2 gives byte0 and byte1.
                byte[] asm = FormMain.configuration.script.asm.SelectMany(i => new[] { i.byte0, i.byte1, i.byte2, i.byte3 }.Take(i.length)).ToArray();
                // 65536 registers of 2 bytes each are copied, so register offsets become byte
                // offsets times 2.
                byte[] image = new byte[65536 * 2];
                lock (app.Sim.Lock) { Buffer.BlockCopy(app.Sim.HoldingRegisters, 0, image, 0, image.Length); }
                Assert.Equal(asm, image.Skip(HR_SCRIPT * 2).Take(asm.Length));
                // The first two bytes at the script-code area are read as a byte count, and 2 is
                // added for the count itself, before decompressing.
                Assert.Equal(Sample, FormMain.DecompressString(image.Skip(HR_SCRIPT_CODE * 2).Take(BitConverter.ToUInt16(image, HR_SCRIPT_CODE * 2) + 2).ToArray()));

                lock (app.Sim.Lock) { StoreScript(app.Sim.HoldingRegisters, "int changed;\n"); }
                // Update must read the changed text back from the controller into the editor.
                app.Click(S, "button_update");
                App.WaitFor(() => app.Ui(() => Editor.Text) == "int changed;\n", what: "the script read back");
            }
            finally
            {
                Clear();
            }
        }

        [Fact]
        public void ToggleRunsAndStopsTheScriptAndTheStateFollowsTheController()
        {
            app.ConnectTcp();
            try
            {
                ShowScriptOnline();
                var state = App.Get<Label>(S, "label_state");
                // With HR_SCRIPT_RUN and IR_SCRIPT_RUNNING at 0 the label must settle on stopped
                // before the toggle.
                App.WaitFor(() => app.Ui(() => state.Text) == App.Res("Script.stopped"), what: "the stopped state");

                app.Click(S, "button_toggle_execution");
                App.WaitFor(() => app.Ui(() => state.Text) == App.Res("Script.running"), what: "the running state");
                // The toggle writes 1 to HR_SCRIPT_RUN; the second toggle below writes 0.
                Assert.Equal(1, app.Sim.HoldingRegisters[HR_SCRIPT_RUN]);
                Assert.Equal(App.Res("Script.stop"), app.Ui(() => App.Get<Button>(S, "button_toggle_execution").Text));

                app.Click(S, "button_toggle_execution");
                App.WaitFor(() => app.Ui(() => state.Text) == App.Res("Script.stopped"), what: "the stopped state");
                Assert.Equal(0, app.Sim.HoldingRegisters[HR_SCRIPT_RUN]);

                // The label must also follow the controller's input register alone, with no click.
                lock (app.Sim.Lock) { app.Sim.InputRegisters[IR_SCRIPT_RUNNING] = 1; }
                App.WaitFor(() => app.Ui(() => state.Text) == App.Res("Script.running"), what: "the controller's state");
            }
            finally
            {
                Clear();
            }
        }

        [Fact]
        public void VariableMapShowsLiveValuesAndWritesEditedOnes()
        {
            app.ConnectTcp();
            var map = S.dlgVariablesMap;
            try
            {
                ShowScriptOnline();
                Compile("int counter;\nuint rate;\n");
                // Row 1 is the variable-map row that a successful compile shows below the success
                // row.
                app.Ui(() => Raise(Results, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 1)));
                Assert.True(app.Ui(() => map.Visible));

                var grid = App.Get<DataGridView>(map, "grid_variables");
                Variable counter = map.debug_variables[0], rate = map.debug_variables[1];
                Assert.Equal(new[] { "counter", "rate" }, app.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray()));
                // -42 is stored as 65494; the grid must show it signed, as "-42".
                lock (app.Sim.Lock) { app.Sim.HoldingRegisters[counter.modbus_address] = unchecked((ushort)-42); }
                App.WaitFor(() => app.Ui(() => (string)grid[2, 0].Value) == "-42", what: "the live value");

                app.Ui(() =>
                {
                    // Column 2 of row 1 is rate's value; editing it to 7 must be written to rate's
                    // register.
                    grid.CurrentCell = grid[2, 1];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "7";
                    grid.EndEdit();
                });
                App.WaitFor(() => app.Sim.HoldingRegisters[rate.modbus_address] == 7, what: "the written value");
            }
            finally
            {
                // The map is hidden before Clear so it does not stay open for later tests.
                app.Ui(() => map.Hide());
                Clear();
            }
        }

        [Fact]
        public void TypingShowsAutocompleteAndCallTipAndIndents()
        {
            app.Click(app.Form, "tool_script");
            try
            {
                Compile("int counter;\n");
                // A variable declared after the last compile is offered too.
                app.Ui(() => { Editor.Text = "int counter;\nint pumped;\n"; Editor.Select(Editor.TextLength, 0); });
                Type("pum");
                var list = app.Ui(() => S.Controls.OfType<ListBox>().Single());
                Assert.Equal("pumped", app.Ui(() => list.Visible ? list.SelectedItem : null));
                Key(Keys.Escape);

                app.Ui(() => { Editor.Text = "int counter;\n"; Editor.Select(Editor.TextLength, 0); });
                Type("cou");
                Assert.True(app.Ui(() => list.Visible));
                Assert.Equal("counter", app.Ui(() => list.SelectedItem));
                // Enter takes the selected entry, so "cou" becomes "counter".
                Key(Keys.Enter);
                Assert.EndsWith("\ncounter", app.Ui(() => Editor.Text));

                Type(" = 0;\nset_output(");
                // The call tip is a visible Label on the script screen carrying the signature of
                // set_output.
                var tip = app.Ui(() => S.Controls.OfType<Label>().Single(l => l.Visible && l.Text == "set_output(uint output, uint value)"));
                Type("1, 1);\nwhile (counter < 1)\n{\n");
                Assert.False(app.Ui(() => tip.Visible));
                // Typed newlines come out as "\r\n", and a line after "{" is indented with a tab.
                Assert.EndsWith("{\r\n\t", app.Ui(() => Editor.Text));
                Type("}");
                // Typing "}" removes the tab that the brace line left.
                Assert.EndsWith("{\r\n}", app.Ui(() => Editor.Text));
            }
            finally
            {
                Key(Keys.Escape);
                Compile("");
            }
        }

        [Fact]
        public void FindReplaceIncrementalAndGoToKeysOpenTheirDialogs()
        {
            app.Click(app.Form, "tool_script");
            var find = S.scintillaFindReplace.Window;
            try
            {
                // Each shortcut opens the same find window, whose title names the mode.
                foreach (var (keys, mode) in new[] { (Keys.Control | Keys.F, "Find"), (Keys.Control | Keys.H, "Replace"), (Keys.Control | Keys.I, "Incremental Search") })
                {
                    Key(keys);
                    Assert.Equal(mode, app.Ui(() => find.Visible ? find.Text : ""));
                }
                // Ctrl+G opens a modal dialog; it is answered Cancel, and its text must start with
                // "Go To Line".
                var dialog = app.AnswerInTurn(DialogResult.Cancel);
                Key(Keys.Control | Keys.G);
                Assert.StartsWith("Go To Line", dialog.Result[0]);
            }
            finally
            {
                app.Ui(() => find.Hide());
            }
        }

        [Fact]
        public void MaximizeMovesTheEditorToItsWindowAndBack()
        {
            app.Click(app.Form, "tool_script");
            var main = App.Get<Panel>(app.Form, "main_window");
            // The click runs on another task so the test can go on while it is pending. After the
            // restore click it must finish within 90 s.
            var maximize = Task.Run(() => app.Click(app.Form, "button_maximize"));
            App.WaitFor(() => app.Ui(() => S.Parent is MaximizedScript && S.Parent.Visible), what: "the maximized editor");
            // While the editor is maximized the main form is hidden.
            Assert.False(app.Ui(() => app.Form.Visible));

            app.Click(S, "button_maximize");
            Assert.True(maximize.Wait(90000));
            Assert.Same(main, app.Ui(() => S.Parent));
            // Back in main_window the form shows again and the editor's maximize button is hidden.
            Assert.True(app.Ui(() => app.Form.Visible && !App.Get<Control>(S, "button_maximize").Visible));
        }
    }
}
