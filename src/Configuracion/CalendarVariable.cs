/*
 * Holds a calendar variable's address, type, length, default value and name.
 */
namespace Configuracion
{
    public class CalendarVariable
    {
        public ushort address;
        public byte var_type;
        public byte length;
        public uint default_value;

        public string name;
    }
}
