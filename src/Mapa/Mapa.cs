/*
 * Holds a device's register map and numeric code tables as compile-time integer constants in one
 * class with no state and no methods. Each input-register address is the previous address plus
 * that field's SIZE_ constant, counted from 0, so the chain ends at 131, the declared
 * input-register count. Holding-register addresses follow the same scheme in three blocks anchored
 * at 0, 1000 and 4000. The other constants are plain-int enumerations for interfaces, statuses,
 * module and modem types, serial settings, LED modes, script opcodes, function numbers and
 * variable-type bits, plus record counts and lengths. Because every member is const, other
 * assemblies compile the values in and see a change only after they are rebuilt.
 */
namespace Mapa
{
    public class Mapa
    {
        #region Estructura de la configuración

        /// <summary>
        /// Coil and discrete-input counts written as literals; unlike the address constants below,
        /// they are not computed from anything.
        /// </summary>
        public const int SIZE_MODBUS_COILS = 14;
        public const int SIZE_MODBUS_INPUTS = 14;
        /// <summary>
        /// Literal, not derived: it must equal the end of the input-register chain, IR_LORA_STATUS
        /// (130) plus SIZE_LORA_STATUS (1) = 131. It has to be edited by hand whenever an input
        /// register is added, removed or resized.
        /// </summary>
        public const int SIZE_MODBUS_INPUT_REGISTERS = 131;
        /// <summary>
        /// Equals the end of the first holding block, HR_PROTECTION (82) plus SIZE_PROTECTION (1) =
        /// 83, and must be kept in step by hand in the same way.
        /// </summary>
        public const int SIZE_MODBUS_HOLDING_REGISTERS = 83;
        /// <summary>
        /// Holds 2000, the same value as SIZE_VARIABLES, the length of the block that starts at
        /// HR_VARIABLES = 1000, but it is kept as a separate literal.
        /// </summary>
        public const int SIZE_MODBUS_HOLDING_REGISTERS_RTC = 2000;
        /// <summary>
        /// Register count for the configuration block that starts at HR_SLAVE_ID = 4000 and ends
        /// with HR_LORA_APPLY_CHANGES = 20326.
        /// </summary>
        public const int SIZE_MODBUS_HOLDING_REGISTERS_PROTECTED = 16327;


        #region MAPA EN MEMORIA

        /// <summary>
        /// Start of the input-register chain, where each IR_ address is the previous address plus
        /// the previous field's SIZE_. Inserting a field or changing a size therefore moves every
        /// address after it. Traced: the analog inputs take 0–7, so IR_FIRMWARE_VERSION = 8,
        /// IR_WIFI_IP = 15, IR_WIFI_MAC = 17 and IR_WIFI_SIGNAL = 20.
        /// </summary>
        public const int IR_ANALOG_INPUTS = 0;
        /// <summary>
        /// Refers to SIZE_ constants declared further down; C# resolves const initialisers
        /// regardless of their order in the class, and only a circular reference between them would
        /// fail to compile.
        /// </summary>
        public const int IR_FIRMWARE_VERSION = IR_ANALOG_INPUTS + SIZE_ANALOG_INPUTS;
        public const int IR_BATTERY_PERCENTAGE = IR_FIRMWARE_VERSION + SIZE_FIRMWARE_VERSION;
        public const int IR_BATTERY_STATUS = IR_BATTERY_PERCENTAGE + SIZE_BATTERY_PERCENTAGE;
        public const int IR_MODEL = IR_BATTERY_STATUS + SIZE_BATTERY_STATUS;
        public const int IR_MODULE_TYPE_EXT0 = IR_MODEL + SIZE_MODEL;
        public const int IR_MODULE_TYPE_EXT1 = IR_MODULE_TYPE_EXT0 + SIZE_MODULE_TYPE_EXT0;
        public const int IR_WIFI_STATUS = IR_MODULE_TYPE_EXT1 + SIZE_MODULE_TYPE_EXT1;
        public const int IR_WIFI_IP = IR_WIFI_STATUS + SIZE_WIFI_STATUS;
        public const int IR_WIFI_MAC = IR_WIFI_IP + SIZE_WIFI_IP;
        public const int IR_WIFI_SIGNAL = IR_WIFI_MAC + SIZE_WIFI_MAC;
        public const int IR_MODEM_STATUS = IR_WIFI_SIGNAL + SIZE_WIFI_SIGNAL;
        /// <summary>
        /// The modem IP, IMEI and IMSI take 8 registers each, so they sit at 22, 30 and 38, and
        /// IR_MODEM_SIGNAL lands at 46.
        /// </summary>
        public const int IR_MODEM_IP = IR_MODEM_STATUS + SIZE_MODEM_STATUS;
        public const int IR_MODEM_IMEI = IR_MODEM_IP + SIZE_MODEM_IP;
        public const int IR_MODEM_IMSI = IR_MODEM_IMEI + SIZE_MODEM_IMEI;
        public const int IR_MODEM_SIGNAL = IR_MODEM_IMSI + SIZE_MODEM_IMSI;
        public const int IR_WAN_MODULE_TYPE = IR_MODEM_SIGNAL + SIZE_MODEM_SIGNAL;
        /// <summary>
        /// IR_RO_TIME = 48 and is six registers long, so IR_WEEK_DAY lands at 54, and the
        /// two-register UTC and local timestamps land at 55 and 57.
        /// </summary>
        public const int IR_RO_TIME = IR_WAN_MODULE_TYPE + SIZE_WAN_MODULE_TYPE;
        public const int IR_WEEK_DAY = IR_RO_TIME + SIZE_RO_TIME;
        public const int IR_UNIX_TS_UTC = IR_WEEK_DAY + SIZE_WEEK_DAY;
        public const int IR_UNIX_TS_LOCAL = IR_UNIX_TS_UTC + SIZE_UNIX_TS_UTC;
        public const int IR_BUTTON = IR_UNIX_TS_LOCAL + SIZE_UNIX_TS_LOCAL;
        public const int IR_LOG_COUNT = IR_BUTTON + SIZE_BUTTON;
        public const int IR_MQTT_PENDING_LOG_COUNT = IR_LOG_COUNT + SIZE_LOG_COUNT;
        public const int IR_SLAVE_ERROR = IR_MQTT_PENDING_LOG_COUNT + SIZE_MQTT_PENDING_LOG_COUNT;
        public const int IR_SCRIPT_RUNNING = IR_SLAVE_ERROR + SIZE_SLAVE_ERROR;
        public const int IR_SMS_NEW_PARAMETER = IR_SCRIPT_RUNNING + SIZE_SCRIPT_RUNNING;
        public const int IR_SMS_NEW_PHONE = IR_SMS_NEW_PARAMETER + SIZE_SMS_NEW_PARAMETER;
        public const int IR_MQTT_STATUS = IR_SMS_NEW_PHONE + SIZE_SMS_NEW_PHONE;
        public const int IR_TIME_SYNCED = IR_MQTT_STATUS + SIZE_MQTT_STATUS;
        public const int IR_CALENDAR_EVENTS_COUNT = IR_TIME_SYNCED + SIZE_TIME_SYNCED;
        public const int IR_TEMPERATURE = IR_CALENDAR_EVENTS_COUNT + SIZE_CALENDAR_EVENTS_COUNT;
        public const int IR_GPS_LATITUDE = IR_TEMPERATURE + SIZE_TEMPERATURE;
        public const int IR_GPS_LONGITUDE = IR_GPS_LATITUDE + SIZE_GPS_LATITUDE;
        public const int IR_GPS_ALTITUDE = IR_GPS_LONGITUDE + SIZE_GPS_LONGITUDE;
        public const int IR_GPS_SPEED = IR_GPS_ALTITUDE + SIZE_GPS_ALTITUDE;
        /// <summary>
        /// The nine energy-meter fields take four registers each, 36 in all, running from 83 to
        /// 118.
        /// </summary>
        public const int IR_EM_VOLTAGE = IR_GPS_SPEED + SIZE_GPS_SPEED;
        public const int IR_EM_CURRENT = IR_EM_VOLTAGE + SIZE_EM_VOLTAGE;
        public const int IR_EM_ACTIVE_POWER = IR_EM_CURRENT + SIZE_EM_CURRENT;
        public const int IR_EM_REACTIVE_POWER = IR_EM_ACTIVE_POWER + SIZE_EM_ACTIVE_POWER;
        public const int IR_EM_APARENT_POWER = IR_EM_REACTIVE_POWER + SIZE_EM_REACTIVE_POWER;
        public const int IR_EM_POWER_FACTOR = IR_EM_APARENT_POWER + SIZE_EM_APARENT_POWER;
        public const int IR_EM_FREQUENCY = IR_EM_POWER_FACTOR + SIZE_EM_POWER_FACTOR;
        public const int IR_EM_ACTIVE_ENERGY = IR_EM_FREQUENCY + SIZE_EM_FREQUENCY;
        public const int IR_EM_REACTIVE_ENERGY = IR_EM_ACTIVE_ENERGY + SIZE_EM_ACTIVE_ENERGY;
        /// <summary>
        /// IR_LORA_DEVEUI = 119 with nine registers, which leaves RSSI, SNR and status on the last
        /// three addresses, 128, 129 and 130.
        /// </summary>
        public const int IR_LORA_DEVEUI = IR_EM_REACTIVE_ENERGY + SIZE_EM_REACTIVE_ENERGY;
        public const int IR_LORA_RSSI = IR_LORA_DEVEUI + SIZE_LORA_DEVEUI;
        public const int IR_LORA_SNR = IR_LORA_RSSI + SIZE_LORA_RSSI;
        public const int IR_LORA_STATUS = IR_LORA_SNR + SIZE_LORA_SNR;
        /// <summary>
        /// Sizes are register counts, since they are added to register addresses above.
        /// SIZE_ANALOG_INPUTS has the same value as ANALOG_INPUT_COUNT (8), but the two are
        /// separate literals.
        /// </summary>
        public const int SIZE_ANALOG_INPUTS = 8;
        public const int SIZE_FIRMWARE_VERSION = 1;
        public const int SIZE_BATTERY_PERCENTAGE = 1;
        public const int SIZE_BATTERY_STATUS = 1;
        public const int SIZE_MODEL = 1;
        public const int SIZE_MODULE_TYPE_EXT0 = 1;
        public const int SIZE_MODULE_TYPE_EXT1 = 1;
        public const int SIZE_WIFI_STATUS = 1;
        public const int SIZE_WIFI_IP = 2;
        public const int SIZE_WIFI_MAC = 3;
        public const int SIZE_WIFI_SIGNAL = 1;
        
