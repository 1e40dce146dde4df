/*
 * Holds the data model that the script compiler fills and the device configuration stores.
 * Instruction is one bytecode instruction of one to four bytes plus its listing text. Variable
 * describes a script variable placed in registers, with a var_type byte that packs the class,
 * query or calendar, numeric type and static flags. Constant parses a literal into a 32-bit
 * pattern, and Function describes a callable built-in. ScriptConfig carries the compiled result:
 * CreateJsonData must run before serializing to turn asm, code and the four tables into Base64
 * strings in private JSON fields, and RecoverJsonData, run after loading, rebuilds only code.
 */
using Antlr4.Runtime.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

using Newtonsoft.Json;

namespace Configuracion
{
    [Serializable]
    public partial class Instruction
    {
        /// <summary>
        /// Opcode byte. InstructionByte also ORs the system flag and the top three address bits
        /// into it, so for those instructions this byte is not the opcode alone.
        /// </summary>
        public byte byte0;
        public byte byte1;
        public byte byte2;
        public byte byte3;
        /// <summary>
        /// Number of bytes this instruction occupies in the program, fixed from the opcode by the
        /// constructor. CreateJsonData writes exactly this many of byte0 to byte3, and the listener
        /// sums it to get jump addresses.
        /// </summary>
        public int length;
        /// <summary>
        /// Listing text shown to the user. The listener also matches the exact text TASK_YIELD to
        /// find yields that still need a target, so that text doubles as a marker.
        /// </summary>
        public string text;

        /// <summary>
        /// The length depends only on the opcode, so the operand setters below never change how
        /// many bytes are written. An operand placed in a byte beyond length is dropped on output.
        /// </summary>
        public Instruction(byte opcode, string text)
        {
            this.byte0 = opcode;
            this.text = text;
            this.length = GetInstructionLength(opcode);
        }

        /// <summary>
        /// Stores a 16-bit byte address big-endian in byte1 and byte2, and bits above 16 are lost.
        /// Example: address 300 gives byte1 = 1 and byte2 = 44.
        /// </summary>
        public void InstructionJump(int address, string text)
        {
            byte1 = (byte)(address >> 8);
            byte2 = (byte)(address);
            this.text = text;
        }

        /// <summary>
        /// Same layout as InstructionJump. ExitTASK_STATEMENT uses it to point each yield of a task
        /// at the byte offset just after that task's end instruction.
        /// </summary>
        public void InstructionTaskYield(int address, string text)
        {
            byte1 = (byte)(address >> 8);
            byte2 = (byte)(address);
            this.text = text;
        }

        /// <summary>
        /// Packs a bit access into four bytes. byte1 is the type. byte2 holds the bit number in its
        /// high nibble, 0x08 for a system variable, and address bits 8 to 10 in its low three bits.
        /// byte3 is the low address byte. Example: address 677 (0x2A5), bit 3, not system gives
        /// byte2 = 0x32 and byte3 = 0xA5. Callers reduce the bit below 16 first, since a larger bit
        /// would overflow the nibble.
        /// </summary>
        public void InstructionBit(int address, bool system, int bit, byte var_type, string text)
        {
            byte1 = var_type;
            byte2 = (byte)(bit << 4);
            byte2 |= (byte)((address >> 8) & 0x07);
            if (system)
                byte2 |= 0x08;
            byte3 = (byte)(address);
            this.text = text;
        }

        /// <summary>
        /// Unlike the other setters, this one ORs into byte0: 0x08 marks a system variable and the
        /// low three bits take address bits 8 to 10. Only 11-bit addresses fit, and a second call
        /// would merge its bits with the first. Example: address 261 with system true adds 0x09 to
        /// byte0 and sets byte1 = 5.
        /// </summary>
        public void InstructionByte(int address, bool system, byte var_type, string text)
        {
            if (system)
                byte0 |= 0x08;
            byte0 |= (byte)((address >> 8) & 0x07);
            byte1 = (byte)address;
            byte2 = var_type;
            this.text = text;
        }

        /// <summary>
        /// Keeps only the low 16 bits, big-endian; CompileLiteral splits wider values into a low
        /// load and an LDH. Example: 1000 gives byte1 = 3 and byte2 = 232.
        /// </summary>
        public void InstructionConstant(uint constant, string text)
        {
            byte1 = (byte)(constant >> 8);
            byte2 = (byte)(constant);
            this.text = text;
        }

