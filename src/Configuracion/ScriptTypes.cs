/*
 * Names the script machine's opcodes, its built-in function numbers, the script limits, the
 * variable and query type codes and the status codes of the modem, LoRa, Wi-Fi and MQTT links, all
 * taken from Mapa.Mapa constants. Byte constants and byte-based enums hold a code to one byte,
 * while the other enums are int. None of this runs; it only gives names to numbers.
 */
namespace Configuracion
{
    public partial class Instruction
    {
        /// <summary>
        /// Opcodes of the controller's script machine, as in the firmware's table (Mapa).
        /// </summary>
        public static class Type
        {
            /// <summary>
            /// Each constant must fit in 0-255. C# converts a Mapa constant to byte only when the
            /// value is in range, so a larger value stops compilation here rather than being
            /// truncated.
            /// </summary>
            public const byte INSTR_LOAD = Mapa.Mapa.ASM_LD;
            /// <summary>
            /// These names do not always follow Mapa's: INSTR_TABLE_LOAD is ASM_LDI,
            /// INSTR_SAVE_IF_NOT_DEFINED is ASM_ST_IFNDEF and INSTR_TASK_STOP is ASM_TASK_END.
            /// Match an opcode to the firmware's table by its Mapa name.
            /// </summary>
            public const byte INSTR_TABLE_LOAD = Mapa.Mapa.ASM_LDI;
            public const byte INSTR_STORE = Mapa.Mapa.ASM_ST;
            public const byte INSTR_TABLE_STORE = Mapa.Mapa.ASM_STI;
            public const byte INSTR_SAVE_IF_NOT_DEFINED = Mapa.Mapa.ASM_ST_IFNDEF;
            public const byte INSTR_LDL = Mapa.Mapa.ASM_LDL;
            public const byte INSTR_LDL_INT = Mapa.Mapa.ASM_LDLS;
            public const byte INSTR_LDL_FLOAT = Mapa.Mapa.ASM_LDLF;
            public const byte INSTR_LDH = Mapa.Mapa.ASM_LDH;
            public const byte INSTR_COPY = Mapa.Mapa.ASM_CP;
            public const byte INSTR_FLIP_STACK = Mapa.Mapa.ASM_FLIP;
            public const byte INSTR_JMP = Mapa.Mapa.ASM_JMP;
            public const byte INSTR_JMPCN = Mapa.Mapa.ASM_JMPCN;
            public const byte INSTR_TASK_YIELD = Mapa.Mapa.ASM_TASK_YIELD;
            public const byte INSTR_LOAD_BIT = Mapa.Mapa.ASM_LDBIT;
            public const byte INSTR_SET_BIT_VARIABLE = Mapa.Mapa.ASM_STBIT;
            public const byte INSTR_LOAD_BIT_I = Mapa.Mapa.ASM_LDBITI;
            public const byte INSTR_SET_BIT_VARIABLE_I = Mapa.Mapa.ASM_STBITI;
            public const byte INSTR_AND = Mapa.Mapa.ASM_AND;
            public const byte INSTR_OR = Mapa.Mapa.ASM_OR;
            public const byte INSTR_XOR = Mapa.Mapa.ASM_XOR;
            public const byte INSTR_COM = Mapa.Mapa.ASM_COM;
            public const byte INSTR_NOT = Mapa.Mapa.ASM_NOT;
            public const byte INSTR_ADD = Mapa.Mapa.ASM_ADD;
            public const byte INSTR_SUB = Mapa.Mapa.ASM_SUB;
            public const byte INSTR_MUL = Mapa.Mapa.ASM_MUL;
            public const byte INSTR_DIV = Mapa.Mapa.ASM_DIV;
            public const byte INSTR_MOD = Mapa.Mapa.ASM_MOD;
            public const byte INSTR_GT = Mapa.Mapa.ASM_GT;
            public const byte INSTR_GE = Mapa.Mapa.ASM_GE;
            public const byte INSTR_EQ = Mapa.Mapa.ASM_EQ;
            public const byte INSTR_NE = Mapa.Mapa.ASM_NE;
            public const byte INSTR_LE = Mapa.Mapa.ASM_LE;
            public const byte INSTR_LT = Mapa.Mapa.ASM_LT;
            public const byte INSTR_LOGICAL_AND = Mapa.Mapa.ASM_LOGICAL_AND;
            public const byte INSTR_LOGICAL_OR = Mapa.Mapa.ASM_LOGICAL_OR;
            public const byte INSTR_END = Mapa.Mapa.ASM_END;
            // The listener sets only byte1 (the function number), so this is the 2-byte CALLS.
            public const byte INSTR_CALL = Mapa.Mapa.ASM_CALLS;
            public const byte INSTR_POP = Mapa.Mapa.ASM_POP;
            public const byte INSTR_TASK = Mapa.Mapa.ASM_TASK;
            public const byte INSTR_TASK_MARK = Mapa.Mapa.ASM_TASK_MARK;
            public const byte INSTR_TASK_STOP = Mapa.Mapa.ASM_TASK_END;
        }
    }

