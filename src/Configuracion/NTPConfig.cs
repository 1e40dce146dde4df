/*
 * NTP time settings: the server host, an interface code and a signed timezone offset.
 */
namespace Configuracion
{
    public class NTPConfig
    {
        public string server = "pool.ntp.org";
        public byte iface = 0;
        public sbyte timezone = -3;
    }
}
