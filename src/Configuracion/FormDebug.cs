using System.Windows.Forms;

namespace Configuracion
{
    /// <summary>
    /// Debug window opened from Home while connected over TCP.
    /// </summary>
    public class FormDebug : Form
    {
        public FormDebug()
        {
            Text = "Debug";
        }
    }
}
