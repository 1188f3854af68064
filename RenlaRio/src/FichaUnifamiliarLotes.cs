namespace RenlaRio
{
    /// <summary>
    /// Number of photos laid out on one page.
    /// </summary>
    public enum FotosPorPagina
    {
        SEIS,
        OCHO
    }

    /// <summary>
    /// How empty table rows are struck through: not at all, with one line, or with two lines.
    /// </summary>
    public enum TacharFilas
    {
        NINGUNO,
        SIMPLE,
        DOBLE
    }

    /// <summary>
    /// Line style chosen for each kind of map feature. NINGUNO means no specific style.
    /// </summary>
    public enum EstiloLineaMapa
    {
        NINGUNO,
        CONSTRUCCION,
        SUBSUELO,
        LOTE,
        REFERENCIA,
        VIAS
    }

    /// <summary>
    /// Modo en que se imprimen los bloques de una tabla de detalles
    /// </summary>
    public enum ModoImpresionBloque
    {
        /// <summary>
        /// IMprimir  los bloques tal como estan guardados en el predio en su
        /// lista de objetos <c>BloqueConstruccion</c>
        /// </summary>
        NORMAL,
        /// <summary>
        /// Imprimir los Totales por Bloque Pero con todos los bloques sin omitir
        /// ninguno
        /// </summary>
        TOTAL,
        /// <summary>
        /// Imprime un número de Bloques fijos, si existen menos de ese número
        /// los restantes los pone en CERO
        /// Si existen más Bloques al número fijo, omite el Bloque 0 y los subsuelos
        /// para poner los primeros bloques
        /// </summary>
        FIJO
    }
}
