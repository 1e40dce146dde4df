namespace ModbusInterface
{
    /// <summary>
    /// Link parameters that Home fills in from its connection tabs and CustomModbus reads when it
    /// connects; only the fields of the selected connection type are meaningful.
    /// </summary>
    public class ConnectionConfiguration
    {
        public ConnectionType connection_type;
        public byte slave_id = 1;

        // Serial (RS-485)
        public string serial_port = "";
        public int baud_rate;
        public int parity;

        // TCP, and the MQTT broker port
        public string ip = "";
        public int port;

        // Telemetry server and MQTT broker
        public string url = "";
        public string username = "";
        public string password = "";
        public string device = "";
        public string topic = "";
        public int format;

        // Bluetooth LE
        public string device_name = "";
        public string device_id = "";
    }
}
