/*
 * Public fields with no logic hold enable flags, TTLs and RSSI values for wifi and bt, plus MQTT
 * settings.
 */
namespace Configuracion
{
    public class ScannerConfig
    {
        public bool wifi_enabled;
        public ushort wifi_ttl;
        public short wifi_rssi;
        public bool bt_enabled;
        public ushort bt_ttl;
        public short bt_rssi;
        public bool mqtt_enabled;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string mqtt_topic = "";
    }
}
