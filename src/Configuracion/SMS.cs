/*
 * A user control that edits the SMS settings held in FormMain.configuration.sms: a list of
 * messages in a grid and five phone numbers, each with an incoming checkbox. ConfigToUI_SMS copies
 * the stored settings into the controls. UIToConfig_SMS writes the controls back, but refuses if
 * UpdateAvailableCharacters reports a negative character budget. The grid uses column 0 as a
 * delete image, column 1 for the row's id and column 2 for the message text. The public flags
 * apply_sms and update_sms are set by the two buttons and OnlineMode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Configuracion.Properties;

namespace Configuracion
{
    public partial class SMS : UserControl
    {
        /// <summary>
        /// Filled in the constructor so that loops can address slot i, which matches phones[i] and
        /// bit i of incoming.
        /// </summary>
        TextBox[] text_phones = new TextBox[5];
        CheckBox[] check_incoming = new CheckBox[5];
        public bool apply_sms = false;
        public bool update_sms = true;

        public SMS()
        {
            InitializeComponent();
            text_phones[0] = texto_celular0;
            text_phones[1] = texto_celular1;
            text_phones[2] = texto_celular2;
            text_phones[3] = texto_celular3;
            text_phones[4] = texto_celular4;
            check_incoming[0] = check_entrante0;
            check_incoming[1] = check_entrante1;
            check_incoming[2] = check_entrante2;
            check_incoming[3] = check_entrante3;
            check_incoming[4] = check_entrante4;
            for (int i = 0; i < 5; i++)
            {
                text_phones[i].MaxLength = 15;
            }
        }

        public void OnlineMode(bool online)
        {
            button_update_sms.Visible = online;
            button_apply_sms.Visible = online;
            apply_sms = false;
        }

        public void ConfigToUI_SMS()
        {
            // Load messages
            int id = 0;
            grid_messages.Rows.Clear();
            // Ids start at 0 and equal the row position, the same numbering that ButtonAdd_Click
            // and GridMessages_CellClick keep.
            foreach (string message in FormMain.configuration.sms.messages)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(grid_messages);
                row.Cells[1].Value = id.ToString();
                id++;
                row.Cells[2].Value = message;
                grid_messages.Rows.Add(row);
            }
            UpdateAvailableCharacters();

            // Load phones
            for (int i = 0; i < 5; i++)
            {
                text_phones[i].Text = FormMain.configuration.sms.phones[i];
                // UIToConfig_SMS stores checkbox i as 2^i in incoming, and this reads that value
                // back slot by slot.
                if (FormMain.Bit(FormMain.configuration.sms.incoming, i))
                {
                    check_incoming[i].Checked = true;
                }
                else
                {
                    check_incoming[i].Checked = false;
                }
            }
        }

        /// <summary>
        /// Returns false and leaves the stored settings untouched when the budget is exceeded;
        /// alerts decides whether an error box is shown.
        /// </summary>
        public bool UIToConfig_SMS(bool alerts)
        {
            // Save actions
            if (UpdateAvailableCharacters() < 0)
            {
                if (alerts)
                {
                    // Characters exceeded the maximum allowed
                    MessageBox.Show(Resources.Sms_characters_exceeded, Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            // The message list is rebuilt from the grid. Null cells are set to "" in the grid
            // itself before being copied.
            FormMain.configuration.sms.messages.Clear();
            foreach (DataGridViewRow row in grid_messages.Rows)
            {
                if (row.Cells[2].Value == null)
                {
                    row.Cells[2].Value = "";
                }
                FormMain.configuration.sms.messages.Add(row.Cells[2].Value.ToString());
            }

            // Save phones
            FormMain.configuration.sms.incoming = 0;
            // incoming was reset to 0 above, so it holds only the sum of checked slots; for
            // example, boxes 0 and 2 checked give 1 + 4 = 5.
            for (int i = 0; i < 5; i++)
            {
                FormMain.configuration.sms.phones[i] = text_phones[i].Text;
                if (check_incoming[i].Checked)
                {
                    FormMain.configuration.sms.incoming += Convert.ToInt16(Math.Pow(2, i));
                }
            }

            return true;
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            update_sms = true;
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            // apply_sms is set only after a successful save.
            if (UIToConfig_SMS(true) == false)
            {
                return;
            }
            apply_sms = true;
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(grid_messages);
            // The row count before the add equals the new row's index; with 3 rows, the new id is
            // "3".
            row.Cells[1].Value = grid_messages.Rows.Count.ToString();
            row.Cells[2].Value = text_message.Text;
            grid_messages.Rows.Add(row);
            text_message.Text = "";
            this.UpdateAvailableCharacters();
        }

        /// <summary>
        /// Starts from 599 and charges each grid message its length plus one, plus the unsent text
        /// box the same way, so the label updates while typing. For "Hola", "Alarma" and an empty
        /// box: 599 - 5 - 7 - 1 = 586. A negative result means over the limit.
        /// </summary>
        private int UpdateAvailableCharacters()
        {
            int sum_left = 599;
            foreach (DataGridViewRow row in grid_messages.Rows)
            {
                if (row.Cells[2].Value == null)
                {
                    row.Cells[2].Value = "";
                }
                sum_left -= row.Cells[2].Value.ToString().Length + 1;
            }
            sum_left -= text_message.Text.Length + 1;
            label_disponible.Text = sum_left.ToString();
            return sum_left;
        }

        private void TextMessage_TextChanged(object sender, EventArgs e)
        {
            UpdateAvailableCharacters();
        }

        private void GridMessages_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, so header clicks delete nothing.
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            // Column1 == 0, Column2 == 1 and Column3 == 2
            // The delete column was clicked on a message cell
            {
                grid_messages.Rows.RemoveAt(e.RowIndex);
                // Renumbers after removal so the ids stay contiguous from 0.
                foreach (DataGridViewRow row in grid_messages.Rows)
                {
                    row.Cells[1].Value = row.Index.ToString();
                }
                UpdateAvailableCharacters();
            }
        }

        private void GridMessages_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateAvailableCharacters();
        }
    }

    public class SMSConfig
    {
        public List<string> messages = new List<string>();
        public string[] phones = new string[5];
        public int incoming;
        /// <summary>
        /// Phones start as "" so ConfigToUI_SMS never assigns null text to the boxes.
        /// </summary>
        public SMSConfig()
        {
            for (int i = 0; i < 5; i++)
            {
                phones[i] = "";
            }
        }
    }
}
