/*
 * Describes a named variable by its address, type, length, row and column counts.
 */
namespace Configuracion
{
    public class NamedVariable
    {
        public ushort address;
        public byte var_type;
        public byte length;
        public byte rows;
        public byte columns;

        public string name;
    }
}
