/*
 * Groups one settings object per subsystem under a partial Configuration class, and passes the
 * JSON create and recover calls on to the script section alone.
 */
namespace Configuracion
{
    public partial class Configuration
    {
        /// <summary>
        /// Each section is created along with the Configuration instance, so all of them start out
        /// non-null.
        /// </summary>
        public SoftwareInfo info = new SoftwareInfo();
        public WifiAPConfig wifi_ap = new WifiAPConfig();
        public WifiSTAConfig wifi_sta = new WifiSTAConfig();
        public ModemConfig modem = new ModemConfig();
        public MQTTConfig mqtt = new MQTTConfig();
        public NTPConfig ntp = new NTPConfig();
        public SerialConfig serial = new SerialConfig();
        public ModbusConfig modbus = new ModbusConfig();
        public ScriptConfig script = new ScriptConfig();
        public IOConfig io = new IOConfig();
        public SMSConfig sms = new SMSConfig();
        public BluetoothConfig bluetooth = new BluetoothConfig();
        public LoraConfig lora = new LoraConfig();

        /// <summary>
        /// Only the script section takes part in the JSON handling.
        /// </summary>
        public void CreateJsonData()
        {
            script.CreateJsonData();
        }

        public void RecoverJsonData()
        {
            script.RecoverJsonData();
        }
    }

    public class SoftwareInfo
    {
        /// <summary>
        /// Both fields default to empty strings rather than null.
        /// </summary>
        public string title = "";
        public string version = "";
    }
}
