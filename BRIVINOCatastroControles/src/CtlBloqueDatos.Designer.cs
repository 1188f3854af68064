namespace BRIVINO.Catastro.Controles
{
    partial class CtlBloqueDatos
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvBloque = new System.Windows.Forms.DataGridView();
            this.colDescripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBloque)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvBloque
            // 
            this.dgvBloque.AllowUserToAddRows = false;
            this.dgvBloque.AllowUserToDeleteRows = false;
            this.dgvBloque.AllowUserToResizeRows = false;
            this.dgvBloque.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvBloque.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvBloque.ColumnHeadersHeight = 23;
            this.dgvBloque.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvBloque.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDescripcion});
            this.dgvBloque.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBloque.Location = new System.Drawing.Point(0, 0);
            this.dgvBloque.MultiSelect = false;
            this.dgvBloque.Name = "dgvBloque";
            this.dgvBloque.RowHeadersVisible = false;
            this.dgvBloque.RowTemplate.Height = 22;
            this.dgvBloque.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvBloque.Size = new System.Drawing.Size(234, 150);
            this.dgvBloque.TabIndex = 0;
            this.dgvBloque.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvBloque_CellFormatting);
            this.dgvBloque.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBloque_CellValueChanged);
            // 
            // colDescripcion
            // 
            this.colDescripcion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.colDescripcion.DefaultCellStyle = dataGridViewCellStyle1;
            this.colDescripcion.HeaderText = "";
            this.colDescripcion.Name = "colDescripcion";
            this.colDescripcion.ReadOnly = true;
            this.colDescripcion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CtlBloqueDatos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvBloque);
            this.Name = "CtlBloqueDatos";
            this.Size = new System.Drawing.Size(234, 150);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBloque)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.DataGridView dgvBloque;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescripcion;
    }
}
