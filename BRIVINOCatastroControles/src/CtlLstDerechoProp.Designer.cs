namespace BRIVINO.Catastro.Controles
{
    partial class CtlLstDerechoProp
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
            this.dgvDerechoProp = new System.Windows.Forms.DataGridView();
            this.Notario = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FechaInscripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Matricula = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroTestimonio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FechaTestimonio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Superficie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDerechoProp)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvDerechoProp
            // 
            this.dgvDerechoProp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvDerechoProp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDerechoProp.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Notario,
            this.FechaInscripcion,
            this.Matricula,
            this.NumeroTestimonio,
            this.FechaTestimonio,
            this.Superficie});
            this.dgvDerechoProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDerechoProp.Location = new System.Drawing.Point(0, 0);
            this.dgvDerechoProp.Name = "dgvDerechoProp";
            this.dgvDerechoProp.RowHeadersWidth = 28;
            this.dgvDerechoProp.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvDerechoProp.Size = new System.Drawing.Size(773, 80);
            this.dgvDerechoProp.TabIndex = 0;
            // 
            // Notario
            // 
            this.Notario.DataPropertyName = "Notario";
            this.Notario.HeaderText = "NOMBRE NOTARIO";
            this.Notario.Name = "Notario";
            this.Notario.Width = 160;
            // 
            // FechaInscripcion
            // 
            this.FechaInscripcion.DataPropertyName = "FechaInscripcion";
            this.FechaInscripcion.HeaderText = "FECHA. INSCRIPCIÓN";
            this.FechaInscripcion.Name = "FechaInscripcion";
            // 
            // Matricula
            // 
            this.Matricula.DataPropertyName = "Matricula";
            this.Matricula.HeaderText = "MATRICULA ó PARTIDA";
            this.Matricula.Name = "Matricula";
            this.Matricula.Width = 140;
            // 
            // NumeroTestimonio
            // 
            this.NumeroTestimonio.DataPropertyName = "NumeroTestimonio";
            this.NumeroTestimonio.HeaderText = "Nº TESTIMONIO";
            this.NumeroTestimonio.Name = "NumeroTestimonio";
            // 
            // FechaTestimonio
            // 
            this.FechaTestimonio.DataPropertyName = "FechaTestimonio";
            this.FechaTestimonio.HeaderText = "FECHA TESTIMONIO";
            this.FechaTestimonio.Name = "FechaTestimonio";
            // 
            // Superficie
            // 
            this.Superficie.DataPropertyName = "Superficie";
            this.Superficie.HeaderText = "SUPERFICIE";
            this.Superficie.Name = "Superficie";
            // 
            // CtlLstDerechoProp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvDerechoProp);
            this.Name = "CtlLstDerechoProp";
            this.Size = new System.Drawing.Size(773, 80);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDerechoProp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.DataGridView dgvDerechoProp;
        private System.Windows.Forms.DataGridViewTextBoxColumn Notario;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaInscripcion;
        private System.Windows.Forms.DataGridViewTextBoxColumn Matricula;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroTestimonio;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaTestimonio;
        private System.Windows.Forms.DataGridViewTextBoxColumn Superficie;

    }
}
