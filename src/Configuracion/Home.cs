/*
 * Lets the user choose and edit how to reach a device (serial, TCP, Bluetooth, telemetry or MQTT)
 * and shows the device's reported state as text. The constructor fills the connection controls
 * from Settings.Default. UpdateConnectionInformation copies the chosen values into
 * FormMain.Modbus.connection, and StoreConnectionConfiguration writes them back into the settings.
 * Device data arrives by assignment to the public fields, and UpdateHome turns those fields into
 * label and text box contents, with "--", -1 and -100 standing for unknown. The login, time and
 * software-info buttons only raise boolean flags here, and OnlineMode switches the panel between
 * its editing and connected states.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using nsoftware.IPWorksBLE;

namespace Configuracion
{
    /// <summary> 
    /// Introduce the network, serial and modbus configuration for communicate with the device.
    /// Also shows relevant data about the current state of the device:
    /// device model, battery percentage, date-time, expansion modules and modem signal strength.
    /// </summary>
    public partial class Home : UserControl
    {
        /// <summary>
        /// Device state shown by UpdateHome; "--" and -1 are the unknown markers that UpdateHome
        /// prints as placeholders, and OnlineMode(false) puts them back.
        /// </summary>
        public string date_time = "--";
        public string model_and_firmware = "--";
        /// <summary>
        /// -1 means no reading and prints as "--"; any other value prints with a percent sign, e.g.
        /// 80 becomes "80%".
        /// </summary>
        public int battery_percentage = -1;
        public int battery_status;

        /// <summary>
        /// Codes compared against EXTENSION_MODULES; the modules are listed only when neither is
        /// -1, and module_ext0 is displayed as EXT1, module_ext1 as EXT2.
        /// </summary>
        public int module_ext0 = -1;
        public int module_ext1 = -1;

        /// <summary>
        /// -1 gives five "--" lines in the LAN box; 0 to 4 and the WIFI_STATUS constants choose the
        /// status text.
        /// </summary>
        public int wifi_status = -1;
        public string wifi_ip = "--";
        public string wifi_mac = "--";

        /// <summary>
        /// -100 marks the modem as unknown; together with lora_status == -100 it makes UpdateHome
        /// show placeholders for the whole modem box.
        /// </summary>
        public int modem_status = -100;
        public string modem_ip = "--";
        public string modem_imei = "--";
        public string modem_imsi = "--";
        /// <summary>
        /// Starts as MODEM_EMPTY, so once a status is known but no model is set, only the
        /// empty-slot line is printed.
        /// </summary>
        public int modem_model = MODEMS_IDS.MODEM_EMPTY;
        /// <summary>
        /// Signal values in dBm, 0 until the device reports one.
        /// </summary>
        public int modem_signal = 0;
        public short wifi_signal = 0;

        public string lora_deveui = "--";
        public string lora_devaddr = "--";
        /// <summary>
        /// Also uses -100 as unknown; OnlineMode does not reset it or the other LoRa fields, so
        /// they keep their last values after going offline.
        /// </summary>
        public int lora_status = -100;
        public int lora_rssi;
        public int lora_snr;

        /// <summary>
        /// Request flags raised by the buttons; modify_login and set_time are only ever set to true
        /// in this class, and nothing here clears them.
        /// </summary>
        public bool modify_login = false;
        /// <summary>
        /// Starts true, unlike the other flags, so a software-info refresh already reads as
        /// requested when the control is created.
        /// </summary>
        public bool update_software_info = true;
        public bool set_time = false;
        /// <summary>
        /// Raised by UIToConfig_SoftwareInfo only when the title or version text changed, and
        /// cleared on every OnlineMode call.
        /// </summary>
        public bool apply_software_info = false;

        public Home()
        {
            // Must run first, because every control touched below is created inside it.
            InitializeComponent();

            //SERIAL PORTS
            combo_ports.Items.Clear();
            // Lists the serial ports present right now; with none, the combo stays empty and no
            // index is set, since SelectedIndex 0 on an empty list would throw.
            foreach (string x in System.IO.Ports.SerialPort.GetPortNames())
            {
                combo_ports.Items.Add(x);
            }
            if (combo_ports.Items.Count > 0)
            {
                combo_ports.SelectedIndex = 0;
            }

            // Binding the lists before the stored text is applied lets the saved baud rate and
            // parity be matched against existing entries.
            combo_baud_rate.DataSource = FormMain.baud_rates_485;
            combo_parity.DataSource = FormMain.parities_485;
            //MQTT
            combo_formatMQTT.DataSource = FormMain.formats_MQTT;

            //CONFIGURAIÓN DE CONEXIÓN
            numeric_slave_id.Value = Configuracion.Properties.Settings.Default.slave_id;       
            combo_ports.Text = Configuracion.Properties.Settings.Default.serial_port;
            // The baud rate is stored as a number and matched as text, so it must equal one entry
            // of baud_rates_485 to be selected.
            combo_baud_rate.Text = Configuracion.Properties.Settings.Default.baud_rate.ToString();
            combo_parity.Text = Configuracion.Properties.Settings.Default.parity;
            text_ip.Text = Configuracion.Properties.Settings.Default.ip;
            // NumericUpDown throws ArgumentOutOfRangeException outside Minimum..Maximum, here 0 to
            // 65535, and the slave id above is limited to 0 to 254, so a stored value out of range
            // stops construction.
            numeric_port.Value = Configuracion.Properties.Settings.Default.tcp_port;
            text_url.Text = Configuracion.Properties.Settings.Default.url;
            text_user.Text = Configuracion.Properties.Settings.Default.username;
            text_password.Text = Configuracion.Properties.Settings.Default.password;
            texto_device_id.Text = Configuracion.Properties.Settings.Default.device_id;

            //CONFIGURAIÓN MQTT
            text_userMQTT.Text = Configuracion.Properties.Settings.Default.userMQTT;
            text_passwordMQTT.Text = Configuracion.Properties.Settings.Default.passwordMQTT;
            text_urlMQTT.Text = Configuracion.Properties.Settings.Default.urlMQTT;
            // formatMQTT is stored as a list position, so it must still lie within formats_MQTT;
            // an index past the end throws.
            combo_formatMQTT.SelectedIndex = Configuracion.Properties.Settings.Default.formatMQTT;
            numeric_portMQTT.Value = Configuracion.Properties.Settings.Default.portMQTT;
            text_topicMQTT.Text = Configuracion.Properties.Settings.Default.topicMQTT;

            // Selecting the saved tab restores the connection type, because the tab position is
            // what UpdateConnectionInformation casts to ConnectionType.
            tabConexion.SelectedIndex = Configuracion.Properties.Settings.Default.connection_type;
        }

        /// <summary>
        /// online true locks the connection group so its settings can't be edited while connected
        /// and shows the software-info buttons; false unlocks it and wipes the displayed device
        /// data.
        /// </summary>
        public void OnlineMode(bool online)
        {
            group_connection.Enabled = !online;

            button_update_software_info.Visible = online;
            button_apply_software_info.Visible = online;
            button_modify_login.Enabled = online;
            button_set_time.Enabled = online;
            // A pending software-info apply is dropped on every switch, in both directions.
            apply_software_info = false;
            if(online)
            {
                // Resets the Bluetooth button caption, which may still read "searching" from a
                // scan started before connecting.
                button_bluetooth_search.Text = Configuracion.Properties.Resources.Global_search;
            }
            // Resetting the fields and then calling UpdateHome makes the boxes show "--" at once
            // instead of stale values; modem_model and the LoRa fields are left as they were.
            if (!online)
            {
                //CLEAR INFO LABELS
                model_and_firmware = "--";
                battery_percentage = -1;
                date_time = "--";

                module_ext0 = -1;
                module_ext1 = -1;

                wifi_status = -1;
                wifi_ip = "--";
                wifi_mac = "--";
                wifi_signal = 0;

                modem_status = -100;
                modem_ip = "--";
                modem_imei = "--";
                modem_imsi = "--";
                modem_signal = 0;

                UpdateHome();
            }
            // Visibility follows the live TCP connection state, not the online argument.
            button_debug.Visible = FormMain.Modbus.IsTCPConnected();
        }

        /// <summary>
        /// Copies the UI into the shared connection object before connecting; serial, slave id and
        /// IP are copied whatever tab is selected, while port, url and credentials depend on it.
        /// </summary>
        public void UpdateConnectionInformation()
        {
            //SOURCE
            FormMain.Modbus.connection.connection_type = (ModbusInterface.ConnectionType) tabConexion.SelectedIndex;

            //SERIAL & RS-485
            FormMain.Modbus.connection.slave_id = Convert.ToByte(numeric_slave_id.Value);

            FormMain.Modbus.connection.serial_port = combo_ports.Text;
            // Convert.ToInt32 throws FormatException if the baud rate text is empty or not a
            // number.
            FormMain.Modbus.connection.baud_rate = Convert.ToInt32(combo_baud_rate.Text);
            // Parity goes in as the list position, whereas StoreConnectionConfiguration saves the
            // parity text.
            FormMain.Modbus.connection.parity = combo_parity.SelectedIndex;

            //MODBUS TCP
            FormMain.Modbus.connection.ip = text_ip.Text;
            // The port is written only for TCP and MQTT, each from its own control; for other
            // types the previous port stays in the object.
            if (FormMain.Modbus.connection.connection_type == ModbusInterface.ConnectionType.TCP_CONNECTION)
            {
                FormMain.Modbus.connection.port = Convert.ToInt32(numeric_port.Value);
            }
            else if (FormMain.Modbus.connection.connection_type == ModbusInterface.ConnectionType.MQTT_CONNECTION)
            {
                FormMain.Modbus.connection.port = Convert.ToInt32(numeric_portMQTT.Value);
            }

            //TELEMETRY
            if (FormMain.Modbus.connection.connection_type == ModbusInterface.ConnectionType.TELEMETRY_CONNECTION)
            {
                // Telemetry and MQTT share url, username and password in the connection object, so
                // only the selected tab's values are copied; other types leave the old values in
                // place.
                FormMain.Modbus.connection.url = text_url.Text;
                FormMain.Modbus.connection.username = text_user.Text;
                FormMain.Modbus.connection.password = text_password.Text;
                FormMain.Modbus.connection.device = texto_device_id.Text;
            }
            else if (FormMain.Modbus.connection.connection_type == ModbusInterface.ConnectionType.MQTT_CONNECTION)
            {
                FormMain.Modbus.connection.url = text_urlMQTT.Text;
                FormMain.Modbus.connection.username = text_userMQTT.Text;
                FormMain.Modbus.connection.password = text_passwordMQTT.Text;
                FormMain.Modbus.connection.format = combo_formatMQTT.SelectedIndex;
                FormMain.Modbus.connection.topic = text_topicMQTT.Text;
            }

            //BLUETOOTH
            var d = (BluetoothDevice)list_bluetooth_devices.SelectedItem;
            // The list is filled only by BleClient_OnAdvertisement with BluetoothDevice objects,
            // so the cast matches; with nothing selected, the previous device name and id remain.
            if (d != null)
            {
                FormMain.Modbus.connection.device_name = d.name;
                FormMain.Modbus.connection.device_id = d.id;
            }            
        }

        /// <summary>
        /// Writes every connection field into Settings.Default whichever tab is selected; Save is
        /// not called here, so the values stay in memory until the settings are saved.
        /// </summary>
        public void StoreConnectionConfiguration()
        {
            //SERIAL
            Configuracion.Properties.Settings.Default.slave_id = Convert.ToByte(numeric_slave_id.Value);
            Configuracion.Properties.Settings.Default.connection_type = tabConexion.SelectedIndex;
            Configuracion.Properties.Settings.Default.tcp_port = Convert.ToInt32(numeric_port.Value);

            Configuracion.Properties.Settings.Default.baud_rate = Convert.ToInt32(combo_baud_rate.Text);
            // Saved as text and restored by the constructor through combo_parity.Text, so it must
            // match an entry of parities_485.
            Configuracion.Properties.Settings.Default.parity = combo_parity.Text;
            Configuracion.Properties.Settings.Default.ip = text_ip.Text;
            Configuracion.Properties.Settings.Default.serial_port = combo_ports.Text;
            Configuracion.Properties.Settings.Default.url = text_url.Text;
            Configuracion.Properties.Settings.Default.username = text_user.Text;
            Configuracion.Properties.Settings.Default.password = text_password.Text;
            Configuracion.Properties.Settings.Default.device_id = texto_device_id.Text;
            Configuracion.Properties.Settings.Default.userMQTT = text_userMQTT.Text;
            Configuracion.Properties.Settings.Default.passwordMQTT = text_passwordMQTT.Text;
            Configuracion.Properties.Settings.Default.urlMQTT = text_urlMQTT.Text;
            Configuracion.Properties.Settings.Default.formatMQTT = combo_formatMQTT.SelectedIndex;
            Configuracion.Properties.Settings.Default.portMQTT = Convert.ToInt32(numeric_portMQTT.Value);
            Configuracion.Properties.Settings.Default.topicMQTT = text_topicMQTT.Text;
        }

        /// <summary>
        /// Assigning 255 throws, because the slave id control's maximum is 254.
        /// </summary>
        public void ChangeSlaveID(byte slave_id)
        {
            numeric_slave_id.Value = slave_id;
        }

        /// <summary>
        /// Rebuilds the list each time it opens so ports plugged in after start-up appear.
        /// </summary>
        private void Combo_ports_DropDown(object sender, EventArgs e)
        {
            // Clearing Items drops the selection, so the current text is kept and put back after
            // the refill.
            var temp = combo_ports.Text;

            combo_ports.Items.Clear();
            foreach (string x in System.IO.Ports.SerialPort.GetPortNames())
            {
                combo_ports.Items.Add(x);
            }

            combo_ports.Text = temp;
        }

        public void DisableBluetoothTab()
        {
            // Disabling the page also disables the search button and device list placed on it.
            tabBluetooth.Enabled = false;
        }

        private void Button_bluetooth_search_Click(object sender, EventArgs e)
        {
            // The same button starts and stops scanning, chosen by bleClient.Scanning; starting
            // clears the list so it shows only devices seen in the new scan.
            if(!FormMain.bleClient.Scanning)
            {
                list_bluetooth_devices.Items.Clear();
                FormMain.bleClient.StartScanning("");
                button_bluetooth_search.Text = Configuracion.Properties.Resources.Global_searching;
            } else {
                FormMain.bleClient.StopScanning();
                button_bluetooth_search.Text = Configuracion.Properties.Resources.Global_search;
            }
        }
        /// <summary>
        /// Runs once per advertisement; nameless ones are skipped, and a ServerId already in the
        /// list is not added again, so repeated broadcasts leave one entry per id.
        /// </summary>
        public void BleClient_OnAdvertisement(object sender, BleclientAdvertisementEventArgs e)
        {
            if(e.Name != "")
            {
                var device = new BluetoothDevice();
                device.name = e.Name;
                device.id = e.ServerId;

                // Linear search of the listed devices by id.
                foreach (var dev in list_bluetooth_devices.Items)
                {
                    var d = (BluetoothDevice)dev;
                    if (d.id == device.id)
                    {
                        return;
                    }
                }

                list_bluetooth_devices.Items.Add(device);
            }
        }

        /// <summary>
        /// Update all info labels.
        /// </summary>
        public void UpdateHome()
        {
            label_version_firmware.Text = model_and_firmware;
            
            if (battery_percentage == -1)
            {
                label_bateria.Text = "--";
            }
            else
            {
                label_bateria.Text = battery_percentage + "%";
            }

            label_fecha_y_hora.Text = date_time;

            string text;
            // Both codes must be known; e.g. ENERGY_METER and EMPTY give "EXT1 - ENERGY METER" and
            // "EXT2 - " followed by the empty-slot text.
            if (module_ext0 != -1 && module_ext1 != -1)
            {
                // Extension 1
                text = "EXT1 - " + GetExtensionModuleName(module_ext0);
                text += "\r\n";
                // Extension 2
                text +="EXT2 - " + GetExtensionModuleName(module_ext1);
            }
            else
            {
                text = "--\r\n--";
            }
            // Assigned only when the text differs, so periodic refreshes with unchanged data leave
            // the box untouched.
            if (label_info_extension.Text != text)
                label_info_extension.Text = text;

            // Lines are built in order: status, then MAC for every status except 0, then IP and,
            // for Wi-Fi, signal strength when connected.
            string wifi_info = "";
            if (wifi_status == -1)
            {
                wifi_info = "--\r\n" + "--\r\n" + "--\r\n" + "--\r\n" + "--";
            }
            else 
            {
                // Statuses 1 and 4 both show the Ethernet-disconnected text; a code that matches
                // no case gives an empty first line but still gets the MAC line.
                if(wifi_status == 0)
                {
                    wifi_info = Configuracion.Properties.Resources.LAN_off;
                }
                else if (wifi_status == 1)
                {
                    wifi_info = Configuracion.Properties.Resources.LAN_Eth_disconnected;
                }
                else if (wifi_status == 2)
                {
                    wifi_info = Configuracion.Properties.Resources.LAN_WiFi_connecting;
                }
                else if (wifi_status == WIFI_STATUS.WIFI_CONNECTED)
                {
                    wifi_info = Configuracion.Properties.Resources.LAN_WiFi_connected;
                }
                else if (wifi_status == WIFI_STATUS.ETHERNET_CONNECTED)
                {
                    wifi_info = Configuracion.Properties.Resources.LAN_Eth_connected;
                }
                else if (wifi_status == 4)
                {
                    wifi_info = Configuracion.Properties.Resources.LAN_Eth_disconnected;
                }


                if (wifi_status != 0)
                {
                    wifi_info += "\r\nMac: " + wifi_mac;
                }
                if (wifi_status == WIFI_STATUS.WIFI_CONNECTED || wifi_status == WIFI_STATUS.ETHERNET_CONNECTED)
                {
                    wifi_info += "\r\nIP: " + wifi_ip;
                    if (wifi_status == WIFI_STATUS.WIFI_CONNECTED)
                    {
                        wifi_info += "\r\n" + wifi_signal + " dBm";
                        // Thresholds are strict: -55 dBm is not above -50 but is above -60, so it
                        // rates good; exactly -50 also rates good and exactly -70 rates bad.
                        if (wifi_signal > -50)
                        {
                            wifi_info += Configuracion.Properties.Resources.Home_signal_excellent;
                        }
                        else if (wifi_signal > -60)
                        {
                            wifi_info += Configuracion.Properties.Resources.Home_signal_good;
                        }
                        else if (wifi_signal > -70)
                        {
                            wifi_info += Configuracion.Properties.Resources.Home_signal_regular;
                        }
                        else
                        {
                            wifi_info += Configuracion.Properties.Resources.Home_signal_bad;
                        }
                    }                   
                }
            }           
            if (label_info_wifi.Text != wifi_info)
                label_info_wifi.Text = wifi_info;

            string modem_info_and_lora = "";
            // Either marker at -100 gives five "--" lines, so modem details appear only after
            // lora_status has also been set.
            if ((modem_status == -100) || (lora_status == -100))
            {
                modem_info_and_lora = "--\r\n" + "--\r\n" + "--\r\n" + "--\r\n" + "--";
            }
            else
            {
                // First line names the module; a model code matching none of these cases leaves it
                // empty.
                if (modem_model == MODEMS_IDS.QUECTEL_BG96)
                {
                    modem_info_and_lora = "BG96\r\n";
                }
                else if (modem_model == MODEMS_IDS.QUECTEL_BG95_M3)
                {
                    modem_info_and_lora = "BG95-M3\r\n";
                }
                else if (modem_model == MODEMS_IDS.QUECTEL_EG91)
                {
                    modem_info_and_lora = "EG91\r\n";
                }
                else if (modem_model == MODEMS_IDS.LORAWAN_RAK3172)
                {
                    modem_info_and_lora = "RAK3172\r\n";
                }
                else if (modem_model == MODEMS_IDS.MODEM_EMPTY)
                {
                    modem_info_and_lora = Configuracion.Properties.Resources.Home_ModemSlotEmpty + "\r\n";
                }
                else if (modem_model == MODEMS_IDS.MODEM_NO_DETECTED)
                {
                    modem_info_and_lora = Configuracion.Properties.Resources.Home_ModemCellularUnknown + "\r\n";
                }
                else if (modem_model == MODEMS_IDS.LORAWAN_UNKNOWN)
                {
                    modem_info_and_lora = Configuracion.Properties.Resources.Home_ModemLoraUnknown + "\r\n";
                }

                // An empty slot stops after the first line; cellular models and LoRaWAN models
                // each get their own detail lines below.
                if (modem_model != MODEMS_IDS.MODEM_EMPTY)
                {
                    #region Modem 
                    if (modem_model == MODEMS_IDS.MODEM_NO_DETECTED || modem_model == MODEMS_IDS.QUECTEL_BG96 || modem_model == MODEMS_IDS.QUECTEL_BG95_M3 || modem_model == MODEMS_IDS.QUECTEL_EG91)
                    {
                        if (modem_status == 0)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Global_off;
                        }
                        else if (modem_status == 1)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_turning_on;
                        }
                        else if (modem_status == 2)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_on;
                        }
                        else if (modem_status == 3)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_registering;
                        }
                        else if (modem_status == 4)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_registered;
                        }
                        else if (modem_status == 5)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Global_connecting;
                        }
                        else if (modem_status == 6)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Global_connected;
                        }
                        else if (modem_status == -3)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_no_sim;
                        }
                        else if (modem_status == -2)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_need_pin;
                        }
                        else if (modem_status == -1)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_wrong_pin;
                        }

                        // IMEI and IMSI appear from "on" upward and for the negative SIM states,
                        // but not while off or turning on.
                        if (modem_status >= 2 || modem_status < 0)
                        {
                            modem_info_and_lora += "\r\nIMEI: " + modem_imei;
                            modem_info_and_lora += "\r\nIMSI: " + modem_imsi;
                        }
                        if (modem_status >= 6)
                        {
                            modem_info_and_lora += "\r\n IP: " + modem_ip;
                        }
                        //SIGNAL STRENGTH
                        if (modem_status >= 4)
                        {
                            // Thresholds are inclusive: status 4 with -85 dBm fails >= -71 and >=
                            // -81 but passes >= -91, so it prints IMEI, IMSI, "-85 dBm" and the
                            // regular rating; -81 itself rates good.
                            modem_info_and_lora += "\r\n " + Configuracion.Properties.Resources.Home_signal + ": " + modem_signal + " dBm ";
                            if (modem_signal >= -71)
                            {
                                modem_info_and_lora += Configuracion.Properties.Resources.Home_signal_excellent;
                            }
                            else if (modem_signal >= -81)
                            {
                                modem_info_and_lora += Configuracion.Properties.Resources.Home_signal_good;
                            }
                            else if (modem_signal >= -91)
                            {
                                modem_info_and_lora += Configuracion.Properties.Resources.Home_signal_regular;
                            }
                            else
                            {
                                modem_info_and_lora += Configuracion.Properties.Resources.Home_signal_bad;
                            }
                        }
                    }
                    #endregion
                    #region LoRaWAN
                    // Status 5 prints its text but no further lines, since DEVEUI needs 2 to 4.
                    if (modem_model == MODEMS_IDS.LORAWAN_UNKNOWN  || modem_model == MODEMS_IDS.LORAWAN_RAK3172)
                    {
                        if (lora_status == 0)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Global_off;
                        }
                        else if (lora_status == 1)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_turning_on;
                        }
                        else if (lora_status == 2)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_on;
                        }
                        else if (lora_status == 3)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_joining;
                        }
                        else if (lora_status == 4)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_joined;
                        }
                        else if (lora_status == 5)
                        {
                            modem_info_and_lora += Configuracion.Properties.Resources.Home_joinTimeout;
                        }

                        // DEVEUI from "on" through joined; device address, RSSI and SNR only once
                        // joined.
                        if (lora_status == 2 || lora_status == 3 || lora_status == 4)
                        {
                            modem_info_and_lora += "\r\nDEVEUI: " + lora_deveui;
                        }
                        if (lora_status == 4)
                        {
                            modem_info_and_lora += "\r\nDEVADDR: " + lora_devaddr;
                            modem_info_and_lora += "\r\nRSSI: " + lora_rssi;
                            modem_info_and_lora += "\r\nSNR: " + lora_snr;
                        }
                    }
                    #endregion
                }                
            }
            if (label_info_modem.Text != modem_info_and_lora)
                label_info_modem.Text = modem_info_and_lora;
        }

        /// <summary>
        /// Maps a module code to its display name; fixed names are plain strings, while the empty
        /// and unknown texts come from resources, and any unmatched code gives the unknown text.
        /// </summary>
        private string GetExtensionModuleName(int extension_module)
        {
            if (extension_module == EXTENSION_MODULES.ENERGY_METER)
            {
                return "ENERGY METER";
            }
            else if (extension_module == EXTENSION_MODULES.SDI12)
            {
                return "SDI-12";
            }
            else if (extension_module == EXTENSION_MODULES.MODBUS)
            {
                return "RS-485";
            }
            else if (extension_module == EXTENSION_MODULES.OUTPUTS)
            {
                return "OUTPUTS";
            }
            else if (extension_module == EXTENSION_MODULES.INPUTS)
            {
                return "INPUTS";
            }
            else if (extension_module == EXTENSION_MODULES.ANALOG_INPUTS)
            {
                return "ANALOG INPUTS";
            }
            else if (extension_module == EXTENSION_MODULES.PULSE)
            {
                return "DIFFERENTIAL PULSE";
            }
            else if (extension_module == EXTENSION_MODULES.EMPTY)
            {
                return Configuracion.Properties.Resources.Home_empty;
            }
            else
            {
                return Configuracion.Properties.Resources.Home_module_unknown;
            }
        }

        private void button_modify_login_Click(object sender, EventArgs e)
        {
            // Only raises the request; nothing in this class acts on it or clears it.
            modify_login = true;
        }

        private void Button_set_time_Click(object sender, EventArgs e)
        {
            // Only raises the request; nothing in this class acts on it or clears it.
            set_time = true;
        }

        private void button_debug_Click(object sender, EventArgs e)
        {
            // Show is modeless, so each click opens another debug window alongside the panel.
            var f = new FormDebug();
            f.Show();
        }

        /// <summary>
        /// Fill the user interface with the information stored in the configuration structure.
        /// </summary>
        public void ConfigToUI_SoftwareInfo()
        {
            // Overwrites any unsaved edits in the two boxes with the values held in
            // FormMain.configuration.
            text_software_info_title.Text = FormMain.configuration.info.title;
            text_software_info_version.Text = FormMain.configuration.info.version;
        }

        /// <summary>
        /// Fills the configuration structure with the information of the user interface
        /// </summary>
        /// <returns>True for sucesful, false for incorrect number</returns>
        public bool UIToConfig_SoftwareInfo(bool alerts)
        {
            // Writes back and flags an apply only when either field really changed; the method
            // returns true on every path.
            if((FormMain.configuration.info.title != text_software_info_title.Text) ||
                (FormMain.configuration.info.version != text_software_info_version.Text))
            {
                FormMain.configuration.info.title = text_software_info_title.Text;
                FormMain.configuration.info.version = text_software_info_version.Text;
                apply_software_info = true;
            }
            return true;
        }

        private void button_update_software_info_Click(object sender, EventArgs e)
        {
            // Raises the refresh request, the same state the flag starts in.
            update_software_info = true;
        }

        private void button_apply_software_info_Click(object sender, EventArgs e)
        {
            // Copies the edited title and version into the configuration, which raises
            // apply_software_info only if they differ.
            if (UIToConfig_SoftwareInfo(true) == false)
                apply_software_info = false;
        }
    }
}
