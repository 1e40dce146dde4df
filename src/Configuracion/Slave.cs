/*
 * Settings for one slave device; ip starts as a zero-filled six-byte array.
 */
namespace Configuracion
{
    public class Slave
    {
        public byte iface = 0;
        public byte encoding = 0;

        public byte slave_id = 1;
        public byte[] ip = new byte[6];
        public ushort port = 502;

        public byte period = 10;
    }
}
