/*
 * Provides the shared table model for block data: an ordered list of ItemBloques rows, a block
 * count that every row is kept in step with, a description and a string attribute map. Rows enter
 * through the constructors, AddItem, SetItems or the indexer setter, and each of these assigns the
 * collection's block count to the row; setting NumeroBloques pushes a new count to all rows. Block
 * sums, validation, lookup by description and the XML and JSON building blocks live here.
 * Subclasses supply Slice, SumarItems and the public serialization methods, built on copyDataTo,
 * makeXmlNode and makeDictionaryJson.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public abstract class ItemsCollection : IEnumerable, IJson
    {
        /// <summary>
        /// Matches block names such as "B1" or "b12" and captures the digits. GetNumeroBloque and
        /// EsNombreBloque rely on it.
        /// </summary>
        public static Regex RE_BLOCKNAME = new Regex("^B(\\d+)$", RegexOptions.IgnoreCase);

        protected List<ItemBloques> _items;
        protected int _nroBloques;
        protected string _descripcion;

        /// <summary>
        /// Marked optional so streams without this field still deserialize;
        /// SetOptionalFieldDefaults gives it an empty map in that case.
        /// </summary>
        [OptionalField]
        protected Dictionary<string, string> _atts;

        // ================================================
        // CONSTRUCTORES
        // ================================================
        public ItemsCollection()
            : this(5)
        {
        }
        /// <summary>
        /// Every constructor path runs this one, so _items and _atts are not null right after
        /// construction. The count is stored as given.
        /// </summary>
        public ItemsCollection(int nroBloques)
        {
            _nroBloques = nroBloques;
            _items = new List<ItemBloques>();
            _atts = new Dictionary<string, string>();
        }
        /// <summary>
        /// Creates one row per description, in array order, then assigns nroBloques to each row.
        /// Duplicate descriptions become separate rows.
        /// </summary>
        public ItemsCollection(int nroBloques, string[] items)
            : this(nroBloques)
        {
            foreach (string desc in items)
            {
                ItemBloques item = new ItemBloques(desc);
                _items.Add(item);
            }
            updateNumeroBloques();
        }
        /// <summary>
        /// The given items are added by reference and then updateNumeroBloques assigns nroBloques
        /// to each, so the caller's objects change too.
        /// </summary>
        public ItemsCollection(int nroBloques, ItemBloques[] bItems)
            : this(nroBloques)
        {
            foreach (ItemBloques item in bItems)
            {
                _items.Add(item);
            }
            updateNumeroBloques();
        }

        // ================================================
        // METODOS PUBLICOS
        // ================================================
        public void RoundValues(int nrodecimales)
        {
            // Rounds every cell in place with Math.Round, whose default rounds halves to even.
            // With 1 decimal, 2.25 becomes 2.2 and 2.35 becomes 2.4.
            for (int irow = 0; irow < Count; irow++)
            {
                for (int ib = 0; ib < NumeroBloques; ib++)
                {
                    decimal valor = this[irow][ib];
                    this[irow][ib] = Math.Round(valor, nrodecimales);
                }
            }
        }
        /// <summary>
        /// Overwrites the target's rows, block count, description and attributes with this
        /// instance's. Rows go in as each row's Clone() and attributes as new entries, so the
        /// target never shares the list or map objects. A null row list or map here becomes null
        /// there.
        /// </summary>
        protected void copyDataTo(ItemsCollection itmcol)
        {
            if (this._items != null)
            {
                if (itmcol._items != null)
                    itmcol._items.Clear();
                else
                    itmcol._items = new List<ItemBloques>();

                foreach (ItemBloques ibloque in this._items)
                    itmcol._items.Add(ibloque.Clone());
            }
            else
            {
                itmcol._items = null;
            }

            itmcol._nroBloques = this._nroBloques;
            itmcol._descripcion = this._descripcion;
            if (this._atts != null)
            {
                if (itmcol._atts != null)
                    itmcol._atts.Clear();
                else
                    itmcol._atts = new Dictionary<string, string>();

                foreach (string key1 in _atts.Keys)
                    itmcol._atts.Add(key1, _atts[key1]);
            }
            else
            {
                itmcol._atts = null;
            }
        }
        /// <summary>
        /// Builds the element in this order: a Descripcion child, a NumeroBloques attribute, an
        /// Items child with one node per row, and an attribute-map child only when the map has
        /// entries. completo is passed unchanged to each row's ToXmlNode.
        /// </summary>
        protected XmlElement makeXmlNode(XmlDocument xdoc, string ns, string tagname, bool completo)
        {
            XmlElement subelem = xdoc.CreateElement(tagname, ns);
            subelem.AppendChild(Util2.MakeXElement(xdoc, ns, "Descripcion", this._descripcion));
            subelem.SetAttribute("NumeroBloques", this._nroBloques.ToString());
            XmlElement xitems = xdoc.CreateElement("Items", ns);
            foreach (ItemBloques ibloque in this._items)
                xitems.AppendChild(ibloque.ToXmlNode(xdoc, ns, completo));
            subelem.AppendChild(xitems);
            if (this._atts != null && this._atts.Count > 0)
                subelem.AppendChild(Util2.MakeXDictionary(xdoc, ns, this._atts));
            return subelem;
        }
        /// <summary>
        /// Returns flat string pairs: "$Name", Descripcion, NumeroBloques and "object:Items". The
        /// last one's value is already JSON array text, made by joining each row's DictToJson
        /// output with commas; with no rows it is "[]".
        /// </summary>
        protected Dictionary<string, string> makeDictionaryJson(string nombreClase, bool completo)
        {
            StringBuilder sb = null;
            var sbd = new Dictionary<string, string>();
            sbd.Add("$Name", nombreClase);

            sbd.Add("Descripcion", _descripcion);
            sbd.Add("NumeroBloques", _nroBloques.ToString());

            sb = new StringBuilder();
            sb.Append("[");
            {
                int cnt = 0;
                foreach (ItemBloques ibloque in this._items)
                {
                    if (cnt > 0) sb.Append(",");
                    sb.Append(Util2.DictToJson(ibloque.MakeDictionaryJson(completo)) );
                    cnt++;
                }
            } 
            sb.Append("]");
            sbd.Add("object:Items", sb.ToString());

            return sbd;
        }

        public String Descripcion
        {
            get { return this._descripcion; }
            set { this._descripcion = value; }
        }
        /// <summary>
        /// Keeps only rows whose SumarValores total is above zero, in their original order. With
        /// row totals 5, 0 and -2, only the first remains.
        /// </summary>
        public void ClearItemsWithCeroValues()
        {
            List<ItemBloques> zitems = new List<ItemBloques>();
            foreach (ItemBloques itmb in this._items)
                if (itmb.SumarValores() > decimal.Zero)
                    zitems.Add(itmb);
            this._items.Clear();
            foreach (ItemBloques itz in zitems)
                this._items.Add(itz);
        }
        public void ClearItems()
        {
            this._items.Clear();
        }
        public void AddItem(string descripcion)
        {
            ItemBloques item = new ItemBloques(descripcion, _nroBloques);
            this._items.Add(item);
        }
        /// <summary>
        /// The passed item's NumeroBloques is overwritten with the collection's count before it is
        /// stored, so the caller's object changes too.
        /// </summary>
        public void AddItem(ItemBloques iblo)
        {
            iblo.NumeroBloques = _nroBloques;
            this._items.Add(iblo);
        }

        /// <summary>
        /// Replaces all rows; each new row is built with the current block count.
        /// </summary>
        public void SetItems(string[] items)
        {
            this._items.Clear();
            foreach (string desc in items)
            {
                ItemBloques item = new ItemBloques(desc, _nroBloques);
                this._items.Add(item);
            }
        }
        /// <summary>
        /// Replaces all rows. As in AddItem, each supplied item is stored by reference after its
        /// NumeroBloques is set to the collection's count.
        /// </summary>
        public void SetItems(ItemBloques[] items)
        {
            this._items.Clear();
            foreach (ItemBloques item in items)
            {
                item.NumeroBloques = _nroBloques;
                this._items.Add(item);
            }
        }
        /// <summary>
        /// Adds up column index over all rows, so an empty collection gives 0. An index outside 0
        /// to _nroBloques-1 throws IndexOutOfRangeException.
        /// </summary>
        public decimal SumarBloque(int index)
        {
            if (index < 0 || index >= _nroBloques)
                throw new IndexOutOfRangeException();
            decimal r;
            r = decimal.Zero;
            foreach (ItemBloques item in this._items)
            {
                r += item[index];
            }
            return r;
        }
        /// <summary>
        /// A name that does not match RE_BLOCKNAME resolves to index -1 and therefore throws.
        /// </summary>
        public decimal SumarBloque(string nombrebloque)
        {
            int index = ItemsCollection.GetIndiceBloque(nombrebloque);
            return this.SumarBloque(index);
        }
        /// <summary>
        /// Each pattern is tested separately against every description, so a row matching two
        /// patterns is counted twice. For example, patterns "^A" and "B$" with a row "AB" holding 4
        /// add 8. No patterns gives 0, and an invalid pattern makes the Regex constructor throw
        /// ArgumentException.
        /// </summary>
        public decimal SumarBloque(int index, params string[] patrones)
        {
            if (index < 0 || index >= _nroBloques)
                throw new IndexOutOfRangeException();
            decimal r;
            r = decimal.Zero;

            foreach (string patron in patrones)
            {
                Regex rgx = new Regex(patron);
                foreach (ItemBloques item in this._items)
                {
                    if (rgx.IsMatch(item.Descripcion))
                    {
                        r += item[index];
                    }
                }
            }
            return r;
        }
        /// <summary>
        /// Maps each row's description to its value in the given block. Dictionary.Add throws
        /// ArgumentException if two rows share a description.
        /// </summary>
        public Dictionary<string, decimal> ValoresBloque(int bloindex)
        {
            if (bloindex < 0 || bloindex >= _nroBloques)
                throw new IndexOutOfRangeException();
            Dictionary<string, decimal> rdict = new Dictionary<string, decimal>();
            foreach (ItemBloques item in this)
            {
                rdict.Add(item.Descripcion, item[bloindex]);
            }
            return rdict;
        }
        /// <summary>
        /// Each key updates only the first row with that exact description. Unknown keys are
        /// skipped unless addNuevos is true; then a new row with only that block value set is
        /// appended through AddItem.
        /// </summary>
        public void ActualizarBloque(int bloindex, Dictionary<string, decimal> valores, bool addNuevos)
        {
            if (bloindex < 0 || bloindex >= _nroBloques)
                throw new IndexOutOfRangeException();
            foreach (string key in valores.Keys)
            {
                ItemBloques item = this.GetByDescription(key);
                if (item != null)
                {
                    item[bloindex] = valores[key];
                }
                else if (addNuevos)
                {
                    ItemBloques nuevo = new ItemBloques(key, _nroBloques);
                    nuevo[bloindex] = valores[key];
                    this.AddItem(nuevo);
                }
            }
        }
        /// <summary>
        /// Sets the given column to zero in every row, after the same range check as SumarBloque.
        /// </summary>
        public void ResetBloque(int bloindex)
        {
            if (bloindex < 0 || bloindex >= _nroBloques)
                throw new IndexOutOfRangeException();
            foreach (ItemBloques item in this)
                item[bloindex] = decimal.Zero;
        }

        /// <summary>
        /// Counts blocks whose column sum is not exactly one of datosvalidos and appends one
        /// message per failing block. An empty collection returns 0 without checking. With valid
        /// values 0 and 100, block sums 100, 0 and 99.5 give one error, reported for "B3".
        /// </summary>
        public int FindErrors(StringBuilder mensajes, params decimal[] datosvalidos)
        {
            List<decimal> valores_validos = new List<decimal>(datosvalidos);

            int cnterr = 0;
            if (this.Count == 0)
                return cnterr;
            for (int ib = 0; ib < NumeroBloques; ib++)
            {
                decimal suma = this.SumarBloque(ib);
                if (!valores_validos.Contains(suma))
                {
                    cnterr++;
                    mensajes.AppendLine("En '" + this._descripcion + "'  la suma del bloque '"
                        + ItemsCollection.GetNombreBloque(ib) + "' tiene datos no validos.");
                }
            }
            return cnterr;
        }
        /// <summary>
        /// Counts rows whose IsZero reports true and adds one message per such row.
        /// </summary>
        public int FindHErrors(StringBuilder mensajes)
        {
            int cnterr = 0;
            for (int irow = 0; irow < this.Count; irow++)
            {
                ItemBloques item = this[irow];
                if (item.IsZero())
                {
                    cnterr++;
                    mensajes.AppendLine(
                        "El item '" + item.Descripcion + "' no tiene valores asignados."
                        );
                }
            }
            return cnterr;
        }

        /// <summary>
        /// Creates the map if it is null, then adds or replaces the value, so a key is never stored
        /// twice.
        /// </summary>
        public void SetAttribute(string clave, string valor)
        {
            if (_atts == null) this._atts = new Dictionary<string, string>();
            if (this._atts.ContainsKey(clave))
            {
                this._atts[clave] = valor;
            }
            else
            {
                this._atts.Add(clave, valor);
            }
        }
        /// <summary>
        /// Returns null both for an absent key and when there is no map.
        /// </summary>
        public string GetAttribute(string clave)
        {
            if (_atts != null && this._atts.ContainsKey(clave))
            {
                return this._atts[clave];
            }
            else
                return null;
        }

        // ================================================
        // INDEXER
        // ================================================
        private void updateNumeroBloques()
        {
            // Runs after the count changes or rows are bulk-added, so every row reports the
            // collection's count.
            foreach (ItemBloques item in _items)
            {
                item.NumeroBloques = _nroBloques;
            }
        }

        /// <summary>
        /// Index checks use the row count, not the block count. The setter stores the new item,
        /// then assigns it the collection's block count.
        /// </summary>
        public ItemBloques this[int index]
        {
            get
            {
                if (index < 0 || index >= _items.Count)
                    throw new IndexOutOfRangeException();
                return _items[index];
            }
            set
            {
                if (index < 0 || index >= _items.Count)
                    throw new IndexOutOfRangeException();
                _items[index] = value;
                _items[index].NumeroBloques = _nroBloques;
            }
        }
        public int FindIndexByDescription(string desc)
        {
            return FindIndexByDescription(desc, 0);
        }
        /// <summary>
        /// Searches linearly for the first exact, case-sensitive match from inicio onward and
        /// returns -1 when none is found. A negative inicio makes the list indexer throw.
        /// </summary>
        public int FindIndexByDescription(string desc, int inicio)
        {
            int rindex = -1;
            for (int index = inicio; index < _items.Count; index++)
            {
                ItemBloques t = _items[index];
                if (t.Descripcion == desc)
                {
                    rindex = index;
                    break;
                }
            }
            return rindex;
        }
        public ItemBloques GetByDescription(string desc)
        {
            return GetByDescription(desc, 0);
        }
        /// <summary>
        /// Returns the stored row object itself, or null when no row matches.
        /// </summary>
        public ItemBloques GetByDescription(string desc, int inicio)
        {
            int pos = FindIndexByDescription(desc, inicio);
            if (pos != -1)
            {
                return _items[pos];
            }
            else
                return null;
        }
        public int Count
        {
            get { return this._items.Count; }
        }
        /// <summary>
        /// Setting this pushes the new count to every row.
        /// </summary>
        public int NumeroBloques
        {
            get { return this._nroBloques; }
            set
            {
                this._nroBloques = value;
                this.updateNumeroBloques();
            }
        }

        public string[] DescriptionToArray()
        {
            List<string> items = new List<string>();
            foreach (ItemBloques item in _items)
            {
                items.Add(item.Descripcion);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Enumerates an array snapshot taken at this call, so adding or removing rows during a
        /// foreach does not change the loop. The row objects themselves are shared.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new MyEnumerator(this._items.ToArray());
        }
        #region Free Enumerator
        /// <summary>
        /// Walks the array starting from position -1, and MoveNext advances and reports whether it
        /// is still inside. Reading Current before the first MoveNext or after the end turns the
        /// array's IndexOutOfRangeException into InvalidOperationException.
        /// </summary>
        private class MyEnumerator : IEnumerator
        {
            public ItemBloques[] listaitems;

            int position = -1;


            public MyEnumerator(ItemBloques[] list)
            {
                listaitems = list;
            }

            private IEnumerator getEnumerator()
            {
                return (IEnumerator)this;
            }

            public bool MoveNext()
            {
                position++;
                return (position < listaitems.Length);
            }

            public void Reset()
            {
                position = -1;
            }

            public object Current
            {
                get
                {
                    try
                    {
                        return listaitems[position];
                    }
                    catch (IndexOutOfRangeException)
                    {
                        throw new InvalidOperationException();
                    }
                }
            }
        }
        #endregion

        // ================================================
        // METODOS ESTATICOS
        // ================================================
        public static string GetNombreBloque(int bloIndex)
        {
            // Block names are 1-based: index 0 gives "B1" and index 4 gives "B5". Negative indexes
            // give null.
            if (bloIndex >= 0)
                return "B" + (bloIndex + 1).ToString();
            return null;
        }
        public static bool EsNombreBloque(string nombreBloque)
        {
            return RE_BLOCKNAME.IsMatch(nombreBloque);
        }
        public static int GetIndiceBloque(string nombreBloque)
        {
            return GetNumeroBloque(nombreBloque) - 1;
        }

        /// <summary>
        /// Returns the 1-based number from names like "B3" or "b3", or 0 for anything else.
        /// GetIndiceBloque therefore maps "B3" to 2, and maps an unmatched name or "B0" to -1.
        /// Digits too large for int make int.Parse throw OverflowException, and a null name makes
        /// IsMatch throw ArgumentNullException.
        /// </summary>
        public static int GetNumeroBloque(string nombreBloque)
        {
            int ind = 0;
            if (RE_BLOCKNAME.IsMatch(nombreBloque))
            {
                Match m = RE_BLOCKNAME.Match(nombreBloque);
                string a = m.Groups[1].Value;
                ind = int.Parse(a);
            }
            return ind;
        }

        /// <summary>
        /// Runs before the fields are read from the stream. A stream without _atts leaves this
        /// empty map in place, while a stream that has it overwrites the map.
        /// </summary>
        [OnDeserializing]
        public void SetOptionalFieldDefaults(StreamingContext sc)
        {
            this._atts = new Dictionary<string, string>();
        }

        public abstract ItemsCollection Slice(int indice_bloque);
        public abstract ItemsCollection Slice(string bloque);
        public abstract ItemsCollection SumarItems();
        public abstract XmlNode ToXmlNode(XmlDocument xdoc, string ns);
        public abstract Dictionary<string, string> ToJSONDictionary();
        public abstract string ToJSONString();
    }
}
