using System;
using System.Windows.Forms;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Physical-state grid: a row whose value in the record is above 0 shows Simbolo. A click on a
    /// value cell marks or unmarks its row; nothing is typed.
    /// </summary>
    public class CtlEstadoFisico : CtlBloqueDatos
    {
        private string _simbolo = "X";

        public CtlEstadoFisico()
        {
            dgvBloque.CellClick += new DataGridViewCellEventHandler(dgvBloque_CellClick);
        }

        public string Simbolo
        {
            get { return _simbolo; }
            set { _simbolo = value; }
        }

        /// <summary>
        /// Text of a row in a block (0 is "B1"): Simbolo when marked, otherwise empty.
        /// </summary>
        public string GetValue(int fila, int bloque)
        {
            return Convert.ToString(dgvBloque[bloque + 1, fila].Value);
        }

        protected override object valorCelda(decimal valor)
        {
            return valor > 0 ? _simbolo : string.Empty;
        }

        protected override void ajustarCelda(int fila, int columna)
        {
        }

        protected override void updateControls()
        {
            base.updateControls();
            for (int ic = 1; ic < dgvBloque.Columns.Count; ic++)
                dgvBloque.Columns[ic].ReadOnly = true;
        }

        private void dgvBloque_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (SoloLectura || e.RowIndex < 0 || e.ColumnIndex < 1) return;
            dgvBloque[e.ColumnIndex, e.RowIndex].Value =
                GetValue(e.RowIndex, e.ColumnIndex - 1) == _simbolo ? string.Empty : _simbolo;
        }
    }
}
