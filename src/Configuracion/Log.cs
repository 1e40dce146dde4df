/*
 * A WinForms user control that lists device log entries in a five-column grid and lets the user
 * save them to a semicolon-separated file. AddLogValue formats one LogValue per row, and
 * UpdateLogCount shows the public log_count and log_pending_count. The button handlers do not talk
 * to anything themselves: they only set the public request fields (update_log, update_log_interval
 * with its from/to range, clear_log), and this class never reads or resets them except OnlineMode,
 * which clears clear_log. The two range spinners correct each other on every change so that the
 * lower bound stays below the upper one and the upper one stays within log_count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Configuracion
{
    public class Log : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set to true by the full-download button; nothing in this class sets it back to false.
        /// </summary>
        public bool update_log;
        public bool update_log_interval;
        /// <summary>
        /// Bounds copied from the two spinners, only when the recent-download button is clicked;
        /// later spinner edits do not change them until the next click.
        /// </summary>
        public int update_log_from;
        public int update_log_to;
        /// <summary>
        /// Set to true only after the user confirms the clear dialog.
        /// </summary>
        public bool clear_log;
        /// <summary>
        /// Shown by UpdateLogCount and used as the upper cap for numeric_register_to.
        /// </summary>
        public int log_count;
        public int log_pending_count;
        private IContainer components;
        private System.Windows.Forms.DataGridView grid_log;
        private System.Windows.Forms.Button button_download_log;
        private System.Windows.Forms.Button button_clear_log;
        private System.Windows.Forms.TextBox text_log_count;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button button_download_recent_log;
        private System.Windows.Forms.Button button_save_log;
        private System.Windows.Forms.TextBox text_log_pending_count;
        private System.Windows.Forms.Label label1;
        private NumericUpDown numeric_register_from;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private NumericUpDown numeric_register_to;
        private Label label2;
        private Label label3;

        public Log()
        {
            InitializeComponent();
        }

        public void OnlineMode(bool online)
        {
            button_download_log.Enabled = online;
            button_download_recent_log.Enabled = online;
            button_save_log.Enabled = online;
            numeric_register_to.Enabled = online;
            numeric_register_from.Enabled = online;
            button_clear_log.Enabled = online;
            // Going online or offline drops any clear request still pending.
            clear_log = false;
        }

        public void UpdateLogCount()
        {
            text_log_count.Text = log_count.ToString();
            text_log_pending_count.Text = log_pending_count.ToString();
            // The spinner starts at 1, so the first count update widens the range to the whole
            // log; this assignment also raises numeric_register_to_ValueChanged, which caps it at
            // log_count.
            if (numeric_register_to.Value == 1)
                numeric_register_to.Value = log_count;
        }

        public void ClearLogList()
        {
            grid_log.Rows.Clear();
        }

        private void Button_download_log_Click(object sender, EventArgs e)
        {
            update_log = true;
        }

        private void Button_download_recent_log_Click(object sender, EventArgs e)
        {
            // The spinners hold decimals, so they are converted to whole register numbers here.
            update_log_from = Convert.ToInt32(numeric_register_from.Value);
            update_log_to = Convert.ToInt32(numeric_register_to.Value);
            update_log_interval = true;
        }

        private void Button_save_log_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlgSaveFile = new SaveFileDialog();
            dlgSaveFile.Title = Properties.Resources.Global_save_dialog;
            dlgSaveFile.Filter = "Config (*.csv)|*.csv";
            // A cancelled dialog or an empty name ends the save without creating a file.
            if (dlgSaveFile.ShowDialog() != DialogResult.OK || dlgSaveFile.FileName == "")
                return;

            // CreateText overwrites any existing file with the same name.
            StreamWriter file = File.CreateText(dlgSaveFile.FileName);
            file.AutoFlush = true;

            foreach (DataGridViewRow log_line in grid_log.Rows)
            {
                // Cells are joined in grid order and null cells become empty text, e.g. row 3 with
                // no attribute mark gives "3;;name;25;01/01/1970 00:00:00".
                string log_line_text = log_line.Cells[0].Value?.ToString() + ";" + log_line.Cells[1].Value?.ToString() + ";"
                    + log_line.Cells[2].Value?.ToString() + ";" + log_line.Cells[3].Value?.ToString() + ";" + log_line.Cells[4].Value?.ToString();
                file.WriteLine(log_line_text);
            }

            file.Close();
        }

        private void Button_clear_log_Click(object sender, EventArgs e)
        {
            // Only a Yes answer raises the request; No leaves clear_log unchanged.
            if (MessageBox.Show(Properties.Resources.Log_clear_confirm, Properties.Resources.Global_attention, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                clear_log = true;
            }
        }

        public void AddLogValue(LogValue log_value)
        {
            // Entries with an empty name are skipped and get no row number.
            if (log_value.name == "")
                return;

            DataGridViewRow datagridview_row = new DataGridViewRow();
            datagridview_row.CreateCells(grid_log);
            // RowCount is read before the row is added, so numbering is 1-based and follows
            // insertion order.
            datagridview_row.Cells[0].Value = grid_log.RowCount + 1;
            if (Variable.IsAttribute(log_value.var_type))
                datagridview_row.Cells[1].Value = "X";
            datagridview_row.Cells[2].Value = log_value.name;

            // The same 32-bit parameter is read according to the type: in an unchecked context int
            // keeps the low 16 bits as signed (65535 shows -1), ulong reinterprets as uint (-1
            // shows 4294967295), and float reinterprets the bits as a single (0x3F800000 shows
            // 1.0); an unmatched type leaves the value cell empty.
            if (Variable.IsInt(log_value.var_type))
                datagridview_row.Cells[3].Value = ((short)log_value.parameter).ToString();
            else if (Variable.IsUInt(log_value.var_type))
                datagridview_row.Cells[3].Value = ((ushort)log_value.parameter).ToString();
            else if (Variable.IsLong(log_value.var_type))
                datagridview_row.Cells[3].Value = (log_value.parameter).ToString();
            else if (Variable.IsULong(log_value.var_type))
                datagridview_row.Cells[3].Value = ((uint)log_value.parameter).ToString();
            else if (Variable.IsFloat(log_value.var_type))
                datagridview_row.Cells[3].Value = BitConverter.ToSingle(BitConverter.GetBytes(log_value.parameter), 0).ToString("0.0#########");

            try
            {
                // time is seconds after the Unix epoch; ToLocalTime treats this unspecified-kind
                // value as UTC, so time 86400 shows as 02/01/1970 00:00:00 shifted into local
                // time.
                DateTime date_time = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                date_time = date_time.AddSeconds(log_value.time);
                date_time = date_time.ToLocalTime();
                datagridview_row.Cells[4].Value = date_time.ToString("dd/MM/yyyy HH:mm:ss");
            }
            catch
            {
                // Any failure while converting the time shows "--" instead of a date.
                datagridview_row.Cells[4].Value = "--";
            }

            grid_log.Rows.Add(datagridview_row);
        }

        private void numeric_register_from_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the lower bound strictly below the upper one, e.g. with the upper bound at 5,
            // entering 5 here turns it into 4.
            if (numeric_register_to.Value == numeric_register_from.Value)
                numeric_register_from.Value = numeric_register_from.Value - 1;
        }

        private void numeric_register_to_ValueChanged(object sender, EventArgs e)
        {
            // The upper bound is limited to the current log count; this runs before the equality
            // check, which moves the upper one up only while that stays within the count.
            if (numeric_register_to.Value > log_count)
                numeric_register_to.Value = log_count;
            // With log_count 10 and lower bound 4, setting 4 here becomes 5; the assignment
            // re-enters this handler once, and there 5 differs from 4, so it stops.
            if (numeric_register_to.Value == numeric_register_from.Value && numeric_register_from.Value < log_count)
                numeric_register_to.Value = numeric_register_from.Value + 1;
        }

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

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Log));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button_save_log = new System.Windows.Forms.Button();
            this.button_download_recent_log = new System.Windows.Forms.Button();
            this.text_log_count = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.button_clear_log = new System.Windows.Forms.Button();
            this.button_download_log = new System.Windows.Forms.Button();
            this.grid_log = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.text_log_pending_count = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numeric_register_from = new System.Windows.Forms.NumericUpDown();
            this.numeric_register_to = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grid_log)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_register_from)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_register_to)).BeginInit();
            this.SuspendLayout();
            // 
            // button_save_log
            // 
            resources.ApplyResources(this.button_save_log, "button_save_log");
            this.button_save_log.Name = "button_save_log";
            this.button_save_log.UseVisualStyleBackColor = true;
            this.button_save_log.Click += new System.EventHandler(this.Button_save_log_Click);
            // 
            // button_download_recent_log
            // 
            resources.ApplyResources(this.button_download_recent_log, "button_download_recent_log");
            this.button_download_recent_log.Name = "button_download_recent_log";
            this.button_download_recent_log.UseVisualStyleBackColor = true;
            this.button_download_recent_log.Click += new System.EventHandler(this.Button_download_recent_log_Click);
            // 
            // text_log_count
            // 
            resources.ApplyResources(this.text_log_count, "text_log_count");
            this.text_log_count.Name = "text_log_count";
            this.text_log_count.ReadOnly = true;
            this.text_log_count.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // button_clear_log
            // 
            resources.ApplyResources(this.button_clear_log, "button_clear_log");
            this.button_clear_log.Name = "button_clear_log";
            this.button_clear_log.UseVisualStyleBackColor = true;
            this.button_clear_log.Click += new System.EventHandler(this.Button_clear_log_Click);
            // 
            // button_download_log
            // 
            resources.ApplyResources(this.button_download_log, "button_download_log");
            this.button_download_log.Name = "button_download_log";
            this.button_download_log.UseVisualStyleBackColor = true;
            this.button_download_log.Click += new System.EventHandler(this.Button_download_log_Click);
            // 
            // grid_log
            // 
            this.grid_log.AllowUserToAddRows = false;
            this.grid_log.AllowUserToResizeColumns = false;
            this.grid_log.AllowUserToResizeRows = false;
            this.grid_log.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.grid_log.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid_log.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_log.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid_log.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_log.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column5,
            this.Column2,
            this.Column3,
            this.Column4});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(201)))), ((int)(((byte)(131)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid_log.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.grid_log, "grid_log");
            this.grid_log.MultiSelect = false;
            this.grid_log.Name = "grid_log";
            this.grid_log.ReadOnly = true;
            this.grid_log.RowHeadersVisible = false;
            this.grid_log.RowTemplate.Height = 24;
            this.grid_log.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_log.TabStop = false;
            // 
            // Column1
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column5
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column2
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // text_log_pending_count
            // 
            resources.ApplyResources(this.text_log_pending_count, "text_log_pending_count");
            this.text_log_pending_count.Name = "text_log_pending_count";
            this.text_log_pending_count.ReadOnly = true;
            this.text_log_pending_count.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numeric_register_from
            // 
            resources.ApplyResources(this.numeric_register_from, "numeric_register_from");
            this.numeric_register_from.Maximum = new decimal(new int[] {
            202752,
            0,
            0,
            0});
            this.numeric_register_from.Name = "numeric_register_from";
            this.numeric_register_from.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numeric_register_from.ValueChanged += new System.EventHandler(this.numeric_register_from_ValueChanged);
            // 
            // numeric_register_to
            // 
            resources.ApplyResources(this.numeric_register_to, "numeric_register_to");
            this.numeric_register_to.Maximum = new decimal(new int[] {
            202752,
            0,
            0,
            0});
            this.numeric_register_to.Name = "numeric_register_to";
            this.numeric_register_to.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numeric_register_to.ValueChanged += new System.EventHandler(this.numeric_register_to_ValueChanged);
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
            // Log
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numeric_register_to);
            this.Controls.Add(this.numeric_register_from);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.text_log_pending_count);
            this.Controls.Add(this.button_save_log);
            this.Controls.Add(this.button_download_recent_log);
            this.Controls.Add(this.grid_log);
            this.Controls.Add(this.text_log_count);
            this.Controls.Add(this.button_download_log);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.button_clear_log);
            this.Name = "Log";
            ((System.ComponentModel.ISupportInitialize)(this.grid_log)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_register_from)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_register_to)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
