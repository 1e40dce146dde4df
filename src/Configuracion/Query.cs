/*
 * Plain record of a query: slave index, block, offset, length, type and address.
 */
namespace Configuracion
{
    public class Query
    {
        public byte slave_index;
        public byte block;
        public ushort offset;
        public byte length;
        public byte var_type;
        public ushort address;
    }
}