    public partial class Function
    {
        /// <summary>
        /// The enum is int, so nothing here keeps a function number within a byte. Casting an Id to
        /// byte drops its high bits without error outside a checked context.
        /// </summary>
        public enum Id
        {
            /// <summary>
            /// Declaration order sets no value, because each member takes its Mapa constant.
            /// Reordering or inserting names therefore changes no number.
            /// </summary>
            FUNCTION_ID_DELAY = Mapa.Mapa.FUNCTION_DELAY,
            FUNCTION_ID_DELAY_LOOP = Mapa.Mapa.FUNCTION_DELAY_LOOP,
            FUNCTION_ID_SLEEP = Mapa.Mapa.FUNCTION_SLEEP,
            FUNCTION_ID_RESET = Mapa.Mapa.FUNCTION_RESET,
            FUNCTION_ID_SET_GREEN_LED = Mapa.Mapa.FUNCTION_SET_GREEN_LED,
            FUNCTION_ID_SET_RED_LED = Mapa.Mapa.FUNCTION_SET_RED_LED,
            FUNCTION_ID_SET_OUTPUT = Mapa.Mapa.FUNCTION_SET_OUTPUT,
            FUNCTION_ID_GET_OUTPUT = Mapa.Mapa.FUNCTION_GET_OUTPUT,
            FUNCTION_ID_GET_INPUT = Mapa.Mapa.FUNCTION_GET_INPUT,
            FUNCTION_ID_SET_POWER = Mapa.Mapa.FUNCTION_SET_POWER,
            FUNCTION_ID_LOG = Mapa.Mapa.FUNCTION_LOG,
            FUNCTION_ID_REPORT = Mapa.Mapa.FUNCTION_REPORT,
            FUNCTION_ID_SET_TIMEOUT = Mapa.Mapa.FUNCTION_SET_TIMEOUT,
            FUNCTION_ID_CHECK_TIMEOUT = Mapa.Mapa.FUNCTION_CHECK_TIMEOUT,
            FUNCTION_ID_SEND_SMS = Mapa.Mapa.FUNCTION_SEND_SMS,
            FUNCTION_ID_FLOW = Mapa.Mapa.FUNCTION_FLOW,
            FUNCTION_ID_FILTER = Mapa.Mapa.FUNCTION_FILTER,
            FUNCTION_ID_WAIT = Mapa.Mapa.FUNCTION_WAIT,
            FUNCTION_ID_SCALE = Mapa.Mapa.FUNCTION_SCALE,
            FUNCTION_ID_PID = Mapa.Mapa.FUNCTION_PID,
            FUNCTION_ID_ALARM = Mapa.Mapa.FUNCTION_ALARM,
            FUNCTION_ID_INTERVAL = Mapa.Mapa.FUNCTION_INTERVAL,
            FUNCTION_ID_POW = Mapa.Mapa.FUNCTION_POW,
            FUNCTION_ID_LOG_E = Mapa.Mapa.FUNCTION_LOG_E,
            FUNCTION_ID_LOG_10 = Mapa.Mapa.FUNCTION_LOG_10,
            FUNCTION_ID_COS = Mapa.Mapa.FUNCTION_COS,
            FUNCTION_ID_ACOS = Mapa.Mapa.FUNCTION_ACOS,
            FUNCTION_ID_SIN = Mapa.Mapa.FUNCTION_SIN,
            FUNCTION_ID_ASIN = Mapa.Mapa.FUNCTION_ASIN,
            FUNCTION_ID_TAN = Mapa.Mapa.FUNCTION_TAN,
            FUNCTION_ID_ATAN = Mapa.Mapa.FUNCTION_ATAN,
            FUNCTION_ID_SQRT = Mapa.Mapa.FUNCTION_SQRT,
            FUNCTION_ID_ABS = Mapa.Mapa.FUNCTION_ABS,
            FUNCTION_ID_SUNRISE = Mapa.Mapa.FUNCTION_SUNRISE,
            FUNCTION_ID_SUNSET = Mapa.Mapa.FUNCTION_SUNSET,
            FUNCTION_ID_LOG_ON_CHANGE = Mapa.Mapa.FUNCTION_LOG_ON_CHANGE,
            FUNCTION_ID_REPORT_ON_CHANGE = Mapa.Mapa.FUNCTION_REPORT_ON_CHANGE,
        }
    }