        /// <summary>
        /// Only the low byte of the parameter is kept. The listener passes a function index or a
        /// task number here.
        /// </summary>
        public void InstructionByteParameter(int parameter, string text)
        {
            byte1 = (byte)parameter;

            this.text = text;
        }

        /// <summary>
        /// Maps an opcode to its size in bytes. Loads, stores, literal loads, jumps, calls and task
        /// yields take 3. The bit loads and stores take 4. CALLS and TASK take 2, and any other
        /// opcode takes 1.
        /// </summary>
        public static int GetInstructionLength(byte opcode)
        {
            if (opcode == Mapa.Mapa.ASM_LD || opcode == Mapa.Mapa.ASM_LDI || opcode == Mapa.Mapa.ASM_ST || opcode == Mapa.Mapa.ASM_STI || opcode == Mapa.Mapa.ASM_ST_IFNDEF || opcode == Mapa.Mapa.ASM_LDL || opcode == Mapa.Mapa.ASM_LDLS || opcode == Mapa.Mapa.ASM_LDLF || opcode == Mapa.Mapa.ASM_LDH || opcode == Mapa.Mapa.ASM_JMP || opcode == Mapa.Mapa.ASM_JMPC || opcode == Mapa.Mapa.ASM_JMPCN || opcode == Mapa.Mapa.ASM_CALL || opcode == Mapa.Mapa.ASM_TASK_YIELD)
                return 3;
            else if (opcode == Mapa.Mapa.ASM_LDBIT || opcode == Mapa.Mapa.ASM_STBIT || opcode == Mapa.Mapa.ASM_LDBITI || opcode == Mapa.Mapa.ASM_STBITI)
                return 4;
            else if (opcode == Mapa.Mapa.ASM_CALLS || opcode == Mapa.Mapa.ASM_TASK)
                return 2;
            else
                return 1;
        }
    }

    /// <summary>
    /// Describes one script variable, alias or system register. address is an offset in registers
    /// within the variable or system area, and modbus_address is the absolute register. A variable
    /// spans length times Size_in_registers registers.
    /// </summary>
    public class Variable
    {
        public string name;
        public byte var_type;
        public bool system;
        public int address;
        public int modbus_address;
        /// <summary>
        /// -1 for a whole value; 0 to 15 for a bit alias, which makes Is_bool true and Size_in_bits
        /// 1.
        /// </summary>
        public int bit;
        public byte length;
        /// <summary>
        /// rows and columns describe a 2D array. 1D arrays and scalars keep rows at 1 and columns
        /// equal to length.
        /// </summary>
        public byte rows;
        public byte columns;
        public bool input_register;
        /// <summary>
        /// An alias shares another variable's registers, so GetFirstFreeAddress skips it when
        /// allocating.
        /// </summary>
        public bool is_alias;

        public int value;
        public bool value_modified;
        public int new_value;

        /// <summary>
        /// These properties decode var_type. Bits 0 and 1 give the class; bits 2 and 3 give query
        /// read, query write or calendar; bits 4 to 6 give the numeric type; bit 7 marks static.
        /// </summary>
        public bool Is_telemetry => IsTelemetry(var_type);
        public bool Is_attribute => IsAttribute(var_type);
        public bool Is_shared => IsShared(var_type);
        public bool Is_named => IsNamed(var_type);
        public bool Is_query_read => IsQueryRead(var_type);
        public bool Is_query_write => IsQueryWrite(var_type);
        public bool Is_calendar => IsCalendar(var_type);
        public bool Is_bool => IsBool(this);
        public bool Is_int => IsInt(var_type);
        public bool Is_uint => IsUInt(var_type);
        public bool Is_long => IsLong(var_type);
        public bool Is_ulong => IsULong(var_type);
        public bool Is_float => IsFloat(var_type);
        public bool Is_static => IsStatic(var_type);
        public bool Is_signed => IsSigned(var_type);
        public bool Is_unsigned => IsUnsigned(var_type);
        public bool Is_16_bits => Is16Bits(var_type);
        public bool Is_32_bits => Is32Bits(var_type);
        public int Size_in_bits => SizeInBits(this);
        public int Size_in_registers => SizeInRegisters(this);
        /// <summary>
        /// Input registers, calendar variables and read-only queries reject assignment; a query
        /// marked write stays writable.
        /// </summary>
        public bool Is_read_only => input_register || IsCalendar(var_type) || (IsQueryRead(var_type) && !IsQueryWrite(var_type));