        public const int SIZE_MODEM_STATUS = 1;
        public const int SIZE_MODEM_IP = 8;
        public const int SIZE_MODEM_IMEI = 8;
        public const int SIZE_MODEM_IMSI = 8;
        public const int SIZE_MODEM_SIGNAL = 1;
        public const int SIZE_WAN_MODULE_TYPE = 1;
        public const int SIZE_RO_TIME = 6;
        public const int SIZE_WEEK_DAY = 1;
        public const int SIZE_UNIX_TS_UTC = 2;
        public const int SIZE_UNIX_TS_LOCAL = 2;
        public const int SIZE_BUTTON = 1;
        public const int SIZE_LOG_COUNT = 2;
        public const int SIZE_MQTT_PENDING_LOG_COUNT = 2;
        public const int SIZE_SLAVE_ERROR = 2;
        public const int SIZE_SCRIPT_RUNNING = 1;
        public const int SIZE_SMS_NEW_PARAMETER = 2;
        public const int SIZE_SMS_NEW_PHONE = 1;
        public const int SIZE_MQTT_STATUS = 1;
        public const int SIZE_TIME_SYNCED = 1;
        public const int SIZE_CALENDAR_EVENTS_COUNT = 1;
        public const int SIZE_TEMPERATURE = 2;
        public const int SIZE_GPS_LATITUDE = 2;
        public const int SIZE_GPS_LONGITUDE = 2;
        public const int SIZE_GPS_ALTITUDE = 2;
        public const int SIZE_GPS_SPEED = 2;

        /// <summary>
        /// All the energy-meter sizes are 4; changing any one of them shifts the later meter fields
        /// and every LoRa address after them.
        /// </summary>
        public const int SIZE_EM_VOLTAGE = 4;
        public const int SIZE_EM_CURRENT = 4;
        public const int SIZE_EM_ACTIVE_POWER = 4;
        public const int SIZE_EM_REACTIVE_POWER = 4;
        public const int SIZE_EM_APARENT_POWER = 4;
        public const int SIZE_EM_POWER_FACTOR = 4;
        public const int SIZE_EM_FREQUENCY = 4;
        public const int SIZE_EM_ACTIVE_ENERGY = 4;
        public const int SIZE_EM_REACTIVE_ENERGY = 4;

        public const int SIZE_LORA_DEVEUI = 9;
        public const int SIZE_LORA_RSSI = 1;
        public const int SIZE_LORA_SNR = 1;
        public const int SIZE_LORA_STATUS = 1;
        #endregion

        #region MAPA EN FLASH - RTC

