using System;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Depreciation grid: rows 0 and 1 hold the year built and the year extended, row 2 the
    /// percentage.
    /// </summary>
    public class CtlDepreciacion : CtlBloqueDatos
    {
        /// <summary>
        /// The years exceed the 0-100 range, which stays for the percentage row, so the year rows
        /// take up to 9999; FrmBloqueSimple's validation judges the year itself.
        /// </summary>
        protected override decimal maximoFila(int fila)
        {
            return fila < 2 ? 9999 : base.maximoFila(fila);
        }
    }
}
