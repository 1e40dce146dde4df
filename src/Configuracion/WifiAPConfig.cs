/*
 * Wi-Fi access point settings, enabled and with a visible SSID by default.
 */
namespace Configuracion
{
    public class WifiAPConfig
    {
        public bool enabled = true;
        public bool hide_ssid = false;
        public string ssid = "";
        public string password = "";
    }
}
