/*
 * Holds one row of setback settings. Most values are integers (frontal, fondo and laterales, their
 * optional and reference variants, and several table-related flags), while the optional limits and
 * the zocalo widths and limits are decimals. The row also carries a string Referencia and an
 * integer idPCCartilla. The row converts to a JSON dictionary or string and to an XML element,
 * parses back from an element, and copies itself. All conversion is delegated to Util2 with
 * NOMBRE_CLASE as the name, so ToXmlNode and FromXmlNode stay compatible only while that name and
 * the property names are unchanged. Messages from the Util2 builders are printed to the console
 * instead of stopping the call.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;



namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Object PCCartillaRetiro implementation for table PCCartillaRetiro.
    /// </summary>
    [Serializable]
    public class PCCartillaRetiro : IJson, ICloneable
    {

        /// <summary>
        /// The backing fields start at 0, 0m or null. Nothing here relates one value to another, so
        /// any combination of numbers can be stored.
        /// </summary>
        private int _idPCCartillaRetiro;

        private int _frontal;

        private int _fondo;

        private int _laterales;

        private int _frontalOpcional;

        private int _fondoOpcional;

        private int _lateralesOpcional;

        /// <summary>
        /// These are decimal where the plain frontal, fondo and laterales values are int. Parsing
        /// and cloning keep each value in its own declared type.
        /// </summary>
        private decimal _opcionalLimiteMin;

        private decimal _opcionalLimiteMax;

        private decimal _zocaloFrontal;

        private decimal _zocaloFondo;

        private decimal _zocaloLaterales;

        private int _zocaloFrontalOpcional;

        private int _zocaloFondoOpcional;

        private int _zocaloLateralesOpcional;

        private decimal _zocaloOpcionalLimiteMin;

        private decimal _zocaloOpcionalLimiteMax;

        private int _lateralesFondoSegunTabla;

        private int _frontalReferencia;

        private int _fondoReferencia;

        private int _lateralesReferencia;

        private int _lateralesFondoSegunTablaApartirDePlanta;

        private int _loteDobleAle;

        private string _Referencia;

        private int _idPCCartilla;

        #region Constructor Object

        /// <summary>
        /// Element name that FromXmlNode checks and that the Util2 builders receive. Changing it
        /// means XML produced under the previous name returns null when parsed.
        /// </summary>
        public const string NOMBRE_CLASE = "PCCartillaRetiro";

        public PCCartillaRetiro()
        {
        }


        #endregion

        #region JSON
        /// <summary>
        /// Util2 fills the map and may report messages in sb. Those are written to the console only
        /// when something was appended, and the dictionary is returned regardless.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> dict = Util2.BuildJSONDictionary(this, NOMBRE_CLASE, sb);
            if (sb.Length > 0)
                Console.WriteLine(sb.ToString());
            return dict;
        }

        /// <summary>
        /// Serializes the dictionary from ToJSONDictionary, so both JSON forms come from one code
        /// path.
        /// </summary>
        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion

        #region XML

        /// <summary>
        /// Util2 creates the element in xdoc using namespace ns and the name NOMBRE_CLASE. Any
        /// messages collected in sb are printed, and the node is still returned.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            StringBuilder sb = new StringBuilder();
            XmlNode r = Util2.BuildXmlElem(xdoc, ns, this, NOMBRE_CLASE, sb);
            if (sb.Length > 0)
                Console.WriteLine(sb.ToString());

            return r;
        }

        #endregion

        #region Metodos y Propiedades

        #region Campos

        /// <summary>
        /// FromXmlNode uses each child element's local name as the property to update through
        /// Util2, so incoming XML has to match these names exactly, including case.
        /// </summary>
        public int idPCCartillaRetiro
        {
            get { return _idPCCartillaRetiro; }
            set { _idPCCartillaRetiro = value; }
        }

        public int frontal
        {
            get { return _frontal; }
            set { _frontal = value; }
        }

        public int fondo
        {
            get { return _fondo; }
            set { _fondo = value; }
        }

        public int laterales
        {
            get { return _laterales; }
            set { _laterales = value; }
        }

        public int frontalOpcional
        {
            get { return _frontalOpcional; }
            set { _frontalOpcional = value; }
        }

        public int fondoOpcional
        {
            get { return _fondoOpcional; }
            set { _fondoOpcional = value; }
        }

        public int lateralesOpcional
        {
            get { return _lateralesOpcional; }
            set { _lateralesOpcional = value; }
        }

        /// <summary>
        /// The limit pairs (opcionalLimiteMin and opcionalLimiteMax, and the zocalo pair below) are
        /// stored as given. No check keeps the minimum at or below the maximum.
        /// </summary>
        public decimal opcionalLimiteMin
        {
            get { return _opcionalLimiteMin; }
            set { _opcionalLimiteMin = value; }
        }

        public decimal opcionalLimiteMax
        {
            get { return _opcionalLimiteMax; }
            set { _opcionalLimiteMax = value; }
        }

        public decimal zocaloFrontal
        {
            get { return _zocaloFrontal; }
            set { _zocaloFrontal = value; }
        }

        public decimal zocaloFondo
        {
            get { return _zocaloFondo; }
            set { _zocaloFondo = value; }
        }

        public decimal zocaloLaterales
        {
            get { return _zocaloLaterales; }
            set { _zocaloLaterales = value; }
        }

        public int zocaloFrontalOpcional
        {
            get { return _zocaloFrontalOpcional; }
            set { _zocaloFrontalOpcional = value; }
        }

        public int zocaloFondoOpcional
        {
            get { return _zocaloFondoOpcional; }
            set { _zocaloFondoOpcional = value; }
        }

        public int zocaloLateralesOpcional
        {
            get { return _zocaloLateralesOpcional; }
            set { _zocaloLateralesOpcional = value; }
        }

        public decimal zocaloOpcionalLimiteMin
        {
            get { return _zocaloOpcionalLimiteMin; }
            set { _zocaloOpcionalLimiteMin = value; }
        }

        public decimal zocaloOpcionalLimiteMax
        {
            get { return _zocaloOpcionalLimiteMax; }
            set { _zocaloOpcionalLimiteMax = value; }
        }

        public int lateralesFondoSegunTabla
        {
            get { return _lateralesFondoSegunTabla; }
            set { _lateralesFondoSegunTabla = value; }
        }

        public int frontalReferencia
        {
            get { return _frontalReferencia; }
            set { _frontalReferencia = value; }
        }

        public int fondoReferencia
        {
            get { return _fondoReferencia; }
            set { _fondoReferencia = value; }
        }

        public int lateralesReferencia
        {
            get { return _lateralesReferencia; }
            set { _lateralesReferencia = value; }
        }

        public int lateralesFondoSegunTablaApartirDePlanta
        {
            get { return _lateralesFondoSegunTablaApartirDePlanta; }
            set { _lateralesFondoSegunTablaApartirDePlanta = value; }
        }

        public int loteDobleAle
        {
            get { return _loteDobleAle; }
            set { _loteDobleAle = value; }
        }

        /// <summary>
        /// Referencia is the only string property here. It stays null unless it is set, parsed or
        /// cloned from a non-null value.
        /// </summary>
        public string Referencia
        {
            get { return _Referencia; }
            set { _Referencia = value; }
        }

        public int idPCCartilla
        {
            get { return _idPCCartilla; }
            set { _idPCCartilla = value; }
        }

        #endregion

        #region Clonacion
        /// <summary>
        /// Builds a new instance and copies every one of the twenty-five properties. Ints and
        /// decimals are value types and the string is immutable, so changing the copy never affects
        /// the original. A property added to the class must also be added here, or the clone
        /// silently keeps its default.
        /// </summary>
        public object Clone()
        {
            PCCartillaRetiro clone = new PCCartillaRetiro
            {
                idPCCartillaRetiro = this.idPCCartillaRetiro,
                frontal = this.frontal,
                fondo = this.fondo,
                laterales = this.laterales,
                frontalOpcional = this.frontalOpcional,
                fondoOpcional = this.fondoOpcional,
                lateralesOpcional = this.lateralesOpcional,
                opcionalLimiteMin = this.opcionalLimiteMin,
                opcionalLimiteMax = this.opcionalLimiteMax,
                zocaloFrontal = this.zocaloFrontal,
                zocaloFondo = this.zocaloFondo,
                zocaloLaterales = this.zocaloLaterales,
                zocaloFrontalOpcional = this.zocaloFrontalOpcional,
                zocaloFondoOpcional = this.zocaloFondoOpcional,
                zocaloLateralesOpcional = this.zocaloLateralesOpcional,
                zocaloOpcionalLimiteMin = this.zocaloOpcionalLimiteMin,
                zocaloOpcionalLimiteMax = this.zocaloOpcionalLimiteMax,
                lateralesFondoSegunTabla = this.lateralesFondoSegunTabla,
                frontalReferencia = this.frontalReferencia,
                fondoReferencia = this.fondoReferencia,
                lateralesReferencia = this.lateralesReferencia,
                lateralesFondoSegunTablaApartirDePlanta = this.lateralesFondoSegunTablaApartirDePlanta,
                loteDobleAle = this.loteDobleAle,
                Referencia = this.Referencia,
                idPCCartilla = this.idPCCartilla
            };
            return clone;
        }
        #endregion

        /// <summary>
        /// Returns null rather than an empty object in three cases: node is not an element, it has
        /// no child nodes (so an empty PCCartillaRetiro element gives null), or its local name
        /// differs from NOMBRE_CLASE. The namespace of the element is ignored.
        /// </summary>
        public static PCCartillaRetiro FromXmlNode(XmlNode node)
        {
            PCCartillaRetiro obj = null;
            XmlElement elem = node as XmlElement;
            if (elem != null
                && elem.HasChildNodes
                && elem.LocalName == NOMBRE_CLASE)
            {
                obj = new PCCartillaRetiro();
                // Non-element children such as whitespace or comments are skipped. Each element
                // child's text goes to Util2 under the child's local name, one call per
                // occurrence, in document order.
                foreach (XmlNode tnode in elem.ChildNodes)
                {
                    XmlElement elemL2 = tnode as XmlElement;
                    if (elemL2 != null)
                    {
                        string val = Util2.GetTextValue(elemL2);
                        string prop = elemL2.LocalName;
                        Util2.UpdateObjectPropValue(obj, prop, val);
                    }
                }
            }
            // Callers must test the result for null, since a node that does not qualify produces
            // no exception here.
            return obj;
        }

        #endregion
    }
}
