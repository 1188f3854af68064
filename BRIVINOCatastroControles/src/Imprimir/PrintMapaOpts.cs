/*
 * Holds map printing options for display in a property grid: a print scale plus three grid,
 * north-symbol and scale-text toggles, each shown as yes/no through YesNoConverter.
 */
using System.ComponentModel;



namespace BRIVINO.Catastro.Controles.Imprimir
{
	public class PrintMapaOpts
	{
		[Category("Ajustes Mapa")]
		[Description("La escala en la que se imprimira el mapa, si es 0 se usara la escala por defecto.")]
		public double EscalaMapa { get; set; }

		/// <summary>
		/// DefaultValue(false) matches the bool's initial value, so a new instance starts with
		/// every toggle at its default.
		/// </summary>
		[Category("Opciones")]
		[DisplayName("Dibujar Grilla")]
		[Description("Dibujara la cuadricula geográfica")]
		[TypeConverter(typeof(YesNoConverter))]
		[DefaultValue(false)]
		public bool DibujarCuadricula { get; set; }

		[Category("Opciones")]
		[DisplayName("Dibujar Norte")]
		[Description("Dibujara el simbolo del norte en el mapa")]
		[TypeConverter(typeof(YesNoConverter))]
		[DefaultValue(false)]
		public bool DibujarNorte { get; set; }

		[Category("Opciones")]
		[DisplayName("Dibujar Escala")]
		[Description("Dibuja la escala númerica del mapa")]
		[TypeConverter(typeof(YesNoConverter))]
		[DefaultValue(false)]
		public bool DibujarEscala { get; set; }
	}
}
