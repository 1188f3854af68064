/*
 * Declares fill-style and empty-polygon options with display text in Description attributes, plus
 * a point contract with read-write X and Y coordinates.
 */
using System.ComponentModel;
using System.Web;

namespace BRIVINO.Catastro.Geometria
{
    /// <summary>
    /// Explicit values keep the stored numbers stable even if members are reordered.
    /// </summary>
    public enum EstiloRelleno { [Description("Borde y Relleno")] NORMAL = 0, [Description("Solo Borde")] SOLO_BORDE = 1, [Description("Solo Relleno")] SOLO_RELLENO = 2 }
    public interface IPunto
    {
        double X
        {
            get;
            set;
        }
        double Y
        {
            get;
            set;
        }
    }

    public enum PoligonoVacio { [Description("Normal")] NORMAL = 0, [Description("Vacío")] VACIO = 1 }
}
