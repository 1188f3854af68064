/*
 * Holds a named table of rows with one decimal per block column, on top of ItemsCollection, which
 * owns the rows, the block count and the attribute map. The static Build methods create the
 * standard tables, some with preset row descriptions and some with none. Slice and SumarItems
 * reduce a table to one column, working on a clone rather than on this instance. ToXmlNode and
 * ToJSONDictionary write the table under the tag "TablaBloques", FromXmlNode reads that element
 * back, and ToJSONString renders the dictionary from ToJSONDictionary, so both JSON outputs match.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// The description set by each constructor is the only state added here. The base constructors
    /// store the block count and rows, and they assign that count to every item passed in.
    /// </summary>
    [Serializable]
    public class BloqueCollection : ItemsCollection
    {
        public BloqueCollection(string descripcion, int nrobloques)
            : base(nrobloques)
        {
            this._descripcion = descripcion;
        }
        public BloqueCollection(string descripcion, int nrobloques, string[] items)
            : base(nrobloques, items)
        {
            this._descripcion = descripcion;
        }
        public BloqueCollection(string descripcion, int nrobloques, ItemBloques[] bitems)
            : base(nrobloques, bitems)
        {
            this._descripcion = descripcion;
        }
        /// <summary>
        /// Creates an empty table with the same description and block count, then copyDataTo fills
        /// it with each row's Clone() and copies of the attributes. The result has its own row list
        /// and map.
        /// </summary>
        public BloqueCollection Clone()
        {
            BloqueCollection newcol = 
                new BloqueCollection(this._descripcion, this._nroBloques);
            copyDataTo(newcol);
            return newcol;
        }

        /// <summary>
        /// Returns a one-column copy holding only the given block. An index outside 0 to
        /// _nroBloques-1 gives null instead of throwing. Setting NumeroBloques to 1 on the clone
        /// reaches every cloned row before any values are copied in.
        /// </summary>
        public override ItemsCollection Slice(int indice_bloque)
        {
            if (indice_bloque < 0 || indice_bloque >= _nroBloques)
                return null;
            BloqueCollection bcol = this.Clone();
            bcol.NumeroBloques = 1;
            for (int irow = 0; irow < this.Count; irow++)
            {
                // Values are read from this instance, not from the resized clone, so column
                // indice_bloque is still there to read.
                bcol[irow][0] = this[irow][indice_bloque];
            }
            // Records which block the single column came from: slicing index 2 stores "B3" and
            // "2".
            bcol.SetAttribute("BLOQUE_UNICO_DESCRIPCION", ItemsCollection.GetNombreBloque(indice_bloque));
            bcol.SetAttribute("BLOQUE_UNICO_INDICE", indice_bloque.ToString());
            return bcol;
        }
        /// <summary>
        /// A name that does not match RE_BLOCKNAME gives number 0 and index -1, which the overload
        /// above turns into null.
        /// </summary>
        public override ItemsCollection Slice(string nombrebloque)
        {
            int index = ItemsCollection.GetIndiceBloque(nombrebloque);
            return this.Slice(index);
        }

        /// <summary>
        /// Collapses every row to one column that holds the sum of all its block values. For
        /// example, a row with 10, 20 and 5 becomes a single 35.
        /// </summary>
        public override ItemsCollection SumarItems()
        {
            BloqueCollection bcol = this.Clone();
            bcol.NumeroBloques = 1;
            // Column 0 is cleared first, then overwritten row by row with sums taken from this
            // instance.
            foreach (ItemBloques ibb in bcol._items)
                ibb[0] = decimal.Zero;
            for (int irow = 0; irow < this.Count; irow++)
            {
                ItemBloques item = this[irow];
                decimal suma = item.SumarValores();
                bcol[irow][0] = suma;
            }
            return bcol;
        }
        public override XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement subelem = this.makeXmlNode(xdoc, ns, "TablaBloques", false);
            return subelem;
        }
        public override Dictionary<string, string> ToJSONDictionary()
        {
            var sbd = makeDictionaryJson("TablaBloques", false);
            return sbd;
        }

        public override string ToJSONString()
        {
            return Util2.DictToJson(this.ToJSONDictionary());
        }

        /// <summary>
        /// Each factory fixes the table description and passes the given row descriptions in array
        /// order. BuildPlantas, BuildUsos and BuildDestinos start with no rows.
        /// </summary>
        public static BloqueCollection BuildDepreciacionBloques(int numero_bloques)
        {
            string[] s = new string[] { "A\u00d1O DE CONSTRUCCION", 
                "A\u00d1O DE AMPLIACI\u00d3N", "PORCENTAJE" };
            return new BloqueCollection
                ("DEPRECIACION", numero_bloques, s);
        }
        public static BloqueCollection BuildEstadoFisicoBloques(int numero_bloques)
        {
            string[] s = new string[] { "MUY BUENO", "BUENO", "REGULAR", "MALO" };
            return new BloqueCollection
                ("ESTADO FISICO", numero_bloques, s);
        }
        public static BloqueCollection BuildPlantas(int numero_bloques)
        { 
            return new BloqueCollection
                ("PLANTAS", numero_bloques); 
        }
        public static BloqueCollection BuildUsos(int numero_bloques)
        {
            return new BloqueCollection
                ("USO", numero_bloques);
        }
        public static BloqueCollection BuildDestinos(int numero_bloques)
        {
            return new BloqueCollection
                ("DESTINO", numero_bloques); 
        }
        public static BloqueCollection BuildNivelesBase(int numero_bloques)
        {
            string[] s = new string[] { "NIVEL BASE" };
            return new BloqueCollection
                ("NIVEL BASE/ALTURAS", numero_bloques, s);
        }
        /// <summary>
        /// Rebuilds a table from a "TablaBloques" element; any other node, or a non-element, gives
        /// null. Child elements other than Descripcion, Items and Parametros are ignored, and Items
        /// children for which ItemBloques.FromXmlNode returns null are dropped.
        /// </summary>
        public static BloqueCollection FromXmlNode(XmlNode node)
        {
            BloqueCollection bcol = null;
            XmlElement elem = node as XmlElement;

            if (elem != null && elem.LocalName == "TablaBloques")
            {
                List<ItemBloques> items = new List<ItemBloques>();
                string sdes = null;
                Dictionary<string, string> atts = null;
                foreach (XmlNode xchild in elem.ChildNodes)
                {
                    XmlElement elemchild = xchild as XmlElement;
                    if (elemchild != null)
                    {
                        switch (elemchild.LocalName)
                        {
                            case "Descripcion":
                                sdes = Util2.GetTextValue(elemchild);
                                break;
                            case "Items":
                                foreach (XmlNode xitm in elemchild.ChildNodes)
                                {
                                    ItemBloques item = ItemBloques.FromXmlNode(xitm);
                                    if (item != null)
                                        items.Add(item);
                                }
                                break;
                            case "Parametros":
                                atts = Util2.GetAttsFromXmlNode(elemchild);
                                break;
                        }

                    }
                }

                // The block count defaults to the largest count among the items read. It is
                // replaced by the NumeroBloques attribute when Util2.GetEntero accepts it. With no
                // items and no usable attribute it stays 0.
                int n = 0;
                foreach (ItemBloques ib in items)
                    n = Math.Max(n, ib.NumeroBloques);
                int nb2;
                if (Util2.GetEntero(elem.GetAttribute("NumeroBloques"), out nb2))
                    n = nb2;

                bcol = new BloqueCollection(sdes, n);
                // AddItem assigns the final count to each item's NumeroBloques, so every row
                // reports the same count as the table.
                foreach (ItemBloques ib in items)
                    bcol.AddItem(ib);
                // The map read from Parametros replaces the empty map made by the constructor;
                // without that element the map stays empty.
                if (atts != null) bcol._atts = atts;

            }
            return bcol;
        }
    }
}
