/*
 * Enumerates plot positions, and the multi-word members carry spaced display text in Description
 * attributes.
 */
using System.ComponentModel;

namespace BRIVINO.Catastro.Datos
{
    public enum UbicacionTerreno
    {
        /// <summary>
        /// Values are implicit from 0 in this order, so reordering members renumbers them.
        /// </summary>
        SE,
        Central,
        [Description("Dos Frentes")]
        DosFrentes,
        [Description("Tres Frentes")]
        TresFrentes,
        [Description("Cuatro Frentes")]
        CuatroFrentes,
        Esquina,
        [Description("Interno Vehicular")]
        InternoVehicular,
        [Description("Interno Peatonal")]
        InternoPeatonal
    }
}
