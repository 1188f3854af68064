/*
 * Holds the user-editable print options shown in a property grid. The attributes set each
 * property's category, display name, description, default marker and Yes/No editing of booleans.
 * Other code sets the values and reads them when printing.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace BRIVINO.Catastro.Controles.Imprimir
{
    public class IXBENOROpts
    {
        /// <summary>
        /// ReadOnly only locks the value in the property grid; code can still assign it.
        /// </summary>
        [ReadOnly(true)]
        [Category("Impresion")]
        [Description("El número de páginas que se imprimiran")]
        public int NumeroDePaginas { get; set; }


        [Category("Ajustes Mapa")]
        [Description("La escala en la que se imprimira el mapa, si es 0 se usara la escala por defecto.")]
        public double EscalaMapa { get; set; }

        [Category("Ajustes Mapa")]
        [Description("La escala en la que se imprimira el mapa de ubicación, si es 0 se calculara una escala aproximada.")]
        public double EscalaUbicacion { get; set; }

        /// <summary>
        /// DefaultValue only tells the grid which value counts as default for reset and bold
        /// display. It does not initialise the property, which starts at 0 or false until assigned.
        /// </summary>
        [Category("Impresion")]
        [DisplayName("Origen Izquierda")]
        [Description("Origen superior en milimetros, donde comenzara la impresióndel formulario. La dimension exacta depende de la impresora y la hoja seleccionada")]
        [DefaultValue(5f)]
        public float OrigenIzquierdo { get; set; }

        [DefaultValue(5f)]
        [Category("Impresion")]
        [DisplayName("Origen Superior")]
        [Description("Origen izquierdo en milimetros, donde comenzara la impresióndel formulario. La dimension exacta depende de la impresora y la hoja seleccionada")]
        public float OrigenSuperior { get; set; }

        /// <summary>
        /// YesNoConverter changes only how the boolean is shown and edited in the grid, not the
        /// stored value.
        /// </summary>
        [Category("Opciones")]
        [DisplayName("Imprimir en Grises")]
        [Description("No se imprimira en colores")]
        [TypeConverter(typeof(YesNoConverter))]
        [DefaultValue(false)]
        public bool ImprimirEnGrises { get; set; }

        [Category("Opciones")]
        [DisplayName("Omitir Grosor de Líneas")]
        [Description("Se imprimira el mapa con lineas delgadas")]
        [TypeConverter(typeof(YesNoConverter))]
        [DefaultValue(false)]
        public bool OmitirGrosorLineas { get; set; }

        [Category("Opciones")]
        [DisplayName("Ajustar Brillo Fotos")]
        [Description("Se aumentara el brillo de las fotos")]
        [DefaultValue(0)]
        public int BrilloFotos { get; set; }

        [Description("Resalta los textos desbodados, solo en vista previa.")]
        [DefaultValue(false)]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ResaltarDesbordeTexto { get; set; }

        /// <summary>
        /// Despite DefaultValue(true), a new instance starts with this false unless code sets it.
        /// </summary>
        [Description("Visualizar el Area de Impresión, depende de la impresora y la hoja seleccionada.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(YesNoConverter))]
        public bool VisualizarAreaImpresion { get; set; }
    }
}
