/*
 * Represents one row of excess areas: front, back and two lateral setbacks, an AMF surface and a
 * surface overhanging the street, with a description and a detail text. XML and JSON output are
 * produced by Util2 helpers that receive the instance and the class name, and FromXmlNode feeds
 * each child element back through Util2.UpdateObjectPropValue by name. The static Sumar methods
 * total one column over a list, and SumarColumnas totals all six columns into a new row described
 * as "SUB TOTAL". Every sum skips rows with that description, so a subtotal row kept in the same
 * list is never counted twice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public class ItemAreaEx : ICloneable, IJson
    {
        /// <summary>
        /// Used as the XML element name and passed to the Util2 builders; FromXmlNode accepts only
        /// an element with this local name.
        /// </summary>
        public const string NOMBRE_CLASE = "ItemAreaEx";
        /// <summary>
        /// Matching is exact and case-sensitive through ==, so "Sub Total" would be summed like an
        /// ordinary row.
        /// </summary>
        public const string DESC_SUB_TOTAL = "SUB TOTAL";
        /// <summary>
        /// May be null. A null description differs from DESC_SUB_TOTAL, so such a row is included
        /// in the sums.
        /// </summary>
        private string _descripcion;
        private string _detalle;
        private double _retiroFrontal;
        private double _retiroFondo;
        private double _retiroLateral1;
        private double _retiroLateral2;
        private double _superficieAMF;
        private double _supVoladizoVia;

        #region Propiedades
        [System.ComponentModel.DisplayName("Descripción")]
        public string Descripcion
        {
            get
            {
                return _descripcion;
            }
            set
            {
                _descripcion = value;
            }
        }

        public string Detalle
        {
            get
            {
                return _detalle;
            }
            set
            {
                _detalle = value;
            }
        }

        [System.ComponentModel.DisplayName("Excedente Retiro Frontal")]
        public double RetiroFrontal
        {
            get
            {
                return _retiroFrontal;
            }
            set
            {
                _retiroFrontal = value;
            }
        }

        [System.ComponentModel.DisplayName("Excedente Retiro Fondo")]
        public double RetiroFondo
        {
            get
            {
                return _retiroFondo;
            }
            set
            {
                _retiroFondo = value;
            }
        }

        [System.ComponentModel.DisplayName("Excedente Retirlo Lateral 1")]
        public double RetiroLateral1
        {
            get
            {
                return _retiroLateral1;
            }
            set
            {
                _retiroLateral1 = value;
            }
        }

        [System.ComponentModel.DisplayName("Excedente Retiro Lateral 2")]
        public double RetiroLateral2
        {
            get
            {
                return _retiroLateral2;
            }
            set
            {
                _retiroLateral2 = value;
            }
        }

        [System.ComponentModel.DisplayName("Supficie Excedente AMF")]
        public double SuperficieAMF
        {
            get
            {
                return _superficieAMF;
            }
            set
            {
                _superficieAMF = value;
            }
        }

        [System.ComponentModel.DisplayName("Sup. Excedente Voladizo Vía")]
        public double SupVoladizoVia
        {
            get
            {
                return _supVoladizoVia;
            }
            set
            {
                _supVoladizoVia = value;
            }
        }

        #endregion

        #region Json
        /// <summary>
        /// Any messages that Util2.BuildJSONDictionary writes to sbmensajes are printed to the
        /// console and do not prevent the dictionary from being returned.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            StringBuilder sbmensajes = new StringBuilder();
            Dictionary<string, string> jdict = Util2.BuildJSONDictionary(this, NOMBRE_CLASE, sbmensajes);
            if (sbmensajes.Length > 0)
                Console.WriteLine(sbmensajes.ToString());
            return jdict;
        }

        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion

        #region Xml
        /// <summary>
        /// Follows the same pattern as ToJSONDictionary: builder messages go to the console, and
        /// the element is returned without being appended to xdoc.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            StringBuilder sbmensajes = new StringBuilder();
            XmlNode elemento = Util2.BuildXmlElem(xdoc, ns, this, NOMBRE_CLASE, sbmensajes);

            if (sbmensajes.Length > 0)
                Console.WriteLine(sbmensajes.ToString());
            return elemento;
        }


        /// <summary>
        /// Implements ICloneable, so callers must cast the object result. All eight fields are
        /// strings or doubles, so nothing mutable is shared with the source.
        /// </summary>
        public object Clone()
        {
            ItemAreaEx resultado = new ItemAreaEx();
            resultado._descripcion = this._descripcion;
            resultado._detalle = this._detalle;
            resultado._retiroFrontal = this._retiroFrontal;
            resultado._retiroFondo = this._retiroFondo;
            resultado._retiroLateral1 = this._retiroLateral1;
            resultado._retiroLateral2 = this._retiroLateral2;
            resultado._superficieAMF = this._superficieAMF;
            resultado._supVoladizoVia = this._supVoladizoVia;

            return resultado;
        }

        /// <summary>
        /// Returns null when node is not an XmlElement or has a different local name. Text, comment
        /// and other non-element children are skipped.
        /// </summary>
        public static ItemAreaEx FromXmlNode(XmlNode node)
        {
            ItemAreaEx area = null;
            XmlElement padre = node as XmlElement;
            if (padre != null && padre.LocalName == NOMBRE_CLASE)
            {
                area = new ItemAreaEx();
                foreach (XmlNode item in padre.ChildNodes)
                {
                    XmlElement elem = item as XmlElement;
                    if (elem != null)
                    {
                        string valor = Util2.GetTextValue(elem);
                        string nombre = elem.LocalName;
                        Util2.UpdateObjectPropValue(area, nombre, valor);
                    }
                }
            }
            return area;
        }
        #endregion

        /// <summary>
        /// Sums the front setback over every row except subtotal rows. For example, rows with 2.5,
        /// 1.0 and a "SUB TOTAL" row holding 3.5 give 3.5. An empty list gives 0, and a null list
        /// throws.
        /// </summary>
        public static double SumarRetiroFrontal(List<ItemAreaEx> listaareasex)
        {
            double suma = 0;
            foreach (ItemAreaEx item in listaareasex)
            {
                if (item.Descripcion != DESC_SUB_TOTAL)
                    suma += item._retiroFrontal;
            }
            return suma;
        }

        /// <summary>
        /// Works like SumarRetiroFrontal for the back setback.
        /// </summary>
        public static double SumarRetiroFondo(List<ItemAreaEx> listaareasex)
        {
            double suma = 0;
            foreach (ItemAreaEx item in listaareasex)
            {
                if (item.Descripcion != DESC_SUB_TOTAL)
                    suma += item._retiroFondo;
            }
            return suma;
        }

        /// <summary>
        /// Works like SumarRetiroFrontal for the first lateral setback.
        /// </summary>
        public static double SumarRetiroLateral1(List<ItemAreaEx> listaareasex)
        {
            double suma = 0;
            foreach (ItemAreaEx item in listaareasex)
            {
                if (item.Descripcion != DESC_SUB_TOTAL)
                    suma += item._retiroLateral1;
            }
            return suma;
        }

        /// <summary>
        /// Works like SumarRetiroFrontal for the second lateral setback.
        /// </summary>
        public static double SumarRetiroLateral2(List<ItemAreaEx> listaareasex)
        {
            double suma = 0;
            foreach (ItemAreaEx item in listaareasex)
            {
                if (item.Descripcion != DESC_SUB_TOTAL)
                    suma += item._retiroLateral2;
            }
            return suma;
        }

        /// <summary>
        /// Works like SumarRetiroFrontal for the AMF surface.
        /// </summary>
        public static double SumarSupAMF(List<ItemAreaEx> listaareasex)
        {
            double suma = 0;
            foreach (ItemAreaEx item in listaareasex)
            {
                if (item.Descripcion != DESC_SUB_TOTAL)
                    suma += item._superficieAMF;
            }
            return suma;
        }

        /// <summary>
        /// Works like SumarRetiroFrontal for the street-overhang surface.
        /// </summary>
        public static double SumarSupVoladizoVia(List<ItemAreaEx> listaareasex)
        {
            double suma = 0;
            foreach (ItemAreaEx item in listaareasex)
            {
                if (item.Descripcion != DESC_SUB_TOTAL)
                    suma += item._supVoladizoVia;
            }
            return suma;
        }

        /// <summary>
        /// Builds a new subtotal row holding the six column totals, in one pass over the list. A
        /// null list returns null, and an empty list returns a "SUB TOTAL" row of zeros. The result
        /// is skipped by later sums, so adding it to the list leaves every total unchanged.
        /// </summary>
        public static ItemAreaEx SumarColumnas(List<ItemAreaEx> listaareasex)
        {
            if (listaareasex == null)
                return null;

            // Setting the description marks this row as a subtotal, so every Sumar method ignores
            // it.
            ItemAreaEx ex = new ItemAreaEx() { Descripcion = DESC_SUB_TOTAL };
            foreach (ItemAreaEx item in listaareasex)
            {
                if (item.Descripcion != DESC_SUB_TOTAL)
                {
                    ex._retiroFrontal += item._retiroFrontal;
                    ex._retiroFondo += item._retiroFondo;
                    ex._retiroLateral1 += item._retiroLateral1;
                    ex._retiroLateral2 += item._retiroLateral2;
                    ex._superficieAMF += item._superficieAMF;
                    ex._supVoladizoVia += item._supVoladizoVia;
                }
            }
            return ex;
        }

    }
}
