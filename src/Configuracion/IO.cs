using System;
using System.Drawing;
using System.Windows.Forms;
using Configuracion.Properties;

namespace Configuracion
{
    /// <summary>
    /// Inputs and outputs: analog inputs type, debounce of the 14 inputs and function of the two LEDs;
    /// also shows the live state of the points that the model and its extension modules have.
    /// Points 0-7 are the base unit, 8-10 extension slot 1 and 11-13 extension slot 2.
    /// </summary>
    public partial class IO : UserControl
    {
        public bool update_io = true;
        public bool apply_io = false;

        // Written by the worker on every IO pass; FormMain replaces the bool and analog arrays.
        public int model = -1;
        public int[] ext_module_type = new int[] { -1, -1 };
        public int analog_inputs_type;
        public bool[] digital_inputs = new bool[14];
        public ushort[] analog_inputs = new ushort[8];
        public bool[] digital_outputs = new bool[14];
        // Set by a click on an output; the worker writes the inverse of the coil and clears it.
        public bool[] toggle_output = new bool[14];

        NumericUpDown[] numeric_debounce = new NumericUpDown[14];
        CheckBox[] check_inputs = new CheckBox[14];
        CheckBox[] check_outputs = new CheckBox[14];
        Label[] label_analog = new Label[8];

        public IO()
        {
            InitializeComponent();
            // The item index is the LED configuration code stored in the controller (off 0 ... LoRa 6).
            string[] leds = { Resources.Global_led_off, Resources.Global_led_on, Resources.Global_led_wifi, Resources.Global_led_modem, Resources.Global_led_mqtt, Resources.Global_led_script, Resources.Global_led_lora };
            combo_green_led.Items.AddRange(leds);
            combo_red_led.Items.AddRange(leds);

            for (int i = 0; i < 14; i++)
            {
                Label label = new Label();
                label.Text = "DI" + i;
                label.Location = new Point(10 + 150 * (i / 7), 138 + 26 * (i % 7));
                label.Size = new Size(40, 20);
                numeric_debounce[i] = new NumericUpDown();
                numeric_debounce[i].Maximum = 65535;
                numeric_debounce[i].Location = new Point(50 + 150 * (i / 7), 135 + 26 * (i % 7));
                numeric_debounce[i].Size = new Size(80, 20);
                group_config.Controls.Add(label);
                group_config.Controls.Add(numeric_debounce[i]);

                check_inputs[i] = new CheckBox();
                check_inputs[i].Text = "DI" + i;
                check_inputs[i].AutoCheck = false;
                check_inputs[i].Location = new Point(10, 20 + 22 * i);
                check_inputs[i].Size = new Size(90, 20);
                check_outputs[i] = new CheckBox();
                check_outputs[i].Text = "DO" + i;
                check_outputs[i].AutoCheck = false;
                check_outputs[i].Location = new Point(110, 20 + 22 * i);
                check_outputs[i].Size = new Size(90, 20);
                check_outputs[i].Click += new EventHandler(CheckOutput_Click);
                group_status.Controls.Add(check_inputs[i]);
                group_status.Controls.Add(check_outputs[i]);
            }
            for (int i = 0; i < 8; i++)
            {
                label_analog[i] = new Label();
                label_analog[i].Location = new Point(210, 22 + 22 * i);
                label_analog[i].Size = new Size(110, 20);
                group_status.Controls.Add(label_analog[i]);
            }
        }

        public void OnlineMode(bool online)
        {
            button_update_io.Visible = online;
            button_apply_io.Visible = online;
            apply_io = false;
            for (int i = 0; i < 14; i++)
            {
                toggle_output[i] = false;
                check_outputs[i].Enabled = online;
            }
            // Offline no point exists and the analog values show "--".
            if (!online)
            {
                model = -1;
                ext_module_type[0] = -1;
                ext_module_type[1] = -1;
                UpdateIOStatus();
            }
        }

