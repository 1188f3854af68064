using System;
using System.Windows.Forms;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Floor surfaces of a block in m2, with two decimals. FrmBloqueSimple sets it read-only while
    /// it loads the record's surfaces.
    /// </summary>
    public class CtlBloqueSuperficies : CtlBloqueDatos
    {
        public CtlBloqueSuperficies()
        {
            _formato = "#,##0.00";
            Sufijo = "";
            MaximumValue = decimal.MaxValue;
        }

        /// <summary>
        /// Width of each block's value column.
        /// </summary>
        public int ColumnWidth
        {
            get { return _anchoColumna; }
            set
            {
                _anchoColumna = value;
                for (int ic = 1; ic < dgvBloque.Columns.Count; ic++)
                    dgvBloque.Columns[ic].Width = value;
            }
        }
    }
}