    public partial class Configuration
    {
        /// <summary>
        /// Script limits and the values of the script's LED and power constants.
        /// </summary>
        public class ScriptConfiguration
        {
            /// <summary>
            /// This is a one-member enum used as a limit: comparing it with an int count needs an
            /// (int) cast, and its value is Mapa's MAX_QUERIES.
            /// </summary>
            public class Query
            {
                public enum NAMING { QUERY_ID_MAX = Mapa.Mapa.MAX_QUERIES }
            }

            /// <summary>
            /// It follows the same pattern as Query: SLAVE_ID_MAX is Mapa's MAX_SLAVES and needs an
            /// (int) cast before it is compared with a number.
            /// </summary>
            public class Slave
            {
                public enum ID { SLAVE_ID_MAX = Mapa.Mapa.MAX_SLAVES }
            }

            public class Task
            {
                /// <summary>
                /// Call sites allowed for stateful functions; COUNTER_OFF means unlimited.
                /// </summary>
                public enum STACK
                {
                    /// <summary>
                    /// -1 sits in the same enum as the maxima, so a check must test for COUNTER_OFF
                    /// first. Read as a limit, -1 would put every count over it.
                    /// </summary>
                    COUNTER_OFF = -1,
                    COUNTER_MAX = Mapa.Mapa.MAX_SCRIPT_FLOW,
                    FILTER_MAX = Mapa.Mapa.MAX_SCRIPT_FILTER,
                }

                /// <summary>
                /// These are the states a script names for an LED. They form a list apart from IO's
                /// LED configuration codes, which are combo box indexes.
                /// </summary>
                public enum LED
                {
                    LED_OFF = Mapa.Mapa.LED_OFF,
                    LED_ON = Mapa.Mapa.LED_ON,
                    LED_BLINK_SLOW = Mapa.Mapa.LED_BLINK_SLOW,
                    LED_BLINK_FAST = Mapa.Mapa.LED_BLINK_FAST,
                    LED_BLIP = Mapa.Mapa.LED_BLIP,
                }

                public enum POWER
                {
                    POWER_OFF = Mapa.Mapa.POWER_OFF,
                    POWER_12V = Mapa.Mapa.POWER_12V,
                    POWER_24V = Mapa.Mapa.POWER_24V,
                }
            }
        }
    }

    /// <summary>
    /// Bits of a variable's type byte (see the Variable bit tests).
    /// </summary>
    public class MasterVariable
    {
        /// <summary>
        /// This enum is byte-based, so every Mapa TYPE_ value must fit in one byte. C# lets members
        /// share a value, so if two Mapa constants are equal, ToString on that value may return
        /// either name.
        /// </summary>
        public enum Tipo : byte
        {
            NONE = 0,
            TELEMETRY = Mapa.Mapa.TYPE_TELEMETRY,
            ATTRIBUTE = Mapa.Mapa.TYPE_ATTRIBUTE,
            SHARED = Mapa.Mapa.TYPE_SHARED,
            /// <summary>
            /// Masking a type byte with CLASS_MASK keeps its two low bits and gives 0-3; for
            /// example 0x16 gives 0x02, which is then compared with the class members.
            /// </summary>
            CLASS_MASK = 0x03,
            CALENDAR = Mapa.Mapa.TYPE_CALENDAR,
            INT = Mapa.Mapa.TYPE_INT,
            UINT = Mapa.Mapa.TYPE_UINT,
            LONG = Mapa.Mapa.TYPE_LONG,
            ULONG = Mapa.Mapa.TYPE_ULONG,
            FLOAT = Mapa.Mapa.TYPE_FLOAT,
            STATIC = Mapa.Mapa.TYPE_STATIC,
        }
    }

    public class MasterQuery
    {
        public enum Tipo : byte
        {
            READ = Mapa.Mapa.TYPE_QUERY_READ,
            WRITE = Mapa.Mapa.TYPE_QUERY_WRITE,
        }

        /// <summary>
        /// Inside MasterQuery this nested name hides System.Text.Encoding, so code in the class
        /// must write the latter in full.
        /// </summary>
        public enum Encoding : byte
        {
            LITTLE_ENDIAN = Mapa.Mapa.LITTLE_ENDIAN_FORMAT,
            BIG_ENDIAN = Mapa.Mapa.BIG_ENDIAN_FORMAT,
        }