        public void ConfigToUI_IO()
        {
            IOConfig io = FormMain.configuration.io;
            numeric_analog_type.Value = io.analog_inputs_type;
            int[] debounce = { io.debounce_input_0, io.debounce_input_1, io.debounce_input_2, io.debounce_input_3, io.debounce_input_4,
                io.debounce_input_5, io.debounce_input_6, io.debounce_input_7, io.debounce_input_8, io.debounce_input_9,
                io.debounce_input_10, io.debounce_input_11, io.debounce_input_12, io.debounce_input_13 };
            for (int i = 0; i < 14; i++)
            {
                numeric_debounce[i].Value = debounce[i];
            }
            combo_green_led.SelectedIndex = io.green_led;
            combo_red_led.SelectedIndex = io.red_led;
        }

        /// <summary>
        /// Nothing here can be invalid, so it always succeeds and never alerts.
        /// </summary>
        public bool UIToConfig(bool alerts)
        {
            IOConfig io = FormMain.configuration.io;
            io.analog_inputs_type = (int)numeric_analog_type.Value;
            io.debounce_input_0 = (int)numeric_debounce[0].Value;
            io.debounce_input_1 = (int)numeric_debounce[1].Value;
            io.debounce_input_2 = (int)numeric_debounce[2].Value;
            io.debounce_input_3 = (int)numeric_debounce[3].Value;
            io.debounce_input_4 = (int)numeric_debounce[4].Value;
            io.debounce_input_5 = (int)numeric_debounce[5].Value;
            io.debounce_input_6 = (int)numeric_debounce[6].Value;
            io.debounce_input_7 = (int)numeric_debounce[7].Value;
            io.debounce_input_8 = (int)numeric_debounce[8].Value;
            io.debounce_input_9 = (int)numeric_debounce[9].Value;
            io.debounce_input_10 = (int)numeric_debounce[10].Value;
            io.debounce_input_11 = (int)numeric_debounce[11].Value;
            io.debounce_input_12 = (int)numeric_debounce[12].Value;
            io.debounce_input_13 = (int)numeric_debounce[13].Value;
            io.green_led = (byte)combo_green_led.SelectedIndex;
            io.red_led = (byte)combo_red_led.SelectedIndex;
            return true;
        }

        /// <summary>
        /// Shows only the points that exist, as FormMain reads them: DIN models (2, 4, 6) have
        /// inputs and outputs 0-7, IP68 models (1, 3, 5) inputs 0-1 and output 0; an inputs module
        /// gives 3 inputs, an outputs module 3 outputs and a 2-relays module 2 outputs in its slot.
        /// </summary>
        public void UpdateIOStatus()
        {
            bool din = model == 2 || model == 4 || model == 6;
            bool ip68 = model == 1 || model == 3 || model == 5;
            for (int i = 0; i < 14; i++)
            {
                int module = i < 8 ? -1 : ext_module_type[(i - 8) / 3];
                check_inputs[i].Visible = (din && i < 8) || (ip68 && i < 2) || module == EXTENSION_MODULES.INPUTS;
                check_outputs[i].Visible = (din && i < 8) || (ip68 && i < 1) || module == EXTENSION_MODULES.OUTPUTS
                    || (module == (int)ExtensionModuleType.MODULE_2RELAYS && (i - 8) % 3 < 2);
                check_inputs[i].Checked = digital_inputs[i];
                check_outputs[i].Checked = digital_outputs[i];
            }
            for (int i = 0; i < 8; i++)
            {
                label_analog[i].Text = "AI" + i + ": " + (model < 0 ? "--" : analog_inputs[i].ToString());
            }
        }

        private void CheckOutput_Click(object sender, EventArgs e)
        {
            toggle_output[Array.IndexOf(check_outputs, sender)] = true;
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            update_io = true;
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            if (UIToConfig(true) == false)
            {
                return;
            }
            apply_io = true;
        }
    }
}