        /// <summary>
        /// First holding-register block, chained from 0 like the input registers. HR_TIME takes 0–5
        /// and the log fields take 6–25. HR_OTA_DATA starts at 30 with 50 registers, which leaves
        /// HR_OTA_CONTROL at 80 and HR_PROTECTION at 82.
        /// </summary>
        public const int HR_TIME = 0;
        public const int HR_LOG_CLEAR = HR_TIME + SIZE_TIME;
        public const int HR_LOG_POINTER_ADVANCE = HR_LOG_CLEAR + SIZE_LOG_CLEAR;
        public const int HR_LOG_POINTER = HR_LOG_POINTER_ADVANCE + SIZE_LOG_POINTER_ADVANCE;
        public const int HR_LOG_VALUE = HR_LOG_POINTER + SIZE_LOG_POINTER;
        public const int HR_SMS_NEW_MESSAGE = HR_LOG_VALUE + SIZE_LOG_VALUE;
        public const int HR_MODEM_ON = HR_SMS_NEW_MESSAGE + SIZE_SMS_NEW_MESSAGE;
        public const int HR_EM_ON = HR_MODEM_ON + SIZE_MODEM_ON;
        public const int HR_OTA_DATA = HR_EM_ON + SIZE_EM_ON;
        public const int HR_OTA_CONTROL = HR_OTA_DATA + SIZE_OTA_DATA;
        public const int HR_ENABLE_BATTERY_NTC = HR_OTA_CONTROL + SIZE_OTA_CONTROL;
        public const int HR_PROTECTION = HR_ENABLE_BATTERY_NTC + SIZE_ENABLE_BATTERY_NTC;
        /// <summary>
        /// A fixed anchor, not chained, so resizing anything in the block above does not move it;
        /// that block ends at 82, so 83–999 is unassigned in this map. HR_PULSE_COUNT follows at
        /// 1000 + 2000 = 3000 and runs to 3027.
        /// </summary>
        public const int HR_VARIABLES = 1000;
        public const int HR_PULSE_COUNT = HR_VARIABLES + SIZE_VARIABLES;
        /// <summary>
        /// Second fixed anchor, starting the configuration chain that runs to
        /// HR_LORA_APPLY_CHANGES. The block's count, 20326 − 4000 + 1 = 16327, is typed as a
        /// literal in SIZE_MODBUS_HOLDING_REGISTERS_PROTECTED and must be kept in step by hand with
        /// every size below.
        /// </summary>
        public const int HR_SLAVE_ID = 4000;
        public const int HR_MODBUS_GATEWAY = HR_SLAVE_ID + SIZE_SLAVE_ID;
        public const int HR_MODBUS_TCP_PORT = HR_MODBUS_GATEWAY + SIZE_MODBUS_GATEWAY;
        /// <summary>
        /// The settings in this chain come in runs that each end with a one-register _APPLY_CHANGES
        /// field placed straight after that run's data, here at 4003.
        /// </summary>
        public const int HR_MODBUS_APPLY_CHANGES = HR_MODBUS_TCP_PORT + SIZE_MODBUS_TCP_PORT;
        public const int HR_WIFI_AP_ENABLED = HR_MODBUS_APPLY_CHANGES + SIZE_MODBUS_APPLY_CHANGES;
        /// <summary>
        /// The SSID and password fields take 16 registers each, so HR_WIFI_AP_SSID = 4005,
        /// HR_WIFI_AP_PASSWORD = 4021 and HR_WIFI_AP_HIDE_SSID = 4037.
        /// </summary>
        public const int HR_WIFI_AP_SSID = HR_WIFI_AP_ENABLED + SIZE_WIFI_AP_ENABLED;
        public const int HR_WIFI_AP_PASSWORD = HR_WIFI_AP_SSID + SIZE_WIFI_AP_SSID;
        public const int HR_WIFI_AP_HIDE_SSID = HR_WIFI_AP_PASSWORD + SIZE_WIFI_AP_PASSWORD;
        public const int HR_WIFI_AP_APPLY_CHANGES = HR_WIFI_AP_HIDE_SSID + SIZE_WIFI_AP_HIDE_SSID;
        public const int HR_WIFI_STA_ENABLED = HR_WIFI_AP_APPLY_CHANGES + SIZE_WIFI_AP_APPLY_CHANGES;
        public const int HR_WIFI_STA_ETHERNET = HR_WIFI_STA_ENABLED + SIZE_WIFI_STA_ENABLED;
        public const int HR_WIFI_STA_SSID = HR_WIFI_STA_ETHERNET + SIZE_WIFI_STA_ETHERNET;
        public const int HR_WIFI_STA_PASSWORD = HR_WIFI_STA_SSID + SIZE_WIFI_STA_SSID;
        public const int HR_WIFI_STA_USE_STATIC_IP = HR_WIFI_STA_PASSWORD + SIZE_WIFI_STA_PASSWORD;
        /// <summary>
        /// HR_WIFI_STA_DUMMY holds one register at 4074, between HR_WIFI_STA_USE_STATIC_IP and
        /// HR_WIFI_STA_IP. Removing it would shift HR_WIFI_STA_IP from 4075 to 4074, along with
        /// every address after it.
        /// </summary>
        public const int HR_WIFI_STA_DUMMY = HR_WIFI_STA_USE_STATIC_IP + SIZE_WIFI_STA_USE_STATIC_IP;
        public const int HR_WIFI_STA_IP = HR_WIFI_STA_DUMMY + SIZE_WIFI_STA_DUMMY;
        public const int HR_WIFI_STA_SUBNET = HR_WIFI_STA_IP + SIZE_WIFI_STA_IP;
        public const int HR_WIFI_STA_GATEWAY = HR_WIFI_STA_SUBNET + SIZE_WIFI_STA_SUBNET;
        public const int HR_WIFI_STA_APPLY_CHANGES = HR_WIFI_STA_GATEWAY + SIZE_WIFI_STA_GATEWAY;
        public const int HR_MODEM_USE_DATA = HR_WIFI_STA_APPLY_CHANGES + SIZE_WIFI_STA_APPLY_CHANGES;
        public const int HR_MODEM_USE_SMS = HR_MODEM_USE_DATA + SIZE_MODEM_USE_DATA;
        public const int HR_MODEM_USE_GPS = HR_MODEM_USE_SMS + SIZE_MODEM_USE_SMS;
        public const int HR_MODEM_ON_AT_STARTUP = HR_MODEM_USE_GPS + SIZE_MODEM_USE_GPS;
        public const int HR_MODEM_NETWORK = HR_MODEM_ON_AT_STARTUP + SIZE_MODEM_ON_AT_STARTUP;
        /// <summary>
        /// HR_MODEM_PIN is a single register at 4087, while the APN, user and password take 16
        /// each, at 4088, 4104 and 4120.
        /// </summary>
        public const int HR_MODEM_PIN = HR_MODEM_NETWORK + SIZE_MODEM_NETWORK;
        public const int HR_MODEM_APN = HR_MODEM_PIN + SIZE_MODEM_PIN;
        public const int HR_MODEM_USER = HR_MODEM_APN + SIZE_MODEM_APN;
        public const int HR_MODEM_PASSWORD = HR_MODEM_USER + SIZE_MODEM_USER;
        public const int HR_MODEM_LTE_BANDS = HR_MODEM_PASSWORD + SIZE_MODEM_PASSWORD;
        public const int HR_MODEM_ACCEPT_CONNECTIONS = HR_MODEM_LTE_BANDS + SIZE_MODEM_LTE_BANDS;
        public const int HR_MODEM_APPLY_CHANGES = HR_MODEM_ACCEPT_CONNECTIONS + SIZE_MODEM_ACCEPT_CONNECTIONS;
        public const int HR_MQTT_IFACE = HR_MODEM_APPLY_CHANGES + SIZE_MODEM_APPLY_CHANGES;
        public const int HR_MQTT_FORMAT = HR_MQTT_IFACE + SIZE_MQTT_IFACE;
        /// <summary>
        /// The MQTT text fields are large: the URI takes 50, the client id 50, the user 80, the
        /// password 120 and each of the three topics 60. HR_MQTT_CERTIFICATE then starts at 4623
        /// with 1000 registers, which puts HR_MQTT_APPLY_CHANGES at 5623.
        /// </summary>
        public const int HR_MQTT_URI = HR_MQTT_FORMAT + SIZE_MQTT_FORMAT;
        public const int HR_MQTT_CLIENT_ID = HR_MQTT_URI + SIZE_MQTT_URI;
        public const int HR_MQTT_USER = HR_MQTT_CLIENT_ID + SIZE_MQTT_CLIENT_ID;
        public const int HR_MQTT_PASSWORD = HR_MQTT_USER + SIZE_MQTT_USER;
        public const int HR_MQTT_TELEMETRY_TOPIC = HR_MQTT_PASSWORD + SIZE_MQTT_PASSWORD;
        public const int HR_MQTT_ATTRIBUTE_TOPIC = HR_MQTT_TELEMETRY_TOPIC + SIZE_MQTT_TELEMETRY_TOPIC;
        public const int HR_MQTT_RPC_TOPIC = HR_MQTT_ATTRIBUTE_TOPIC + SIZE_MQTT_ATTRIBUTE_TOPIC;
        public const int HR_MQTT_WATCHDOG = HR_MQTT_RPC_TOPIC + SIZE_MQTT_RPC_TOPIC;
        public const int HR_MQTT_CERTIFICATE = HR_MQTT_WATCHDOG + SIZE_MQTT_WATCHDOG;
        public const int HR_MQTT_APPLY_CHANGES = HR_MQTT_CERTIFICATE + SIZE_MQTT_CERTIFICATE;
        public const int HR_NTP_IFACE = HR_MQTT_APPLY_CHANGES + SIZE_MQTT_APPLY_CHANGES;
        /// <summary>
        /// HR_NTP_SERVER takes 15 registers, one fewer than the 16-register text fields, which puts
        /// HR_NTP_TIMEZONE at 5640.
        /// </summary>
        public const int HR_NTP_SERVER = HR_NTP_IFACE + SIZE_NTP_IFACE;
        public const int HR_NTP_TIMEZONE = HR_NTP_SERVER + SIZE_NTP_SERVER;
        public const int HR_NTP_APPLY_CHANGES = HR_NTP_TIMEZONE + SIZE_NTP_TIMEZONE;
        public const int HR_SERIAL_EXT0_BAUD_RATE = HR_NTP_APPLY_CHANGES + SIZE_NTP_APPLY_CHANGES;
        public const int HR_SERIAL_EXT0_PARITY = HR_SERIAL_EXT0_BAUD_RATE + SIZE_SERIAL_EXT0_BAUD_RATE;
        public const int HR_SERIAL_EXT1_BAUD_RATE = HR_SERIAL_EXT0_PARITY + SIZE_SERIAL_EXT0_PARITY;
        public const int HR_SERIAL_EXT1_PARITY = HR_SERIAL_EXT1_BAUD_RATE + SIZE_SERIAL_EXT1_BAUD_RATE;
        public const int HR_SERIAL_APPLY_CHANGES = HR_SERIAL_EXT1_PARITY + SIZE_SERIAL_EXT1_PARITY;
        public const int HR_SCRIPT_RUN = HR_SERIAL_APPLY_CHANGES + SIZE_SERIAL_APPLY_CHANGES;
        /// <summary>
        /// HR_SCRIPT = 5648 with 8000 registers and HR_SCRIPT_CODE = 13648 with 4000 are the two
        /// largest fields in the map. Together they push every later address above 17000.
        /// </summary>
        public const int HR_SCRIPT = HR_SCRIPT_RUN + SIZE_SCRIPT_RUN;
        public const int HR_SCRIPT_CODE = HR_SCRIPT + SIZE_SCRIPT;
        /// <summary>
        /// The script table sizes equal products of constants further down: named variables 50 × 12
        /// = 600, calendar variables 20 × 13 = 260 and calendar events 50 × 7 = 350.
        /// </summary>
        public const int HR_SCRIPT_NAMED_VARIABLES = HR_SCRIPT_CODE + SIZE_SCRIPT_CODE;
        public const int HR_SCRIPT_CALENDAR_VARIABLES = HR_SCRIPT_NAMED_VARIABLES + SIZE_SCRIPT_NAMED_VARIABLES;
        public const int HR_SCRIPT_CALENDAR_EVENTS = HR_SCRIPT_CALENDAR_VARIABLES + SIZE_SCRIPT_CALENDAR_VARIABLES;
        /// <summary>
        /// HR_SLAVES sits at 18858, and its 192 registers equal MAX_SLAVES (32) × SIZE_SLAVE (6).
        /// HR_SCRIPT_QUERIES follows at 19050 and spans MAX_QUERIES (200) × SIZE_QUERY (4) = 800.
        /// </summary>
        public const int HR_SLAVES = HR_SCRIPT_CALENDAR_EVENTS + SIZE_SCRIPT_CALENDAR_EVENTS;
        public const int HR_SCRIPT_QUERIES = HR_SLAVES + SIZE_SLAVES;
        public const int HR_SCRIPT_APPLY_CHANGES = HR_SCRIPT_QUERIES + SIZE_SCRIPT_QUERIES;
        public const int HR_IO_ANALOG_INPUTS_TYPE = HR_SCRIPT_APPLY_CHANGES + SIZE_SCRIPT_APPLY_CHANGES;
        /// <summary>
        /// SIZE_IO_INPUT_DEBOUNCE is 14, the same value as DIGITAL_INPUT_COUNT.
        /// </summary>
        public const int HR_IO_INPUT_DEBOUNCE = HR_IO_ANALOG_INPUTS_TYPE + SIZE_IO_ANALOG_INPUTS_TYPE;
        public const int HR_IO_GREEN_LED_CONFIG = HR_IO_INPUT_DEBOUNCE + SIZE_IO_INPUT_DEBOUNCE;
        public const int HR_IO_RED_LED_CONFIG = HR_IO_GREEN_LED_CONFIG + SIZE_IO_GREEN_LED_CONFIG;
        public const int HR_IO_APPLY_CHANGES = HR_IO_RED_LED_CONFIG + SIZE_IO_RED_LED_CONFIG;
        public const int HR_SMS_MESSAGES = HR_IO_APPLY_CHANGES + SIZE_IO_APPLY_CHANGES;
        /// <summary>
        /// HR_SMS_PHONES spans 40 registers, which equals MAX_SMS_PHONES (5) × SIZE_SMS_PHONE (8).
        /// </summary>
        public const int HR_SMS_PHONES = HR_SMS_MESSAGES + SIZE_SMS_MESSAGES;
        public const int HR_SMS_INCOMING_PHONES = HR_SMS_PHONES + SIZE_SMS_PHONES;
        public const int HR_SMS_APPLY_CHANGES = HR_SMS_INCOMING_PHONES + SIZE_SMS_INCOMING_PHONES;
        public const int HR_BT_ENABLED = HR_SMS_APPLY_CHANGES + SIZE_SMS_APPLY_CHANGES;
        /// <summary>
        /// HR_BT_NAME takes 11 registers at 20212 and HR_BT_PIN takes 2 at 20223, so
        /// HR_BT_APPLY_CHANGES lands at 20225.
        /// </summary>
        public const int HR_BT_NAME = HR_BT_ENABLED + SIZE_BT_ENABLED;
        public const int HR_BT_PIN = HR_BT_NAME + SIZE_BT_NAME;
        public const int HR_BT_APPLY_CHANGES = HR_BT_PIN + SIZE_BT_PIN;
        public const int HR_SOFTWARE_INFO_TITLE = HR_BT_APPLY_CHANGES + SIZE_BT_APPLY_CHANGES;
        public const int HR_SOFTWARE_INFO_VERSION = HR_SOFTWARE_INFO_TITLE + SIZE_SOFTWARE_INFO_TITLE;
        public const int HR_SOFTWARE_INFO_APPLY_CHANGES = HR_SOFTWARE_INFO_VERSION + SIZE_SOFTWARE_INFO_VERSION;
        public const int HR_LOGIN = HR_SOFTWARE_INFO_APPLY_CHANGES + SIZE_SOFTWARE_INFO_APPLY_CHANGES;
        public const int HR_LOGIN_APPLY_CHANGES = HR_LOGIN + SIZE_LOGIN;
        public const int HR_LORA_PWR = HR_LOGIN_APPLY_CHANGES + SIZE_LOGIN_APPLY_CHANGES;
        public const int HR_LORA_DR = HR_LORA_PWR + SIZE_LORA_PWR;
        public const int HR_LORA_ADR = HR_LORA_DR + SIZE_LORA_DR;
        public const int HR_LORA_ON_AT_STARTUP = HR_LORA_ADR + SIZE_LORA_ADR;
        public const int HR_LORA_BAND = HR_LORA_ON_AT_STARTUP + SIZE_LORA_ON_AT_STARTUP;
        public const int HR_LORA_MASK = HR_LORA_BAND + SIZE_LORA_BAND;
        public const int HR_LORA_MODE = HR_LORA_MASK + SIZE_LORA_MASK;
        public const int HR_LORA_CLASS = HR_LORA_MODE + SIZE_LORA_MODE;
        public const int HR_LORA_CONFIRM = HR_LORA_CLASS + SIZE_LORA_CLASS;
        /// <summary>
        /// The last LoRa fields are 5 registers for the device address, 9 for the app EUI and 17
        /// for each of the three keys. That places HR_LORA_APPKEY at 20309 and
        /// HR_LORA_APPLY_CHANGES, the final configuration register, at 20326.
        /// </summary>
        public const int HR_LORA_DEVADDR = HR_LORA_CONFIRM + SIZE_LORA_CONFIRM;
        public const int HR_LORA_APPEUI = HR_LORA_DEVADDR + SIZE_LORA_DEVADDR;
        public const int HR_LORA_NWKSKEY = HR_LORA_APPEUI + SIZE_LORA_APPEUI;
        public const int HR_LORA_APPSKEY = HR_LORA_NWKSKEY + SIZE_LORA_NWKSKEY;
        public const int HR_LORA_APPKEY = HR_LORA_APPSKEY + SIZE_LORA_APPSKEY;
        public const int HR_LORA_APPLY_CHANGES = HR_LORA_APPKEY + SIZE_LORA_APPKEY;