        public Variable()
        {
            this.system = false; 
            this.input_register = false;
            this.is_alias = false;
        }

        /// <summary>
        /// System variable constructor: the address is the running total of registers already taken
        /// by valvarioCListener.system_variables, so variables must be created in list order and
        /// appended before the next one is built. Example: earlier entries of length 2 with 32-bit
        /// type and length 1 with 16-bit type give address 2*2 + 1*1 = 5.
        /// </summary>
        public Variable(string name, int modbus_address, byte length, bool input_register, byte var_type)
        {
            this.name = name;
            this.var_type = var_type;
            system = true;
            address = 0;
            foreach (Variable variable_sys in valvarioCListener.system_variables)
                address += variable_sys.length * variable_sys.Size_in_registers;
            this.modbus_address = modbus_address;
            bit = -1;
            this.length = length;
            rows = 1;
            columns = length;
            this.input_register = input_register;
            is_alias = false;
        }

        public static bool IsTelemetry(byte var_type)
        {
            // Class field: 1 is telemetry, 2 is attribute and 3 is shared; 0 means none of them.
            return (var_type & 0x03) == 0x01;
        }

        public static bool IsAttribute(byte var_type)
        {
            return (var_type & 0x03) == 0x02;
        }

        public static bool IsShared(byte var_type)
        {
            return (var_type & 0x03) == 0x03;
        }

        public static bool IsNamed(byte var_type)
        {
            // A static variable counts as named even with no class bits set, so it too gets a
            // NamedVariable entry.
            return IsTelemetry(var_type) | IsAttribute(var_type) | IsShared(var_type) | IsStatic(var_type);
        }

        public static bool IsQueryRead(byte var_type)
        {
            // Bits 2 and 3 take one of three values: 4 for read, 8 for write, 12 for calendar. At
            // most one of IsQueryRead, IsQueryWrite and IsCalendar can hold.
            return (var_type & 0x0C) == 0x04;
        }

        public static bool IsQueryWrite(byte var_type)
        {
            return (var_type & 0x0C) == 0x08;
        }

        public static bool IsCalendar(byte var_type)
        {
            return (var_type & 0x0C) == 0x0C;
        }

        public static bool IsBool(Variable variable)
        {
            // Decided by the bit field, not by var_type: only bit aliases are booleans.
            return variable.bit != -1;
        }

        public static bool IsInt(byte var_type)
        {
            // A type field of 0 means int, so a var_type with no type bits set counts as a signed
            // 16-bit int.
            return (var_type & 0x70) == 0x00;
        }

        public static bool IsUInt(byte var_type)
        {
            return (var_type & 0x70) == 0x10;
        }

        public static bool IsLong(byte var_type)
        {
            return (var_type & 0x70) == 0x20;
        }

        public static bool IsULong(byte var_type)
        {
            return (var_type & 0x70) == 0x30;
        }

        public static bool IsFloat(byte var_type)
        {
            return (var_type & 0x70) == 0x40;
        }

        public static bool IsStatic(byte var_type)
        {
            // Bit 7 is independent of the class field, so a variable can be both static and
            // telemetry.
            return (var_type & 0x80) != 0;
        }

        public static bool IsSigned(byte var_type)
        {
            return IsInt(var_type) || IsLong(var_type);
        }

        public static bool IsUnsigned(byte var_type)
        {
            return IsUInt(var_type) || IsULong(var_type);
        }

        public static bool Is16Bits(byte var_type)
        {
            return IsInt(var_type) || IsUInt(var_type);
        }

        public static bool Is32Bits(byte var_type)
        {
            return IsLong(var_type) || IsULong(var_type) || IsFloat(var_type);
        }

        public static int SizeInBits(Variable variable)
        {
            // Bit aliases are 1 bit. Type codes 0x50 to 0x70 match none of the cases and give 0.
            if (IsBool(variable))
                return 1;
            if (Is16Bits(variable.var_type))
                return 16;
            else if (Is32Bits(variable.var_type))
                return 32;
            else
                return 0;
        }

