namespace Configuracion
{
    partial class DebugVariables
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebugVariables));
            this.grid_variables = new System.Windows.Forms.DataGridView();
            this.Column_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid_variables)).BeginInit();
            this.SuspendLayout();
            // 
            // grid_variables
            // 
            this.grid_variables.AllowUserToAddRows = false;
            this.grid_variables.AllowUserToDeleteRows = false;
            this.grid_variables.BackgroundColor = System.Drawing.Color.White;
            this.grid_variables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_name,
            this.Column_address,
            this.Column_value});
            resources.ApplyResources(this.grid_variables, "grid_variables");
            this.grid_variables.Name = "grid_variables";
            this.grid_variables.RowHeadersVisible = false;
            this.grid_variables.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_variables_CellEndEdit);
            // 
            // Column_name
            // 
            this.Column_name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column_name, "Column_name");
            this.Column_name.Name = "Column_name";
            this.Column_name.ReadOnly = true;
            // 
            // Column_address
            // 
            resources.ApplyResources(this.Column_address, "Column_address");
            this.Column_address.Name = "Column_address";
            this.Column_address.ReadOnly = true;
            // 
            // Column_value
            // 
            resources.ApplyResources(this.Column_value, "Column_value");
            this.Column_value.Name = "Column_value";
            // 
            // DebugVariables
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grid_variables);
            this.Name = "DebugVariables";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DebugVariables_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grid_variables)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView grid_variables;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_address;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_value;
    }
}
