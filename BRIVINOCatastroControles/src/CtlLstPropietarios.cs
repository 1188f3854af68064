/*
 * Shows a grid of Propietario records that is bound through a BindingSource to a private list. The
 * document-type column is a combo box filled from the TipoDocumentoIdentidad values. It stores
 * each enum value as the cell value and shows that value's description in upper case. Owners are
 * appended or cleared through the BindingSource so the grid and the list stay in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;
using RenlaRio;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// lista de propietarios
    /// </summary>
    public partial class CtlLstPropietarios : UserControl
    {
        List<Propietario> _propietarios;

        bool _onEdit;
        string _formatoNro = "#,##0.00#";
        bool _soloLectura = false;

        private BindingSource _bs;

        public CtlLstPropietarios()
        {
            InitializeComponent();
            _propietarios = new List<Propietario>();

            DataGridViewComboBoxColumn cbxtipodoc = (DataGridViewComboBoxColumn)this.dgvPropietarios.Columns["TipoDocumento"];
            // Binding to the dictionary exposes its KeyValuePair entries, hence "Key" for the
            // stored value and "Value" for the text shown.
            cbxtipodoc.DataSource = new BindingSource(obtenerDictTipoDoc(), null);
            cbxtipodoc.DisplayMember = "Value";
            cbxtipodoc.ValueMember = "Key";


            // With '.' as the decimal separator, 50 shows as "50.00" and 33.3333 as "33.333".
            this.dgvPropietarios.Columns["Porcentaje"].DefaultCellStyle.Format = this._formatoNro;

            _bs = new BindingSource();
            _bs.DataSource = _propietarios;
            _bs.AllowNew = true;

            this.dgvPropietarios.AllowUserToDeleteRows = true;
            this.dgvPropietarios.DataSource = _bs; 
        }

        public void AddPropietario(Propietario propiet)
        {
            // A null owner is skipped.
            if (propiet != null)
            {
                _bs.Add(propiet);
            }
        }
        
        public void SetPropietarios(List<Propietario> propietarios)
        {
            // Appends to the rows already present; call ClearAll first to replace them.
            foreach (Propietario prop in propietarios)
            {
                _bs.Add(prop);
            }
            dgvPropietarios.Invalidate();      
        }

        public void ClearAll()
        {
            _bs.Clear();
        }

        public int Contar()
        {
            return _propietarios.Count;
        }
     
        public BindingSource DataBindingSource
        {
            get { return _bs; }
        }

        public List<Propietario> ListaPropietarios
        {
            get { return _propietarios; }
        }

        protected Dictionary<TipoDocumentoIdentidad, string> obtenerDictTipoDoc()
        {
            Dictionary<TipoDocumentoIdentidad, string> tipodoc = new Dictionary<TipoDocumentoIdentidad, string>();
            foreach (TipoDocumentoIdentidad item in Utility.EnumToList<TipoDocumentoIdentidad>())
            {
                // The description whose upper-case form is "NINGUNO" is shown as a single space.
                // Dictionary.Add throws if the same enum value appears twice.
                string desc = Utility.GetEnumDescription(item).ToUpper();
                if (desc == "NINGUNO") desc = " ";
                tipodoc.Add(item, desc);
            }
            return tipodoc;
        }
    }
}