        /// <summary>
        /// The script's ext1/ext2 are the firmware's EXT0/EXT1.
        /// </summary>
        public enum Interface : byte
        {
            /// <summary>
            /// These members and MasterProtocol.Tipo.BLE all come from Mapa's IFACE_ constants, so
            /// one interface byte can be checked against either enum.
            /// </summary>
            WIFI = Mapa.Mapa.IFACE_WIFI,
            MODEM = Mapa.Mapa.IFACE_MODEM,
            RS485_EXTERNAL_1 = Mapa.Mapa.IFACE_RS485_EXT0,
            RS485_EXTERNAL_2 = Mapa.Mapa.IFACE_RS485_EXT1,
            SDI12_EXTERNAL_1 = Mapa.Mapa.IFACE_SDI_EXT0,
            SDI12_EXTERNAL_2 = Mapa.Mapa.IFACE_SDI_EXT1,
            GAVIN_RS485_EXTERNAL_1 = Mapa.Mapa.IFACE_RS485_GAVIN_EXT0,
            GAVIN_RS485_EXTERNAL_2 = Mapa.Mapa.IFACE_RS485_GAVIN_EXT1,
        }
    }

    public class MasterProtocol
    {
        public enum Tipo : byte
        {
            BLE = Mapa.Mapa.IFACE_BLUETOOTH,
        }

        /// <summary>
        /// Unlike the Tipo enums above, this one is int-based, so its values are not limited to a
        /// byte.
        /// </summary>
        public enum BatteryStatus
        {
            CHARGING = Mapa.Mapa.BATTERY_STATUS_CHARGING,
            CHARGED = Mapa.Mapa.BATTERY_STATUS_CHARGED,
            NO_POWER = Mapa.Mapa.BATTERY_STATUS_NO_POWER,
            OTHER_ERROR = Mapa.Mapa.BATTERY_STATUS_OTHER,
        }
    }

    public class Modem
    {
        /// <summary>
        /// A comparison by order, such as "at least REGISTERED", holds only if Mapa numbers the
        /// states in that sequence; the member order here sets nothing.
        /// </summary>
        public enum StatusDescription
        {
            MODEM_STATUS_NO_SIM_CARD = Mapa.Mapa.MODEM_STATUS_NO_SIM,
            MODEM_STATUS_WAITING_PIN = Mapa.Mapa.MODEM_STATUS_WAITING_PIN,
            MODEM_STATUS_WRONG_PIN = Mapa.Mapa.MODEM_STATUS_WRONG_PIN,
            MODEM_STATUS_OFF = Mapa.Mapa.MODEM_STATUS_OFF,
            MODEM_STATUS_TURNING_ON = Mapa.Mapa.MODEM_STATUS_TURNING_ON,
            MODEM_STATUS_REGISTERING = Mapa.Mapa.MODEM_STATUS_REGISTERING,
            MODEM_STATUS_REGISTERED = Mapa.Mapa.MODEM_STATUS_REGISTERED,
            MODEM_STATUS_CONNECTING = Mapa.Mapa.MODEM_STATUS_CONNECTING,
            MODEM_STATUS_CONNECTED = Mapa.Mapa.MODEM_STATUS_CONNECTED,
        }
    }

    public class Lora
    {
        public enum StatusDescription
        {
            LORA_STATUS_OFF = Mapa.Mapa.LORA_STATUS_OFF,
            LORA_STATUS_TURNING_ON = Mapa.Mapa.LORA_STATUS_TURNING_ON,
            LORA_STATUS_ON = Mapa.Mapa.LORA_STATUS_ON,
            LORA_STATUS_JOINING = Mapa.Mapa.LORA_STATUS_JOINING,
            LORA_STATUS_JOINED = Mapa.Mapa.LORA_STATUS_JOINED,
            LORA_STATUS_JOIN_TIMEOUT = Mapa.Mapa.LORA_STATUS_JOIN_TIMEOUT,
        }
    }

    /// <summary>
    /// WIFI_STATUS_CONNECTED takes the same Mapa value as WIFI_STATUS.WIFI_CONNECTED in
    /// Registers.cs. The Ethernet-connected state appears only in that class, not in this enum.
    /// </summary>
    public class Wifi
    {
        public enum StatusDescription
        {
            WIFI_STATUS_OFF = Mapa.Mapa.WIFI_STATUS_OFF,
            WIFI_STATUS_DISCONNECTED = Mapa.Mapa.WIFI_STATUS_DISCONNECTED,
            WIFI_STATUS_CONNECTING = Mapa.Mapa.WIFI_STATUS_CONNECTING,
            WIFI_STATUS_CONNECTED = Mapa.Mapa.WIFI_STATUS_CONNECTED,
        }
    }

    /// <summary>
    /// It has only three states, and unlike Wifi and Lora there is no off member.
    /// </summary>
    public class Mqtt
    {
        public enum StatusDescription
        {
            MQTT_STATUS_DISCONNECTED = Mapa.Mapa.MQTT_STATUS_DISCONNECTED,
            MQTT_STATUS_CONNECTING = Mapa.Mapa.MQTT_STATUS_CONNECTING,
            MQTT_STATUS_CONNECTED = Mapa.Mapa.MQTT_STATUS_CONNECTED,
        }
    }
}
