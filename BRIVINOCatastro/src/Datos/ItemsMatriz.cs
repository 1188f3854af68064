/*
 * Keeps the rows of an area matrix, each a location with covered and uncovered areas split into
 * private, common and common-private parts, all tied to one TipoModoPH mode. MatrizCollection sums
 * each area part over all rows. ActualizarPorcentajes then stores each row's share of those sums
 * as percentages. In ANTIGUO mode the totals leave out the common-private part, while in VIGENTE
 * mode all three parts count. Enumeration runs over a snapshot array, so changes to the collection
 * during a loop are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace BRIVINO.Catastro.Datos
{   
    [Serializable]
    public class MatrizCollection : IEnumerable
    {
        #region - Variables internas -
        /// <summary>
        /// The mode the rows are expected to share. The indexer setter and AddItem(ItemMatriz)
        /// compare against it.
        /// </summary>
        TipoModoPH _modoph;
        List<ItemMatriz> _items;
        #endregion

        public MatrizCollection(TipoModoPH modoph)
        {
            _modoph = modoph;
            _items = new List<ItemMatriz>();
        }
        #region - #Propiedades#  -
        public ItemMatriz this[int index]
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

                // Unlike AddItem(ItemMatriz), which silently drops a row of another mode,
                // assignment throws.
                if (value.ModoPH != this._modoph)
                {
                    throw new Exception("No es posible asignar una matriz " + value.ModoPH.ToString() + " a esta coleccion.");
                }
                _items[index] = value;
            }
        }        
        public int Count
        {
            get { return _items.Count; }
        }
        #endregion

        #region - #Methodos#  -

        public void ClearItems()
        {
            _items.Clear();            
        }
        /// <summary>
        /// Creates a row in the collection's mode. For a mode other than ANTIGUO or VIGENTE, the
        /// row is made VIGENTE and still added.
        /// </summary>
        public void AddItem(string ubicacion)
        {
            ItemMatriz item = null;
            if (this._modoph == TipoModoPH.ANTIGUO || this._modoph == TipoModoPH.VIGENTE) item = new ItemMatriz(_modoph);
            if (item == null)
            {
                item = new ItemMatriz(TipoModoPH.VIGENTE);
            }
            item.Ubicacion = ubicacion;
            _items.Add(item);
        }
        /// <summary>
        /// A row whose mode differs is ignored without error, so Count may not grow.
        /// </summary>
        public void AddItem(ItemMatriz item)
        {
            if(this._modoph == item.ModoPH)
                _items.Add(item);
        }
        /// <summary>
        /// Replaces all rows with new rows that have no areas yet, one per location, in array
        /// order.
        /// </summary>
        public void SetItems(string[] ubicacion)
        {
            _items.Clear();
            foreach (string s in ubicacion)
            {
                this.AddItem(s);
            }
        }
        public void SetItems(ItemMatriz[] items)
        {
            _items.Clear();
            foreach (ItemMatriz item in items)
            {
                this.AddItem(item);
            }
        }
        /// <summary>
        /// Adds each part field by field over all rows; an empty collection gives all zeros.
        /// </summary>
        public ItemMatriz.ItemArea SumarAreasCubiertas()
        {
            ItemMatriz.ItemArea total = new ItemMatriz.ItemArea(this._modoph);

            foreach (ItemMatriz item in _items)
            {
                total.Privada += item.AreaCubierta.Privada;
                total.Comun += item.AreaCubierta.Comun;
                total.ComunPrivada += item.AreaCubierta.ComunPrivada;
            }
            return total;
        }
        public ItemMatriz.ItemArea SumarAreasDescubiertas()
        {
            ItemMatriz.ItemArea total = new ItemMatriz.ItemArea(this._modoph);

            foreach (ItemMatriz item in _items)
            {
                total.Privada += item.AreaDescubierta.Privada;
                total.Comun += item.AreaDescubierta.Comun;
                total.ComunPrivada += item.AreaDescubierta.ComunPrivada;
            }
            return total;
        }
        /// <summary>
        /// Percentages are stored, not computed on read, so this must run again after any change to
        /// row areas. For example, private areas 30 and 70 get 30 and 70 percent, and a part whose
        /// total is 0 gets 0 in every row.
        /// </summary>
        public void ActualizarPorcentajes()
        {
            ItemMatriz.ItemArea totalc = this.SumarAreasCubiertas();
            ItemMatriz.ItemArea totald = this.SumarAreasDescubiertas();

            foreach (ItemMatriz item in _items)
            {
                item.AreaCubierta.SetPorcentajes(totalc.Privada, totalc.Comun, totalc.ComunPrivada);
                item.AreaDescubierta.SetPorcentajes(totald.Privada, totald.Comun, totald.ComunPrivada);
            }
        }
        #endregion

        #region - #ICloneable implementations#  -
        /// <summary>
        /// Copies each row through ItemMatriz.Clone, which keeps the row's mode, before the mode
        /// check in AddItem.
        /// </summary>
        public object Clone()
        {
            MatrizCollection mcol = new MatrizCollection(_modoph);
            mcol.ClearItems();
            foreach (ItemMatriz item in this._items)
            {
                ItemMatriz itemr = item.Clone() as ItemMatriz;
                mcol.AddItem(itemr);
            }
            return mcol;
        }
        #endregion

        #region - #IEnumerator implementations#  -
        /// <summary>
        /// Walks a fixed array copied when GetEnumerator is called. The position starts before the
        /// first item, and reading Current outside the range throws InvalidOperationException.
        /// </summary>
        private class MyEnumeratorMTZ : IEnumerator
        {
            public ItemMatriz[] listaitems;

            int position = -1;

            //constructor  
            public MyEnumeratorMTZ(ItemMatriz[] list)
            {
                listaitems = list;
            }

            IEnumerator getEnumerator()
            {
                return (IEnumerator)this;
            }

            //IEnumerator  
            public bool MoveNext()
            {
                position++;
                return (position < listaitems.Length);
            }

            //IEnumerator  
            public void Reset()
            {
                position = -1;
            }

            //IEnumerator  
            public object Current
            {
                get
                {
                    try
                    {
                        return listaitems[position];
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        throw new System.InvalidOperationException();
                    }
                }
            }
        }
        public IEnumerator GetEnumerator()
        {
            return new MyEnumeratorMTZ(_items.ToArray());
        }
        #endregion
    }

    //DR000006 ajustes en matrices para propiedad horizontal
    [Serializable]
    public class ItemMatriz
    {
        #region - variables internas -        
        /// <summary>
        /// Fixed at construction. The constructor passes it to both ItemArea objects, so their
        /// Total and PorcenTotal follow the same rule.
        /// </summary>
        private TipoModoPH _modoph;
        private string _bloque;
        private int _id;
        private string _ubicacion;
        private ItemArea _acubierta;
        private ItemArea _adescubierta;
        #endregion

        #region - Constructores -
        public ItemMatriz(TipoModoPH modoph)
        {
            _modoph = modoph;
            _acubierta = new ItemArea(modoph);
            _adescubierta = new ItemArea(modoph);
        }
        public ItemMatriz(TipoModoPH modoph, string ubicacion):this(modoph)            
        {
            _ubicacion = ubicacion;
        }
        public ItemMatriz(TipoModoPH modoph, string ubicacion,string bloque):this(modoph,ubicacion)            
        {
            _bloque = bloque;
        }
        #endregion
        #region - #Propiedades#  -
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Ubicacion
        {
            get { return _ubicacion; }
            set { _ubicacion = value; }
        }
        public TipoModoPH ModoPH
        {
            get { return _modoph; }
        }
        public string Bloque
        {
            get { return _bloque; }
            set { _bloque = value; }
        }
        /// <summary>
        /// The setter uses the assigned object as is, with whatever mode it was built with.
        /// </summary>
        public ItemArea AreaCubierta
        {
            get { return _acubierta; }
            set { _acubierta = value; }
        }
        public ItemArea AreaDescubierta
        {
            get { return _adescubierta; }
            set { _adescubierta = value; }
        }
        #endregion

        #region "Methodos para implementcion de IClonable"
        /// <summary>
        /// Copies values into the existing area objects of matriz rather than sharing them, and the
        /// mode of matriz is kept.
        /// </summary>
        public void CopyDataTo(ItemMatriz matriz)
        {
            matriz._bloque = this._bloque;
            matriz._id = this._id;
            matriz._ubicacion = this._ubicacion;            
            this._acubierta.CopyDataTo(matriz._acubierta);
            this._adescubierta.CopyDataTo(matriz._adescubierta);
        }
        /// <summary>
        /// The clone gets its own area objects, so changing its areas leaves this row untouched.
        /// </summary>
        public object Clone()
        {
            ItemMatriz nitem = new ItemMatriz(this._modoph);
            this.CopyDataTo(nitem);
            return nitem;
        }
        #endregion

        #region - #Clase anidada, estructura para las areas de la matriz# -
        [Serializable]
        public class ItemArea
        {
            TipoModoPH _modoph;
            /// <summary>
            /// Areas by part. The Porcen fields hold this row's percentage of the collection total
            /// and are set by SetPorcentajes.
            /// </summary>
            public double Privada;
            public double Comun;
            public double ComunPrivada;
            public double PorcenPrivada;
            public double PorcenComun;
            public double PorcenComunPrivada;
            public ItemArea(TipoModoPH modoph)
            {
                _modoph = modoph;
            }
            public TipoModoPH ModoPH
            { 
                get{ return _modoph; }
            }
            public void CopyDataTo(ItemArea item)
            { 
                item.Privada = this.Privada;
                item.Comun = this.Comun;
                item.ComunPrivada = this.ComunPrivada;
                item.PorcenPrivada = this.PorcenPrivada;
                item.PorcenComun = this.PorcenComun;
                item.PorcenComunPrivada = this.PorcenComunPrivada;
            }
            /// <summary>
            /// ANTIGUO ignores ComunPrivada, and any other mode adds all three parts, for example
            /// 50 + 10 + 20 = 80.
            /// </summary>
            public double Total 
            {
                get {
                    double total = 0;
                    if (_modoph == TipoModoPH.ANTIGUO)
                    {
                        total = this.Privada + this.Comun;
                    }
                    else
                    {
                        total = this.Privada + this.ComunPrivada + this.Comun;
                    }
                    return total;
                }
            }
            /// <summary>
            /// Unlike Total, a mode other than ANTIGUO and VIGENTE yields 0 here.
            /// </summary>
            public double PorcenTotal 
            {
                get {
                    if(_modoph == TipoModoPH.ANTIGUO)
                        return PorcenPrivada + PorcenComun;
                    else if(_modoph == TipoModoPH.VIGENTE)
                        return PorcenPrivada + PorcenComunPrivada + PorcenComun;
                    else return 0;
                }
            }
            /// <summary>
            /// Each share is this part divided by the given total, times 100, and a total of 0 or
            /// less yields 0 instead of dividing. For example, Comun 15 of a total of 60 gives 25.
            /// </summary>
            public void SetPorcentajes(double totalPrivada,double totalComun,double totalComunPrivada)
            {
                this.PorcenPrivada = totalPrivada > 0 ?  (this.Privada / totalPrivada) * 100d : 0;
                this.PorcenComun = totalComun > 0 ? (this.Comun  / totalComun) * 100d : 0;
                this.PorcenComunPrivada = totalComunPrivada > 0 ? (this.ComunPrivada / totalComunPrivada) * 100d : 0;
            }
        }
        #endregion
    }
    //fin DR000006
}
