using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Controles
{
    public class CtlListaPHVigente : UserControl
    {

        private List<FraccVigente> _listFracc;

        protected BindingSource _bs;

        private Button btnPegar;
        private DataGridView dgvUPHVig;
        private DataGridViewTextBoxColumn Descripcion_;
        private DataGridViewTextBoxColumn NumeroPH_;
        private DataGridViewTextBoxColumn Ubicacion_;
        private DataGridViewTextBoxColumn ID_;
        private DataGridViewTextBoxColumn IDNivel_;
        private DataGridViewTextBoxColumn ModoPH_;
        private DataGridViewTextBoxColumn ACubiertaPrivada_;
        private DataGridViewTextBoxColumn ACubiertaComunPrivada_;
        private DataGridViewTextBoxColumn ACubiertaComun_;
        private DataGridViewTextBoxColumn ADescubiertaPrivada_;
        private DataGridViewTextBoxColumn ADescubiertaComunPrivada_;
        private DataGridViewTextBoxColumn ADescubiertaComun_;
        private DataGridViewTextBoxColumn FIP_;
        private DataGridViewTextBoxColumn FIPPorcentaje_;
        private DataGridViewTextBoxColumn FIS_;
        private DataGridViewTextBoxColumn FISPorcentaje_;

        public string FormatoNumero = "#,##0.00";
        public string FormatoNumeroFracc = "#,##0.00#";
        /// <summary>
        /// Indica si el grupo de controles esta activo
        /// </summary>
        protected bool _modoEdicion = false;

        private bool _soloLectura = true;

        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        public CtlListaPHVigente()
        {
            InitializeComponent();
            this.Leave += new EventHandler(CtlUnidadPH3_Leave);

            initDataGridViewFracc();
            updateControls();
        }

        /// <summary>
        /// Obtiene o determina si el control esta en modo de solo lectura
        /// </summary>
        public bool SoloLectura
        {
            get { return _soloLectura; }
            set
            {
                _soloLectura = value;
                updateControls();
            }
        }
        /// <summary>
        /// Determina si el control está en modo de creación o edición
        /// </summary>
        public bool ModoEdicion
        {
            get { return _modoEdicion; }
        }
        /// <summary>
        /// Agrega una edificacion  al lote r.
        /// </summary> 
        public void AddUnidadPH()
        {
            FraccVigente uph = new FraccVigente();
            AddUnidadPH(uph);
        }
        /// <summary>
        /// Agrega una edificacion  al lote r.
        /// </summary> 
        public void AddUnidadPH(FraccVigente uph)
        {
            if (uph == null) return;

            addUPHToDGV(uph);
        }

        public List<FraccVigente> UnidadesPH { get { return _listFracc; } }

        public List<Fraccionamiento> GetUnidadesPH()
        {
            List<Fraccionamiento> listHH = new List<Fraccionamiento>();
            foreach (Fraccionamiento uph in _listFracc)
            {
                listHH.Add(uph);
            }
            return listHH;
        }

        private void initDataGridViewFracc()
        {
            _listFracc = new List<FraccVigente>();
            DataGridViewCellStyle headerList = dgvUPHVig.ColumnHeadersDefaultCellStyle.Clone();
            Font headerFont = new System.Drawing.Font("Arial", 7F);
            headerList.Font = headerFont;
            string[] numberCols = { "ACubiertaPrivada_", "ACubiertaComunPrivada_", "ACubiertaComun_", "ADescubiertaPrivada_", "ADescubiertaComunPrivada_", "ADescubiertaComun_" };
            foreach (string col in numberCols)
            {
                dgvUPHVig.Columns[col].HeaderCell.Style = headerList;
                dgvUPHVig.Columns[col].DefaultCellStyle.Format = FormatoNumero;
                dgvUPHVig.Columns[col].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            string[] numberCols2 = { "FIP_", "FIPPorcentaje_", "FIS_", "FISPorcentaje_"};
            foreach (string col in numberCols2)
            {
                dgvUPHVig.Columns[col].DefaultCellStyle.Format = FormatoNumeroFracc;
                dgvUPHVig.Columns[col].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            dgvUPHVig.AutoGenerateColumns = false;
            _bs = new BindingSource();
            _bs.DataSource = _listFracc;
            _bs.AllowNew = true;
            dgvUPHVig.AllowUserToDeleteRows = true;
            dgvUPHVig.DataSource = _bs;
        }

        private void addUPHToDGV(FraccVigente uph)
        {
            _bs.Add(uph);
        }

        private void updateControls()
        {
            btnPegar.Visible = !_soloLectura && !_modoEdicion && dgvUPHVig.SelectedRows.Count == 1;//Mostrar  pegar solo cuando esta seleccionado un registro

            dgvUPHVig.ReadOnly = _soloLectura;
        }

        public int Count { get { return _listFracc.Count; } }

        private void CtlUnidadPH3_Leave(object sender, EventArgs e)
        {
            btnPegar.Visible = false;
        }

        private void btnAddUPH_Click(object sender, EventArgs e)
        {
            FraccVigente uph = new FraccVigente();
            addUPHToDGV(uph);
        }

        private void txtNumero_Leave(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            double v;
            if (double.TryParse(txt.Text, out v))
            {
                txt.Text = v.ToString(FormatoNumero);
            }
            else
            {
                txt.Text = ((double)0).ToString(FormatoNumero);
            }
        }

        private void txtNumero_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true; //Event.prevent
            }
        }

        private void txtEntero_Leave(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            int v;
            if (int.TryParse(txt.Text, out v))
            {
                txt.Text = v.ToString();
            }
            else
            {
                txt.Text = "0";
            }
        }

        private void txtEntero_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true; //Event.prevent
            }
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
        }

        private void btnPegar_Click(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// : Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            this.ACubiertaPrivada_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ACubiertaComunPrivada_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ACubiertaComun_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ADescubiertaPrivada_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ADescubiertaComunPrivada_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ADescubiertaComun_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIP_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIPPorcentaje_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.ACubiertaPrivada_,
            this.ACubiertaComunPrivada_,
            this.ACubiertaComun_,
            this.ADescubiertaPrivada_,
            this.ADescubiertaComunPrivada_,
            this.ADescubiertaComun_,
            this.FIP_,
            this.FIPPorcentaje_,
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
            // ACubiertaPrivada_
            // 
            this.ACubiertaPrivada_.DataPropertyName = "ACubiertaPrivada";
            this.ACubiertaPrivada_.HeaderText = "Area Cubierta Privada";
            this.ACubiertaPrivada_.Name = "ACubiertaPrivada_";
            this.ACubiertaPrivada_.Width = 60;
            // 
            // ACubiertaComunPrivada_
            // 
            this.ACubiertaComunPrivada_.DataPropertyName = "ACubiertaComunPrivada";
            this.ACubiertaComunPrivada_.HeaderText = "Area Cubierta Común Privada";
            this.ACubiertaComunPrivada_.Name = "ACubiertaComunPrivada_";
            this.ACubiertaComunPrivada_.Width = 60;
            // 
            // ACubiertaComun_
            // 
            this.ACubiertaComun_.DataPropertyName = "ACubiertaComun";
            this.ACubiertaComun_.HeaderText = "Area Cubierta Común";
            this.ACubiertaComun_.Name = "ACubiertaComun_";
            this.ACubiertaComun_.Width = 60;
            // 
            // ADescubiertaPrivada_
            // 
            this.ADescubiertaPrivada_.DataPropertyName = "ADescubiertaPrivada";
            this.ADescubiertaPrivada_.HeaderText = "Area Descubierta Privada";
            this.ADescubiertaPrivada_.Name = "ADescubiertaPrivada_";
            this.ADescubiertaPrivada_.Width = 65;
            // 
            // ADescubiertaComunPrivada_
            // 
            this.ADescubiertaComunPrivada_.DataPropertyName = "ADescubiertaComunPrivada";
            this.ADescubiertaComunPrivada_.HeaderText = "Area Descubierta Común Privada";
            this.ADescubiertaComunPrivada_.Name = "ADescubiertaComunPrivada_";
            this.ADescubiertaComunPrivada_.Width = 65;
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
            // FIS_
            // 
            this.FIS_.DataPropertyName = "FIS";
            this.FIS_.HeaderText = "FIS";
            this.FIS_.Name = "FIS_";
            this.FIS_.Width = 50;
            // 
            // FISPorcentaje_
            // 
            this.FISPorcentaje_.DataPropertyName = "FISPorcentaje";
            this.FISPorcentaje_.HeaderText = "%FIS";
            this.FISPorcentaje_.Name = "FISPorcentaje_";
            this.FISPorcentaje_.Width = 50;
            // 
            // CtlListaPHVigente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnPegar);
            this.Controls.Add(this.dgvUPHVig);
            this.Name = "CtlListaPHVigente";
            this.Size = new System.Drawing.Size(837, 88);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUPHVig)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