        /// <summary>
        /// Holding-register sizes, listed in the same order as the addresses above; each chained
        /// address depends on every size listed before its own.
        /// </summary>
        public const int SIZE_TIME = 6;
        public const int SIZE_LOG_CLEAR = 1;
        public const int SIZE_LOG_POINTER_ADVANCE = 1;
        public const int SIZE_LOG_POINTER = 2;
        public const int SIZE_LOG_VALUE = 16;
        public const int SIZE_SMS_NEW_MESSAGE = 1;
        public const int SIZE_MODEM_ON = 1;
        public const int SIZE_EM_ON = 2;
        public const int SIZE_OTA_DATA = 50;
        public const int SIZE_OTA_CONTROL = 1;
        public const int SIZE_ENABLE_BATTERY_NTC = 1;
        public const int SIZE_PROTECTION = 1;
        /// <summary>
        /// HR_PULSE_COUNT is computed from this value, so changing it moves the pulse counts away
        /// from 3000. SIZE_MODBUS_HOLDING_REGISTERS_RTC holds the same 2000 as a separate literal
        /// and would not follow such a change.
        /// </summary>
        public const int SIZE_VARIABLES = 2000;
        public const int SIZE_PULSE_COUNT = 28;
        public const int SIZE_SLAVE_ID = 1;
        public const int SIZE_MODBUS_GATEWAY = 1;
        public const int SIZE_MODBUS_TCP_PORT = 1;
        public const int SIZE_MODBUS_APPLY_CHANGES = 1;
        public const int SIZE_WIFI_AP_ENABLED = 1;
        public const int SIZE_WIFI_AP_SSID = 16;
        public const int SIZE_WIFI_AP_PASSWORD = 16;
        public const int SIZE_WIFI_AP_HIDE_SSID = 1;
        public const int SIZE_WIFI_AP_APPLY_CHANGES = 1;
        public const int SIZE_WIFI_STA_ENABLED = 1;
        public const int SIZE_WIFI_STA_ETHERNET = 1;
        public const int SIZE_WIFI_STA_SSID = 16;
        public const int SIZE_WIFI_STA_PASSWORD = 16;
        public const int SIZE_WIFI_STA_USE_STATIC_IP = 1;
        public const int SIZE_WIFI_STA_DUMMY = 1;
        public const int SIZE_WIFI_STA_IP = 2;
        public const int SIZE_WIFI_STA_SUBNET = 2;
        public const int SIZE_WIFI_STA_GATEWAY = 2;
        public const int SIZE_WIFI_STA_APPLY_CHANGES = 1;
        public const int SIZE_MODEM_USE_DATA = 1;
        public const int SIZE_MODEM_USE_SMS = 1;
        public const int SIZE_MODEM_USE_GPS = 1;
        public const int SIZE_MODEM_ON_AT_STARTUP = 1;
        public const int SIZE_MODEM_NETWORK = 1;
        public const int SIZE_MODEM_PIN = 1;
        public const int SIZE_MODEM_APN = 16;
        public const int SIZE_MODEM_USER = 16;
        public const int SIZE_MODEM_PASSWORD = 16;
        public const int SIZE_MODEM_LTE_BANDS = 2;
        public const int SIZE_MODEM_ACCEPT_CONNECTIONS = 1;
        public const int SIZE_MODEM_APPLY_CHANGES = 1;
        public const int SIZE_MQTT_IFACE = 1;
        public const int SIZE_MQTT_FORMAT = 1;
        public const int SIZE_MQTT_URI = 50;
        public const int SIZE_MQTT_CLIENT_ID = 50;
        public const int SIZE_MQTT_USER = 80;
        public const int SIZE_MQTT_PASSWORD = 120;
        public const int SIZE_MQTT_TELEMETRY_TOPIC = 60;
        public const int SIZE_MQTT_ATTRIBUTE_TOPIC = 60;
        public const int SIZE_MQTT_RPC_TOPIC = 60;
        public const int SIZE_MQTT_WATCHDOG = 1;
        public const int SIZE_MQTT_CERTIFICATE = 1000;
        public const int SIZE_MQTT_APPLY_CHANGES = 1;
        public const int SIZE_NTP_IFACE = 1;
        public const int SIZE_NTP_SERVER = 15;
        public const int SIZE_NTP_TIMEZONE = 1;
        public const int SIZE_NTP_APPLY_CHANGES = 1;
        public const int SIZE_SERIAL_EXT0_BAUD_RATE = 1;
        public const int SIZE_SERIAL_EXT0_PARITY = 1;
        public const int SIZE_SERIAL_EXT1_BAUD_RATE = 1;
        public const int SIZE_SERIAL_EXT1_PARITY = 1;
        public const int SIZE_SERIAL_APPLY_CHANGES = 1;
        public const int SIZE_SCRIPT_RUN = 1;
        public const int SIZE_SCRIPT = 8000;
        public const int SIZE_SCRIPT_CODE = 4000;
        public const int SIZE_SCRIPT_NAMED_VARIABLES = 600;
        public const int SIZE_SCRIPT_CALENDAR_VARIABLES = 260;
        public const int SIZE_SCRIPT_CALENDAR_EVENTS = 350;
        public const int SIZE_SLAVES = 192;
        public const int SIZE_SCRIPT_QUERIES = 800;
        public const int SIZE_SCRIPT_APPLY_CHANGES = 1;
        public const int SIZE_IO_ANALOG_INPUTS_TYPE = 1;
        public const int SIZE_IO_INPUT_DEBOUNCE = 14;
        public const int SIZE_IO_GREEN_LED_CONFIG = 1;
        public const int SIZE_IO_RED_LED_CONFIG = 1;
        public const int SIZE_IO_APPLY_CHANGES = 1;
        public const int SIZE_SMS_MESSAGES = 300;
        public const int SIZE_SMS_PHONES = 40;
        public const int SIZE_SMS_INCOMING_PHONES = 1;
        public const int SIZE_SMS_APPLY_CHANGES = 1;
        public const int SIZE_BT_ENABLED = 1;
        public const int SIZE_BT_NAME = 11;
        public const int SIZE_BT_PIN = 2;
        public const int SIZE_BT_APPLY_CHANGES = 1;
        public const int SIZE_SOFTWARE_INFO_TITLE = 8;
        public const int SIZE_SOFTWARE_INFO_VERSION = 8;
        public const int SIZE_SOFTWARE_INFO_APPLY_CHANGES = 1;
        public const int SIZE_LOGIN = 8;
        public const int SIZE_LOGIN_APPLY_CHANGES = 1;
        public const int SIZE_LORA_PWR = 1;
        public const int SIZE_LORA_DR = 1;
        public const int SIZE_LORA_ADR = 1;
        public const int SIZE_LORA_ON_AT_STARTUP = 1;
        public const int SIZE_LORA_BAND = 1;
        public const int SIZE_LORA_MASK = 1;
        public const int SIZE_LORA_MODE = 1;
        public const int SIZE_LORA_CLASS = 1;
        public const int SIZE_LORA_CONFIRM = 1;
        public const int SIZE_LORA_DEVADDR = 5;
        public const int SIZE_LORA_APPEUI = 9;
        public const int SIZE_LORA_NWKSKEY = 17;
        public const int SIZE_LORA_APPSKEY = 17;
        public const int SIZE_LORA_APPKEY = 17;
        public const int SIZE_LORA_APPLY_CHANGES = 1;
        #endregion
        #endregion

