/*
 * Holds MQTT connection settings as public fields with defaults: interface and format codes,
 * broker URI, credentials, three topic names, a watchdog value and a certificate string.
 */
using System.Security.Cryptography;

namespace Configuracion
{
    public class MQTTConfig
    {
        public byte iface = 0;
        public byte format = 2;        // 2=default, 1=Thingsboard

        public string uri = "";
        public string client_id = "";
        public string user = "";
        public string password = "";

        public string telemetry_topic = "";
        public string attribute_topic = "";
        public string rpc_topic = "";

        public ushort wachdog = 15;

        public string certificate = "";
    }
}
