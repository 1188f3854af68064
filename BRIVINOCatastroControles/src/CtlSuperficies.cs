/*
 * A user control that shows a parcel's surfaces and works out its useful area and its excess over
 * the deed figure. Each area type has its own value in one dictionary, and the combo box picks
 * which value the middle row shows and edits. The setters for the survey area, the deed surface,
 * the residual area and SetArea all call actualizarDatos. That method recomputes the useful area
 * through PredioCatastro and then the excess from the deed surface. The constructor must build the
 * dictionary before it fills the combo box, because selecting an item reads from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;
using RenlaRio;

namespace BRIVINO.Catastro.Controles
{
    public partial class CtlSuperficies : UserControl
    {
        /// <summary>
        /// Holds one entry per value returned by Utility.EnumToList, each starting at 0. GetArea,
        /// SetArea and AreaActual rely on every key being present.
        /// </summary>
        Dictionary<TipoAreaPredio, double> _listaareas;
        /// <summary>
        /// The nullable surfaces use null for "not given". Their text boxes then show an empty
        /// string instead of a formatted zero.
        /// </summary>
        double? _suptestimonio;
        double? _suplevcorregido;
        double? _supconstcorregida;
        double? _suputilcorregida;
        double? _sup_excedente;
        double _sup_construida, _sup_levantamiento, _sup_util;
        bool _soloLectura;

        bool _detalleexcedente=true;
        /// <summary>
        /// A public format string used each time a value is written to a box. Changing it does not
        /// reformat text already shown. With a culture that uses comma for thousands and dot for
        /// decimals, 1234.5 is shown as "1,234.50".
        /// </summary>
        public string Formato="#,##0.00";
        public CtlSuperficies()
        {
            InitializeComponent();
            // Must run before cargarTipoArea. That method sets AreaActual, which reads
            // _listaareas[value], and selecting the item also fires
            // cbxTipoVia_SelectedIndexChanged, which reads the dictionary too.
            iniciarAreas();
            cargarTipoArea();
        }

        #region Constructor
        /// <summary>
        /// Toggles ReadOnly only on the four corrected and deed boxes. The other value boxes are
        /// read-only from the designer.
        /// </summary>
        public bool SoloLectura
        {
            get { return _soloLectura; }
            set { _soloLectura = value; updateControls(); }
        }

        public bool DetalleExedente
        {
            get { return _detalleexcedente; }
            // Recomputing makes the info button show or hide right away when the excess is
            // currently computed.
            set { _detalleexcedente = value; actualizarDatos(); }
        }
        public double SupConstruida
        {
            get { return _sup_construida; }
            // Unlike the survey and deed setters, this and the corrected-value setters only store
            // and display. They never trigger a recalculation.
            set { _sup_construida = value; txtSupConstruida.Text = value.ToString(Formato); }
        }
        public double? SupConstruidaCorregida
        {
            get { return _supconstcorregida; }
            set { _supconstcorregida = value; txtSupConsDD.Text = value.HasValue ? value.Value.ToString(Formato) : string.Empty; }
        }
        public double SupLevantamiento
        {
            get { return _sup_levantamiento; }
            set {
                _sup_levantamiento = value; txtSupLevantada.Text = value.ToString(Formato);
                actualizarDatos();
            }
        }
        public double? SupLevCorregido
        {
            get { return _suplevcorregido; }
            set { _suplevcorregido = value; txtSupLevDD.Text = value.HasValue ? value.Value.ToString(Formato) : string.Empty; }
        }
        public double? SupTestimonio
        {
            get { return _suptestimonio; }
            set
            {
                _suptestimonio = value;
                txtSupTestimonio.Text = value.HasValue ? value.Value.ToString(Formato) : string.Empty;

                actualizarDatos();
            }
        }
        /// <summary>
        /// Null when no deed surface is set or it is 0. It is 0 when the deed surface is negative,
        /// when the useful area is not positive, or when CalcularAreaExcendente returns false.
        /// </summary>
        public double? SuperficieExcedente
        {
            get { return _sup_excedente; }
        }
        public double AreaResidual
        {
            get { return _listaareas[TipoAreaPredio.RESIDUAL]; }
            set 
            {
                _listaareas[TipoAreaPredio.RESIDUAL] = value;
                if (AreaActual == TipoAreaPredio.RESIDUAL) { txtSupActual.Text = value.ToString(Formato); }
                actualizarDatos();
            }
        }
        public double SuperficieUtil
        {
            get { return _sup_util; }
        }
        public double? SupUtilCorregida
        {
            get { return _suputilcorregida; }
            set { _suputilcorregida = value; txtSupUtilDD.Text = value.HasValue ? value.Value.ToString(Formato) : string.Empty; }
        }

        public TipoAreaPredio AreaActual
        {
            get 
            {
                ItemComboBox<TipoAreaPredio> item = cbxTipoArea.SelectedItem as ItemComboBox<TipoAreaPredio>;
                // With nothing selected this falls back to the residual area, the type selected at start.
                return item != null ? item.Value : TipoAreaPredio.RESIDUAL;
            }
            // If the value matches no combo item, nothing changes: neither the selection nor the
            // displayed area.
            set 
            {
                foreach (Object item in cbxTipoArea.Items)
                {
                    ItemComboBox<TipoAreaPredio> i = item as ItemComboBox<TipoAreaPredio>;
                    if (i != null && i.Value == value)
                    {
                        cbxTipoArea.SelectedItem = item;
                        txtSupActual.Text = _listaareas[value].ToString(Formato);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary. Writing to it directly changes neither the displayed value
        /// nor the useful area until some setter calls actualizarDatos.
        /// </summary>
        public Dictionary<TipoAreaPredio, double> ListaAreas { get { return _listaareas; } }

        private void updateControls()
        {
            txtSupConsDD.ReadOnly = _soloLectura;
            txtSupLevDD.ReadOnly = _soloLectura;
            txtSupUtilDD.ReadOnly = _soloLectura;
            txtSupTestimonio.ReadOnly = _soloLectura;
        }

        private void iniciarAreas()
        {
            _listaareas = new Dictionary<TipoAreaPredio, double>();
            foreach (TipoAreaPredio tarea in Utility.EnumToList<TipoAreaPredio>())
            {
                _listaareas.Add(tarea, 0);
            }
        }

        private void cargarTipoArea()
        {
            foreach (TipoAreaPredio tipoarea in Utility.EnumToList<TipoAreaPredio>() )
            {
                String descripcion = Utility.GetEnumDescription(tipoarea).ToUpper();   
                ItemComboBox<TipoAreaPredio> item = new ItemComboBox<TipoAreaPredio>(tipoarea, descripcion);
                cbxTipoArea.Items.Add(item);
            }
            AreaActual = TipoAreaPredio.RESIDUAL;
        }
        #endregion
        #region Eventos
        /// <summary>
        /// Shared Leave handler for the numeric boxes. A parsed value goes to the matching
        /// property, so the property re-formats the text. Text that does not parse, including empty
        /// text, clears the nullable values to null but sets the selected area to 0. For example,
        /// leaving txtSupTestimonio empty sets SupTestimonio to null, which removes the excess.
        /// </summary>
        private void txtNumero_Leave(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            double aux;
            if (Double.TryParse(txt.Text, out aux))
            {
                    if (txt == txtSupConsDD) SupConstruidaCorregida = aux;
                    if (txt == txtSupLevDD) SupLevCorregido = aux;
                    if (txt == txtSupTestimonio) SupTestimonio = aux;
                    if (txt == txtSupActual) SetArea(AreaActual, aux);
                    if (txt == txtSupUtilDD) SupUtilCorregida = aux;
            }
            else
            {
                if (txt == txtSupConsDD) SupConstruidaCorregida = null;
                if (txt == txtSupLevDD) SupLevCorregido = null;
                if (txt == txtSupTestimonio) SupTestimonio = null;
                if (txt == txtSupActual) SetArea(AreaActual, 0);
                if (txt == txtSupUtilDD) SupUtilCorregida = null;
            }

        }

        /// <summary>
        /// Blocks every typed character except control keys, digits and punctuation, so separators
        /// such as ',' and '.' and the '-' sign can be typed. Whether the text is a valid number is
        /// only checked later, in the Leave handler.
        /// </summary>
        private void txtNumero_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
                && !char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        #endregion


        #region Metodos
        /// <summary>
        /// The useful area is always recomputed first, because the excess branch depends on
        /// _sup_util being positive.
        /// </summary>
        private void actualizarDatos() {

            _sup_util = _listaareas != null ? PredioCatastro.CalcularSuperficieUtil(_sup_levantamiento, _listaareas) : 0;
            txtSupUtil0.Text = _sup_util.ToString(Formato);
            if (!_suptestimonio.HasValue || _suptestimonio.Value == 0)
            {
                _sup_excedente = null;
                txtSupExcedente.Text = string.Empty;
                btnInforExcedente.Visible = false;
            }
            else
            {
                double st = _suptestimonio.Value;
                if (st > 0 && _sup_util > 0)
                {
                    String mensaje;
                    double excedente;
                    double margenadmitido;
                    double tolerancia;
                    // On a false result the stored and displayed excess are 0. The tooltip still
                    // lists the excedente value returned by the call, together with the message,
                    // margin and tolerance.
                    bool resultado = PredioCatastro.CalcularAreaExcendente(st, _sup_util, out mensaje, out excedente, out margenadmitido, out tolerancia);
                    _sup_excedente = resultado ? excedente : 0;
                    txtSupExcedente.Text = resultado ? excedente.ToString(Formato):(0).ToString(Formato);
                    StringBuilder texto = new StringBuilder();
                    texto.AppendLine(mensaje);
                    texto.AppendLine("Excedente: " + excedente.ToString(Formato));
                    texto.AppendLine("Margen admisible: " + margenadmitido.ToString(Formato));
                    texto.AppendLine("Tolerancia: " + tolerancia.ToString(Formato) + "%");
                    btnInforExcedente.Visible = _detalleexcedente;
                    toolTip1.SetToolTip(btnInforExcedente, texto.ToString());
                }
                else
                {
                    _sup_excedente = 0;
                    txtSupExcedente.Text = (0).ToString(Formato);
                    btnInforExcedente.Visible = false;
                }
            }         
        }
        
        /// <summary>
        /// The displayed value is updated only when tarea is the type currently selected in the
        /// combo box, though the stored value always changes.
        /// </summary>
        public void SetArea(TipoAreaPredio tarea, double valor) 
        {
            // Like the AreaResidual setter, this recomputes the useful area and the excess.
            _listaareas[tarea] = valor;                        
            if (tarea == AreaActual)
            {
                txtSupActual.Text = valor.ToString(Formato);
            }
            actualizarDatos();
        }
        
        public double GetArea(TipoAreaPredio tarea)
        {
            return _listaareas[tarea]; 
        }
        #endregion



        /// <summary>
        /// Also runs during construction when cargarTipoArea selects the residual type. With no
        /// item selected it shows the residual area.
        /// </summary>
        private void cbxTipoVia_SelectedIndexChanged(object sender, EventArgs e)
        {
            ItemComboBox<TipoAreaPredio> item = cbxTipoArea.SelectedItem as ItemComboBox<TipoAreaPredio>;            
            TipoAreaPredio tarea=item!=null ? item.Value : TipoAreaPredio.RESIDUAL;
            txtSupActual.Text = _listaareas[tarea].ToString(Formato);
        }
    }
}
