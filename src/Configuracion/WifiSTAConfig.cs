/*
 * Wi-Fi station settings with optional static addressing; all text fields start empty and every
 * switch starts off.
 */
namespace Configuracion
{
    public class WifiSTAConfig
    {
        public bool enabled = false;
        public bool ethernet = false;
        public bool use_static_ip = false;
        public string ssid = "";
        public string password = "";
        public string ip = "";
        public string subnet = "";
        public string gateway = "";
    }
}
