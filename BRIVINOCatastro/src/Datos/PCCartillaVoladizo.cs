/*
 * Holds one row of overhang settings: a description, an integer range (limiteMinimo,
 * limiteMaximo), a decimal anchoVoladizo, a string referencia and an idPCCartilla. The row
 * converts to a JSON dictionary or string and to an XML element, parses back from one, and copies
 * itself. All conversion runs through Util2 with NOMBRE_CLASE as the name. Messages collected by
 * the builders are printed to the console rather than raised.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;



namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Object PCCartillaVoladizo implementation for table PCCartillaVoladizo.
    /// </summary>
    [Serializable]
    public class PCCartillaVoladizo : IJson, ICloneable
    {

        private int _idPCCartillaVoladizo;

        private string _descripcion;


        /// <summary>
        /// The range bounds are independent ints. Nothing here keeps limiteMinimo at or below
        /// limiteMaximo.
        /// </summary>
        private int _limiteMinimo;

        private int _limiteMaximo;

        /// <summary>
        /// anchoVoladizo is decimal while the bounds are int, so each keeps its own type through
        /// cloning and parsing.
        /// </summary>
        private decimal _anchoVoladizo;

        private string _referencia;

        private int _idPCCartilla;

        #region Constructor Object

        /// <summary>
        /// FromXmlNode checks for this element name and the Util2 builders receive it. A change
        /// makes older XML parse to null.
        /// </summary>
        public const string NOMBRE_CLASE = "PCCartillaVoladizo";

        public PCCartillaVoladizo()
        {
        }


        #endregion

        #region JSON
        /// <summary>
        /// Util2 messages in sb reach the console only when present. The dictionary is returned
        /// regardless.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> dict = Util2.BuildJSONDictionary(this, NOMBRE_CLASE, sb);
            if (sb.Length > 0)
                Console.WriteLine(sb.ToString());
            return dict;
        }

        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion

        #region XML

        /// <summary>
        /// Util2 builds the element under namespace ns. Any messages are printed and the node is
        /// returned.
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

        public int idPCCartillaVoladizo
        {
            get { return _idPCCartillaVoladizo; }
            set { _idPCCartillaVoladizo = value; }
        }

        public string descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public int limiteMinimo
        {
            get { return _limiteMinimo; }
            set { _limiteMinimo = value; }
        }

        public int limiteMaximo
        {
            get { return _limiteMaximo; }
            set { _limiteMaximo = value; }
        }

        public decimal anchoVoladizo
        {
            get { return _anchoVoladizo; }
            set { _anchoVoladizo = value; }
        }

        public string referencia
        {
            get { return _referencia; }
            set { _referencia = value; }
        }

        public int idPCCartilla
        {
            get { return _idPCCartilla; }
            set { _idPCCartilla = value; }
        }

        #endregion

        #region Clonacion
        /// <summary>
        /// Copies all seven properties. The two strings are immutable and the rest are value types,
        /// so the clone is independent. A new property must also be added here, or it keeps its
        /// default.
        /// </summary>
        public object Clone()
        {
            PCCartillaVoladizo clone = new PCCartillaVoladizo
            {
                idPCCartillaVoladizo = this.idPCCartillaVoladizo,
                descripcion = this.descripcion,
                limiteMinimo = this.limiteMinimo,
                limiteMaximo = this.limiteMaximo,
                anchoVoladizo = this.anchoVoladizo,
                referencia = this.referencia,
                idPCCartilla = this.idPCCartilla
            };
            return clone;
        }
        #endregion

        /// <summary>
        /// Returns null when node is not an element, has no child nodes, or its local name is not
        /// NOMBRE_CLASE. An empty PCCartillaVoladizo element therefore yields null.
        /// </summary>
        public static PCCartillaVoladizo FromXmlNode(XmlNode node)
        {
            PCCartillaVoladizo obj = null;
            XmlElement elem = node as XmlElement;
            if (elem != null
                && elem.HasChildNodes
                && elem.LocalName == NOMBRE_CLASE)
            {
                obj = new PCCartillaVoladizo();
                // Skips non-element children. Each element child's local name and text go to Util2
                // in document order.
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
            return obj;
        }

        #endregion
    }
}
