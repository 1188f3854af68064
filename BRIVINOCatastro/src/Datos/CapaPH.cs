/*
 * Holds a drawing layer tied to one PH polygon kind, with a level number and a location, and
 * extends CapaDibujo's cloning and its XML and JSON output with those fields. The constructor
 * derives the layer name and color index from the kind, while Clone then replaces them with the
 * source's values. Both writers call the base writer first and add to what it returns.
 */
using System;
using System.Xml;
using System.Collections.Generic;
/// <summary>
/// Capas de dibujo asociada a un PH vigente o a uno antiguo.
/// </summary>
namespace BRIVINO.Catastro.Datos
{
	[Serializable()]
	public class CapaPH: CapaDibujo
	{
		#region atributos
		
		private int _nivel;
		private string _ubicacion;
		private TipoPoligonoPH _tipoPoligono;

		#endregion
		#region constructor
		public CapaPH(TipoPoligonoPH tpoligono)
		{
			_tipoPoligono = tpoligono;
			
			// Name and color come only from the polygon kind here, and a later assignment to
			// LayerName or ColorIndex replaces them.
			string nmcapa = NombreCapaPH(tpoligono);
			LayerName = nmcapa;
			ColorIndex = ColorCapaPH(tpoligono);
			
		}
		
		public CapaPH(TipoPoligonoPH tpoligono, string descripcion, string ubicacion):this(tpoligono)
		{
			Descripcion = descripcion;
			_ubicacion = ubicacion;
		}
		
		#endregion
		
		#region properties
		
		public int IDNivel{get{return _nivel;} set{_nivel = value;}}
		public TipoPoligonoPH TipoPoligono{get{return _tipoPoligono;}}
		public string Ubicacion{get{return _ubicacion;}set{_ubicacion = value;}}
		#endregion
		
		#region métodos
		
		public override CapaDibujo Clone()
		{
			// This goes through the constructor that recomputes name and color from the kind, so
			// the lines after it overwrite those with the source's current values. IDNivel is
			// copied as well.
			CapaPH cap = new CapaPH(_tipoPoligono, Descripcion, _ubicacion);
			cap.IDNivel = IDNivel;
			cap.LayerName = LayerName;
			cap.Visible = Visible;
			cap.ColorIndex = ColorIndex;
			// Emptying the copy's list first means it ends up with exactly one clone per source
			// entity, whatever the new layer started with.
			cap.Entidades.Clear();
			foreach(BRIVINO.Catastro.Geometria.Entidad en in Entidades)
			{
				cap.Entidades.Add( en.Clone() as BRIVINO.Catastro.Geometria.Entidad );
			}
			return cap;
		}		
		
		public override XmlElement ToXmlNode(XmlDocument xdoc, string ns)
		{
			XmlElement elem = base.ToXmlNode(xdoc,ns);
			elem.SetAttribute("TipoCapa","CapaPH");
			elem.SetAttribute("Nivel",_nivel.ToString());
			elem.SetAttribute("Ubicacion",_ubicacion);
			// The kind is stored as the enum's integer value, not its name.
			elem.SetAttribute("TipoPoligonoPH",((int)_tipoPoligono).ToString());
			return elem;
		}
		
		public override Dictionary<string, string> ToJSONDictionary()
		{
			Dictionary<string, string> dict = base.ToJSONDictionary();
			
			// The indexer replaces whatever TipoCapa the base wrote, while the Add calls below
			// expect their keys to be absent, because Dictionary.Add throws on a duplicate key.
			dict["TipoCapa"]="CapaPH";
			dict.Add("Nivel",_nivel.ToString());
			dict.Add("Ubicacion",_ubicacion);
			dict.Add("TipoPoligonoPH",((int)_tipoPoligono).ToString());
			
			return dict;
		}
		
		public override string ToJSONString()
		{
			return Util2.DictToJson( this.ToJSONDictionary() );
		}
		
		#endregion
	}
}
