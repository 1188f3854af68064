/*
 * Defines the basic vector entities: single-line text, multi-line text, a straight line, a bulge
 * segment, a polyline, a polygon made of rings and a point value type, plus static geometry
 * helpers and a circular-segment calculator. Each entity overrides the same base members: area,
 * length, coordinate list, bounding envelope, clone, XML node and a dictionary of JSON strings.
 * The internal static readers rebuild an entity from the element layout its ToXmlNode writes. A
 * polyline turns each bulged vertex into arc points through Segmento, whose arc geometry relies on
 * GUtil's angle, distance and polar-point functions. The polyline's area, length, coordinates and
 * envelope are all computed from that flattened point list, so curves are measured by their
 * chords.
 */
using System;
using System.Xml;
using System.Collections.Generic;
/**
 * Entidades vectoriales basicas
 */
namespace BRIVINO.Catastro.Geometria
{
	/// <summary>
	/// Representa una entidad de texto //ETEXT
	/// </summary>
	[Serializable]
	public class ETexto:Entidad
	{
		private Punto _posicion;
		private double _altura;
		private string _texto;
		/// <summary>
		/// Rotation is stored, written and read back as given; no unit conversion happens anywhere
		/// in this class.
		/// </summary>
		private double _rotatcion;
		public ETexto()
		{
			_posicion=new Punto(0,0);
			
		}
		public ETexto(string texto, Punto posision, double altura, double rotacion)
		{
			_texto=texto;
			_posicion=posision;
			_altura=altura;
			_rotatcion=rotacion;
		}
		public string Texto
		{
			get{ return _texto; }
			set{ _texto=value; }
		}
		public Punto Posicion
		{
			get{ return _posicion; }
			set{ _posicion=value; }
		}
		public double AlturaTexto
		{
			get{ return _altura; }
			set{ _altura=value; }
		}
		public double Rotacion
		{
			get{ return _rotatcion; }
			set{ _rotatcion=value; }
		}
		/// <summary>
		/// A text is a single point, so both its area and its length are zero.
		/// </summary>
		public override double Superficie ()
		{
			return 0;
		}
		public override double Longitud ()
		{
			return 0;
		}
		/// <summary>
		/// The coordinate list holds just the insertion point, and GetEnvelope below extends an
		/// empty envelope by that same point, giving a box of zero size.
		/// </summary>
		public override List<IPunto> Coordenadas ()
		{
			List<IPunto> c=new List<IPunto>();
			c.Add(_posicion);
			return c;
		}
		public override Envelope GetEnvelope ()
		{
			Envelope env=new Envelope();
			env.Extend(_posicion);
			return env;
		}
		public override object Clone ()
		{
			// The clone is built from the same field values, and Punto is a struct, so the
			// position is copied by value; the clone is then handed to the inherited copyDataTo.
			ETexto clone=new ETexto(_texto,_posicion,_altura,_rotatcion);
			copyDataTo(clone);
			return clone;
		}
		public override XmlNode ToXmlNode (XmlDocument xdoc, string ns)
		{
			// Writes the children Posicion, Altura, Rotacion and Texto, with numbers formatted
			// through Util.NFI; etextoFromXmlElement matches these same local names when reading
			// back.
			System.Xml.XmlElement xe = makeXmlNode (xdoc, ns, "ETexto");
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Posicion",Util.IPuntoToString(_posicion)));
			xe.AppendChild (Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Altura", _altura.ToString (Util.NFI)));
			xe.AppendChild (Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Rotacion", _rotatcion.ToString (Util.NFI)));
			xe.AppendChild (Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Texto", _texto));

			// The attribute dictionary is written only when it has entries, so a reader that finds
			// no Parametros element leaves _atts untouched.
			if (_atts != null && _atts.Count > 0)
				xe.AppendChild (Catastro.Datos.Util2.MakeXDictionary (xdoc, ns, _atts));
			return xe;
		}
		/// <summary>
		/// Returns null when the element's local name is not ETexto. Children are matched by local
		/// name only, and unknown children are skipped. A value that fails to parse leaves its
		/// field at the default: position (0,0) and numbers 0.
		/// </summary>
		internal static ETexto etextoFromXmlElement (XmlElement elem)
		{
			ETexto m=null;
			if(elem.LocalName=="ETexto")
			{
				m=new ETexto ();
				foreach (XmlNode n in elem.ChildNodes) {
					XmlElement e = n as XmlElement;
					if (e != null) {
						// Text of the child, used directly for the point and the text; the numeric
						// cases fetch the text again before parsing.
						string xmlns = Catastro.Datos.Util2.GetTextValue (n);
						switch (e.LocalName) {
						case "Posicion":
							Punto p1;
							if(Util.PuntoFromString(xmlns,out p1)){
								m._posicion = p1;
							}
							break;
						case "Altura":
							double d2;
							if (Catastro.Datos.Util2.GetDoble (Catastro.Datos.Util2.GetTextValue (n), out d2)) {
								m._altura = d2;
							}
							break;
						case "Rotacion":
							double d1;
							if(Catastro.Datos.Util2.GetDoble(Catastro.Datos.Util2.GetTextValue(n),out d1))
							{
								m._rotatcion=d1;
							}
							break;
						case "Texto":
							// Texto is taken raw, so a missing element leaves _texto null, because
							// the parameterless constructor never sets it.
							m._texto=xmlns;
							break;
						case "Parametros":
							Dictionary<string, string> atts =Catastro.Datos.Util2.GetAttsFromXmlNode(e);							
							m._atts=atts;
							break;
						}
					}
				}				
				// Called after the loop with the whole element, for the data handled by the base
				// Entidad.
				Entidad.updateEntityFromXElement(elem,m);
			}			
			return m;
		}
		public override Dictionary<string, string> ToJSONDictionary ()
		{
			// Every value is a string. The attributes go under the key object:Parametros, and
			// their value is itself a JSON string from DictToJson. Unlike the XML form, this entry
			// is added even when _atts is empty.
			Dictionary<string,string> d=buildDictionaryJson("ETexto");
			d.Add("Posicion",Util.IPuntoToString(_posicion));
			d.Add("Altura",_altura.ToString(Util.NFI));
			d.Add("Rotacion",_rotatcion.ToString(Util.NFI));
			d.Add("Texto",_texto);
			d.Add("object:Parametros",Catastro.Datos.Util2.DictToJson(_atts));
			return d;
		}
		public override string ToJSONString ()
		{
			return Catastro.Datos.Util2.DictToJson(this.ToJSONDictionary ());
		}

	}

	/// <summary>
	/// Straight line between two points. Segmento derives from it and adds a bulge, so the
	/// protected endpoints are shared with the arc code.
	/// </summary>
	[Serializable]
	public class Linea:Entidad
	{
		//vectores
		protected Punto _p1;
		protected Punto _p2;
		//Constructores
		public Linea()
		{
			// The parameterless constructor places both endpoints at (0,0), so Longitud is 0 until
			// they are set.
			_p1=new Punto();
			_p2=new Punto();
		}
		public Linea(Punto pinicial, Punto pfinal)
		{
			_p1=pinicial;
			_p2=pfinal;
		}
		public Punto PuntoInicio
		{
			get{ return _p1; }
			set{ _p1=value; }
		}
		public Punto PuntoFinal
		{
			get{ return _p2; }
			set{ _p2=value; }
		}
		/// <summary>
		/// Direction from start to end in radians, taken from Math.Atan2 and lying between -π and
		/// π; e.g. (0,0) to (0,1) gives π/2.
		/// </summary>
		public double Angulo()
		{
			return GUtil.Angle(_p1,_p2);
		}
		public override double Superficie ()
		{
			return 0;
		}
		public override double Longitud ()
		{
			// Length is the Euclidean distance between the endpoints, e.g. (0,0) to (3,4) gives 5.
			return GUtil.Distance(_p1,_p2);
		}
		public override List<IPunto> Coordenadas ()
		{
			List<IPunto> c=new List<IPunto>();
			c.Add(_p1);
			c.Add(_p2);
			return c;
		}
		/// <summary>
		/// The envelope grows from empty to cover both endpoints, so their order does not matter.
		/// </summary>
		public override Envelope GetEnvelope ()
		{
			Envelope env=new Envelope();
			env.Extend(_p1);
			env.Extend(_p2);
			return env;
		}
		public override object Clone ()
		{
			// Uses the Linea constructor; Segmento overrides Clone so that its bulge carries over
			// to the copy.
			Linea l=new Linea(_p1,_p2);
			copyDataTo(l);
			return l;
		}

		public override XmlNode ToXmlNode (XmlDocument xdoc, string ns)
		{			
			// PuntoInicio and PuntoFinal are the element names that lineaFromXmlElement matches
			// when reading back.
			System.Xml.XmlElement xe=makeXmlNode(xdoc,ns,"Linea");
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "PuntoInicio",Util.IPuntoToString(_p1)));
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "PuntoFinal",Util.IPuntoToString(_p2)));
			if(_atts!=null && _atts.Count>0)
				xe.AppendChild(Catastro.Datos.Util2.MakeXDictionary(xdoc,ns,_atts));			
			return xe;
		}
		/// <summary>
		/// Returns null unless the local name is Linea. A missing or unparsable endpoint stays at
		/// (0,0) from the parameterless constructor.
		/// </summary>
		internal static Linea lineaFromXmlElement (XmlElement elem)
		{
			Linea l=null;
			if(elem.LocalName=="Linea")
			{
				l=new Linea ();
				foreach (XmlNode n in elem.ChildNodes) {
					XmlElement e = n as XmlElement;
					if (e != null) {
						string xmlns = Catastro.Datos.Util2.GetTextValue (n);
						switch (e.LocalName) {
						case "PuntoInicio":
							Punto p1;
							if(Util.PuntoFromString(xmlns,out p1)){
								l._p1=p1;
							}
							break;
								
						case "PuntoFinal":
							Punto p2;
							if(Util.PuntoFromString(xmlns,out p2)){
								l._p2=p2;
							}
								
							break;

						case "Parametros":
							Dictionary<string, string> atts =Catastro.Datos.Util2.GetAttsFromXmlNode(e);							
							l._atts=atts;
							break;
						}
					}
				}
				Entidad.updateEntityFromXElement(elem,l);
			}			
			return l;
			
		}
		/// <summary>
		/// Uses the same keys as the XML form, with Parametros always present as a nested JSON
		/// string.
		/// </summary>
		public override Dictionary<string, string> ToJSONDictionary ()
		{
			Dictionary<string,string> d=buildDictionaryJson("Linea");
			d.Add("PuntoInicio",Util.IPuntoToString(_p1));
			d.Add("PuntoFinal",Util.IPuntoToString(_p2));
			d.Add("object:Parametros",Catastro.Datos.Util2.DictToJson(_atts));
			return d;
		}
		public override string ToJSONString ()
		{
			return Catastro.Datos.Util2.DictToJson(this.ToJSONDictionary ());
		}

	}

	/// <summary>
	/// Multi-line text with a width. Its content keeps the two-character sequence backslash-P,
	/// which Texto() turns into line breaks.
	/// </summary>
	[Serializable]
	public class MLTexto:Entidad
	{
		private Punto _posicion;
		private double _alturatexto;
		private string _contenido;
		private double _rotatcion;
		private double _ancho;
		public MLTexto()
		{
			_posicion=new Punto(0,0);
			
		}
		/// <summary>
		/// The argument order is content, position, width, height, rotation, and Clone follows it.
		/// </summary>
		public MLTexto(string contenido, Punto posicion, double ancho, double alturatexto, double rotacion)
		{
			_contenido=contenido;
			_posicion=posicion;
			_ancho=ancho;
			_alturatexto=alturatexto;
			_rotatcion=rotacion;
		}
		public string Contenido
		{
			get{ return _contenido; }
			set{ _contenido=value; }
		}
		public Punto Posicion
		{
			get{ return _posicion; }
			set{ _posicion=value; }
		}
		public double Ancho
		{
			get{ return _ancho; }
			set{ _ancho=value; }
		}
		public double AlturaTexto
		{
			get{ return _alturatexto; }
			set{ _alturatexto=value; }
		}
		public double Rotacion
		{
			get{ return _rotatcion; }
			set{ _rotatcion=value; }
		}
		public string Texto()
		{
			// Replaces each literal backslash-P pair with a newline and leaves the stored content
			// unchanged; e.g. A\PB becomes A, a newline, then B. _contenido must be non-null here,
			// or Replace throws.
			return _contenido.Replace("\\P","\n");
		}
		public override double Superficie ()
		{
			return 0;
		}
		public override double Longitud ()
		{
			return 0;
		}
		public override List<IPunto> Coordenadas ()
		{
			List<IPunto> c=new List<IPunto>();
			c.Add(_posicion);
			return c;
		}
		public override Envelope GetEnvelope ()
		{
			Envelope env=new Envelope();
			env.Extend(_posicion);
			return env;
		}
		public override object Clone ()
		{
			MLTexto m=new MLTexto(_contenido,_posicion,_ancho,_alturatexto,_rotatcion);
			copyDataTo(m);
			return m;
		}
		public override XmlNode ToXmlNode (XmlDocument xdoc, string ns)
		{
			System.Xml.XmlElement xe=makeXmlNode(xdoc,ns,"MLTexto");
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Posicion",Util.IPuntoToString(_posicion)));
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "AlturaTexto",_alturatexto.ToString(Util.NFI)));
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Rotacion",_rotatcion.ToString(Util.NFI)));
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Ancho",_ancho.ToString(Util.NFI)));
			// Contenido is an element made with no text value, and the content goes into a CDATA
			// section inside it, so backslash codes and markup characters are written verbatim.
			System.Xml.XmlElement conte=Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Contenido",null);
			conte.AppendChild(xdoc.CreateCDataSection(_contenido));
			xe.AppendChild(conte);
			if(_atts!=null && _atts.Count>0)
				xe.AppendChild(Catastro.Datos.Util2.MakeXDictionary(xdoc,ns,_atts));
			return xe;
		}
		/// <summary>
		/// Returns null unless the local name is MLTexto. A numeric child that fails GetDoble
		/// leaves its field at 0, and a missing Contenido leaves the content null.
		/// </summary>
		internal static MLTexto mltextFromXmlElement (XmlElement elem)
		{
			MLTexto m=null;
			if(elem.LocalName=="MLTexto")
			{
				m=new MLTexto ();
				foreach (XmlNode n in elem.ChildNodes) {
					XmlElement e = n as XmlElement;
					if (e != null) {
						string xmlns = Catastro.Datos.Util2.GetTextValue (n);
						switch (e.LocalName) {
						case "Posicion":
							Punto p1;
							if(Util.PuntoFromString(xmlns,out p1)){
								m._posicion = p1;
							}
							break;
						case "AlturaTexto":
							double d2;
							if (Catastro.Datos.Util2.GetDoble (Catastro.Datos.Util2.GetTextValue (n), out d2)) {
								m._alturatexto = d2;
							}
							break;
						case "Rotacion":
							double d1;
							if(Catastro.Datos.Util2.GetDoble(Catastro.Datos.Util2.GetTextValue(n),out d1))
							{
								m._rotatcion=d1;
							}
							break;
						case "Ancho":
							double d3;
							if(Catastro.Datos.Util2.GetDoble(Catastro.Datos.Util2.GetTextValue(n),out d3))
							{
								m._ancho=d3;
							}
							break;
						case "Contenido":
							m._contenido=xmlns;
							break;
						case "Parametros":
							Dictionary<string, string> atts =Catastro.Datos.Util2.GetAttsFromXmlNode(e);							
							m._atts=atts;
							break;
						}
					}
				}				
				Entidad.updateEntityFromXElement(elem,m);
			}			
			return m;
		}
		/// <summary>
		/// Values are plain strings here, with no CDATA wrapping of the content.
		/// </summary>
		public override Dictionary<string, string> ToJSONDictionary ()
		{
			Dictionary<string,string> d=buildDictionaryJson("MLTexto");
			d.Add("Posicion",Util.IPuntoToString(_posicion));
			d.Add("AlturaTexto",_alturatexto.ToString(Util.NFI));
			d.Add("Ancho",_ancho.ToString(Util.NFI));
			d.Add("Contenido",_contenido);			
			d.Add("object:Parametros",Catastro.Datos.Util2.DictToJson(_atts));
			return d;
		}
		public override string ToJSONString ()
		{
			return Catastro.Datos.Util2.DictToJson(this.ToJSONDictionary ());
		}

	}

	/// <summary>
	/// Poligono, tiene las areas o anillos
	/// </summary>
	class Poligono:Entidad
	{
		/// <summary>
		/// Outer boundary, null until SetAnilloExterno accepts a ring. Area, length, coordinates,
		/// envelope, clone and both serializers treat null as empty.
		/// </summary>
		private Entidad _anilloexterno;
		/// <summary>
		/// Holes in insertion order. AddAnilloInterno adds only entities that pass validarEntidad,
		/// but the property exposes the list itself, so callers can change it directly.
		/// </summary>
		private List<Entidad> _anillosinternos;
		public Poligono()
		{
			_anilloexterno=null;
			_anillosinternos=new List<Entidad>();			
		}
		
		public Entidad AnilloExterno
		{
			get{ return _anilloexterno; }			
		}
		public List<Entidad> AnillosInternos
		{
			get{ return _anillosinternos; }
		}
		/// <summary>
		/// Accepts only a Circulo or a closed PoliLinea as a ring; anything else, including null or
		/// an open polyline, yields null.
		/// </summary>
		private Entidad validarEntidad(Entidad ent)
		{
			Circulo cir=ent as Circulo;
			if(cir!=null)
			{
				return cir;
			}
			else
			{
				PoliLinea pl=ent as PoliLinea;
				if(pl!=null && pl.Closed)
				{
					return pl;
				}
				else
					return null;
			}
		}
		/// <summary>
		/// An invalid entity still overwrites the current outer ring with null, and the method then
		/// returns false.
		/// </summary>
		public bool SetAnilloExterno(Entidad ent)
		{
			Entidad e=validarEntidad(ent);
			_anilloexterno=e;
			return _anilloexterno!=null;
		}
		/// <summary>
		/// An invalid entity is dropped and false is returned, leaving the hole list unchanged.
		/// </summary>
		public bool AddAnilloInterno(Entidad ent)
		{
			Entidad e=validarEntidad(ent);
			if(e!=null)
				_anillosinternos.Add(e);
			return e!=null;
		}
		public override double Superficie ()
		{
			// The outer ring's absolute area is taken, and each hole subtracts its absolute
			// area.
			double a=_anilloexterno!=null?Math.Abs(_anilloexterno.Superficie ()) : 0;
			// Example: an outer ring of area 100 with holes of 10 and 15 gives 75. Because
			// absolute values are used, the result does not depend on any ring's orientation.
			foreach (Entidad e in _anillosinternos) {				
       			a-=e != null ? Math.Abs(e.Superficie ()):0;
			}
			return a;
		}
		/// <summary>
		/// The perimeter adds the outer ring and every hole, since each one is a boundary.
		/// </summary>
		public override double Longitud ()
		{
			double le = _anilloexterno != null ? _anilloexterno.Longitud () : 0;
			foreach (Entidad e in _anillosinternos) {				
				if (e != null)
					le += e.Longitud ();
			}
			return le;
		}
		/// <summary>
		/// Only the outer ring's coordinates are returned; holes are not included.
		/// </summary>
		public override List<IPunto> Coordenadas ()
		{
			if (_anilloexterno != null)
				return _anilloexterno.Coordenadas ();
			else
				return new List<IPunto> ();
		}
		/// <summary>
		/// The envelope is extended by the outer ring's envelope and then by each hole's envelope.
		/// </summary>
		public override Envelope GetEnvelope ()
		{
			Envelope env=new Envelope();
			if(_anilloexterno!=null)env.Extend(_anilloexterno.GetEnvelope());
			foreach (Entidad e in _anillosinternos) {				
				if (e != null)
					env.Extend (e.GetEnvelope ());
			}
			return env;
		}
		/// <summary>
		/// Each ring is replaced by its own Clone() result rather than shared with the original
		/// polygon.
		/// </summary>
		public override object Clone ()
		{
			Poligono p=new Poligono();
			if (_anilloexterno != null)
				p._anilloexterno =_anilloexterno.Clone() as Entidad;
			foreach (Entidad e in _anillosinternos) {				
				if (e != null)
					p._anillosinternos.Add(e.Clone() as Entidad);
			}
			copyDataTo(p);
			return p;
		}

		/// <summary>
		/// Rings are nested as their own entity elements inside AnilloExterno and AnillosInternos
		/// wrappers, and both wrappers are written even when empty.
		/// </summary>
		public override XmlNode ToXmlNode (XmlDocument xdoc, string ns)
		{
			System.Xml.XmlElement xe=makeXmlNode(xdoc,ns,"Poligono");
			System.Xml.XmlElement ext=xdoc.CreateElement("AnilloExterno", ns);
			if(_anilloexterno!=null)
				ext.AppendChild(_anilloexterno.ToXmlNode(xdoc,ns));
			xe.AppendChild(ext);
			System.Xml.XmlElement ints=xdoc.CreateElement("AnillosInternos", ns);
			foreach (Entidad e in _anillosinternos) {
				if (e != null)
					ints.AppendChild(e.ToXmlNode(xdoc,ns));
			}
			xe.AppendChild(ints);
			if(_atts!=null && _atts.Count>0)
			xe.AppendChild(Catastro.Datos.Util2.MakeXDictionary(xdoc,ns,_atts));
			return xe;
		}

		/// <summary>
		/// Rings are embedded as their full JSON strings. A missing outer ring becomes the literal
		/// null, and the holes form a JSON array, which is [] when there are none.
		/// </summary>
		public override Dictionary<string, string> ToJSONDictionary ()
		{
			Dictionary<string,string> d=buildDictionaryJson("Poligono");
			d.Add("object:AnilloExterno",_anilloexterno!=null?_anilloexterno.ToJSONString():"null");
			List<string> ints=new List<string>();
			foreach (Entidad e in _anillosinternos) {
				if (e != null)
					ints.Add(e.ToJSONString());
			}
			d.Add("object:AnillosInternos","["+string.Join(",",ints)+"]");
			d.Add("object:Parametros",Catastro.Datos.Util2.DictToJson(_atts));
			return d;
		}
		public override string ToJSONString ()
		{
			return Catastro.Datos.Util2.DictToJson(this.ToJSONDictionary ());
		}
	}

	/// <summary>
	/// Representa una Poli-linea
	/// </summary>
	[Serializable]
	public class PoliLinea:Entidad
	{
		protected List<Vertice> _vertices;//Vertices de la poli-linea
		protected bool _closed;//es cerrada o no
		
		public PoliLinea()
		{
			// A new polyline has no vertices and is open, because _closed defaults to false.
			_vertices=new List<Vertice>();
		}
		public List<Vertice> Vertices
		{
			get{ return _vertices; }
			set{ _vertices=value; }
		}
		public bool Closed
		{
			get{ return _closed; }
			set{ _closed=value; }
		}
		/// <summary>
		/// Counts the stored vertices, not the points produced by flattening arcs.
		/// </summary>
		public int NumeroVertices
		{
			get{ return _vertices.Count;}
		}
		/// <summary>
		/// Lo convierte en un conjunto de lineas y arcos
		/// </summary>
		/// <param name="stepAngle">angulo de la distancia de tolerancia</param>
		/// <returns></returns>
		private List<IPunto> _toSegments(double stepAngle)
		{
			
			// Walks the vertices in order. A vertex with zero bulge contributes itself, while a
			// bulged vertex is replaced by the arc points running from it toward the next vertex.
			// Segmento._toSegments is called with addLast false, so the next vertex is emitted
			// only on its own turn and is not duplicated.
			List<IPunto> aux=new List<IPunto>();
			
			for (int i = 0; i < _vertices.Count; i++) {
				Vertice v = _vertices [i];
				// The last vertex of an open polyline has no following segment, so its bulge is
				// treated as 0 and it is emitted as a plain point.
				if (i == _vertices.Count-1 && !_closed)
					v.Bulge = 0;
				if (v.Bulge != 0) {
					int i2 = i + 1;
					// After the last vertex the index wraps to 0; e.g. with 4 vertices in a closed
					// polyline, vertex 3's arc ends at vertex 0.
					i2 = i2 < _vertices.Count ? i2 : 0;
					Vertice v2 = _vertices [i2];
					Segmento seg = new Segmento (v.ToPunto (), v2.ToPunto (), v.Bulge);
					List<Punto> pts = seg._toSegments (stepAngle, false);
					foreach (Punto p in pts) {
						aux.Add (p);
					}
				} else {
					aux.Add (new Punto (v.X, v.Y));
				}
				
			}
			// A closed polyline repeats its first vertex at the end so that length and area
			// include the closing edge; e.g. a closed square of 4 straight vertices yields 5
			// points.
			if(_closed & _vertices.Count>0){
				Vertice v3 = _vertices [0];
				aux.Add (v3.ToPunto ());
			}
			return aux;
		}
		/// <summary>
		/// Returns null, not an empty envelope, when there are no vertices. Otherwise the envelope
		/// covers the flattened points, so an arc that bulges outward widens it beyond the
		/// vertices.
		/// </summary>
		public override Envelope GetEnvelope ()
		{
			if (_vertices.Count == 0) {
				return null;
			} else {
				Envelope env = new Envelope ();
				// The 2 is the step angle in degrees, so arcs are split into chords of about 2
				// degrees each.
				List<IPunto> aux = _toSegments (2);
				foreach(IPunto p in aux){
					env.Extend (p.X, p.Y);
				}
				return env;
			}
		}
		/// <summary>
		/// An open polyline has zero area. A closed one passes the flattened list, whose last point
		/// repeats the first, to AreaOfPoints, and the sign of the result depends on the vertex
		/// order.
		/// </summary>
		public override double Superficie ()
		{
			if (!_closed)
				return 0;
			else
				return GUtil.AreaOfPoints (this._toSegments(2));
		}
		public override double Longitud ()
		{
			// Length sums the chords of the flattened list, so a closed polyline includes its
			// closing edge and arcs are measured by their chords.
			return GUtil.LengthOfPoints (_toSegments (2));
		}
		public override List<IPunto> Coordenadas ()
		{
			return _toSegments(2);
		}

		/// <summary>
		/// A new list is built, but each Vertice element is added as it is.
		/// </summary>
		public override object Clone ()
		{
			PoliLinea pl=new PoliLinea();
			pl._closed=_closed;
			foreach (Vertice v in _vertices) {
				pl._vertices.Add(v);
			}
			copyDataTo(pl);
			return pl;
		}

		public override XmlNode ToXmlNode (XmlDocument xdoc, string ns)
		{
			System.Xml.XmlElement xe=makeXmlNode(xdoc,ns,"PoliLinea");
			// Closure is written as 1 or 0, and all vertices are written as one string through
			// Util.VeticesToString.
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Cerrado",(this._closed?"1":"0")));
			xe.AppendChild(Catastro.Datos.Util2.MakeXElement (xdoc, ns, "Vertices",Util.VeticesToString(_vertices)));
			if(_atts!=null && _atts.Count>0)
			xe.AppendChild(Catastro.Datos.Util2.MakeXDictionary(xdoc,ns,_atts));			
			return xe;
		}
		/// <summary>
		/// Returns null unless the local name is PoliLinea. Only the trimmed text 1 marks the
		/// polyline closed; any other value, or a missing Cerrado element, leaves it open.
		/// </summary>
		internal static PoliLinea polilineaFromXmlElement (XmlElement elem)
		{
			PoliLinea pl=null;
			if(elem.LocalName=="PoliLinea")
			{
				pl=new PoliLinea ();
				
				foreach (XmlNode n in elem.ChildNodes) {
					XmlElement e = n as XmlElement;
					if (e != null) {
						string xmlns = Catastro.Datos.Util2.GetTextValue (n);
						switch (e.LocalName) {
						case "Cerrado":
							if (xmlns != null && xmlns.Trim () == "1")
								pl._closed = true;
							break;
						case "Vertices":
							// The list from Util.VerticesFromString replaces the empty starting
							// list outright.
							List<Vertice> vs = Util.VerticesFromString (xmlns);
							pl._vertices = vs;
							break;
						case "Parametros":
							Dictionary<string, string> atts =Catastro.Datos.Util2.GetAttsFromXmlNode(e);							
							pl._atts=atts;
							break;
						}
					}
				}
				Entidad.updateEntityFromXElement(elem,pl);
				
			}			
			return pl;
		}

		public override Dictionary<string, string> ToJSONDictionary ()
		{
			Dictionary<string,string> d=buildDictionaryJson("PoliLinea");
			d.Add("Cerrado",(this._closed?"1":"0"));
			d.Add("Vertices",Util.VeticesToString(_vertices));
			d.Add("object:Parametros",Catastro.Datos.Util2.DictToJson(_atts));
			return d;
		}
		public override string ToJSONString ()
		{
			return Catastro.Datos.Util2.DictToJson(this.ToJSONDictionary ());
		}
	}
	/// <summary>
	/// Representa un Punto
	/// </summary>
	[Serializable()]
	public struct Punto : IPunto
	{
		//coordenadas
		double _x;
		double _y;
		/// <summary>
		/// Punto is a value type, so assigning one copies its coordinates, and its default value is
		/// (0,0).
		/// </summary>
		public Punto (double x,double y)
		{
			_x=x;
			_y=y;
		}
		public double X
		{
			get{ return _x; }
			set{ _x=value; }
		}
		public double Y
		{
			get{ return _y; }
			set{ _y=value; }
		}
		/// <summary>
		/// Returns a new point and leaves this one where it is.
		/// </summary>
		public Punto Translate(double dx,double dy)
		{
			return new Punto(_x+dx,_y+dy);
		}
		/// <summary>
		/// Euclidean distance to any IPunto; e.g. (0,0) to (3,4) gives 5. The square root is never
		/// negative, so Math.Abs does not change the result.
		/// </summary>
		public double DistanceTo(IPunto coord)
		{
      			double tgtX = coord.X;
			double tgtY = coord.Y;
			return Math.Abs (Math.Sqrt (Math.Pow ((tgtX - _x), 2) + Math.Pow ((tgtY - _y), 2)));
		}
		
		/// <summary>
		/// Formats the point as a two-element JSON array with invariant-culture numbers, e.g.
		/// [1.5,-2].
		/// </summary>
		public string ToJSON ()
		{
			return "["+_x.ToString(GUtil.NFI)+","+_y.ToString(GUtil.NFI)+"]";
		}

		/// <summary>
		/// Obtiene un punto a parti de un punto origen el angulo y la distancia perpendicular.
		/// </summary>
		/// <param name="Po">punto origen</param>
		/// <param name="angulo">angulo perpendicular</param>
		/// <param name="distancia">distancia perpendicular</param>
		/// <returns></returns>
		public static Punto PolarPoint(IPunto Po,double angulo,double distancia)
		{
			// The angle is in radians from the positive X axis; e.g. the origin with π/2 and 3
			// gives (0,3), up to rounding.
			double x = Po.X + Math.Cos (angulo) * distancia;
			double y = Po.Y + Math.Sin (angulo) * distancia;
			return new Punto (x, y);
		}
		
	}
	/// <summary>
	/// Representa un segmento bulge, si el radio es cero es recto
	/// </summary>
	public class Segmento:Linea
	{
		//bulge
		protected double _bulge;
		//constructores
		public Segmento()
		{
			_bulge=0;
		}
		public Segmento(Punto p1, Punto p2, double bulge):base(p1,p2)
		{
			_bulge=bulge;
		}
		/// <summary>
		/// Bulge equals the tangent of a quarter of the arc's included angle: 0 is a straight chord
		/// and 1 is a half circle. Its sign decides which side of the chord the centre is placed
		/// on.
		/// </summary>
		public double Bulge
		{
			get{ return _bulge; }
			set{ _bulge=value; }
		}
		/// <summary>
		/// Obtiene los datos del segmento de arco
		/// </summary>
		/// <returns></returns>
		public SegInfo SegInfoFromPoints()
		{
			// Example with bulge 1 from (0,0) to (2,0): included angle π, chord 2, sagitta 2/2·1 =
			// 1, radius (1+1)/(2·1) = 1 and perpendicular angle 0. The centre is then (1,0), the
			// start angle π and the end angle 0.
			SegInfo ret = new SegInfo ();
			double includedAngle = Math.Atan (Math.Abs (_bulge)) * 4;
			double distanciaEntrePuntos = GUtil.Distance (this.PuntoInicio, this.PuntoFinal);
			double heigtArc = distanciaEntrePuntos / 2 * Math.Abs (_bulge);
			ret.IncludedAngle = includedAngle;
			ret.HeightArc = heigtArc;
			ret.ChordLength = distanciaEntrePuntos;
			// Centre, radius and angles are filled in only for a curved segment. With zero bulge
			// they keep their defaults: radius 0 and centre (0,0).
			if (_bulge != 0 && _bulge != 0.000001)
            		{		
			double chordLength = distanciaEntrePuntos / 2;
			double radio = (Math.Pow(chordLength,2)+Math.Pow(heigtArc,2))/(heigtArc*2);
			ret.RadiusArc = radio;
			// (π − included angle)/2 is the base angle of the isosceles triangle start–centre–end.
			// Turning the chord direction by it and moving one radius from the start point lands
			// on the centre.
			double anguloPerpendicular = (Math.PI - includedAngle) / 2;
			double anguloCen = _bulge >= 0 ? GUtil.Angle (this.PuntoInicio, this.PuntoFinal) + anguloPerpendicular : GUtil.Angle (this.PuntoInicio, this.PuntoFinal) - anguloPerpendicular;
			Punto centro = GUtil.PolarPoint (this.PuntoInicio, anguloCen, radio);
			ret.Center = centro;
			ret.StartAngle = GUtil.Angle (centro, this.PuntoInicio);
			ret.EndAngle = GUtil.Angle (centro, this.PuntoFinal);

			}			
			return ret;
		}
		
		/// <summary>
		/// Holds the results of SegInfoFromPoints, with all angles in radians.
		/// </summary>
		public class SegInfo{
			public double IncludedAngle;
			public double HeightArc;
			public double ChordLength;
			public double RadiusArc;			
			public Punto Center;
			public double StartAngle;
			public double EndAngle;
		}
		/// <summary>
		/// Divide el segmento en varios puntos para representar la curvatura
		/// </summary>
		/// <param name="stepAngle">intervalo de espacio</param>
		/// <param name="addLast">Agregar ultimo punto</param>
		/// <returns></returns>
		internal List<Punto> _toSegments(double stepAngle,bool addLast)
		{
			// Samples the arc at equal angular steps around the centre, starting from its start
			// point. stepAngle is in degrees, and the chord count is the included angle divided by
			// the step, then rounded. E.g. a half circle with step 2 gives 90 chords of 2 degrees
			// and points at steps 0 to 89.
			List<Punto> aux=new List<Punto>();
			SegInfo si = this.SegInfoFromPoints ();
			double nlinesArc = Math.Round (si.IncludedAngle / GUtil.ToRadians(stepAngle));
			double angleDelta = (si.IncludedAngle / nlinesArc);
			double startAngle = GUtil.Angle (si.Center, this.PuntoInicio);

			// A positive bulge walks the angle upward, which is counter-clockwise, and a negative
			// bulge walks it downward. Since i starts at 0, the first point is the segment's start
			// point.
			for (int i = 0; i < nlinesArc; i++) {
				aux.Add (GUtil.PolarPoint (si.Center, this._bulge > 0 ? startAngle+i*angleDelta : startAngle-i*angleDelta, si.RadiusArc));
			}
			// When rounding gives no chords, only the start point is returned. This covers a zero
			// bulge and any arc narrower than half the step.
			if(aux.Count==0)
				aux.Add(new Punto(_p1.X,_p1.Y));
			if (addLast)
				aux.Add (new Punto (_p2.X, _p2.Y));
			return aux;
		}
		public override object Clone ()
		{
			// Overrides Linea.Clone so the bulge carries over to the copy.
			Segmento s=new Segmento(_p1,_p2,_bulge);
			copyDataTo(s);
			return s;
		}
	}
	/// <summary>
	/// Herramientas publicas para manejo de datos de Geometria.
	/// </summary>
	public sealed class GUtil
	{
		/// <summary>
		/// Invariant number format, so decimals use a point whatever the current culture is.
		/// </summary>
		public static System.Globalization.NumberFormatInfo NFI=System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
		public static double Distance(IPunto p1,IPunto p2)
		{
			return Math.Sqrt (Math.Pow ((p2.X - p1.X), 2) + Math.Pow ((p2.Y - p1.Y), 2));
		}
		/// <summary>
		/// Devuelve el angulo en radianes resultado de dos puntos X,Y.
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <returns></returns>
		public static double Angle(IPunto p1,IPunto p2)
		{
			double x = p2.X - p1.X;
			double y = p2.Y - p1.Y;
			// Math.Atan2 returns values from -π to π, with 0 pointing along +X, and it gives 0
			// when both points coincide.
			return Math.Atan2 (y, x);
		}

		/// <summary>
		/// Obtiene un punto a partir de uno origen dado el angulo y la distancia.
		/// </summary>
		/// <param name="Po"></param>
		/// <param name="angulo"></param>
		/// <param name="distancia"></param>
		/// <returns></returns>
		public static Punto PolarPoint(IPunto Po,double angulo,double distancia)
		{
			double x = Po.X + Math.Cos (angulo) * distancia;
			double y = Po.Y + Math.Sin (angulo) * distancia;
			Punto pt = new Punto (x, y);
		    return pt;
		}

		/// <summary>
		/// Convierte de grados a radianes.
		/// </summary>
		/// <param name="angulo"></param>
		/// <returns></returns>
		public static double ToRadians(double angulo)
		{
			return (Math.PI * angulo) / 180;
		}
		
		/// <summary>
		/// Convierte de radianes a grados
		/// </summary>
		/// <param name="angulo"></param>
		/// <returns></returns>
		public static double ToDegrees(double angulo)
		{
			return (180 * angulo) / Math.PI;
		}
	
		/// <summary>
		/// Devuelve el area de la figura que se forma con los puntos en secuencia.
		/// </summary>
		/// <param name="pts"></param>
		/// <returns></returns>
		public static double AreaOfPoints (List<IPunto> pts)
		{
		  	// Fewer than three points enclose nothing, so the area is 0.
		  	if (pts.Count < 3)
				return 0;
		  	double suma = 0;
			// Trapezoid sum over consecutive pairs only. The last-to-first pair is not added, so
			// the list must repeat its first point at the end to include the closing edge. For
			// (0,0),(1,0),(1,1),(0,1),(0,0) the terms are 0, 0, −1 and 0, giving −1, so a
			// counter-clockwise ring comes out negative.
			for (int i = 0; i <= pts.Count - 2; i++) {
				IPunto coord = pts [i];
				IPunto coordNext = pts [i + 1];
				suma += (coordNext.X - coord.X) * (coordNext.Y + coord.Y) / 2;
			       
			}
		  	return suma;
		}


		/// <summary>
		/// Devuelve la longitud de la figura que se forma con los puntos
		/// </summary>
		/// <param name="pts"></param>
		/// <returns></returns>
		public static double LengthOfPoints(List<IPunto> pts)
		{
			if (pts.Count < 2)
				return 0;
			double lenght = 0;

			// Sums the distances between consecutive points only, so a closed outline needs its
			// first point repeated at the end.
			for (int i = 0; i < pts.Count-1; i++)
			{
				lenght += Distance(pts[i], pts[i + 1]);
			}

			return lenght;
		}

		/// <summary>
		/// Valida el angulo en un rango de 0-6.28318530718 o 360.
		/// </summary>
		/// <param name="angulo"></param>
		public static double ValidarAngulo(double angulo)
		{
			// Normalises by adding or subtracting 2π repeatedly; e.g. 7 becomes about 0.717 and −1
			// about 5.283. Exactly 2π is kept, because the test is strictly greater.
			double max = Math.PI * 2;//360
			double an = angulo;
			while (an> max)
				an -= max;
			while (an < 0)
				an += max;
			return an;
		}

		/// <summary>
		/// Obtiene el punto medio entre dos puntos
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <returns></returns>
		public static IPunto PuntoMedio(IPunto p1,IPunto p2)
		{
			double x = (p1.X + p2.X)/2;
			double y = (p1.Y + p2.Y)/2;
			return new Punto(x,y);
		}

	}

	/// <summary>
	/// Clase para representar el area de un arco, y calcular areas de la geometria
	/// </summary>
	public class SegmentoCircular
	{
		/// <summary>
		/// Arc data like Segmento.SegInfo, but the centre is an IPunto and UpdateSegment fills the
		/// object in place.
		/// </summary>
		public double IncludedAngle;
		public double HeightArc;
		public double ChordLength;
		public double RadiusArc;
		public IPunto Center;

		public double StartAngle;
		public double EndAngle;
		public SegmentoCircular()
		{}
		/// <summary>
		/// CheckBulge treats a bulge whose absolute value is at most this tolerance as straight.
		/// The field is public and static, so changing it affects every instance.
		/// </summary>
		public static double TOLERANCIA_BULGE = 0.000001;
		public static bool CheckBulge(double bulge)
		{
			return Math.Abs(bulge) > TOLERANCIA_BULGE;
		}
		/// <summary>
		/// Uses the same formulas as Segmento.SegInfoFromPoints. The included angle, chord and
		/// sagitta are set in both branches, while the centre, radius and angles depend on
		/// CheckBulge.
		/// </summary>
		public void UpdateSegment(IPunto p1,IPunto p2, double bulge)
		{
			double includedAngle = Math.Atan(Math.Abs(bulge)) * 4;
			double distanciaEntrePuntos = GUtil.Distance(p1, p2);
			double heigtArc = (distanciaEntrePuntos / 2) * Math.Abs(bulge);
			//evitar el error de cuando no hay curvatura
			this.IncludedAngle = includedAngle;
			this.ChordLength = distanciaEntrePuntos;
			this.HeightArc = heigtArc;
			if (CheckBulge(bulge))//hay curvatura en el segmento
			{
                //sacar el centro y el radio
				double chordLength = distanciaEntrePuntos/2;
				double radio = (Math.Pow(chordLength, 2) + Math.Pow(heigtArc, 2)) / (heigtArc * 2);
                double anguloInicio = GUtil.Angle(p1, p2);
				double anguloPerpendicular = (Math.PI - includedAngle) / 2;
				double anguloCen = bulge >= 0 ? anguloInicio + anguloPerpendicular : anguloInicio - anguloPerpendicular;
				Punto centro = GUtil.PolarPoint(p1, anguloCen, radio);
				this.RadiusArc = radio;
				this.Center = centro;
				this.StartAngle = GUtil.Angle(centro, p1);
				this.EndAngle = GUtil.Angle(centro, p2);

			}
			else
			{
                //segmento recto
				this.RadiusArc = GUtil.Distance(p1, p2) / 2;
                this.Center = GUtil.PuntoMedio(p1, p2); ;
				this.StartAngle = 0;
				this.EndAngle = 0;
			}

		}
		/// <summary>
		/// Converts a centre, radius and start and end angles in radians into endpoints and a
		/// bulge. E.g. centre (0,0), radius 1 and angles 0 and π/2 give endpoints (1,0) and (0,1),
		/// midpoint distance about 0.707, sagitta about 0.293 and bulge about 0.414, which is
		/// tan(π/8) for a 90 degree arc.
		/// </summary>
		public void UpdateSegment(IPunto centro, double radio, double anguloIni, double anguloFin)
		{
			IPunto p1 = GUtil.PolarPoint(centro, anguloIni, radio);
			IPunto p2 = GUtil.PolarPoint(centro, anguloFin, radio);
			IPunto pm = GUtil.PuntoMedio(p1, p2);
			// The sagitta (radius minus the distance from the center to the chord midpoint) is
			// divided by half the chord to give the bulge argument.
			double radioDesplazado = radio - GUtil.Distance(centro, pm);
			UpdateSegment(p1, p2, radioDesplazado / (GUtil.Distance(p1, p2) / 2));
			
		}
		public void UpdateSegment(IPunto p1,IPunto p2,IPunto p3)
		{
		}
		/// <summary>
		/// Area between the arc and its chord, from radius r and sagitta h: r²·acos((r−h)/r) −
		/// (r−h)·√(2rh − h²). For a half circle with r = 1 and h = 1 this is π/2 − 0, the area of
		/// half a unit disc.
		/// </summary>
		public double GetArea()
		{
			double r = this.RadiusArc;
			double h = this.HeightArc;
			if (r != 0)
			{
				double ar = (Math.Pow(r, 2) * (Math.Acos((r - h) / r))) - ((r - h) * Math.Sqrt((2 * r * h) - Math.Pow(h, 2)));
				return ar;
			}
			else
			{
				double w = this.IncludedAngle;
				return (Math.Pow(r, 2) / 2) * ((Math.PI * GUtil.ToDegrees(w)) / 180 - Math.Sin(w));
			}
		}
		public double CalcularStepAngle(double toleraciaArea)
		{
			return 2.0;
		}
		public int CalcularDivisiones(double toleranciaArea)
		{
			return 1;
		}
		
	}
}
