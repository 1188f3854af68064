/*
 * Shows a grid of FraccAntiguo rows that is bound through a BindingSource to a private list. The
 * constructor builds the designer controls, sets the number formats on the grid columns, binds the
 * grid and then sets the paste button and read-only state. Rows added by code go through the
 * BindingSource, so the grid and the list stay in step. SoloLectura re-applies the control state
 * each time it is set, and GetUnidadesPH returns the rows as a new list of Fraccionamiento.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Controles
{
    public partial class CtlListaPHAnt : UserControl
    {
        /// <summary>
        /// Backing list for the grid; it is created in initDataGridViewFracc, so it exists from the
        /// end of the constructor on.
        /// </summary>
        private List<FraccAntiguo> _listFracc;
        protected BindingSource _bs;

        /// <summary>
        /// With '.' as the decimal separator, 1234.5 shows as "1,234.50". The value is copied into
        /// the column styles during construction, so a later change here reaches only
        /// txtNumero_Leave.
        /// </summary>
        public string FormatoNumero = "#,##0.00";
        /// <summary>
        /// Three decimals for the FI columns; 0.25 shows as "0.250".
        /// </summary>
        public string FormatoNumeroFracc = "#,##0.000"; /// formato para fracciones... 
        protected bool _modoEdicion = false;
        private bool _soloLectura = true;
        

        public CtlListaPHAnt()
        {
            InitializeComponent();
            this.Leave += new System.EventHandler(this.CtlUnidadPH3_Leave);
            // Must run after InitializeComponent, because it looks up the designer columns by
            // name.
            initDataGridViewFracc();
            updateControls();
        }

        public bool SoloLectura
        {
            get { return _soloLectura; }
            set
            {
                _soloLectura = value;
                // Setting the property recomputes the paste button and the grid's ReadOnly flag
                // straight away.
                updateControls();
            }
        }

        public bool ModoEdicion
        {
            get { return _modoEdicion; }
        }
        

        public void AddUnidadPH()
        {
            FraccAntiguo upH = new FraccAntiguo();
            // Adds an empty row through the same path as the overload below.
            AddUnidadPH(upH);
        }
        public void AddUnidadPH(FraccAntiguo uph)
        {
            // A null argument is ignored and raises no error.
            if (uph == null) return;
            addUPHToDGV(uph);
        }

        public List<FraccAntiguo> UnidadesPH
        {
            // Returns the live list. Changes made to it directly do not go through the
            // BindingSource, so the grid is not told about them.
            get { return _listFracc; }
        }

        public List<Fraccionamiento> GetUnidadesPH()
        {
            List<Fraccionamiento> fracciones = new List<Fraccionamiento>();
            // Copies each row, in grid order, into a new list. Adding or removing items there does
            // not change this control.
            foreach (FraccAntiguo fracc in _listFracc)
            {
                fracciones.Add(fracc);
            }
            return fracciones;
        }

        #region /// funciones privadas
        
        private void initDataGridViewFracc()
        {
            _listFracc = new List<FraccAntiguo>();

            string[] colNames = new string[] { "AConstruidaPrivada_", "AConstruidaComun_", 
                                                "ADescubiertaPrivada_", "ADescubiertaComun_" };
            foreach (string colName in colNames)
            {
                // Throws if a column name here does not match a designer column Name.
                this.dgvUPHVig.Columns[colName].DefaultCellStyle.Format = this.FormatoNumero;
                this.dgvUPHVig.Columns[colName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            colNames = new string[] { "FIP_", "FIPPorcentaje_","FIE_", "FIEPorcentaje_","FIS_", "FISPorcentaje_" };
            foreach (string colName in colNames)
            {
                this.dgvUPHVig.Columns[colName].DefaultCellStyle.Format = this.FormatoNumeroFracc;
                this.dgvUPHVig.Columns[colName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            // Only the designer columns are shown; they bind to the rows by DataPropertyName.
            this.dgvUPHVig.AutoGenerateColumns = false;

            _bs = new BindingSource();
            _bs.DataSource = _listFracc;
            _bs.AllowNew = true;

            this.dgvUPHVig.AllowUserToDeleteRows = true;
            // The grid is bound to the BindingSource, not to the list, so that Add on _bs updates
            // the display.
            this.dgvUPHVig.DataSource = _bs; 
        }

        private void addUPHToDGV(FraccAntiguo uph)
        {
            _bs.Add(uph);
        }

        private void updateControls()
        {
            // The button shows only when editing is allowed, edit mode is off and exactly one row
            // is selected. It is not recomputed when the selection changes.
            this.btnPegar.Visible = !_soloLectura && !_modoEdicion && dgvUPHVig.SelectedRows.Count == 1;
            this.dgvUPHVig.ReadOnly = _soloLectura;
        }

        public int Count
        {
            get
            {
                return _listFracc.Count;
            }
        }


        #endregion

        private void CtlUnidadPH3_Leave(object sender, EventArgs e)
        {
            // Hides the paste button whenever focus leaves the control.
            btnPegar.Visible = false;
        }

        private void btnAddUPH_Click(object sender, EventArgs e)
        {
            FraccAntiguo upH = new FraccAntiguo();
            addUPHToDGV(upH);
        }

        #region /// eventos de validacion de entradas
        private void txtNumero_Leave(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            double aux;
            if (double.TryParse(txt.Text, out aux))
            {
                // The text is parsed in the current culture and rewritten in FormatoNumero, so
                // "1234.5" becomes "1,234.50".
                txt.Text = aux.ToString(FormatoNumero);
            }
            else
            {
                // Text that cannot be parsed is replaced by zero in the same format, "0.00".
                txt.Text = 0.ToString(FormatoNumero);
            }
        }
        private void txtNumero_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys, digits and punctuation (such as '.', ',' and '-') pass through.
            // Letters and symbols such as '+' are dropped.
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)
                || char.IsPunctuation(e.KeyChar)))
            {
                e.Handled = true;
            }
        }
        private void txtEntero_Leave(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            int aux;
            if (int.TryParse(txt.Text, out aux))
            {
                txt.Text = aux.ToString();
            }
            else
            {
                // Text that is not an integer, for example "12.5", becomes "0". Text such as "007"
                // is normalised to "7".
                txt.Text = "0";
            }
        }
        private void txtEntero_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys are allowed, so a minus sign cannot be typed.
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }
        #endregion

        private void btnEliminar_Click(object sender, EventArgs e)
        {
                 
        }

        private void btnPegar_Click(object sender, EventArgs e)
        {
           
        }
        
    }
}
