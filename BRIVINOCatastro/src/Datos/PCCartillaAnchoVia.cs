/*
 * Holds one record with minimum and maximum limits, percentage fields and an idPCCartilla value,
 * and serializes it the same way as PCCartilla. Util2 builds the JSON dictionary and the XML
 * element under NOMBRE_CLASE and prints any logged messages to the console. FromXmlNode passes
 * each child element's name and text to Util2.UpdateObjectPropValue.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
namespace BRIVINO.Catastro.Datos
{
	/// <summary>
	/// Clase que representa a la tabla PCCartillaAnchoVia
	/// </summary>
	[Serializable()]
	public class PCCartillaAnchoVia:IJson, ICloneable
	{
		public const string NOMBRE_CLASE = "PCCartillaAnchoVia";
		
		public int idPCCartillaAnchoVia
		{
			get; set;
		}
		
		public string descripcion
		{
			get; set;
		}
		
		public int limiteMinimo
		{
			get; set;
		}
		
		public int limiteMaximo
		{
			get; set;
		}
		
		public int porcentajeALE
		{
			get; set;
		}
		
		public int porcentajeAleZocalo
		{
			get; set;
		}
		
		public int alturaMaximaFachada
		{
			get; set;
		}
		
		public int incrementoIncentivo
		{
			get; set;
		}
	
		public int numeroZocalos
		{
			get; set;
		}
		
		public int idPCCartilla
		{
			get; set;
		}
		
		public Dictionary<string,string> ToJSONDictionary()
		{
			StringBuilder log = new StringBuilder();
			var res = Util2.BuildJSONDictionary(this, NOMBRE_CLASE, log);
			if(log.Length>0)
				Console.WriteLine( log.ToString() );
			return res;
		}
		
		public string ToJSONString()
		{
			return Util2.DictToJson( this.ToJSONDictionary() );
		}
		
		public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
		{
			StringBuilder log = new StringBuilder();
			var res = Util2.BuildXmlElem(xdoc, ns, this, NOMBRE_CLASE, log);
			if(log.Length>0)
				Console.WriteLine( log.ToString() );
			return res;
		}
		
		public object Clone()
		{
			// Copies each property one by one, so a new property needs a line here as well or the
			// clone keeps its default.
			PCCartillaAnchoVia nueva =new PCCartillaAnchoVia(){
				idPCCartillaAnchoVia = this.idPCCartillaAnchoVia,
				descripcion = this.descripcion,
				limiteMinimo = this.limiteMinimo,
				limiteMaximo = this.limiteMaximo,
				porcentajeALE = this.porcentajeALE,
				porcentajeAleZocalo = this.porcentajeAleZocalo,
				alturaMaximaFachada = this.alturaMaximaFachada,
				incrementoIncentivo = this.incrementoIncentivo,
				numeroZocalos = this.numeroZocalos,
				idPCCartilla = this.idPCCartilla};
			return nueva;
		}
		
		public static PCCartillaAnchoVia FromXmlNode(XmlNode node)
		{
			PCCartillaAnchoVia res = null;
			XmlElement elem = node as XmlElement;
			
			// Returns null for a node that is not an element named PCCartillaAnchoVia or that has
			// no children. Non-element children are skipped.
			if(elem!=null && elem.HasChildNodes && elem.LocalName==NOMBRE_CLASE)
			{
				res = new PCCartillaAnchoVia();
				foreach(XmlNode nd in elem.ChildNodes)
				{
					XmlElement nel= nd as XmlElement;
					if(nel!=null)
					{
						string txt = Util2.GetTextValue(nel);
						string prop = nel.LocalName;
						Util2.UpdateObjectPropValue(res, prop, txt);
					}
				}
			}
			return res;
		}
		
		
	}
	
}
