/*
 * Gives the register addresses, point numbers and device codes of Mapa.Mapa the names that the
 * rest of the program uses. Enums serve where code wants a typed value. The static classes of
 * const int serve where a value is compared straight with an int, as IO does with ext_module_type,
 * which needs no cast. Each value is a compile-time constant, so these names take Mapa's numbers
 * when this project is compiled.
 */
namespace Configuracion
{
    /// <summary>
    /// Register addresses and device codes that FormMain and Home use by name; the values are
    /// those of the device map in Mapa.
    /// </summary>
    public enum HoldingRegisters
    {
        TIME = Mapa.Mapa.HR_TIME,
        CLEAR_LOG = Mapa.Mapa.HR_LOG_CLEAR,
        VARIABLES = Mapa.Mapa.HR_SCRIPT_NAMED_VARIABLES,
        MODBUS_SLAVE_ID = Mapa.Mapa.HR_SLAVE_ID,
        WIFI_AP_ENABLE = Mapa.Mapa.HR_WIFI_AP_ENABLED,
        WIFI_AP = Mapa.Mapa.HR_WIFI_AP_APPLY_CHANGES,
        WIFI_STA_ENABLE = Mapa.Mapa.HR_WIFI_STA_ENABLED,
        WIFI_STA = Mapa.Mapa.HR_WIFI_STA_APPLY_CHANGES,
        MQTT_IFACE = Mapa.Mapa.HR_MQTT_IFACE,
        MQTT_APPLY = Mapa.Mapa.HR_MQTT_APPLY_CHANGES,
        SCRIPT_EXECUTION = Mapa.Mapa.HR_SCRIPT_RUN,
        SCRIPT_CALCULATION = Mapa.Mapa.HR_SCRIPT,
        SCRIPT_SIZE = Mapa.Mapa.HR_SCRIPT_CODE,
        CALENDAR_VARIABLES = Mapa.Mapa.HR_SCRIPT_CALENDAR_VARIABLES,
        SLAVE_IFACE = Mapa.Mapa.HR_SLAVES,
        QUERIES = Mapa.Mapa.HR_SCRIPT_QUERIES,
        ANALOG_INPUTS_TYPE = Mapa.Mapa.HR_IO_ANALOG_INPUTS_TYPE,
        IO_APPLY = Mapa.Mapa.HR_IO_APPLY_CHANGES,
        BT_MODE = Mapa.Mapa.HR_BT_ENABLED,
        BT_APPLY = Mapa.Mapa.HR_BT_APPLY_CHANGES,
        LORA_TXPWR = Mapa.Mapa.HR_LORA_PWR,
        LORA_APPLY = Mapa.Mapa.HR_LORA_APPLY_CHANGES,
    }

    /// <summary>
    /// ANALOG_INPUT_0 takes Mapa's IR_ANALOG_INPUTS address; IO shows eight analog values, AI0 to
    /// AI7.
    /// </summary>
    public enum InputRegisters
    {
        ANALOG_INPUT_0 = Mapa.Mapa.IR_ANALOG_INPUTS,
        SCRIPT_STATUS = Mapa.Mapa.IR_SCRIPT_RUNNING,
    }

    /// <summary>
    /// First point of the base unit and of the extension slots 1 and 2 (points 0-7, 8-10, 11-13).
    /// </summary>
    public enum DiscreteInputs
    {
        INPUT0 = 0,
        INPUT2 = 8,
        INPUT3 = 11,
    }

    /// <summary>
    /// Output points use the same numbering as the inputs, with slot 1 from 8 and slot 2 from 11,
    /// and IO treats index i of its 14 outputs that way.
    /// </summary>
    public enum DiscreteOutputs
    {
        OUTPUT2 = 8,
        OUTPUT3 = 11,
    }

    /// <summary>
    /// Extension and modem codes outside Mapa's lists: the values are free codes that no listed
    /// module or modem uses.
    /// </summary>
    public enum ExtensionModuleType
    {
        /// <summary>
        /// In IO.UpdateIOStatus this code needs an (int) cast, and it shows only the first two
        /// output points of its slot. For point 12, (12-8)/3 = 1 selects slot 2 and (12-8)%3 = 1 is
        /// below 2, so the point is shown; for point 13 the remainder is 2, so it stays hidden.
        /// </summary>
        MODULE_2RELAYS = 6,
    }

    /// <summary>
    /// These modem codes are literals written here, unlike MODEMS_IDS, whose values come from Mapa.
    /// </summary>
    public enum ModemModel
    {
        HUAWEI_E8372H_153 = 4,
        ZTE_MF79U = 5,
        TELIT_ME910C1_NA = 6,
    }

    public static class MODEMS_IDS
    {
        public const int QUECTEL_BG96 = Mapa.Mapa.MODEM_DEVICE_BG96;
        public const int QUECTEL_BG95_M3 = Mapa.Mapa.MODEM_DEVICE_BG95_M3;
        public const int QUECTEL_EG91 = Mapa.Mapa.MODEM_DEVICE_EG91;
        public const int LORAWAN_RAK3172 = Mapa.Mapa.MODEM_DEVICE_RAK;
        public const int MODEM_EMPTY = Mapa.Mapa.MODEM_DEVICE_EMPTY;
        public const int MODEM_NO_DETECTED = Mapa.Mapa.MODEM_DEVICE_CELULAR_UNKNOWN;
        public const int LORAWAN_UNKNOWN = Mapa.Mapa.MODEM_DEVICE_LORA_UNKNOWN;
    }

    public static class WIFI_STATUS
    {
        public const int WIFI_CONNECTED = Mapa.Mapa.WIFI_STATUS_CONNECTED;
        public const int ETHERNET_CONNECTED = Mapa.Mapa.WIFI_STATUS_ETH_CONNECTED;
    }

    /// <summary>
    /// IO.UpdateIOStatus gives a slot visible inputs only for INPUTS and visible outputs only for
    /// OUTPUTS or the 2-relays code. With any other code in a slot, that slot's points stay hidden
    /// in the status view.
    /// </summary>
    public static class EXTENSION_MODULES
    {
        public const int ENERGY_METER = Mapa.Mapa.MODULE_ENERGY_METER;
        public const int SDI12 = Mapa.Mapa.MODULE_SDI12;
        public const int MODBUS = Mapa.Mapa.MODULE_RS485;
        public const int OUTPUTS = Mapa.Mapa.MODULE_OUTPUTS;
        public const int INPUTS = Mapa.Mapa.MODULE_INPUTS;
        public const int ANALOG_INPUTS = Mapa.Mapa.MODULE_ANALOG_INPUTS;
        public const int PULSE = Mapa.Mapa.MODULE_DIFF_OUTPUTS;
        public const int EMPTY = Mapa.Mapa.MODULE_EMPTY;
    }
}
