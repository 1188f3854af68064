/*
 * Abstract base for the geometry types, holding what every shape shares: a level, a flag marking
 * its area as subtracted, a fill style and a string-to-string attribute dictionary. Subclasses
 * implement the measures, coordinates, envelope, cloning and serialization, and they call
 * copyDataTo, makeXmlNode, buildDictionaryJson and updateEntityFromXElement so the shared fields
 * are copied, written and read back in one format. FromXmlNode dispatches on the element name to
 * each subclass's factory. FromWKTString turns WKT polygons and linestrings into PoliLinea objects
 * and marks inner rings as negative.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Geometria
{
    /// <summary>
    /// Clase base para las geometrías.
    /// </summary>
    [Serializable]
    public abstract class Entidad : IJson
    {
        /// <summary>
        /// Key names for entries in the attribute dictionary.
        /// </summary>
        public const string ATTKEY_HANDLE = "Handle";
        public const string ATTKEY_LAYER_NAME = "LayerName";
        public const string ATTKEY_SUPERFICIE = "Superficie";
        public const string ATTKEY_LONGITUD = "Longitud";
        public const string ATTKEY_AWIDTH = "ActualWidth";
        public const string ATTKEY_AHEIGHT = "ActualHeight";
        
        protected Dictionary<string, string> _atts = new Dictionary<string, string>();
        protected int _nivel;
        /// <summary>
        /// OptionalField lets streams serialized without these two fields still deserialize, and
        /// SetOptionalFieldDefaults gives the fields values in that case.
        /// </summary>
        [OptionalField]  protected bool _isNegative;
        [OptionalField] protected EstiloRelleno _estilorelleno;

        protected Entidad() { }

        public abstract double Superficie();
        public abstract double Longitud();
        public abstract List<IPunto> Coordenadas();
        public abstract Envelope GetEnvelope();
        public abstract object Clone();
        public abstract XmlNode ToXmlNode(XmlDocument xdoc, string ns);
                
        /// <summary>
        /// Nivel de la entidad.
        /// </summary>
        public int Nivel
        {
            get
            {
                return _nivel;
            }
            set
            {
                _nivel = value;
            }
        }
        /// <summary>
        /// Conjunto de atributos asociados.
        /// </summary>
        public Dictionary<string, string> Attributos
        {
            get { return _atts; }
        }
        /// <summary>
        /// El área de la geometría debe sustraerse del área total.
        /// </summary>
        public bool IsNegative
        {
            get
            {
                return _isNegative;
            }
            set
            {
                _isNegative = value;
            }
        }
        /// <summary>
        /// Determina si la geometría se visualiza con un "pincel" de color ó rayada.
        /// </summary>
        public EstiloRelleno Estilo
        {
            get
            {
                return _estilorelleno;
            }
            set
            {
                _estilorelleno = value;
            }
        }

        /// <summary>
        /// Agrega un par Clave-Valor a la lista de atributos de la geometría.
        /// Si la Clave ya existe, el valor se sobreescribe.
        /// </summary>
        /// <param name="clave"></param>
        /// <param name="valor"></param>
        public void SetAttribute(string clave, string valor)
        {
            if (_atts.ContainsKey(clave))
            {
                _atts[clave] = valor;
            }
            else
            {
                _atts.Add(clave, valor);
            }
        }

        /// <summary>
        /// Devuelve el valor de la propiedad solicitada o <see langword="null"/> si la propiedad no existe.
        /// </summary>
        /// <param name="clave"></param>
        /// <returns></returns>
        public string GetAttribute(string clave)
        {
            if (_atts.ContainsKey(clave))
            {
                return _atts[clave];
            }
            else
                return null;
        }

        /// <summary>
        /// Copies the shared state into another entity, as the subclasses' Clone methods do. The
        /// attributes are copied entry by entry into the target's own dictionary, which is cleared
        /// first, so source and copy never share a dictionary. A null source dictionary leaves the
        /// target's dictionary null as well.
        /// </summary>
        protected void copyDataTo(Entidad ent)
        {
            ent._nivel = _nivel;
            ent._isNegative = _isNegative;
            ent._estilorelleno = _estilorelleno;
            if (_atts != null)
            {
                if (ent._atts != null)
                    ent._atts.Clear();
                else
                    ent._atts = new Dictionary<string, string>();

                foreach (string k in _atts.Keys)
                    ent._atts.Add(k, _atts[k]);
            }
            else
            {
                ent._atts = null;
            }
        }

        protected XmlElement makeXmlNode(XmlDocument xdoc, string ns, string tagname)
        {
            XmlElement nodo = xdoc.CreateElement(tagname, ns);

            // Nivel is always written. Negativo and EstiloRelleno appear only when they differ
            // from their defaults, and updateEntityFromXElement leaves a field unchanged when its
            // attribute is missing.
            nodo.SetAttribute("Nivel", _nivel.ToString());
            if (_isNegative)
                nodo.SetAttribute("Negativo", "1");
            if (_estilorelleno != 0)
                nodo.SetAttribute("EstiloRelleno", ((int)_estilorelleno).ToString());

            return nodo;
        }

        /// <summary>
        /// Same convention for JSON as makeXmlNode, plus a "$Name" entry holding the class name
        /// passed in.
        /// </summary>
        protected Dictionary<string, string> buildDictionaryJson(string classname)
        {
            Dictionary<string, string> dic;
            dic = new Dictionary<string, string>();
            dic.Add("$Name", classname);
            dic.Add("Nivel", _nivel.ToString());
            if (_isNegative)
                dic.Add("Negativo", "1");
            if (_estilorelleno != 0)
                dic.Add("EstiloRelleno", ((int)_estilorelleno).ToString());

            return dic;
        }
        /// <summary>
        /// Runs before the stream's values are assigned, so the defaults false and NORMAL survive
        /// only when the stream lacks those fields.
        /// </summary>
        [OnDeserializing]
        public void SetOptionalFieldDefaults(StreamingContext sc)
        {
            _isNegative = false;
            _estilorelleno = EstiloRelleno.NORMAL;            
        }

        /// <summary>
        /// Level, negative flag and fill style are set only when their attribute is present and
        /// GetEntero parses it; Negativo counts only when it is exactly "1".
        /// </summary>
        protected static void updateEntityFromXElement(XmlElement elem, Entidad ent)
        {
            int v;
            if (Datos.Util2.GetEntero(elem.GetAttribute("Nivel"), out v))
                ent._nivel = v;
            if (elem.GetAttribute("Negativo") == "1")
                ent._isNegative = true;
            if (Datos.Util2.GetEntero(elem.GetAttribute("EstiloRelleno"), out v))
                ent._estilorelleno = (EstiloRelleno)v;
        }        
        

        /// <summary>
        /// Returns null when node is null or is not an element. An element whose name matches none
        /// of the cases throws, so callers must pass only geometry elements.
        /// </summary>
        public static Entidad FromXmlNode(XmlNode node)
        {
            Entidad ent = null;
            string LocalName = null;
            XmlElement elem = node as XmlElement;
            if (elem != null)
            {
                LocalName = elem.LocalName;
                switch (LocalName)
                {
                    case "Arco":
                        ent = Arco.arcoFromXmlElement(elem);
                        break;
                    case "Circulo":
                        ent = Circulo.circuloFromXmlElement(elem);
                        break;
                    case "Envelope":
                        ent = Envelope.envelopeFromXmlElement(elem);
                        break;
                    case "ETexto":
                        ent = ETexto.etextoFromXmlElement(elem);
                        break;
                    case "Linea":
                        ent = Linea.lineaFromXmlElement(elem);
                        break;
                    case "MLTexto":
                        ent = MLTexto.mltextFromXmlElement(elem);
                        break;
                    case "PoliLinea":
                        ent = PoliLinea.polilineaFromXmlElement(elem);
                        break;
                    default:
                        throw new Exception(string.Format("Tipo de entidad \"{0}\" no reconocida.", LocalName));
                }
            }                         
            return ent;
        }

        /// <summary>
        /// Splits the geometry body into parts, each one ring or line, and turns every part whose
        /// vertices parse into a PoliLinea.
        /// </summary>
        private static List<PoliLinea> getPolylines(string sgeom, bool asPoligono)
        {
            List<PoliLinea> polis = new List<PoliLinea>();

            sgeom = Util.RemoverParentesis(sgeom);
            List<string> partes = Util.ExtraerPartes(sgeom);
            if (partes != null)
            {
                foreach (string sp in partes)
                {
                    List<Vertice> vrts = Util.VerticesFromWKTPart(sp);
                    if (vrts != null)
                    {
                        PoliLinea polilinea = new PoliLinea();
                        // For polygons the last vertex is dropped, since a WKT ring repeats its
                        // first point at the end and the polyline is marked Closed instead; a
                        // five-vertex square ring keeps four vertices.
                        if (asPoligono)
                            vrts.RemoveAt(vrts.Count - 1);
                        polilinea.Vertices = vrts;
                        polilinea.Closed = asPoligono;
                        // The first ring returned by a call is the outer boundary; each later ring
                        // from the same call is flagged negative so that its area is subtracted.
                        if (polis.Count > 0 & asPoligono)
                            polilinea.IsNegative = true;
                        polis.Add(polilinea);
                    }
                }
            }
            return polis;
        }
        public static List<Entidad> FromWKTString(string wkt)
        {
            List<Entidad> ents = new List<Entidad>();

            // Null or empty input returns null, while text with an unrecognized geometry type
            // returns an empty list.
            if (string.IsNullOrEmpty(wkt))
                return null;

            // Uppercasing makes the type prefix case-insensitive. None of the four prefixes tested
            // below is a prefix of another, so at most one branch matches.
            string s = wkt.Trim().ToUpper();

            if (s.StartsWith("POLYGON"))
            {
                string sgeom = s.Substring("POLYGON".Length);
                List<PoliLinea> polilineas = getPolylines(sgeom, true);

                foreach (PoliLinea pl in polilineas)
                {
                    ents.Add(pl);
                }

            }
            if (s.StartsWith("MULTIPOLYGON"))
            {
                string sgeom = s.Substring("MULTIPOLYGON".Length);
                // The outer parentheses are stripped and the text is split into one part per
                // polygon, and getPolylines runs on each part. The first ring of every polygon
                // therefore stays positive, and only that polygon's later rings become negative.
                sgeom = Util.RemoverParentesis(sgeom);
                List<string> partes = Util.ExtraerPartes(sgeom);
                foreach (string sp in partes)
                {
                    List<PoliLinea> polilineas = getPolylines(sp, true);
                    foreach (PoliLinea pl in polilineas)
                    {
                        ents.Add(pl);
                    }
                }

            }
            if (s.StartsWith("LINESTRING"))
            {
                string sgeom = s.Substring("LINESTRING".Length);
                List<PoliLinea> polilineas = getPolylines(sgeom, false);
                foreach (PoliLinea pl in polilineas)
                {
                    ents.Add(pl);
                }

            }

            // The lines of a MULTILINESTRING are passed with asPoligono false. They therefore
            // stay open, keep all their vertices, and none is flagged negative.
            if (s.StartsWith("MULTILINESTRING"))
            {
                string sgeom = s.Substring("MULTILINESTRING".Length);
                List<PoliLinea> polilineas = getPolylines(sgeom, false);
                foreach (PoliLinea pl in polilineas)
                {
                    ents.Add(pl);
                }
            }
            return ents;
        }
        /// <summary>
        /// Both subclasses shown build this dictionary starting from buildDictionaryJson.
        /// </summary>
        public abstract Dictionary<string, string> ToJSONDictionary();

        public abstract string ToJSONString();
    }
}
