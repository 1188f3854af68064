using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Grid of an ItemsCollection: the first column holds each row's description, then one column
    /// per block named "B1", "B2"... FrmBloqueSimple passes a one-block slice, so there is one
    /// value column "B1", whose header the form relabels.
    /// </summary>
    public partial class CtlBloqueDatos : UserControl
    {
        private string _descBloque;
        private string _sufijo = "%";
        private int _bloqueActual = -1;
        private int _numeroBloques;
        private bool _showZeroValues = false;
        private bool _soloLectura = false;
        private decimal _maximo = 100, _minimo = 0;
        private bool _cargando = false;
        /// <summary>
        /// Format of the value cells. "0" keeps whole numbers: an entry is rounded to as many
        /// decimals as the format has, e.g. "0.00" keeps two.
        /// </summary>
        protected string _formato = "0";
        protected bool _alertas = false;
        protected int _anchoColumna = 50;

        public CtlBloqueDatos()
        {
            InitializeComponent();
            NumeroBloques = 1;
        }

        #region PROPIEDADES
        /// <summary>
        /// Header of the description column, e.g. "ESTRUCTURA".
        /// </summary>
        public string DescBloque
        {
            get { return _descBloque; }
            set { _descBloque = value; colDescripcion.HeaderText = value ?? string.Empty; }
        }
        /// <summary>
        /// Kept for the form, which appends it to the block's header ("B1" with "%" gives "B1%").
        /// </summary>
        public string Sufijo
        {
            get { return _sufijo; }
            set { _sufijo = value; }
        }
        /// <summary>
        /// Index of the block whose column is highlighted; -1 highlights none.
        /// </summary>
        public int BloqueActual
        {
            get { return _bloqueActual; }
            set { _bloqueActual = value; updateControls(); }
        }
        /// <summary>
        /// Setting it rebuilds the value columns and empties the grid.
        /// </summary>
        public int NumeroBloques
        {
            get { return _numeroBloques; }
            set { _numeroBloques = value; crearColumnas(); }
        }
        /// <summary>
        /// When false, a zero value shows as an empty cell.
        /// </summary>
        public bool ShowZeroValues
        {
            get { return _showZeroValues; }
            set { _showZeroValues = value; dgvBloque.Invalidate(); }
        }
        public bool SoloLectura
        {
            get { return _soloLectura; }
            set { _soloLectura = value; updateControls(); }
        }
        /// <summary>
        /// A value entered above MaximumValue or below MinimumValue is brought back to it. Values
        /// loaded by SetItemsCollection are shown as they are.
        /// </summary>
        public decimal MaximumValue
        {
            get { return _maximo; }
            set { _maximo = value; }
        }
        public decimal MinimumValue
        {
            get { return _minimo; }
            set { _minimo = value; }
        }
        public int Count
        {
            get { return dgvBloque.Rows.Count; }
        }
        #endregion

        #region METODOS
        public virtual void SetItemsCollection(ItemsCollection itemscol)
        {
            _cargando = true;
            NumeroBloques = itemscol.NumeroBloques;
            foreach (ItemBloques item in itemscol)
            {
                object[] valores = new object[_numeroBloques + 1];
                valores[0] = item.Descripcion;
                for (int ib = 0; ib < _numeroBloques; ib++)
                    valores[ib + 1] = valorCelda(item[ib]);
                dgvBloque.Rows.Add(valores);
            }
            _cargando = false;
        }

        /// <summary>
        /// With limpiar the collection's rows are replaced by the grid's; otherwise the grid's
        /// values are written over the rows of the same description and the others are added.
        /// Blocks past either side's NumeroBloques are not written.
        /// </summary>
        public void SaveToItemsCollection(BloqueCollection itemscol, bool limpiar)
        {
            if (limpiar) itemscol.ClearItems();
            for (int irow = 0; irow < Count; irow++)
            {
                string desc = Convert.ToString(dgvBloque[0, irow].Value);
                ItemBloques item = itemscol.GetByDescription(desc);
                if (item == null)
                {
                    item = new ItemBloques(desc, itemscol.NumeroBloques);
                    itemscol.AddItem(item);
                }
                for (int ib = 0; ib < _numeroBloques && ib < itemscol.NumeroBloques; ib++)
                    item[ib] = GetValueAsNumber(irow, ib);
            }
        }

        /// <summary>
        /// Value of a row in a block (0 is "B1"); an empty cell or text that is not a number gives 0.
        /// </summary>
        public decimal GetValueAsNumber(int fila, int bloque)
        {
            object valor = dgvBloque[bloque + 1, fila].Value;
            if (valor is decimal) return (decimal)valor;
            decimal d;
            if (valor != null && decimal.TryParse(valor.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out d))
                return d;
            return decimal.Zero;
        }

        public double SumarBloque(int bloque)
        {
            decimal suma = decimal.Zero;
            for (int irow = 0; irow < Count; irow++)
                suma += GetValueAsNumber(irow, bloque);
            return (double)suma;
        }

        public int GetDGVColumnHeight()
        {
            return dgvBloque.ColumnHeadersHeight;
        }

        public int GetDGVRowHeight()
        {
            return dgvBloque.RowTemplate.Height;
        }

        private void crearColumnas()
        {
            dgvBloque.Rows.Clear();
            while (dgvBloque.Columns.Count > 1)
                dgvBloque.Columns.RemoveAt(1);
            for (int ib = 0; ib < _numeroBloques; ib++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = ItemsCollection.GetNombreBloque(ib);
                col.HeaderText = col.Name;
                col.Width = _anchoColumna;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvBloque.Columns.Add(col);
            }
            updateControls();
        }

        protected virtual void updateControls()
        {
            for (int ic = 1; ic < dgvBloque.Columns.Count; ic++)
            {
                dgvBloque.Columns[ic].ReadOnly = _soloLectura;
                dgvBloque.Columns[ic].DefaultCellStyle.BackColor = (ic - 1 == _bloqueActual) ? Color.LightYellow : Color.Empty;
            }
        }

        /// <summary>
        /// What a loaded value puts in its cell.
        /// </summary>
        protected virtual object valorCelda(decimal valor)
        {
            return valor;
        }

        protected virtual decimal maximoFila(int fila)
        {
            return _maximo;
        }

        protected virtual decimal minimoFila(int fila)
        {
            return _minimo;
        }

        /// <summary>
        /// Turns what was entered in a cell into a number within the row's range, rounded to the
        /// format's decimals.
        /// </summary>
        protected virtual void ajustarCelda(int fila, int columna)
        {
            DataGridViewCell cell = dgvBloque[columna, fila];
            decimal valor = GetValueAsNumber(fila, columna - 1);
            int ipunto = _formato.IndexOf('.');
            decimal ajustado = Math.Round(Math.Min(Math.Max(valor, minimoFila(fila)), maximoFila(fila)),
                ipunto < 0 ? 0 : _formato.Length - ipunto - 1);
            if (_alertas && ajustado != valor)
            {
                MessageBox.Show("El valor debe estar entre " + minimoFila(fila).ToString() + " y " + maximoFila(fila).ToString() + ".",
                    _descBloque, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (!(cell.Value is decimal) || (decimal)cell.Value != ajustado)
            {
                _cargando = true;
                cell.Value = ajustado;
                _cargando = false;
            }
        }
        #endregion

        private void dgvBloque_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_cargando || e.RowIndex < 0 || e.ColumnIndex < 1) return;
            ajustarCelda(e.RowIndex, e.ColumnIndex);
        }

        private void dgvBloque_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 1 || !(e.Value is decimal)) return;
            decimal valor = (decimal)e.Value;
            e.Value = (valor == decimal.Zero && !_showZeroValues) ? string.Empty : valor.ToString(_formato);
            e.FormattingApplied = true;
        }
    }
}
