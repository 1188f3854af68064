/*
 * Holds one row that pairs a range (limiteMinimo, limiteMaximo) with a decimal retiroMinimo and an
 * id. The row converts to a JSON dictionary or string and to an XML element, parses back from one,
 * and copies itself. All conversion goes through Util2 with NOMBRE_CLASE as the name, and any
 * messages the builders collect are printed to the console.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;



namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Object PCCartillaRetiroEdificacion implementation for table PCCartillaRetiroEdificacion.
    /// </summary>
    [Serializable]
    public class PCCartillaRetiroEdificacion : IJson, ICloneable
    {
        /// <summary>
        /// This is a static field, not a const, so its value is read on every call. Assigning it at
        /// run time changes the element name for ToXmlNode, FromXmlNode and JSON output of every
        /// instance at once.
        /// </summary>
        public static string NOMBRE_CLASE = "PCCartillaRetiroEdificacion";
        private int _idPCCartillaRetiroEdificacion;

        /// <summary>
        /// limiteMinimo and limiteMaximo are stored independently. Nothing here keeps the minimum
        /// at or below the maximum.
        /// </summary>
        private int _limiteMinimo;

        private int _limiteMaximo;

        private decimal _retiroMinimo;

        public PCCartillaRetiroEdificacion()
        {
        }

        #region JSON
        /// <summary>
        /// Messages that Util2 writes into sb are printed only when present. The dictionary is
        /// returned in every case.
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
        /// Util2 builds the element under namespace ns with the current NOMBRE_CLASE. Reported
        /// messages are printed and the node is returned.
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

        public int idPCCartillaRetiroEdificacion
        {
            get { return _idPCCartillaRetiroEdificacion; }
            set { _idPCCartillaRetiroEdificacion = value; }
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

        public decimal retiroMinimo
        {
            get { return _retiroMinimo; }
            set { _retiroMinimo = value; }
        }

        #endregion

        #region Clonacion
        /// <summary>
        /// Copies all four properties into a new instance. They are value types, so the copy is
        /// fully independent of the original.
        /// </summary>
        public object Clone()
        {
            PCCartillaRetiroEdificacion clone = new PCCartillaRetiroEdificacion
            {
                idPCCartillaRetiroEdificacion = this.idPCCartillaRetiroEdificacion,
                limiteMinimo = this.limiteMinimo,
                limiteMaximo = this.limiteMaximo,
                retiroMinimo = this.retiroMinimo
            };
            return clone;
        }
        #endregion

        /// <summary>
        /// Returns null when node is not an element, has no children, or is not named by the
        /// current NOMBRE_CLASE. Otherwise each element child's local name and text are handed to
        /// Util2, and other node kinds are skipped.
        /// </summary>
        public static PCCartillaRetiroEdificacion FromXmlNode(XmlNode node)
        {
            PCCartillaRetiroEdificacion obj = null;
            XmlElement elem = node as XmlElement;
            if (elem != null
                && elem.HasChildNodes
                && elem.LocalName == NOMBRE_CLASE)
            {
                obj = new PCCartillaRetiroEdificacion();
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
