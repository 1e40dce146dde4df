namespace Configuracion
{
    partial class Home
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Home));
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label_version_firmware = new System.Windows.Forms.Label();
            this.label_fecha_y_hora = new System.Windows.Forms.Label();
            this.button_set_time = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.combo_baud_rate = new System.Windows.Forms.ComboBox();
            this.numeric_port = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.text_ip = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.combo_ports = new System.Windows.Forms.ComboBox();
            this.group_connection = new System.Windows.Forms.GroupBox();
            this.tabConexion = new System.Windows.Forms.TabControl();
            this.tabSerial = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.combo_parity = new System.Windows.Forms.ComboBox();
            this.tabTCPIP = new System.Windows.Forms.TabPage();
            this.tabBluetooth = new System.Windows.Forms.TabPage();
            this.button_bluetooth_search = new System.Windows.Forms.Button();
            this.list_bluetooth_devices = new System.Windows.Forms.ListBox();
            this.tabSystem = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.texto_device_id = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.text_password = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.text_user = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.text_url = new System.Windows.Forms.TextBox();
            this.tabMQTT = new System.Windows.Forms.TabPage();
            this.combo_formatMQTT = new System.Windows.Forms.ComboBox();
            this.numeric_portMQTT = new System.Windows.Forms.NumericUpDown();
            this.labelTabMQTT_topic = new System.Windows.Forms.Label();
            this.labelTabMQTT_format = new System.Windows.Forms.Label();
            this.labelTabMQTT_password = new System.Windows.Forms.Label();
            this.labelTabMQTT_user = new System.Windows.Forms.Label();
            this.labelTabMQTT_port = new System.Windows.Forms.Label();
            this.labelTabMQTT_URL = new System.Windows.Forms.Label();
            this.text_topicMQTT = new System.Windows.Forms.TextBox();
            this.text_passwordMQTT = new System.Windows.Forms.TextBox();
            this.text_userMQTT = new System.Windows.Forms.TextBox();
            this.text_urlMQTT = new System.Windows.Forms.TextBox();
            this.numeric_slave_id = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button_modify_login = new System.Windows.Forms.Button();
            this.button_debug = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label_info_extension = new System.Windows.Forms.TextBox();
            this.label_info_wifi = new System.Windows.Forms.TextBox();
            this.label_bateria = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label_info_modem = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button_apply_software_info = new System.Windows.Forms.Button();
            this.button_update_software_info = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.text_software_info_version = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.text_software_info_title = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_port)).BeginInit();
            this.group_connection.SuspendLayout();
            this.tabConexion.SuspendLayout();
            this.tabSerial.SuspendLayout();
            this.tabTCPIP.SuspendLayout();
            this.tabBluetooth.SuspendLayout();
            this.tabSystem.SuspendLayout();
            this.tabMQTT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_portMQTT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_slave_id)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label_version_firmware
            // 
            this.label_version_firmware.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_version_firmware, "label_version_firmware");
            this.label_version_firmware.Name = "label_version_firmware";
            // 
            // label_fecha_y_hora
            // 
            this.label_fecha_y_hora.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_fecha_y_hora, "label_fecha_y_hora");
            this.label_fecha_y_hora.Name = "label_fecha_y_hora";
            // 
            // button_set_time
            // 
            resources.ApplyResources(this.button_set_time, "button_set_time");
            this.button_set_time.Name = "button_set_time";
            this.button_set_time.UseVisualStyleBackColor = true;
            this.button_set_time.Click += new System.EventHandler(this.Button_set_time_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // combo_baud_rate
            // 
            this.combo_baud_rate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_baud_rate.FormattingEnabled = true;
            resources.ApplyResources(this.combo_baud_rate, "combo_baud_rate");
            this.combo_baud_rate.Name = "combo_baud_rate";
            // 
            // numeric_port
            // 
            resources.ApplyResources(this.numeric_port, "numeric_port");
            this.numeric_port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numeric_port.Name = "numeric_port";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // text_ip
            // 
            resources.ApplyResources(this.text_ip, "text_ip");
            this.text_ip.Name = "text_ip";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // combo_ports
            // 
            this.combo_ports.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_ports.FormattingEnabled = true;
            resources.ApplyResources(this.combo_ports, "combo_ports");
            this.combo_ports.Name = "combo_ports";
            this.combo_ports.DropDown += new System.EventHandler(this.Combo_ports_DropDown);
            // 
            // group_connection
            // 
            this.group_connection.Controls.Add(this.tabConexion);
            this.group_connection.Controls.Add(this.numeric_slave_id);
            this.group_connection.Controls.Add(this.label10);
            resources.ApplyResources(this.group_connection, "group_connection");
            this.group_connection.Name = "group_connection";
            this.group_connection.TabStop = false;
            // 
            // tabConexion
            // 
            this.tabConexion.Controls.Add(this.tabSerial);
            this.tabConexion.Controls.Add(this.tabTCPIP);
            this.tabConexion.Controls.Add(this.tabBluetooth);
            this.tabConexion.Controls.Add(this.tabSystem);
            this.tabConexion.Controls.Add(this.tabMQTT);
            resources.ApplyResources(this.tabConexion, "tabConexion");
            this.tabConexion.Name = "tabConexion";
            this.tabConexion.SelectedIndex = 0;
            // 
            // tabSerial
            // 
            this.tabSerial.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.tabSerial.Controls.Add(this.combo_ports);
            this.tabSerial.Controls.Add(this.label12);
            this.tabSerial.Controls.Add(this.label9);
            this.tabSerial.Controls.Add(this.combo_parity);
            this.tabSerial.Controls.Add(this.combo_baud_rate);
            this.tabSerial.Controls.Add(this.label4);
            resources.ApplyResources(this.tabSerial, "tabSerial");
            this.tabSerial.Name = "tabSerial";
            this.tabSerial.Tag = "0";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // combo_parity
            // 
            this.combo_parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_parity.FormattingEnabled = true;
            resources.ApplyResources(this.combo_parity, "combo_parity");
            this.combo_parity.Name = "combo_parity";
            // 
            // tabTCPIP
            // 
            this.tabTCPIP.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.tabTCPIP.Controls.Add(this.label8);
            this.tabTCPIP.Controls.Add(this.text_ip);
            this.tabTCPIP.Controls.Add(this.label5);
            this.tabTCPIP.Controls.Add(this.numeric_port);
            resources.ApplyResources(this.tabTCPIP, "tabTCPIP");
            this.tabTCPIP.Name = "tabTCPIP";
            this.tabTCPIP.Tag = "1";
            // 
            // tabBluetooth
            // 
            this.tabBluetooth.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.tabBluetooth.Controls.Add(this.button_bluetooth_search);
            this.tabBluetooth.Controls.Add(this.list_bluetooth_devices);
            resources.ApplyResources(this.tabBluetooth, "tabBluetooth");
            this.tabBluetooth.Name = "tabBluetooth";
            this.tabBluetooth.Tag = "3";
            // 
            // button_bluetooth_search
            // 
            resources.ApplyResources(this.button_bluetooth_search, "button_bluetooth_search");
            this.button_bluetooth_search.Name = "button_bluetooth_search";
            this.button_bluetooth_search.UseVisualStyleBackColor = true;
            this.button_bluetooth_search.Click += new System.EventHandler(this.Button_bluetooth_search_Click);
            // 
            // list_bluetooth_devices
            // 
            resources.ApplyResources(this.list_bluetooth_devices, "list_bluetooth_devices");
            this.list_bluetooth_devices.FormattingEnabled = true;
            this.list_bluetooth_devices.Name = "list_bluetooth_devices";
            // 
            // tabSystem
            // 
            this.tabSystem.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.tabSystem.Controls.Add(this.label16);
            this.tabSystem.Controls.Add(this.texto_device_id);
            this.tabSystem.Controls.Add(this.label15);
            this.tabSystem.Controls.Add(this.text_password);
            this.tabSystem.Controls.Add(this.label14);
            this.tabSystem.Controls.Add(this.text_user);
            this.tabSystem.Controls.Add(this.label13);
            this.tabSystem.Controls.Add(this.text_url);
            resources.ApplyResources(this.tabSystem, "tabSystem");
            this.tabSystem.Name = "tabSystem";
            this.tabSystem.Tag = "2";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // texto_device_id
            // 
            resources.ApplyResources(this.texto_device_id, "texto_device_id");
            this.texto_device_id.Name = "texto_device_id";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // text_password
            // 
            resources.ApplyResources(this.text_password, "text_password");
            this.text_password.Name = "text_password";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // text_user
            // 
            resources.ApplyResources(this.text_user, "text_user");
            this.text_user.Name = "text_user";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // text_url
            // 
            resources.ApplyResources(this.text_url, "text_url");
            this.text_url.Name = "text_url";
            // 
            // tabMQTT
            // 
            this.tabMQTT.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.tabMQTT.Controls.Add(this.combo_formatMQTT);
            this.tabMQTT.Controls.Add(this.numeric_portMQTT);
            this.tabMQTT.Controls.Add(this.labelTabMQTT_topic);
            this.tabMQTT.Controls.Add(this.labelTabMQTT_format);
            this.tabMQTT.Controls.Add(this.labelTabMQTT_password);
            this.tabMQTT.Controls.Add(this.labelTabMQTT_user);
            this.tabMQTT.Controls.Add(this.labelTabMQTT_port);
            this.tabMQTT.Controls.Add(this.labelTabMQTT_URL);
            this.tabMQTT.Controls.Add(this.text_topicMQTT);
            this.tabMQTT.Controls.Add(this.text_passwordMQTT);
            this.tabMQTT.Controls.Add(this.text_userMQTT);
            this.tabMQTT.Controls.Add(this.text_urlMQTT);
            resources.ApplyResources(this.tabMQTT, "tabMQTT");
            this.tabMQTT.Name = "tabMQTT";
            // 
            // combo_formatMQTT
            // 
            this.combo_formatMQTT.FormattingEnabled = true;
            resources.ApplyResources(this.combo_formatMQTT, "combo_formatMQTT");
            this.combo_formatMQTT.Name = "combo_formatMQTT";
            // 
            // numeric_portMQTT
            // 
            resources.ApplyResources(this.numeric_portMQTT, "numeric_portMQTT");
            this.numeric_portMQTT.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numeric_portMQTT.Name = "numeric_portMQTT";
            this.numeric_portMQTT.Value = new decimal(new int[] {
            1883,
            0,
            0,
            0});
            // 
            // labelTabMQTT_topic
            // 
            resources.ApplyResources(this.labelTabMQTT_topic, "labelTabMQTT_topic");
            this.labelTabMQTT_topic.Name = "labelTabMQTT_topic";
            // 
            // labelTabMQTT_format
            // 
            resources.ApplyResources(this.labelTabMQTT_format, "labelTabMQTT_format");
            this.labelTabMQTT_format.Name = "labelTabMQTT_format";
            // 
            // labelTabMQTT_password
            // 
            resources.ApplyResources(this.labelTabMQTT_password, "labelTabMQTT_password");
            this.labelTabMQTT_password.Name = "labelTabMQTT_password";
            // 
            // labelTabMQTT_user
            // 
            resources.ApplyResources(this.labelTabMQTT_user, "labelTabMQTT_user");
            this.labelTabMQTT_user.Name = "labelTabMQTT_user";
            // 
            // labelTabMQTT_port
            // 
            resources.ApplyResources(this.labelTabMQTT_port, "labelTabMQTT_port");
            this.labelTabMQTT_port.Name = "labelTabMQTT_port";
            // 
            // labelTabMQTT_URL
            // 
            resources.ApplyResources(this.labelTabMQTT_URL, "labelTabMQTT_URL");
            this.labelTabMQTT_URL.Name = "labelTabMQTT_URL";
            // 
            // text_topicMQTT
            // 
            resources.ApplyResources(this.text_topicMQTT, "text_topicMQTT");
            this.text_topicMQTT.Name = "text_topicMQTT";
            // 
            // text_passwordMQTT
            // 
            resources.ApplyResources(this.text_passwordMQTT, "text_passwordMQTT");
            this.text_passwordMQTT.Name = "text_passwordMQTT";
            // 
            // text_userMQTT
            // 
            resources.ApplyResources(this.text_userMQTT, "text_userMQTT");
            this.text_userMQTT.Name = "text_userMQTT";
            // 
            // text_urlMQTT
            // 
            resources.ApplyResources(this.text_urlMQTT, "text_urlMQTT");
            this.text_urlMQTT.Name = "text_urlMQTT";
            // 
            // numeric_slave_id
            // 
            resources.ApplyResources(this.numeric_slave_id, "numeric_slave_id");
            this.numeric_slave_id.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.numeric_slave_id.Name = "numeric_slave_id";
            this.numeric_slave_id.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button_modify_login);
            this.groupBox2.Controls.Add(this.button_debug);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label_info_extension);
            this.groupBox2.Controls.Add(this.label_info_wifi);
            this.groupBox2.Controls.Add(this.label_bateria);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label_info_modem);
            this.groupBox2.Controls.Add(this.button_set_time);
            this.groupBox2.Controls.Add(this.label_fecha_y_hora);
            this.groupBox2.Controls.Add(this.label_version_firmware);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // button_modify_login
            // 
            resources.ApplyResources(this.button_modify_login, "button_modify_login");
            this.button_modify_login.Name = "button_modify_login";
            this.button_modify_login.UseVisualStyleBackColor = true;
            this.button_modify_login.Click += new System.EventHandler(this.button_modify_login_Click);
            // 
            // button_debug
            // 
            resources.ApplyResources(this.button_debug, "button_debug");
            this.button_debug.Name = "button_debug";
            this.button_debug.UseVisualStyleBackColor = true;
            this.button_debug.Click += new System.EventHandler(this.button_debug_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label_info_extension
            // 
            this.label_info_extension.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            resources.ApplyResources(this.label_info_extension, "label_info_extension");
            this.label_info_extension.Name = "label_info_extension";
            this.label_info_extension.ReadOnly = true;
            // 
            // label_info_wifi
            // 
            this.label_info_wifi.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            resources.ApplyResources(this.label_info_wifi, "label_info_wifi");
            this.label_info_wifi.Name = "label_info_wifi";
            this.label_info_wifi.ReadOnly = true;
            // 
            // label_bateria
            // 
            this.label_bateria.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_bateria, "label_bateria");
            this.label_bateria.Name = "label_bateria";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label_info_modem
            // 
            this.label_info_modem.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            resources.ApplyResources(this.label_info_modem, "label_info_modem");
            this.label_info_modem.Name = "label_info_modem";
            this.label_info_modem.ReadOnly = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button_apply_software_info);
            this.groupBox1.Controls.Add(this.button_update_software_info);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.text_software_info_version);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.text_software_info_title);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // button_apply_software_info
            // 
            resources.ApplyResources(this.button_apply_software_info, "button_apply_software_info");
            this.button_apply_software_info.Name = "button_apply_software_info";
            this.button_apply_software_info.UseVisualStyleBackColor = true;
            this.button_apply_software_info.Click += new System.EventHandler(this.button_apply_software_info_Click);
            // 
            // button_update_software_info
            // 
            resources.ApplyResources(this.button_update_software_info, "button_update_software_info");
            this.button_update_software_info.Name = "button_update_software_info";
            this.button_update_software_info.UseVisualStyleBackColor = true;
            this.button_update_software_info.Click += new System.EventHandler(this.button_update_software_info_Click);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // text_software_info_version
            // 
            resources.ApplyResources(this.text_software_info_version, "text_software_info_version");
            this.text_software_info_version.Name = "text_software_info_version";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // text_software_info_title
            // 
            resources.ApplyResources(this.text_software_info_title, "text_software_info_title");
            this.text_software_info_title.Name = "text_software_info_title";
            // 
            // Home
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.group_connection);
            this.Name = "Home";
            ((System.ComponentModel.ISupportInitialize)(this.numeric_port)).EndInit();
            this.group_connection.ResumeLayout(false);
            this.group_connection.PerformLayout();
            this.tabConexion.ResumeLayout(false);
            this.tabSerial.ResumeLayout(false);
            this.tabSerial.PerformLayout();
            this.tabTCPIP.ResumeLayout(false);
            this.tabTCPIP.PerformLayout();
            this.tabBluetooth.ResumeLayout(false);
            this.tabSystem.ResumeLayout(false);
            this.tabSystem.PerformLayout();
            this.tabMQTT.ResumeLayout(false);
            this.tabMQTT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_portMQTT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_slave_id)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label_version_firmware;
        private System.Windows.Forms.Label label_fecha_y_hora;
        private System.Windows.Forms.Button button_set_time;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox combo_baud_rate;
        private System.Windows.Forms.NumericUpDown numeric_port;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox text_ip;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox combo_ports;
        private System.Windows.Forms.GroupBox group_connection;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown numeric_slave_id;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox label_info_modem;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox combo_parity;
        private System.Windows.Forms.TabControl tabConexion;
        private System.Windows.Forms.TabPage tabSerial;
        private System.Windows.Forms.TabPage tabTCPIP;
        private System.Windows.Forms.TabPage tabSystem;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox texto_device_id;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox text_password;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox text_user;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox text_url;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label_bateria;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox label_info_extension;
        private System.Windows.Forms.TextBox label_info_wifi;
        private System.Windows.Forms.TabPage tabBluetooth;
        private System.Windows.Forms.Button button_bluetooth_search;
        private System.Windows.Forms.ListBox list_bluetooth_devices;
        private System.Windows.Forms.Button button_debug;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button_apply_software_info;
        private System.Windows.Forms.Button button_update_software_info;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox text_software_info_version;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox text_software_info_title;
        private System.Windows.Forms.Button button_modify_login;
        private System.Windows.Forms.TabPage tabMQTT;
        private System.Windows.Forms.TextBox text_urlMQTT;
        private System.Windows.Forms.TextBox text_passwordMQTT;
        private System.Windows.Forms.TextBox text_userMQTT;
        private System.Windows.Forms.Label labelTabMQTT_port;
        private System.Windows.Forms.Label labelTabMQTT_URL;
        private System.Windows.Forms.TextBox text_topicMQTT;
        private System.Windows.Forms.Label labelTabMQTT_password;
        private System.Windows.Forms.Label labelTabMQTT_user;
        private System.Windows.Forms.Label labelTabMQTT_topic;
        private System.Windows.Forms.Label labelTabMQTT_format;
        private System.Windows.Forms.NumericUpDown numeric_portMQTT;
        private System.Windows.Forms.ComboBox combo_formatMQTT;
    }
}
