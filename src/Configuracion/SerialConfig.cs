namespace Configuracion
{
    public class SerialConfig
    {
        /// <summary>
        /// Values are indices into the port combo boxes, not raw baud or parity numbers; index 2 is
        /// the default.
        /// </summary>
        public int parity_0 = 0;    // InterfazModbusPuerto1
        public int baud_rate_0 = 2; // Index en ComboPuerto1

        public int parity_1 = 0;    // InterfazModbusPuerto2;
        public int baud_rate_1 = 2; // Index en ComboPuerto2
    }
}
