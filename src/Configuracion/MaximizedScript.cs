/*
 * A maximized form that hosts a Script editor; on closing, it casts its first child control to
 * Script and hides that editor's find/replace window.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Configuracion
{
    public partial class MaximizedScript : Form
    {
        public MaximizedScript()
        {
            InitializeComponent();
        }

        private void MaxValvarioBasic_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Desactiva el formulario de busqueda del Editor de Scripts
            Script s = (Script)this.Controls[0];
            s.scintillaFindReplace.Window.Hide();
        }
    }
}
