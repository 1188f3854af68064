/*
 * A modal dialog that collects the starting parameters of a property record: the record type,
 * building counts, horizontal-property options, the responsible professional, the applicant and
 * survey data. Callers fill it through its public properties, show it, and read the same
 * properties back when DialogResult is OK. The record type picked in the combo decides which
 * groups and buttons are enabled, so TipoRegistro, DefaultIxbenor and the prorrateo checkbox all
 * feed the shared enabling rules in the event handlers. The applicant fields can also travel as
 * one pipe-separated string through GetSolicitanteString and SetSolcitante.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;
using RenlaRio;
namespace BRIVINO.Catastro.Controles
{
    public partial class FrmInicial : Form
    {
        /// <summary>
        /// Kept in step with the combo by comboBox1_SelectedIndexChanged; the enabling rules read
        /// it.
        /// </summary>
        TipoRegistroPredio _tiporegistro;
        string [] _descniveles = new string[1];
        /// <summary>
        /// Path of a record file used by the link to copy general data; null disables the link.
        /// </summary>
        string _defaultIxbenor;

        public FrmInicial()
        {
            // Filling the list selects index 0, which runs comboBox1_SelectedIndexChanged and sets
            // the first type's enabled state before the form is shown.
            InitializeComponent();
            //llenar lista de tipo de Registro
            PopulateListaTipoRegistro();

            // Index 0 is the blank entry, so CondicionApoderado starts as an empty string.
            this.cboEsApoderado.SelectedIndex = 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it with OK.
            this.DialogResult = DialogResult.OK;
        }

        public TipoRegistroPredio TipoRegistro
        {
            get
            {
                return _tiporegistro;
            }
            set
            {
                // The field is stored first; if no item matches, the combo keeps its old selection
                // while the field holds the new value.
                _tiporegistro = value;
                foreach (object obj in this.cboTipoRegistro.Items)
                {
                    ItemComboBox<TipoRegistroPredio> item = obj as ItemComboBox<TipoRegistroPredio>;
                    if (item != null)
                    {
                        if (item.Value == _tiporegistro)
                        {
                            // Changing the selection raises SelectedIndexChanged, which sets the
                            // field again and applies the enabled state for this type.
                            this.cboTipoRegistro.SelectedItem = obj;
                            break;
                        }
                    }
                }
            }
        }

        public int Pisos
        {
            get { return (int)nudNiveles.Value; }
            // NumericUpDown throws if the value is outside its range; this one allows 0 to 200,
            // the other two counts keep the default 0 to 100.
            set { nudNiveles.Value = value; }
        }

        public int Sotanos
        {
            get { return (int)nudSotanos.Value; }
            set { nudSotanos.Value = value; }
        }

        public int NumeroBloques
        {
            get { return (int)nudNrobloques.Value; }
            set { nudNrobloques.Value = value; }
        }

        public TipoModoPH ModoPH
        {
            get { return chbFraccionamientoAntiguo.Checked ? TipoModoPH.ANTIGUO : TipoModoPH.VIGENTE; }
            // Any value other than ANTIGUO unchecks the box, so it reads back as VIGENTE.
            set { chbFraccionamientoAntiguo.Checked = (value == TipoModoPH.ANTIGUO); }
        }

        public bool ActualizarCapas
        {
            // Read-only; the checkbox starts checked and is hidden by SetReadOnly(true) and
            // EnablePartial.
            get { return chkCapas.Checked; }
        }

        public string PropesionalResponsable
        {
            get { return txtNombreProfesional.Text; }
            set { txtNombreProfesional.Text = value; }
        }

        public string NroRegistroProfesional
        {
            get { return txtNroRegistro.Text; }
            set { txtNroRegistro.Text = value; }
        }

        public string Telefono
        {
            get { return txtTelefono.Text; }
            set { txtTelefono.Text = value; }
        }

        public string EMail
        {
            get { return txtEMail.Text; }
            set { txtEMail.Text = value; }
        }

        public DateTime FechaDeRegistro
        {
            get { return dtpFechaRegistro.Value; }
            set { dtpFechaRegistro.Value = value; }
        }

        public ModoProrrateoMPH Prorrateo
        {
            get { return this.chbProrrateoManual.Checked ? ModoProrrateoMPH.Manual : ModoProrrateoMPH.Normal; }
            set { chbProrrateoManual.Checked = value == ModoProrrateoMPH.Manual; }
        }

        public ModoEdicionSupBloques EditarSupBloques
        {
            get { return this.chkEdicionTablaSup.Checked ? ModoEdicionSupBloques.Modificar : ModoEdicionSupBloques.Automatico; }
            set { chkEdicionTablaSup.Checked = (value == ModoEdicionSupBloques.Modificar); }
        }

        //datos Solicitante
        public string SolicitantePaterno
        {
            get { return txtSoliciPaterno.Text; }
            set { txtSoliciPaterno.Text = value; }
        }

        public string SolicitanteMaterno
        {
            get { return txtSoliciMaterno.Text; }
            set { txtSoliciMaterno.Text = value; }
        }

        public string SolicitanteNombre
        {
            get { return txtSoliciNombres.Text; }
            set { txtSoliciNombres.Text = value; }
        }

        public string SolicitanteCI
        {
            get { return txtCISolicitante.Text; }
            set { txtCISolicitante.Text = value; }
        }

        public string CondicionApoderado
        {
            // With the blank item selected this returns an empty string, not null.
            get { return cboEsApoderado.SelectedItem != null ? cboEsApoderado.SelectedItem.ToString() : string.Empty; }
            set
            {
                // Case-sensitive match against the three fixed items; a value matching none leaves
                // the selection unchanged.
                foreach (object item in cboEsApoderado.Items)
                {
                    string str = item as string;
                    if (str != null)
                    {
                        if (str == value)
                        {
                            this.cboEsApoderado.SelectedItem = item;
                            break;
                        }
                    }
                }

            }
        }

        public string GetSolicitanteString()
        {
            // Order is paternal, maternal, names, ID, condition; e.g. "A", "B", "C", "123" and
            // "APODERADO" give "A|B|C|123|APODERADO", and all-empty fields give "||||".
            string[] cadenas = new string[]{
                SolicitantePaterno ?? string.Empty,
                SolicitanteMaterno ?? string.Empty,
                SolicitanteNombre ?? string.Empty,
                SolicitanteCI ?? string.Empty,
                CondicionApoderado ?? string.Empty
          };
            return String.Join("|", cadenas);
        }

        public void SetSolcitante(string data)
        {
            string solicitante = data ?? string.Empty;

            // The indexer lookups below throw KeyNotFoundException if the returned dictionary
            // lacks any of the five keys.
            Dictionary<string, string> diccionario = PredioCatastro.GetDataSolicitante(solicitante);

            SolicitantePaterno = diccionario["PATERNO"];
            SolicitanteMaterno = diccionario["MATERNO"];
            SolicitanteNombre = diccionario["NOMBRE"];
            SolicitanteCI = diccionario["CI"];
            CondicionApoderado = diccionario["CONDICION"];
        }
        //datos Otros
        public string NumeroSitram
        {
            get { return txtSitram.Text; }
            set { txtSitram.Text = value; }
        }

        public string IdLevantamiento
        {
            get { return txtLevantamiento.Text; }
            set { txtLevantamiento.Text = value; }
        }

        public string Supervisor
        {
            get { return txtSupervisor.Text; }
            set { txtSupervisor.Text = value; }
        }

        public string DefaultIxbenor
        {
            get { return _defaultIxbenor; }
            // Same rule as in comboBox1_SelectedIndexChanged, so the link state is right whichever
            // of type and path is set last.
            set { _defaultIxbenor = value; lnkActualizar.Enabled = _defaultIxbenor != null && _tiporegistro != TipoRegistroPredio.Ninguno; }
        }

        #region Eventos

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every item comes from PopulateListaTipoRegistro as an ItemComboBox; with no
            // selection item is null and the next line throws.
            ItemComboBox<TipoRegistroPredio> item = this.cboTipoRegistro.SelectedItem as ItemComboBox<TipoRegistroPredio>;
            _tiporegistro = item.Value;

            switch (_tiporegistro)
            {
                // A disabled group also disables its children, so controls inside it need no
                // separate change here.
                case TipoRegistroPredio.Ninguno:
                    this.grpEdificaciones.Enabled = false;
                    this.grpPH.Enabled = false;
                    break;
                case TipoRegistroPredio.Terreno:
                    this.grpEdificaciones.Enabled = false;
                    this.grpPH.Enabled = false;
                    break;
                case TipoRegistroPredio.PropiedadUnifamiliar:
                    this.grpEdificaciones.Enabled = true;
                    this.grpPH.Enabled = false;
                    this.nudNrobloques.Enabled = true;
                    this.chkEdicionTablaSup.Enabled = true;
                    break;
                case TipoRegistroPredio.MatrizPH:
                    this.grpEdificaciones.Enabled = true;
                    this.grpPH.Enabled = true;
                    this.chbProrrateoManual.Enabled = true;

                    // In a matrix with manual prorrateo the block count and table editing stay
                    // locked, matching checkBox2_CheckedChanged.
                    this.nudNrobloques.Enabled = !this.chbProrrateoManual.Checked;
                    this.chkEdicionTablaSup.Enabled = !this.chbProrrateoManual.Checked;
                    break;
                case TipoRegistroPredio.PropiedadHorizontal:
                    this.grpEdificaciones.Enabled = false;
                    this.grpPH.Enabled = true;
                    // Prorrateo stays visible but cannot be changed for a single
                    // horizontal-property unit.
                    this.chbProrrateoManual.Enabled = false;
                    break;
            }
            this.lnkActualizar.Enabled = _tiporegistro != TipoRegistroPredio.Ninguno && _defaultIxbenor != null;

            // These controls are usable only once a real type other than Ninguno is chosen.
            List<Control> lcontroles = new List<Control>()
            {
                btnAceptar,
                grpProfesional,
                grpOtros,
                grpSolicitante,
                dtpFechaRegistro,
                chkCapas
            };
            foreach (Control c in lcontroles)
                c.Enabled = _tiporegistro != TipoRegistroPredio.Ninguno;
        }

        private void PopulateListaTipoRegistro()
        {
            // Items follow the enum's order and show each value's description text.
            foreach (TipoRegistroPredio tipo in Utility.EnumToList<TipoRegistroPredio>())
            {
                {
                    String descr = Utility.GetEnumDescription(tipo).ToUpper();
                    ItemComboBox<TipoRegistroPredio> item = new ItemComboBox<TipoRegistroPredio>(tipo, Utility.GetEnumDescription(tipo));
                    this.cboTipoRegistro.Items.Add(item);
                }
            }
            // Raises SelectedIndexChanged, so the handler's enabling rules run during
            // construction.
            this.cboTipoRegistro.SelectedIndex = 0;
        }

        private void FrmInicial_Load(object sender, EventArgs e)
        {
            string dominio = null;
            try
            {
                // Any failure to read the domain name is treated like a missing domain, which
                // keeps the survey fields disabled.
                dominio = System.Environment.UserDomainName;
                Console.WriteLine(String.Format("Dominio: {0}", dominio));
            }
            catch (Exception ex2)
            {
                dominio = null;
                Console.WriteLine(ex2.Message);
            }
            // Comparison is upper-cased on the user's domain only, so the literal must be written
            // in upper case.
            bool enabled = (!string.IsNullOrEmpty(dominio) && dominio.ToUpper() == "DOMINIO-EJEMPLO");
            List<Control> lcontroles = new List<Control>()
            {
                lblLevantamiento,
                txtLevantamiento,
                lblSitram,
                txtSitram,
                lblSupervisor,
                txtSupervisor
            };
            // Only the survey fields are switched; the rest of grpOtros keeps the state set by the
            // type handler.
            foreach (Control c in lcontroles)
                c.Enabled = enabled;

        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Closes a modal form with Cancel, so callers ignore the entered values.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Also runs when the Prorrateo property is set in code, not only on user clicks.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (chbProrrateoManual.Checked)
            {
                this.nudNrobloques.Enabled = false;
                this.chkEdicionTablaSup.Enabled = false;
            }
            else
            {
                this.nudNrobloques.Enabled = true;
                this.chkEdicionTablaSup.Enabled = true;
            }
        }

        public void SetReadOnly(bool sololectura)
        {
            // True disables every input group and hides chkCapas; false enables them all
            // regardless of the selected type.
            bool readonlyw = !sololectura;
            this.cboTipoRegistro.Enabled = readonlyw;
            this.grpEdificaciones.Enabled = readonlyw;
            this.grpPH.Enabled = readonlyw;
            this.grpProfesional.Enabled = readonlyw;
            this.grpSolicitante.Enabled = readonlyw;
            this.grpOtros.Enabled = readonlyw;
            this.dtpFechaRegistro.Enabled = readonlyw;
            this.chkCapas.Visible = readonlyw;
        }

        public void EnablePartial()
        {
            // Leaves people, date and survey data editable while the type and building options
            // stay locked.
            this.cboTipoRegistro.Enabled = false;
            this.grpEdificaciones.Enabled = false;
            this.grpPH.Enabled = false;
            this.grpProfesional.Enabled = true;
            this.grpSolicitante.Enabled = true;
            this.grpOtros.Enabled = true;
            this.dtpFechaRegistro.Enabled = true;
            this.chkCapas.Visible = false;                        
        }

        private void lnkActualizar_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.DefaultIxbenor != null)
            {
                try
                {
                    // Loading and mapping happen before any field is assigned, so a load failure
                    // leaves the form's values unchanged.
                    PredioCatastro um = PredioCatastro.FromFile(_defaultIxbenor);
                    InitParams parametros = new InitParams();
                    InitParams.UpdateInitParamsFromPredio(parametros, um);
                    if (um != null)
                    {
                        this.PropesionalResponsable = parametros.ProfesionalResponsable;
                        this.NroRegistroProfesional = parametros.NroRegistroProfesional;
                        this.Telefono = parametros.Telefono;
                        this.EMail = parametros.EMail;
                        this.Supervisor = parametros.Supervisor;
                        // Prorrateo is copied only from a matrix record, where that option
                        // applies.
                        if(um.TipoRegistro == TipoRegistroPredio.MatrizPH)
                        {
                            this.Prorrateo = parametros.Prorrateo;
                        }
                    }                    
                }
                catch (Exception ex)
                {
                    // Errors are written to the console and swallowed; the user sees no message.
                    Console.WriteLine("Error: {0}", ex.Message);
                }
            }
        }
        #endregion
    }
}
