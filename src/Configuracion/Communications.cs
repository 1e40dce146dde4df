/*
 * Mirrors the device's communication settings held in FormMain.configuration onto this control's
 * pages and back. The ConfigToUI_* methods fill the controls from a configuration section. The
 * UIToConfig_* methods first validate and then write the controls back, returning false (with an
 * optional message box) before anything is stored. Buttons and mode changes only raise or clear
 * the public update_* and apply_* flags, plus the MQTT polling flag; another thread reads these
 * flags, so this class never talks to the device itself. UpdateModemStatus must run before
 * ConfigToUI_Communications, because only the latter reads modem_external to enable or disable the
 * modem group.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Configuracion.Properties;

namespace Configuracion
{
    /// <summary>
    /// Modbus, Wi-Fi, serial ports, modem, Bluetooth, NTP, MQTT and LoRa settings of the device.
    /// FormMain's worker services the update_* and apply_* flags and clears them.
    /// </summary>
    public partial class Communications : UserControl
    {
        /// <summary>
        /// These start true, so all four page reloads are pending as soon as the control exists;
        /// ButtonUpdate_Click raises them all again.
        /// </summary>
        public bool update_communications = true;
        public bool update_modem_bt_ntp = true;
        public bool update_mqtt = true;
        public bool update_lora = true;
        /// <summary>
        /// Each apply flag is raised by its own button and only ever combined with |=, so a failed
        /// validation never clears a flag raised earlier; OnlineMode is the only place here that
        /// drops them all.
        /// </summary>
        public bool apply_modbus, apply_wifi_ap, apply_wifi_sta, apply_serial;
        public bool apply_modem, apply_bt;
        public bool apply_mqtt, apply_ntp;
        public bool apply_lora;

        // The worker polls the MQTT status (IR 70) only while this is true.
        public bool window_mqtt_visible;
        /// <summary>
        /// Index into the disconnected/connecting/connected texts of UpdateMQTTStatus; -1 or any
        /// value outside 0 to 2 shows "--".
        /// </summary>
        public int mqtt_status;
        public int modem_model;

        // NTP interface codes by combo index; the MQTT combo uses the first three.
        static readonly byte[] ntp_ifaces = { Mapa.Mapa.IFACE_NONE, Mapa.Mapa.IFACE_WIFI, Mapa.Mapa.IFACE_MODEM, Mapa.Mapa.IFACE_MQTT };
        /// <summary>
        /// Kept so Tabs_SelectedIndexChanged can compute window_mqtt_visible without being told the
        /// mode again.
        /// </summary>
        bool online;
        /// <summary>
        /// Written by UpdateModemStatus and read only by ConfigToUI_Communications.
        /// </summary>
        bool modem_external;

        public Communications()
        {
            InitializeComponent();
            // Both ports share one list, so the same index means the same rate on port 0 and port
            // 1, which is what serial.baud_rate_0 and baud_rate_1 store.
            object[] baud_rates = FormMain.baud_rates_485.Cast<object>().ToArray();
            combo_baud_rate_0.Items.AddRange(baud_rates);
            combo_baud_rate_1.Items.AddRange(baud_rates);
            combo_parity_0.Items.AddRange(FormMain.parities_485);
            combo_parity_1.Items.AddRange(FormMain.parities_485);
            // The order matches the first three entries of ntp_ifaces, so an NTP combo index is a
            // position in that table; the NTP combo then gets a fourth item matching IFACE_MQTT.
            object[] ifaces = { Resources.Interface_disabled, Resources.Interface_wifi, Resources.Interface_modem };
            combo_mqtt_iface.Items.AddRange(ifaces);
            combo_ntp_iface.Items.AddRange(ifaces);
            combo_ntp_iface.Items.Add(Resources.Interface_mqtt);
        }

        public void OnlineMode(bool online)
        {
            this.online = online;
            // Update and every Apply button are shown only while online, since their flags are
            // serviced against a connected device.
            foreach (Button button in new Button[] { button_update, button_apply_modbus, button_apply_wifi_ap, button_apply_wifi_sta, button_apply_serial,
                button_apply_modem, button_apply_bt, button_apply_ntp, button_apply_mqtt, button_apply_lora })
            {
                button.Visible = online;
            }
            // Clearing on every mode change keeps an apply raised in an earlier session from being
            // sent after reconnecting.
            apply_modbus = apply_wifi_ap = apply_wifi_sta = apply_serial = apply_modem = apply_bt = apply_mqtt = apply_ntp = apply_lora = false;
            // The status is unknown after a mode change, so -1 makes the label read "--" until a
            // new status arrives.
            mqtt_status = -1;
            UpdateMQTTStatus();
            // Recomputes window_mqtt_visible with the new online value; the handler ignores its
            // arguments, so nulls are fine.
            Tabs_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Called on the worker thread: true for the Huawei E8372h-153, ZTE MF79U and Telit ME910C1-NA
        /// modems, whose settings are not made here. ConfigToUI_Communications, which follows on the UI
        /// thread, disables the modem group for them.
        /// </summary>
        public void UpdateModemStatus(bool flag)
        {
            modem_external = flag;
        }

        public void UpdateMQTTStatus()
        {
            string[] texts = { Resources.Global_disconnected, Resources.Global_connecting, Resources.Global_connected };
            // For example, mqtt_status 2 shows the connected text, while 3 or -1 fails the range
            // test and shows "--".
            label_mqtt_status.Text = mqtt_status >= 0 && mqtt_status < texts.Length ? texts[mqtt_status] : "--";
        }

        public void ConfigToUI_Communications()
        {
            ModbusConfig modbus = FormMain.configuration.modbus;
            numeric_slave_id.Value = modbus.slave_id;
            combo_gateway.SelectedIndex = modbus.gateway;
            numeric_tcp_port.Value = modbus.tcp_port;

            WifiAPConfig ap = FormMain.configuration.wifi_ap;
            check_ap_enabled.Checked = ap.enabled;
            check_ap_hide_ssid.Checked = ap.hide_ssid;
            text_ap_ssid.Text = ap.ssid;
            text_ap_password.Text = ap.password;

            WifiSTAConfig sta = FormMain.configuration.wifi_sta;
            check_sta_enabled.Checked = sta.enabled;
            check_sta_ethernet.Checked = sta.ethernet;
            text_sta_ssid.Text = sta.ssid;
            text_sta_password.Text = sta.password;
            check_sta_static_ip.Checked = sta.use_static_ip;
            text_sta_ip.Text = sta.ip;
            text_sta_subnet.Text = sta.subnet;
            text_sta_gateway.Text = sta.gateway;

            SerialConfig serial = FormMain.configuration.serial;
            // Baud rate and parity are stored as combo indices, not as rates or parity codes.
            combo_baud_rate_0.SelectedIndex = serial.baud_rate_0;
            combo_parity_0.SelectedIndex = serial.parity_0;
            combo_baud_rate_1.SelectedIndex = serial.baud_rate_1;
            combo_parity_1.SelectedIndex = serial.parity_1;

            // The modem group is disabled while modem_external is true; its fields are still
            // written back by UIToConfig_Modem_BT_NTP.
            group_modem.Enabled = !modem_external;
        }

        /// <summary>
        /// Validates before writing, so an invalid page leaves every section untouched; with alerts
        /// false it fails silently and returns false.
        /// </summary>
        public bool UIToConfig_Communications(bool alerts)
        {
            // WPA2 passwords are empty (open network) or 8 to 31 characters.
            foreach (TextBox password in new TextBox[] { text_ap_password, text_sta_password })
            {
                // A length of 0 passes as an open network, 1 to 7 fails, and 8 or more passes this
                // test; the AP box is checked before the STA box.
                if (password.TextLength > 0 && password.TextLength < 8)
                {
                    return Alert(alerts, Resources.Communications_wifi_password_length);
                }
            }

            ModbusConfig modbus = FormMain.configuration.modbus;
            modbus.slave_id = (byte)numeric_slave_id.Value;
            modbus.gateway = combo_gateway.SelectedIndex;
            modbus.tcp_port = (int)numeric_tcp_port.Value;

            WifiAPConfig ap = FormMain.configuration.wifi_ap;
            ap.enabled = check_ap_enabled.Checked;
            ap.hide_ssid = check_ap_hide_ssid.Checked;
            ap.ssid = text_ap_ssid.Text;
            ap.password = text_ap_password.Text;

            WifiSTAConfig sta = FormMain.configuration.wifi_sta;
            sta.enabled = check_sta_enabled.Checked;
            sta.ethernet = check_sta_ethernet.Checked;
            sta.ssid = text_sta_ssid.Text;
            sta.password = text_sta_password.Text;
            sta.use_static_ip = check_sta_static_ip.Checked;
            sta.ip = text_sta_ip.Text;
            sta.subnet = text_sta_subnet.Text;
            sta.gateway = text_sta_gateway.Text;

            SerialConfig serial = FormMain.configuration.serial;
            serial.baud_rate_0 = combo_baud_rate_0.SelectedIndex;
            serial.parity_0 = combo_parity_0.SelectedIndex;
            serial.baud_rate_1 = combo_baud_rate_1.SelectedIndex;
            serial.parity_1 = combo_parity_1.SelectedIndex;
            return true;
        }

        public void ConfigToUI_Modem_BT_NTP()
        {
            ModemConfig modem = FormMain.configuration.modem;
            check_modem_data.Checked = modem.use_data;
            check_modem_sms.Checked = modem.use_sms;
            check_modem_gps.Checked = modem.use_gps;
            check_modem_on_at_startup.Checked = modem.on_at_startup;
            combo_network.SelectedIndex = modem.network;
            // -1 means no PIN.
            text_modem_pin.Text = modem.pin < 0 ? "" : modem.pin.ToString("D4");
            text_apn.Text = modem.apn;
            text_modem_user.Text = modem.user;
            text_modem_password.Text = modem.password;
            numeric_lte_bands.Value = modem.lte_bands;
            check_accept_connections.Checked = modem.accept_connections;

            BluetoothConfig bluetooth = FormMain.configuration.bluetooth;
            // bluetooth.enabled packs classic into bit 0 and BLE into bit 1, the same layout
            // UIToConfig_Modem_BT_NTP writes.
            check_bt_classic.Checked = FormMain.Bit(bluetooth.enabled, 0);
            check_bt_ble.Checked = FormMain.Bit(bluetooth.enabled, 1);
            text_bt_name.Text = bluetooth.name;
            // D6 pads, so a passkey of 1234 shows as "001234" and passes the six-digit length test
            // on the way back.
            text_bt_pin.Text = bluetooth.pin.ToString("D6");

            NTPConfig ntp = FormMain.configuration.ntp;
            // Array.IndexOf turns the stored interface code into its combo position.
            combo_ntp_iface.SelectedIndex = Array.IndexOf(ntp_ifaces, ntp.iface);
            text_ntp_server.Text = ntp.server;
            numeric_timezone.Value = ntp.timezone;
        }

        public bool UIToConfig_Modem_BT_NTP(bool alerts)
        {
            // pin stays -1 when the box is empty. NumberStyles.None accepts digits only, with no
            // sign or spaces. So "0123" gives 123, while "12a4" or "123" is rejected.
            short pin = -1;
            if (text_modem_pin.TextLength > 0 && !(text_modem_pin.TextLength == 4 && short.TryParse(text_modem_pin.Text, NumberStyles.None, CultureInfo.InvariantCulture, out pin)))
            {
                return Alert(alerts, Resources.Communications_wrong_modem_pin);
            }
            // Bluetooth passkeys have 6 digits.
            uint bt_pin;
            // Lengths below 6 get their own message. A longer entry such as "1234567" parses but
            // is then rejected as above 999999, while "000123" is accepted as 123.
            if (text_bt_pin.TextLength < 6)
            {
                return Alert(alerts, Resources.Communications_ble_pin_too_short);
            }
            if (!uint.TryParse(text_bt_pin.Text, NumberStyles.None, CultureInfo.InvariantCulture, out bt_pin) || bt_pin > 999999)
            {
                return Alert(alerts, Resources.Communications_wrong_ble_pin);
            }

            // All checks are done above, so the modem, Bluetooth and NTP sections are written
            // together or not at all.
            ModemConfig modem = FormMain.configuration.modem;
            modem.use_data = check_modem_data.Checked;
            modem.use_sms = check_modem_sms.Checked;
            modem.use_gps = check_modem_gps.Checked;
            modem.on_at_startup = check_modem_on_at_startup.Checked;
            modem.network = combo_network.SelectedIndex;
            modem.pin = pin;
            modem.apn = text_apn.Text;
            modem.user = text_modem_user.Text;
            modem.password = text_modem_password.Text;
            modem.lte_bands = (int)numeric_lte_bands.Value;
            modem.accept_connections = check_accept_connections.Checked;

            BluetoothConfig bluetooth = FormMain.configuration.bluetooth;
            // Both boxes checked give 3, classic only gives 1 and BLE only gives 2.
            bluetooth.enabled = (byte)((check_bt_classic.Checked ? 1 : 0) | (check_bt_ble.Checked ? 2 : 0));
            bluetooth.name = text_bt_name.Text;
            bluetooth.pin = bt_pin;

            NTPConfig ntp = FormMain.configuration.ntp;
            // The selected combo position maps back to the interface code through the same table
            // used when loading.
            ntp.iface = ntp_ifaces[combo_ntp_iface.SelectedIndex];
            ntp.server = text_ntp_server.Text;
            ntp.timezone = (sbyte)numeric_timezone.Value;
            return true;
        }

        public void ConfigToUI_MQTT()
        {
            MQTTConfig mqtt = FormMain.configuration.mqtt;
            // The MQTT interface is stored as the combo index itself, not looked up in ntp_ifaces.
            combo_mqtt_iface.SelectedIndex = mqtt.iface;
            combo_mqtt_format.SelectedIndex = mqtt.format;
            text_uri.Text = mqtt.uri;
            text_client_id.Text = mqtt.client_id;
            text_mqtt_user.Text = mqtt.user;
            text_mqtt_password.Text = mqtt.password;
            text_telemetry_topic.Text = mqtt.telemetry_topic;
            text_attribute_topic.Text = mqtt.attribute_topic;
            text_rpc_topic.Text = mqtt.rpc_topic;
            numeric_watchdog.Value = mqtt.wachdog;
            text_certificate.Text = mqtt.certificate;
        }

        /// <summary>
        /// Has no checks and returns true in every case, so its Apply button always raises
        /// apply_mqtt.
        /// </summary>
        public bool UIToConfig_MQTT(bool alerts)
        {
            MQTTConfig mqtt = FormMain.configuration.mqtt;
            // The byte casts assume the combo indices fit the config's byte fields.
            mqtt.iface = (byte)combo_mqtt_iface.SelectedIndex;
            mqtt.format = (byte)combo_mqtt_format.SelectedIndex;
            mqtt.uri = text_uri.Text;
            mqtt.client_id = text_client_id.Text;
            mqtt.user = text_mqtt_user.Text;
            mqtt.password = text_mqtt_password.Text;
            mqtt.telemetry_topic = text_telemetry_topic.Text;
            mqtt.attribute_topic = text_attribute_topic.Text;
            mqtt.rpc_topic = text_rpc_topic.Text;
            mqtt.wachdog = (ushort)numeric_watchdog.Value;
            mqtt.certificate = text_certificate.Text;
            return true;
        }

        public void ConfigToUI_Lora()
        {
            // Keys and addresses are copied as text, with no format or length check in either
            // direction.
            LoraConfig lora = FormMain.configuration.lora;
            numeric_lora_txpwr.Value = lora.txpwr;
            numeric_lora_dr.Value = lora.dr;
            check_lora_adr.Checked = lora.adr;
            check_lora_on_at_startup.Checked = lora.on_at_startup;
            combo_lora_band.SelectedIndex = lora.band;
            numeric_lora_mask.Value = lora.mask;
            combo_lora_mode.SelectedIndex = lora.mode;
            combo_lora_class.SelectedIndex = lora.conectionClass;
            check_lora_confirm.Checked = lora.confirm;
            text_devaddr.Text = lora.devaddr;
            text_appeui.Text = lora.appeui;
            text_nwkskey.Text = lora.nwkskey;
            text_appskey.Text = lora.appskey;
            text_appkey.Text = lora.appkey;
        }

        /// <summary>
        /// Like UIToConfig_MQTT, it has no checks and always returns true.
        /// </summary>
        public bool UIToConfig_Lora(bool alerts)
        {
            LoraConfig lora = FormMain.configuration.lora;
            lora.txpwr = (int)numeric_lora_txpwr.Value;
            lora.dr = (int)numeric_lora_dr.Value;
            lora.adr = check_lora_adr.Checked;
            lora.on_at_startup = check_lora_on_at_startup.Checked;
            lora.band = combo_lora_band.SelectedIndex;
            lora.mask = (int)numeric_lora_mask.Value;
            lora.mode = combo_lora_mode.SelectedIndex;
            lora.conectionClass = combo_lora_class.SelectedIndex;
            lora.confirm = check_lora_confirm.Checked;
            lora.devaddr = text_devaddr.Text;
            lora.appeui = text_appeui.Text;
            lora.nwkskey = text_nwkskey.Text;
            lora.appskey = text_appskey.Text;
            lora.appkey = text_appkey.Text;
            return true;
        }

        /// <summary>
        /// Shows message as an error when alerts is set; always returns false.
        /// </summary>
        private static bool Alert(bool alerts, string message)
        {
            // Passing alerts as false lets a caller validate without any dialog and read only the
            // false result.
            if (alerts)
            {
                MessageBox.Show(message, Resources.Global_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Polling is requested only while online and while the MQTT tab is the selected one;
            // leaving the tab or going offline turns it off.
            window_mqtt_visible = online && tabs.SelectedTab == page_mqtt;
        }

        private void CheckStaticIP_CheckedChanged(object sender, EventArgs e)
        {
            // The three address boxes are editable only while static IP is checked; their text is
            // still written back when it is unchecked.
            text_sta_ip.Enabled = text_sta_subnet.Enabled = text_sta_gateway.Enabled = check_sta_static_ip.Checked;
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            // Raises every page's reload at once; nothing is read here, the flags only mark the
            // work as pending.
            update_communications = update_modem_bt_ntp = update_mqtt = update_lora = true;
        }

        private void ButtonLoadCertificate_Click(object sender, EventArgs e)
        {
            // The file is read whole as text into the box; it reaches mqtt.certificate only when
            // UIToConfig_MQTT runs.
            OpenFileDialog dialog = new OpenFileDialog() { Title = Resources.Communications_select_certificate };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                text_certificate.Text = File.ReadAllText(dialog.FileName);
            }
        }

        // Each Apply stores its page's values; the flag is raised only when they are valid.
        private void ButtonApplyModbus_Click(object sender, EventArgs e)
        {
            // The Modbus, Wi-Fi AP, Wi-Fi STA and serial buttons all call the same method.
            // Pressing any one stores all four sections but raises only its own flag, and a short
            // Wi-Fi password also blocks the Modbus and serial Apply.
            apply_modbus |= UIToConfig_Communications(true);
        }

        private void ButtonApplyWifiAp_Click(object sender, EventArgs e)
        {
            apply_wifi_ap |= UIToConfig_Communications(true);
        }

        private void ButtonApplyWifiSta_Click(object sender, EventArgs e)
        {
            apply_wifi_sta |= UIToConfig_Communications(true);
        }

        private void ButtonApplySerial_Click(object sender, EventArgs e)
        {
            apply_serial |= UIToConfig_Communications(true);
        }

        private void ButtonApplyModem_Click(object sender, EventArgs e)
        {
            // The modem, Bluetooth and NTP buttons share UIToConfig_Modem_BT_NTP, so a bad modem
            // PIN or passkey stops all three, and a success stores all three sections.
            apply_modem |= UIToConfig_Modem_BT_NTP(true);
        }

        private void ButtonApplyBt_Click(object sender, EventArgs e)
        {
            apply_bt |= UIToConfig_Modem_BT_NTP(true);
        }

        private void ButtonApplyNtp_Click(object sender, EventArgs e)
        {
            apply_ntp |= UIToConfig_Modem_BT_NTP(true);
        }

        private void ButtonApplyMqtt_Click(object sender, EventArgs e)
        {
            // Always raises the flag, since UIToConfig_MQTT cannot fail.
            apply_mqtt |= UIToConfig_MQTT(true);
        }

        private void ButtonApplyLora_Click(object sender, EventArgs e)
        {
            // Always raises the flag, since UIToConfig_Lora cannot fail.
            apply_lora |= UIToConfig_Lora(true);
        }
    }
}
