using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Configuracion
{
    /// <summary>
    /// Variable map of the compiled script: each variable with its live value. FormMain reads the
    /// values into debug_variables while the window is visible and writes the ones edited here
    /// (value_modified / new_value).
    /// </summary>
    public partial class DebugVariables : Form
    {
        public List<Variable> debug_variables = new List<Variable>();

        public DebugVariables()
        {
            InitializeComponent();
        }

        public void ClearVariables()
        {
            debug_variables = new List<Variable>();
            grid_variables.Rows.Clear();
        }

        /// <summary>
        /// Takes a copy of the list, because the listener refills its own list on every compile.
        /// </summary>
        public void CrearVariablesDebug(List<Variable> variables)
        {
            ClearVariables();
            debug_variables = new List<Variable>(variables);
            foreach (Variable variable in debug_variables)
            {
                int row = grid_variables.Rows.Add(variable.name, variable.modbus_address, FormatValue(variable));
                grid_variables.Rows[row].Cells[2].ReadOnly = variable.Is_read_only;
            }
        }

        public void UpdateVariables()
        {
            for (int i = 0; i < debug_variables.Count; i++)
            {
                if (!grid_variables.Rows[i].Cells[2].IsInEditMode)
                    grid_variables.Rows[i].Cells[2].Value = FormatValue(debug_variables[i]);
            }
        }

        /// <summary>
        /// value holds the raw registers: low word first for 32-bit types, float as its bit pattern.
        /// </summary>
        private static string FormatValue(Variable variable)
        {
            if (variable.Is_bool)
                return variable.value.ToString();
            if (variable.Is_float)
                return BitConverter.ToSingle(BitConverter.GetBytes(variable.value), 0).ToString();
            if (variable.Is_int)
                return ((short)variable.value).ToString();
            if (variable.Is_ulong)
                return ((uint)variable.value).ToString();
            return variable.value.ToString();
        }

        private void Grid_variables_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Variable variable = debug_variables[e.RowIndex];
            string text = Convert.ToString(grid_variables[e.ColumnIndex, e.RowIndex].Value);
            if (variable.Is_float && !variable.Is_bool && float.TryParse(text, out float number))
            {
                variable.new_value = BitConverter.ToInt32(BitConverter.GetBytes(number), 0);
                variable.value_modified = true;
            }
            else if ((!variable.Is_float || variable.Is_bool) && long.TryParse(text, out long integer))
            {
                variable.new_value = (int)integer;
                variable.value_modified = true;
            }
        }

        /// <summary>
        /// Closing only hides the window, so the script screen can show it again.
        /// </summary>
        private void DebugVariables_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
