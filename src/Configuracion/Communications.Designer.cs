namespace Configuracion
{
    partial class Communications
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Communications));
            this.tabs = new System.Windows.Forms.TabControl();
            this.page_modbus = new System.Windows.Forms.TabPage();
            this.page_wifi = new System.Windows.Forms.TabPage();
            this.page_modem = new System.Windows.Forms.TabPage();
            this.page_bluetooth_ntp = new System.Windows.Forms.TabPage();
            this.page_mqtt = new System.Windows.Forms.TabPage();
            this.page_lora = new System.Windows.Forms.TabPage();
            this.button_update = new System.Windows.Forms.Button();
            this.group_modbus = new System.Windows.Forms.GroupBox();
            this.label_slave_id = new System.Windows.Forms.Label();
            this.numeric_slave_id = new System.Windows.Forms.NumericUpDown();
            this.label_gateway = new System.Windows.Forms.Label();
            this.combo_gateway = new System.Windows.Forms.ComboBox();
            this.label_tcp_port = new System.Windows.Forms.Label();
            this.numeric_tcp_port = new System.Windows.Forms.NumericUpDown();
            this.button_apply_modbus = new System.Windows.Forms.Button();
            this.group_serial = new System.Windows.Forms.GroupBox();
            this.label_port_0 = new System.Windows.Forms.Label();
            this.combo_baud_rate_0 = new System.Windows.Forms.ComboBox();
            this.combo_parity_0 = new System.Windows.Forms.ComboBox();
            this.label_port_1 = new System.Windows.Forms.Label();
            this.combo_baud_rate_1 = new System.Windows.Forms.ComboBox();
            this.combo_parity_1 = new System.Windows.Forms.ComboBox();
            this.button_apply_serial = new System.Windows.Forms.Button();
            this.group_wifi_ap = new System.Windows.Forms.GroupBox();
            this.check_ap_enabled = new System.Windows.Forms.CheckBox();
            this.check_ap_hide_ssid = new System.Windows.Forms.CheckBox();
            this.label_ap_ssid = new System.Windows.Forms.Label();
            this.text_ap_ssid = new System.Windows.Forms.TextBox();
            this.label_ap_password = new System.Windows.Forms.Label();
            this.text_ap_password = new System.Windows.Forms.TextBox();
            this.button_apply_wifi_ap = new System.Windows.Forms.Button();
            this.group_wifi_sta = new System.Windows.Forms.GroupBox();
            this.check_sta_enabled = new System.Windows.Forms.CheckBox();
            this.check_sta_ethernet = new System.Windows.Forms.CheckBox();
            this.label_sta_ssid = new System.Windows.Forms.Label();
            this.text_sta_ssid = new System.Windows.Forms.TextBox();
            this.label_sta_password = new System.Windows.Forms.Label();
            this.text_sta_password = new System.Windows.Forms.TextBox();
            this.check_sta_static_ip = new System.Windows.Forms.CheckBox();
            this.label_sta_ip = new System.Windows.Forms.Label();
            this.text_sta_ip = new System.Windows.Forms.TextBox();
            this.label_sta_subnet = new System.Windows.Forms.Label();
            this.text_sta_subnet = new System.Windows.Forms.TextBox();
            this.label_sta_gateway = new System.Windows.Forms.Label();
            this.text_sta_gateway = new System.Windows.Forms.TextBox();
            this.button_apply_wifi_sta = new System.Windows.Forms.Button();
            this.group_modem = new System.Windows.Forms.GroupBox();
            this.check_modem_data = new System.Windows.Forms.CheckBox();
            this.check_modem_sms = new System.Windows.Forms.CheckBox();
            this.check_modem_gps = new System.Windows.Forms.CheckBox();
            this.check_modem_on_at_startup = new System.Windows.Forms.CheckBox();
            this.label_network = new System.Windows.Forms.Label();
            this.combo_network = new System.Windows.Forms.ComboBox();
            this.label_modem_pin = new System.Windows.Forms.Label();
            this.text_modem_pin = new System.Windows.Forms.TextBox();
            this.label_apn = new System.Windows.Forms.Label();
            this.text_apn = new System.Windows.Forms.TextBox();
            this.label_modem_user = new System.Windows.Forms.Label();
            this.text_modem_user = new System.Windows.Forms.TextBox();
            this.label_modem_password = new System.Windows.Forms.Label();
            this.text_modem_password = new System.Windows.Forms.TextBox();
            this.label_lte_bands = new System.Windows.Forms.Label();
            this.numeric_lte_bands = new System.Windows.Forms.NumericUpDown();
            this.check_accept_connections = new System.Windows.Forms.CheckBox();
            this.button_apply_modem = new System.Windows.Forms.Button();
            this.group_bluetooth = new System.Windows.Forms.GroupBox();
            this.check_bt_classic = new System.Windows.Forms.CheckBox();
            this.check_bt_ble = new System.Windows.Forms.CheckBox();
            this.label_bt_name = new System.Windows.Forms.Label();
            this.text_bt_name = new System.Windows.Forms.TextBox();
            this.label_bt_pin = new System.Windows.Forms.Label();
            this.text_bt_pin = new System.Windows.Forms.TextBox();
            this.button_apply_bt = new System.Windows.Forms.Button();
            this.group_ntp = new System.Windows.Forms.GroupBox();
            this.label_ntp_iface = new System.Windows.Forms.Label();
            this.combo_ntp_iface = new System.Windows.Forms.ComboBox();
            this.label_ntp_server = new System.Windows.Forms.Label();
            this.text_ntp_server = new System.Windows.Forms.TextBox();
            this.label_timezone = new System.Windows.Forms.Label();
            this.numeric_timezone = new System.Windows.Forms.NumericUpDown();
            this.button_apply_ntp = new System.Windows.Forms.Button();
            this.group_mqtt = new System.Windows.Forms.GroupBox();
            this.label_mqtt_iface = new System.Windows.Forms.Label();
            this.combo_mqtt_iface = new System.Windows.Forms.ComboBox();
            this.label_mqtt_format = new System.Windows.Forms.Label();
            this.combo_mqtt_format = new System.Windows.Forms.ComboBox();
            this.label_uri = new System.Windows.Forms.Label();
            this.text_uri = new System.Windows.Forms.TextBox();
            this.label_client_id = new System.Windows.Forms.Label();
            this.text_client_id = new System.Windows.Forms.TextBox();
            this.label_mqtt_user = new System.Windows.Forms.Label();
            this.text_mqtt_user = new System.Windows.Forms.TextBox();
            this.label_mqtt_password = new System.Windows.Forms.Label();
            this.text_mqtt_password = new System.Windows.Forms.TextBox();
            this.label_telemetry_topic = new System.Windows.Forms.Label();
            this.text_telemetry_topic = new System.Windows.Forms.TextBox();
            this.label_attribute_topic = new System.Windows.Forms.Label();
            this.text_attribute_topic = new System.Windows.Forms.TextBox();
            this.label_rpc_topic = new System.Windows.Forms.Label();
            this.text_rpc_topic = new System.Windows.Forms.TextBox();
            this.label_watchdog = new System.Windows.Forms.Label();
            this.numeric_watchdog = new System.Windows.Forms.NumericUpDown();
            this.label_status = new System.Windows.Forms.Label();
            this.label_mqtt_status = new System.Windows.Forms.Label();
            this.label_certificate = new System.Windows.Forms.Label();
            this.button_load_certificate = new System.Windows.Forms.Button();
            this.text_certificate = new System.Windows.Forms.TextBox();
            this.button_apply_mqtt = new System.Windows.Forms.Button();
            this.group_lora = new System.Windows.Forms.GroupBox();
            this.label_lora_txpwr = new System.Windows.Forms.Label();
            this.numeric_lora_txpwr = new System.Windows.Forms.NumericUpDown();
            this.label_lora_dr = new System.Windows.Forms.Label();
            this.numeric_lora_dr = new System.Windows.Forms.NumericUpDown();
            this.label_lora_band = new System.Windows.Forms.Label();
            this.combo_lora_band = new System.Windows.Forms.ComboBox();
            this.label_lora_mask = new System.Windows.Forms.Label();
            this.numeric_lora_mask = new System.Windows.Forms.NumericUpDown();
            this.label_lora_mode = new System.Windows.Forms.Label();
            this.combo_lora_mode = new System.Windows.Forms.ComboBox();
            this.label_lora_class = new System.Windows.Forms.Label();
            this.combo_lora_class = new System.Windows.Forms.ComboBox();
            this.check_lora_adr = new System.Windows.Forms.CheckBox();
            this.check_lora_confirm = new System.Windows.Forms.CheckBox();
            this.check_lora_on_at_startup = new System.Windows.Forms.CheckBox();
            this.label_devaddr = new System.Windows.Forms.Label();
            this.text_devaddr = new System.Windows.Forms.TextBox();
            this.label_appeui = new System.Windows.Forms.Label();
            this.text_appeui = new System.Windows.Forms.TextBox();
            this.label_nwkskey = new System.Windows.Forms.Label();
            this.text_nwkskey = new System.Windows.Forms.TextBox();
            this.label_appskey = new System.Windows.Forms.Label();
            this.text_appskey = new System.Windows.Forms.TextBox();
            this.label_appkey = new System.Windows.Forms.Label();
            this.text_appkey = new System.Windows.Forms.TextBox();
            this.button_apply_lora = new System.Windows.Forms.Button();
            this.tabs.SuspendLayout();
            this.page_modbus.SuspendLayout();
            this.page_wifi.SuspendLayout();
            this.page_modem.SuspendLayout();
            this.page_bluetooth_ntp.SuspendLayout();
            this.page_mqtt.SuspendLayout();
            this.page_lora.SuspendLayout();
            this.group_modbus.SuspendLayout();
            this.group_serial.SuspendLayout();
            this.group_wifi_ap.SuspendLayout();
            this.group_wifi_sta.SuspendLayout();
            this.group_modem.SuspendLayout();
            this.group_bluetooth.SuspendLayout();
            this.group_ntp.SuspendLayout();
            this.group_mqtt.SuspendLayout();
            this.group_lora.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_slave_id)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_tcp_port)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lte_bands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_timezone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_watchdog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lora_txpwr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lora_dr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lora_mask)).BeginInit();
            this.SuspendLayout();
            // 
            // tabs
            // 
            resources.ApplyResources(this.tabs, "tabs");
            this.tabs.Controls.Add(this.page_modbus);
            this.tabs.Controls.Add(this.page_wifi);
            this.tabs.Controls.Add(this.page_modem);
            this.tabs.Controls.Add(this.page_bluetooth_ntp);
            this.tabs.Controls.Add(this.page_mqtt);
            this.tabs.Controls.Add(this.page_lora);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndexChanged += new System.EventHandler(this.Tabs_SelectedIndexChanged);
            // 
            // page_modbus
            // 
            resources.ApplyResources(this.page_modbus, "page_modbus");
            this.page_modbus.Controls.Add(this.group_modbus);
            this.page_modbus.Controls.Add(this.group_serial);
            this.page_modbus.UseVisualStyleBackColor = true;
            this.page_modbus.Name = "page_modbus";
            // 
            // page_wifi
            // 
            resources.ApplyResources(this.page_wifi, "page_wifi");
            this.page_wifi.Controls.Add(this.group_wifi_ap);
            this.page_wifi.Controls.Add(this.group_wifi_sta);
            this.page_wifi.UseVisualStyleBackColor = true;
            this.page_wifi.Name = "page_wifi";
            // 
            // page_modem
            // 
            resources.ApplyResources(this.page_modem, "page_modem");
            this.page_modem.Controls.Add(this.group_modem);
            this.page_modem.UseVisualStyleBackColor = true;
            this.page_modem.Name = "page_modem";
            // 
            // page_bluetooth_ntp
            // 
            resources.ApplyResources(this.page_bluetooth_ntp, "page_bluetooth_ntp");
            this.page_bluetooth_ntp.Controls.Add(this.group_bluetooth);
            this.page_bluetooth_ntp.Controls.Add(this.group_ntp);
            this.page_bluetooth_ntp.UseVisualStyleBackColor = true;
            this.page_bluetooth_ntp.Name = "page_bluetooth_ntp";
            // 
            // page_mqtt
            // 
            resources.ApplyResources(this.page_mqtt, "page_mqtt");
            this.page_mqtt.Controls.Add(this.group_mqtt);
            this.page_mqtt.UseVisualStyleBackColor = true;
            this.page_mqtt.Name = "page_mqtt";
            // 
            // page_lora
            // 
            resources.ApplyResources(this.page_lora, "page_lora");
            this.page_lora.Controls.Add(this.group_lora);
            this.page_lora.UseVisualStyleBackColor = true;
            this.page_lora.Name = "page_lora";
            // 
            // button_update
            // 
            resources.ApplyResources(this.button_update, "button_update");
            this.button_update.UseVisualStyleBackColor = true;
            this.button_update.Name = "button_update";
            this.button_update.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // group_modbus
            // 
            resources.ApplyResources(this.group_modbus, "group_modbus");
            this.group_modbus.Controls.Add(this.label_slave_id);
            this.group_modbus.Controls.Add(this.numeric_slave_id);
            this.group_modbus.Controls.Add(this.label_gateway);
            this.group_modbus.Controls.Add(this.combo_gateway);
            this.group_modbus.Controls.Add(this.label_tcp_port);
            this.group_modbus.Controls.Add(this.numeric_tcp_port);
            this.group_modbus.Controls.Add(this.button_apply_modbus);
            this.group_modbus.TabStop = false;
            this.group_modbus.Name = "group_modbus";
            // 
            // label_slave_id
            // 
            resources.ApplyResources(this.label_slave_id, "label_slave_id");
            this.label_slave_id.Name = "label_slave_id";
            // 
            // numeric_slave_id
            // 
            resources.ApplyResources(this.numeric_slave_id, "numeric_slave_id");
            this.numeric_slave_id.Maximum = new decimal(new int[] {
            247,
            0,
            0,
            0});
            this.numeric_slave_id.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numeric_slave_id.Name = "numeric_slave_id";
            // 
            // label_gateway
            // 
            resources.ApplyResources(this.label_gateway, "label_gateway");
            this.label_gateway.Name = "label_gateway";
            // 
            // combo_gateway
            // 
            resources.ApplyResources(this.combo_gateway, "combo_gateway");
            this.combo_gateway.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_gateway.Items.AddRange(new object[] {
            resources.GetString("combo_gateway.Items"),
            resources.GetString("combo_gateway.Items1"),
            resources.GetString("combo_gateway.Items2")});
            this.combo_gateway.Name = "combo_gateway";
            // 
            // label_tcp_port
            // 
            resources.ApplyResources(this.label_tcp_port, "label_tcp_port");
            this.label_tcp_port.Name = "label_tcp_port";
            // 
            // numeric_tcp_port
            // 
            resources.ApplyResources(this.numeric_tcp_port, "numeric_tcp_port");
            this.numeric_tcp_port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numeric_tcp_port.Name = "numeric_tcp_port";
            // 
            // button_apply_modbus
            // 
            resources.ApplyResources(this.button_apply_modbus, "button_apply_modbus");
            this.button_apply_modbus.UseVisualStyleBackColor = true;
            this.button_apply_modbus.Name = "button_apply_modbus";
            this.button_apply_modbus.Click += new System.EventHandler(this.ButtonApplyModbus_Click);
            // 
            // group_serial
            // 
            resources.ApplyResources(this.group_serial, "group_serial");
            this.group_serial.Controls.Add(this.label_port_0);
            this.group_serial.Controls.Add(this.combo_baud_rate_0);
            this.group_serial.Controls.Add(this.combo_parity_0);
            this.group_serial.Controls.Add(this.label_port_1);
            this.group_serial.Controls.Add(this.combo_baud_rate_1);
            this.group_serial.Controls.Add(this.combo_parity_1);
            this.group_serial.Controls.Add(this.button_apply_serial);
            this.group_serial.TabStop = false;
            this.group_serial.Name = "group_serial";
            // 
            // label_port_0
            // 
            resources.ApplyResources(this.label_port_0, "label_port_0");
            this.label_port_0.Name = "label_port_0";
            // 
            // combo_baud_rate_0
            // 
            resources.ApplyResources(this.combo_baud_rate_0, "combo_baud_rate_0");
            this.combo_baud_rate_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_baud_rate_0.Name = "combo_baud_rate_0";
            // 
            // combo_parity_0
            // 
            resources.ApplyResources(this.combo_parity_0, "combo_parity_0");
            this.combo_parity_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_parity_0.Name = "combo_parity_0";
            // 
            // label_port_1
            // 
            resources.ApplyResources(this.label_port_1, "label_port_1");
            this.label_port_1.Name = "label_port_1";
            // 
            // combo_baud_rate_1
            // 
            resources.ApplyResources(this.combo_baud_rate_1, "combo_baud_rate_1");
            this.combo_baud_rate_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_baud_rate_1.Name = "combo_baud_rate_1";
            // 
            // combo_parity_1
            // 
            resources.ApplyResources(this.combo_parity_1, "combo_parity_1");
            this.combo_parity_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_parity_1.Name = "combo_parity_1";
            // 
            // button_apply_serial
            // 
            resources.ApplyResources(this.button_apply_serial, "button_apply_serial");
            this.button_apply_serial.UseVisualStyleBackColor = true;
            this.button_apply_serial.Name = "button_apply_serial";
            this.button_apply_serial.Click += new System.EventHandler(this.ButtonApplySerial_Click);
            // 
            // group_wifi_ap
            // 
            resources.ApplyResources(this.group_wifi_ap, "group_wifi_ap");
            this.group_wifi_ap.Controls.Add(this.check_ap_enabled);
            this.group_wifi_ap.Controls.Add(this.check_ap_hide_ssid);
            this.group_wifi_ap.Controls.Add(this.label_ap_ssid);
            this.group_wifi_ap.Controls.Add(this.text_ap_ssid);
            this.group_wifi_ap.Controls.Add(this.label_ap_password);
            this.group_wifi_ap.Controls.Add(this.text_ap_password);
            this.group_wifi_ap.Controls.Add(this.button_apply_wifi_ap);
            this.group_wifi_ap.TabStop = false;
            this.group_wifi_ap.Name = "group_wifi_ap";
            // 
            // check_ap_enabled
            // 
            resources.ApplyResources(this.check_ap_enabled, "check_ap_enabled");
            this.check_ap_enabled.UseVisualStyleBackColor = true;
            this.check_ap_enabled.Name = "check_ap_enabled";
            // 
            // check_ap_hide_ssid
            // 
            resources.ApplyResources(this.check_ap_hide_ssid, "check_ap_hide_ssid");
            this.check_ap_hide_ssid.UseVisualStyleBackColor = true;
            this.check_ap_hide_ssid.Name = "check_ap_hide_ssid";
            // 
            // label_ap_ssid
            // 
            resources.ApplyResources(this.label_ap_ssid, "label_ap_ssid");
            this.label_ap_ssid.Name = "label_ap_ssid";
            // 
            // text_ap_ssid
            // 
            resources.ApplyResources(this.text_ap_ssid, "text_ap_ssid");
            this.text_ap_ssid.MaxLength = 31;
            this.text_ap_ssid.Name = "text_ap_ssid";
            // 
            // label_ap_password
            // 
            resources.ApplyResources(this.label_ap_password, "label_ap_password");
            this.label_ap_password.Name = "label_ap_password";
            // 
            // text_ap_password
            // 
            resources.ApplyResources(this.text_ap_password, "text_ap_password");
            this.text_ap_password.MaxLength = 31;
            this.text_ap_password.Name = "text_ap_password";
            // 
            // button_apply_wifi_ap
            // 
            resources.ApplyResources(this.button_apply_wifi_ap, "button_apply_wifi_ap");
            this.button_apply_wifi_ap.UseVisualStyleBackColor = true;
            this.button_apply_wifi_ap.Name = "button_apply_wifi_ap";
            this.button_apply_wifi_ap.Click += new System.EventHandler(this.ButtonApplyWifiAp_Click);
            // 
            // group_wifi_sta
            // 
            resources.ApplyResources(this.group_wifi_sta, "group_wifi_sta");
            this.group_wifi_sta.Controls.Add(this.check_sta_enabled);
            this.group_wifi_sta.Controls.Add(this.check_sta_ethernet);
            this.group_wifi_sta.Controls.Add(this.label_sta_ssid);
            this.group_wifi_sta.Controls.Add(this.text_sta_ssid);
            this.group_wifi_sta.Controls.Add(this.label_sta_password);
            this.group_wifi_sta.Controls.Add(this.text_sta_password);
            this.group_wifi_sta.Controls.Add(this.check_sta_static_ip);
            this.group_wifi_sta.Controls.Add(this.label_sta_ip);
            this.group_wifi_sta.Controls.Add(this.text_sta_ip);
            this.group_wifi_sta.Controls.Add(this.label_sta_subnet);
            this.group_wifi_sta.Controls.Add(this.text_sta_subnet);
            this.group_wifi_sta.Controls.Add(this.label_sta_gateway);
            this.group_wifi_sta.Controls.Add(this.text_sta_gateway);
            this.group_wifi_sta.Controls.Add(this.button_apply_wifi_sta);
            this.group_wifi_sta.TabStop = false;
            this.group_wifi_sta.Name = "group_wifi_sta";
            // 
            // check_sta_enabled
            // 
            resources.ApplyResources(this.check_sta_enabled, "check_sta_enabled");
            this.check_sta_enabled.UseVisualStyleBackColor = true;
            this.check_sta_enabled.Name = "check_sta_enabled";
            // 
            // check_sta_ethernet
            // 
            resources.ApplyResources(this.check_sta_ethernet, "check_sta_ethernet");
            this.check_sta_ethernet.UseVisualStyleBackColor = true;
            this.check_sta_ethernet.Name = "check_sta_ethernet";
            // 
            // label_sta_ssid
            // 
            resources.ApplyResources(this.label_sta_ssid, "label_sta_ssid");
            this.label_sta_ssid.Name = "label_sta_ssid";
            // 
            // text_sta_ssid
            // 
            resources.ApplyResources(this.text_sta_ssid, "text_sta_ssid");
            this.text_sta_ssid.MaxLength = 31;
            this.text_sta_ssid.Name = "text_sta_ssid";
            // 
            // label_sta_password
            // 
            resources.ApplyResources(this.label_sta_password, "label_sta_password");
            this.label_sta_password.Name = "label_sta_password";
            // 
            // text_sta_password
            // 
            resources.ApplyResources(this.text_sta_password, "text_sta_password");
            this.text_sta_password.MaxLength = 31;
            this.text_sta_password.Name = "text_sta_password";
            // 
            // check_sta_static_ip
            // 
            resources.ApplyResources(this.check_sta_static_ip, "check_sta_static_ip");
            this.check_sta_static_ip.UseVisualStyleBackColor = true;
            this.check_sta_static_ip.Name = "check_sta_static_ip";
            this.check_sta_static_ip.CheckedChanged += new System.EventHandler(this.CheckStaticIP_CheckedChanged);
            // 
            // label_sta_ip
            // 
            resources.ApplyResources(this.label_sta_ip, "label_sta_ip");
            this.label_sta_ip.Name = "label_sta_ip";
            // 
            // text_sta_ip
            // 
            resources.ApplyResources(this.text_sta_ip, "text_sta_ip");
            this.text_sta_ip.MaxLength = 15;
            this.text_sta_ip.Enabled = false;
            this.text_sta_ip.Name = "text_sta_ip";
            // 
            // label_sta_subnet
            // 
            resources.ApplyResources(this.label_sta_subnet, "label_sta_subnet");
            this.label_sta_subnet.Name = "label_sta_subnet";
            // 
            // text_sta_subnet
            // 
            resources.ApplyResources(this.text_sta_subnet, "text_sta_subnet");
            this.text_sta_subnet.MaxLength = 15;
            this.text_sta_subnet.Enabled = false;
            this.text_sta_subnet.Name = "text_sta_subnet";
            // 
            // label_sta_gateway
            // 
            resources.ApplyResources(this.label_sta_gateway, "label_sta_gateway");
            this.label_sta_gateway.Name = "label_sta_gateway";
            // 
            // text_sta_gateway
            // 
            resources.ApplyResources(this.text_sta_gateway, "text_sta_gateway");
            this.text_sta_gateway.MaxLength = 15;
            this.text_sta_gateway.Enabled = false;
            this.text_sta_gateway.Name = "text_sta_gateway";
            // 
            // button_apply_wifi_sta
            // 
            resources.ApplyResources(this.button_apply_wifi_sta, "button_apply_wifi_sta");
            this.button_apply_wifi_sta.UseVisualStyleBackColor = true;
            this.button_apply_wifi_sta.Name = "button_apply_wifi_sta";
            this.button_apply_wifi_sta.Click += new System.EventHandler(this.ButtonApplyWifiSta_Click);
            // 
            // group_modem
            // 
            resources.ApplyResources(this.group_modem, "group_modem");
            this.group_modem.Controls.Add(this.check_modem_data);
            this.group_modem.Controls.Add(this.check_modem_sms);
            this.group_modem.Controls.Add(this.check_modem_gps);
            this.group_modem.Controls.Add(this.check_modem_on_at_startup);
            this.group_modem.Controls.Add(this.label_network);
            this.group_modem.Controls.Add(this.combo_network);
            this.group_modem.Controls.Add(this.label_modem_pin);
            this.group_modem.Controls.Add(this.text_modem_pin);
            this.group_modem.Controls.Add(this.label_apn);
            this.group_modem.Controls.Add(this.text_apn);
            this.group_modem.Controls.Add(this.label_modem_user);
            this.group_modem.Controls.Add(this.text_modem_user);
            this.group_modem.Controls.Add(this.label_modem_password);
            this.group_modem.Controls.Add(this.text_modem_password);
            this.group_modem.Controls.Add(this.label_lte_bands);
            this.group_modem.Controls.Add(this.numeric_lte_bands);
            this.group_modem.Controls.Add(this.check_accept_connections);
            this.group_modem.Controls.Add(this.button_apply_modem);
            this.group_modem.TabStop = false;
            this.group_modem.Name = "group_modem";
            // 
            // check_modem_data
            // 
            resources.ApplyResources(this.check_modem_data, "check_modem_data");
            this.check_modem_data.UseVisualStyleBackColor = true;
            this.check_modem_data.Name = "check_modem_data";
            // 
            // check_modem_sms
            // 
            resources.ApplyResources(this.check_modem_sms, "check_modem_sms");
            this.check_modem_sms.UseVisualStyleBackColor = true;
            this.check_modem_sms.Name = "check_modem_sms";
            // 
            // check_modem_gps
            // 
            resources.ApplyResources(this.check_modem_gps, "check_modem_gps");
            this.check_modem_gps.UseVisualStyleBackColor = true;
            this.check_modem_gps.Name = "check_modem_gps";
            // 
            // check_modem_on_at_startup
            // 
            resources.ApplyResources(this.check_modem_on_at_startup, "check_modem_on_at_startup");
            this.check_modem_on_at_startup.UseVisualStyleBackColor = true;
            this.check_modem_on_at_startup.Name = "check_modem_on_at_startup";
            // 
            // label_network
            // 
            resources.ApplyResources(this.label_network, "label_network");
            this.label_network.Name = "label_network";
            // 
            // combo_network
            // 
            resources.ApplyResources(this.combo_network, "combo_network");
            this.combo_network.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_network.Items.AddRange(new object[] {
            resources.GetString("combo_network.Items"),
            resources.GetString("combo_network.Items1"),
            resources.GetString("combo_network.Items2"),
            resources.GetString("combo_network.Items3"),
            resources.GetString("combo_network.Items4")});
            this.combo_network.Name = "combo_network";
            // 
            // label_modem_pin
            // 
            resources.ApplyResources(this.label_modem_pin, "label_modem_pin");
            this.label_modem_pin.Name = "label_modem_pin";
            // 
            // text_modem_pin
            // 
            resources.ApplyResources(this.text_modem_pin, "text_modem_pin");
            this.text_modem_pin.MaxLength = 4;
            this.text_modem_pin.Name = "text_modem_pin";
            // 
            // label_apn
            // 
            resources.ApplyResources(this.label_apn, "label_apn");
            this.label_apn.Name = "label_apn";
            // 
            // text_apn
            // 
            resources.ApplyResources(this.text_apn, "text_apn");
            this.text_apn.MaxLength = 31;
            this.text_apn.Name = "text_apn";
            // 
            // label_modem_user
            // 
            resources.ApplyResources(this.label_modem_user, "label_modem_user");
            this.label_modem_user.Name = "label_modem_user";
            // 
            // text_modem_user
            // 
            resources.ApplyResources(this.text_modem_user, "text_modem_user");
            this.text_modem_user.MaxLength = 31;
            this.text_modem_user.Name = "text_modem_user";
            // 
            // label_modem_password
            // 
            resources.ApplyResources(this.label_modem_password, "label_modem_password");
            this.label_modem_password.Name = "label_modem_password";
            // 
            // text_modem_password
            // 
            resources.ApplyResources(this.text_modem_password, "text_modem_password");
            this.text_modem_password.MaxLength = 31;
            this.text_modem_password.Name = "text_modem_password";
            // 
            // label_lte_bands
            // 
            resources.ApplyResources(this.label_lte_bands, "label_lte_bands");
            this.label_lte_bands.Name = "label_lte_bands";
            // 
            // numeric_lte_bands
            // 
            resources.ApplyResources(this.numeric_lte_bands, "numeric_lte_bands");
            this.numeric_lte_bands.Maximum = new decimal(new int[] {
            268435455,
            0,
            0,
            0});
            this.numeric_lte_bands.Hexadecimal = true;
            this.numeric_lte_bands.Name = "numeric_lte_bands";
            // 
            // check_accept_connections
            // 
            resources.ApplyResources(this.check_accept_connections, "check_accept_connections");
            this.check_accept_connections.UseVisualStyleBackColor = true;
            this.check_accept_connections.Name = "check_accept_connections";
            // 
            // button_apply_modem
            // 
            resources.ApplyResources(this.button_apply_modem, "button_apply_modem");
            this.button_apply_modem.UseVisualStyleBackColor = true;
            this.button_apply_modem.Name = "button_apply_modem";
            this.button_apply_modem.Click += new System.EventHandler(this.ButtonApplyModem_Click);
            // 
            // group_bluetooth
            // 
            resources.ApplyResources(this.group_bluetooth, "group_bluetooth");
            this.group_bluetooth.Controls.Add(this.check_bt_classic);
            this.group_bluetooth.Controls.Add(this.check_bt_ble);
            this.group_bluetooth.Controls.Add(this.label_bt_name);
            this.group_bluetooth.Controls.Add(this.text_bt_name);
            this.group_bluetooth.Controls.Add(this.label_bt_pin);
            this.group_bluetooth.Controls.Add(this.text_bt_pin);
            this.group_bluetooth.Controls.Add(this.button_apply_bt);
            this.group_bluetooth.TabStop = false;
            this.group_bluetooth.Name = "group_bluetooth";
            // 
            // check_bt_classic
            // 
            resources.ApplyResources(this.check_bt_classic, "check_bt_classic");
            this.check_bt_classic.UseVisualStyleBackColor = true;
            this.check_bt_classic.Name = "check_bt_classic";
            // 
            // check_bt_ble
            // 
            resources.ApplyResources(this.check_bt_ble, "check_bt_ble");
            this.check_bt_ble.UseVisualStyleBackColor = true;
            this.check_bt_ble.Name = "check_bt_ble";
            // 
            // label_bt_name
            // 
            resources.ApplyResources(this.label_bt_name, "label_bt_name");
            this.label_bt_name.Name = "label_bt_name";
            // 
            // text_bt_name
            // 
            resources.ApplyResources(this.text_bt_name, "text_bt_name");
            this.text_bt_name.MaxLength = 21;
            this.text_bt_name.Name = "text_bt_name";
            // 
            // label_bt_pin
            // 
            resources.ApplyResources(this.label_bt_pin, "label_bt_pin");
            this.label_bt_pin.Name = "label_bt_pin";
            // 
            // text_bt_pin
            // 
            resources.ApplyResources(this.text_bt_pin, "text_bt_pin");
            this.text_bt_pin.MaxLength = 6;
            this.text_bt_pin.Name = "text_bt_pin";
            // 
            // button_apply_bt
            // 
            resources.ApplyResources(this.button_apply_bt, "button_apply_bt");
            this.button_apply_bt.UseVisualStyleBackColor = true;
            this.button_apply_bt.Name = "button_apply_bt";
            this.button_apply_bt.Click += new System.EventHandler(this.ButtonApplyBt_Click);
            // 
            // group_ntp
            // 
            resources.ApplyResources(this.group_ntp, "group_ntp");
            this.group_ntp.Controls.Add(this.label_ntp_iface);
            this.group_ntp.Controls.Add(this.combo_ntp_iface);
            this.group_ntp.Controls.Add(this.label_ntp_server);
            this.group_ntp.Controls.Add(this.text_ntp_server);
            this.group_ntp.Controls.Add(this.label_timezone);
            this.group_ntp.Controls.Add(this.numeric_timezone);
            this.group_ntp.Controls.Add(this.button_apply_ntp);
            this.group_ntp.TabStop = false;
            this.group_ntp.Name = "group_ntp";
            // 
            // label_ntp_iface
            // 
            resources.ApplyResources(this.label_ntp_iface, "label_ntp_iface");
            this.label_ntp_iface.Name = "label_ntp_iface";
            // 
            // combo_ntp_iface
            // 
            resources.ApplyResources(this.combo_ntp_iface, "combo_ntp_iface");
            this.combo_ntp_iface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_ntp_iface.Name = "combo_ntp_iface";
            // 
            // label_ntp_server
            // 
            resources.ApplyResources(this.label_ntp_server, "label_ntp_server");
            this.label_ntp_server.Name = "label_ntp_server";
            // 
            // text_ntp_server
            // 
            resources.ApplyResources(this.text_ntp_server, "text_ntp_server");
            this.text_ntp_server.MaxLength = 29;
            this.text_ntp_server.Name = "text_ntp_server";
            // 
            // label_timezone
            // 
            resources.ApplyResources(this.label_timezone, "label_timezone");
            this.label_timezone.Name = "label_timezone";
            // 
            // numeric_timezone
            // 
            resources.ApplyResources(this.numeric_timezone, "numeric_timezone");
            this.numeric_timezone.Maximum = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.numeric_timezone.Minimum = new decimal(new int[] {
            12,
            0,
            0,
            -2147483648});
            this.numeric_timezone.Name = "numeric_timezone";
            // 
            // button_apply_ntp
            // 
            resources.ApplyResources(this.button_apply_ntp, "button_apply_ntp");
            this.button_apply_ntp.UseVisualStyleBackColor = true;
            this.button_apply_ntp.Name = "button_apply_ntp";
            this.button_apply_ntp.Click += new System.EventHandler(this.ButtonApplyNtp_Click);
            // 
            // group_mqtt
            // 
            resources.ApplyResources(this.group_mqtt, "group_mqtt");
            this.group_mqtt.Controls.Add(this.label_mqtt_iface);
            this.group_mqtt.Controls.Add(this.combo_mqtt_iface);
            this.group_mqtt.Controls.Add(this.label_mqtt_format);
            this.group_mqtt.Controls.Add(this.combo_mqtt_format);
            this.group_mqtt.Controls.Add(this.label_uri);
            this.group_mqtt.Controls.Add(this.text_uri);
            this.group_mqtt.Controls.Add(this.label_client_id);
            this.group_mqtt.Controls.Add(this.text_client_id);
            this.group_mqtt.Controls.Add(this.label_mqtt_user);
            this.group_mqtt.Controls.Add(this.text_mqtt_user);
            this.group_mqtt.Controls.Add(this.label_mqtt_password);
            this.group_mqtt.Controls.Add(this.text_mqtt_password);
            this.group_mqtt.Controls.Add(this.label_telemetry_topic);
            this.group_mqtt.Controls.Add(this.text_telemetry_topic);
            this.group_mqtt.Controls.Add(this.label_attribute_topic);
            this.group_mqtt.Controls.Add(this.text_attribute_topic);
            this.group_mqtt.Controls.Add(this.label_rpc_topic);
            this.group_mqtt.Controls.Add(this.text_rpc_topic);
            this.group_mqtt.Controls.Add(this.label_watchdog);
            this.group_mqtt.Controls.Add(this.numeric_watchdog);
            this.group_mqtt.Controls.Add(this.label_status);
            this.group_mqtt.Controls.Add(this.label_mqtt_status);
            this.group_mqtt.Controls.Add(this.label_certificate);
            this.group_mqtt.Controls.Add(this.button_load_certificate);
            this.group_mqtt.Controls.Add(this.text_certificate);
            this.group_mqtt.Controls.Add(this.button_apply_mqtt);
            this.group_mqtt.TabStop = false;
            this.group_mqtt.Name = "group_mqtt";
            // 
            // label_mqtt_iface
            // 
            resources.ApplyResources(this.label_mqtt_iface, "label_mqtt_iface");
            this.label_mqtt_iface.Name = "label_mqtt_iface";
            // 
            // combo_mqtt_iface
            // 
            resources.ApplyResources(this.combo_mqtt_iface, "combo_mqtt_iface");
            this.combo_mqtt_iface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_mqtt_iface.Name = "combo_mqtt_iface";
            // 
            // label_mqtt_format
            // 
            resources.ApplyResources(this.label_mqtt_format, "label_mqtt_format");
            this.label_mqtt_format.Name = "label_mqtt_format";
            // 
            // combo_mqtt_format
            // 
            resources.ApplyResources(this.combo_mqtt_format, "combo_mqtt_format");
            this.combo_mqtt_format.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_mqtt_format.Items.AddRange(new object[] {
            resources.GetString("combo_mqtt_format.Items"),
            resources.GetString("combo_mqtt_format.Items1"),
            resources.GetString("combo_mqtt_format.Items2"),
            resources.GetString("combo_mqtt_format.Items3"),
            resources.GetString("combo_mqtt_format.Items4")});
            this.combo_mqtt_format.Name = "combo_mqtt_format";
            // 
            // label_uri
            // 
            resources.ApplyResources(this.label_uri, "label_uri");
            this.label_uri.Name = "label_uri";
            // 
            // text_uri
            // 
            resources.ApplyResources(this.text_uri, "text_uri");
            this.text_uri.MaxLength = 99;
            this.text_uri.Name = "text_uri";
            // 
            // label_client_id
            // 
            resources.ApplyResources(this.label_client_id, "label_client_id");
            this.label_client_id.Name = "label_client_id";
            // 
            // text_client_id
            // 
            resources.ApplyResources(this.text_client_id, "text_client_id");
            this.text_client_id.MaxLength = 99;
            this.text_client_id.Name = "text_client_id";
            // 
            // label_mqtt_user
            // 
            resources.ApplyResources(this.label_mqtt_user, "label_mqtt_user");
            this.label_mqtt_user.Name = "label_mqtt_user";
            // 
            // text_mqtt_user
            // 
            resources.ApplyResources(this.text_mqtt_user, "text_mqtt_user");
            this.text_mqtt_user.MaxLength = 159;
            this.text_mqtt_user.Name = "text_mqtt_user";
            // 
            // label_mqtt_password
            // 
            resources.ApplyResources(this.label_mqtt_password, "label_mqtt_password");
            this.label_mqtt_password.Name = "label_mqtt_password";
            // 
            // text_mqtt_password
            // 
            resources.ApplyResources(this.text_mqtt_password, "text_mqtt_password");
            this.text_mqtt_password.MaxLength = 239;
            this.text_mqtt_password.Name = "text_mqtt_password";
            // 
            // label_telemetry_topic
            // 
            resources.ApplyResources(this.label_telemetry_topic, "label_telemetry_topic");
            this.label_telemetry_topic.Name = "label_telemetry_topic";
            // 
            // text_telemetry_topic
            // 
            resources.ApplyResources(this.text_telemetry_topic, "text_telemetry_topic");
            this.text_telemetry_topic.MaxLength = 119;
            this.text_telemetry_topic.Name = "text_telemetry_topic";
            // 
            // label_attribute_topic
            // 
            resources.ApplyResources(this.label_attribute_topic, "label_attribute_topic");
            this.label_attribute_topic.Name = "label_attribute_topic";
            // 
            // text_attribute_topic
            // 
            resources.ApplyResources(this.text_attribute_topic, "text_attribute_topic");
            this.text_attribute_topic.MaxLength = 119;
            this.text_attribute_topic.Name = "text_attribute_topic";
            // 
            // label_rpc_topic
            // 
            resources.ApplyResources(this.label_rpc_topic, "label_rpc_topic");
            this.label_rpc_topic.Name = "label_rpc_topic";
            // 
            // text_rpc_topic
            // 
            resources.ApplyResources(this.text_rpc_topic, "text_rpc_topic");
            this.text_rpc_topic.MaxLength = 119;
            this.text_rpc_topic.Name = "text_rpc_topic";
            // 
            // label_watchdog
            // 
            resources.ApplyResources(this.label_watchdog, "label_watchdog");
            this.label_watchdog.Name = "label_watchdog";
            // 
            // numeric_watchdog
            // 
            resources.ApplyResources(this.numeric_watchdog, "numeric_watchdog");
            this.numeric_watchdog.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numeric_watchdog.Name = "numeric_watchdog";
            // 
            // label_status
            // 
            resources.ApplyResources(this.label_status, "label_status");
            this.label_status.Name = "label_status";
            // 
            // label_mqtt_status
            // 
            resources.ApplyResources(this.label_mqtt_status, "label_mqtt_status");
            this.label_mqtt_status.Name = "label_mqtt_status";
            // 
            // label_certificate
            // 
            resources.ApplyResources(this.label_certificate, "label_certificate");
            this.label_certificate.Name = "label_certificate";
            // 
            // button_load_certificate
            // 
            resources.ApplyResources(this.button_load_certificate, "button_load_certificate");
            this.button_load_certificate.UseVisualStyleBackColor = true;
            this.button_load_certificate.Name = "button_load_certificate";
            this.button_load_certificate.Click += new System.EventHandler(this.ButtonLoadCertificate_Click);
            // 
            // text_certificate
            // 
            resources.ApplyResources(this.text_certificate, "text_certificate");
            this.text_certificate.MaxLength = 1997;
            this.text_certificate.Multiline = true;
            this.text_certificate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.text_certificate.Name = "text_certificate";
            // 
            // button_apply_mqtt
            // 
            resources.ApplyResources(this.button_apply_mqtt, "button_apply_mqtt");
            this.button_apply_mqtt.UseVisualStyleBackColor = true;
            this.button_apply_mqtt.Name = "button_apply_mqtt";
            this.button_apply_mqtt.Click += new System.EventHandler(this.ButtonApplyMqtt_Click);
            // 
            // group_lora
            // 
            resources.ApplyResources(this.group_lora, "group_lora");
            this.group_lora.Controls.Add(this.label_lora_txpwr);
            this.group_lora.Controls.Add(this.numeric_lora_txpwr);
            this.group_lora.Controls.Add(this.label_lora_dr);
            this.group_lora.Controls.Add(this.numeric_lora_dr);
            this.group_lora.Controls.Add(this.label_lora_band);
            this.group_lora.Controls.Add(this.combo_lora_band);
            this.group_lora.Controls.Add(this.label_lora_mask);
            this.group_lora.Controls.Add(this.numeric_lora_mask);
            this.group_lora.Controls.Add(this.label_lora_mode);
            this.group_lora.Controls.Add(this.combo_lora_mode);
            this.group_lora.Controls.Add(this.label_lora_class);
            this.group_lora.Controls.Add(this.combo_lora_class);
            this.group_lora.Controls.Add(this.check_lora_adr);
            this.group_lora.Controls.Add(this.check_lora_confirm);
            this.group_lora.Controls.Add(this.check_lora_on_at_startup);
            this.group_lora.Controls.Add(this.label_devaddr);
            this.group_lora.Controls.Add(this.text_devaddr);
            this.group_lora.Controls.Add(this.label_appeui);
            this.group_lora.Controls.Add(this.text_appeui);
            this.group_lora.Controls.Add(this.label_nwkskey);
            this.group_lora.Controls.Add(this.text_nwkskey);
            this.group_lora.Controls.Add(this.label_appskey);
            this.group_lora.Controls.Add(this.text_appskey);
            this.group_lora.Controls.Add(this.label_appkey);
            this.group_lora.Controls.Add(this.text_appkey);
            this.group_lora.Controls.Add(this.button_apply_lora);
            this.group_lora.TabStop = false;
            this.group_lora.Name = "group_lora";
            // 
            // label_lora_txpwr
            // 
            resources.ApplyResources(this.label_lora_txpwr, "label_lora_txpwr");
            this.label_lora_txpwr.Name = "label_lora_txpwr";
            // 
            // numeric_lora_txpwr
            // 
            resources.ApplyResources(this.numeric_lora_txpwr, "numeric_lora_txpwr");
            this.numeric_lora_txpwr.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numeric_lora_txpwr.Name = "numeric_lora_txpwr";
            // 
            // label_lora_dr
            // 
            resources.ApplyResources(this.label_lora_dr, "label_lora_dr");
            this.label_lora_dr.Name = "label_lora_dr";
            // 
            // numeric_lora_dr
            // 
            resources.ApplyResources(this.numeric_lora_dr, "numeric_lora_dr");
            this.numeric_lora_dr.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numeric_lora_dr.Name = "numeric_lora_dr";
            // 
            // label_lora_band
            // 
            resources.ApplyResources(this.label_lora_band, "label_lora_band");
            this.label_lora_band.Name = "label_lora_band";
            // 
            // combo_lora_band
            // 
            resources.ApplyResources(this.combo_lora_band, "combo_lora_band");
            this.combo_lora_band.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_lora_band.Items.AddRange(new object[] {
            resources.GetString("combo_lora_band.Items"),
            resources.GetString("combo_lora_band.Items1"),
            resources.GetString("combo_lora_band.Items2"),
            resources.GetString("combo_lora_band.Items3"),
            resources.GetString("combo_lora_band.Items4"),
            resources.GetString("combo_lora_band.Items5"),
            resources.GetString("combo_lora_band.Items6"),
            resources.GetString("combo_lora_band.Items7")});
            this.combo_lora_band.Name = "combo_lora_band";
            // 
            // label_lora_mask
            // 
            resources.ApplyResources(this.label_lora_mask, "label_lora_mask");
            this.label_lora_mask.Name = "label_lora_mask";
            // 
            // numeric_lora_mask
            // 
            resources.ApplyResources(this.numeric_lora_mask, "numeric_lora_mask");
            this.numeric_lora_mask.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numeric_lora_mask.Name = "numeric_lora_mask";
            // 
            // label_lora_mode
            // 
            resources.ApplyResources(this.label_lora_mode, "label_lora_mode");
            this.label_lora_mode.Name = "label_lora_mode";
            // 
            // combo_lora_mode
            // 
            resources.ApplyResources(this.combo_lora_mode, "combo_lora_mode");
            this.combo_lora_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_lora_mode.Items.AddRange(new object[] {
            resources.GetString("combo_lora_mode.Items"),
            resources.GetString("combo_lora_mode.Items1")});
            this.combo_lora_mode.Name = "combo_lora_mode";
            // 
            // label_lora_class
            // 
            resources.ApplyResources(this.label_lora_class, "label_lora_class");
            this.label_lora_class.Name = "label_lora_class";
            // 
            // combo_lora_class
            // 
            resources.ApplyResources(this.combo_lora_class, "combo_lora_class");
            this.combo_lora_class.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_lora_class.Items.AddRange(new object[] {
            resources.GetString("combo_lora_class.Items"),
            resources.GetString("combo_lora_class.Items1")});
            this.combo_lora_class.Name = "combo_lora_class";
            // 
            // check_lora_adr
            // 
            resources.ApplyResources(this.check_lora_adr, "check_lora_adr");
            this.check_lora_adr.UseVisualStyleBackColor = true;
            this.check_lora_adr.Name = "check_lora_adr";
            // 
            // check_lora_confirm
            // 
            resources.ApplyResources(this.check_lora_confirm, "check_lora_confirm");
            this.check_lora_confirm.UseVisualStyleBackColor = true;
            this.check_lora_confirm.Name = "check_lora_confirm";
            // 
            // check_lora_on_at_startup
            // 
            resources.ApplyResources(this.check_lora_on_at_startup, "check_lora_on_at_startup");
            this.check_lora_on_at_startup.UseVisualStyleBackColor = true;
            this.check_lora_on_at_startup.Name = "check_lora_on_at_startup";
            // 
            // label_devaddr
            // 
            resources.ApplyResources(this.label_devaddr, "label_devaddr");
            this.label_devaddr.Name = "label_devaddr";
            // 
            // text_devaddr
            // 
            resources.ApplyResources(this.text_devaddr, "text_devaddr");
            this.text_devaddr.MaxLength = 8;
            this.text_devaddr.Name = "text_devaddr";
            // 
            // label_appeui
            // 
            resources.ApplyResources(this.label_appeui, "label_appeui");
            this.label_appeui.Name = "label_appeui";
            // 
            // text_appeui
            // 
            resources.ApplyResources(this.text_appeui, "text_appeui");
            this.text_appeui.MaxLength = 16;
            this.text_appeui.Name = "text_appeui";
            // 
            // label_nwkskey
            // 
            resources.ApplyResources(this.label_nwkskey, "label_nwkskey");
            this.label_nwkskey.Name = "label_nwkskey";
            // 
            // text_nwkskey
            // 
            resources.ApplyResources(this.text_nwkskey, "text_nwkskey");
            this.text_nwkskey.MaxLength = 32;
            this.text_nwkskey.Name = "text_nwkskey";
            // 
            // label_appskey
            // 
            resources.ApplyResources(this.label_appskey, "label_appskey");
            this.label_appskey.Name = "label_appskey";
            // 
            // text_appskey
            // 
            resources.ApplyResources(this.text_appskey, "text_appskey");
            this.text_appskey.MaxLength = 32;
            this.text_appskey.Name = "text_appskey";
            // 
            // label_appkey
            // 
            resources.ApplyResources(this.label_appkey, "label_appkey");
            this.label_appkey.Name = "label_appkey";
            // 
            // text_appkey
            // 
            resources.ApplyResources(this.text_appkey, "text_appkey");
            this.text_appkey.MaxLength = 32;
            this.text_appkey.Name = "text_appkey";
            // 
            // button_apply_lora
            // 
            resources.ApplyResources(this.button_apply_lora, "button_apply_lora");
            this.button_apply_lora.UseVisualStyleBackColor = true;
            this.button_apply_lora.Name = "button_apply_lora";
            this.button_apply_lora.Click += new System.EventHandler(this.ButtonApplyLora_Click);
            // 
            // Communications
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.button_update);
            this.Name = "Communications";
            ((System.ComponentModel.ISupportInitialize)(this.numeric_slave_id)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_tcp_port)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lte_bands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_timezone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_watchdog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lora_txpwr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lora_dr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_lora_mask)).EndInit();
            this.tabs.ResumeLayout(false);
            this.page_modbus.ResumeLayout(false);
            this.page_wifi.ResumeLayout(false);
            this.page_modem.ResumeLayout(false);
            this.page_bluetooth_ntp.ResumeLayout(false);
            this.page_mqtt.ResumeLayout(false);
            this.page_lora.ResumeLayout(false);
            this.group_modbus.ResumeLayout(false);
            this.group_modbus.PerformLayout();
            this.group_serial.ResumeLayout(false);
            this.group_serial.PerformLayout();
            this.group_wifi_ap.ResumeLayout(false);
            this.group_wifi_ap.PerformLayout();
            this.group_wifi_sta.ResumeLayout(false);
            this.group_wifi_sta.PerformLayout();
            this.group_modem.ResumeLayout(false);
            this.group_modem.PerformLayout();
            this.group_bluetooth.ResumeLayout(false);
            this.group_bluetooth.PerformLayout();
            this.group_ntp.ResumeLayout(false);
            this.group_ntp.PerformLayout();
            this.group_mqtt.ResumeLayout(false);
            this.group_mqtt.PerformLayout();
            this.group_lora.ResumeLayout(false);
            this.group_lora.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage page_modbus;
        private System.Windows.Forms.TabPage page_wifi;
        private System.Windows.Forms.TabPage page_modem;
        private System.Windows.Forms.TabPage page_bluetooth_ntp;
        private System.Windows.Forms.TabPage page_mqtt;
        private System.Windows.Forms.TabPage page_lora;
        private System.Windows.Forms.Button button_update;
        private System.Windows.Forms.GroupBox group_modbus;
        private System.Windows.Forms.Label label_slave_id;
        private System.Windows.Forms.NumericUpDown numeric_slave_id;
        private System.Windows.Forms.Label label_gateway;
        private System.Windows.Forms.ComboBox combo_gateway;
        private System.Windows.Forms.Label label_tcp_port;
        private System.Windows.Forms.NumericUpDown numeric_tcp_port;
        private System.Windows.Forms.Button button_apply_modbus;
        private System.Windows.Forms.GroupBox group_serial;
        private System.Windows.Forms.Label label_port_0;
        private System.Windows.Forms.ComboBox combo_baud_rate_0;
        private System.Windows.Forms.ComboBox combo_parity_0;
        private System.Windows.Forms.Label label_port_1;
        private System.Windows.Forms.ComboBox combo_baud_rate_1;
        private System.Windows.Forms.ComboBox combo_parity_1;
        private System.Windows.Forms.Button button_apply_serial;
        private System.Windows.Forms.GroupBox group_wifi_ap;
        private System.Windows.Forms.CheckBox check_ap_enabled;
        private System.Windows.Forms.CheckBox check_ap_hide_ssid;
        private System.Windows.Forms.Label label_ap_ssid;
        private System.Windows.Forms.TextBox text_ap_ssid;
        private System.Windows.Forms.Label label_ap_password;
        private System.Windows.Forms.TextBox text_ap_password;
        private System.Windows.Forms.Button button_apply_wifi_ap;
        private System.Windows.Forms.GroupBox group_wifi_sta;
        private System.Windows.Forms.CheckBox check_sta_enabled;
        private System.Windows.Forms.CheckBox check_sta_ethernet;
        private System.Windows.Forms.Label label_sta_ssid;
        private System.Windows.Forms.TextBox text_sta_ssid;
        private System.Windows.Forms.Label label_sta_password;
        private System.Windows.Forms.TextBox text_sta_password;
        private System.Windows.Forms.CheckBox check_sta_static_ip;
        private System.Windows.Forms.Label label_sta_ip;
        private System.Windows.Forms.TextBox text_sta_ip;
        private System.Windows.Forms.Label label_sta_subnet;
        private System.Windows.Forms.TextBox text_sta_subnet;
        private System.Windows.Forms.Label label_sta_gateway;
        private System.Windows.Forms.TextBox text_sta_gateway;
        private System.Windows.Forms.Button button_apply_wifi_sta;
        private System.Windows.Forms.GroupBox group_modem;
        private System.Windows.Forms.CheckBox check_modem_data;
        private System.Windows.Forms.CheckBox check_modem_sms;
        private System.Windows.Forms.CheckBox check_modem_gps;
        private System.Windows.Forms.CheckBox check_modem_on_at_startup;
        private System.Windows.Forms.Label label_network;
        private System.Windows.Forms.ComboBox combo_network;
        private System.Windows.Forms.Label label_modem_pin;
        private System.Windows.Forms.TextBox text_modem_pin;
        private System.Windows.Forms.Label label_apn;
        private System.Windows.Forms.TextBox text_apn;
        private System.Windows.Forms.Label label_modem_user;
        private System.Windows.Forms.TextBox text_modem_user;
        private System.Windows.Forms.Label label_modem_password;
        private System.Windows.Forms.TextBox text_modem_password;
        private System.Windows.Forms.Label label_lte_bands;
        private System.Windows.Forms.NumericUpDown numeric_lte_bands;
        private System.Windows.Forms.CheckBox check_accept_connections;
        private System.Windows.Forms.Button button_apply_modem;
        private System.Windows.Forms.GroupBox group_bluetooth;
        private System.Windows.Forms.CheckBox check_bt_classic;
        private System.Windows.Forms.CheckBox check_bt_ble;
        private System.Windows.Forms.Label label_bt_name;
        private System.Windows.Forms.TextBox text_bt_name;
        private System.Windows.Forms.Label label_bt_pin;
        private System.Windows.Forms.TextBox text_bt_pin;
        private System.Windows.Forms.Button button_apply_bt;
        private System.Windows.Forms.GroupBox group_ntp;
        private System.Windows.Forms.Label label_ntp_iface;
        private System.Windows.Forms.ComboBox combo_ntp_iface;
        private System.Windows.Forms.Label label_ntp_server;
        private System.Windows.Forms.TextBox text_ntp_server;
        private System.Windows.Forms.Label label_timezone;
        private System.Windows.Forms.NumericUpDown numeric_timezone;
        private System.Windows.Forms.Button button_apply_ntp;
        private System.Windows.Forms.GroupBox group_mqtt;
        private System.Windows.Forms.Label label_mqtt_iface;
        private System.Windows.Forms.ComboBox combo_mqtt_iface;
        private System.Windows.Forms.Label label_mqtt_format;
        private System.Windows.Forms.ComboBox combo_mqtt_format;
        private System.Windows.Forms.Label label_uri;
        private System.Windows.Forms.TextBox text_uri;
        private System.Windows.Forms.Label label_client_id;
        private System.Windows.Forms.TextBox text_client_id;
        private System.Windows.Forms.Label label_mqtt_user;
        private System.Windows.Forms.TextBox text_mqtt_user;
        private System.Windows.Forms.Label label_mqtt_password;
        private System.Windows.Forms.TextBox text_mqtt_password;
        private System.Windows.Forms.Label label_telemetry_topic;
        private System.Windows.Forms.TextBox text_telemetry_topic;
        private System.Windows.Forms.Label label_attribute_topic;
        private System.Windows.Forms.TextBox text_attribute_topic;
        private System.Windows.Forms.Label label_rpc_topic;
        private System.Windows.Forms.TextBox text_rpc_topic;
        private System.Windows.Forms.Label label_watchdog;
        private System.Windows.Forms.NumericUpDown numeric_watchdog;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.Label label_mqtt_status;
        private System.Windows.Forms.Label label_certificate;
        private System.Windows.Forms.Button button_load_certificate;
        private System.Windows.Forms.TextBox text_certificate;
        private System.Windows.Forms.Button button_apply_mqtt;
        private System.Windows.Forms.GroupBox group_lora;
        private System.Windows.Forms.Label label_lora_txpwr;
        private System.Windows.Forms.NumericUpDown numeric_lora_txpwr;
        private System.Windows.Forms.Label label_lora_dr;
        private System.Windows.Forms.NumericUpDown numeric_lora_dr;
        private System.Windows.Forms.Label label_lora_band;
        private System.Windows.Forms.ComboBox combo_lora_band;
        private System.Windows.Forms.Label label_lora_mask;
        private System.Windows.Forms.NumericUpDown numeric_lora_mask;
        private System.Windows.Forms.Label label_lora_mode;
        private System.Windows.Forms.ComboBox combo_lora_mode;
        private System.Windows.Forms.Label label_lora_class;
        private System.Windows.Forms.ComboBox combo_lora_class;
        private System.Windows.Forms.CheckBox check_lora_adr;
        private System.Windows.Forms.CheckBox check_lora_confirm;
        private System.Windows.Forms.CheckBox check_lora_on_at_startup;
        private System.Windows.Forms.Label label_devaddr;
        private System.Windows.Forms.TextBox text_devaddr;
        private System.Windows.Forms.Label label_appeui;
        private System.Windows.Forms.TextBox text_appeui;
        private System.Windows.Forms.Label label_nwkskey;
        private System.Windows.Forms.TextBox text_nwkskey;
        private System.Windows.Forms.Label label_appskey;
        private System.Windows.Forms.TextBox text_appskey;
        private System.Windows.Forms.Label label_appkey;
        private System.Windows.Forms.TextBox text_appkey;
        private System.Windows.Forms.Button button_apply_lora;
    }
}