        public static int SizeInRegisters(Variable variable)
        {
            // A bit alias still takes one whole register; 16-bit types take 1, 32-bit types 2, and
            // a 0-bit type 0. Example: a float gives 32 / 16 = 2.
            int size = SizeInBits(variable);
            if (size == 1)
                return 1;
            else
                return size / 16;
        }
    }

    /// <summary>
    /// Parses a literal text into a raw 32-bit value plus a Tipo telling how it was read; Tipo.NULL
    /// marks text that could not be parsed.
    /// </summary>
    public class Constant
    {
        public string name;
        public string text;
        public uint value;

        public enum Tipo : byte {INT, UINT, FLOAT, HEX, NULL};
        public Tipo type;

        public Constant(string name,string text)
        {
            this.name = name;
            this.text = text;
            try
            {
                // The order of checks decides the type: a 0x prefix wins, then any '.', then a
                // leading '-'. So -1.5 is FLOAT. Only a lowercase 0x prefix counts as hex; 0X1F
                // falls to the unsigned parse, fails and becomes NULL.
                if (this.text.StartsWith("0x"))
                {
                    this.type = Tipo.HEX;
                    this.value = Convert.ToUInt32(this.text.Substring(2), 16);
                }
                else if (this.text.Contains("."))
                {
                    this.type = Tipo.FLOAT;
                    // Floats are stored as their raw IEEE-754 bit pattern. The script's decimal
                    // separator is "." whatever the machine's culture.
                    byte[] bytes = BitConverter.GetBytes(Convert.ToSingle(this.text, System.Globalization.CultureInfo.InvariantCulture));
                    this.value = BitConverter.ToUInt32(bytes, 0);
                }
                else if (this.text.StartsWith("-"))
                {
                    this.type = Tipo.INT;
                    // Negative values keep their two's complement pattern; for example, -5 is
                    // stored as 4294967291.
                    this.value = (uint)Convert.ToInt32(this.text);
                }
                else
                {
                    this.type = Tipo.UINT;
                    this.value = Convert.ToUInt32(this.text);
                }
            }
            catch
            {
                // Any format or overflow error leaves the constant as NULL with value 0. Callers
                // test type for NULL to report it.
                this.type = Tipo.NULL;
                this.value = 0;
            }
        }
    }

    public partial class Function
    {
        /// <summary>
        /// name is matched exactly by the listener's lookups; tooltip is the signature text.
        /// </summary>
        public string name;
        public string tooltip;
        /// <summary>
        /// -1 means any count above zero, as accepted by ValidateFunctionParameterCount.
        /// </summary>
        public int parameter_count;
        public uint function_index;
        /// <summary>
        /// Limit on the number of call sites that get their own index. It is compared with
        /// COUNTER_OFF to decide whether calls push a call index.
        /// </summary>
        public int max_index_count;
        /// <summary>
        /// Counts call sites compiled so far. EnterProgram resets it, and ExitFUNCTION pushes its
        /// current value before incrementing.
        /// </summary>
        public uint call_index_count;

        public Function(string name, string tooltip, int parameter_count, uint function_index, int max_index_count)
        {
            this.name = name;
            this.tooltip = tooltip;
            this.parameter_count = parameter_count;
            this.function_index = function_index;
            this.max_index_count = max_index_count;
        }
    }

    /// <summary>
    /// Compiled script settings stored as JSON. Only run and the private Base64 fields are written;
    /// the public working fields are marked JsonIgnore.
    /// </summary>
    public class ScriptConfig
    {
        [JsonProperty("run")]
        public bool run = true;

        [JsonProperty("asm")]
        private string asm_json = "";
        [JsonIgnore]
        public List<Instruction> asm = new List<Instruction>();

        [JsonProperty("code")]
        private string code_json = "";
        [JsonIgnore]
        public string code = "";

        [JsonProperty("named")]
        private List<string> named_json = new List<string>();
        [JsonIgnore]
        public List<NamedVariable> named = new List<NamedVariable>();

        [JsonProperty("calendar")]
        private List<string> calendar_json = new List<string>();
        [JsonIgnore]
        public List<CalendarVariable> calendar = new List<CalendarVariable>();

