/*
 * Holds one row that links a string Avenida to an integer frontal value, along with its own id and
 * an idPCCartilla. The row converts to a JSON dictionary or string and to an XML element, parses
 * back from one, and copies itself. Conversion is delegated to Util2 with NOMBRE_CLASE as the
 * object and element name.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;



namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Object PCCartillaRetiroEspecial implementation for table PCCartillaRetiroEspecial.
    /// </summary>
    [Serializable]
    public class PCCartillaRetiroEspecial : IJson, ICloneable
    {

        private int _idPCCartillaRetiroEspecial;

        /// <summary>
        /// Avenida is the only reference-typed value. It stays null until set, parsed or cloned.
        /// </summary>
        private string _Avenida;

        private int _frontal;

        private int _idPCCartilla;

        #region Constructor Object

        /// <summary>
        /// FromXmlNode requires this element name and the Util2 builders receive it. Renaming it
        /// makes earlier XML parse to null.
        /// </summary>
        public const string NOMBRE_CLASE = "PCCartillaRetiroEspecial";

        public PCCartillaRetiroEspecial()
        {
        }


        #endregion

        #region JSON
        /// <summary>
        /// Any messages Util2 appends to sb are printed. The dictionary is returned either way.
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
        /// Util2 builds the element in xdoc under namespace ns. Messages are printed and the node
        /// is still returned.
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

        public int idPCCartillaRetiroEspecial
        {
            get { return _idPCCartillaRetiroEspecial; }
            set { _idPCCartillaRetiroEspecial = value; }
        }

        public string Avenida
        {
            get { return _Avenida; }
            set { _Avenida = value; }
        }

        public int frontal
        {
            get { return _frontal; }
            set { _frontal = value; }
        }

        public int idPCCartilla
        {
            get { return _idPCCartilla; }
            set { _idPCCartilla = value; }
        }

        #endregion

        #region Clonacion
        /// <summary>
        /// Copies all four properties into a new instance. The string is immutable, so the copy and
        /// the original cannot affect each other.
        /// </summary>
        public object Clone()
        {
            PCCartillaRetiroEspecial clone = new PCCartillaRetiroEspecial
            {
                idPCCartillaRetiroEspecial = this.idPCCartillaRetiroEspecial,
                Avenida = this.Avenida,
                frontal = this.frontal,
                idPCCartilla = this.idPCCartilla
            };
            return clone;
        }
        #endregion

        /// <summary>
        /// Returns null, not an empty object, when node is not an element, has no children, or has
        /// a different local name. Namespace is not checked.
        /// </summary>
        public static PCCartillaRetiroEspecial FromXmlNode(XmlNode node)
        {
            PCCartillaRetiroEspecial obj = null;
            XmlElement elem = node as XmlElement;
            if (elem != null
                && elem.HasChildNodes
                && elem.LocalName == NOMBRE_CLASE)
            {
                obj = new PCCartillaRetiroEspecial();
                // Only element children reach Util2, each by local name with its text value, in
                // document order.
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
