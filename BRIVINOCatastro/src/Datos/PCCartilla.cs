/*
 * Holds one record of cartilla parameters as plain properties. Util2 helpers serialize it to a
 * JSON dictionary and to an XML element, both tagged with NOMBRE_CLASE, and any messages they log
 * are printed to the console. FromXmlNode reads a record back by matching child element names to
 * properties, Clone copies every property, and CalcularValoresAMC turns four percentage properties
 * into areas.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
namespace BRIVINO.Catastro.Datos
{
	/// <summary>
	/// Clase que representa a la tabla PCCartilla
	/// </summary>
	[Serializable()]
	public class PCCartilla:IJson, ICloneable
	{
		/// <summary>
		/// Used as the element name when writing and compared with the element's local name when
		/// reading, so renaming it stops FromXmlNode from reading XML written earlier.
		/// </summary>
		public const string NOMBRE_CLASE = "PCCartilla";
		
		public int idPCCartilla
		{
			get; set;
		}
		
		public string patron
		{
			get; set;
		}
		
		public string zona
		{
			get; set;
		}
		
		public decimal ALE
		{
			get; set;
		}
		
		public decimal FML
		{
			get; set;
		}
		
		public int AMC
		{
			get; set;
		}
		
		public int AMCSotano
		{
			get; set;
		}
		
		public int AMCSemisotano
		{
			get; set;
		}
		
		public int AMCZocalo
		{
			get; set;
		}
	
		public int AMCTorre
		{
			get; set;
		}
		
		public int AMCMezzanine
		{
			get; set;
		}
		
		public int NMP
		{
			get; set;
		}
		
		public string AMPDescripcion
		{
			get; set;
		}
		
		public int AMV
		{
			get; set;
		}
		
		public int incentivoALE
		{
			get; set;
		}
		
		public int incentivoRME
		{
			get; set;
		}
		
		public int incentivoAMCPorcentaje
		{
			get; set;
		}
		
		public int incentivoAMCIncremento
		{
			get; set;
		}
		
		public int incentivoNMPPorcentaje
		{
			get; set;
		}
		
		public int incentivoNMPIncremento
		{
			get; set;
		}
		
		public string archivoCartilla
		{
			get; set;
		}
		
		public string comentarios
		{
			get; set;
		}
		
		public int incentivoAMP
		{
			get; set;
		}

		public string distrito
		{
			get; set;
		}

		public bool estado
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
		
		/// <summary>
		/// Calcula el la altura maxima del metrado de acuerdo al área del lote.
		/// </summary>
		/// <param name="arealote"></param>
		/// <param name="amctorre"></param>
		/// <param name="amczocalo"></param>
		/// <param name="amcsemisotano"></param>
		/// <param name="amcsotano"></param>
		public void CalcularValoresAMC(double arealote, out double amctorre, 
		                            out double amczocalo, out double amcsemisotano,
		                            out double amcsotano)
		{
			// Dividing by 100.0 keeps the integer percentage from being truncated by integer
			// division. With arealote 200 and AMCTorre 35 the tower value is 200 * 0.35 = 70,
			// where 35/100 in integers would give 0.
			amctorre = arealote * (this.AMCTorre/100.0);
			amczocalo = arealote * (this.AMCZocalo/100.0);
			amcsemisotano = arealote * (this.AMCSemisotano/100.0);
			amcsotano = arealote * (this.AMCSotano/100.0);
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
			// A property-by-property copy, and since strings are immutable the copy and the source
			// cannot affect each other through them. A property added to the class needs a line
			// here, or the clone keeps its default.
			PCCartilla nuevo =new PCCartilla(){
				idPCCartilla = this.idPCCartilla,
				patron = this.patron,
				zona = this.zona,
				ALE = this.ALE,
				FML = this.FML,
				AMC = this.AMC,
				AMCSotano = this.AMCSotano,
				AMCSemisotano = this.AMCSemisotano,
				AMCZocalo = this.AMCZocalo,
				AMCTorre = this.AMCTorre,
				AMCMezzanine = this.AMCMezzanine,
				NMP = this.NMP,
				AMPDescripcion = this.AMPDescripcion,
				AMV = this.AMV,
				incentivoALE = this.incentivoALE,
				incentivoRME = this.incentivoRME,
				incentivoAMCPorcentaje = this.incentivoAMCPorcentaje,
				incentivoAMCIncremento = this.incentivoAMCIncremento,
				incentivoNMPPorcentaje = this.incentivoNMPPorcentaje,
				incentivoNMPIncremento = this.incentivoNMPIncremento,
				archivoCartilla = this.archivoCartilla,
				comentarios = this.comentarios,
				incentivoAMP = this.incentivoAMP,
				distrito = this.distrito,
				estado = this.estado };
			return nuevo ;
		}
		
		public static PCCartilla FromXmlNode(XmlNode node)
		{
			PCCartilla res = null;
			XmlElement elem = node as XmlElement;
			
			// An element with no children yields null instead of an empty record, as does any
			// element with another name.
			if(elem!=null && elem.HasChildNodes && elem.LocalName==NOMBRE_CLASE)
			{
				res = new PCCartilla();
				foreach(XmlNode nd in elem.ChildNodes)
				{
					// Text, comment and whitespace nodes are skipped. Each element's local name is
					// passed as the property name, so it should equal a property of this class.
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
