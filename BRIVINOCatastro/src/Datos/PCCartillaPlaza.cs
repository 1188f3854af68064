/*
 * Holds one row of plaza settings (an id, a code, a description and a group of integer values) and
 * converts it to a JSON dictionary or string, to an XML element, back from an XML element, and to
 * a copy. Both directions of conversion go through Util2, with NOMBRE_CLASE as the object or
 * element name. XML written by ToXmlNode can therefore be read back by FromXmlNode only while that
 * name and the property names stay the same. Any message the Util2 builders put into the
 * StringBuilder is printed to the console, and the result is returned either way.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;



namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Object PCCartillaPlaza implementation for table PCCartillaPlaza.
    /// </summary>
    [Serializable]
    public class PCCartillaPlaza : IJson, ICloneable
    {

        /// <summary>
        /// After construction the backing fields hold 0, or null for the description, until a
        /// property setter, Clone or FromXmlNode assigns them.
        /// </summary>
        private int _idPCCartillaPlaza;

        private int _codigoPlaza;

        private string _descripcion;

        private int _ALE;

        private int _FML;

        private int _AMC_ALE;

        private int _AMC_Zocalo;

        private int _AME;

        private int _AMF_Altura;

        private int _AMF_Planta;

        private int _AMF_SinIncentivo;

        private int _RME_Frontal;

        private int _RME_Fondo;

        private int _RME_LateralesOP;

        private int _RME_FrenteOP;

        private int _AMP;

        private int _AMV;

        #region Constructor Object

        /// <summary>
        /// FromXmlNode requires this element name, and the Util2 builders receive it. Changing it
        /// means XML written under the old name no longer parses.
        /// </summary>
        public const string NOMBRE_CLASE = "PCCartillaPlaza";

        public PCCartillaPlaza()
        {
        }


        #endregion

        #region JSON
        /// <summary>
        /// Util2 builds the map and can write messages into sb. Those messages only reach the
        /// console when sb is non-empty, so a silent helper prints nothing.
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
        /// Serializes the result of ToJSONDictionary, so the string and the dictionary always
        /// describe the same state.
        /// </summary>
        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion

        #region XML

        /// <summary>
        /// Util2 builds the element in xdoc under namespace ns, named by NOMBRE_CLASE. Messages it
        /// reports in sb go to the console, and the node is returned even when there are messages.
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
        /// FromXmlNode hands each child element's local name to Util2.UpdateObjectPropValue as the
        /// property to set, so incoming XML must use these exact property names.
        /// </summary>
        public int idPCCartillaPlaza
        {
            get { return _idPCCartillaPlaza; }
            set { _idPCCartillaPlaza = value; }
        }

        public int codigoPlaza
        {
            get { return _codigoPlaza; }
            set { _codigoPlaza = value; }
        }

        public string descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public int ALE
        {
            get { return _ALE; }
            set { _ALE = value; }
        }

        public int FML
        {
            get { return _FML; }
            set { _FML = value; }
        }

        public int AMC_ALE
        {
            get { return _AMC_ALE; }
            set { _AMC_ALE = value; }
        }

        public int AMC_Zocalo
        {
            get { return _AMC_Zocalo; }
            set { _AMC_Zocalo = value; }
        }

        public int AME
        {
            get { return _AME; }
            set { _AME = value; }
        }

        public int AMF_Altura
        {
            get { return _AMF_Altura; }
            set { _AMF_Altura = value; }
        }

        public int AMF_Planta
        {
            get { return _AMF_Planta; }
            set { _AMF_Planta = value; }
        }

        public int AMF_SinIncentivo
        {
            get { return _AMF_SinIncentivo; }
            set { _AMF_SinIncentivo = value; }
        }

        public int RME_Frontal
        {
            get { return _RME_Frontal; }
            set { _RME_Frontal = value; }
        }

        public int RME_Fondo
        {
            get { return _RME_Fondo; }
            set { _RME_Fondo = value; }
        }

        public int RME_LateralesOP
        {
            get { return _RME_LateralesOP; }
            set { _RME_LateralesOP = value; }
        }

        public int RME_FrenteOP
        {
            get { return _RME_FrenteOP; }
            set { _RME_FrenteOP = value; }
        }

        public int AMP
        {
            get { return _AMP; }
            set { _AMP = value; }
        }

        public int AMV
        {
            get { return _AMV; }
            set { _AMV = value; }
        }

        #endregion

        #region Clonacion
        /// <summary>
        /// Copies each property into a new instance. All values are ints plus one immutable string,
        /// so the copy shares no mutable state with the original. A property added later must also
        /// be listed here, or the clone keeps its default value.
        /// </summary>
        public object Clone()
        {
            PCCartillaPlaza clone = new PCCartillaPlaza
            {
                idPCCartillaPlaza = this.idPCCartillaPlaza,
                codigoPlaza = this.codigoPlaza,
                descripcion = this.descripcion,
                ALE = this.ALE,
                FML = this.FML,
                AMC_ALE = this.AMC_ALE,
                AMC_Zocalo = this.AMC_Zocalo,
                AME = this.AME,
                AMF_Altura = this.AMF_Altura,
                AMF_Planta = this.AMF_Planta,
                AMF_SinIncentivo = this.AMF_SinIncentivo,
                RME_Frontal = this.RME_Frontal,
                RME_Fondo = this.RME_Fondo,
                RME_LateralesOP = this.RME_LateralesOP,
                RME_FrenteOP = this.RME_FrenteOP,
                AMP = this.AMP,
                AMV = this.AMV
            };
            return clone;
        }
        #endregion

        /// <summary>
        /// Returns null rather than an empty object in three cases: node is not an element, it has
        /// no child nodes (an empty PCCartillaPlaza element yields null), or its local name differs
        /// from NOMBRE_CLASE. The namespace is not compared.
        /// </summary>
        public static PCCartillaPlaza FromXmlNode(XmlNode node)
        {
            PCCartillaPlaza obj = null;
            XmlElement elem = node as XmlElement;
            if (elem != null
                && elem.HasChildNodes
                && elem.LocalName == NOMBRE_CLASE)
            {
                obj = new PCCartillaPlaza();
                // Only element children are used; text, whitespace and comment nodes are skipped.
                // Each child's local name and text value go to Util2 in document order, so a
                // repeated element is passed once per occurrence.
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
