/*
 * Modbus gateway settings: a gateway code, the local slave ID and the TCP port.
 */
namespace Configuracion
{
    public class ModbusConfig
    {
        public int gateway = 0;

        public byte slave_id = 1;
        public int tcp_port = 502;
    }
}