        #region Constantes generales
        public const int FIRMWARE_VERSION = 4003;
        /// <summary>
        /// These three counts equal SIZE_MODBUS_COILS, SIZE_MODBUS_INPUTS and SIZE_ANALOG_INPUTS in
        /// value only; no constant is defined in terms of another, so each pair has to be changed
        /// together by hand.
        /// </summary>
        public const int DIGITAL_OUTPUT_COUNT = 14;
        public const int DIGITAL_INPUT_COUNT = 14;
        public const int ANALOG_INPUT_COUNT = 8;
        #endregion

        #region Interfaces
        /// <summary>
        /// Interface codes run without gaps from IFACE_NONE = 0 to IFACE_RS485_GAVIN_EXT1 = 11, so
        /// any valid code lies between those two.
        /// </summary>
        public const int IFACE_NONE = 0;
        public const int IFACE_WIFI = 1;
        public const int IFACE_MODEM = 2;
        public const int IFACE_RS485_EXT0 = 3;
        public const int IFACE_RS485_EXT1 = 4;
        public const int IFACE_BLUETOOTH = 5;
        public const int IFACE_SDI_EXT0 = 6;
        public const int IFACE_SDI_EXT1 = 7;
        public const int IFACE_MQTT = 8;
        public const int IFACE_LORA = 9;
        public const int IFACE_RS485_GAVIN_EXT0 = 10;
        public const int IFACE_RS485_GAVIN_EXT1 = 11;
        #endregion

