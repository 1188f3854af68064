/*
 * Holds one ownership-right record for a property: notary, inscription date, registration number,
 * testimony number and date, and legal surface. An instance is built empty and filled through its
 * properties, through the full constructor, or by FromXmlNode. It can be checked with
 * BuscarErrores. ToXmlNode and ToJSONDictionary write the same six fields under the same key
 * names, and FromXmlNode reads back exactly the element names that ToXmlNode writes. An unset date
 * keeps the default DateTime value, and validation treats that value as "not entered".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public class DerechoPropietario : IJson
    {
        #region Campos
        /// <summary>
        /// The three string fields may be null. The property getters turn null into an empty
        /// string, but ToArrayString, ToXmlNode, ToJSONDictionary and Clone read the fields
        /// directly and pass null on as it is.
        /// </summary>
        private string _notario;
        /// <summary>
        /// Both date fields start at default(DateTime), which equals new DateTime(). BuscarErrores
        /// compares against that value to decide whether a date was entered.
        /// </summary>
        private DateTime _fechaInscripcion;
        private string _matricula;
        private string _numeroTestimonio;
        private DateTime _fechaTestimonio;
        /// <summary>
        /// A surface of exactly zero is reported by BuscarErrores as missing.
        /// </summary>
        private double _superficie;
        #endregion

        #region Constructores
        /// <summary>
        /// FromXmlNode uses this constructor, so every field it does not find stays null, zero or
        /// the default date.
        /// </summary>
        public DerechoPropietario()
        {
        }

        public DerechoPropietario(string notario, DateTime fechainscrip, string matricula, string nrotestimonio, DateTime fechatestimonio, double superficie)
        {
            this._notario = notario;
            this._fechaInscripcion = fechainscrip;
            this._matricula = matricula;
            this._numeroTestimonio = nrotestimonio;
            this._fechaTestimonio = fechatestimonio;
            this._superficie = superficie;
        }
        #endregion

        #region Propiedades
        public string Notario
        {
            get { return _notario ?? string.Empty; }
            set { _notario = value; }
        }

        [System.ComponentModel.DisplayName("Fecha de Inscripción")]
        public DateTime FechaInscripcion
        {
            get { return _fechaInscripcion; }
            set { _fechaInscripcion = value; }
        }

        public string Matricula
        {
            get { return _matricula ?? string.Empty; }
            set { _matricula = value; }
        }

        [System.ComponentModel.DisplayName("Número de Testiminio")]
        public string NumeroTestimonio
        {
            get { return _numeroTestimonio ?? string.Empty; }
            set { _numeroTestimonio = value; }
        }

        [System.ComponentModel.DisplayName("Fecha de Testimonio")]
        public DateTime FechaTestimonio
        {
            get { return _fechaTestimonio; }
            set { _fechaTestimonio = value; }
        }

        public double Superficie
        {
            get { return _superficie; }
            set { _superficie = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Returns six strings in fixed order: notary, inscription date, registration, testimony
        /// number, testimony date, surface. Dates use the custom pattern "d/MM/yyyy", so 5 March
        /// 2021 becomes "5/03/2021" with the current culture's date separator. The surface uses
        /// current-culture formatting, not Util2.NFI as in XML and JSON.
        /// </summary>
        public string[] ToArrayString()
        {
            List<string> lista = new List<string>();
            lista.Add(_notario);
            lista.Add(_fechaInscripcion.ToString("d/MM/yyyy"));
            lista.Add(_matricula);
            lista.Add(_numeroTestimonio);
            lista.Add(_fechaTestimonio.ToString("d/MM/yyyy"));
            lista.Add(_superficie.ToString());
            return lista.ToArray();
        }

        /// <summary>
        /// Runs five independent checks, appends one line to mensajes for each failure and returns
        /// the number of failures. mensajes is not cleared, so a caller can gather messages from
        /// several sections into one builder. It must not be null when any check fails.
        /// </summary>
        public int BuscarErrores(System.Text.StringBuilder mensajes)
        {
            int nerrores = 0;

            // new DateTime() is the same value an unassigned date field holds, so it serves as the
            // "not entered" marker.
            DateTime fechanula = new DateTime();
            if ((_notario ?? string.Empty).Trim() == string.Empty)
            {
                nerrores++;
                mensajes.AppendLine("Secc 4: No se ha especificado el nombre del Notario.");
            }
            // Order is checked only when both dates are entered. For example, inscription
            // 1/02/2020 and testimony 10/02/2020 gives one error, and equal dates pass.
            if (_fechaInscripcion != fechanula && _fechaTestimonio != fechanula && _fechaInscripcion < _fechaTestimonio)
            {
                nerrores++;
                mensajes.AppendLine("Secc 4: La fecha de inscripcion no puede ser anterior a la fecha de testimonio.");
            }
            // Only raises an error when both dates are missing; one entered date is enough.
            if (_fechaInscripcion == fechanula && _fechaTestimonio == fechanula)
            {
                nerrores++;
                mensajes.AppendLine("Secc 4: No se ha especificado la Fecha de testimonio ó la Fecha de Inscripción.");
            }
            // Either the registration or the testimony number satisfies this check.
            // Whitespace-only text counts as empty because of Trim.
            if ((_matricula ?? string.Empty).Trim() == string.Empty && (_numeroTestimonio ?? string.Empty).Trim() == string.Empty)
            {
                nerrores++;
                mensajes.AppendLine("Secc 4: No se ha especificado la matricula o el número de testimonio.");
            }
            // An exact comparison with zero, so any nonzero value, including a negative one,
            // passes.
            if (_superficie == 0)
            {
                nerrores++;
                mensajes.AppendLine("Secc 4: No se ha especificado la superficie legal.");
            }
            return nerrores;
        }

        /// <summary>
        /// Goes through the full constructor. Every field is a string or a value type, so the copy
        /// shares no mutable state with the source.
        /// </summary>
        public DerechoPropietario Clone()
        {
            return new DerechoPropietario(_notario, _fechaInscripcion, _matricula, _numeroTestimonio, _fechaTestimonio, _superficie);
        }
        #endregion

        #region Xml
        /// <summary>
        /// Creates a DerechoPropietario element in namespace ns with six child elements whose names
        /// match the switch labels in FromXmlNode. The element is only created on xdoc, not
        /// appended; the caller must insert the returned node.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement newelement = xdoc.CreateElement("DerechoPropietario", ns);
            newelement.AppendChild(Util2.MakeXElement(xdoc, ns, "Notario", _notario));
            newelement.AppendChild(Util2.MakeXDateTime(xdoc, ns, "FechaInscripcion", _fechaInscripcion));
            newelement.AppendChild(Util2.MakeXElement(xdoc, ns, "Matricula", _matricula));
            newelement.AppendChild(Util2.MakeXElement(xdoc, ns, "NumeroTestimonio", _numeroTestimonio));
            newelement.AppendChild(Util2.MakeXDateTime(xdoc, ns, "FechaTestimonio", _fechaTestimonio));
            // Util2.NFI formats the number, and FromXmlNode reads it back through Util2.GetDoble.
            newelement.AppendChild(Util2.MakeXElement(xdoc, ns, "Superficie", _superficie.ToString(Util2.NFI)));
            return newelement;
        }
        #endregion

        #region Json
        /// <summary>
        /// Uses the same six key names as the XML. The keys are fixed and distinct, so
        /// Dictionary.Add cannot hit a duplicate here.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> jdict = new Dictionary<string, string>();
            jdict.Add("Notario", _notario);
            jdict.Add("FechaInscripcion", _fechaInscripcion.ToString(Util2.DTFI));
            jdict.Add("Matricula", _matricula);
            jdict.Add("NumeroTestimonio", _numeroTestimonio);
            jdict.Add("FechaTestimonio", _fechaTestimonio.ToString(Util2.DTFI));
            jdict.Add("Superficie", _superficie.ToString(Util2.NFI));
            return jdict;
        }

        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion

        #region FromXml
        /// <summary>
        /// Returns null unless node is an element whose LocalName is DerechoPropietario, so any
        /// namespace prefix is ignored. A null node throws on the first line.
        /// </summary>
        public static DerechoPropietario FromXmlNode(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Element && node.LocalName == "DerechoPropietario")
            {
                DerechoPropietario dpropietario = new DerechoPropietario();
                XmlElement elem = node as XmlElement;
                XmlNodeList lista = elem.ChildNodes;
                // Only element children are read. Unknown names are skipped, and a repeated name
                // overwrites the earlier value.
                foreach (XmlNode subnodo in lista)
                {
                    if (subnodo.NodeType == XmlNodeType.Element)
                    {
                        string nombre = subnodo.LocalName;
                        string valor = Util2.GetTextValue(subnodo);
                        switch (nombre)
                        {
                            case "Notario":
                                dpropietario._notario = valor;
                                break;
                            case "FechaInscripcion":
                                DateTime dt;
                                // If the text does not parse, the field keeps the default date,
                                // which BuscarErrores then reports as not entered.
                                if (Util2.GetFecha(valor, out dt))
                                    dpropietario._fechaInscripcion = dt;
                                break;
                            case "Matricula":
                                dpropietario._matricula = valor;
                                break;
                            case "NumeroTestimonio":
                                dpropietario._numeroTestimonio = valor;
                                break;
                            case "FechaTestimonio":
                                DateTime dt2;
                                if (Util2.GetFecha(valor, out dt2))
                                    dpropietario._fechaTestimonio = dt2;
                                break;
                            case "Superficie":
                                double doble;
                                // If the number does not parse, the surface stays zero, which
                                // BuscarErrores reports as missing.
                                if (Util2.GetDoble(valor, out doble))
                                    dpropietario._superficie = doble;
                                break;
                        }
                    }
                }
                return dpropietario;
            }
            return null;
        }
        #endregion
    }
}
