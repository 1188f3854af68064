namespace BRIVINO.Catastro.Controles
{
    partial class CtlLstPropietarios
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
            this.dgvPropietarios = new System.Windows.Forms.DataGridView();
            this.apPaterno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.apMaterno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nombres = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Porcentaje = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TipoDocumento = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.NumeroDocumento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LugarExpedido = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PMC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdZona = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Direccion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FechaNacimiento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPropietarios)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPropietarios
            // 
            this.dgvPropietarios.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvPropietarios.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPropietarios.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.apPaterno,
            this.apMaterno,
            this.Nombres,
            this.Porcentaje,
            this.TipoDocumento,
            this.NumeroDocumento,
            this.LugarExpedido,
            this.PMC,
            this.IdZona,
            this.Direccion,
            this.FechaNacimiento});
            this.dgvPropietarios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPropietarios.Location = new System.Drawing.Point(0, 0);
            this.dgvPropietarios.Name = "dgvPropietarios";
            this.dgvPropietarios.RowHeadersWidth = 32;
            this.dgvPropietarios.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvPropietarios.Size = new System.Drawing.Size(700, 150);
            this.dgvPropietarios.TabIndex = 0;
            // 
            // apPaterno
            // 
            this.apPaterno.DataPropertyName = "Paterno";
            this.apPaterno.HeaderText = "AP. PATERNO";
            this.apPaterno.Name = "apPaterno";
            this.apPaterno.Width = 120;
            // 
            // apMaterno
            // 
            this.apMaterno.DataPropertyName = "Materno";
            this.apMaterno.HeaderText = "AP. MATERNO";
            this.apMaterno.Name = "apMaterno";
            this.apMaterno.Width = 120;
            // 
            // Nombres
            // 
            this.Nombres.DataPropertyName = "Nombres";
            this.Nombres.HeaderText = "NOMBRE(S)";
            this.Nombres.Name = "Nombres";
            this.Nombres.Width = 120;
            // 
            // Porcentaje
            // 
            this.Porcentaje.DataPropertyName = "Porcentaje";
            this.Porcentaje.HeaderText = "(%)";
            this.Porcentaje.Name = "Porcentaje";
            this.Porcentaje.ToolTipText = "Porcentaje de Participación Propietaria";
            this.Porcentaje.Width = 50;
            // 
            // TipoDocumento
            // 
            this.TipoDocumento.DataPropertyName = "TipoDocumento";
            this.TipoDocumento.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.TipoDocumento.DisplayStyleForCurrentCellOnly = true;
            this.TipoDocumento.HeaderText = "TIPO DOC.";
            this.TipoDocumento.Name = "TipoDocumento";
            this.TipoDocumento.Width = 80;
            // 
            // NumeroDocumento
            // 
            this.NumeroDocumento.DataPropertyName = "NumeroDocumento";
            this.NumeroDocumento.HeaderText = "NÚMERO";
            this.NumeroDocumento.Name = "NumeroDocumento";
            this.NumeroDocumento.ToolTipText = "Número de Documento";
            this.NumeroDocumento.Width = 80;
            // 
            // LugarExpedido
            // 
            this.LugarExpedido.DataPropertyName = "LugarExpedido";
            this.LugarExpedido.HeaderText = "EXPEDIDO";
            this.LugarExpedido.Name = "LugarExpedido";
            this.LugarExpedido.Width = 80;
            // 
            // PMC
            // 
            this.PMC.DataPropertyName = "PMC";
            this.PMC.HeaderText = "P.M.C.";
            this.PMC.Name = "PMC";
            this.PMC.Width = 80;
            // 
            // IdZona
            // 
            this.IdZona.HeaderText = "IdZona";
            this.IdZona.Name = "IdZona";
            this.IdZona.Visible = false;
            // 
            // Direccion
            // 
            this.Direccion.HeaderText = "Direccion";
            this.Direccion.Name = "Direccion";
            this.Direccion.Visible = false;
            // 
            // FechaNacimiento
            // 
            this.FechaNacimiento.HeaderText = "FechaNacimiento";
            this.FechaNacimiento.Name = "FechaNacimiento";
            this.FechaNacimiento.Visible = false;
            // 
            // CtlLstPropietarios
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvPropietarios);
            this.Name = "CtlLstPropietarios";
            this.Size = new System.Drawing.Size(700, 150);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPropietarios)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.DataGridView dgvPropietarios;
        private System.Windows.Forms.DataGridViewTextBoxColumn apPaterno;
        private System.Windows.Forms.DataGridViewTextBoxColumn apMaterno;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nombres;
        private System.Windows.Forms.DataGridViewTextBoxColumn Porcentaje;
        private System.Windows.Forms.DataGridViewComboBoxColumn TipoDocumento;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDocumento;
        private System.Windows.Forms.DataGridViewTextBoxColumn LugarExpedido;
        private System.Windows.Forms.DataGridViewTextBoxColumn PMC;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdZona;
        private System.Windows.Forms.DataGridViewTextBoxColumn Direccion;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaNacimiento;

    }
}