        #region Estados WiFi
        /// <summary>
        /// The WiFi states 0–3 and the two Ethernet states 4–5 share one numbering, so one status
        /// value can only report one of them.
        /// </summary>
        public const int WIFI_STATUS_OFF = 0;
        public const int WIFI_STATUS_DISCONNECTED = 1;
        public const int WIFI_STATUS_CONNECTING = 2;
        public const int WIFI_STATUS_CONNECTED = 3;
        public const int WIFI_STATUS_ETH_DISCONNECTED = 4;
        public const int WIFI_STATUS_ETH_CONNECTED = 5;
        #endregion

        #region Tipos de módulo
        /// <summary>
        /// Module type codes are not contiguous: 4, 6 and 10–14 have no name here, and MODULE_EMPTY
        /// is 15.
        /// </summary>
        public const int MODULE_ENERGY_METER = 1;
        public const int MODULE_SDI12 = 2;
        public const int MODULE_RS485 = 3;
        public const int MODULE_OUTPUTS = 5;
        public const int MODULE_INPUTS = 7;
        public const int MODULE_ANALOG_INPUTS = 8;
        public const int MODULE_DIFF_OUTPUTS = 9;
        public const int MODULE_EMPTY = 15;
        #endregion

        #region Modelos de CR1000
        public const int MODEL_IP68_PROTO = 0;
        public const int MODEL_IP68_V0 = 1;
        public const int MODEL_DIN_V0 = 2;
        public const int MODEL_IP68_V1 = 3;
        public const int MODEL_DIN_V1 = 4;
        public const int MODEL_IP68_V2 = 5;
        public const int MODEL_DIN_V2 = 6;
        #endregion

        #region Modo de funcionamiento Modbus
        public const int MODBUS_GATEWAY_NONE = 0;
        public const int MODBUS_GATEWAY_RS485_EXT0 = 1;
        public const int MODBUS_GATEWAY_RS485_EXT1 = 2;
        #endregion

        #region Velocidad del puerto RS485
        /// <summary>
        /// Baud rates are held as indices 0–7 in rising speed order, not as the rate itself; for
        /// example BAUD_RATE_9600 is 2, and a rate missing from this list has no code.
        /// </summary>
        public const int BAUD_RATE_2400 = 0;
        public const int BAUD_RATE_4800 = 1;
        public const int BAUD_RATE_9600 = 2;
        public const int BAUD_RATE_14400 = 3;
        public const int BAUD_RATE_19200 = 4;
        public const int BAUD_RATE_38400 = 5;
        public const int BAUD_RATE_57600 = 6;
        public const int BAUD_RATE_115200 = 7;
        #endregion

        #region Paridad del puerto RS485
        public const int PARITY_NONE = 0;
        public const int PARITY_EVEN = 1;
        public const int PARITY_ODD = 2;
        #endregion

        #region Configuración de los LEDs
        /// <summary>
        /// These codes, 0–5, are LED patterns and are separate from the LED_CONFIG_ codes further
        /// down. Both sets use 0 for off and 1 for on, but the LED_CONFIG_ set then continues with
        /// WIFI, MODEM, MQTT, SCRIPT and LORA.
        /// </summary>
        public const int LED_OFF = 0;
        public const int LED_ON = 1;
        public const int LED_BLINK_SLOW = 2;
        public const int LED_BLINK_FAST = 3;
        public const int LED_BLIP = 4;
        public const int LED_DOUBLE_BLIP = 5;
        #endregion

        #region Log
        public const int SIZE_REPORT_LOG = 1000;
        public const int LOG_ERASE_CONSTANT = 8784;
        /// <summary>
        /// 65535 is the largest unsigned 16-bit value, with all sixteen bits set.
        /// </summary>
        public const int LOG_EMPTY_VALUE = 65535;
        #endregion

        #region Ensamblador
        /// <summary>
        /// The five memory-access opcodes all have bit 7 set and are multiples of 16, from 128 to
        /// 192, so their low four bits are zero. Every other opcode below stays under 128 and falls
        /// in a block of sixteen: 0–5, 16–20, 32–35, 48–57, 64–71 and 80–86.
        /// </summary>
        public const int ASM_LD = 128;
        public const int ASM_LDI = 144;
        public const int ASM_ST = 160;
        public const int ASM_STI = 176;
        public const int ASM_ST_IFNDEF = 192;

        public const int ASM_LDL = 0;
        public const int ASM_LDLS = 1;
        public const int ASM_LDLF = 2;
        public const int ASM_LDH = 3;
        public const int ASM_CP = 4;
        public const int ASM_FLIP = 5;

        public const int ASM_JMP = 16;
        public const int ASM_JMPC = 17;
        public const int ASM_JMPCN = 18;
        public const int ASM_CALL = 19;
        public const int ASM_TASK_YIELD = 20;

        public const int ASM_LDBIT = 32;
        public const int ASM_STBIT = 33;
        public const int ASM_LDBITI = 34;
        public const int ASM_STBITI = 35;

