using System;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Block grid whose number format can be set, e.g. the base levels, which FrmBloqueSimple
    /// shows with "0.00" in the range -100 to 100.
    /// </summary>
    public class CtlBloqueDatos2 : CtlBloqueDatos
    {
        /// <summary>
        /// Format of the value cells; its decimals are the decimals an entry keeps ("0" keeps
        /// whole numbers, "0.00" two decimals).
        /// </summary>
        public string FormatoNro
        {
            get { return _formato; }
            set { _formato = value; dgvBloque.Invalidate(); }
        }

        /// <summary>
        /// When true, an entry out of range is reported in a message before it is brought back
        /// within the range.
        /// </summary>
        public bool EnableAlerts
        {
            get { return _alertas; }
            set { _alertas = value; }
        }
    }
}
