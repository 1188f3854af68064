/*
 * Models one fraction of a PH: its covered and uncovered areas, private and common, its FIP and
 * FIS values with their percentages, its drawing layers and a level. The abstract base keeps and
 * writes the shared fields, and each subclass adds its own: FraccAntiguo adds FIE and its
 * percentage, and FraccVigente adds the common-private areas. ModoPH is set by each subclass
 * constructor. It picks the subclass when FromXmlNode reads a node back, and it picks the branch
 * in GetValor and GetDescripcionPH. Each subclass's ToXmlElement starts from makeXmlElement and
 * appends its extra elements, and the reader accepts all of them in one switch.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using BRIVINO.Catastro.Geometria;
namespace BRIVINO.Catastro.Datos
{
	/// <summary>
	/// Representa los fraccionamientos de un PH
	/// </summary>
	[Serializable()]
	public abstract class Fraccionamiento: IJson
	{
		#region atributos
		protected string _descripcion;
		protected int _numero;
		/// <summary>
		/// Marked optional so a binary stream without it still deserializes;
		/// SetOptionalFieldDefaults sets it to null before the fields are filled.
		/// </summary>
		[System.Runtime.Serialization.OptionalField] protected string _numeroPh;
		protected string _ubicacion;

		protected double _aCubiertaPrivada;
		protected double _aCubiertaComun;
		protected double _aDescubiertaPrivada;
		protected double _aDescubiertaComun;
		protected double _fip;
		protected double _fip_porcentaje;
		protected double _fis;
		protected double _fis_porcentaje;
		/// <summary>
		/// Created with the instance, so a new fraction starts with an empty layer list; CapasPH
		/// returns this same list, so callers edit it in place.
		/// </summary>
		protected List<CapaDibujo> _capasPH = new List<CapaDibujo>();
		
		/// <summary>
		/// Fixed by the subclass constructor and read-only from outside. It decides which area
		/// kinds GetValor and GetDescripcionPH recognize, and it is written to XML and JSON as its
		/// integer value.
		/// </summary>
		protected TipoModoPH _modoPH;
		/// <summary>
		/// Private, unlike the other fields, so subclasses reach it only through IDNivel, while
		/// FromXmlNode sets it directly.
		/// </summary>
		private int _nivel;
		#endregion
		#region propiedades
		
		public string Descripcion
		{
			get {return _descripcion;}
			set{_descripcion=value;}
		}
		
		public int ID
		{
			get {return _numero;}
			set{_numero = value; }
		}
		
		public string NumeroPH
		{
			get {return _numeroPh;}
			set{_numeroPh = value;}
		}
		
		public int IDNivel
		{
			get {return _nivel;}
			set{_nivel = value;}
		}
		
		public string Ubicacion
		{
			get { return _ubicacion;}
			set{_ubicacion = value; }
		}

		public List<CapaDibujo> CapasPH
		{
			get{ return _capasPH;}
		}
		
		public TipoModoPH ModoPH
		{
			get{return _modoPH;}
		}
		#endregion

		/// <summary>
		/// Retorna el valor del área de un poligono colacado en el Fraccionamiento.
		/// </summary>
		/// <param name="tpoligono"></param>
		/// <returns></returns>
		public double GetValor(TipoPoligonoPH tpoligono){
				
				// Kinds outside the mode's switch fall through to the final return 0. For example,
				// a FraccAntiguo asked for AC_COMUNPRIVADA gives 0, since the old mode has no
				// common-private areas.
				if(_modoPH == TipoModoPH.ANTIGUO)
				{
					switch(tpoligono)
					{
						case TipoPoligonoPH.AC_PRIVADA:
							return _aCubiertaPrivada;
						case TipoPoligonoPH.AC_COMUN:
							return _aCubiertaComun;
						case TipoPoligonoPH.AD_PRIVADA:
							return _aDescubiertaPrivada;
						case TipoPoligonoPH.AD_COMUN:
							return _aDescubiertaComun;
					}
				}
				else
				{
					switch(tpoligono)
					{
						case TipoPoligonoPH.AC_PRIVADA:
							return _aCubiertaPrivada;
						case TipoPoligonoPH.AC_COMUNPRIVADA:
							// The else branch covers any mode other than ANTIGUO, and the
							// common-private values live only on FraccVigente, reached through
							// this cast.
							return (this as FraccVigente).ACubiertaComunPrivada;
						case TipoPoligonoPH.AC_COMUN:
							return _aCubiertaComun;
						case TipoPoligonoPH.AD_PRIVADA:
							return _aDescubiertaPrivada;
						case TipoPoligonoPH.AD_COMUNPRIVADA:
							return (this as FraccVigente).ADescubiertaComunPrivada;
						case TipoPoligonoPH.AD_COMUN:
							return _aDescubiertaComun;
					}
				}
				return 0;
		}

		/// <summary>
		/// Writes only the fields the base class holds, and subclasses call it and then append
		/// their own elements. NumeroPH is written only when it is neither null nor empty, and the
		/// Capas element only when there is at least one layer, so a reader must treat both as
		/// optional.
		/// </summary>
		protected XmlElement makeXmlElement(XmlDocument xdoc, string ns)
		{
			XmlElement elemFB = xdoc.CreateElement("Fraccionamiento", ns);
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"Descripcion", _descripcion));
			elemFB.SetAttribute("Numero", _numero.ToString() );
			if(_numeroPh != null && _numeroPh!=string.Empty)
				elemFB.SetAttribute("NumeroPH",_numeroPh.ToString());
			elemFB.AppendChild(Util2.MakeXElement(xdoc,ns,"Ubicacion", _ubicacion ));

			// Every double is formatted with the Util2.NFI provider instead of the current
			// culture, and FromXmlNode parses these texts back with Util2.GetDoble.
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"ACPrivada", _aCubiertaPrivada.ToString(Util2.NFI) ));
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"ACComun",_aCubiertaComun.ToString(Util2.NFI) ));
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"ADPrivada", _aDescubiertaPrivada.ToString(Util2.NFI) ));
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"ADComun", _aDescubiertaComun.ToString(Util2.NFI) ));
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"FIP", _fip.ToString(Util2.NFI) ));
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"FIPporcentaje", _fip_porcentaje.ToString(Util2.NFI) ));
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"FIS", _fis.ToString(Util2.NFI) ));
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"FISporcentaje", _fis_porcentaje.ToString(Util2.NFI)));
			elemFB.SetAttribute("ModoPH",((int)_modoPH).ToString());
			
			if(_capasPH!=null && _capasPH.Count>0)
			{
				XmlElement capasNode = xdoc.CreateElement("Capas", ns);
				foreach(CapaDibujo capa in _capasPH)
				{
					// Each layer writes its own element, so a CapaPH adds its kind, level and
					// location attributes here.
					capasNode.AppendChild( capa.ToXmlNode(xdoc,ns) );
				}
				elemFB.AppendChild(capasNode);
			}
			elemFB.SetAttribute("Nivel", _nivel.ToString());
			return elemFB;
		}		

		public abstract object Clone();

		public abstract System.Xml.XmlElement ToXmlElement(XmlDocument xdoc, string ns);

		/// <summary>
		/// Explicit interface member: code holding an IJson gets the subclass's full element, extra
		/// fields included, through the abstract ToXmlElement.
		/// </summary>
		XmlNode IJson.ToXmlNode(XmlDocument xdoc, string ns)
		{
			return ToXmlElement(xdoc,ns);
		}
		
		
		/// <summary>
		/// Holds only base-class fields, so FIE and the common-private areas of the subclasses are
		/// not part of the JSON, unlike the XML.
		/// </summary>
		public Dictionary<string, string> ToJSONDictionary()
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			
			dict.Add("$Name", "Fraccionamiento");

			dict.Add("Descripcion", _descripcion);
			dict.Add("Numero", _numero.ToString());
			if(_numeroPh != null && _numeroPh!=string.Empty)
				dict.Add("NumeroPH",_numeroPh);
			dict.Add("Ubicacion", _ubicacion);

			dict.Add("ACPrivada", _aCubiertaPrivada.ToString(Util2.NFI) );
			dict.Add("ACComun",_aCubiertaComun.ToString(Util2.NFI) );
			dict.Add("ADPrivada", _aDescubiertaPrivada.ToString(Util2.NFI) );
			dict.Add("ADComun", _aDescubiertaComun.ToString(Util2.NFI) );
			dict.Add("FIP", _fip.ToString(Util2.NFI) );
			dict.Add("FIPporcentaje", _fip_porcentaje.ToString(Util2.NFI) );
			dict.Add("FIS", _fis.ToString(Util2.NFI) );
			dict.Add("FISporcentaje", _fis_porcentaje.ToString(Util2.NFI));
			dict.Add("ModoPH",((int)_modoPH).ToString());
			
			if(_capasPH!=null && _capasPH.Count>0)
			{
				// The layers go in as one value that is already a JSON array string, under a key
				// with the object: prefix.
				dict.Add("object:Capas", Util2.ArrayIJsonToJsonString( _capasPH.ToArray() ) );
			}
			dict.Add("Nivel", _nivel.ToString());
			return dict;
		}

		public string ToJSONString()
		{
			return Util2.DictToJson( this.ToJSONDictionary() );
		}
		
		/// <summary>
		/// Returns null when the node is not an element named Fraccionamiento, or when the ModoPH
		/// attribute is missing or does not parse as an integer. A ModoPH number other than VIGENTE
		/// or ANTIGUO yields a FraccVigente.
		/// </summary>
		public static Fraccionamiento FromXmlNode(XmlNode node) 
		{
			Fraccionamiento res = null;
			
			XmlElement elem = node as XmlElement;
			if(elem != null && elem.LocalName=="Fraccionamiento"){

				int n;
				if(Util2.GetEntero(elem.GetAttribute("ModoPH"),out n))
				{
					TipoModoPH mph = (TipoModoPH)n;
					switch(mph)
					{
						case TipoModoPH.VIGENTE:
							res = new FraccVigente();
							break;
						case TipoModoPH.ANTIGUO:
							res = new FraccAntiguo();
							break;
						default:
							res = new FraccVigente();
						break;
					}
				}
				
				if(res != null)
				{
					if(Util2.GetEntero(elem.GetAttribute("Numero"),out n))
						res._numero = n;
					
					string txt;
					// GetAttribute returns an empty string for a missing attribute, so NumeroPH
					// stays at its default when the writer left it out.
					if((txt = elem.GetAttribute("NumeroPH"))!=string.Empty )
						res._numeroPh = txt;
					if(Util2.GetEntero(elem.GetAttribute("Nivel"),out n))
						res._nivel = n;
					
					double valor;
					// Unknown child names are ignored, and a value that does not parse as a double
					// leaves the field at 0.
					foreach(XmlNode nd in elem.ChildNodes)
					{
						txt = Util2.GetTextValue(nd);
						switch(nd.LocalName)
						{
							case"Descripcion":
								res._descripcion = txt;
								break;
							case "Ubicacion":
								res._ubicacion = txt;
								break;
							case "Capas":
								foreach(XmlNode nc in nd.ChildNodes)
								{
									// Children that CapaDibujo.FromXmlNode does not turn into a
									// layer are skipped, and layers are appended to whatever the
									// list already holds.
									CapaDibujo capa = CapaDibujo.FromXmlNode(nc);
									if(capa != null)
										res._capasPH.Add(capa);
								}
								break;
							case "ACPrivada":
								if(Util2.GetDoble(txt,out valor))
									res._aCubiertaPrivada=valor;
								break;
							case "ACComun":
								if(Util2.GetDoble(txt,out valor))
									res._aCubiertaComun = valor;
								break;
							case "ADPrivada":
								if(Util2.GetDoble(txt,out valor))
									res._aDescubiertaPrivada = valor;
								break;
							case "ADComun":
								if(Util2.GetDoble(txt,out valor))
									res._aDescubiertaComun = valor;
								break;
							case "FIP":
								if(Util2.GetDoble(txt,out valor))
									res._fip = valor;
								break;
							case "FIPporcentaje":
								if(Util2.GetDoble(txt,out valor))
									res._fip_porcentaje = valor;
								break;
							case "FIS":
								if(Util2.GetDoble(txt,out valor))
									res._fis = valor;
								break;
							case "FISporcentaje":
								if(Util2.GetDoble(txt,out valor))
									res._fis_porcentaje = valor;
								break;
							// The common-private elements are written only by FraccVigente and the
							// FIE elements only by FraccAntiguo, so each is expected alongside the
							// ModoPH that created the matching subclass.
							case "ACComunPrivada":
								if(Util2.GetDoble(txt,out valor))
								{
									FraccVigente fv = res as FraccVigente;
									fv.ACubiertaComunPrivada =valor;	
								}
								break;
							case "ADComunPrivada":
								if(Util2.GetDoble(txt,out valor))
								{
									FraccVigente fv = res as FraccVigente;
									fv.ADescubiertaComunPrivada =valor;
								}
								break;
								
							case "FIE":
								if(Util2.GetDoble(txt,out valor))
								{
									FraccAntiguo fv = res as FraccAntiguo;
									fv.FIE = valor ;
								}
								break;
		
							case "FIEporcentaje":
								if(Util2.GetDoble(txt,out valor))
								{
									FraccAntiguo fv = res as FraccAntiguo;
									fv.FIEPorcentaje = valor;
								}
							break;
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Gives the display label for an area kind. The old mode labels covered areas as
		/// constructed and has no common-private kinds. Any kind the mode does not list yields an
		/// empty string, for example ANTIGUO with AD_COMUNPRIVADA.
		/// </summary>
		public static string GetDescripcionPH(TipoModoPH mph, TipoPoligonoPH tpoligono)
		{
			string res=string.Empty;
			if(mph == TipoModoPH.ANTIGUO)
			{
				switch(tpoligono)
				{
					case TipoPoligonoPH.AC_PRIVADA:
						return "Area Construida Privada";
					case TipoPoligonoPH.AC_COMUN:
						return "Area Construida Común";
					case TipoPoligonoPH.AD_PRIVADA:
						return "Area Descubierta Privada";
					case TipoPoligonoPH.AD_COMUN:
						return "Area Descubierta Común";
				}
			}
			else
			{
				switch(tpoligono)
				{
					case TipoPoligonoPH.AC_PRIVADA:
						return "Area Cubierta Privada";
					case TipoPoligonoPH.AC_COMUNPRIVADA:
						return "Area Cubierta Común Privada";
					case TipoPoligonoPH.AC_COMUN:
						return "Area Cubierta Común";
					case TipoPoligonoPH.AD_PRIVADA:
						return "Area Descubierta Privada";
					case TipoPoligonoPH.AD_COMUNPRIVADA:
						return "Area Descubierta Común Privada";
					case TipoPoligonoPH.AD_COMUN:
						return "Area Descubierta Común";
				}
			}
			return res;
		}
		
		/// <summary>
		/// Runs before binary deserialization fills the fields, so a stream written without
		/// _numeroPh leaves it null.
		/// </summary>
		[System.Runtime.Serialization.OnDeserializing()]
		public void SetOptionalFieldDefaults(System.Runtime.Serialization.StreamingContext sc)
		{
			this._numeroPh=null;
		}
	}
	
	
	
	[Serializable()]
	public class FraccAntiguo: Fraccionamiento
	{
		#region atributos
		
		private double _fie;
		private double _fie_porcentaje;

		#endregion
		#region constructor
		public FraccAntiguo()
		{
			// Every FraccAntiguo constructor reaches this one through chaining, so the mode is
			// always ANTIGUO.
			this._modoPH = TipoModoPH.ANTIGUO;
		}

		public FraccAntiguo(string descripcion, string numeroph, string ubicacion):this()
		{
			this._descripcion = descripcion;
			this._numeroPh = numeroph;
			this._ubicacion = ubicacion;
		}
		
		public FraccAntiguo(string descripcion, string numeroph, string ubicacion, 
		                    double aConstruidaPrivada, double aConstruidaComun,
		                    double adescubiertaprivada, double adescubiertacomun,
		                    double fip,double porcentaje_fip,
		                    double fie, double porcentaje_fie,
		                    double fis, double porcentaje_fis):this(descripcion,numeroph,ubicacion)
		{
			_aCubiertaPrivada = aConstruidaPrivada;
			_aCubiertaComun = aConstruidaComun;
			_aDescubiertaPrivada = adescubiertaprivada;
			_aDescubiertaComun = adescubiertacomun;
			_fip= fip;
			_fip_porcentaje = porcentaje_fip;
			_fie =fie;
			_fie_porcentaje = porcentaje_fie;
			_fis= fis;
			_fis_porcentaje = porcentaje_fis;
		}
		#endregion
		#region propiedades
		
		/// <summary>
		/// These expose the base area fields under construida names, reading and writing the same
		/// storage that GetValor returns.
		/// </summary>
		public double AConstruidaPrivada{get{return _aCubiertaPrivada;} set{_aCubiertaPrivada = value;}}
		public double AConstruidaComun{get{return _aCubiertaComun;} set{_aCubiertaComun = value;}}
		public double ADescubiertaPrivada{get{return _aDescubiertaPrivada;} set{_aDescubiertaPrivada = value;}}
		public double ADescubiertaComun{get{return _aDescubiertaComun;} set{_aDescubiertaComun = value;}}
		public double FIP{get{return _fip;} set{_fip = value;}}
		public double FIPPorcentaje{get{return _fip_porcentaje;} set{_fip_porcentaje = value;}}
		public double FIE{get{return _fie;} set{_fie = value;}}
		public double FIEPorcentaje{get{return _fie_porcentaje;} set{_fie_porcentaje = value;}}
		public double FIS{get{return _fis;} set{_fis=value;}}
		public double FISPorcentaje{get{return _fis_porcentaje;} set{_fis_porcentaje = value;}}

		#endregion
		
		#region métodos
		
		/// <summary>
		/// Layers are deep-copied through CapaDibujo.Clone. IDNivel (_nivel) is copied as well.
		/// </summary>
		public override object Clone()
		{
			FraccAntiguo res = new FraccAntiguo(this.Descripcion, this.NumeroPH, this.Ubicacion,
			    		           _aCubiertaPrivada, _aCubiertaComun,
			    		           _aDescubiertaPrivada, _aDescubiertaComun,
			                       _fip, _fip_porcentaje,
			                       _fie, _fie_porcentaje,
			                       _fis, _fis_porcentaje);
			// ID is not a constructor argument, so it is copied after construction.
			res._numero = _numero;
			res.IDNivel = IDNivel;
			if(this._capasPH != null)
			{
				// The new instance's list starts empty, so after this loop it holds one clone per
				// source layer, in the same order.
				res._capasPH.Clear();
				foreach(CapaDibujo cap in _capasPH)
				{
					res._capasPH.Add(cap.Clone());
				}
			}
			return res;
		}

		public override XmlElement ToXmlElement(XmlDocument xdoc, string ns)
		{
			XmlElement elemFB = makeXmlElement(xdoc, ns);
			// FIE and its percentage follow the base elements and are read back by the FIE and
			// FIEporcentaje cases of FromXmlNode.
			elemFB.AppendChild( Util2.MakeXElement(xdoc,ns,"FIE", _fie.ToString(Util2.NFI) ));
			elemFB.AppendChild(Util2.MakeXElement(xdoc,ns,"FIEporcentaje", _fie_porcentaje.ToString(Util2.NFI)));
			return elemFB;
		}

		#endregion
	}	
	
	[Serializable()]
	public class FraccVigente: Fraccionamiento
	{
		#region atributos
		private double _aCubiertaComunPrivada;
		private double _aDescubiertaComunPrivada;


		#endregion
		#region constructor
		
		public FraccVigente()
		{
			this._modoPH = TipoModoPH.VIGENTE;
		}

		/// <summary>
		/// Does not chain to the parameterless constructor, so it sets the mode itself; both paths
		/// leave ModoPH as VIGENTE.
		/// </summary>
		public FraccVigente(string descripcion, string numeroph, string ubicacion)
		{
			this._modoPH = TipoModoPH.VIGENTE;
			this.Descripcion = descripcion;
			this.NumeroPH = numeroph;
			this.Ubicacion = ubicacion;
		}
		
		/// <summary>
		/// The parameters place each common-private area between the private and common one, unlike
		/// FraccAntiguo's constructor, and Clone passes them in this order.
		/// </summary>
		public FraccVigente(string descripcion, string numeroph, string ubicacion, 
		                    double aCubiertaPrivada, double aCubiertaComunPrivada , double aCubiertaComun,
		                    double adescubiertaprivada, double adescubiertacomunprivada, double adescubiertacomun,
		                    double fip,double porcentaje_fip,
		                    double fis, double porcentaje_fis)
			:this(descripcion,numeroph,ubicacion)
		{
			_aCubiertaPrivada = aCubiertaPrivada;
			_aCubiertaComunPrivada = aCubiertaComunPrivada; 
			_aCubiertaComun = aCubiertaComun;
			_aDescubiertaPrivada = adescubiertaprivada;
			_aDescubiertaComunPrivada = adescubiertacomunprivada;
			_aDescubiertaComun = adescubiertacomun;
			_fip= fip;
			_fip_porcentaje = porcentaje_fip;
			_fis= fis;
			_fis_porcentaje = porcentaje_fis;
		}
		#endregion
		#region propiedades
		
		public double ACubiertaPrivada{get{return _aCubiertaPrivada;} set{_aCubiertaPrivada = value;}}
		public double ACubiertaComunPrivada{get{return _aCubiertaComunPrivada;} set{_aCubiertaComunPrivada = value;}}
		public double ACubiertaComun{get{return _aCubiertaComun;} set{_aCubiertaComun = value;}}
		public double ADescubiertaPrivada{get{return _aDescubiertaPrivada;} set{_aDescubiertaPrivada = value;}}
		public double ADescubiertaComunPrivada{get{return _aDescubiertaComunPrivada;} set{_aDescubiertaComunPrivada = value;}}
		public double ADescubiertaComun{get{return _aDescubiertaComun;} set{_aDescubiertaComun = value;}}
		
		public double FIP{get{return _fip;} set{_fip = value;}}
		public double FIPPorcentaje{get{return _fip_porcentaje;} set{_fip_porcentaje = value;}}

		public double FIS{get{return _fis;} set{_fis=value;}}
		public double FISPorcentaje{get{return _fis_porcentaje;} set{_fis_porcentaje = value;}}

		#endregion
		
		#region métodos
		
		/// <summary>
		/// Like FraccAntiguo.Clone, this copies the layers deeply and keeps IDNivel.
		/// </summary>
		public override object Clone()
		{
			FraccVigente res = new FraccVigente(this.Descripcion,this.NumeroPH, this.Ubicacion,
			    		           _aCubiertaPrivada,_aCubiertaComunPrivada,
			    		           _aCubiertaComun,
			    		           _aDescubiertaPrivada,_aDescubiertaComunPrivada,
			    		           _aDescubiertaComun,
			                       _fip, _fip_porcentaje,
			                       _fis, _fis_porcentaje);
			// As in FraccAntiguo.Clone, ID is set after construction because no constructor takes
			// it.
			res._numero = _numero;
			res.IDNivel = IDNivel;
			if(this._capasPH != null)
			{
				res._capasPH.Clear();
				foreach(CapaDibujo cap in _capasPH)
				{
					res._capasPH.Add(cap.Clone());
				}
			}
			return res;
		}

		public override XmlElement ToXmlElement(XmlDocument xdoc, string ns)
		{
			XmlElement elemFB =makeXmlElement(xdoc, ns);
			// Written after the base elements; FromXmlNode accepts them in any position because it
			// switches on the element name.
			elemFB.AppendChild( Util2.MakeXElement(xdoc, ns, "ACComunPrivada", _aCubiertaComunPrivada.ToString(Util2.NFI)) );
			elemFB.AppendChild(Util2.MakeXElement(xdoc,ns,"ADComunPrivada", _aDescubiertaComunPrivada.ToString(Util2.NFI)) );
			return elemFB;
		}

		#endregion
	}
}