        public const int ASM_AND = 48;
        public const int ASM_OR = 49;
        public const int ASM_XOR = 50;
        public const int ASM_COM = 51;
        public const int ASM_NOT = 52;
        public const int ASM_ADD = 53;
        public const int ASM_SUB = 54;
        public const int ASM_MUL = 55;
        public const int ASM_DIV = 56;
        public const int ASM_MOD = 57;

        public const int ASM_GT = 64;
        public const int ASM_GE = 65;
        public const int ASM_EQ = 66;
        public const int ASM_NE = 67;
        public const int ASM_LE = 68;
        public const int ASM_LT = 69;
        public const int ASM_LOGICAL_AND = 70;
        public const int ASM_LOGICAL_OR = 71;

        public const int ASM_RETURN = 80;
        public const int ASM_END = 81;
        public const int ASM_CALLS = 82;
        public const int ASM_POP = 83;

        public const int ASM_TASK = 84;
        public const int ASM_TASK_MARK = 85;
        public const int ASM_TASK_END = 86;
        #endregion

        #region Script
        public const int MAX_TASKS = 16;
        public const int MAX_SCRIPT_FLOW = 8;
        public const int MAX_SCRIPT_FILTER = 64;
        public const int MAX_SCRIPT_ALARM = 64;
        public const int MAX_SCRIPT_PID = 8;
        public const int MAX_SCRIPT_LOG_ON_CHANGE = 64;
        #endregion

        #region Tipos de variable
        /// <summary>
        /// The type constants use separate bit ranges of one byte. TELEMETRY, ATTRIBUTE and SHARED
        /// use the two low bits, with SHARED (3) setting both. QUERY_READ and QUERY_WRITE use bits
        /// 2 and 3, the numeric types bits 4 to 6, and TYPE_STATIC bit 7. OR-ing one value from
        /// each range loses nothing: TYPE_ATTRIBUTE | TYPE_FLOAT | TYPE_STATIC = 2 + 64 + 128 =
        /// 194.
        /// </summary>
        public const int TYPE_TELEMETRY = 1;
        public const int TYPE_ATTRIBUTE = 2;
        public const int TYPE_SHARED = 3;
        public const int TYPE_QUERY_READ = 4;
        public const int TYPE_QUERY_WRITE = 8;
        /// <summary>
        /// TYPE_CALENDAR is 4 | 8 = 12, both query bits at once, so a test for either query bit on
        /// its own also matches a calendar value.
        /// </summary>
        public const int TYPE_CALENDAR = (TYPE_QUERY_READ | TYPE_QUERY_WRITE);

        /// <summary>
        /// TYPE_INT is 0, so an int sets no bits and is what remains when none of 16, 32, 48 or 64
        /// is present. Because 48 is 16 | 32, these values form a field to be masked with 112 (16 |
        /// 32 | 64) and compared as a whole, rather than tested bit by bit.
        /// </summary>
        public const int TYPE_INT = 0;
        public const int TYPE_UINT = 16;
        public const int TYPE_LONG = 32;
        public const int TYPE_ULONG = 48;
        public const int TYPE_FLOAT = 64;

        public const int TYPE_STATIC = 128;
        #endregion

        #region Funciones
        /// <summary>
        /// Each function number is one more than the one before it, from FUNCTION_DELAY = 0 to
        /// FUNCTION_REPORT_ON_CHANGE = 36. Inserting a name in the middle renumbers every function
        /// after it, while appending at the end keeps the existing numbers.
        /// </summary>
        public const int FUNCTION_DELAY = 0;
        public const int FUNCTION_DELAY_LOOP = (FUNCTION_DELAY + 1);
        public const int FUNCTION_SLEEP = (FUNCTION_DELAY_LOOP + 1);
        public const int FUNCTION_RESET = (FUNCTION_SLEEP + 1);
        public const int FUNCTION_SET_GREEN_LED = (FUNCTION_RESET + 1);
        public const int FUNCTION_SET_RED_LED = (FUNCTION_SET_GREEN_LED + 1);
        public const int FUNCTION_SET_OUTPUT = (FUNCTION_SET_RED_LED + 1);
        public const int FUNCTION_GET_OUTPUT = (FUNCTION_SET_OUTPUT + 1);
        public const int FUNCTION_GET_INPUT = (FUNCTION_GET_OUTPUT + 1);
        public const int FUNCTION_SET_POWER = (FUNCTION_GET_INPUT + 1);
        public const int FUNCTION_LOG = (FUNCTION_SET_POWER + 1);
        public const int FUNCTION_REPORT = (FUNCTION_LOG + 1);
        public const int FUNCTION_SET_TIMEOUT = (FUNCTION_REPORT + 1);
        public const int FUNCTION_CHECK_TIMEOUT = (FUNCTION_SET_TIMEOUT + 1);
        public const int FUNCTION_SEND_SMS = (FUNCTION_CHECK_TIMEOUT + 1);
        public const int FUNCTION_FLOW = (FUNCTION_SEND_SMS + 1);
        public const int FUNCTION_FILTER = (FUNCTION_FLOW + 1);
        public const int FUNCTION_WAIT = (FUNCTION_FILTER + 1);
        public const int FUNCTION_SCALE = (FUNCTION_WAIT + 1);
        public const int FUNCTION_PID = (FUNCTION_SCALE + 1);
        public const int FUNCTION_ALARM = (FUNCTION_PID + 1);
        public const int FUNCTION_INTERVAL = (FUNCTION_ALARM + 1);
        public const int FUNCTION_POW = (FUNCTION_INTERVAL + 1);
        public const int FUNCTION_LOG_E = (FUNCTION_POW + 1);
        public const int FUNCTION_LOG_10 = (FUNCTION_LOG_E + 1);
        public const int FUNCTION_COS = (FUNCTION_LOG_10 + 1);
        public const int FUNCTION_ACOS = (FUNCTION_COS + 1);
        public const int FUNCTION_SIN = (FUNCTION_ACOS + 1);
        public const int FUNCTION_ASIN = (FUNCTION_SIN + 1);
        public const int FUNCTION_TAN = (FUNCTION_ASIN + 1);
        public const int FUNCTION_ATAN = (FUNCTION_TAN + 1);
        public const int FUNCTION_SQRT = (FUNCTION_ATAN + 1);
        public const int FUNCTION_ABS = (FUNCTION_SQRT + 1);
        public const int FUNCTION_SUNRISE = (FUNCTION_ABS + 1);
        public const int FUNCTION_SUNSET = (FUNCTION_SUNRISE + 1);
        public const int FUNCTION_LOG_ON_CHANGE = (FUNCTION_SUNSET + 1);
        public const int FUNCTION_REPORT_ON_CHANGE = (FUNCTION_LOG_ON_CHANGE + 1);
        #endregion

        #region SMS
        public const int SIZE_SMS_PHONE = 8;
        public const int MAX_SMS_PHONES = 5;
        #endregion

        #region Slaves
        public const int MAX_SLAVES = 32;
        public const int SIZE_SLAVE = 6;
        #endregion

        #region Queries
        public const int MAX_QUERIES = 200;
        public const int SIZE_QUERY = 4;

        /// <summary>
        /// QUERY_BLOCK_ values 0–3 follow the four Modbus tables in the order coils, discrete
        /// inputs, input registers, holding registers, and QUERY_EFENTO = 4 comes after them.
        /// </summary>
        public const int QUERY_BLOCK_COILS = 0;
        public const int QUERY_BLOCK_INPUTS = 1;
        public const int QUERY_BLOCK_INPUT_REGISTERS = 2;
        public const int QUERY_BLOCK_HOLDING_REGISTERS = 3;
        public const int QUERY_EFENTO = 4;
        #endregion

