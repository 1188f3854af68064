/*
 * Holds four integers, Distrito, Manzana, Predio and Subpredio, and turns them into a fixed-width
 * zero-padded text code, an array of the same padded parts, an XML element or a JSON-style
 * dictionary. FromXmlNode rebuilds an instance from the XML that ToXmlNode writes, matching the
 * child elements by tag name.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace BRIVINO.Catastro.Datos {

    [System.Serializable]
    public class CodigoCatastral : IJson  {

        int _distrito;
        int _manzana;
        int _predio;
        int _subpredio;

        public CodigoCatastral() { }
     
        public CodigoCatastral(int distrito, int manzana, int predio, int subpredio)
        {
            _distrito = distrito;
            _manzana = manzana;
            _predio = predio;
            _subpredio = subpredio;      
        }

        public Int32 Distrito { get { return _distrito; } set { _distrito = value; } }
        public Int32 Manzana { get { return _manzana; } set { _manzana = value; } }
        public Int32 Predio { get { return _predio; } set { _predio = value; } }
        public Int32 Subpredio { get { return _subpredio; } set { _subpredio = value; } }

        /// <summary>
        /// Joins the parts padded to 3, 4, 4 and 4 characters. Example: 12, 345, 6, 0 gives 012 +
        /// 0345 + 0006 + 0000 = 012034500060000, 15 characters. Longer values are not cut, so the
        /// code grows longer and the positions shift.
        /// </summary>
        public string CodigoSIFCA()
        {
            string sifca = fillCeros(_distrito,3);
            sifca += fillCeros(_manzana,4);
            sifca += fillCeros(_predio,4);
            sifca += fillCeros(_subpredio,4);
            return sifca;
        }
        
        /// <summary>
        /// Only adds zeros on the left. A negative number keeps its sign after the zeros, so -5 at
        /// width 3 gives 0-5.
        /// </summary>
        private string fillCeros(int num, int length)
        {
            string scod = num.ToString();
            while (scod.Length < length) scod = "0" + scod;
            return scod;
        }

        /// <summary>
        /// Same padded parts as CodigoSIFCA, kept separate in the order Distrito, Manzana, Predio,
        /// Subpredio.
        /// </summary>
        public string[] ToArrayString()
        {
            List<String> lcad = new List<string>();
            lcad.Add(fillCeros(_distrito,3));
            lcad.Add(fillCeros(_manzana,4));
            lcad.Add(fillCeros(_predio,4));
            lcad.Add(fillCeros(_subpredio,4));
            return lcad.ToArray();
        }

        public CodigoCatastral Clone()
        {
            return new CodigoCatastral(_distrito, _manzana, _predio, _subpredio);
        }

        #region IGetXml
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement root = xdoc.CreateElement("CodigoCatastral", ns);
            // FromXmlNode matches these exact tag names, so SubPredio, with its capital P, must
            // stay the same in both methods.
            root.AppendChild(Util2.MakeXElement(xdoc, ns, "Distrito", _distrito.ToString()));
            root.AppendChild(Util2.MakeXElement(xdoc, ns, "Manzana", _manzana.ToString())); ;
            root.AppendChild(Util2.MakeXElement(xdoc, ns, "Predio", _predio.ToString()));
            root.AppendChild(Util2.MakeXElement(xdoc, ns, "SubPredio", _subpredio.ToString()));
            return root;
        }

        public static CodigoCatastral FromXmlNode(XmlNode node)
        {
            CodigoCatastral ccod = null;
            // node must not be null. A node that is not a CodigoCatastral element gives null.
            // Children with unknown tags or non-integer text are ignored, which leaves that part
            // at 0.
            if (node.NodeType == XmlNodeType.Element && node.LocalName == "CodigoCatastral")
            {
                ccod = new CodigoCatastral();
                XmlElement xel = node as XmlElement;
                foreach (XmlNode n in xel.ChildNodes)
                {
                    if (n.NodeType == XmlNodeType.Element)
                    {
                        string tag = n.LocalName;
                        string sval = Util2.GetTextValue(n);
                        int num;
                        if (Util2.GetEntero(sval, out num))
                        {
                            switch (tag)
                            {
                                case "Distrito": ccod._distrito = num; break;
                                case "Manzana": ccod._manzana = num; break;
                                case "Predio": ccod._predio = num; break;
                                case "SubPredio": ccod._subpredio = num; break;
                            }
                        }

                    }
                }
            }
            return ccod;
        }
        #endregion

        #region IGetJson
        public Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> jcod = new Dictionary<string, string>();
            jcod.Add("$Name", typeof(CodigoCatastral).Name);
            jcod.Add("Distrito", _distrito.ToString());
            jcod.Add("Manzana", _manzana.ToString());
            jcod.Add("Predio", _predio.ToString());
            jcod.Add("SubPredio", _subpredio.ToString());
            return jcod;
        }
        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion
    }
}
