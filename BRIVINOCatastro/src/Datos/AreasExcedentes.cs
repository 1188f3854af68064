/*
 * Holds nine double totals (the SumRetiro*, SumSupeficieAMF, SumVoladizoVia and Excedente*
 * values), a list of ItemAreaEx items and an optional list of CapaDibujo layers, and turns them
 * into XML, a JSON string dictionary or a deep copy. ToXmlNode and FromXmlNode use the same
 * element names, with NOMBRE_CLASE as the root, so a node written by one can be read back by the
 * other. A null list is left out of both the XML and the JSON. On reading, any number whose
 * element is absent stays 0.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public class AreasExcedentes : IJson, ICloneable
    {
        /// <summary>
        /// The nine doubles are plain stored values. Nothing in this class computes one from
        /// another, so ExcedenteTotal holds only what a caller or FromXmlNode assigns.
        /// </summary>
        private double _sumRetiroFrontal;
        private double _sumRetiroFondo;
        private double _sumRetiroLateral1;
        private double _sumRetiroLateral2;
        private double _sumSupeficieAMF;
        private double _sumVoladizoVia;
        private double _excedenteAMC;
        private double _excedenteAME;
        private double _excedenteTotal;
        /// <summary>
        /// Created by the constructor and exposed only through the read-only ListaAreasEx. Callers
        /// can still add to or clear the returned list directly, besides using AddItem.
        /// </summary>
        private List<ItemAreaEx> _listaAreasEx;

        public double SumRetiroFrontal
        {
            get { return _sumRetiroFrontal; }
            set { _sumRetiroFrontal = value; }
        }

        public double SumRetiroFondo
        {
            get { return _sumRetiroFondo; }
            set { _sumRetiroFondo = value; }
        }

        public double SumRetiroLateral1
        {
            get { return _sumRetiroLateral1; }
            set { _sumRetiroLateral1 = value; }
        }

        public double SumRetiroLateral2
        {
            get { return _sumRetiroLateral2; }
            set { _sumRetiroLateral2 = value; }
        }

        public double SumSupeficieAMF
        {
            get { return _sumSupeficieAMF; }
            set { _sumSupeficieAMF = value; }
        }

        public double SumVoladizoVia
        {
            get { return _sumVoladizoVia; }
            set { _sumVoladizoVia = value; }
        }

        public double ExcedenteAMC
        {
            get { return _excedenteAMC; }
            set { _excedenteAMC = value; }
        }

        public double ExcedenteAME
        {
            get { return _excedenteAME; }
            set { _excedenteAME = value; }
        }

        public double ExcedenteTotal
        {
            get { return _excedenteTotal; }
            set { _excedenteTotal = value; }
        }

        public List<ItemAreaEx> ListaAreasEx
        {
            get { return _listaAreasEx; }
        }

        /// <summary>
        /// Used as the XML root element name, as the "$Name" value in the JSON dictionary, and as
        /// the element name the one-argument FromXmlNode expects.
        /// </summary>
        public const string NOMBRE_CLASE = "AreasExcedentes";
        public const string ATTKEY_TIPOAREAX = "TipoAreaExcedente";
        /// <summary>
        /// Unlike _listaAreasEx, this starts null and is created only by AddCapa or the ListaCapas
        /// setter. A fresh object therefore has no layers entry in its XML or JSON.
        /// </summary>
        private List<CapaDibujo> _listaCapas;

        public List<CapaDibujo> ListaCapas
        {
            get { return _listaCapas; }
            set { _listaCapas = value; }
        }

        public AreasExcedentes()
        {
            _listaAreasEx = new List<ItemAreaEx>();
        }

        /// <summary>
        /// Agrega un ItemAreaEx a la lista de area excedentes
        /// </summary>
        /// <param name="itm">ItemAreaEx</param>
        public void AddItem(ItemAreaEx itm)
        {
            // Recreates the list if it is null before appending. Null items are not rejected here;
            // Clone skips them.
            if (ListaAreasEx == null)
                _listaAreasEx = new List<ItemAreaEx>();

            _listaAreasEx.Add(itm);
        }

        /// <summary>
        /// Appends a layer, creating _listaCapas on first use. FromXmlNode and Clone fill the list
        /// this way.
        /// </summary>
        public void AddCapa(CapaDibujo capa)
        {
            if (_listaCapas == null)
                _listaCapas = new List<CapaDibujo>();

            _listaCapas.Add(capa);
        }
        
        /// <summary>
        /// Builds the flat key/value form that ToJSONString serializes. Each number is formatted
        /// through Util2.NFI, and each non-null list is stored as text from
        /// Util2.ArrayIJsonToJsonString under a key prefixed "object:". The keys are fixed, so
        /// Dictionary.Add never meets a duplicate here.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("$Name", NOMBRE_CLASE);
            dic.Add("SumRetiroFrontal", _sumRetiroFrontal.ToString(Util2.NFI));
            dic.Add("SumRetiroFondo", _sumRetiroFondo.ToString(Util2.NFI));
            dic.Add("SumRetiroLateral1", _sumRetiroLateral1.ToString(Util2.NFI));
            dic.Add("SumRetiroLateral2", _sumRetiroLateral2.ToString(Util2.NFI));
            dic.Add("SumSupeficieAMF", _sumSupeficieAMF.ToString(Util2.NFI));
            dic.Add("SumVoladizoVia", _sumVoladizoVia.ToString(Util2.NFI));
            dic.Add("ExcedenteAMC", _excedenteAMC.ToString(Util2.NFI));
            dic.Add("ExcedenteAME", _excedenteAME.ToString(Util2.NFI));
            dic.Add("ExcedenteTotal", _excedenteTotal.ToString(Util2.NFI));

            if (_listaAreasEx != null)
                dic.Add("object:ListaAreasEx", Util2.ArrayIJsonToJsonString(_listaAreasEx.ToArray()));

            // A null ListaCapas produces no key, while an empty one still produces an
            // "object:ListaCapas" entry.
            if (_listaCapas != null)
                dic.Add("object:ListaCapas", Util2.ArrayIJsonToJsonString(_listaCapas.ToArray()));            

            return dic;
        }

        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }

        /// <summary>
        /// Creates the root in namespace ns and appends one child per number in a fixed order, then
        /// the list wrappers. The caller must attach the returned node to the document.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement root = xdoc.CreateElement(NOMBRE_CLASE, ns);
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "SumRetiroFrontal", _sumRetiroFrontal.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "SumRetiroFondo", _sumRetiroFondo.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "SumRetiroLateral1", _sumRetiroLateral1.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "SumRetiroLateral2", _sumRetiroLateral2.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "SumSupeficieAMF", _sumSupeficieAMF.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "SumVoladizoVia", _sumVoladizoVia.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "ExcedenteAMC", _excedenteAMC.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "ExcedenteAME", _excedenteAME.ToString(Util2.NFI)));
            root.AppendChild(Util2.MakeXElement(
                xdoc, ns, "ExcedenteTotal", _excedenteTotal.ToString(Util2.NFI)));

            if (_listaAreasEx != null)
                root.AppendChild(Util2.MakeListaXElement(
                    xdoc, ns, "ListaAreasEx", _listaAreasEx.ToArray()));

            if (_listaCapas != null)
                root.AppendChild(Util2.MakeListaXElement(
                    xdoc, ns, "ListaCapas", _listaCapas.ToArray()));

            return root;
        }

        /// <summary>
        /// Shortcut that expects the element to be named NOMBRE_CLASE.
        /// </summary>
        public static AreasExcedentes FromXmlNode(XmlNode node)
        {
            return FromXmlNode(node, NOMBRE_CLASE);
        }

        /// <summary>
        /// Returns null when node is not an element or when its LocalName differs from nodeName;
        /// the namespace is not compared. This overload lets the same content be read under a
        /// different element name.
        /// </summary>
        public static AreasExcedentes FromXmlNode(XmlNode node, string nodeName)
        {
            AreasExcedentes areaex = null;
            XmlElement root = node as XmlElement;
            if (root != null && root.LocalName == nodeName)
            {
                areaex = new AreasExcedentes();
                foreach (XmlNode n in root.ChildNodes)
                {
                    XmlElement xe = n as XmlElement;
                    if (xe != null)
                    {
                        // The text of every child element is run through Util2.GetDoble before its
                        // name is checked. The nine numeric cases store dval, and the two list
                        // cases ignore it.
                        string sval = Util2.GetTextValue(xe);
                        double dval;
                        Util2.GetDoble(sval, out dval);

                        // Matching is by name, so child order does not matter and unknown elements
                        // are ignored. If a numeric name repeats, the last value wins, while
                        // repeated list elements keep appending.
                        switch (xe.LocalName)
                        {
                            case "SumRetiroFrontal":
                                areaex._sumRetiroFrontal = dval;
                                break;
                            case "SumRetiroFondo":
                                areaex._sumRetiroFondo = dval;
                                break;
                            case "SumRetiroLateral1":
                                areaex._sumRetiroLateral1 = dval;
                                break;
                            case "SumRetiroLateral2":
                                areaex._sumRetiroLateral2 = dval;
                                break;
                            case "SumSupeficieAMF":
                                areaex._sumSupeficieAMF = dval;
                                break;
                            case "SumVoladizoVia":
                                areaex._sumVoladizoVia = dval;
                                break;
                            case "ExcedenteAMC":
                                areaex._excedenteAMC = dval;
                                break;
                            case "ExcedenteAME":
                                areaex._excedenteAME = dval;
                                break;
                            case "ExcedenteTotal":
                                areaex._excedenteTotal = dval;
                                break;
                            case "ListaAreasEx":
                                // Each element child goes to ItemAreaEx.FromXmlNode and is kept
                                // only when an item comes back. Text and comment nodes are passed
                                // over.
                                foreach (XmlNode nx in xe.ChildNodes)
                                {
                                    XmlElement row = nx as XmlElement;
                                    if (row != null)
                                    {
                                        ItemAreaEx iae
                                            = ItemAreaEx.FromXmlNode(row);
                                        if (iae != null)
                                            areaex.AddItem(iae);
                                    }
                                }
                                break;
                            case "ListaCapas":
                                foreach (XmlNode nx in xe.ChildNodes)
                                {
                                    XmlElement row = nx as XmlElement;
                                    if (row != null)
                                    {
                                        CapaDibujo cap = CapaDibujo.FromXmlNode(row);
                                        if (cap != null)
                                            areaex.AddCapa(cap);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return areaex;
        }

        /// <summary>
        /// Deep copy: the numbers are copied, and each non-null item and layer is cloned into new
        /// lists through AddItem and AddCapa.
        /// </summary>
        public object Clone()
        {
            AreasExcedentes areaex = new AreasExcedentes();
            areaex._sumRetiroFrontal = this._sumRetiroFrontal;
            areaex._sumRetiroFondo = this._sumRetiroFondo;
            areaex._sumRetiroLateral1 = this._sumRetiroLateral1;
            areaex._sumRetiroLateral2 = this._sumRetiroLateral2;
            areaex._sumSupeficieAMF = this._sumSupeficieAMF;
            areaex._sumVoladizoVia = this._sumVoladizoVia;
            areaex._excedenteAMC = this._excedenteAMC;
            areaex._excedenteAME = this._excedenteAME;
            areaex._excedenteTotal = this._excedenteTotal;

            if (_listaAreasEx != null)
            {
                foreach (ItemAreaEx ie in _listaAreasEx)
                    if (ie != null)
                        areaex.AddItem(ie.Clone() as ItemAreaEx);
            }
            
            // AddCapa creates the list only when a layer is added. A source with an empty
            // ListaCapas therefore gives a clone whose ListaCapas is null.
            if (_listaCapas != null)
            {
                foreach (CapaDibujo c in _listaCapas)
                    if (c != null)
                        areaex.AddCapa(c.Clone());
            }
            
            return areaex;
        }
    }
}
