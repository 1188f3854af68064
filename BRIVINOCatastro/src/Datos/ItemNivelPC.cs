/*
 * Holds one floor row of the built-area table: text labels and numeric area columns. Serialization
 * to JSON and XML is handed to Util2 helpers that receive the row itself and NOMBRE_CLASE, and
 * FromXmlNode reads that element form back. Each static Get method, and SumarColumnas, takes a
 * whole list of rows and adds up chosen columns. They tell a computed total apart from a real
 * floor only by its Descripcion text, so a list that already holds a subtotal row is not counted
 * twice. Clone copies every field, including the auto-property ATCSuma.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.ComponentModel;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// One floor row of the built-area table. A row whose Descripcion is "SUB TOTAL" is a computed
    /// total and is skipped by every sum below.
    /// </summary>
    [Serializable]
    public class ItemNivelPC : IJson, ICloneable
    {
        #region "Variables internas"        
        private string _descripcion;
        private string _detalle;
        private string _idPisos;
        private double _areaRegular;
        private double _voladizoSobreVia;
        private double _areaComplemComun;
        private double _areaNoComputable;
        private double _areaVerdeLosa;
        private double _areaVerdeTerreno;
        
        #endregion
        /// <summary>
        /// The sums below compare against the literal "SUB TOTAL", not this constant, so changing
        /// the constant alone changes nothing they skip. The match is exact and case-sensitive: a
        /// row named "Sub Total" would be added in like a normal floor.
        /// </summary>
        public const string DESC_SUB_TOTAL = "SUB TOTAL";
        /// <summary>
        /// Passed to the Util2 builders, and also the only element name FromXmlNode accepts, so the
        /// writing and reading sides must keep the same value.
        /// </summary>
        public const string NOMBRE_CLASE   = "ItemNivelPC";
        public ItemNivelPC()
        {
            
        }
        #region "Propiedades"

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }
        public string Detalle
        {
            get { return _detalle; }
            set { _detalle = value; }
        }

        /// <summary>
        /// Browsable(false) hides the id from property grids; the DisplayName captions number
        /// columns 1 to 5 to match the "(1+2+3+4+5)" totals below.
        /// </summary>
        [Browsable(false)]
        public string IdPisos
        {
            get { return _idPisos; }
            set { _idPisos = value; }
        }

        [DisplayName("Área Regular (1)")]
        public double AreaRegular
        {
            get { return _areaRegular; }
            set { _areaRegular = value; }
        }
        [DisplayName("Voladizo Sobre Vía (2)")]
        public double VoladizoSobreVia
        {
            get { return _voladizoSobreVia; }
            set { _voladizoSobreVia = value; }
        }

        [DisplayName("Área Comúnes (3)")]
        public double AreaComplemComun
        {
            get { return _areaComplemComun; }
            set { _areaComplemComun = value; }
        }

        [DisplayName("No Computable AME (4)")]
        public double AreaNoComputable
        {
            get { return _areaNoComputable; }
            set { _areaNoComputable = value; }
        }

        [DisplayName("Área Verde Sobre Loza (5)")]
        public double AreaVerdeLosa
        {
            get { return _areaVerdeLosa; }
            set { _areaVerdeLosa = value; }
        }

        [DisplayName("Área Verde Terreno")]
        public double AreaVerdeTerreno
        {
            get { return _areaVerdeTerreno; }
            set { _areaVerdeTerreno = value; }
        }
        
        /// <summary>
        /// Hidden from the grid but still summed and cloned. It is never computed from the other
        /// columns here.
        /// </summary>
        [DisplayName("Área Total (1+2+3+4+5)")]        
        [Browsable(false)]
        public double ATCSuma
        { 
            get; set;
        }

        private double _areaTotalConstruida;        
        /// <summary>
        /// Stored as entered; this class never computes it from columns 1 to 5.
        /// </summary>
        [DisplayName("Área Total Construida (1+2+3+4+5)")]        
        public double AreaTotalConstruida
        { 
            get{ return _areaTotalConstruida;}            
            set{_areaTotalConstruida = value;}
        }              
        #endregion



        /// <summary>
        /// Problems found by the builder are only written to the console, never thrown, so the
        /// caller always receives the dictionary.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            StringBuilder errores = new StringBuilder();
            Dictionary<string, string> dicc = Util2.BuildJSONDictionary(this, NOMBRE_CLASE, errores);
            if (errores.Length > 0)
                Console.WriteLine(errores.ToString());
            return dicc;
        }
        public string ToJSONString()
        {
            return Util2.DictToJson(this.ToJSONDictionary());
        }
        /// <summary>
        /// As with JSON, builder errors go to the console and the node is still returned.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            StringBuilder errores = new StringBuilder();
            XmlNode nodo = Util2.BuildXmlElem(xdoc, ns, this, NOMBRE_CLASE, errores);
            if (errores.Length > 0)
                Console.WriteLine(errores.ToString());
            return nodo;
        }

        #region - #Methodos Estaticos#  -
        
        /// <summary>
        /// Each child element is assigned to the property of the same name, so element names must
        /// match the property names.
        /// </summary>
        public static ItemNivelPC FromXmlNode(XmlNode node)
        {
            ItemNivelPC item = null;
            XmlElement nodo = node as XmlElement;
            // Only the local name is checked, so any namespace prefix is accepted. Any other
            // element, or a non-element node, gives null.
            if (nodo != null && nodo.LocalName == NOMBRE_CLASE)
            {
                item = new ItemNivelPC();
                foreach (XmlNode hijo in nodo.ChildNodes)
                {
                    XmlElement campo = hijo as XmlElement;
                    if (campo != null)
                    {
                        string value = Util2.GetTextValue(campo);
                        string prop = campo.LocalName;  
                        // Every value is passed as text; turning it into a double or string for
                        // the matching property is left to Util2.UpdateObjectPropValue.
                        Util2.UpdateObjectPropValue(item, prop, value);
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Builds a new "SUB TOTAL" row from all the other rows, so passing a list that already
        /// holds a subtotal does not double count. Returns null for a null list.
        /// </summary>
        public static ItemNivelPC SumarColumnas(List<ItemNivelPC> listaniveles)
        {
            // Only this method guards against a null list. The Get methods below run foreach
            // directly and throw NullReferenceException on null, as does a null entry in any list.
            if (listaniveles == null)
                return null;
            ItemNivelPC item = new ItemNivelPC();
            // The result carries the subtotal label itself, so if it is later added to the list it
            // is skipped by the next sum. For example, floors with AreaRegular 100 and 80 plus an
            // old subtotal of 180 still give 180, not 360.
            item.Descripcion = "SUB TOTAL";
            foreach (ItemNivelPC itemnivel in listaniveles)
            {
                if (itemnivel.Descripcion != "SUB TOTAL")
                {
                    item._areaRegular += itemnivel._areaRegular;
                    item._voladizoSobreVia += itemnivel._voladizoSobreVia;
                    item._areaComplemComun += itemnivel._areaComplemComun;
                    item._areaNoComputable += itemnivel._areaNoComputable;
                    item._areaVerdeLosa += itemnivel._areaVerdeLosa;
                    item._areaVerdeTerreno += itemnivel._areaVerdeTerreno;
                    item.ATCSuma += itemnivel.ATCSuma;
                    item._areaTotalConstruida += itemnivel._areaTotalConstruida;
                }
            }
            return item;
        }

        /// <summary>
        /// AME surface is Área Regular plus Voladizo. For example, rows of 100+5 and 80+0 give 185.
        /// </summary>
        public static double GetSuperficieAME(List<ItemNivelPC> listaniveles)
        { 
            double supficieAME = 0;
            foreach (ItemNivelPC nivelpc in listaniveles)
            {
                if (nivelpc.Descripcion != "SUB TOTAL")
                {
                    supficieAME += nivelpc.AreaRegular;
                    supficieAME += nivelpc.VoladizoSobreVia;
                }
            }           
            return supficieAME;
        }
        public static double GetAreaTotalConstruida(List<ItemNivelPC> listaniveles)
        {
            // Adds the stored AreaTotalConstruida of each floor, not columns 1 to 5, so it
            // reflects whatever values were entered.
            double supficieAME = 0;
            foreach (ItemNivelPC nivelpc in listaniveles)
            {
                if (nivelpc.Descripcion != "SUB TOTAL")
                {
                    supficieAME += nivelpc.AreaTotalConstruida;
                    
                    
                }
            }
            return supficieAME;
        }
        public static double GetSuperficieVoladizo(List<ItemNivelPC> listaniveles)
        {
            double supficieAME = 0;
            foreach (ItemNivelPC nivelpc in listaniveles)
            {
                if (nivelpc.Descripcion != "SUB TOTAL")
                {                    
                    // Voladizo alone. It is also part of GetSuperficieAME, so adding the two
                    // results counts it twice.
                    supficieAME += nivelpc.VoladizoSobreVia;
                }
            }
            return supficieAME;
        }
        /// <summary>
        /// Columns 3, 4 and 5 added together.
        /// </summary>
        public static double GetSuperficieComplem(List<ItemNivelPC> listaniveles)
        {
            double supsom = 0;
            foreach (ItemNivelPC nivelpc in listaniveles)
            {
                if (nivelpc.Descripcion != "SUB TOTAL")
                {                    
                    supsom += nivelpc.AreaComplemComun;
                    supsom += nivelpc.AreaNoComputable;
                    // AreaVerdeLosa is counted here and also in GetSuperficieVerde. For example, a
                    // floor with 10 in columns 3, 4 and 5 and 4 of green land gives 30 here and 14
                    // there.
                    supsom += nivelpc.AreaVerdeLosa;
                }
            }
            return supsom;
        }
        /// <summary>
        /// Green area on slabs plus green area on land.
        /// </summary>
        public static double GetSuperficieVerde(List<ItemNivelPC> listaniveles)
        {
            double supVerde = 0;
            foreach (ItemNivelPC nivelpc in listaniveles)
            {
                if (nivelpc.Descripcion != "SUB TOTAL")
                {                    
                    supVerde += nivelpc.AreaVerdeLosa;
                    supVerde += nivelpc.AreaVerdeTerreno;
                }
            }
            return supVerde;
        }
        #endregion

        #region "ICloneable Interface"
        /// <summary>
        /// Returns object to satisfy ICloneable, so callers must cast. Every field is a value type
        /// or an immutable string, so the copy shares no editable state with the source.
        /// </summary>
        public object Clone()
        {
            ItemNivelPC item = new ItemNivelPC();
            item._descripcion = this._descripcion;
            item._detalle = this._detalle;
            item._idPisos = this._idPisos;
            item._areaRegular = this._areaRegular;
            item._voladizoSobreVia = this._voladizoSobreVia;
            item._areaComplemComun = this._areaComplemComun;
            item._areaNoComputable = this._areaNoComputable;
            item._areaVerdeLosa = this._areaVerdeLosa;
            item._areaVerdeTerreno = this._areaVerdeTerreno;
            item.ATCSuma = this.ATCSuma;
            item._areaTotalConstruida = this._areaTotalConstruida;
            return item;
        }
        #endregion
    }
}
