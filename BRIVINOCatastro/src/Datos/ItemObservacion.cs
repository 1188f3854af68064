/*
 * Keeps one reviewer remark with the number of the survey section it belongs to. ToXmlNode writes
 * it as an "Observacion" element: the remark goes in the element text and the section in a Seccion
 * attribute. FromXmlNode reads back that same shape. The JSON form carries the same two values as
 * strings. BuscarErrores only checks that the remark text is not blank.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// A reviewer remark tied to a survey section number.
    /// </summary>
    [Serializable]
    public class ItemObservacion :IJson
    {
        private int _seccion;
        private string _observacion;

        public ItemObservacion()
        {
        }

        public ItemObservacion(int seccion, string observ)
        {
            this.Seccion = seccion;
            this.Observacion = observ;
        }

        public int Seccion
        {
            get { return _seccion; }
            set { _seccion = value; }
        }
        public string Observacion
        {
            get { return _observacion; }
            set { _observacion = value; }
        }


        public ItemObservacion Clone()
        {
            // Goes through the public constructor, so both values are copied and the copy is
            // independent of the source.
            return new ItemObservacion(this.Seccion, this.Observacion);
        }

        #region IXMLSAVEABLE interface
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement nodo = xdoc.CreateElement("Observacion", ns);            
            // CDATA keeps the remark's line breaks and markup characters as they are when read
            // back.
            nodo.AppendChild(xdoc.CreateCDataSection(this._observacion));
            // Written as an attribute rather than a child element; FromXmlNode reads it back from
            // the attribute of the same name.
            nodo.SetAttribute("Seccion", this._seccion.ToString());
            return nodo;
        }
        #endregion
        #region "IJSON interface"
        public Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("Observacion", this._observacion);
            dic.Add("Seccion", this._seccion.ToString());
            return dic;
        }
        public string ToJSONString()
        {
            return Util2.DictToJson(this.ToJSONDictionary());
        }
        #endregion

        public int BuscarErrores(StringBuilder mensajes)
        {
            int nerrores = 0;
            // A remark that is only spaces counts as missing. The message always names section 14,
            // whatever Seccion holds.
            string observacion = this.Observacion != null ? Observacion : string.Empty;
            if (observacion.Trim() == string.Empty)
            {
                nerrores++;
                mensajes.AppendLine("Secc 14: Se agregó una observación pero no se detalla la observación.");
            }
            return nerrores;
        }

        #region "Methodos Estaticos"
        /// <summary>
        /// Returns null unless the node is an "Observacion" element. A missing or non-numeric
        /// Seccion leaves it at 0.
        /// </summary>
        public static ItemObservacion FromXmlNode(XmlNode node)
        {
            ItemObservacion item = null;
            XmlElement nodo = node as XmlElement;
            if (nodo != null && nodo.LocalName == "Observacion")
            {
                item = new ItemObservacion();
                // The remark is taken from the element's own text, which is where ToXmlNode placed
                // the CDATA section.
                string val = Util2.GetTextValue(nodo);
                item._observacion = val;
                int sec;
                if (Util2.GetEntero(nodo.GetAttribute("Seccion"), out sec))
                    item._seccion = sec;                
            }
            return item;
        }
        #endregion
    }
  
}
