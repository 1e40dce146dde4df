/*
 * Plain holder for one log entry passed to Log.AddLogValue.
 */
namespace Configuracion
{
    public class LogValue
    {
        public string name;
        public byte var_type;
        public int parameter;
        public int time;

        public LogValue()
        {
        }
    }
}
