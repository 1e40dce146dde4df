/*
 * Compiles a parsed script into a flat list of bytecode instructions, as an ANTLR tree listener,
 * and builds the variable, constant, slave and query tables that go with it. EnterProgram resets
 * per-compile state and reloads the built-in variables, constants and functions; ExitProgram
 * appends END and publishes everything to FormMain. Expression code is buffered in nested lists
 * until the enclosing statement consumes it, and AddInstructionExpression sends each piece to the
 * innermost open buffer. Jump targets are byte offsets kept in _assembly_length, patched into
 * placeholder jumps once known. Errors become grid rows and compilation goes on.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Configuracion.Properties;
using Modbus.Device;
using Newtonsoft.Json.Linq;
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace Configuracion
{
    /// <summary>
    /// One instance can compile repeatedly: EnterProgram clears its lists. system_variables is
    /// static and shared by all instances, because the system Variable constructor reads it.
    /// </summary>
    public class valvarioCListener : valvarioCBaseListener
    {
        /// <summary>
        /// Percentage of the variable area in use, set by ExitProgram.
        /// </summary>
        public int variablesMemoryUsePercentage;

        /// <summary>
        /// Built-in registers in a fixed order; each entry's address is the sum of the registers of
        /// the entries before it.
        /// </summary>
        public static List<Variable> system_variables = new List<Variable>();

        /// <summary>
        /// User and built-in constants. Built-ins are recreated in EnterProgram, and user ones are
        /// added by const declarations.
        /// </summary>
        public List<Constant> constants = new List<Constant>();
        /// <summary>
        /// Declared variables and aliases in declaration order; their addresses come from
        /// GetFirstFreeAddress.
        /// </summary>
        public List<Variable> general_variables = new List<Variable>();
        public List<Function> functions = new List<Function>();
        /// <summary>
        /// slaves, queries, named and calendar are handed to FormMain.configuration.script by
        /// reference in ExitProgram. The Clear calls in the next EnterProgram therefore empty those
        /// published lists too.
        /// </summary>
        public List<Slave> slaves = new List<Slave>();
        public List<Query> queries = new List<Query>();
        public List<NamedVariable> named = new List<NamedVariable>();
        public List<CalendarVariable> calendar = new List<CalendarVariable>();

        /// <summary>
        /// The compiled program. Placeholder jumps are tracked by list index here, while jump
        /// targets are byte offsets.
        /// </summary>
        private List<Instruction> _instructionsGlobal = new List<Instruction>();

        /// <summary>
        /// One buffer per EXPRESSION1 nesting level; _compilingExpression1 says whether that level
        /// is still open. A level stays allocated after its expression closes until a consumer
        /// calls RemoveLastExpression1, and the lists are reused across levels.
        /// </summary>
        private List<List<Instruction>> _instructionsExp1;
        private List<bool> _compilingExpression1;

        /// <summary>
        /// Same scheme for EXPRESSION2. It holds the value of 1D array stores and the column index
        /// of 2D accesses.
        /// </summary>
        private List<List<Instruction>> _instructionsExp2;
        private List<bool> _compilingExpression2;

        /// <summary>
        /// A single buffer, not a stack, for EXPRESSION3: the value or right-hand side of 2D array
        /// assignments. It is cleared only when the next EXPRESSION3 opens.
        /// </summary>
        private List<Instruction> _instructionsExp3 = new List<Instruction>();
        /// <summary>
        /// Collects the update clause of the for loop being compiled; ExitFOR_EXPRESSION makes a
        /// new list for each loop.
        /// </summary>
        private List<Instruction> _instructionsForUpdate;

        private bool _compilingAlias;
        /// <summary>
        /// True while an increment is used as a value, so the increment handlers leave a copy of
        /// the result on the stack.
        /// </summary>
        private bool _compilingIncrementExpression;
        private bool _compilingExpression3;
        /// <summary>
        /// -1 means no open level. Each level is incremented on entry and decremented only by
        /// RemoveLastExpression1 or RemoveLastExpression2.
        /// </summary>
        private int _expression1NestingLevel;
        private int _expression2NestingLevel;
        /// <summary>
        /// When set, every declaration handler reports Script_assignment_after_declarations instead
        /// of declaring.
        /// </summary>
        private bool _finishedDeclarations;
        /// <summary>
        /// Set on entering a const declaration so the next number literal defines the constant
        /// instead of emitting code; _constantName is the declared name.
        /// </summary>
        private bool _constantDeclaration;
        private string _constantName;
        /// <summary>
        /// True inside log, report, log_on_change and report_on_change arguments, where variables
        /// compile to their address instead of their value.
        /// </summary>
        private bool _compilingLogReport;
        /// <summary>
        /// Set while an array index is compiled, so variables inside the index load their value
        /// even within log or report.
        /// </summary>
        private bool _compilingValueExpressionArray;
        private bool _compilingValueExpressionArray2D;
        /// <summary>
        /// Depth of function calls being compiled, -1 outside any call. It indexes
        /// _compiledFunctionParameters and _numberCompiledParameters.
        /// </summary>
        private int _functionNestingLevel;
        private bool _compilingForUpdate;

        /// <summary>
        /// For each call depth, the code of each argument in source order; ExitFUNCTION emits them
        /// in reverse.
        /// </summary>
        private List<List<List<Instruction>>> _compiledFunctionParameters = new List<List<List<Instruction>>>();

        /// <summary>
        /// Number of arguments compiled so far at each call depth.
        /// </summary>
        private List<int> _numberCompiledParameters = new List<int>();

        /// <summary>
        /// List indexes of the JMPCN placeholders of open ifs, waiting for their target.
        /// </summary>
        private Stack<int> _jumpsIf = new Stack<int>();
        /// <summary>
        /// List indexes of the JMP placeholders that skip else branches.
        /// </summary>
        private Stack<int> _jumpsElse = new Stack<int>();
        /// <summary>
        /// Byte offsets of while conditions, used as back-jump targets.
        /// </summary>
        private Stack<int> _jumpsWhileStart = new Stack<int>();
        /// <summary>
        /// List indexes of the exit JMPCN of each open while loop.
        /// </summary>
        private Stack<int> _jumpsWhileToEnd = new Stack<int>();
        /// <summary>
        /// Byte offsets just after each for initializer, where the condition starts.
        /// </summary>
        private Stack<int> _jumpsForStart = new Stack<int>();
        /// <summary>
        /// List indexes of the exit JMPCN of each open for loop.
        /// </summary>
        private Stack<int> _jumpsForConditionIndex = new Stack<int>();
        /// <summary>
        /// Update code of open for loops. Each is pushed before the body is walked and appended
        /// after it, and the stack keeps nested loops apart.
        /// </summary>
        private Stack<List<Instruction>> _forUpdateInstructions = new Stack<List<Instruction>>();

        /// <summary>
        /// var_type being built for the current declaration. It is reset on entering the
        /// declaration; the storage, class and type handlers then add their bits.
        /// </summary>
        private byte _varType;
        /// <summary>
        /// Element count passed to AddVariable by the declaration handlers.
        /// </summary>
        private byte _varLength;
        /// <summary>
        /// Set by the ARRAY_* handlers. _arrayPosition holds the 1D size or index; _arrayRows and
        /// _arrayColumns hold the 2D sizes or indexes, with rows set to 1 for 1D.
        /// </summary>
        private byte _arrayPosition;
        private byte _arrayRows;
        private byte _arrayColumns;

        /// <summary>
        /// Lowercased interface of the most recent slave declaration; CompileQuery checks each
        /// query against it.
        /// </summary>
        private string _slaveiface;
        /// <summary>
        /// Error grid and code editor supplied by the caller; errors are written to the first,
        /// keywords to the second.
        /// </summary>
        private DataGridView _grid_result;
        private Scintilla _text_code;

        /// <summary>
        /// Index of the task being compiled, -1 outside any task. It controls whether delay,
        /// delay_loop and wait yield.
        /// </summary>
        private int _current_task = -1;
        /// <summary>
        /// Number of tasks opened in this compile; ExitProgram publishes it.
        /// </summary>
        private int _task_count;
        /// <summary>
        /// List index of the current task's TASK instruction, where the yield scan starts.
        /// </summary>
        private int _task_start;

        /// <summary>
        /// Byte offset at the start of the most recently entered call; wait outside a task jumps
        /// back here.
        /// </summary>
        private int _function_start;
        /// <summary>
        /// Last function completed by ExitFUNCTION; ExitFUNCTION_STATEMENT reads it to decide
        /// whether to emit a POP.
        /// </summary>
        private Function _lastFunction;

        /// <summary>
        /// Sum of the lengths of the instructions in _instructionsGlobal, which is the byte offset
        /// of the next instruction appended there. Code held in buffers counts only once it is
        /// moved into the global list.
        /// </summary>
        private int _assembly_length;

        /// <summary>
        /// Only stores the editor and grid and sets defaults; the tables are filled by
        /// EnterProgram.
        /// </summary>
        public valvarioCListener(DataGridView grid_result, Scintilla text_code)
        {
            _text_code = text_code;
            _grid_result = grid_result;
            _varType = 0;
            _varLength = 1;
            _assembly_length = 0;
        }
        /// <summary>
        /// Every append to the global list goes through here or AddInstructionsRange, so
        /// _assembly_length stays equal to the list's size in bytes.
        /// </summary>
        private void AddInstruction(Instruction instruction)
        {
            _instructionsGlobal.Add(instruction);
            _assembly_length += instruction.length;
        }
        private void AddInstructionsRange(List<Instruction> instructions)
        {
            _instructionsGlobal.AddRange(instructions);
            foreach (Instruction instruction in instructions)
            {
                _assembly_length += instruction.length;
            }
        }
        /// <summary>
        /// While a for header's update is compiled, stores go to the pending update code; otherwise
        /// they go straight into the program.
        /// </summary>
        private void AddAssignmentInstructionsRange(List<Instruction> instructions)
        {
            if (_compilingForUpdate)
            {
                _instructionsForUpdate.AddRange(instructions);
            }
            else
            {
                AddInstructionsRange(instructions);
            }
        }
        /// <summary>
        /// Routes generated expression code to the innermost open buffer. It checks in order the
        /// current EXPRESSION1 level, the current EXPRESSION2 level, EXPRESSION3 and the for
        /// update, and falls back to the program itself.
        /// </summary>
        private void AddInstructionExpression(List<Instruction> instructions)
        {
            // Only the top level of each stack is tested. Once an expression has closed, its flag
            // is false, so code from later siblings falls through to the next buffer while the
            // closed level waits to be consumed.
            if (_expression1NestingLevel >= 0 && _compilingExpression1[_expression1NestingLevel])
            {
                _instructionsExp1[_expression1NestingLevel].AddRange(instructions);
            }
            else if (_expression2NestingLevel >= 0 && _compilingExpression2[_expression2NestingLevel])
            {
                _instructionsExp2[_expression2NestingLevel].AddRange(instructions);
            }
            else if (_compilingExpression3)
            {
                _instructionsExp3.AddRange(instructions);
            }
            else if (_compilingForUpdate)
            {
                _instructionsForUpdate.AddRange(instructions);
            }
            else
            {
                AddInstructionsRange(instructions);
            }
        }
        /// <summary>
        /// Empties and pops the top EXPRESSION1 level. Each consumer calls it once after copying
        /// that level's code, which keeps the nesting level in step with the parse.
        /// </summary>
        private void RemoveLastExpression1()
        {
            _instructionsExp1[_expression1NestingLevel].Clear();
            _expression1NestingLevel--;
        }
        private void RemoveLastExpression2()
        {
            _instructionsExp2[_expression2NestingLevel].Clear();
            _expression2NestingLevel--;
        }
        /// <summary>
        /// This is a list index, used to patch an instruction later; it is not a byte offset.
        /// </summary>
        private int GetLastInstructionNumber()
        {
            return _instructionsGlobal.Count - 1;
        }
        /// <summary>
        /// Compiles a number into one 16-bit load of the low half, plus an LDH for the high half
        /// when that half is nonzero. An invalid number reports an error and yields no
        /// instructions.
        /// </summary>
        public List<Instruction> CompileLiteral(string value, int line_number)
        {
            List<Instruction> _instructions = new List<Instruction>();

            Constant value_constant = new Constant("", value);
            if (value_constant.type == Constant.Tipo.NULL)
            {
                AddErrorToGrid(String.Format(Resources.Script_invalid_number, value), line_number);
                return _instructions;
            }
            // Example: 70000 is 0x00011170, giving LDL 4464 and LDH 1. -5 gives LDLS 65531 and LDH
            // 65535. 1.5 as a float is 0x3FC00000, giving LDLF 0 and LDH 16320.
            uint LDX = (value_constant.value & 0x0000FFFF);
            uint LDH = (value_constant.value & 0xFFFF0000) >> 16;

            // The opcode for the low half records how the value was written: float, negative int,
            // or unsigned. Hex also uses LDL.
            if (value_constant.type == Constant.Tipo.FLOAT)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL_FLOAT, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDX, "LDLF " + LDX.ToString());
            }
            else if (value_constant.type == Constant.Tipo.INT)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL_INT, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDX, "LDLS " + LDX.ToString());
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDX, "LDL " + LDX.ToString());
            }

            // Non-negative numbers below 65536 fit in one 3-byte load.
            if (LDH != 0x00000000)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDH, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDH, "LDH " + LDH.ToString());
            }
            return _instructions;
        }
        /// <summary>
        /// Same encoding as the untyped overload, after checking the literal against the target
        /// variable's type.
        /// </summary>
        public List<Instruction> CompileLiteral(string value, Variable var, int line_number)
        {
            List<Instruction> _instructions = new List<Instruction>();

            Constant value_constant = new Constant("", value);
            if (value_constant.type == Constant.Tipo.NULL)
            {
                AddErrorToGrid(String.Format(Resources.Script_invalid_number, value), line_number);
                return _instructions;
            }

            // A float variable needs a literal containing '.'. An integer variable needs a decimal
            // INT or UINT, so hex is rejected, and an unsigned variable also rejects a leading
            // '-'. Example: 3 into a float variable fails, and so does -3 into a uint.
            if (var.Is_float && value_constant.type != Constant.Tipo.FLOAT)
            {
                AddErrorToGrid(String.Format(Resources.Script_invalid_number, value), line_number);
                return _instructions;
            }
            else if ((var.Is_int || var.Is_long || var.Is_uint || var.Is_ulong) && (value_constant.type != Constant.Tipo.INT && value_constant.type != Constant.Tipo.UINT))
            {
                AddErrorToGrid(String.Format(Resources.Script_invalid_number, value), line_number);
                return _instructions;
            }
            else if ((var.Is_uint || var.Is_ulong) && value_constant.type != Constant.Tipo.UINT)
            {
                AddErrorToGrid(String.Format(Resources.Script_invalid_number, value), line_number);
                return _instructions;
            }

            uint LDX = (value_constant.value & 0x0000FFFF);
            uint LDH = (value_constant.value & 0xFFFF0000) >> 16;

            if (value_constant.type == Constant.Tipo.FLOAT)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL_FLOAT, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDX, "LDLF " + LDX.ToString());
            }
            else if (value_constant.type == Constant.Tipo.INT)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL_INT, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDX, "LDLS " + LDX.ToString());
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDX, "LDL " + LDX.ToString());
            }

            if (LDH != 0x00000000)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDH, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(LDH, "LDH " + LDH.ToString());
            }
            return _instructions;
        }
        /// <summary>
        /// Declares a query variable and records a Query that reads or writes it through the most
        /// recently declared slave.
        /// </summary>
        private void CompileQuery(string _varName, byte _varType, byte _length, string[] queryParams, int line)
        {
            // First add the variable
            string errorname = AddVariable(_varName, _varType, _length);
            if (errorname != null)
            {
                AddErrorToGrid(errorname, line);
                return;
            }
            // AddVariable appends on success, so the last entry is the new variable. It stays
            // declared even if the query part below fails.
            Variable _var = general_variables[general_variables.Count - 1];

            // Then compile query configuration
            try
            {
                // queryParams is the parameter text split at commas, and index 0 is the
                // destination. A missing index throws and lands in the catch below.
                string _destination = queryParams[0];
                _destination = _destination.ToLower();

                // Counts the queries this compile has declared so far.
                if (queries.Count == (int)Configuration.ScriptConfiguration.Query.NAMING.QUERY_ID_MAX)
                {
                    AddErrorToGrid(String.Format(Resources.Script_too_many_queries, (int)Configuration.ScriptConfiguration.Query.NAMING.QUERY_ID_MAX), line);
                    return;
                }

                // A slave whose interface contains modbus accepts only the four Modbus areas.
                // gavin slaves accept only fuellevel, ble only efento, and sdi12 slaves only
                // sdi12.
                if ((_destination != "coils") && (_destination != "holding_registers") && (_destination != "inputs") && (_destination != "input_registers") &&
                   _slaveiface.Contains("modbus"))
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_query_for_modbus_slave, (int)Configuration.ScriptConfiguration.Query.NAMING.QUERY_ID_MAX), line);
                    return;
                }

                if (_destination != "fuellevel" && _slaveiface.Contains("gavin"))
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_slave_definition, (int)Configuration.ScriptConfiguration.Query.NAMING.QUERY_ID_MAX), line);
                    return;
                }
                if (_destination != "efento" && _slaveiface == "ble")
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_slave_definition, (int)Configuration.ScriptConfiguration.Query.NAMING.QUERY_ID_MAX), line);
                    return;
                }
                if (_destination != "sdi12" && _slaveiface.Contains("sdi12"))
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_slave_definition, (int)Configuration.ScriptConfiguration.Query.NAMING.QUERY_ID_MAX), line);
                    return;
                }

                Query _query = new Query();

                // Queries bind to the last slave declared. With no slave yet, the checks above or
                // the conversion of slaves.Count - 1 (-1) throw, and the catch reports a wrong
                // query definition.
                _query.slave_index = Convert.ToByte(slaves.Count - 1);

                // block selects the Modbus area: 0 for coils, 3 for holding registers, 1 for
                // inputs and 2 for input registers. offset is the register number from parameter 1
                // and must fit a ushort.
                if ((_destination == "coils") || (_destination == "holding_registers"))
                {
                    if (_destination == "coils")
                    {
                        _query.block = 0x00;
                    }
                    else if (_destination == "holding_registers")
                    {
                        _query.block = 0x03;
                    }

                    _query.offset = Convert.ToUInt16(queryParams[1]);

                    string _value_option = queryParams[2];
                    _value_option = _value_option.ToLower();

                    // Coils and holding registers take a third parameter, r or w in either case.
                    // It sets the variable's query read or write bit, which decides Is_read_only.
                    if (_value_option == "r")
                    {
                        _var.var_type |= (byte)MasterQuery.Tipo.READ;
                    }
                    else if (_value_option == "w")
                    {
                        _var.var_type |= (byte)MasterQuery.Tipo.WRITE;
                    }
                    else
                    {
                        AddErrorToGrid(Resources.Script_wrong_query_rwrw, line);
                        return;
                    }
                }
                else if ((_destination == "inputs") || (_destination == "input_registers"))
                {
                    if (_destination == "inputs")
                    {
                        _query.block = 0x01;
                    }
                    else if (_destination == "input_registers")
                    {
                        _query.block = 0x02;
                    }

                    _query.offset = Convert.ToUInt16(queryParams[1]);

                    // Inputs and input registers can only be read, so the read bit is set without
                    // a parameter.
                    _var.var_type |= (byte)MasterQuery.Tipo.READ;
                }
                else if (_destination == "efento")
                {
                    // Efento measurements use block 4 and a fixed offset per measurement:
                    // temperature 1, humidity 2, pressure 3, onoff 5, iaq 6. Each also checks the
                    // variable's type: float for temperature and pressure, uint for the rest.
                    _query.block = 0x04;
                    string _measurement = queryParams[1];
                    _measurement = _measurement.ToLower();
                    if (_measurement == "temperature")
                    {
                        _query.offset = 1;
                        if (!_var.Is_float)
                        {
                            AddErrorToGrid(Resources.Script_efento_temperature_float, line);
                            return;
                        }
                    }
                    else if (_measurement == "humidity")
                    {
                        _query.offset = 2;
                        if (!_var.Is_uint)
                        {
                            AddErrorToGrid(Resources.Script_efento_humidity_uint, line);
                            return;
                        }
                    }
                    else if (_measurement == "pressure")
                    {
                        _query.offset = 3;
                        if (!_var.Is_float)
                        {
                            AddErrorToGrid(Resources.Sciprt_efento_pressure_float, line);
                            return;
                        }
                    }
                    else if (_measurement == "iaq")
                    {
                        _query.offset = 6;
                        if (!_var.Is_uint)
                        {
                            AddErrorToGrid(Resources.Script_efento_aiq_uint, line);
                            return;
                        }
                    }
                    else if (_measurement == "onoff")
                    {
                        _query.offset = 5;
                        if (!_var.Is_uint)
                        {
                            AddErrorToGrid(Resources.Script_efento_onoff_uint, line);
                            return;
                        }
                    }
                    else
                    {
                        AddErrorToGrid(Resources.Script_wrong_efento_query, line);
                        return;
                    }
                    _var.var_type |= (byte)MasterQuery.Tipo.READ;
                }
                else if (_destination == "sdi12")
                {
                    // SDI-12 queries need a float variable, and parameter 1 is the offset.
                    if (!_var.Is_float)
                    {
                        AddErrorToGrid(Resources.Script_wrong_type_sdi12_query, line);
                        return;
                    }
                    _query.block = 0x00;
                    _query.offset = Convert.ToUInt16(queryParams[1]);
                    _var.var_type |= (byte)MasterQuery.Tipo.READ;
                }
                else if (_destination == "fuellevel")
                {
                    // fuellevel queries need a float variable and take no offset parameter; offset
                    // is not set here.
                    if (!_var.Is_float)
                    {
                        AddErrorToGrid(Resources.Script_wrong_type_gavin_query, line);
                        return;
                    }
                    _query.block = 0x00;
                    _var.var_type |= (byte)MasterQuery.Tipo.READ;
                }
                // Copied after the read or write bit was added. The NamedVariable or
                // CalendarVariable entry made by AddVariable keeps the type from before that
                // change.
                _query.var_type = _var.var_type;
                _query.address = (ushort)_var.address;
                // The length counts registers; for example, a 4-element float array gives 4 * 2 =
                // 8.
                _query.length = (byte)(_var.length * _var.Size_in_registers);
                queries.Add(_query);
            }
            catch
            {
                // Any exception above ends here, such as a missing parameter, a non-numeric offset
                // or no slave; the variable remains declared.
                AddErrorToGrid(Resources.Script_wrong_query_definition, line);
                return;
            }
        }
        /// <summary>
        /// Adds one row holding the message and, when line_number is not -1, its line.
        /// </summary>
        public void AddErrorToGrid(string information, int line_number)
        {
            // While the script dialog is not updating its UI, errors are dropped without being
            // recorded.
            if (!FormMain.dlgScript._compile_updating_ui) return;
            DataGridViewRow newRow = new DataGridViewRow();
            newRow.CreateCells(_grid_result);
            newRow.Cells[0].Value = information;
            if (line_number != -1)
            {
                newRow.Cells[1].Value = line_number.ToString();
            }
            _grid_result.Rows.Add(newRow);
        }

        /// <summary>
        /// Rebuilds the built-in function table. A parameter_count of -1 means any number of
        /// arguments above zero. A max_index_count other than COUNTER_OFF gives each call site its
        /// own index, up to that limit.
        /// </summary>
        public void UpdateFunctions()
        {
            functions.Clear();
            functions.Add(new Function("delay", "delay(ulong time [ms])", 1, (int)Function.Id.FUNCTION_ID_DELAY, -1));
            functions.Add(new Function("delay_loop", "delay_loop(ulong time [ms])", 1, (int)Function.Id.FUNCTION_ID_DELAY_LOOP, -1));
            functions.Add(new Function("sleep", "sleep(ulong time [ms])", 1, (int)Function.Id.FUNCTION_ID_SLEEP, -1));
            functions.Add(new Function("reset", "reset()", 0, (int)Function.Id.FUNCTION_ID_RESET, -1));
            functions.Add(new Function("set_green_led", "set_green_led(LED_OFF / LED_ON / LED_BLINK_SLOW / LED_BLINK_FAST / LED_BLIP)", 1, (int)Function.Id.FUNCTION_ID_SET_GREEN_LED, -1));
            functions.Add(new Function("set_red_led", "set_red_led(LED_OFF / LED_ON / LED_BLINK_SLOW / LED_BLINK_FAST / LED_BLIP)", 1, (int)Function.Id.FUNCTION_ID_SET_RED_LED, -1));
            functions.Add(new Function("set_output", "set_output(uint output, uint value)", 2, (int)Function.Id.FUNCTION_ID_SET_OUTPUT, -1));
            functions.Add(new Function("get_output", "get_output(uint output)", 1, (int)Function.Id.FUNCTION_ID_GET_OUTPUT, -1));
            functions.Add(new Function("get_input", "get_input(uint input)", 1, (int)Function.Id.FUNCTION_ID_GET_INPUT, -1));
            functions.Add(new Function("set_power", "set_power(POWER_OFF / POWER_12V / POWER_24V)", 1, (int)Function.Id.FUNCTION_ID_SET_POWER, -1));
            // log and report take a variable number of telemetry or attribute arguments, and
            // ExitFUNCTION pushes the count before the call.
            functions.Add(new Function("log", "log(telemetry/attribute, ...)", -1, (int)Function.Id.FUNCTION_ID_LOG, -1));
            functions.Add(new Function("report", "report(telemetry/attribute, ...)", -1, (int)Function.Id.FUNCTION_ID_REPORT, -1));
            functions.Add(new Function("set_timeout", "ulong set_timeout(ulong timeout [ms])", 1, (int)Function.Id.FUNCTION_ID_SET_TIMEOUT, -1));
            functions.Add(new Function("check_timeout", "bool check_timeout(ulong timer)", 1, (int)Function.Id.FUNCTION_ID_CHECK_TIMEOUT, -1));
            functions.Add(new Function("send_sms", "send_sms(uint phone_index, uint message_index, param)", 3, (int)Function.Id.FUNCTION_ID_SEND_SMS, -1));
            // flow, filter, pid, alarm, log_on_change and report_on_change are created with a
            // call-site limit taken from Task.STACK.
            functions.Add(new Function("flow", "float flow(bool input, float liters_per_pulse, ulong debounce [ms]", 3, (int)Function.Id.FUNCTION_ID_FLOW, (int)Configuration.ScriptConfiguration.Task.STACK.COUNTER_MAX));
            functions.Add(new Function("filter", "float filter(float input, uint size, uint average, ulong timeout [ms]))", 4, (int)Function.Id.FUNCTION_ID_FILTER, (int)Configuration.ScriptConfiguration.Task.STACK.FILTER_MAX));
            functions.Add(new Function("wait", "wait(bool condition, ulong timeout [ms])", 2, (int)Function.Id.FUNCTION_ID_WAIT, -1));
            functions.Add(new Function("scale", "float scale(float value, float x0, float y0, float x1, float y1)", 5, (int)Function.Id.FUNCTION_ID_SCALE, -1));
            functions.Add(new Function("pid", "float pid(float value, float set_point, float kp, float ki, float kd, float minimum, float maximum)", 7, (int)Function.Id.FUNCTION_ID_PID, (int)Configuration.ScriptConfiguration.Task.STACK.COUNTER_MAX));
            functions.Add(new Function("alarm", "bool alarm(bool condition, ulong timeout_start [ms], ulong timeout_end [ms])", 3, (int)Function.Id.FUNCTION_ID_ALARM, (int)Configuration.ScriptConfiguration.Task.STACK.FILTER_MAX));
            functions.Add(new Function("interval", "bool interval(ulong value, ulong start, ulong end)", 3, (int)Function.Id.FUNCTION_ID_INTERVAL, -1));
            functions.Add(new Function("pow", "float pow(float x, float y)", 2, (int)Function.Id.FUNCTION_ID_POW, -1));
            functions.Add(new Function("log_e", "float log_e(float x)", 1, (int)Function.Id.FUNCTION_ID_LOG_E, -1));
            functions.Add(new Function("log_10", "float log_10(float x)", 1, (int)Function.Id.FUNCTION_ID_LOG_10, -1));
            functions.Add(new Function("cos", "float cos(float x)", 1, (int)Function.Id.FUNCTION_ID_COS, -1));
            functions.Add(new Function("acos", "float acos(float x)", 1, (int)Function.Id.FUNCTION_ID_ACOS, -1));
            functions.Add(new Function("sin", "float sin(float x)", 1, (int)Function.Id.FUNCTION_ID_SIN, -1));
            functions.Add(new Function("asin", "float asin(float x)", 1, (int)Function.Id.FUNCTION_ID_ASIN, -1));
            functions.Add(new Function("tan", "float tan(float x)", 1, (int)Function.Id.FUNCTION_ID_TAN, -1));
            functions.Add(new Function("atan", "float atan(float x)", 1, (int)Function.Id.FUNCTION_ID_ATAN, -1));
            functions.Add(new Function("sqrt", "float sqrt(float x)", 1, (int)Function.Id.FUNCTION_ID_SQRT, -1));
            functions.Add(new Function("abs", "float abs(float x)", 1, (int)Function.Id.FUNCTION_ID_ABS, -1));
            functions.Add(new Function("sunrise", "ulong sunrise(uint day, uint month, uint year, float latitude, float longitude)", 5, (int)Function.Id.FUNCTION_ID_SUNRISE, -1));
            functions.Add(new Function("sunset", "ulong sunset(uint day, uint month, uint year, float latitude, float longitude)", 5, (int)Function.Id.FUNCTION_ID_SUNSET, -1));
            functions.Add(new Function("log_on_change", "log_on_change(telemetry/attribute)", 1, (int)Function.Id.FUNCTION_ID_LOG_ON_CHANGE, (int)Configuration.ScriptConfiguration.Task.STACK.FILTER_MAX));
            functions.Add(new Function("report_on_change", "report_on_change(telemetry/attribute)", 1, (int)Function.Id.FUNCTION_ID_REPORT_ON_CHANGE, (int)Configuration.ScriptConfiguration.Task.STACK.FILTER_MAX));
        }
        /// <summary>
        /// Rebuilds the static system variable table, then the editor keywords.
        /// </summary>
        public void UpdateSystemVariables()
        {
            system_variables.Clear();
            // Entries are created one by one and appended at once, because each constructor sums
            // the registers of the entries already in the list. Inserting or reordering an entry
            // shifts the address of every later one.
            system_variables.Add(new Variable("ain", Mapa.Mapa.IR_ANALOG_INPUTS, 8, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("pulses", Mapa.Mapa.HR_PULSE_COUNT, 14, false, (byte)MasterVariable.Tipo.ULONG));
            system_variables.Add(new Variable("hours", Mapa.Mapa.HR_TIME, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("minutes", Mapa.Mapa.HR_TIME + 1, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("seconds", Mapa.Mapa.HR_TIME + 2, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("day", Mapa.Mapa.HR_TIME + 3, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("month", Mapa.Mapa.HR_TIME + 4, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("year", Mapa.Mapa.HR_TIME + 5, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("week_day", Mapa.Mapa.IR_WEEK_DAY, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("unix_ts_utc", Mapa.Mapa.IR_UNIX_TS_UTC, 1, true, (byte)MasterVariable.Tipo.ULONG));
            system_variables.Add(new Variable("unix_ts_local", Mapa.Mapa.IR_UNIX_TS_LOCAL, 1, true, (byte)MasterVariable.Tipo.ULONG));
            system_variables.Add(new Variable("sms_message", Mapa.Mapa.HR_SMS_NEW_MESSAGE, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("sms_parameter", Mapa.Mapa.IR_SMS_NEW_PARAMETER, 1, true, (byte)MasterVariable.Tipo.FLOAT));
            system_variables.Add(new Variable("sms_phone", Mapa.Mapa.IR_SMS_NEW_PHONE, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("slave_error", Mapa.Mapa.IR_SLAVE_ERROR, 1, true, (byte)MasterVariable.Tipo.ULONG));
            system_variables.Add(new Variable("modem_on", Mapa.Mapa.HR_MODEM_ON, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("modem_status", Mapa.Mapa.IR_MODEM_STATUS, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("modem_signal", Mapa.Mapa.IR_MODEM_SIGNAL, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("wifi_status", Mapa.Mapa.IR_WIFI_STATUS, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("wifi_signal", Mapa.Mapa.IR_WIFI_SIGNAL, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("mqtt_status", Mapa.Mapa.IR_MQTT_STATUS, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("mqtt_pending_log", Mapa.Mapa.IR_MQTT_PENDING_LOG_COUNT, 1, true, (byte)MasterVariable.Tipo.ULONG));
            system_variables.Add(new Variable("time_synced", Mapa.Mapa.IR_TIME_SYNCED, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("latitude", Mapa.Mapa.IR_GPS_LATITUDE, 1, true, (byte)MasterVariable.Tipo.FLOAT));
            system_variables.Add(new Variable("longitude", Mapa.Mapa.IR_GPS_LONGITUDE, 1, true, (byte)MasterVariable.Tipo.FLOAT));
            system_variables.Add(new Variable("altitude", Mapa.Mapa.IR_GPS_ALTITUDE, 1, true, (byte)MasterVariable.Tipo.FLOAT));
            system_variables.Add(new Variable("speed", Mapa.Mapa.IR_GPS_SPEED, 1, true, (byte)MasterVariable.Tipo.FLOAT));
            system_variables.Add(new Variable("battery_percentage", Mapa.Mapa.IR_BATTERY_PERCENTAGE, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("battery_status", Mapa.Mapa.IR_BATTERY_STATUS, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("battery_protection", Mapa.Mapa.HR_ENABLE_BATTERY_NTC, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("internal_temperature", Mapa.Mapa.IR_TEMPERATURE, 1, true, (byte)MasterVariable.Tipo.FLOAT));
            system_variables.Add(new Variable("button", Mapa.Mapa.IR_BUTTON, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("calendar_events_count", Mapa.Mapa.IR_CALENDAR_EVENTS_COUNT, 1, true, (byte)MasterVariable.Tipo.UINT));
            system_variables.Add(new Variable("lora_on", Mapa.Mapa.HR_MODEM_ON, 1, false, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("lora_status", Mapa.Mapa.IR_LORA_STATUS, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("lora_snr", Mapa.Mapa.IR_LORA_SNR, 1, true, (byte)MasterVariable.Tipo.NONE));
            system_variables.Add(new Variable("lora_rssi", Mapa.Mapa.IR_LORA_RSSI, 1, true, (byte)MasterVariable.Tipo.NONE));
            // Reads the function table as it stands now; in EnterProgram this runs before
            // UpdateFunctions rebuilds that table.
            UpdateKeywords();
        }

        /// <summary>
        /// Builds a space-separated keyword list from the system variable names, the function names
        /// and the fixed interface and area words used in slave and query declarations. It sets the
        /// list as the editor's first keyword set.
        /// </summary>
        private void UpdateKeywords()
        {
            string Keywords = "";
            foreach (Variable variable in system_variables)
            {
                Keywords += " " + variable.name;
            }
            foreach (Function function in functions)
            {
                Keywords += " " + function.name;
            }
            Keywords += " modbus_rs485_ext1 modbus_rs485_ext2 gavin_rs485_ext1 gavin_rs485_ext2 ble modbus_wifi modbus_modem sdi12_ext1 sdi12_ext2 big_endian little_endian";
            Keywords += " coils inputs input_registers holding_registers efento sdi12";
            _text_code.SetKeywords(0, Keywords);
        }

        /// <summary>
        /// Integer percentage, truncated. Example: first free address 151 in an area of 600
        /// registers gives 15100 / 600 = 25.
        /// </summary>
        public int VariablesMemoryUsePercentage()
        {
            return GetFirstFreeAddress(general_variables) * 100 / Mapa.Mapa.SIZE_VARIABLES;
        }
        /// <summary>
        /// Returns the first register after the highest-ending non-alias variable, so allocation
        /// only grows and never fills gaps. Example: an ulong at 0 (2 registers) and a 3-element
        /// int array at 2 give 5. An empty list gives 0.
        /// </summary>
        public int GetFirstFreeAddress(List<Variable> variable_list)
        {
            int free_address = 0;
            foreach (Variable variable in variable_list)
            {
                if(!variable.is_alias)
                {
                    int next_free_address = variable.address + variable.length * variable.Size_in_registers;
                    if (next_free_address > free_address)
                    {
                        free_address = next_free_address;
                    }
                }
            }
            return free_address;
        }
        /// <summary>
        /// Declares a 2D array of rows by columns. It returns an error message, or null once the
        /// variable is added.
        /// </summary>
        public string AddVariable(string name, byte var_type, byte rows, byte columns)
        {
            string error_name = IsNameReserved(name);
            if (error_name != null)
            {
                return error_name;
            }
            // The element count is rows times columns, stored as a byte; for example, 3 by 4 gives
            // 12.
            int length = rows * columns;
            Variable var = new Variable
            {
                name = name,
                var_type = var_type,
                length = (byte)length,
                rows = rows,
                columns = columns,
                bit = -1,
                address = GetFirstFreeAddress(general_variables)
            };
            // Checks the new end against the variable area before anything is recorded, so running
            // out of memory declares nothing.
            if((var.address + var.length * var.Size_in_registers) > Mapa.Mapa.SIZE_VARIABLES)
            {
                return Resources.Script_insufficient_variable_memory;
            }
            // Variables sit at HR_VARIABLES plus their offset in the holding register map.
            var.modbus_address = Mapa.Mapa.HR_VARIABLES + var.address;

            // Named variables also get a NamedVariable entry for the configuration; aliases never
            // do.
            if (!var.is_alias && var.Is_named)
            {
                if (var.Is_telemetry || var.Is_attribute || var.Is_shared)
                {
                    // Telemetry, attribute and shared names may have at most 16 characters, and
                    // static ones at most 13.
                    if (name.Length > 16)
                    {
                        return Resources.Script_telemetry_variable_too_long;
                    }
                }
                if (var.Is_static && (name.Length > 13))
                {
                    return Resources.Script_static_variable_too_long;
                }
                // The limit counts named entries across the whole script.
                if (named.Count >= Mapa.Mapa.MAX_NAMED_VARIABLES)
                {
                    return String.Format(Resources.Script_too_many_telemetry_variables, Mapa.Mapa.MAX_NAMED_VARIABLES);
                }
                NamedVariable nvar = new NamedVariable
                {
                    address = (ushort)var.address,
                    var_type = var.var_type,
                    length = var.length,
                    rows = var.rows,
                    columns = var.columns,
                    name = var.name,
                };
                named.Add(nvar);
            }
            general_variables.Add(var);
            return null;
        }
        /// <summary>
        /// Declares a scalar or a 1D array of length elements. It returns an error message, or null
        /// once the variable is added.
        /// </summary>
        public string AddVariable(string name, byte var_type, byte length)
        {
            string error_name = IsNameReserved(name);
            if (error_name != null)
            {
                return error_name;
            }
            Variable var = new Variable
            {
                name = name,
                var_type = var_type,
                length = length,
                columns = length,
                rows = 1,
                bit = -1,
                address = GetFirstFreeAddress(general_variables)
            };
            if ((var.address + var.length * var.Size_in_registers) > Mapa.Mapa.SIZE_VARIABLES)
            {
                return Resources.Script_insufficient_variable_memory;
            }
            var.modbus_address = Mapa.Mapa.HR_VARIABLES + var.address;
            
            if (!var.is_alias && var.Is_named)
            {
                if (var.Is_telemetry || var.Is_attribute || var.Is_shared)
                {
                    // The longest allowed name shrinks as the array grows. Telemetry, attribute
                    // and shared names may have up to 17 characters for a scalar, 16 for 2 to 10
                    // elements, 15 for 11 to 100, and 14 above that. Static names get two fewer in
                    // each band. Example: a 50-element telemetry array allows 15 characters.
                    if ((var.length == 1 && (name.Length > 17)) ||
                        ((var.length > 1) && (var.length <= 10) && (name.Length > 16)) ||
                        ((var.length > 10) && (var.length <= 100) && (name.Length > 15)) ||
                        ((var.length > 100) && (name.Length > 14)))
                    {
                        return Resources.Script_telemetry_variable_too_long;
                    }
                }
                if (var.Is_static)
                {
                    if ((var.length == 1 && (name.Length > 15)) ||
                        ((var.length > 1) && (var.length <= 10) && (name.Length > 14)) ||
                        ((var.length > 10) && (var.length <= 100) && (name.Length > 13)) ||
                        ((var.length > 100) && (name.Length > 12)))
                    {
                        return Resources.Script_static_variable_too_long;
                    }
                }
                if (named.Count >= Mapa.Mapa.MAX_NAMED_VARIABLES)
                {
                    return String.Format(Resources.Script_too_many_telemetry_variables, Mapa.Mapa.MAX_NAMED_VARIABLES);
                }
                NamedVariable nvar = new NamedVariable
                {
                    address = (ushort)var.address,
                    var_type = var.var_type,
                    length = var.length,
                    rows = var.rows,
                    columns = var.columns,
                    name = var.name,
                };
                named.Add(nvar);
            }

            // Calendar variables get a CalendarVariable entry with length 1 and default 0. Names
            // may have up to 18 characters, or 15 if the variable is also static.
            if (!var.is_alias && var.Is_calendar)
            {
                if (name.Length > 18)
                {
                    return Resources.Script_calendar_variable_too_long;
                }
                if(var.Is_static && (name.Length > 15))
                {
                    return Resources.Script_static_variable_too_long;
                }
                if (calendar.Count >= Mapa.Mapa.MAX_CALENDAR_VARIABLES)
                {
                    return String.Format(Resources.Script_too_many_telemetry_variables, Mapa.Mapa.MAX_CALENDAR_VARIABLES);
                }
                CalendarVariable cvar = new CalendarVariable
                {
                    address = (ushort)var.address,
                    var_type = var.var_type,
                    length = 1,
                    default_value = 0,
                    name = var.name,
                };
                calendar.Add(cvar);
            }
            general_variables.Add(var);
            return null;
        }
        /// <summary>
        /// System variables are searched first, so a system name shadows a declared one;
        /// IsNameReserved stops such declarations anyway. Returns null when the name is not found.
        /// </summary>
        public Variable GetVariableFromName(string name)
        {
            // First get in system variables.
            foreach (Variable system_variable in system_variables)
            {
                if (system_variable.name == name)
                {
                    return system_variable;
                }
            }
            // If not in system variables look for one that was declared.
            foreach (Variable variable in general_variables)
            {
                if (variable.name == name)
                {
                    return variable;
                }
            }
            return null;
        }
        /// <summary>
        /// Adds a variable that reuses another variable's registers. offset selects an element (-1
        /// for none) and bit selects a bit (-1 for the whole value). Returns an error message or
        /// null.
        /// </summary>
        public string AddAlias(string alias_name, string variable_name, int offset, int bit)
        {
            string error_name = IsNameReserved(alias_name);
            if(error_name!=null)
            {
                return error_name;
            }
            Variable aliased_variable = GetVariableFromName(variable_name);
            if(aliased_variable == null)
            {
                return String.Format(Resources.Script_variable_not_exist, variable_name);
            }
            // bit must be below the aliased size: 16 or 32, or 1 for a bit alias, so of another
            // bit alias only bit 0 passes. -1 always passes.
            if(bit >= aliased_variable.Size_in_bits)
            {
                return Resources.Script_wrong_bit_index;
            }
            // Offset -1 passes this check and skips the element offset below.
            if(offset>=aliased_variable.length)
            {
                return Resources.Script_array_index_too_big;
            }
            
            Variable var = new Variable
            {
                name = alias_name,
                length = 1,
                input_register = aliased_variable.input_register,
                is_alias = true,
                system = aliased_variable.system,
                address = aliased_variable.address,
                modbus_address = aliased_variable.modbus_address
            };

            if (offset != -1)
            {
                // Offsets count elements and are scaled to registers. Example: element 2 of an
                // ulong array at 8 starts at 8 + 2 * 2 = 12.
                var.address += (offset * aliased_variable.Size_in_registers);
                var.modbus_address += (offset * aliased_variable.Size_in_registers);
            }
            // Bits 16 to 31 live in the next register. Example: bit 20 at address 12 becomes bit 4
            // at address 13.
            while (bit >= 16)
            {
                var.address++;
                var.modbus_address++;
                bit = bit - 16;
            }

            // The alias keeps the aliased type. A bit other than -1 makes it a boolean, and length
            // 1 makes it pass the scalar assignment checks.
            var.bit = bit;
            var.var_type = aliased_variable.var_type;
            general_variables.Add(var);
            return null;
        }
        /// <summary>
        /// Returns the first exact-name match, or null.
        /// </summary>
        private Function GetFunctionFromName(string name)
        {
            foreach (Function function in functions)
            {
                if (name == function.name)
                {
                    return function;
                }
            }
            return null;
        }
        /// <summary>
        /// True when the count matches exactly, or when the function takes a variable count (-1)
        /// and at least one argument was given. Unknown names give false.
        /// </summary>
        private bool ValidateFunctionParameterCount(string name, int parameter_count)
        {
            foreach (Function function in functions)
            {
                if (name == function.name)
                {
                    if (parameter_count == function.parameter_count)
                    {
                        return true;
                    }
                    if ((function.parameter_count == -1) && (parameter_count>0))
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Rebuilds the built-in named constants from enum values written as decimal text, so each
        /// parses as UINT, or as INT if negative.
        /// </summary>
        public void CreateSystemConstants()
        {
            constants.Clear();
            constants.Add(new Constant("MODEM_STATUS_OFF", ((uint)Modem.StatusDescription.MODEM_STATUS_OFF).ToString()));
            constants.Add(new Constant("MODEM_STATUS_TURNING_ON", ((uint)Modem.StatusDescription.MODEM_STATUS_TURNING_ON).ToString()));
            constants.Add(new Constant("MODEM_STATUS_REGISTERING", ((uint)Modem.StatusDescription.MODEM_STATUS_REGISTERING).ToString()));
            constants.Add(new Constant("MODEM_STATUS_REGISTERED", ((uint)Modem.StatusDescription.MODEM_STATUS_REGISTERED).ToString()));
            constants.Add(new Constant("MODEM_STATUS_CONNECTING", ((uint)Modem.StatusDescription.MODEM_STATUS_CONNECTING).ToString()));
            constants.Add(new Constant("MODEM_STATUS_CONNECTED", ((uint)Modem.StatusDescription.MODEM_STATUS_CONNECTED).ToString()));
            constants.Add(new Constant("MODEM_STATUS_NO_SIM", ((int)Modem.StatusDescription.MODEM_STATUS_NO_SIM_CARD).ToString()));
            constants.Add(new Constant("MODEM_STATUS_WAITING_PIN", ((int)Modem.StatusDescription.MODEM_STATUS_WAITING_PIN).ToString()));
            constants.Add(new Constant("MODEM_STATUS_WRONG_PIN", ((int)Modem.StatusDescription.MODEM_STATUS_WRONG_PIN).ToString()));
            constants.Add(new Constant("LORA_STATUS_OFF", ((uint)Lora.StatusDescription.LORA_STATUS_OFF).ToString()));
            constants.Add(new Constant("LORA_STATUS_TURNING_ON", ((uint)Lora.StatusDescription.LORA_STATUS_TURNING_ON).ToString()));
            constants.Add(new Constant("LORA_STATUS_ON", ((uint)Lora.StatusDescription.LORA_STATUS_ON).ToString()));
            constants.Add(new Constant("LORA_STATUS_JOINING", ((uint)Lora.StatusDescription.LORA_STATUS_JOINING).ToString()));
            constants.Add(new Constant("LORA_STATUS_JOINED", ((uint)Lora.StatusDescription.LORA_STATUS_JOINED).ToString()));
            constants.Add(new Constant("LORA_STATUS_JOIN_TIMEOUT", ((uint)Lora.StatusDescription.LORA_STATUS_JOIN_TIMEOUT).ToString()));
            constants.Add(new Constant("WIFI_STATUS_OFF", ((uint)Wifi.StatusDescription.WIFI_STATUS_OFF).ToString()));
            constants.Add(new Constant("WIFI_STATUS_DISCONNECTED", ((uint)Wifi.StatusDescription.WIFI_STATUS_DISCONNECTED).ToString()));
            constants.Add(new Constant("WIFI_STATUS_CONNECTING", ((uint)Wifi.StatusDescription.WIFI_STATUS_CONNECTING).ToString()));
            constants.Add(new Constant("WIFI_STATUS_CONNECTED", ((uint)Wifi.StatusDescription.WIFI_STATUS_CONNECTED).ToString()));
            constants.Add(new Constant("MQTT_STATUS_DISCONNECTED", ((uint)Mqtt.StatusDescription.MQTT_STATUS_DISCONNECTED).ToString()));
            constants.Add(new Constant("MQTT_STATUS_CONNECTING", ((uint)Mqtt.StatusDescription.MQTT_STATUS_CONNECTING).ToString()));
            constants.Add(new Constant("MQTT_STATUS_CONNECTED", ((uint)Mqtt.StatusDescription.MQTT_STATUS_CONNECTED).ToString()));
            constants.Add(new Constant("BATTERY_STATUS_CHARGED", ((uint)MasterProtocol.BatteryStatus.CHARGED).ToString()));
            constants.Add(new Constant("BATTERY_STATUS_CHARGING", ((uint)MasterProtocol.BatteryStatus.CHARGING).ToString()));
            constants.Add(new Constant("BATTERY_STATUS_NO_POWER", ((uint)MasterProtocol.BatteryStatus.NO_POWER).ToString()));
            constants.Add(new Constant("BATTERY_STATUS_OTHER", ((uint)MasterProtocol.BatteryStatus.OTHER_ERROR).ToString()));
            constants.Add(new Constant("LED_OFF", ((uint)Configuration.ScriptConfiguration.Task.LED.LED_OFF).ToString()));
            constants.Add(new Constant("LED_ON", ((uint)Configuration.ScriptConfiguration.Task.LED.LED_ON).ToString()));
            constants.Add(new Constant("LED_BLINK_SLOW", ((uint)Configuration.ScriptConfiguration.Task.LED.LED_BLINK_SLOW).ToString()));
            constants.Add(new Constant("LED_BLINK_FAST", ((uint)Configuration.ScriptConfiguration.Task.LED.LED_BLINK_FAST).ToString()));
            constants.Add(new Constant("LED_BLIP", ((uint)Configuration.ScriptConfiguration.Task.LED.LED_BLIP).ToString()));
            constants.Add(new Constant("POWER_OFF", ((uint)Configuration.ScriptConfiguration.Task.POWER.POWER_OFF).ToString()));
            constants.Add(new Constant("POWER_12V", ((uint)Configuration.ScriptConfiguration.Task.POWER.POWER_12V).ToString()));
            constants.Add(new Constant("POWER_24V", ((uint)Configuration.ScriptConfiguration.Task.POWER.POWER_24V).ToString()));
        }
        /// <summary>
        /// Returns the first exact-name match, or null.
        /// </summary>
        public Constant GetConstantFromName(string name)
        {
            foreach (Constant constant in constants)
            {
                if (constant.name == name)
                {
                    return constant;
                }
            }
            return null;
        }
        /// <summary>
        /// Declares a user constant. The value text is parsed by Constant and kept as text, which
        /// later uses read again.
        /// </summary>
        public string AddConstant(string name, string value)
        {
            string error_name = IsNameReserved(name);
            if (error_name != null)
            {
                return error_name;
            }
            Constant constant = new Constant(name, value);
            if (constant.type == Constant.Tipo.NULL)
            {
                // Returns a fixed message rather than a resource string.
                return "El número no es válido";
            }
            constants.Add(constant);
            return null;
        }        
        /// <summary>
        /// Returns an error message if the name is already a variable, a constant or a function,
        /// checked in that order; otherwise returns null.
        /// </summary>
        public string IsNameReserved(string name)
        {
            if (GetVariableFromName(name) != null)
            {
                return String.Format(Resources.Script_variable_with_same_name, name);
            }
            if (GetConstantFromName(name) != null)
            {
                return String.Format(Resources.Script_constant_with_same_name, name);
            }
            if (GetFunctionFromName(name) != null)
            {
                return String.Format(Resources.Script_function_with_same_name, name);
            }
            return null;
        }

        #region parser handler
        /// <summary>
        /// Resets per-compile state before the walk: the tables and buffers, the expression levels
        /// to -1, the call counters, the assembly length, the task count and the call depth. It
        /// then reloads the built-in variables, constants and functions.
        /// </summary>
        public override void EnterProgram([NotNull] valvarioCParser.ProgramContext context)
        {
            _instructionsGlobal.Clear();
            _grid_result.Rows.Clear();
            _compilingLogReport = false;
            constants.Clear();
            general_variables.Clear();
            named.Clear();
            calendar.Clear();
            slaves.Clear();
            queries.Clear();
            // New buffer stacks are made for each compile, so nothing buffered by an earlier
            // compile survives.
            _instructionsExp1 = new List<List<Instruction>>();
            _compilingExpression1 = new List<bool>();
            _expression1NestingLevel = -1;
            _instructionsExp2 = new List<List<Instruction>>();
            _compilingExpression2 = new List<bool>();
            _expression2NestingLevel = -1;
            // Resets the counters of the current function objects; UpdateFunctions below replaces
            // them with new objects whose counters start at zero.
            foreach (Function function in functions)
            {
                function.call_index_count = 0;
            }
            _assembly_length = 0;
            _task_count = 0;
            _functionNestingLevel = -1;
            // Runs after constants.Clear, so the built-in variables and constants are present
            // before any declaration is checked against them.
            UpdateSystemVariables();
            CreateSystemConstants();
            UpdateFunctions();
            _finishedDeclarations = false;
        }
        /// <summary>
        /// Ends the program with END and publishes the program, its byte length, the task count and
        /// the tables.
        /// </summary>
        public override void ExitProgram([NotNull] valvarioCParser.ProgramContext context)
        {
            AddInstruction(new Instruction(Instruction.Type.INSTR_END, "END"));

            FormMain.dlgScript._assembly_length = _assembly_length;
            FormMain.dlgScript._task_count = _task_count;
            // Assigns references, not copies: the configuration holds the same lists this listener
            // fills and later clears.
            FormMain.configuration.script.asm = _instructionsGlobal;
            FormMain.configuration.script.named = named;
            FormMain.configuration.script.calendar = calendar;
            FormMain.configuration.script.slaves = slaves;
            FormMain.configuration.script.queries = queries;
            // Computed from general_variables once all declarations have been seen.
            variablesMemoryUsePercentage = VariablesMemoryUsePercentage();
        }

        //# Declaration
        public override void EnterCONSTDEC_NUMBER([NotNull] valvarioCParser.CONSTDEC_NUMBERContext context)
        {
            // ExitNUMBER_EXPRESSION or ExitNEGATIVE_NUMBER_EXPRESSION sees this flag, adds the
            // constant under this name and clears the flag. Child 1 is the constant's name.
            _constantDeclaration = true;
            _constantName = context.children[1].GetText();
        }
        /// <summary>
        /// Each declaration form resets _varType on entry, so modifiers from a previous declaration
        /// do not carry over.
        /// </summary>
        public override void EnterVARDEC([NotNull] valvarioCParser.VARDECContext context)
        {
            _varType = 0;
        }
        public override void EnterVARDEC_ARRAY([NotNull] valvarioCParser.VARDEC_ARRAYContext context)
        {
            _varType = 0;
        }
        public override void EnterVARINIT_NUMBER([NotNull] valvarioCParser.VARINIT_NUMBERContext context)
        {
            _varType = 0;
        }
        public override void EnterVARINIT_CONST([NotNull] valvarioCParser.VARINIT_CONSTContext context)
        {
            _varType = 0;
        }
        public override void EnterVARINIT_ARRAY([NotNull] valvarioCParser.VARINIT_ARRAYContext context)
        {
            _varType = 0;
        }
        public override void EnterQUERYDEC([NotNull] valvarioCParser.QUERYDECContext context)
        {
            _varType = 0;
        }
        public override void EnterQUERYDEC_ARRAY([NotNull] valvarioCParser.QUERYDEC_ARRAYContext context)
        {
            _varType = 0;
        }
        public override void EnterSTORAGE([NotNull] valvarioCParser.STORAGEContext context)
        {
            // Assigns rather than ORs, so it relies on running before the class and type handlers
            // add their bits.
            if (context.children[0].GetText() == "static") _varType = (byte)MasterVariable.Tipo.STATIC;
        }
        public override void EnterCLASS_DEF([NotNull] valvarioCParser.CLASS_DEFContext context)
        {
            // ORs in the class bits for telemetry, attribute, shared or calendar.
            if (context.children[0].GetText() == "telemetry") _varType |= (byte)MasterVariable.Tipo.TELEMETRY;
            else if (context.children[0].GetText() == "attribute") _varType |= (byte)MasterVariable.Tipo.ATTRIBUTE;
            else if (context.children[0].GetText() == "shared") _varType |= (byte)MasterVariable.Tipo.SHARED;
            else if (context.children[0].GetText() == "calendar") _varType |= (byte)MasterVariable.Tipo.CALENDAR;
        }
        public override void EnterTYPE_DEF([NotNull] valvarioCParser.TYPE_DEFContext context)
        {
            // ORs in the numeric type bits selected by the keyword.
            if (context.children[0].GetText() == "int") _varType |= (byte)MasterVariable.Tipo.INT;
            else if (context.children[0].GetText() == "uint") _varType |= (byte)MasterVariable.Tipo.UINT;
            else if (context.children[0].GetText() == "long") _varType |= (byte)MasterVariable.Tipo.LONG;
            else if (context.children[0].GetText() == "ulong") _varType |= (byte)MasterVariable.Tipo.ULONG;
            else if (context.children[0].GetText() == "float") _varType |= (byte)MasterVariable.Tipo.FLOAT;
        }

        /// <summary>
        /// Declares one uninitialized scalar from a declaration list.
        /// </summary>
        public override void ExitVARDECLIST_SINGLE([NotNull] valvarioCParser.VARDECLIST_SINGLEContext context)
        {
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }
            _varLength = 1;
            if ((_varLength > 1) && ((_varType & (byte)MasterVariable.Tipo.CALENDAR) == (byte)MasterVariable.Tipo.CALENDAR))
            {
                AddErrorToGrid(Resources.Script_calendar_variable_cant_be_array, context.Start.Line);
                return;
            }
            // Calendar variables must be declared with an initializer, so a bare calendar
            // declaration is rejected.
            if ((_varType & (byte)MasterVariable.Tipo.CALENDAR) == (byte)MasterVariable.Tipo.CALENDAR)
            {
                AddErrorToGrid(Resources.Script_calendar_variable_must_init, context.Start.Line);
                return;
            }

            // In a list element, child 0 is the name.
            string VariableName = context.children[0].GetText();
            string name_error = AddVariable(VariableName, _varType, _varLength);
            if (name_error != null)
            {
                AddErrorToGrid(name_error, context.Start.Line);
            }
        }
        /// <summary>
        /// Declares a further name in a comma list, with _varType as left by the declaration's
        /// modifiers.
        /// </summary>
        public override void ExitVARDECLIST_MULT([NotNull] valvarioCParser.VARDECLIST_MULTContext context)
        {
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }
            if ((_varType & (byte)MasterVariable.Tipo.CALENDAR) == (byte)MasterVariable.Tipo.CALENDAR)
            {
                AddErrorToGrid(Resources.Script_calendar_variable_must_init, context.Start.Line);
                return;
            }
            _varLength = 1;
            string VariableName = context.children[0].GetText();
            string name_error = AddVariable(VariableName, _varType, _varLength);
            if (name_error != null)
            {
                AddErrorToGrid(name_error, context.Start.Line);
            }
        }
        /// <summary>
        /// Declares an uninitialized 1D or 2D array, using the sizes left by the ARRAY_* handler.
        /// </summary>
        public override void ExitVARDEC_ARRAY([NotNull] valvarioCParser.VARDEC_ARRAYContext context)
        {
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }
            _varLength = _arrayColumns;

            if ((_varType & (byte)MasterVariable.Tipo.CALENDAR) == (byte)MasterVariable.Tipo.CALENDAR)
            {
                AddErrorToGrid(Resources.Script_calendar_variable_must_init, context.Start.Line);
                return;
            }
            // The name's child index depends on which optional modifiers are present: storage and
            // class each add one child. Example: static telemetry int a[4] has the name at child
            // 3.
            int child;
            bool is_STORAGE_defined = (_varType & (byte)MasterVariable.Tipo.STATIC) != 0;
            bool is_CLASS_DEF_defined = (_varType & ((byte)MasterVariable.Tipo.CLASS_MASK | (byte)MasterVariable.Tipo.CALENDAR)) != 0;

            if (is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                child = 3;
            }
            else if (is_STORAGE_defined && !is_CLASS_DEF_defined)
            {
                child = 2;
            }
            else if (!is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                child = 2;
            }
            else
            {
                child = 1;
            }

            string VariableName = context.children[child].GetText();
            string error;
            // Rows equal to 1 means the size was given in 1D form; otherwise the 2D overload
            // stores rows and columns.
            if (_arrayRows == 1)
            {
                error = AddVariable(VariableName, _varType, _varLength);
            }
            else
            {
                error = AddVariable(VariableName, _varType, _arrayRows, _arrayColumns);
            }
            if (error != null)
            {
                AddErrorToGrid(error, context.Start.Line);
            }
        }
        /// <summary>
        /// Declares a scalar initialized from a number literal, and emits ST_IFNDEF for the new
        /// address.
        /// </summary>
        public override void ExitVARINIT_NUMBER([NotNull] valvarioCParser.VARINIT_NUMBERContext context)
        {
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }

            List<Instruction> _instructions = new List<Instruction>();
            string VariableName = "";
            string VariableValue = "";

            // Calendar counts as a class here, so a calendar variable takes the same child
            // positions as a classed one.
            bool is_STORAGE_defined = (_varType & (byte)MasterVariable.Tipo.STATIC) != 0;
            bool is_CLASS_DEF_defined = ((_varType & (byte)MasterVariable.Tipo.CLASS_MASK) != 0) || ((_varType & (byte)MasterVariable.Tipo.CALENDAR) == (byte)MasterVariable.Tipo.CALENDAR);

            // Example: static telemetry int x = 5 puts the name at child 3 and the value at child
            // 5; int x = 5 puts them at 1 and 3.
            if (is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                VariableName = context.children[3].GetText();
                VariableValue = context.children[5].GetText();
            }
            else if (is_STORAGE_defined && !is_CLASS_DEF_defined)
            {
                VariableName = context.children[2].GetText();
                VariableValue = context.children[4].GetText();
            }
            else if (!is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                VariableName = context.children[2].GetText();
                VariableValue = context.children[4].GetText();
            }
            else
            {
                VariableName = context.children[1].GetText();
                VariableValue = context.children[3].GetText();
            }

            _varLength = 1;
            string name_error = AddVariable(VariableName, _varType, _varLength);
            if (name_error != null)
            {
                AddErrorToGrid(name_error, context.Start.Line);
                return;
            }

            Variable _var = general_variables[general_variables.Count - 1];
            // ST_IFNDEF carries the variable's address, system flag and type; it is the only
            // instruction this handler emits.
            _instructions.Add(new Instruction(Instruction.Type.INSTR_SAVE_IF_NOT_DEFINED, ""));
            _instructions[_instructions.Count - 1].InstructionByte(_var.address, _var.system, _var.var_type, "ST_IFNDEF " + _var.name + "(" + _var.address.ToString() + ")");
            AddInstructionsRange(_instructions);
        }
        /// <summary>
        /// Declares a scalar initialized from a named constant. It loads the constant's literal,
        /// typed against the new variable, then stores it with ST_IFNDEF.
        /// </summary>
        public override void ExitVARINIT_CONST([NotNull] valvarioCParser.VARINIT_CONSTContext context)
        {
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }

            List<Instruction> _instructions = new List<Instruction>();
            string VariableName = "";
            string ConstantName = "";

            string VariableValue = "";
            _varLength = 1;

            bool is_STORAGE_defined = (_varType & (byte)MasterVariable.Tipo.STATIC) != 0;
            bool is_CLASS_DEF_defined = ((_varType & (byte)MasterVariable.Tipo.CLASS_MASK) != 0) || ((_varType & (byte)MasterVariable.Tipo.CALENDAR) == (byte)MasterVariable.Tipo.CALENDAR);

            if (is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                VariableName = context.children[3].GetText();
                ConstantName = context.children[5].GetText();
            }
            else if (is_STORAGE_defined && !is_CLASS_DEF_defined)
            {
                VariableName = context.children[2].GetText();
                ConstantName = context.children[4].GetText();
            }
            else if (!is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                VariableName = context.children[2].GetText();
                ConstantName = context.children[4].GetText();
            }
            else
            {
                VariableName = context.children[1].GetText();
                ConstantName = context.children[3].GetText();
            }

            // The constant is looked up before AddVariable, so an unknown constant declares
            // nothing.
            Constant _constant = GetConstantFromName(ConstantName);
            if (_constant == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_const_not_declared, ConstantName), context.Start.Line);
                return;
            }
            VariableValue = _constant.text;
            string name_error = AddVariable(VariableName, _varType, _varLength);
            if (name_error != null)
            {
                AddErrorToGrid(name_error, context.Start.Line);
                return;
            }
            Variable _var = general_variables[general_variables.Count - 1];
            // A literal whose kind does not fit the variable adds an error and no load
            // instructions.
            _instructions.AddRange(CompileLiteral(VariableValue, _var, context.Start.Line));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_SAVE_IF_NOT_DEFINED, ""));
            _instructions[_instructions.Count - 1].InstructionByte(_var.address, _var.system, _var.var_type, "ST_IFNDEF " + _var.name + "(" + _var.address.ToString() + ")");
            AddInstructionsRange(_instructions);
        }
        /// <summary>
        /// Declares a 1D array with an initializer list, emitting one typed load and one ST_IFNDEF
        /// per element.
        /// </summary>
        public override void ExitVARINIT_ARRAY([NotNull] valvarioCParser.VARINIT_ARRAYContext context)
        {
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }
            if ((_varType & (byte)MasterVariable.Tipo.CALENDAR) == (byte)MasterVariable.Tipo.CALENDAR)
            {
                AddErrorToGrid(Resources.Script_calendar_variable_cant_be_array, context.Start.Line);
                return;
            }

            List<Instruction> _instructions = new List<Instruction>();
            string VariableName = "";
            string VariableValue = "";

            // _arrayPosition is the size from the brackets, set by the ARRAY_1D handler.
            _varLength = _arrayPosition;

            int child;
            bool is_STORAGE_defined = (_varType & (byte)MasterVariable.Tipo.STATIC) != 0;
            bool is_CLASS_DEF_defined = (_varType & ((byte)MasterVariable.Tipo.CLASS_MASK | (byte)MasterVariable.Tipo.CALENDAR)) != 0;

            if (is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                VariableName = context.children[3].GetText();
                child = 7;
            }
            else if (is_STORAGE_defined && !is_CLASS_DEF_defined)
            {
                VariableName = context.children[2].GetText();
                child = 6;
            }
            else if (!is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                VariableName = context.children[2].GetText();
                child = 6;
            }
            else
            {
                VariableName = context.children[1].GetText();
                child = 5;
            }

            // The list is taken from the child's text and split at commas; for example, {1,2,3}
            // gives three values.
            string[] values = context.children[child].GetText().Split(new char[] { ',' });
            // A size of 1 is rejected, the number of values must equal the declared size, and the
            // size must be 2 to 255.
            if (_varLength == 1)
            {
                AddErrorToGrid(Resources.Script_array_size_one, context.Start.Line);
                return;
            }
            if (_varLength != values.Length)
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                return;
            }
            if ((_varLength < 2) || (_varLength > 255))
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                return;
            }

            string name_error = AddVariable(VariableName, _varType, _varLength);
            if (name_error != null)
            {
                AddErrorToGrid(name_error, context.Start.Line);
                return;
            }
            Variable _var = general_variables[general_variables.Count - 1];
            // ADDR steps through the elements: one register each, or two for 32-bit types.
            // Example: an ulong array of 3 at address 4 stores to 4, 6 and 8.
            int ADDR = _var.address;
            int multiplier = 1;
            if (_var.Is_32_bits) multiplier = 2;
            Constant _value = new Constant("", "");
            
            for (int i = 0; i < _varLength; i++)
            {
                _value = new Constant("", values[i]);
                // Each element is checked. Int or long rejects non-integer text, uint or ulong
                // rejects a leading '-', any non-float rejects a float literal, and a float
                // rejects a non-float. The first mismatch ends the declaration, after AddVariable
                // has already declared the array.
                if (((_var.Is_int || _var.Is_long) && ((_value.type != Constant.Tipo.INT) && (_value.type != Constant.Tipo.UINT))) ||
                   (((_var.Is_uint || _var.Is_ulong) && _value.text.StartsWith("-"))) ||
                   ((!_var.Is_float && (_value.type == Constant.Tipo.FLOAT))) ||
                   ((_var.Is_float && (_value.type != Constant.Tipo.FLOAT))))
                {
                    AddErrorToGrid(Resources.Script_type_missmatch, context.Start.Line);
                    return;
                }
                VariableValue = _value.text;
                _instructions.AddRange(CompileLiteral(VariableValue, _var, context.Start.Line));
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SAVE_IF_NOT_DEFINED, ""));
                _instructions[_instructions.Count - 1].InstructionByte(ADDR, _var.system, _var.var_type, "ST_IFNDEF " + _var.name + "(" + ADDR.ToString() + ")");
                ADDR += multiplier;
            }
            AddInstructionsRange(_instructions);
        }

        //# Variable alias
        public override void EnterVARDEC_ALIAS([NotNull] valvarioCParser.VARDEC_ALIASContext context)
        {
            // While this is set, the array bracket handlers accept 0, since in an alias the
            // bracket holds an index rather than a size.
            _compilingAlias = true;
        }
        /// <summary>
        /// Declares an alias of a whole variable, when child 4 is ';', or of one element given in
        /// brackets. Child 1 is the alias name and child 3 the aliased variable.
        /// </summary>
        public override void ExitVARDEC_ALIAS([NotNull] valvarioCParser.VARDEC_ALIASContext context)
        {
            _compilingAlias = false;
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }

            int offset = 0;

            string aliased_variable_name;
            string alias_name;

            alias_name = context.children[1].GetText();
            aliased_variable_name = context.children[3].GetText();

            Variable aliased_variable = GetVariableFromName(aliased_variable_name);
            if (aliased_variable == null)
            {
                AddErrorToGrid(Resources.Script_variable_not_exist, context.Start.Line);
                return;
            }
            
            if(context.children[4].GetText() == ";")
            {
                offset = -1;
            }
            else
            {        
                // For a 2D target, the flat element index is row * columns + column. Example:
                // [2][1] in a 3 by 4 array gives 9.
                if (aliased_variable.rows > 1)
                {
                    offset = _arrayRows * aliased_variable.columns + _arrayColumns;
                }
                else
                {
                    offset = _arrayColumns;
                }
                if (offset < 0 || offset > aliased_variable.length - 1)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_index, context.Start.Line);
                    return;
                }
            }
            
            // Bit -1 makes the alias cover the whole value.
            string name_error = AddAlias(alias_name, aliased_variable_name, offset, -1);
            if(name_error != null)
            {
                AddErrorToGrid(name_error, context.Start.Line);
                return;
            }
        }
        public override void EnterVARDEC_ALIAS_BIT([NotNull] valvarioCParser.VARDEC_ALIAS_BITContext context)
        {
            _compilingAlias = true;
        }
        /// <summary>
        /// Declares a bit alias of a whole variable (child 4 is '.') or of an element. The bit is
        /// given as a number or as the name of a constant.
        /// </summary>
        public override void ExitVARDEC_ALIAS_BIT([NotNull] valvarioCParser.VARDEC_ALIAS_BITContext context)
        {
            _compilingAlias = false;
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }

            int offset = 0;
            int bit_index = -1;

            Constant _const;
            string aliased_variable_name;
            string alias_name;

            alias_name = context.children[1].GetText();
            aliased_variable_name = context.children[3].GetText();

            Variable aliased_variable = GetVariableFromName(aliased_variable_name);
            if (aliased_variable == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,aliased_variable_name), context.Start.Line);
                return;
            }

            if (context.children[4].GetText() == ".")
            {
                offset = -1;
                // The bit token is a terminal. A NAME is resolved through the constants table, and
                // an INTEGER is parsed directly; any other token leaves bit_index at -1.
                ITerminalNode tn = context.children[5] as ITerminalNode;
                if (tn != null)
                {
                    IToken t = tn.Symbol;
                    if(t.Type == valvarioCLexer.NAME)
                    {
                        string _constantName = context.children[5].GetText();
                        _const = GetConstantFromName(_constantName);
                        if (_const == null)
                        {
                            AddErrorToGrid(String.Format(Resources.Script_const_not_declared, _constantName), context.Start.Line);
                            return;
                        }
                        bit_index = System.Int32.Parse(_const.text);
                    }
                    else if (t.Type == valvarioCLexer.INTEGER)
                    {
                        bit_index = System.Int32.Parse(context.children[5].GetText());
                    }
                }
            }
            else
            { 
                // Uses the same element offset as a plain alias; the bit then comes from child 6.
                if (aliased_variable.rows > 1)
                {
                    offset = _arrayRows * aliased_variable.columns + _arrayColumns;
                }
                else
                {
                    offset = _arrayColumns;
                }
                if (offset < 0 || offset > aliased_variable.length - 1)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_index, context.Start.Line);
                    return;
                }
                ITerminalNode tn = context.children[6] as ITerminalNode;
                if (tn != null)
                {
                    IToken t = tn.Symbol;
                    if (t.Type == valvarioCLexer.NAME)
                    {
                        string _constantName = context.children[6].GetText();
                        _const = GetConstantFromName(_constantName);
                        if (_const == null)
                        {
                            AddErrorToGrid(String.Format(Resources.Script_const_not_declared, _constantName), context.Start.Line);
                            return;
                        }
                        bit_index = System.Int32.Parse(_const.text);
                    }
                    else if (t.Type == valvarioCLexer.INTEGER)
                    {
                        bit_index = System.Int32.Parse(context.children[6].GetText());
                    }
                }
            }
            // AddAlias checks the bit against the variable's size and moves bits 16 and up to the
            // next register.
            string name_error = AddAlias(alias_name, aliased_variable_name, offset, bit_index);
            if (name_error != null)
            {
                AddErrorToGrid(name_error, context.Start.Line);
                return;
            }
        }
        

        //# Slave config
        public override void EnterSLAVEDEC([NotNull] valvarioCParser.SLAVEDECContext context)
        {
            // Registers a slave device from its comma-separated parameters; queries declared after
            // it attach to it.
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }
            try
            {
                // Parameter 0 names the interface and decides how the other parameters are read.
                string[] _params = context.children[2].GetText().Split(new char[] { ',' });
                string _iface = _params[0];
                _iface = _iface.ToLower();
                // Recorded before any check, so the following queries are validated against this
                // interface even if the slave is rejected.
                _slaveiface = _iface;
                // At most SLAVE_ID_MAX slaves are allowed.
                if (slaves.Count == (int)Configuration.ScriptConfiguration.Slave.ID.SLAVE_ID_MAX)
                {
                    AddErrorToGrid(String.Format(Resources.Script_too_many_slaves, (int)Configuration.ScriptConfiguration.Slave.ID.SLAVE_ID_MAX), context.Start.Line);
                    return;
                }
                Slave _slave = new Slave();
                // RS-485 Modbus takes slave id, period and byte order (little_endian or
                // big_endian).
                if ((_iface == "modbus_rs485_ext1") || (_iface == "modbus_rs485_ext2"))
                {
                    if (_iface == "modbus_rs485_ext1")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.RS485_EXTERNAL_1;
                    }
                    else if (_iface == "modbus_rs485_ext2")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.RS485_EXTERNAL_2;
                    }
                    _slave.slave_id = Convert.ToByte(_params[1]);
                    _slave.period = Convert.ToByte(_params[2]);

                    // A period of 0 is rejected. Period and slave id must fit a byte, or Convert
                    // throws into the catch.
                    if (_slave.period == 0)
                    {
                        AddErrorToGrid(Resources.Script_query_frequency_not_cero, context.Start.Line);
                        return;
                    }
                    string _encoding = _params[3];

                    if (_encoding == "little_endian")
                    {
                        _slave.encoding = (byte)MasterQuery.Encoding.LITTLE_ENDIAN;
                    }
                    else if (_encoding == "big_endian")
                    {
                        _slave.encoding = (byte)MasterQuery.Encoding.BIG_ENDIAN;
                    }
                    else
                    {
                        AddErrorToGrid(Resources.Script_wrong_encoding, context.Start.Line);
                        return;
                    }
                }
                else if ( (_iface == "gavin_rs485_ext1") || (_iface == "gavin_rs485_ext2" ))
                {
                    // RS-485 gavin takes slave id and period, with no byte order.
                    if (_iface == "gavin_rs485_ext1")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.GAVIN_RS485_EXTERNAL_1;
                    }
                    else if (_iface == "gavin_rs485_ext2")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.GAVIN_RS485_EXTERNAL_2;
                    } 
                    _slave.slave_id = Convert.ToByte(_params[1]);
                    _slave.period = Convert.ToByte(_params[2]);

                    if (_slave.period == 0)
                    {
                        AddErrorToGrid(Resources.Script_query_frequency_not_cero, context.Start.Line);
                        return;
                    }
                }
                else if (_iface == "ble")
                {
                    // BLE takes a MAC address, stored as six bytes in ip, and then the period.
                    _slave.iface = (byte)MasterProtocol.Tipo.BLE;
                    string _mac = _params[1];

                    if (!FormMain.IsMACAddress(_mac))
                    {
                        AddErrorToGrid(Resources.Script_ble_must_be_mac, context.Start.Line);
                        return;
                    }
                    byte[] _macbytes = System.Net.NetworkInformation.PhysicalAddress.Parse(_mac).GetAddressBytes();
                    _slave.ip[0] = _macbytes[0];
                    _slave.ip[1] = _macbytes[1];
                    _slave.ip[2] = _macbytes[2];
                    _slave.ip[3] = _macbytes[3];
                    _slave.ip[4] = _macbytes[4];
                    _slave.ip[5] = _macbytes[5];
                    _slave.period = Convert.ToByte(_params[2]);
                }
                else if ((_iface == "modbus_wifi") || (_iface == "modbus_modem"))
                {
                    // Modbus over WiFi or modem takes IP address, port, slave id, period and byte
                    // order. The first four address bytes fill ip[0] to ip[3], and the last two
                    // bytes are zero.
                    if (_iface == "modbus_wifi")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.WIFI;
                    }
                    else if (_iface == "modbus_modem")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.MODEM;
                    }

                    string _ip = _params[1];
                    if (!FormMain.IsIPAddress(_ip))
                    {
                        AddErrorToGrid(Resources.Script_ip_must_be_ip, context.Start.Line);
                        return;
                    }
                    byte[] _bytes = System.Net.IPAddress.Parse(_ip).GetAddressBytes();
                    _slave.ip[0] = _bytes[0];
                    _slave.ip[1] = _bytes[1];
                    _slave.ip[2] = _bytes[2];
                    _slave.ip[3] = _bytes[3];
                    _slave.ip[4] = 0;
                    _slave.ip[5] = 0;

                    _slave.port = Convert.ToUInt16(_params[2]);
                    _slave.slave_id = Convert.ToByte(_params[3]);
                    _slave.period = Convert.ToByte(_params[4]);

                    if (_slave.period == 0)
                    {
                        AddErrorToGrid(Resources.Script_query_frequency_not_cero, context.Start.Line);
                        return;
                    }
                    string _encoding = _params[5];

                    if (_encoding == "little_endian")
                    {
                        _slave.encoding = (byte)MasterQuery.Encoding.LITTLE_ENDIAN;
                    }
                    else if (_encoding == "big_endian")
                    {
                        _slave.encoding = (byte)MasterQuery.Encoding.BIG_ENDIAN;
                    }
                    else
                    {
                        AddErrorToGrid(Resources.Script_wrong_encoding, context.Start.Line);
                        return;
                    }
                }
                else if (_iface == "sdi12_ext1" || _iface == "sdi12_ext2")
                {
                    // SDI-12 uses the first character of parameter 1 as the sensor address. It
                    // must be an ASCII digit or letter (48 to 57, 65 to 90 or 97 to 122), and the
                    // period follows.
                    if (_iface == "sdi12_ext1")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.SDI12_EXTERNAL_1;
                    }
                    else if (_iface == "sdi12_ext2")
                    {
                        _slave.iface = (byte)MasterQuery.Interface.SDI12_EXTERNAL_2;
                    }
                    string _address = _params[1];
                    _slave.slave_id = (byte)_address[0];
                    if((_slave.slave_id < 48) || (_slave.slave_id > 57))
                    {
                        if ((_slave.slave_id < 65) || (_slave.slave_id > 90))
                        {
                            if ((_slave.slave_id < 97) || (_slave.slave_id > 122))
                            {
                                AddErrorToGrid(Resources.Script_sdi12_address_must_be_alphanumeric, context.Start.Line);
                                return;
                            }
                        }
                    }
                    _slave.period = Convert.ToByte(_params[2]);
                }
                else
                {
                    AddErrorToGrid(Resources.Script_wrong_interface, context.Start.Line);
                    return;
                }
                // The slave is added only when every check has passed.
                slaves.Add(_slave);
            }
            catch
            {
                // Missing parameters, unparsable addresses, or numbers that do not fit their byte
                // or ushort field end here.
                AddErrorToGrid(Resources.Script_wrong_slave_definition, context.Start.Line);
            }
        }

        //# Query config
        public override void ExitQUERYDEC([NotNull] valvarioCParser.QUERYDECContext context)
        {
            // Declares a scalar query variable. The name and parameter children shift with the
            // modifiers present, and the parameter text is split at commas for CompileQuery.
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }
            int child;
            int params_child;
            bool is_STORAGE_defined = (_varType & (byte)MasterVariable.Tipo.STATIC) != 0;
            bool is_CLASS_DEF_defined = (_varType & ((byte)MasterVariable.Tipo.CLASS_MASK | (byte)MasterVariable.Tipo.CALENDAR)) != 0;

            if (is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                child = 3;
                params_child = 7;
            }
            else if (is_STORAGE_defined && !is_CLASS_DEF_defined)
            {
                child = 2;
                params_child = 6;
            }
            else if (!is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                child = 2;
                params_child = 6;
            }
            else
            {
                child = 1;
                params_child = 5;
            }

            string VariableName = context.children[child].GetText();
            byte _length = 1;

            string[] _params = context.children[params_child].GetText().Split(new char[] { ',' });
            CompileQuery(VariableName, _varType, _length, _params, context.Start.Line);
        }
        /// <summary>
        /// Array form: the length comes from _arrayPosition. A length below 1 is reported and
        /// replaced by 1, so the variable is still declared.
        /// </summary>
        public override void ExitQUERYDEC_ARRAY([NotNull] valvarioCParser.QUERYDEC_ARRAYContext context)
        {
            if (_finishedDeclarations)
            {
                AddErrorToGrid(Resources.Script_assignment_after_declarations, context.Start.Line);
                return;
            }
            int child;
            int params_child;
            bool is_STORAGE_defined = (_varType & (byte)MasterVariable.Tipo.STATIC) != 0;
            bool is_CLASS_DEF_defined = (_varType & ((byte)MasterVariable.Tipo.CLASS_MASK | (byte)MasterVariable.Tipo.CALENDAR)) != 0;

            if (is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                child = 3;
                params_child = 8;
            }
            else if (is_STORAGE_defined && !is_CLASS_DEF_defined)
            {
                child = 2;
                params_child = 7;
            }
            else if (!is_STORAGE_defined && is_CLASS_DEF_defined)
            {
                child = 2;
                params_child = 7;
            }
            else
            {
                child = 1;
                params_child = 6;
            }

            string VariableName = context.children[child].GetText();
            byte _length = 1;

            string[] _params = context.children[params_child].GetText().Split(new char[] { ',' });
            _length = _arrayPosition;
            if (_length < 1)
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                _length = 1;
            }
            CompileQuery(VariableName, _varType, _length, _params, context.Start.Line);
        }
        #endregion

        #region assignment
        /// <summary>
        /// Compiles name = expression: the value's code from the current EXPRESSION1 level, then a
        /// store to the variable. Constants, unknown names, arrays and read-only variables are
        /// rejected.
        /// </summary>
        public override void ExitASSIGNMENT_VAR([NotNull] valvarioCParser.ASSIGNMENT_VARContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            // A 1D array needs an index; 2D arrays are reported separately below.
            if (var.length > 1 && var.rows == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_array,variable_name), context.Start.Line);
                return;
            }
            if (var.rows > 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            // Consumes the value's buffered code and pops its level.
            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            // Bit aliases store a single bit, using the bit fixed at alias time.
            if (var.bit != -1)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SET_BIT_VARIABLE, ""));
                _instructions[_instructions.Count - 1].InstructionBit(var.address, var.system, var.bit, var.var_type, "STBIT " + var.name + "(" + var.address.ToString() + ")." + var.bit.ToString());
            }
            else
            {
                // ST encodes the address and system flag in its first byte; the text is the
                // listing line.
                _instructions.Add(new Instruction(Instruction.Type.INSTR_STORE, ""));
                _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "ST " + var.name + "(" + var.address.ToString() + ")");
            }
            // Inside a for header's update, this code is deferred to the end of the loop body.
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles name op= expression for + - * / % &amp; | ^.
        /// </summary>
        public override void ExitASSIGNMENT_COMPOUND_VAR([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_VARContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();
            string operator_name = context.children[1].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.length > 1 && var.rows == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_array,variable_name), context.Start.Line);
                return;
            }
            if (var.rows > 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            // The stack holds the current value with the right-hand side on top, so the operator
            // applies as current op rhs.
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LD " + variable_name + "(" + var.address.ToString() + ")");
            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            // Example: x -= 3 emits LD x, LDL 3, SUB, ST x.
            if (operator_name == "+")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else if (operator_name == "-")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            else if (operator_name == "*")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            }
            else if (operator_name == "/")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_DIV, "DIV"));
            }
            else if (operator_name == "%")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            else if (operator_name == "&")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_AND, "AND"));
            }
            else if (operator_name == "|")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_OR, "OR"));
            }
            else if (operator_name == "^")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_XOR, "XOR"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "ST " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles name.bit = expression, storing one bit of a scalar.
        /// </summary>
        public override void ExitASSIGNMENT_VARBIT([NotNull] valvarioCParser.ASSIGNMENT_VARBITContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }

            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }
            
            int ADDR = var.address;
            int bit_index;

            string value_string = context.children[2].GetText();
            try
            {
                // The bit must be a decimal number below the variable's size. Example: bit 17 of
                // an ulong at 6 becomes bit 1 of register 7, while bit 17 of a uint is rejected.
                bit_index = Convert.ToUInt16(value_string);
                while (bit_index >= var.Size_in_bits)
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_bit, value_string), context.Start.Line);
                    return;
                }
                while (bit_index >= 16)
                {
                    ADDR++;
                    bit_index = bit_index - 16;
                }
            }
            catch
            {
                AddErrorToGrid(String.Format(Resources.Script_wrong_bit, value_string), context.Start.Line);
                return;
            }
            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();

            _instructions.Add(new Instruction(Instruction.Type.INSTR_SET_BIT_VARIABLE, ""));
            _instructions[_instructions.Count - 1].InstructionBit(ADDR, var.system, bit_index, var.var_type, "STBIT " + var.name + "(" + ADDR.ToString() + ")." + bit_index.ToString());
            AddAssignmentInstructionsRange(_instructions);
        }

        /// <summary>
        /// Compiles array[index] = expression for a 1D array. The stack gets the value and then the
        /// index, and STI pops both.
        /// </summary>
        public override void ExitASSIGNMENT_ARRAY([NotNull] valvarioCParser.ASSIGNMENT_ARRAYContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();
            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.rows > 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            // A literal index is checked against length at compile time and used as is. Any other
            // index fails int.Parse and is wrapped at run time by MOD length. Example: with i = 7
            // in a 5-element array, the store goes to element 2.
            bool modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if(index >= var.length)
                {
                    AddErrorToGrid(String.Format(Resources.Script_array_index_bigger_than_length, var.length - 1), context.Start.Line);
                    return;   
                }
                modulus_needed = false;
            }
            catch
            {
                modulus_needed = true;
            }

            // EXPRESSION2 holds the value and EXPRESSION1 the index. They are consumed in that
            // order, so the index ends up on top.
            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.length, "LDL " + var.length.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles array[index] op= expression for a 1D array.
        /// </summary>
        public override void ExitASSIGNMENT_COMPOUND_ARRAY([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_ARRAYContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();
            string operator_name = context.children[4].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.length == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_array, variable_name), context.Start.Line);
                return;
            }
            if (var.rows > 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }
            
            bool modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.length)
                {
                    AddErrorToGrid(String.Format(Resources.Script_array_index_bigger_than_length, var.length-1), context.Start.Line);
                    return;
                }
                modulus_needed = false;
            }
            catch
            {
                modulus_needed = true;
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();

            if (modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.length, "LDL " + var.length.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            // Stack trace: [i] CP [i, i] LDI [i, a[i]] rhs [i, a[i], rhs] op [i, r] FLIP [r, i]
            // STI. STI finally uses the copy of the index.
            _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + var.address.ToString() + ")");

            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();
            if (operator_name == "+")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else if (operator_name == "-")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            else if (operator_name == "*")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            }
            else if (operator_name == "/")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_DIV, "DIV"));
            }
            else if (operator_name == "%")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            else if (operator_name == "&")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_AND, "AND"));
            }
            else if (operator_name == "|")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_OR, "OR"));
            }
            else if (operator_name == "^")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_XOR, "XOR"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }

        /// <summary>
        /// Compiles array[row][column] = expression. The stack gets the value, then the flat index
        /// row * columns + column.
        /// </summary>
        public override void ExitASSIGNMENT_ARRAY2D([NotNull] valvarioCParser.ASSIGNMENT_ARRAY2DContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.rows == 1 || var.length == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            // Each literal index is checked against its own dimension; a non-literal one is
            // wrapped with MOD rows or MOD columns.
            bool row_modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.rows)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_rows, context.Start.Line);
                    return;
                }
                row_modulus_needed = false;
            }
            catch
            {
                row_modulus_needed = true;
            }
            bool column_modulus_needed;
            try
            {
                int index = int.Parse(context.children[4].GetText());
                if (index >= var.columns)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_columns, context.Start.Line);
                    return;
                }
                column_modulus_needed = false;
            }
            catch
            {
                column_modulus_needed = true;
            }

            // _instructionsExp3 holds the value. It is not cleared here, only when the next
            // EXPRESSION3 opens.
            _instructions.AddRange(_instructionsExp3);
            // EXPRESSION2 is the column and EXPRESSION1 the row.
            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();
            if (column_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (row_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.rows, "LDL " + var.rows.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            // Flat index: [value, column, row] LDL columns MUL ADD gives [value, row * columns +
            // column]. Example: [2][1] in a 3 by 4 array is element 9.
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
            _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));

            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles array[row][column] op= expression. It builds the flat index, then runs the same
        /// CP, LDI, operator, FLIP, STI sequence as the 1D compound form, with EXPRESSION3 as the
        /// right-hand side.
        /// </summary>
        public override void ExitASSIGNMENT_COMPOUND_ARRAY2D([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_ARRAY2DContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();
            string operator_name = context.children[6].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.rows == 1 || var.length == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            bool row_modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.rows)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_rows, context.Start.Line);
                    return;
                }
                row_modulus_needed = false;
            }
            catch
            {
                row_modulus_needed = true;
            }
            bool column_modulus_needed;
            try
            {
                int index = int.Parse(context.children[4].GetText());
                if (index >= var.columns)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_columns, context.Start.Line);
                    return;
                }
                column_modulus_needed= false;
            }
            catch
            {
                column_modulus_needed = true;
            }
            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();

            if (column_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (row_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.rows, "LDL " + var.rows.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
            _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));

            _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + var.address.ToString() + ")");
            _instructions.AddRange(_instructionsExp3);
            if (operator_name == "+")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else if (operator_name == "-")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            else if (operator_name == "*")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            }
            else if (operator_name == "/")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_DIV, "DIV"));
            }
            else if (operator_name == "%")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            else if (operator_name == "&")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_AND, "AND"));
            }
            else if (operator_name == "|")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_OR, "OR"));
            }
            else if (operator_name == "^")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_XOR, "XOR"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles array[index].bit = expression: the value, then the wrapped index, then STBITI
        /// with the register and bit fixed at compile time.
        /// </summary>
        public override void ExitASSIGNMENT_ARRAYBIT([NotNull] valvarioCParser.ASSIGNMENT_ARRAYBITContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }

            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.length == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_array, variable_name), context.Start.Line);
                return;
            }
            if (var.rows > 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            // Bits 16 and up move ADDR to the element's second register before encoding.
            int ADDR = var.address;
            int bit_index;

            string value_string = context.children[5].GetText();
            try
            {
                bit_index = Convert.ToUInt16(value_string);
                while (bit_index >= var.Size_in_bits)
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_bit, value_string), context.Start.Line);
                    return;
                }
                while (bit_index >= 16)
                {
                    ADDR++;
                    bit_index = bit_index - 16;
                }
            }
            catch
            {
                AddErrorToGrid(String.Format(Resources.Script_wrong_bit, value_string), context.Start.Line);
                return;
            }

            bool modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.length)
                {
                    AddErrorToGrid(String.Format(Resources.Script_array_index_bigger_than_length, var.length - 1), context.Start.Line);
                    return;
                }
                modulus_needed = false;
            }
            catch
            {
                modulus_needed = true;
            }

            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.length, "LDL " + var.length.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            _instructions.Add(new Instruction(Instruction.Type.INSTR_SET_BIT_VARIABLE_I, ""));
            _instructions[_instructions.Count - 1].InstructionBit(ADDR, var.system, bit_index, var.var_type, "STBITI " + var.name + "(" + ADDR.ToString() + ")." + bit_index.ToString());
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles array[row][column].bit = expression, with EXPRESSION3 as the value and the flat
        /// index computed as in ExitASSIGNMENT_ARRAY2D.
        /// </summary>
        public override void ExitASSIGNMENT_ARRAYBIT2D([NotNull] valvarioCParser.ASSIGNMENT_ARRAYBIT2DContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }

            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.rows == 1 || var.length == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_2Darray,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            int ADDR = var.address;
            int bit_index;
            
            string value_string = context.children[7].GetText();
            try
            {
                bit_index = Convert.ToUInt16(value_string);
                while (bit_index >= var.Size_in_bits)
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_bit, value_string), context.Start.Line);
                    return;
                }
                while (bit_index >= 16)
                {
                    ADDR++;
                    bit_index = bit_index - 16;
                }
            }
            catch
            {
                AddErrorToGrid(String.Format(Resources.Script_wrong_bit, value_string), context.Start.Line);
                return;
            }
            bool row_modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.rows)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_rows, context.Start.Line);
                    return;
                }
                row_modulus_needed = false;
            }
            catch
            {
                row_modulus_needed = true;
            }
            bool column_modulus_needed;
            try
            {
                int index = int.Parse(context.children[4].GetText());
                if (index >= var.columns)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_columns, context.Start.Line);
                    return;
                }
                column_modulus_needed= false;
            }
            catch
            {
                column_modulus_needed = true;
            }

            _instructions.AddRange(_instructionsExp3);

            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();
            if (column_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (row_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.rows, "LDL " + var.rows.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
            _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));

            _instructions.Add(new Instruction(Instruction.Type.INSTR_SET_BIT_VARIABLE_I, ""));
            _instructions[_instructions.Count - 1].InstructionBit(ADDR, var.system, bit_index, var.var_type, "STBITI " + var.name + "(" + ADDR.ToString() + ")." + bit_index.ToString());
            AddAssignmentInstructionsRange(_instructions);
        }
        #endregion

        #region increment
        /// <summary>
        /// Compiles name++ or name--. The code goes where assignments go, so inside a for update it
        /// is deferred.
        /// </summary>
        public override void ExitVAR_POST_INCREMENT([NotNull] valvarioCParser.VAR_POST_INCREMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();
            string operator_name = context.children[1].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            _instructions.Add(new Instruction(Instruction.Type.INSTR_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LD " + variable_name + "(" + var.address.ToString() + ")");
            // When the increment is used as a value, CP keeps the old value: [x, x] becomes [x,
            // x+1] after LDL 1 ADD, and ST leaves [x].
            if (_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant(1, "LDL 1");
            if (operator_name == "++")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "ST " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles array[index]++ or array[index]--. Trace when no value is used: [i] CP [i, i]
        /// LDI [i, a] LDL 1 ADD [i, a+1] FLIP [a+1, i] STI.
        /// </summary>
        public override void ExitARRAY_POST_INCREMENT([NotNull] valvarioCParser.ARRAY_POST_INCREMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();
            string operator_name = context.children[4].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }
            int ADDR = var.address;
            bool modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.length)
                {
                    AddErrorToGrid(String.Format(Resources.Script_array_index_bigger_than_length, var.length - 1), context.Start.Line);
                    return;
                }
                modulus_needed = false;
            }
            catch
            {
                modulus_needed = true;
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.length, "LDL " + var.length.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            // When the result is used as a value, CP LDI FLIP first leaves [old, i], so the old
            // element stays on the stack beneath the update.
            if (_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
                _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
                _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
                _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant(1, "LDL 1");
            if (operator_name == "++")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Same as the 1D post-increment, on the flat index row * columns + column.
        /// </summary>
        public override void ExitARRAY2D_POST_INCREMENT([NotNull] valvarioCParser.ARRAY2D_POST_INCREMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[0].GetText();
            string operator_name = context.children[6].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }
            
            int ADDR = var.address;
            bool row_modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.rows)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_rows, context.Start.Line);
                    return;
                }
                row_modulus_needed = false;
            }
            catch
            {
                row_modulus_needed = true;
            }
            bool column_modulus_needed;
            try
            {
                int index = int.Parse(context.children[4].GetText());
                if (index >= var.columns)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_columns, context.Start.Line);
                    return;
                }
                column_modulus_needed= false;
            }
            catch
            {
                column_modulus_needed = true;
            }

            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();
            if (column_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (row_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.rows, "LDL " + var.rows.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
            _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));

            if (_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
                _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
                _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
                _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));

            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant(1, "LDL 1");
            if (operator_name == "++")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }

        /// <summary>
        /// Compiles ++name or --name: LD, LDL 1, ADD or SUB, then ST.
        /// </summary>
        public override void ExitVAR_PRE_INCREMENT([NotNull] valvarioCParser.VAR_PRE_INCREMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[1].GetText();
            string operator_name = context.children[0].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            _instructions.Add(new Instruction(Instruction.Type.INSTR_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LD " + variable_name + "(" + var.address.ToString() + ")");
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant(1, "LDL 1");
            if (operator_name == "++")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            // When used as a value, the CP after the operator keeps the new value on the stack
            // once ST has stored the copy.
            if (_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "ST " + var.name + "(" + var.address.ToString() + ")");
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Compiles ++array[index] or --array[index]; the index is child 3 because the operator
        /// comes first.
        /// </summary>
        public override void ExitARRAY_PRE_INCREMENT([NotNull] valvarioCParser.ARRAY_PRE_INCREMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[1].GetText();
            string operator_name = context.children[0].GetText();

            if(GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }  
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }
            
            int ADDR = var.address;
            bool modulus_needed;
            try
            {
                int index = int.Parse(context.children[3].GetText());
                if (index >= var.length)
                {
                    AddErrorToGrid(String.Format(Resources.Script_array_index_bigger_than_length, var.length - 1), context.Start.Line);
                    return;
                }
                modulus_needed = false;
            }
            catch
            {
                modulus_needed = true;
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.length, "LDL " + var.length.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            // When used as a value, an extra copy of the index survives the store, and the final
            // LDI turns it into the new element value. Trace: [i, i] CP LDI [i, i, a] LDL 1 ADD
            // FLIP [i, a+1, i] STI [i] LDI [a+1].
            if (_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant(1, "LDL 1");
            if (operator_name == "++")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            if(_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
                _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
            }
            AddAssignmentInstructionsRange(_instructions);
        }
        /// <summary>
        /// Same as the 1D pre-increment, on the flat index row * columns + column.
        /// </summary>
        public override void ExitARRAY2D_PRE_INCREMENT([NotNull] valvarioCParser.ARRAY2D_PRE_INCREMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string variable_name = context.children[1].GetText();
            string operator_name = context.children[0].GetText();

            if (GetConstantFromName(variable_name) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_modify_constant, variable_name), context.Start.Line);
                return;
            }
            Variable var = GetVariableFromName(variable_name);
            if (var == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,variable_name), context.Start.Line);
                return;
            }
            if (var.Is_read_only)
            {
                AddErrorToGrid(String.Format(Resources.Script_read_only,variable_name), context.Start.Line);
                return;
            }

            int ADDR = var.address;
            bool row_modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= var.rows)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_rows, context.Start.Line);
                    return;
                }
                row_modulus_needed = false;
            }
            catch
            {
                row_modulus_needed = true;
            }
            bool column_modulus_needed;
            try
            {
                int index = int.Parse(context.children[4].GetText());
                if (index >= var.columns)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_columns, context.Start.Line);
                    return;
                }
                column_modulus_needed= false;
            }
            catch
            {
                column_modulus_needed = true;
            }

            _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
            RemoveLastExpression2();
            if (column_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            if (row_modulus_needed)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)var.rows, "LDL " + var.rows.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant((uint)var.columns, "LDL " + var.columns.ToString());
            _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));

            if (_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_COPY, "CP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant(1, "LDL 1");
            if (operator_name == "++")
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            }
            else
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            }
            _instructions.Add(new Instruction(Instruction.Type.INSTR_FLIP_STACK, "FLIP"));
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_STORE, ""));
            _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "STI " + var.name + "(" + var.address.ToString() + ")");
            if (_compilingIncrementExpression)
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
                _instructions[_instructions.Count - 1].InstructionByte(var.address, var.system, var.var_type, "LDI " + variable_name + "(" + ADDR.ToString() + ")");
            }
            AddAssignmentInstructionsRange(_instructions);
        }
        #endregion

        #region expression
        /// <summary>
        /// Marks that the increment below is used as a value; the increment handlers read this to
        /// leave a result on the stack.
        /// </summary>
        public override void EnterVALUE_EXPRESSION_INCREMENT([NotNull] valvarioCParser.VALUE_EXPRESSION_INCREMENTContext context)
        {
            _compilingIncrementExpression = true;
        }
        public override void ExitVALUE_EXPRESSION_INCREMENT([NotNull] valvarioCParser.VALUE_EXPRESSION_INCREMENTContext context)
        {
            _compilingIncrementExpression = false;
        }
        /// <summary>
        /// Opens a new EXPRESSION1 level, either clearing and reusing a list from an earlier
        /// expression at the same depth or adding one. All code for this expression collects there
        /// until a consumer takes it.
        /// </summary>
        public override void EnterEXPRESSION1([NotNull] valvarioCParser.EXPRESSION1Context context)
        {
            _expression1NestingLevel++;
            if (_expression1NestingLevel >= _instructionsExp1.Count)
            {
                _instructionsExp1.Add(new List<Instruction>());
                _compilingExpression1.Add(false);
            }
            else
            {
                _instructionsExp1[_expression1NestingLevel].Clear();
            }
            _compilingExpression1[_expression1NestingLevel] = true;
        }
        /// <summary>
        /// Only stops new code from going to this level; its buffered code stays until
        /// RemoveLastExpression1.
        /// </summary>
        public override void ExitEXPRESSION1([NotNull] valvarioCParser.EXPRESSION1Context context)
        {
            _compilingExpression1[_expression1NestingLevel] = false;
        }

        /// <summary>
        /// Same as EXPRESSION1, for the second stack.
        /// </summary>
        public override void EnterEXPRESSION2([NotNull] valvarioCParser.EXPRESSION2Context context)
        {
            _expression2NestingLevel++;
            if (_expression2NestingLevel >= _instructionsExp2.Count)
            {
                _instructionsExp2.Add(new List<Instruction>());
                _compilingExpression2.Add(false);
            }
            else
            {
                _instructionsExp2[_expression2NestingLevel].Clear();
            }
            _compilingExpression2[_expression2NestingLevel] = true;
        }
        public override void ExitEXPRESSION2([NotNull] valvarioCParser.EXPRESSION2Context context)
        {
            _compilingExpression2[_expression2NestingLevel] = false;
        }
        /// <summary>
        /// EXPRESSION3 has one buffer, so it cannot nest; entering clears it.
        /// </summary>
        public override void EnterEXPRESSION3([NotNull] valvarioCParser.EXPRESSION3Context context)
        {
            _instructionsExp3.Clear();
            _compilingExpression3 = true;
        }
        public override void ExitEXPRESSION3([NotNull] valvarioCParser.EXPRESSION3Context context)
        {
            _compilingExpression3 = false;
        }
        /// <summary>
        /// Reads a 1D bracket number: an array size (1 to 100) or, in an alias, an element index (0
        /// to 100). Sets _arrayPosition, sets rows to 1 and columns to the value. On error these
        /// keep their earlier values.
        /// </summary>
        public override void ExitARRAY_1D_LITERAL([NotNull] valvarioCParser.ARRAY_1D_LITERALContext context)
        {
            int value;
            int minimum_length = 1;
            if(_compilingAlias)
            {
                minimum_length = 0;
            }
            try
            {
                value = Int32.Parse(context.children[1].GetText());
                if (value < minimum_length || value > 100)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                    return;
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                return;
            }
            _arrayPosition = (byte)value;
            _arrayRows = 1;
            _arrayColumns = _arrayPosition;
        }
        /// <summary>
        /// Same as the literal form, with the size read from a constant's text, which must be a
        /// plain decimal integer.
        /// </summary>
        public override void ExitARRAY_1D_CONSTANT([NotNull] valvarioCParser.ARRAY_1D_CONSTANTContext context)
        {
            string constantName = context.children[1].GetText();
            Constant constant = GetConstantFromName(constantName);
            if (constant == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_const_not_declared, constantName), context.Start.Line);
                return;
            }
            int value;
            int minimum_length = 1;
            if (_compilingAlias)
            {
                minimum_length = 0;
            }
            try
            {
                value = Int32.Parse(constant.text);
                if (value < minimum_length || value > 100)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                    return;
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                return;
            }
            _arrayPosition = (byte)value;
            _arrayRows = 1;
            _arrayColumns = _arrayPosition;
        }
        /// <summary>
        /// Reads a 2D pair of literals; each must be 1 to 10, or 0 to 10 in an alias. Out-of-range
        /// values are reported but still stored in _arrayRows and _arrayColumns.
        /// </summary>
        public override void ExitARRAY_2D_LITERAL_LITERAL([NotNull] valvarioCParser.ARRAY_2D_LITERAL_LITERALContext context)
        {
            byte minimum_length = 1;
            if (_compilingAlias)
            {
                minimum_length = 0;
            }
            try
            {
                _arrayRows = Byte.Parse(context.children[1].GetText());
                _arrayColumns = Byte.Parse(context.children[3].GetText());
                if (_arrayRows < minimum_length || _arrayRows > 10 || _arrayColumns < minimum_length || _arrayColumns > 10)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
            }
        }        
        /// <summary>
        /// Reads both dimensions from constants; an invalid row count returns before the columns
        /// are read.
        /// </summary>
        public override void ExitARRAY_2D_CONSTANT_CONSTANT([NotNull] valvarioCParser.ARRAY_2D_CONSTANT_CONSTANTContext context)
        {
            string constantName = context.children[1].GetText();
            Constant constant = GetConstantFromName(constantName);
            if (constant == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_const_not_declared, constantName), context.Start.Line);
                return;
            }
            byte minimum_length = 1;
            if (_compilingAlias)
            {
                minimum_length = 0;
            }
            try
            {
                _arrayRows = Byte.Parse(constant.text);
                if (_arrayRows < minimum_length || _arrayRows > 10)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                    return;
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                return;
            }
            constantName = context.children[3].GetText();
            constant = GetConstantFromName(constantName);
            if (constant == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_const_not_declared, constantName), context.Start.Line);
                return;
            }
            try
            {
                _arrayColumns = Byte.Parse(constant.text);
                if (_arrayColumns < minimum_length || _arrayColumns > 10)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
            }
        }        
        /// <summary>
        /// Rows come from a literal and columns from a constant, with the same limits.
        /// </summary>
        public override void ExitARRAY_2D_LITERAL_CONSTANT([NotNull] valvarioCParser.ARRAY_2D_LITERAL_CONSTANTContext context)
        {
            byte minimum_length = 1;
            if (_compilingAlias)
            {
                minimum_length = 0;
            }
            try
            {
                _arrayRows = Byte.Parse(context.children[1].GetText());
                if (_arrayRows < minimum_length || _arrayRows > 10)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                    return;
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                return;
            }
            string constantName = context.children[3].GetText();
            Constant constant = GetConstantFromName(constantName);
            if (constant == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_const_not_declared, constantName), context.Start.Line);
                return;
            }
            try
            {
                _arrayColumns = Byte.Parse(constant.text);
                if (_arrayColumns < minimum_length || _arrayColumns > 10)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
            }
        }
        /// <summary>
        /// Rows come from a constant and columns from a literal, with the same limits.
        /// </summary>
        public override void ExitARRAY_2D_CONSTANT_LITERAL([NotNull] valvarioCParser.ARRAY_2D_CONSTANT_LITERALContext context)
        {
            string constantName = context.children[1].GetText();
            Constant constant = GetConstantFromName(constantName);
            if (constant == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_const_not_declared, constantName), context.Start.Line);
                return;
            }
            byte minimum_length = 1;
            if (_compilingAlias)
            {
                minimum_length = 0;
            }
            try
            {
                _arrayRows = Byte.Parse(constant.text);
                if (_arrayRows < minimum_length || _arrayRows > 10)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                    return;
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                return;
            }
            try
            {
                _arrayColumns = Byte.Parse(context.children[3].GetText());
                if (_arrayColumns < minimum_length || _arrayColumns > 10)
                {
                    AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
                }
            }
            catch
            {
                AddErrorToGrid(Resources.Script_wrong_array_size, context.Start.Line);
            }
        }
        /// <summary>
        /// Operator handlers run on exit, after both operands' code has been emitted, so
        /// expressions come out in postfix order: a || b becomes a, b, LOGICAL_OR.
        /// </summary>
        public override void ExitOR_EXPRESSION([NotNull] valvarioCParser.OR_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LOGICAL_OR, "LOGICAL_OR"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitAND_EXPRESSION([NotNull] valvarioCParser.AND_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LOGICAL_AND, "LOGICAL_AND"));
            AddInstructionExpression(_instructions);
        }

        /// <summary>
        /// Bitwise OR, unlike the LOGICAL_OR above.
        /// </summary>
        public override void ExitBINOR_EXPRESSION([NotNull] valvarioCParser.BINOR_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_OR, "OR"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitBINEXOR_EXPRESSION([NotNull] valvarioCParser.BINEXOR_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_XOR, "XOR"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitBINAND_EXPRESSION([NotNull] valvarioCParser.BINAND_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_AND, "AND"));
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Comparisons push a result that JMPCN and the logical operators consume.
        /// </summary>
        public override void ExitEQ_EXPRESSION([NotNull] valvarioCParser.EQ_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_EQ, "EQ"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitNEQ_EXPRESSION([NotNull] valvarioCParser.NEQ_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_NE, "NE"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitCOMPARE_LT_EXPRESSION([NotNull] valvarioCParser.COMPARE_LT_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LT, "LT"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitCOMPARE_GT_EXPRESSION([NotNull] valvarioCParser.COMPARE_GT_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_GT, "GT"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitCOMPARE_LTE_EXPRESSION([NotNull] valvarioCParser.COMPARE_LTE_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LE, "LE"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitCOMPARE_GTE_EXPRESSION([NotNull] valvarioCParser.COMPARE_GTE_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_GE, "GE"));
            AddInstructionExpression(_instructions);
        }

        /// <summary>
        /// Example: a + b * c emits a, b, c, MUL, ADD.
        /// </summary>
        public override void ExitADD_EXPRESSION([NotNull] valvarioCParser.ADD_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitSUB_EXPRESSION([NotNull] valvarioCParser.SUB_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitMULT_EXPRESSION([NotNull] valvarioCParser.MULT_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitDIV_EXPRESSION([NotNull] valvarioCParser.DIV_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_DIV, "DIV"));
            AddInstructionExpression(_instructions);
        }
        public override void ExitMOD_EXPRESSION([NotNull] valvarioCParser.MOD_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            AddInstructionExpression(_instructions);
        }
        
        public override void ExitUNARY_NOT_EXPRESSION([NotNull] valvarioCParser.UNARY_NOT_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_NOT, "NOT"));
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Emits the COM opcode after the operand's code.
        /// </summary>
        public override void ExitUNARY_NEG_EXPRESSION([NotNull] valvarioCParser.UNARY_NEG_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_COM, "COM"));
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Unary minus is computed as 0 - x: LDL 0 is emitted on entry, before the operand, and SUB
        /// on exit. Example: -a gives LDL 0, LD a, SUB.
        /// </summary>
        public override void EnterUNARY_MINUS_EXPRESSION([NotNull] valvarioCParser.UNARY_MINUS_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
            _instructions[_instructions.Count - 1].InstructionConstant(0, "LDL 0");
            AddInstructionExpression(_instructions);
        }
        public override void ExitUNARY_MINUS_EXPRESSION([NotNull] valvarioCParser.UNARY_MINUS_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_SUB, "SUB"));
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Compiles a bare name. A constant becomes its literal, a bit alias LDBIT, and any other
        /// scalar LD. Inside log or report arguments, it pushes the address of a telemetry or
        /// attribute variable instead.
        /// </summary>
        public override void ExitVALUE_EXPRESSION_VAR([NotNull] valvarioCParser.VALUE_EXPRESSION_VARContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string value = context.children[0].GetText();

            Constant _constant = GetConstantFromName(value);
            Variable _variable = GetVariableFromName(value);
            if (_constant != null)
            {
                _instructions.AddRange(CompileLiteral(_constant.text, context.Start.Line));
            }
            else if (_variable != null)
            {
                if (_variable.length > 1 && _variable.rows == 1)
                {
                    AddErrorToGrid(String.Format(Resources.Script_variable_is_array,value), context.Start.Line);
                    return;
                }
                if (_variable.rows > 1)
                {
                    AddErrorToGrid(String.Format(Resources.Script_variable_is_2Darray,value), context.Start.Line);
                    return;
                }
                // The array flags keep index variables as values: in log(t[i]), i loads its value
                // while t passes an address.
                if (_compilingLogReport && !_compilingValueExpressionArray && !_compilingValueExpressionArray2D)
                {
                    if (_variable.Is_telemetry || _variable.Is_attribute)
                    {
                        _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                        // The listing shows &name for an address push.
                        _instructions[_instructions.Count - 1].InstructionConstant((uint)_variable.address, "LDL &" + _variable.name);
                    }
                    else
                    {
                        AddErrorToGrid(String.Format(Resources.Script_wrong_log_parameter, value), context.Start.Line);
                        return;
                    }
                }
                else
                {
                    if (_variable.bit != -1)
                    {
                        _instructions.Add(new Instruction(Instruction.Type.INSTR_LOAD_BIT, ""));
                        _instructions[_instructions.Count - 1].InstructionBit(_variable.address, _variable.system, _variable.bit, _variable.var_type, "LDBIT " + value + "(" + _variable.address.ToString() + ")." + _variable.bit.ToString());
                    }
                    else
                    {
                        _instructions.Add(new Instruction(Instruction.Type.INSTR_LOAD, ""));
                        _instructions[_instructions.Count - 1].InstructionByte(_variable.address, _variable.system, _variable.var_type, "LD " + value + "(" + _variable.address.ToString() + ")");
                    }
                }
            }
            else
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,value), context.Start.Line);
                return;
            }
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Marks that an array index is being compiled, for ExitVALUE_EXPRESSION_VAR.
        /// </summary>
        public override void EnterVALUE_EXPRESSION_ARRAY([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAYContext context)
        {
            _compilingValueExpressionArray = true;
        }
        /// <summary>
        /// Compiles array[index] as a value, or in log or report as the address of that element.
        /// </summary>
        public override void ExitVALUE_EXPRESSION_ARRAY([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAYContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string value = context.children[0].GetText();
            _compilingValueExpressionArray = false;

            if (GetConstantFromName(value) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_constant_not_array, value), context.Start.Line);
                return;
            }
            Variable _variable = GetVariableFromName(value);
            if (_variable == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,value), context.Start.Line);
                return;
            }
            if (_variable.rows > 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_is_2Darray,value), context.Start.Line);
                return;
            }
            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            // A literal index out of range is an error; a non-literal one is wrapped with MOD
            // length.
            try
            {
                if (int.Parse(context.children[2].GetText()) >= _variable.length)
                {
                    AddErrorToGrid(String.Format(Resources.Script_array_index_bigger_than_length, _variable.length - 1), context.Start.Line);
                    return;
                }
            }
            catch
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)_variable.length, "LDL " + _variable.length.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
            }

            if (_variable != null)
            {
                // The element address is the index, times 2 for 32-bit types, plus the base.
                // Example: t[3] of a float array at 10 gives 3 * 2 + 10 = 16.
                if (_compilingLogReport)
                {
                    if (_variable.Is_telemetry || _variable.Is_attribute)
                    {
                        if (_variable.Is_32_bits)
                        {
                            _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                            _instructions[_instructions.Count - 1].InstructionConstant(2, "LDL 2");
                            _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
                        }
                        _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                        _instructions[_instructions.Count - 1].InstructionConstant((uint)_variable.address, "LDL &" + _variable.name);
                        _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
                    }
                    else
                    {
                        AddErrorToGrid(String.Format(Resources.Script_wrong_log_parameter, value), context.Start.Line);
                        return;
                    }
                }
                else
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
                    _instructions[_instructions.Count - 1].InstructionByte(_variable.address, _variable.system, _variable.var_type, "LDI " + value + "(" + _variable.address.ToString() + ")");
                }
            }
            else
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,value), context.Start.Line);
                return;
            }
            AddInstructionExpression(_instructions);
        }
        public override void EnterVALUE_EXPRESSION_ARRAY2D([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAY2DContext context)
        {
            _compilingValueExpressionArray2D = true;
        }
        /// <summary>
        /// Compiles array[row][column] as a value or, in log or report, as an element address, from
        /// the flat index row * columns + column.
        /// </summary>
        public override void ExitVALUE_EXPRESSION_ARRAY2D([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAY2DContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string value = context.children[0].GetText();
            _compilingValueExpressionArray2D = false;
            if (GetConstantFromName(value) != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_constant_not_array, value), context.Start.Line);
                return;
            }
            Variable _variable = GetVariableFromName(value);
            if (_variable == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,value), context.Start.Line);
                return;
            }
            if (_variable.rows == 1 || _variable.length == 1)
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_2Darray,value), context.Start.Line);
                return;
            }

            bool row_modulus_needed;
            try
            {
                int index = int.Parse(context.children[2].GetText());
                if (index >= _variable.rows)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_rows, context.Start.Line);
                    return;
                }
                row_modulus_needed = false;
            }
            catch
            {
                row_modulus_needed = true;
            }
            bool column_modulus_needed;
            try
            {
                int index = int.Parse(context.children[4].GetText());
                if (index >= _variable.columns)
                {
                    AddErrorToGrid(Resources.Script_array_index_bigger_than_columns, context.Start.Line);
                    return;
                }
                column_modulus_needed= false;
            }
            catch
            {
                column_modulus_needed = true;
            }
            // In log or report, only telemetry and attribute arrays are accepted.
            if (_compilingLogReport && !(_variable.Is_telemetry || _variable.Is_attribute))
            {
                AddErrorToGrid(String.Format(Resources.Script_wrong_log_parameter, value), context.Start.Line);
                return;
            }
            if (_variable != null)
            {
                _instructions.AddRange(_instructionsExp2[_expression2NestingLevel]);
                RemoveLastExpression2();
                if (column_modulus_needed)
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                    _instructions[_instructions.Count - 1].InstructionConstant((uint)_variable.columns, "LDL " + _variable.columns.ToString());
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
                }

                _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
                RemoveLastExpression1();
                if (row_modulus_needed)
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                    _instructions[_instructions.Count - 1].InstructionConstant((uint)_variable.rows, "LDL " + _variable.rows.ToString());
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_MOD, "MOD"));
                }
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)_variable.columns, "LDL " + _variable.columns.ToString());
                _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
                _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));

                // In log/report this adds the base address to the flat index, doubled for 32-bit
                // types.
                if (_compilingLogReport)
                {
                    if (_variable.Is_32_bits)
                    {
                        _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                        _instructions[_instructions.Count - 1].InstructionConstant(2, "LDL 2");
                        _instructions.Add(new Instruction(Instruction.Type.INSTR_MUL, "MUL"));
                    }
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                    _instructions[_instructions.Count - 1].InstructionConstant((uint)_variable.address, "LDL &" + _variable.name+"[expr1,expr2]");
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_ADD, "ADD"));
                }
                else
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_TABLE_LOAD, ""));
                    _instructions[_instructions.Count - 1].InstructionByte(_variable.address, _variable.system, _variable.var_type, "LDI " + value + "(" + _variable.address.ToString() + ")");
                }
            }
            else
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,value), context.Start.Line);
                return;
            }
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Compiles name.bit as a value with LDBIT, moving bits 16 and up to the next register.
        /// Example: bit 18 of an ulong at 4 reads bit 2 of register 5.
        /// </summary>
        public override void ExitVALUE_EXPRESSION_VARBIT([NotNull] valvarioCParser.VALUE_EXPRESSION_VARBITContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string ValueName = context.children[0].GetText();
            string ValueBit = context.children[2].GetText();

            Constant _constant = GetConstantFromName(ValueName);
            if (_constant != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_cant_access_constant_bit, ValueName), context.Start.Line);
                return;
            }

            Variable _variable = GetVariableFromName(ValueName);
            if (_variable != null)
            {
                int _bit;
                int _addr = _variable.address;
                try
                {
                    _bit = Convert.ToUInt16(ValueBit);
                    while (_bit >= _variable.Size_in_bits)
                    {
                        AddErrorToGrid(String.Format(Resources.Script_wrong_bit, ValueBit), context.Start.Line);
                        return;
                    }
                    while (_bit >= 16)
                    {
                        _addr++;
                        _bit = _bit - 16;
                    }
                }
                catch
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_bit, ValueBit), context.Start.Line);
                    return;
                }

                _instructions.Add(new Instruction(Instruction.Type.INSTR_LOAD_BIT, ""));
                _instructions[_instructions.Count - 1].InstructionBit(_addr, _variable.system, _bit, _variable.var_type, "LDBIT " + ValueName + "(" + _addr.ToString() + ")." + _bit.ToString());
            }
            else
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,ValueName), context.Start.Line);
                return;
            }
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Compiles array[index].bit as a value: the index code from EXPRESSION1, then LDBITI with
        /// the register and bit fixed here.
        /// </summary>
        public override void ExitVALUE_EXPRESSION_ARRAYBIT([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAYBITContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string ValueName = context.children[0].GetText();
            string ValueBit = context.children[5].GetText();

            Constant _constant = GetConstantFromName(ValueName);
            if (_constant != null)
            {
                AddErrorToGrid(String.Format(Resources.Script_constant_not_array, ValueName), context.Start.Line);
                return;
            }

            Variable _variable = GetVariableFromName(ValueName);
            if (_variable != null)
            {
                int _bit;
                int _addr = _variable.address;

                _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
                RemoveLastExpression1();
                try
                {
                    _bit = Convert.ToUInt16(ValueBit);
                    while (_bit >= _variable.Size_in_bits)
                    {
                        AddErrorToGrid(String.Format(Resources.Script_wrong_bit, ValueBit), context.Start.Line);
                        return;
                    }
                    while (_bit >= 16)
                    {
                        _addr++;
                        _bit = _bit - 16;
                    }
                }
                catch
                {
                    AddErrorToGrid(String.Format(Resources.Script_wrong_bit, ValueBit), context.Start.Line);
                    return;
                }

                _instructions.Add(new Instruction(Instruction.Type.INSTR_LOAD_BIT_I, ""));
                _instructions[_instructions.Count - 1].InstructionBit(_addr, _variable.system, _bit, _variable.var_type, "LDBITI " + ValueName + "(" + _addr.ToString() + ")." + _bit.ToString());
            }
            else
            {
                AddErrorToGrid(String.Format(Resources.Script_variable_not_exist,ValueName), context.Start.Line);
                return;
            }
            AddInstructionExpression(_instructions);
        }

        /// <summary>
        /// A number either completes a const declaration, creating the constant without emitting
        /// code, or compiles to a literal load.
        /// </summary>
        public override void ExitNUMBER_EXPRESSION([NotNull] valvarioCParser.NUMBER_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string value = context.children[0].GetText();
            if (_constantDeclaration)
            {
                string error_name = AddConstant(_constantName, value);
                if (error_name != null)
                    AddErrorToGrid(error_name, context.Start.Line);
                _constantDeclaration = false;
                return;
            }
            _instructions.AddRange(CompileLiteral(value, context.Start.Line));
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// The sign and the digits are separate children and are joined, so the text parses as a
        /// negative INT, or as FLOAT if it has '.'.
        /// </summary>
        public override void ExitNEGATIVE_NUMBER_EXPRESSION([NotNull] valvarioCParser.NEGATIVE_NUMBER_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string value = context.children[0].GetText() + context.children[1].GetText();
            if (_constantDeclaration)
            {
                string error_name = AddConstant(_constantName, value);
                if (error_name != null)
                    AddErrorToGrid(error_name, context.Start.Line);
                _constantDeclaration = false;
                return;
            }
            _instructions.AddRange(CompileLiteral(value, context.Start.Line));
            AddInstructionExpression(_instructions);
        }

        /// <summary>
        /// Starts a call. It checks the name, records the start offset and opens a fresh argument
        /// frame at the next depth. It switches log and report into address mode, and inside a task
        /// emits TASK_MARK before wait, delay or delay_loop.
        /// </summary>
        public override void EnterFUNCTION([NotNull] valvarioCParser.FUNCTIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string name = context.children[0].GetText();
            
            Function _func = GetFunctionFromName(name);
            if (_func == null)
            {
                AddErrorToGrid(String.Format(Resources.Script_wrong_function,name), context.Start.Line);
                return;
            }

            // Recorded before any argument code is emitted, so a wait outside a task can jump back
            // and evaluate its arguments again.
            _function_start = _assembly_length;

            _functionNestingLevel++;
            List<List<Instruction>> _compiled_function_parameters = new List<List<Instruction>>();
            // Frames are reused by depth: a new one is added when this depth was never reached;
            // otherwise the old frame is replaced.
            if (_compiledFunctionParameters.Count < _functionNestingLevel+1)
            {
                _compiledFunctionParameters.Add(_compiled_function_parameters);
                _numberCompiledParameters.Add(0);
            }
            else
            {
                _compiledFunctionParameters[_functionNestingLevel] = _compiled_function_parameters;
                _numberCompiledParameters[_functionNestingLevel] = 0;
            }

            // A call is not allowed inside log or report arguments.
            if (_compilingLogReport)
            {
                AddErrorToGrid(Resources.Script_wrong_log_parameter, context.Start.Line);
                return;
            }
            if((name == "log") || (name == "report") || (name == "log_on_change") || (name == "report_on_change"))
            {
                _compilingLogReport = true;
            }

            if (_func.function_index == (int)Function.Id.FUNCTION_ID_WAIT)
            {
                if (_current_task != -1)
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_TASK_MARK, "TASK_MARK"));
                }
            }
            if (_func.function_index == (int)Function.Id.FUNCTION_ID_DELAY)
            {
                if (_current_task != -1)
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_TASK_MARK, "TASK_MARK"));
                }
            }
            if (_func.function_index == (int)Function.Id.FUNCTION_ID_DELAY_LOOP)
            {
                if (_current_task != -1)
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_TASK_MARK, "TASK_MARK"));
                }
            }
            // TASK_MARK goes straight to the program, not to an expression buffer.
            AddInstructionsRange(_instructions);
        }
        /// <summary>
        /// Emits the argument code in reverse order, so the first argument ends up on top, then the
        /// call.
        /// </summary>
        public override void ExitFUNCTION([NotNull] valvarioCParser.FUNCTIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            string name = context.children[0].GetText();
            
            Function _func = GetFunctionFromName(name);
            if (_func == null)
            { 
                return;
            }
            // Kept for ExitFUNCTION_STATEMENT.
            _lastFunction = _func;
            int parameter_count = _numberCompiledParameters[_functionNestingLevel];
            // On a count mismatch, the depth is popped and address mode is cleared, so later code
            // is not affected.
            if (ValidateFunctionParameterCount(name, parameter_count) == false)
            {
                AddErrorToGrid(String.Format(Resources.Script_invalid_function,name), context.Start.Line);
                _functionNestingLevel--;
                _compilingLogReport = false;
                return;
            }
            // The argument frame must hold exactly the counted arguments. Example: scale(v, x0,
            // y0, x1, y1) emits y1's code first and v's last.
            if(_compiledFunctionParameters[_functionNestingLevel].Count == parameter_count)
            {
                for (int i = parameter_count - 1; i > -1; i--)
                {
                    _instructions.AddRange(_compiledFunctionParameters[_functionNestingLevel][i]);
                }
            }
            else
            {
                AddErrorToGrid(String.Format(Resources.Script_invalid_function, name), context.Start.Line);
                _functionNestingLevel--;
                _compilingLogReport = false;
                return;
            }
            _functionNestingLevel--;

            // log and report get the argument count pushed after the arguments; the on_change
            // variants take exactly one argument and need no count.
            if ((_func.function_index == (int)Function.Id.FUNCTION_ID_LOG) || (_func.function_index == (int)Function.Id.FUNCTION_ID_REPORT))
            {
                _compilingLogReport = false;
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant((uint)parameter_count, "LDL " + parameter_count.ToString());

            }
            else if((_func.function_index == (int)Function.Id.FUNCTION_ID_LOG_ON_CHANGE) || (_func.function_index == (int)Function.Id.FUNCTION_ID_REPORT_ON_CHANGE))
            {
                _compilingLogReport = false;
            }
            // Functions with a call-site limit get the index of this call site, counting from 0 up
            // to max_index_count - 1; one call site more is an error.
            if (_func.max_index_count != (int)Configuration.ScriptConfiguration.Task.STACK.COUNTER_OFF)
            {
                if (_func.call_index_count == _func.max_index_count)
                {
                    AddErrorToGrid(String.Format(Resources.Script_function_too_many_calls, name, _func.max_index_count), context.Start.Line);
                    return;
                }
                //set call index
                _instructions.Add(new Instruction(Instruction.Type.INSTR_LDL, ""));
                _instructions[_instructions.Count - 1].InstructionConstant(_func.call_index_count, "LDL " + _func.call_index_count.ToString());
                _func.call_index_count++;
            }

            //call function
            _instructions.Add(new Instruction(Instruction.Type.INSTR_CALL, ""));
            // The function index is the operand byte of CALLS.
            _instructions[_instructions.Count - 1].InstructionByteParameter((int)_func.function_index, "CALLS " + name);

            // Inside a task, a delay yields after the call and its result is then popped; outside
            // a task only the pop is emitted.
            if ((_func.function_index == (int)Function.Id.FUNCTION_ID_DELAY) ||
                (_func.function_index == (int)Function.Id.FUNCTION_ID_DELAY_LOOP))
            {
                if (_current_task != -1)
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_TASK_YIELD, "TASK_YIELD"));
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_POP, "POP"));
                }
                else
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_POP, "POP"));
                }
            }
            // Inside a task, wait yields. Outside a task, a JMPCN back to _function_start repeats
            // the arguments and the call while the result is false.
            if(_func.function_index == (int)Function.Id.FUNCTION_ID_WAIT)
            {
                if (_current_task != -1)
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_TASK_YIELD, "TASK_YIELD"));
                }
                else
                {
                    _instructions.Add(new Instruction(Instruction.Type.INSTR_JMPCN, ""));
                    _instructions[_instructions.Count - 1].InstructionJump(_function_start, "JMPCN " + _function_start.ToString());
                }
            }
            // The call's code is routed like an operand, so it can sit inside an enclosing
            // expression or argument.
            AddInstructionExpression(_instructions);
        }
        /// <summary>
        /// Moves the argument's EXPRESSION1 code into slot count of the current frame and
        /// increments the count; outside any call nothing happens.
        /// </summary>
        public override void ExitFUNCTION_PARAMETER([NotNull] valvarioCParser.FUNCTION_PARAMETERContext context)
        {
            if (_functionNestingLevel >= 0)
            {
                try
                {
                    int param_count = _numberCompiledParameters[_functionNestingLevel];
                    List<List<Instruction>> _param_list = _compiledFunctionParameters[_functionNestingLevel];
                    if (_param_list.Count <= param_count)
                    {
                        _param_list.Add(new List<Instruction>());
                        _param_list[param_count].AddRange(_instructionsExp1[_expression1NestingLevel]);
                        RemoveLastExpression1();
                    }
                    else
                    {
                        _param_list[param_count].AddRange(_instructionsExp1[_expression1NestingLevel]);
                        RemoveLastExpression1();
                    }
                    _numberCompiledParameters[_functionNestingLevel]++;
                }
                catch
                {
                    AddErrorToGrid(Resources.Script_internal_error, 0);
                }
            }
        }
        /// <summary>
        /// An if without else emits the condition and then a JMPCN, whose target is filled in when
        /// the then branch ends.
        /// </summary>
        public override void ExitIF_EXPRESSION_WITHOUT_ELSE([NotNull] valvarioCParser.IF_EXPRESSION_WITHOUT_ELSEContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_JMPCN, ""));
            AddInstructionsRange(_instructions);
            _jumpsIf.Push(GetLastInstructionNumber());
        }
        /// <summary>
        /// Patches the pending JMPCN to the byte offset just after the then branch; the stack keeps
        /// nested ifs paired.
        /// </summary>
        public override void ExitTHEN_STATEMENT_WITHOUT_ELSE([NotNull] valvarioCParser.THEN_STATEMENT_WITHOUT_ELSEContext context)
        {
            _instructionsGlobal[_jumpsIf.Pop()].InstructionJump(_assembly_length, "JMPCN " + _assembly_length.ToString());
        }
        /// <summary>
        /// Same as the form without else; the JMPCN target is set when the then branch ends.
        /// </summary>
        public override void ExitIF_EXPRESSION_WITH_ELSE([NotNull] valvarioCParser.IF_EXPRESSION_WITH_ELSEContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_JMPCN, ""));
            AddInstructionsRange(_instructions);
            _jumpsIf.Push(GetLastInstructionNumber());
        }
        /// <summary>
        /// Emits the JMP that skips the else branch, then points the JMPCN just past that JMP, at
        /// the start of the else branch.
        /// </summary>
        public override void ExitTHEN_STATEMENT_WITH_ELSE([NotNull] valvarioCParser.THEN_STATEMENT_WITH_ELSEContext context)
        {
            AddInstruction(new Instruction(Instruction.Type.INSTR_JMP, ""));

            _jumpsElse.Push(GetLastInstructionNumber());
            _instructionsGlobal[_jumpsIf.Pop()].InstructionJump(_assembly_length, "JMPCN " + _assembly_length.ToString());
        }
        /// <summary>
        /// Points the skip JMP at the end of the else branch.
        /// </summary>
        public override void ExitELSE_STATEMENT([NotNull] valvarioCParser.ELSE_STATEMENTContext context)
        {
            _instructionsGlobal[_jumpsElse.Pop()].InstructionJump(_assembly_length, "JMP " + _assembly_length.ToString());
        }
        /// <summary>
        /// The loop start is taken on entry, before the condition's code, so the back jump
        /// evaluates the condition again.
        /// </summary>
        public override void EnterWHILE_EXPRESSION([NotNull] valvarioCParser.WHILE_EXPRESSIONContext context)
        {
            _jumpsWhileStart.Push(_assembly_length);
        }
        /// <summary>
        /// Emits the condition, then an exit JMPCN to be patched at the end of the body.
        /// </summary>
        public override void ExitWHILE_EXPRESSION([NotNull] valvarioCParser.WHILE_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_JMPCN, ""));
            AddInstructionsRange(_instructions);
            _jumpsWhileToEnd.Push(GetLastInstructionNumber());
        }
        /// <summary>
        /// Emits the back JMP to the loop start, then patches the exit JMPCN to just after it.
        /// Example: condition at 20 and body ending at 40; JMP 20 occupies bytes 40 to 42, and the
        /// JMPCN gets 43.
        /// </summary>
        public override void ExitWHILE_THEN_STATEMENT([NotNull] valvarioCParser.WHILE_THEN_STATEMENTContext context)
        {
            AddInstruction(new Instruction(Instruction.Type.INSTR_JMP, ""));
            int label = _jumpsWhileStart.Pop();
            _instructionsGlobal[_instructionsGlobal.Count-1].InstructionJump(label, "JMP " + label.ToString());
            _instructionsGlobal[_jumpsWhileToEnd.Pop()].InstructionJump(_assembly_length, "JMPCN " + _assembly_length.ToString());
        }
        /// <summary>
        /// The loop start comes after the initializer, so the back jump skips the initializer.
        /// </summary>
        public override void ExitFOR_ASSIGNMENT([NotNull] valvarioCParser.FOR_ASSIGNMENTContext context)
        {
            _jumpsForStart.Push(_assembly_length);
        }
        /// <summary>
        /// Emits the condition and the exit JMPCN, then switches store handlers to collect the
        /// update clause into a new buffer instead of the program.
        /// </summary>
        public override void ExitFOR_EXPRESSION([NotNull] valvarioCParser.FOR_EXPRESSIONContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();

            _instructions.AddRange(_instructionsExp1[_expression1NestingLevel]);
            RemoveLastExpression1();
            _instructions.Add(new Instruction(Instruction.Type.INSTR_JMPCN, ""));
            AddInstructionsRange(_instructions);
            _jumpsForConditionIndex.Push(GetLastInstructionNumber());
            _compilingForUpdate = true;
            _instructionsForUpdate = new List<Instruction>();
        }

        /// <summary>
        /// Pushed before the body is walked, so an inner loop's update cannot replace it.
        /// </summary>
        public override void ExitFOR_UPDATE([NotNull] valvarioCParser.FOR_UPDATEContext context)
        {
            _forUpdateInstructions.Push(_instructionsForUpdate);
            _compilingForUpdate = false;
        }
        /// <summary>
        /// The update runs after the body: it is appended here, followed by a JMP back to the
        /// condition, and the exit JMPCN is then patched to just after that JMP.
        /// </summary>
        public override void ExitFOR_THEN_STATEMENT([NotNull] valvarioCParser.FOR_THEN_STATEMENTContext context)
        {
            AddInstructionsRange(_forUpdateInstructions.Pop());
            AddInstruction(new Instruction(Instruction.Type.INSTR_JMP, ""));
            int label = _jumpsForStart.Pop();
            _instructionsGlobal[_instructionsGlobal.Count - 1].InstructionJump(label, "JMP " + label.ToString());
            _instructionsGlobal[_jumpsForConditionIndex.Pop()].InstructionJump(_assembly_length, "JMPCN " + _assembly_length.ToString());
        }

        /// <summary>
        /// A call used as a statement discards its result. wait, delay and delay_loop get no POP
        /// here, since ExitFUNCTION handles them.
        /// </summary>
        public override void ExitFUNCTION_STATEMENT([NotNull] valvarioCParser.FUNCTION_STATEMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();
            if ((_lastFunction.function_index!=(int)Function.Id.FUNCTION_ID_WAIT) && 
                (_lastFunction.function_index!=(int)Function.Id.FUNCTION_ID_DELAY) &&
                (_lastFunction.function_index!=(int)Function.Id.FUNCTION_ID_DELAY_LOOP))
            {
                _instructions.Add(new Instruction(Instruction.Type.INSTR_POP, "POP"));
            }
            AddInstructionsRange(_instructions);
        }
        /// <summary>
        /// Opens task n, where tasks are numbered from 0 in source order; a task inside a task is
        /// rejected.
        /// </summary>
        public override void EnterTASK_STATEMENT([NotNull] valvarioCParser.TASK_STATEMENTContext context)
        {
            List<Instruction> _instructions = new List<Instruction>();

            if (_current_task != -1)
            {
                AddErrorToGrid(Resources.Script_wrong_task_in_task, context.Start.Line);
                return;
            }
            _task_count++;
            _current_task = _task_count - 1;
            _instructions.Add(new Instruction(Instruction.Type.INSTR_TASK, ""));
            _instructions[_instructions.Count - 1].InstructionByteParameter(_current_task, "TASK " + _current_task.ToString());
            AddInstructionsRange(_instructions);
            // List index of the TASK instruction; ExitTASK_STATEMENT scans from here.
            _task_start = GetLastInstructionNumber();
        }
        public override void ExitTASK_STATEMENT([NotNull] valvarioCParser.TASK_STATEMENTContext context)
        {
            // TASK_STOP ends the task, and its listing shows the task number.
            AddInstruction(new Instruction(Instruction.Type.INSTR_TASK_STOP, "TASK " + _current_task.ToString() + " END"));

            // Every yield emitted in this task still has the bare text TASK_YIELD. Patching gives
            // it the end offset after TASK_STOP and new text, so a later task does not match it
            // again.
            for (int i = _task_start; i < _instructionsGlobal.Count; ++i)
            {
                if (_instructionsGlobal[i].text == "TASK_YIELD")
                {
                    _instructionsGlobal[i].InstructionTaskYield(_assembly_length, "TASK_YIELD " + _assembly_length.ToString());
                }
            }
            // Back outside any task, so later delays and waits do not yield.
            _current_task = -1;
        }
        #endregion
    }
}