        [JsonProperty("slaves")]
        private List<string> slaves_json = new List<string>();
        [JsonIgnore]
        public List<Slave> slaves = new List<Slave>();

        [JsonProperty("queries")]
        private List<string> queries_json = new List<string>();
        [JsonIgnore]
        public List<Query> queries = new List<Query>();

        /// <summary>
        /// Flattens every working field into its JSON form and must be called before serializing.
        /// Each JSON list is cleared and rebuilt, so repeated calls do not duplicate entries.
        /// </summary>
        public void CreateJsonData()
        {
            List<byte> asm_bytes = new List<byte>();
            foreach (Instruction instruction in this.asm)
            {
                asm_bytes.Add(instruction.byte0);
                // Writes exactly length bytes per instruction; for example, a 2-byte TASK writes
                // only byte0 and byte1. This keeps the output in step with the byte offsets used
                // for jumps.
                if (instruction.length > 1)
                    asm_bytes.Add(instruction.byte1);
                if (instruction.length > 2)
                    asm_bytes.Add(instruction.byte2);
                if (instruction.length > 3)
                    asm_bytes.Add(instruction.byte3);
            }
            asm_json = Convert.ToBase64String(asm_bytes.ToArray());

            code_json = Convert.ToBase64String(FormMain.CompressString(this.code));

            named_json.Clear();
            foreach (NamedVariable named in this.named)
            {
                List<byte> bytes = new List<byte>();
                // Named entry: the address and the four size bytes, then the UTF-8 name ending in
                // a 0 byte. BitConverter writes in the machine's byte order.
                bytes.AddRange(BitConverter.GetBytes(named.address));
                bytes.Add(named.var_type);
                bytes.Add(named.length);
                bytes.Add(named.rows);
                bytes.Add(named.columns);
                bytes.AddRange(Encoding.UTF8.GetBytes(named.name + '\0'));
                named_json.Add(Convert.ToBase64String(bytes.ToArray()));
            }

            calendar_json.Clear();
            foreach (CalendarVariable calendar in this.calendar)
            {
                List<byte> bytes = new List<byte>();
                // Calendar entry: address, type, length and default value, then the name ending in
                // a 0 byte.
                bytes.AddRange(BitConverter.GetBytes(calendar.address));
                bytes.Add(calendar.var_type);
                bytes.Add(calendar.length);
                bytes.AddRange(BitConverter.GetBytes(calendar.default_value));               
                bytes.AddRange(Encoding.UTF8.GetBytes(calendar.name + '\0'));
                calendar_json.Add(Convert.ToBase64String(bytes.ToArray()));
            }

            this.slaves_json.Clear();
            foreach (Slave slave in this.slaves)
            {
                List<byte> bytes = new List<byte>();
                bytes.Add(slave.iface);
                bytes.Add(slave.slave_id);
                bytes.Add(slave.period);
                bytes.Add(slave.encoding);
                // Always six address bytes: a MAC for BLE slaves, or four IP bytes followed by two
                // zeros.
                for (int j = 0; j < 6; j++)
                    bytes.Add(slave.ip[j]);
                bytes.AddRange(BitConverter.GetBytes(slave.port));
                this.slaves_json.Add(Convert.ToBase64String(bytes.ToArray()));
            }

            this.queries_json.Clear();
            foreach (Query query in this.queries)
            {
                List<byte> bytes = new List<byte>();
                // Query entry: slave index, block, offset, length, type and variable address.
                bytes.Add(query.slave_index);
                bytes.Add(query.block);
                bytes.AddRange(BitConverter.GetBytes(query.offset));
                bytes.Add(query.length);
                bytes.Add(query.var_type);
                bytes.AddRange(BitConverter.GetBytes(query.address));
                this.queries_json.Add(Convert.ToBase64String(bytes.ToArray()));
            }
        }

        /// <summary>
        /// Only code is restored from JSON here; the other working fields are left as they are.
        /// </summary>
        public void RecoverJsonData()
        {
            // Turns every '.' into '=' before decoding, so Base64 padding written as '.' still
            // decodes.
            this.code = FormMain.DecompressString(Convert.FromBase64String(this.code_json.Replace('.', '=')));
        }
    }
}
