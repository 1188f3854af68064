/*
 * Shows a grid of DerechoPropietario records that is bound through a BindingSource to a private
 * list. The constructor sets the number and date formats on the columns. Records are added or
 * cleared through the BindingSource so the grid follows, and GetSuperficieLegal adds up Superficie
 * over the same list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;
using System.Globalization;

namespace BRIVINO.Catastro.Controles
{
    public partial class CtlLstDerechoProp : UserControl
    {
        List<DerechoPropietario> _derechoProp;
        bool _onEdit;
        bool _soloLectura = false;
        private DateTimeFormatInfo dtfi;
        private DateTimeStyles styles;

        private BindingSource _bs;
        /// <summary>
        /// With '.' as the decimal separator, 12.5 shows as "12.50" and 12.3456 as "12.346".
        /// </summary>
        private string FormatoNro = "#,##0.00#";

        private string FormatoFecha = "dd/MM/yyyy";

        public CtlLstDerechoProp()
        {
            InitializeComponent();
            _derechoProp = new List<DerechoPropietario>();

            dtfi = (new CultureInfo("es-BO")).DateTimeFormat;
            styles = DateTimeStyles.None;

            this.dgvDerechoProp.Columns["Superficie"].DefaultCellStyle.Format = this.FormatoNro;
            this.dgvDerechoProp.Columns["FechaInscripcion"].DefaultCellStyle.Format = this.FormatoFecha;
            this.dgvDerechoProp.Columns["FechaTestimonio"].DefaultCellStyle.Format = this.FormatoFecha;

            _bs = new BindingSource();
            _bs.DataSource = _derechoProp;
            _bs.AllowNew = true;

            this.dgvDerechoProp.AllowUserToDeleteRows = true;
            // The grid binds to _bs, so Add and Clear on _bs update the display and _derechoProp
            // together.
            this.dgvDerechoProp.DataSource = _bs;     
        }

       

        public void SetDerechosPropietarios(List<DerechoPropietario> derechoProps)
        {
            // Appends to the rows already present and does not replace them; call ClearItems first
            // to replace them. A null list throws in the foreach.
            foreach (DerechoPropietario item in derechoProps)
            {
                _bs.Add(item);
            }
        }

        public void AddDerechoPropietario(DerechoPropietario dprop)
        {
            _bs.Add(dprop);
        }

        public void ClearItems()
        {
            _bs.Clear();
        }

        public double GetSuperficieLegal()
        {
            double superf = 0d;
            foreach (DerechoPropietario dprop in _derechoProp)
            {
                // An empty list gives 0. Rows with Superficie 120.5 and 80 give 200.5.
                superf += dprop.Superficie;
            }
            return superf;
        }

        public BindingSource DataBindingSource
        {
            get { return _bs; }
        }

        public List<DerechoPropietario> ListaDerechosProps
        {
            get { return _derechoProp; }
        }
  
        public event EventHandler UpdateData;
        public bool UsarControlAuxiliar = false;
    }
}
