namespace Configuracion
{
    partial class IO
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IO));
            this.button_apply_io = new System.Windows.Forms.Button();
            this.button_update_io = new System.Windows.Forms.Button();
            this.group_config = new System.Windows.Forms.GroupBox();
            this.label_debounce = new System.Windows.Forms.Label();
            this.combo_red_led = new System.Windows.Forms.ComboBox();
            this.label_red_led = new System.Windows.Forms.Label();
            this.combo_green_led = new System.Windows.Forms.ComboBox();
            this.label_green_led = new System.Windows.Forms.Label();
            this.numeric_analog_type = new System.Windows.Forms.NumericUpDown();
            this.label_analog_type = new System.Windows.Forms.Label();
            this.group_status = new System.Windows.Forms.GroupBox();
            this.group_config.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_analog_type)).BeginInit();
            this.SuspendLayout();
            // 
            // button_apply_io
            // 
            resources.ApplyResources(this.button_apply_io, "button_apply_io");
            this.button_apply_io.Name = "button_apply_io";
            this.button_apply_io.UseVisualStyleBackColor = true;
            this.button_apply_io.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // button_update_io
            // 
            resources.ApplyResources(this.button_update_io, "button_update_io");
            this.button_update_io.Name = "button_update_io";
            this.button_update_io.UseVisualStyleBackColor = true;
            this.button_update_io.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // group_config
            // 
            resources.ApplyResources(this.group_config, "group_config");
            this.group_config.Controls.Add(this.label_debounce);
            this.group_config.Controls.Add(this.combo_red_led);
            this.group_config.Controls.Add(this.label_red_led);
            this.group_config.Controls.Add(this.combo_green_led);
            this.group_config.Controls.Add(this.label_green_led);
            this.group_config.Controls.Add(this.numeric_analog_type);
            this.group_config.Controls.Add(this.label_analog_type);
            this.group_config.Name = "group_config";
            this.group_config.TabStop = false;
            // 
            // label_debounce
            // 
            resources.ApplyResources(this.label_debounce, "label_debounce");
            this.label_debounce.Name = "label_debounce";
            // 
            // combo_red_led
            // 
            resources.ApplyResources(this.combo_red_led, "combo_red_led");
            this.combo_red_led.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_red_led.FormattingEnabled = true;
            this.combo_red_led.Name = "combo_red_led";
            // 
            // label_red_led
            // 
            resources.ApplyResources(this.label_red_led, "label_red_led");
            this.label_red_led.Name = "label_red_led";
            // 
            // combo_green_led
            // 
            resources.ApplyResources(this.combo_green_led, "combo_green_led");
            this.combo_green_led.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_green_led.FormattingEnabled = true;
            this.combo_green_led.Name = "combo_green_led";
            // 
            // label_green_led
            // 
            resources.ApplyResources(this.label_green_led, "label_green_led");
            this.label_green_led.Name = "label_green_led";
            // 
            // numeric_analog_type
            // 
            resources.ApplyResources(this.numeric_analog_type, "numeric_analog_type");
            this.numeric_analog_type.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numeric_analog_type.Name = "numeric_analog_type";
            // 
            // label_analog_type
            // 
            resources.ApplyResources(this.label_analog_type, "label_analog_type");
            this.label_analog_type.Name = "label_analog_type";
            // 
            // group_status
            // 
            resources.ApplyResources(this.group_status, "group_status");
            this.group_status.Name = "group_status";
            this.group_status.TabStop = false;
            // 
            // IO
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.Controls.Add(this.group_status);
            this.Controls.Add(this.group_config);
            this.Controls.Add(this.button_apply_io);
            this.Controls.Add(this.button_update_io);
            this.Name = "IO";
            this.group_config.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numeric_analog_type)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button button_apply_io;
        private System.Windows.Forms.Button button_update_io;
        private System.Windows.Forms.GroupBox group_config;
        private System.Windows.Forms.Label label_debounce;
        private System.Windows.Forms.ComboBox combo_red_led;
        private System.Windows.Forms.Label label_red_led;
        private System.Windows.Forms.ComboBox combo_green_led;
        private System.Windows.Forms.Label label_green_led;
        private System.Windows.Forms.NumericUpDown numeric_analog_type;
        private System.Windows.Forms.Label label_analog_type;
        private System.Windows.Forms.GroupBox group_status;
    }
}
