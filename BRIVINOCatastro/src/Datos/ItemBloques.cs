/*
 * Holds a description, a fixed-length array of decimal values (one per block), a string attribute
 * map and a material group, and converts them to and from XML and a JSON-ready dictionary. Values
 * are reached by position through the int indexer, or by block name through
 * ItemsCollection.GetIndiceBloque, and both paths check against the current block count. Setting
 * NumeroBloques reallocates the array, keeping the leading values and padding with zeros.
 * FromXmlNode rebuilds an item from the element that ToXmlNode writes. It reads the count and
 * group attributes only after the values, so a written count can trim or pad what was parsed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    //Tabla de los itmes de los materiales de construccion
    [Serializable]
    public class ItemBloques
    {
        #region Propiedades
        private string _descripcion;
        /// <summary>
        /// The constructors, the NumeroBloques setter and Clone keep this array's length equal to
        /// _numeroBloques, which the indexers use as their bound.
        /// </summary>
        private decimal[] _valores;
        private int _numeroBloques;
        private Dictionary<string, string> _atts;
        private GrupoMateriales _grupo;
       
        #endregion

        #region Constructores
        /// <summary>
        /// Defaults to five blocks, all zero.
        /// </summary>
        public ItemBloques(string descripcion) : this(descripcion, 5)
        {
        }

        public ItemBloques(string descripcion, int numBloques)
        {
            // Zero is allowed and gives an empty array, so SumarValores returns 0 and IsZero is
            // true.
            if (numBloques < 0) throw new Exception("El numero de bloques no puede ser negativo.");

            _descripcion = descripcion;
            _valores = new decimal[numBloques];
            _numeroBloques = numBloques;
            _atts = new Dictionary<string, string>();
            _grupo = GrupoMateriales.NINGUNO;
        }

        /// <summary>
        /// The given array is stored as is, so the caller and this item share it; a null array
        /// throws a NullReferenceException at valores.Length.
        /// </summary>
        public ItemBloques(string descripcion, decimal[] valores)
        {
            _descripcion = descripcion;
            _valores = valores;
            _numeroBloques = valores.Length;
            _atts = new Dictionary<string, string>();
            _grupo = GrupoMateriales.NINGUNO;
        }
        #endregion

        #region Propiedades
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }
        public int NumeroBloques
        {
            get { return _numeroBloques; }
            // Existing values are copied up to the shorter of the two lengths. For example,
            // {1,2,3} set to 5 becomes {1,2,3,0,0}, and set to 2 becomes {1,2}.
            set
            {
                if (value < 0)
                {
                    throw new Exception("El numero de bloques no puede ser negativo.");
                }
                _numeroBloques = value;
                decimal[] val = new decimal[_numeroBloques];
                for (int i = 0; i < _valores.Length && i < _numeroBloques; i++)
                {
                    val[i] = _valores[i];
                }
                _valores = val;
            }
        }
        public GrupoMateriales Grupo
        {
            get { return _grupo; }
            set { _grupo = value; }
        }
        public decimal this[int index]
        {
            get
            {
                if ((index < 0) || (index >= _numeroBloques)) throw new IndexOutOfRangeException();
                return _valores[index];
            }
            set
            {
                if ((index < 0) || (index >= _numeroBloques)) throw new IndexOutOfRangeException();
                _valores[index] = value;
            }
        }

        /// <summary>
        /// The name is turned into a position by ItemsCollection.GetIndiceBloque, then it goes
        /// through the int indexer, so any position outside 0..NumeroBloques-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public decimal this[string nombreBloque]
        {
            get
            {
                int index = ItemsCollection.GetIndiceBloque(nombreBloque);
                return this[index];
            }
            set
            {
                int index = ItemsCollection.GetIndiceBloque(nombreBloque);
                this[index] = value;
            }
        }
        #endregion

        public decimal SumarValores()
        {
            return sumValues();
        }

        /// <summary>
        /// Only positive values are added: {5,-2,3} sums to 8. So IsZero is also true when every
        /// value is zero or negative, e.g. {-1,-4}.
        /// </summary>
        private decimal sumValues()
        {
            decimal suma = 0; ;
            for (int i = 0; i < NumeroBloques; i++)
            {
                decimal valor = this[i];
                if (valor > 0)
                    suma += valor;
            }
            return suma;
        }

        public bool IsZero()
        {
            return (sumValues() == 0);
        }

        /// <summary>
        /// The labels come from position alone, e.g. three blocks give B1, B2, B3; they do not
        /// consult ItemsCollection.
        /// </summary>
        public string[] DescripcionBloques()
        {
            string[] ls = new string[_numeroBloques];
            for (int i = 0; i < _numeroBloques; i++)
            {
                ls[i] = "B" + (i + 1).ToString();
            }
            return ls;
        }

        /// <summary>
        /// Values use the current culture here, unlike the invariant format used by the export
        /// methods; the trailing comma is trimmed, e.g. "Muro: 1,2.5".
        /// </summary>
        public override string ToString()
        {
            string valores = _descripcion + ": ";
            for (int i = 0; i < _numeroBloques; i++)
            {
                valores = valores + this[i].ToString() + ",";
            }
            valores = valores.TrimEnd(",".ToCharArray());
            return valores;
        }

        #region Metodos Extra
        /// <summary>
        /// Inserts the key, or overwrites its value when the key already exists.
        /// </summary>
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
        /// A missing key returns null instead of throwing.
        /// </summary>
        public string GetAttribute(string clave)
        {
            if (_atts.ContainsKey(clave))
            {
                return _atts[clave];
            }
            return null;
        }
        #endregion

        /// <summary>
        /// The value array and the attribute map are copied, so later changes to the clone do not
        /// reach this item.
        /// </summary>
        public ItemBloques Clone()
        {
            ItemBloques nuevo = new ItemBloques(this._descripcion, this._numeroBloques);
            nuevo._valores = (decimal[])this._valores.Clone();
            nuevo._grupo = this._grupo;
            foreach (string key in _atts.Keys)
            {
                nuevo._atts.Add(key, _atts[key]);
            }
            return nuevo;
        }

        #region MetodosExportacion
        /// <summary>
        /// With completo, the block count and the group (as its integer value) are written as XML
        /// attributes. Values are space-separated in the invariant culture so FromXmlNode can parse
        /// them back. The Parametros child is added only when attributes exist.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns, bool completo)
        {
            XmlElement item = xdoc.CreateElement("ItemBlo", ns);
            if (completo)
            {
                item.SetAttribute("NumeroBloques", _numeroBloques.ToString());
                item.SetAttribute("GrupoMateriales", ((int)_grupo).ToString());
            }

            XmlElement elem = xdoc.CreateElement("Descripcion", ns);
            elem.AppendChild(xdoc.CreateTextNode(_descripcion));
            item.AppendChild(elem);
            elem = xdoc.CreateElement("Valores", ns);

            List<string> sval = new List<string>();
            for (int i = 0; i < _numeroBloques; i++)
                sval.Add(this[i].ToString(Util2.NFI));
            elem.AppendChild(xdoc.CreateTextNode(string.Join(" ", sval.ToArray())));
            item.AppendChild(elem);
            if (_atts != null && _atts.Count > 0)
                item.AppendChild(Util2.MakeXDictionary(xdoc, ns, _atts));
            return item;
        }

        /// <summary>
        /// The "object:" prefix on Parametros makes WriteJsonKeyValue write the already-built JSON
        /// object unquoted; with no attributes it is "{}".
        /// </summary>
        public Dictionary<string, string> MakeDictionaryJson(bool completo)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("$Name", "ItemBlo");
            if (completo)
            {
                dict.Add("NumeroBloques", _numeroBloques.ToString());
                dict.Add("GrupoMateriales", ((int)_grupo).ToString());
            }
            dict.Add("Descripcion", _descripcion);
            List<string> sval = new List<string>();
            for (int i = 0; i < _numeroBloques; i++)
                sval.Add(this[i].ToString(Util2.NFI));
            dict.Add("Valores", string.Join(" ", sval.ToArray()));
            dict.Add("object:Parametros", Util2.DictToJson(_atts));
            return dict;
        }

        /// <summary>
        /// Returns null unless the node is an element named ItemBlo. Tokens that fail to parse are
        /// skipped, so "1 x 3" gives {1,3}. A missing Descripcion child leaves the description
        /// null.
        /// </summary>
        public static ItemBloques FromXmlNode(XmlNode node)
        {
            ItemBloques item = null;
            XmlElement elem = node as XmlElement;
            if (elem != null && elem.LocalName == "ItemBlo")
            {
                string descripcion = null;
                List<decimal> listvalores = new List<decimal>();
                Dictionary<string, string> atts = null;
                foreach (XmlNode n in elem.ChildNodes)
                {
                    XmlElement naux = n as XmlElement;
                    if (naux != null)
                    {
                        string valor = Util2.GetTextValue(n);
                        switch (naux.LocalName)
                        {
                            case "Descripcion":
                                descripcion = valor;
                                break;
                            case "Valores":
                                string[] sval = Util2.SplitString(valor, " ");
                                for (int i = 0; i < sval.Length; i++)
                                {
                                    string sc = sval[i];
                                    decimal ndecimal;
                                    if (Util2.GetDecimal(sc, out ndecimal))
                                        listvalores.Add(ndecimal);
                                }
                                break;
                            case "Parametros":
                                atts = Util2.GetAttsFromXmlNode(naux);
                                break;

                        }
                    }
                }
                item = new ItemBloques(descripcion, listvalores.ToArray());
                // solo el xml tiene estos parametros
                string val = elem.GetAttribute("NumeroBloques");
                int entero;
                if (val != null && Util2.GetEntero(val, out entero)) item.NumeroBloques = entero;
                val = elem.GetAttribute("GrupoMateriales");
                if (val != null && Util2.GetEntero(val, out entero)) item.Grupo = (GrupoMateriales)entero;
                // The attribute map is replaced only when a Parametros child was found; otherwise
                // the constructor's empty map remains.
                if (atts != null) item._atts = atts;
            }
            return item;
        }
        #endregion
    }



}
