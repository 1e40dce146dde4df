/*
 * Cellular modem settings held as public fields: feature switches, network code, APN credentials
 * and an LTE band mask.
 */
namespace Configuracion
{
    public class ModemConfig
    {
        public bool use_data = false;
        public bool use_sms = false;
        public bool use_gps = false;
        public bool on_at_startup = false;

        public int network = 0;

        public string model;

        public bool accept_connections = false;
        public short pin = -1;
        public string apn = "";
        public string user = "";
        public string password = "";
        /// <summary>
        /// (1 &lt;&lt; 28) - 1 sets bits 0 through 27 (0x0FFFFFFF) by default.
        /// </summary>
        public int lte_bands = (1 << 28) - 1;
    }
}
