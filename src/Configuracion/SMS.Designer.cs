namespace Configuracion
{
    partial class SMS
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMS));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button_apply_sms = new System.Windows.Forms.Button();
            this.button_update_sms = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.check_entrante4 = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.texto_celular4 = new System.Windows.Forms.TextBox();
            this.check_entrante3 = new System.Windows.Forms.CheckBox();
            this.check_entrante2 = new System.Windows.Forms.CheckBox();
            this.check_entrante1 = new System.Windows.Forms.CheckBox();
            this.check_entrante0 = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.texto_celular3 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.texto_celular2 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.texto_celular1 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.texto_celular0 = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_disponible = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button_add = new System.Windows.Forms.Button();
            this.text_message = new System.Windows.Forms.TextBox();
            this.grid_messages = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_messages)).BeginInit();
            this.SuspendLayout();
            // 
            // button_apply_sms
            // 
            resources.ApplyResources(this.button_apply_sms, "button_apply_sms");
            this.button_apply_sms.Name = "button_apply_sms";
            this.button_apply_sms.UseVisualStyleBackColor = true;
            this.button_apply_sms.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // button_update_sms
            // 
            resources.ApplyResources(this.button_update_sms, "button_update_sms");
            this.button_update_sms.Name = "button_update_sms";
            this.button_update_sms.UseVisualStyleBackColor = true;
            this.button_update_sms.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.check_entrante4);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.texto_celular4);
            this.groupBox3.Controls.Add(this.check_entrante3);
            this.groupBox3.Controls.Add(this.check_entrante2);
            this.groupBox3.Controls.Add(this.check_entrante1);
            this.groupBox3.Controls.Add(this.check_entrante0);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.texto_celular3);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.texto_celular2);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.texto_celular1);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.texto_celular0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // check_entrante4
            // 
            resources.ApplyResources(this.check_entrante4, "check_entrante4");
            this.check_entrante4.Name = "check_entrante4";
            this.check_entrante4.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // texto_celular4
            // 
            resources.ApplyResources(this.texto_celular4, "texto_celular4");
            this.texto_celular4.Name = "texto_celular4";
            // 
            // check_entrante3
            // 
            resources.ApplyResources(this.check_entrante3, "check_entrante3");
            this.check_entrante3.Name = "check_entrante3";
            this.check_entrante3.UseVisualStyleBackColor = true;
            // 
            // check_entrante2
            // 
            resources.ApplyResources(this.check_entrante2, "check_entrante2");
            this.check_entrante2.Name = "check_entrante2";
            this.check_entrante2.UseVisualStyleBackColor = true;
            // 
            // check_entrante1
            // 
            resources.ApplyResources(this.check_entrante1, "check_entrante1");
            this.check_entrante1.Name = "check_entrante1";
            this.check_entrante1.UseVisualStyleBackColor = true;
            // 
            // check_entrante0
            // 
            resources.ApplyResources(this.check_entrante0, "check_entrante0");
            this.check_entrante0.Name = "check_entrante0";
            this.check_entrante0.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // texto_celular3
            // 
            resources.ApplyResources(this.texto_celular3, "texto_celular3");
            this.texto_celular3.Name = "texto_celular3";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // texto_celular2
            // 
            resources.ApplyResources(this.texto_celular2, "texto_celular2");
            this.texto_celular2.Name = "texto_celular2";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // texto_celular1
            // 
            resources.ApplyResources(this.texto_celular1, "texto_celular1");
            this.texto_celular1.Name = "texto_celular1";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // texto_celular0
            // 
            resources.ApplyResources(this.texto_celular0, "texto_celular0");
            this.texto_celular0.Name = "texto_celular0";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label_disponible);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.button_add);
            this.groupBox2.Controls.Add(this.text_message);
            this.groupBox2.Controls.Add(this.grid_messages);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label_disponible
            // 
            resources.ApplyResources(this.label_disponible, "label_disponible");
            this.label_disponible.Name = "label_disponible";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button_add
            // 
            resources.ApplyResources(this.button_add, "button_add");
            this.button_add.Name = "button_add";
            this.button_add.UseVisualStyleBackColor = true;
            this.button_add.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // text_message
            // 
            resources.ApplyResources(this.text_message, "text_message");
            this.text_message.Name = "text_message";
            this.text_message.TextChanged += new System.EventHandler(this.TextMessage_TextChanged);
            // 
            // grid_messages
            // 
            resources.ApplyResources(this.grid_messages, "grid_messages");
            this.grid_messages.AllowUserToAddRows = false;
            this.grid_messages.AllowUserToResizeColumns = false;
            this.grid_messages.AllowUserToResizeRows = false;
            this.grid_messages.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grid_messages.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.grid_messages.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid_messages.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_messages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid_messages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_messages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(201)))), ((int)(((byte)(131)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid_messages.DefaultCellStyle = dataGridViewCellStyle2;
            this.grid_messages.MultiSelect = false;
            this.grid_messages.Name = "grid_messages";
            this.grid_messages.RowHeadersVisible = false;
            this.grid_messages.RowTemplate.Height = 31;
            this.grid_messages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_messages.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridMessages_CellClick);
            this.grid_messages.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridMessages_CellValueChanged);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Image = global::Configuracion.Properties.Resources.close;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SMS
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button_apply_sms);
            this.Controls.Add(this.button_update_sms);
            this.Name = "SMS";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_messages)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button button_apply_sms;
        private System.Windows.Forms.Button button_update_sms;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox texto_celular1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox texto_celular0;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox texto_celular3;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox texto_celular2;
        private System.Windows.Forms.CheckBox check_entrante4;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox texto_celular4;
        private System.Windows.Forms.CheckBox check_entrante3;
        private System.Windows.Forms.CheckBox check_entrante2;
        private System.Windows.Forms.CheckBox check_entrante1;
        private System.Windows.Forms.CheckBox check_entrante0;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DataGridView grid_messages;
        private System.Windows.Forms.Label label_disponible;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_add;
        private System.Windows.Forms.TextBox text_message;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
    }
}