        #region Modbus
        public const int LITTLE_ENDIAN_FORMAT = 0;
        public const int BIG_ENDIAN_FORMAT = 1;
        public const int MODBUS_CONFIG_UNPROTECTED_CONSTANT = 31286;
        #endregion

        #region Estado modem
        /// <summary>
        /// Modem statuses are ordered: the three SIM and PIN problems are negative, OFF is 0, and
        /// the values rise through turning on, on, registering, registered and connecting up to
        /// CONNECTED = 6.
        /// </summary>
        public const int MODEM_STATUS_NO_SIM = -3;
        public const int MODEM_STATUS_WAITING_PIN = -2;
        public const int MODEM_STATUS_WRONG_PIN = -1;
        public const int MODEM_STATUS_OFF = 0;
        public const int MODEM_STATUS_TURNING_ON = 1;
        public const int MODEM_STATUS_ON = 2;
        public const int MODEM_STATUS_REGISTERING = 3;
        public const int MODEM_STATUS_REGISTERED = 4;
        public const int MODEM_STATUS_CONNECTING = 5;
        public const int MODEM_STATUS_CONNECTED = 6;
        #endregion

        #region Estados LORA
        /// <summary>
        /// LORA_STATUS_JOIN_TIMEOUT = 5 is numerically above JOINED = 4, so an ordered comparison
        /// against JOINED also takes in the timeout state.
        /// </summary>
        public const int LORA_STATUS_OFF = 0;
        public const int LORA_STATUS_TURNING_ON = 1;
        public const int LORA_STATUS_ON = 2;
        public const int LORA_STATUS_JOINING = 3;
        public const int LORA_STATUS_JOINED = 4;
        public const int LORA_STATUS_JOIN_TIMEOUT = 5;
        #endregion

        #region Clases LORA
        public const int LORA_CLASS_A = 0;
        public const int LORA_CLASS_C = 1;
        #endregion

        #region Puertos LORA
        public const int LORA_PORT_TELEMETRY = 100;
        public const int LORA_PORT_CLIENT_ATTRIBUTES = 101;
        public const int LORA_PORT_SHARED_ATTRIBUTES = 102;
        public const int LORA_PORT_SHARED_ATTRIBUTES_REQUEST = 103;
        /// <summary>
        /// The request and response ports share the value 103, so code that branches on the port
        /// number alone gets one value for both.
        /// </summary>
        public const int LORA_PORT_SHARED_ATTRIBUTES_RESPONSE = 103;
        public const int LORA_PORT_RPC = 104;
        #endregion

        #region Modos LORA
        public const int LORA_MODE_ABP = 0;
        public const int LORA_MODE_OTAA = 1;
        #endregion

        #region Bandas LORA
        public const int LORA_BAND_EU433 = 0;
        public const int LORA_BAND_CN470 = 1;
        public const int LORA_BAND_RU864 = 2;
        public const int LORA_BAND_IN865 = 3;
        public const int LORA_BAND_EU868 = 4;
        public const int LORA_BAND_US915 = 5;
        public const int LORA_BAND_AU915 = 6;
        public const int LORA_BAND_KR920 = 7;
        #endregion

        #region Estado MQTT
        public const int MQTT_STATUS_DISCONNECTED = 0;
        public const int MQTT_STATUS_CONNECTING = 1;
        public const int MQTT_STATUS_CONNECTED = 2;
        #endregion

        #region Estado batería        
        public const int BATTERY_STATUS_CHARGING = 0;
        public const int BATTERY_STATUS_CHARGED = 1;
        public const int BATTERY_STATUS_NO_POWER = 2;
        public const int BATTERY_STATUS_OTHER = 3;
        #endregion

        #region Red del modem
        public const int MODEM_NETWORK_GSM = 0;
        public const int MODEM_NETWORK_CAT_NB1 = 1;
        public const int MODEM_NETWORK_CAT_M1 = 2;
        public const int MODEM_NETWORK_WCDMA = 3;
        public const int MODEM_NETWORK_LTE = 4;
        #endregion

        #region Tipos de modem
        /// <summary>
        /// Modem device codes leave 4–6 unnamed. 7 is the EMPTY code, and 8 and 9 separate an
        /// unknown cellular device from an unknown LoRa device.
        /// </summary>
        public const int MODEM_DEVICE_BG96 = 0;
        public const int MODEM_DEVICE_BG95_M3 = 1;
        public const int MODEM_DEVICE_EG91 = 2;
        public const int MODEM_DEVICE_RAK = 3;
        public const int MODEM_DEVICE_EMPTY = 7;
        public const int MODEM_DEVICE_CELULAR_UNKNOWN = 8;
        public const int MODEM_DEVICE_LORA_UNKNOWN = 9;
        #endregion

        #region Fuentes OTA
        public const int OTA_SOURCE_URL_WIFI = 101;
        public const int OTA_SOURCE_URL_MODEM = 102;
        #endregion

        #region Variables del script

        #region Variables globales
        /// <summary>
        /// MAX_NAMED_VARIABLES × SIZE_NAMED_VARIABLE gives 600, the value of
        /// SIZE_SCRIPT_NAMED_VARIABLES; if either factor grows, that field size must grow too, or
        /// the records no longer fit inside their field.
        /// </summary>
        public const int MAX_NAMED_VARIABLES = 50;
        public const int SIZE_NAMED_VARIABLE = 12;
        #endregion

        #region Variables de calendario
        public const int MAX_CALENDAR_VARIABLES = 20;
        public const int SIZE_CALENDAR_VARIABLE = 13;
        #endregion

        #region Eventos de calendario
        public const int MAX_CALENDAR_EVENTS = 50;
        /// <summary>
        /// SIZE_CALENDAR_EVENTS is the length of one event (7), not of the table; the table's
        /// register field size is SIZE_SCRIPT_CALENDAR_EVENTS = 350, and the similar names are easy
        /// to mix up.
        /// </summary>
        public const int SIZE_CALENDAR_EVENTS = 7;
        #endregion

        #endregion

        #region Formatos MQTT
        public const int MQTT_FORMAT_JSON = 0;
        public const int MQTT_FORMAT_ULTRALIGHT = 1;
        public const int MQTT_FORMAT_THINGSBOARD = 2;
        public const int MQTT_FORMAT_IMPACT = 3;
        public const int MQTT_FORMAT_PREDIX = 4;
        #endregion

        #region Configuración de LEDs
        public const int LED_CONFIG_OFF = 0;
        public const int LED_CONFIG_ON = 1;
        public const int LED_CONFIG_WIFI = 2;
        public const int LED_CONFIG_MODEM = 3;
        public const int LED_CONFIG_MQTT = 4;
        public const int LED_CONFIG_SCRIPT = 5;
        public const int LED_CONFIG_LORA = 6;
        #endregion

        #region EFENTO
        public const int EFENTO_TEMPERATURE = 1;
        public const int EFENTO_HUMIDITY = 2;
        public const int EFENTO_PRESSURE = 3;
        public const int EFENTO_ONOFF = 5;
        public const int EFENTO_IAQ = 6;
        #endregion

        #region Configuración de alimentaciones
        /// <summary>
        /// Supply codes run 0–2 in rising voltage order, with 0 meaning off.
        /// </summary>
        public const int POWER_OFF = 0;
        public const int POWER_12V = 1;
        public const int POWER_24V = 2;
        #endregion
    }
}
