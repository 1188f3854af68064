namespace BRIVINO.Catastro.Controles
{
    partial class CtlListaPHAnt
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
            this.btnPegar = new System.Windows.Forms.Button();
            this.dgvUPHVig = new System.Windows.Forms.DataGridView();
            this.Descripcion_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroPH_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Ubicacion_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDNivel_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ModoPH_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AConstruidaPrivada_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AConstruidaComun_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ADescubiertaPrivada_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ADescubiertaComun_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIP_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIPPorcentaje_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIE_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIEPorcentaje_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIS_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FISPorcentaje_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUPHVig)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPegar
            // 
            this.btnPegar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPegar.Image = global::BRIVINO.Catastro.Controles.Properties.Resources.paste_plain;
            this.btnPegar.Location = new System.Drawing.Point(5, 1);
            this.btnPegar.Name = "btnPegar";
            this.btnPegar.Size = new System.Drawing.Size(20, 20);
            this.btnPegar.TabIndex = 106;
            this.btnPegar.UseVisualStyleBackColor = true;
            this.btnPegar.Visible = false;
            this.btnPegar.Click += new System.EventHandler(this.btnPegar_Click);
            // 
            // dgvUPHVig
            // 
            this.dgvUPHVig.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(1);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUPHVig.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvUPHVig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUPHVig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Descripcion_,
            this.NumeroPH_,
            this.Ubicacion_,
            this.ID_,
            this.IDNivel_,
            this.ModoPH_,
            this.AConstruidaPrivada_,
            this.AConstruidaComun_,
            this.ADescubiertaPrivada_,
            this.ADescubiertaComun_,
            this.FIP_,
            this.FIPPorcentaje_,
            this.FIE_,
            this.FIEPorcentaje_,
            this.FIS_,
            this.FISPorcentaje_});
            this.dgvUPHVig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvUPHVig.Location = new System.Drawing.Point(0, 0);
            this.dgvUPHVig.Name = "dgvUPHVig";
            this.dgvUPHVig.RowHeadersWidth = 28;
            this.dgvUPHVig.Size = new System.Drawing.Size(837, 88);
            this.dgvUPHVig.TabIndex = 107;
            // 
            // Descripcion_
            // 
            this.Descripcion_.DataPropertyName = "Descripcion";
            this.Descripcion_.HeaderText = "Descripción";
            this.Descripcion_.Name = "Descripcion_";
            // 
            // NumeroPH_
            // 
            this.NumeroPH_.DataPropertyName = "NumeroPH";
            this.NumeroPH_.HeaderText = "Nro.";
            this.NumeroPH_.Name = "NumeroPH_";
            this.NumeroPH_.ToolTipText = "Número";
            this.NumeroPH_.Width = 30;
            // 
            // Ubicacion_
            // 
            this.Ubicacion_.DataPropertyName = "Ubicacion";
            this.Ubicacion_.HeaderText = "Ubicación";
            this.Ubicacion_.Name = "Ubicacion_";
            // 
            // ID_
            // 
            this.ID_.DataPropertyName = "ID";
            this.ID_.HeaderText = "Id";
            this.ID_.Name = "ID_";
            this.ID_.Visible = false;
            // 
            // IDNivel_
            // 
            this.IDNivel_.DataPropertyName = "IDNivel";
            this.IDNivel_.HeaderText = "IdNivel";
            this.IDNivel_.Name = "IDNivel_";
            this.IDNivel_.Visible = false;
            // 
            // ModoPH_
            // 
            this.ModoPH_.DataPropertyName = "ModoPH";
            this.ModoPH_.HeaderText = "Modo PH";
            this.ModoPH_.Name = "ModoPH_";
            this.ModoPH_.Visible = false;
            // 
            // AConstruidaPrivada_
            // 
            this.AConstruidaPrivada_.DataPropertyName = "AConstruidaPrivada";
            this.AConstruidaPrivada_.HeaderText = "Area Construida Privada";
            this.AConstruidaPrivada_.Name = "AConstruidaPrivada_";
            this.AConstruidaPrivada_.Width = 60;
            // 
            // AConstruidaComun_
            // 
            this.AConstruidaComun_.DataPropertyName = "AConstruidaComun";
            this.AConstruidaComun_.HeaderText = "Area Construida Común";
            this.AConstruidaComun_.Name = "AConstruidaComun_";
            this.AConstruidaComun_.Width = 60;
            // 
            // ADescubiertaPrivada_
            // 
            this.ADescubiertaPrivada_.DataPropertyName = "ADescubiertaPrivada";
            this.ADescubiertaPrivada_.HeaderText = "Area Descubierta Privada";
            this.ADescubiertaPrivada_.Name = "ADescubiertaPrivada_";
            this.ADescubiertaPrivada_.Width = 65;
            // 
            // ADescubiertaComun_
            // 
            this.ADescubiertaComun_.DataPropertyName = "ADescubiertaComun";
            this.ADescubiertaComun_.HeaderText = "Area Descubierta Común";
            this.ADescubiertaComun_.Name = "ADescubiertaComun_";
            this.ADescubiertaComun_.Width = 65;
            // 
            // FIP_
            // 
            this.FIP_.DataPropertyName = "FIP";
            this.FIP_.HeaderText = "F.I.P.";
            this.FIP_.Name = "FIP_";
            this.FIP_.Width = 50;
            // 
            // FIPPorcentaje_
            // 
            this.FIPPorcentaje_.DataPropertyName = "FIPPorcentaje";
            this.FIPPorcentaje_.HeaderText = "%FIP";
            this.FIPPorcentaje_.Name = "FIPPorcentaje_";
            this.FIPPorcentaje_.Width = 50;
            // 
            // FIE_
            // 
            this.FIE_.DataPropertyName = "FIE";
            this.FIE_.HeaderText = "FIE";
            this.FIE_.Name = "FIE_";
            this.FIE_.Width = 50;
            // 
            // FIEPorcentaje_
            // 
            this.FIEPorcentaje_.DataPropertyName = "FIEPorcentaje";
            this.FIEPorcentaje_.HeaderText = "%FIE";
            this.FIEPorcentaje_.Name = "FIEPorcentaje_";
            this.FIEPorcentaje_.Width = 50;
            // 
            // FIS_
            // 
            this.FIS_.DataPropertyName = "FIS";
            this.FIS_.HeaderText = "F.I.S.";
            this.FIS_.Name = "FIS_";
            this.FIS_.Width = 50;
            // 
            // FISPorcentaje_
            // 
            this.FISPorcentaje_.DataPropertyName = "FISPorcentaje";
            this.FISPorcentaje_.HeaderText = "FIS%";
            this.FISPorcentaje_.Name = "FISPorcentaje_";
            this.FISPorcentaje_.Width = 50;
            // 
            // CtlListaPHAnt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnPegar);
            this.Controls.Add(this.dgvUPHVig);
            this.Name = "CtlListaPHAnt";
            this.Size = new System.Drawing.Size(837, 88);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUPHVig)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnPegar;
        private System.Windows.Forms.DataGridView dgvUPHVig;
        private System.Windows.Forms.DataGridViewTextBoxColumn Descripcion_;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroPH_;
        private System.Windows.Forms.DataGridViewTextBoxColumn Ubicacion_;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID_;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDNivel_;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModoPH_;
        private System.Windows.Forms.DataGridViewTextBoxColumn AConstruidaPrivada_;
        private System.Windows.Forms.DataGridViewTextBoxColumn AConstruidaComun_;
        private System.Windows.Forms.DataGridViewTextBoxColumn ADescubiertaPrivada_;
        private System.Windows.Forms.DataGridViewTextBoxColumn ADescubiertaComun_;
        private System.Windows.Forms.DataGridViewTextBoxColumn FIP_;
        private System.Windows.Forms.DataGridViewTextBoxColumn FIPPorcentaje_;
        private System.Windows.Forms.DataGridViewTextBoxColumn FIE_;
        private System.Windows.Forms.DataGridViewTextBoxColumn FIEPorcentaje_;
        private System.Windows.Forms.DataGridViewTextBoxColumn FIS_;
        private System.Windows.Forms.DataGridViewTextBoxColumn FISPorcentaje_;
    }
}
