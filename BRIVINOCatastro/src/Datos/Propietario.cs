/*
 * Models the owner of a property and the street address of the property. Both can be turned into
 * XML elements, into string dictionaries and JSON text through IJson, rebuilt from XML, cloned,
 * and checked for missing data. The XML writers and readers use the same element names, with enums
 * stored as integers, so a written node reads back into an equal object. Each BuscarErrores method
 * appends messages to a StringBuilder supplied by the caller and returns how many it added, so
 * several sections can share one message buffer. Fields marked OptionalField get defaults in an
 * OnDeserializing handler, so serialized streams without those fields still load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Every string property reads through a null check and returns "" instead of null, but
    /// ToXmlNode and ToJSONDictionary read the raw fields, so an unset name reaches Util2 as null.
    /// </summary>
    [Serializable()]
    public class Propietario : IJson
    {
        #region CAMPOS

        private string _apPaterno;
        private string _apMaterno;
        private string _nombres;
        private double _porcentaje;
        TipoDocumentoIdentidad _tipoDoc;
        private string _nroDocumento;
        private string _lugarExp;
        private string _pmc;

        /// <summary>
        /// These fields carry OptionalField, so a stream without them still deserializes;
        /// SetOptionalFieldDefaults supplies their values in that case.
        /// </summary>
        [OptionalField]
        private string _idZona;
        [OptionalField]
        private string _direccion;
        [OptionalField]
        private DateTime _fechaNacimiento;
        [OptionalField]
        private string _apCasada;
        [OptionalField]
        private string _razonSocial;

        #endregion

        #region CONSTRUCTORES

        /// <summary>
        /// Leaves every field at its CLR default: null strings, zero percentage,
        /// TipoDocumentoIdentidad.Ninguno and default(DateTime). FromXmlNode starts from this
        /// state.
        /// </summary>
        public Propietario() {}

        public Propietario(string paterno, string materno, string nombres, double porcentaje,
            TipoDocumentoIdentidad tipodoc, string nrodocumento, string lugarexpedido )
        {
            _apPaterno = paterno;
            _apMaterno = materno;
            _nombres = nombres;
            _porcentaje = porcentaje;
            _tipoDoc = tipodoc;
            _nroDocumento = nrodocumento;
            _lugarExp = lugarexpedido;
        }

        /// <summary>
        /// Chains to the seven-argument constructor. PMC, married surname and company name stay
        /// null until they are set separately.
        /// </summary>
        public Propietario(string paterno, string materno, string nombres, double porcentaje,
            TipoDocumentoIdentidad tipodoc, string nrodocumento, string lugarexpedido,
            string idzona, string direccion, DateTime fechanacimiento)
            : this( paterno, materno, nombres, porcentaje, tipodoc, nrodocumento, lugarexpedido)
        {
            _idZona = idzona;
            _direccion = direccion;
            _fechaNacimiento = fechanacimiento;
        }

        #endregion

        #region PROPIEDADES

        [DisplayName("Apellido Paterno")]
        public string Paterno
        {
            get { return _apPaterno ?? string.Empty; }
            set { _apPaterno = value; }
        }

        [DisplayName("Apellido Materno")]
        public string Materno
        {
            get { return _apMaterno ?? string.Empty; }
            set { _apMaterno = value; }
        }

        [DisplayName("Apellido Casada")]
        public string ApellidoCasada
        {
            get { return _apCasada ?? string.Empty; }
            set { _apCasada = value; }
        }

        [DisplayName("Nombres")]
        public string Nombres
        {
            get { return _nombres ?? string.Empty; }
            set { _nombres = value; }
        }

        [DisplayName("Razon Social")]
        public string RazonSocial
        {
            get { return _razonSocial ?? string.Empty; }
            set { _razonSocial = value; }
        }

        [DisplayName("Porcentaje Participación")]
        public double Porcentaje
        {
            get { return _porcentaje; }
            set { _porcentaje = value; }
        }

        [DisplayName("Tipo de Documento")]
        public TipoDocumentoIdentidad TipoDocumento
        {
            get { return _tipoDoc; }
            set { _tipoDoc = value; }
        }

        [DisplayName("Número de Documento")]
        public string NumeroDocumento
        {
            get { return _nroDocumento ?? string.Empty; }
            set { _nroDocumento = value; }
        }

        [DisplayName("Lugar Expedido")]
        public string LugarExpedido
        {
            get { return _lugarExp ?? string.Empty; }
            set { _lugarExp = value; }
        }

        [DisplayName("Padrón Mcpal. Constribuyente")]
        public string PMC
        {
            get { return _pmc ?? string.Empty; }
            set { _pmc = value; }
        }

        [Browsable(false)]
        public string IdZona
        {
            // An unset zone reads as "000" rather than "", which matches the default that
            // SetOptionalFieldDefaults writes during deserialization.
            get { return _idZona ?? "000"; }
            set { _idZona = value; }
        }

        [Browsable(false)]
        public string Direccion
        {
            get { return _direccion ?? string.Empty; }
            set { _direccion = value; }
        }

        [Browsable(false)]
        public DateTime FechaNacimiento
        {
            get { return _fechaNacimiento; }
            set { _fechaNacimiento = value; }
        }

        #endregion

        #region METODOS

        /// <summary>
        /// Counts missing or invalid owner data, adding one line to mensajes for each problem
        /// found. The names are trimmed first, so a value of only spaces counts as empty. Example:
        /// a CI owner with surnames filled in, blank Nombres, 0 percent and a document number
        /// returns 2.
        /// </summary>
        public int BuscarErrores(StringBuilder mensajes)
        {
            int result = 0;
            string apPaterno = _apPaterno ?? string.Empty;
            string apMaterno = _apMaterno ?? string.Empty;
            string nombres = _nombres ?? string.Empty;
            apPaterno = apPaterno.Trim();
            apMaterno = apMaterno.Trim();
            nombres = nombres.Trim();

            // For RUC and NIT holders the company name is expected in the Paterno field, and the
            // other two name fields must be blank. For example, RUC with Paterno "X" and Nombres
            // "Y" yields 1 error.
            if (this._tipoDoc == TipoDocumentoIdentidad.RUC || this._tipoDoc == TipoDocumentoIdentidad.NIT)
            {
                if (apPaterno == string.Empty)
                {
                    result++;
                    mensajes.AppendLine("Secc 1: No se ha especificado la 'RAZON SOCIAL' ó el 'NOMBRE DE EMPRESA'.");
                }
                if (apMaterno != string.Empty)
                {
                    result++;
                    mensajes.AppendLine("Secc 1: Especifique la RAZON SOCIAL o NOMBRE DE EMPRESA la casilla 'AP. PATERNO'.");
                }
                if (nombres != string.Empty)
                {
                    result++;
                    mensajes.AppendLine("Secc 1: Especifique la RAZON SOCIAL o NOMBRE DE EMPRESA la casilla 'AP. PATERNO'.");
                }
            }
            else
            {
                if (apPaterno == string.Empty)
                {
                    result++;
                    mensajes.AppendLine("Secc 1: No se ha especificado el 'APELLIDO PATERNO' del propietario.");
                }
                if (apMaterno == string.Empty)
                {
                    result++;
                    mensajes.AppendLine("Secc 1: No se ha especificado el 'APELLIDO MATERNO' del propietario.");
                }
                if (nombres == string.Empty)
                {
                    result++;
                    mensajes.AppendLine("Secc 1: No se ha especificado el 'NOMBRE(S)' del propietario.");
                }
            }
            // An exact 0 counts as missing. The upper bound is checked separately below, so a
            // value such as 150 passes this test and then fails that one.
            if (_porcentaje == 0)
            {
                result++;
                mensajes.AppendLine("Secc 1: No se ha especificado el porcentaje de participación propietaria.");
            }
            // SinEspecificar and Ninguno both count as no document type.
            if (_tipoDoc == TipoDocumentoIdentidad.SinEspecificar || _tipoDoc == TipoDocumentoIdentidad.Ninguno)
            {
                result++;
                mensajes.AppendLine("Secc 1: No se ha especificado el tipo de documento.");
            }
            if ((_nroDocumento ?? string.Empty).Trim() == string.Empty)
            {
                result++;
                mensajes.AppendLine("Secc 1: No se ha especificado el número de documento.");
            }
            if (_porcentaje > 100)
            {
                result++;
                mensajes.AppendLine("Secc 1: El porcentaje de participación propietaria no puede ser mayor a 100%.");
            }
            return result;
        }

        /// <summary>
        /// Returns six display strings read through the properties, so null fields appear as "".
        /// Porcentaje is formatted with the current culture, not with Util2.NFI.
        /// </summary>
        public string[] ToArrayString()
        {
            List<string> datos = new List<string>();
            datos.Add(Paterno);
            datos.Add(Materno);
            datos.Add(Nombres);
            datos.Add(Porcentaje.ToString());
            datos.Add(TipoDocumento.ToString());
            // Document number and place of issue share one cell. An empty place still leaves the
            // separating space, for example "12345 ".
            datos.Add(NumeroDocumento + " " + LugarExpedido);
            return datos.ToArray();
        }

        /// <summary>
        /// Field-by-field copy. The ten-argument constructor covers ten fields, and the three
        /// fields it lacks are assigned afterwards, so a new field must be added here as well.
        /// </summary>
        public Propietario Clone()
        {
            Propietario propietario = new Propietario(_apPaterno, _apMaterno, _nombres, _porcentaje,
                _tipoDoc, _nroDocumento, _lugarExp, _idZona, _direccion, _fechaNacimiento);
            propietario._pmc = this._pmc;
            propietario._apCasada = this._apCasada;
            propietario._razonSocial = this._razonSocial;
            return propietario;
        }

        /// <summary>
        /// Genera un elemento XML (XmlNode) que representa al propietario.
        /// </summary>
        /// <param name="xdoc">Documento XML en el que se creará el elemento XmlNode</param>
        /// <returns>Elemento XmlNode</returns>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            // Writes thirteen child elements from the raw fields. Percentage uses Util2.NFI and
            // the document type is its integer value, both so that FromXmlNode can parse them
            // back.
            XmlElement propietario = xdoc.CreateElement("Propietario", ns);
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "Paterno", _apPaterno));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "Materno", _apMaterno));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "Nombres", _nombres));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "Porcentaje", Convert.ToString(_porcentaje, Util2.NFI)));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "NroDocumento", _nroDocumento));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "TipoDocumento", ((int)_tipoDoc).ToString()));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "LugarExpedido", _lugarExp));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "PMC", _pmc));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "IdZona", _idZona));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "Direccion", _direccion));
            propietario.AppendChild(Util2.MakeXDateTime(xdoc, ns, "FechaNacimiento", _fechaNacimiento));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "ApellidoCasada", _apCasada));
            propietario.AppendChild(Util2.MakeXElement(xdoc, ns, "RazonSocial", _razonSocial));
            return propietario;
        }

        /// <summary>
        /// Keys match the XML element names, with an extra "$Name" entry naming the type. Values
        /// are the raw fields, so an unset name is stored as a null value.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("$Name", "Propietario");
            dict.Add("Paterno", _apPaterno);
            dict.Add("Materno", _apMaterno);
            dict.Add("Nombres", _nombres);
            dict.Add("Porcentaje", Convert.ToString(_porcentaje, Util2.NFI));
            dict.Add("NroDocumento", _nroDocumento);
            dict.Add("TipoDocumento", ((int)_tipoDoc).ToString());
            dict.Add("LugarExpedido", _lugarExp);
            dict.Add("PMC", _pmc);
            dict.Add("IdZona", _idZona);
            dict.Add("Direccion", _direccion);
            // The birth date is formatted with Util2.DTFI, so the text does not depend on the
            // machine culture.
            dict.Add("FechaNacimiento", _fechaNacimiento.ToString(Util2.DTFI));
            dict.Add("ApellidoCasada", _apCasada);
            dict.Add("RazonSocial", _razonSocial);
            return dict;
        }

        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }

        /// <summary>
        /// Asigna valores por defecto para campos opcionales.<para/>
        /// OnDeserializing
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing]
        public void SetOptionalFieldDefaults(StreamingContext sc)
        {
            // Formatters that honor OnDeserializing call this before the stored values are
            // assigned. Fields present in the stream overwrite these defaults, and fields absent
            // from it keep them.
            _idZona = "000";
            _direccion = "";
            _fechaNacimiento = new DateTime(1900, 1, 1);
            _apCasada = "";
            _razonSocial = "";
        }

        #endregion

        #region METODOS

        /// <summary>
        /// Crea una instancia de tipo Propietario a partir de un elemento de tipo XmlNode 
        /// </summary>
        /// <param name="node">Nodo de tipo XmlElement</param>
        /// <returns>Retorna una instancia de Propietario, o null si no se puede convertir el elemento XML.</returns>
        public static Propietario FromXmlNode(XmlNode node)
        {
            // Returns null when the node is not an element named Propietario; a null node throws
            // on the NodeType access.
            Propietario propietario = null;
            if (node.NodeType == XmlNodeType.Element && node.LocalName == "Propietario")
            {
                propietario = new Propietario();
                XmlElement element = node as XmlElement;//element.LocalName = "Propietario"
                // Children are matched by local name, so their order does not matter. Non-element
                // nodes and unknown names are skipped, and a repeated name keeps its last value.
                foreach (XmlNode childnode in element.ChildNodes) // En este for se actualizan los datos del propietario
                {
                    if (childnode.NodeType == XmlNodeType.Element)
                    {
                        string nodeName = childnode.LocalName;
                        string nodeValue = Util2.GetTextValue(childnode);
                        switch (nodeName)
                        {
                            case "Paterno":
                                propietario._apPaterno = nodeValue;
                                break;
                            case "Materno":
                                propietario._apMaterno = nodeValue;
                                break;
                            case "Nombres":
                                propietario._nombres = nodeValue;
                                break;
                            case "Porcentaje":
                                double dblValue;
                                // If the text does not parse, the percentage keeps its initial 0,
                                // which BuscarErrores then reports as missing.
                                if (Util2.GetDoble(nodeValue, out dblValue))
                                    propietario._porcentaje = dblValue;
                                break;
                            case "NroDocumento":
                                propietario._nroDocumento = nodeValue;
                                break;
                            case "TipoDocumento":
                                int intValue;
                                // The cast accepts any integer, so a number outside the defined
                                // members is stored unchanged. Unparsable text leaves Ninguno.
                                if (Util2.GetEntero(nodeValue, out intValue))
                                    propietario._tipoDoc = (TipoDocumentoIdentidad)intValue;
                                break;
                            case "LugarExpedido":
                                propietario._lugarExp = nodeValue;
                                break;
                            case "PMC":
                                propietario._pmc = nodeValue;
                                break;
                            case "IdZona":
                                propietario._idZona = nodeValue;
                                break;
                            case "Direccion":
                                propietario._direccion = nodeValue;
                                break;
                            case "FechaNacimiento":
                                DateTime dtValue;
                                // Unparsable or absent dates leave default(DateTime), not the
                                // default set by SetOptionalFieldDefaults, because that handler
                                // runs only during deserialization.
                                if (Util2.GetFecha(nodeValue, out dtValue))
                                    propietario._fechaNacimiento = dtValue;
                                break;
                            case "ApellidoCasada":
                                propietario._apCasada = nodeValue;
                                break;
                            case "RazonSocial":
                                propietario._razonSocial = nodeValue;
                                break;
                        }// Termina el switch
                    }// Termina el if
                }// Termina el foreach
            }// Termina el if
            return propietario;
        }

        #endregion
    }// Fin de la clase Propietario

    /// <summary>
    /// Permite crear objetos de tipo <see cref="DireccionPredio"/>
    /// </summary>
    [Serializable()]
    public class DireccionPredio : IJson
    {
        #region CAMPOS

        /// <summary>
        /// Unlike Propietario, these properties return the raw fields, so callers can receive null.
        /// </summary>
        private string _zona;
        private string _sector;
        private TipoVia _tipovia;
        private string _nombrevia;
        private string _numeropuerta;
        private string _edificio;
        private string _bloque;

        /// <summary>
        /// The initializer runs for constructed objects only. Formatter deserialization skips it,
        /// which is why SetOptionalFieldDefaults assigns the same value.
        /// </summary>
        [OptionalField]
        private TipoEdificacion _tipoedificacion = TipoEdificacion.Edificio;

        #endregion

        #region CONSTRUCTORES

        public DireccionPredio() { }

        public DireccionPredio(string zona, TipoVia tipovia,
            string nombrevia, string nropuerta, string edificio)
        {
            _zona = zona;
            _tipovia = tipovia;
            _nombrevia = nombrevia;
            _numeropuerta = nropuerta;
            _edificio = edificio;
        }

        /// <summary>
        /// Chains to the five-argument constructor and adds the block. The sector is not taken by
        /// any constructor.
        /// </summary>
        public DireccionPredio(string zona, TipoVia tipovia,
            string nombrevia, string nropuerta, string edificio,
            string bloque)
            : this(zona, tipovia, nombrevia, nropuerta, edificio)
        {
            _bloque = bloque;
        }

        #endregion

        #region PROPIEDADES

        #region PROPIEDADES DIRECCIONPREDIO

        public string Zona
        {
            get { return _zona; }
            set { _zona = value; }
        }

        public string Sector
        {
            get { return _sector; }
            set { _sector = value; }
        }

        public TipoVia TipologiaVia
        {
            get { return _tipovia; }
            set { _tipovia = value; }
        }

        public string NombreVia
        {
            get { return _nombrevia; }
            set { _nombrevia = value; }
        }

        public string NumeroPuerta
        {
            get { return _numeropuerta; }
            set { _numeropuerta = value; }
        }

        public TipoEdificacion TipoEdificio
        {
            get { return _tipoedificacion; }
            set { _tipoedificacion = value; }
        }

        public string Edificio
        {
            get { return _edificio; }
            set { _edificio = value; }
        }

        public string Bloque
        {
            get { return _bloque; }
            set { _bloque = value; }
        }

        #endregion

        #endregion

        #region METODOS
            
        /// <summary>
        /// Enum-to-string conversion gives the member name, not its Description. For example,
        /// Calle, "Sucre" and "123" give "Calle Sucre Nro. 123", and a null name gives "Calle  Nro.
        /// 123".
        /// </summary>
        public string ToDireccionString()
        {
            return TipologiaVia + " " + NombreVia + " Nro. " + _numeropuerta;
        }

        public string ToViaString()
        {
            return TipologiaVia + " " + NombreVia;
        }

        /// <summary>
        /// Trims the zone and appends the sector only if it is non-blank after trimming. Zone "
        /// Centro " with sector " 4 " gives "Centro, Sector 4". An empty zone with that sector
        /// gives ", Sector 4".
        /// </summary>
        public string ToZonaStrin()
        {
            string result = _zona ?? string.Empty;
            result = result.Trim();
            if (_sector != null)
            {
                string strSect = _sector.Trim();
                if (strSect != string.Empty)
                {
                    result += ", Sector " + strSect;
                }
            }
            return result;
        }

        /// <summary>
        ///  Busca errores en los campos de la dirección.
        /// </summary>
        /// <param name="sb">StringBuilder que se usa para guardar los mensajes de error.</param>
        /// <param name="tiporeg">Tipo de registro predial</param>
        /// <returns>Número de errores encontrados.</returns>
        public int BuscarErrores(StringBuilder sb, TipoRegistroPredio tiporeg)
        {
            // Zone, street name and door number are always required. Sector, block and road type
            // are never checked.
            int errores = 0;
            string tmp = _zona ?? string.Empty;
            if (tmp.Trim() == string.Empty)
            {
                errores++;
                sb.AppendLine("Secc. 6: No se ha especificado el nombre de la zona.");
            }

            tmp = _nombrevia ?? string.Empty;
            if (tmp.Trim() == string.Empty)
            {
                errores++;
                sb.AppendLine("Secc. 6: No se ha especificado el Nombre de la Via.");
            }

            tmp = _numeropuerta ?? string.Empty;
            if (tmp.Trim() == string.Empty)
            {
                errores++;
                sb.AppendLine("Secc. 6: No se ha especificado el número de puerta.");
            }

            // The building name is required only for PH matrix and PH unit records, so the count
            // for the same address depends on tiporeg.
            if (tiporeg == TipoRegistroPredio.MatrizPH || 
                tiporeg == TipoRegistroPredio.PropiedadHorizontal)
            {
                tmp = _edificio ?? string.Empty;
                if (tmp.Trim() == string.Empty)
                {
                    errores++;
                    sb.AppendLine("Secc. 6: No se ha especificado el nombre del Edificio.");
                }
            }
            return errores;
        }

        /// <summary>
        /// The six-argument constructor sets six fields; sector and building type are copied
        /// afterwards, and the copied building type replaces the initializer's value.
        /// </summary>
        public DireccionPredio Clone()
        {
            DireccionPredio d = new DireccionPredio(_zona, _tipovia, _nombrevia, _numeropuerta, _edificio, _bloque);
            d._sector = _sector;
            d._tipoedificacion = _tipoedificacion;

            return d;
        }

        /// <summary>
        /// Overwrites every field of the target with this object's values. A null target throws on
        /// the first assignment.
        /// </summary>
        public void CopyTo(DireccionPredio direccion)
        {
            direccion._zona = _zona;
            direccion._sector = _sector;
            direccion._tipovia = _tipovia;
            direccion._nombrevia = _nombrevia;
            direccion._numeropuerta = _numeropuerta;
            direccion._tipoedificacion = _tipoedificacion;
            direccion._edificio = _edificio;
            direccion._bloque = _bloque;
        }

        /// <summary>
        /// Asigna valores por defecto para campos opcionales.<para/>
        /// OnDeserializing
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing]
        public void SetOptionalFieldDefaults(StreamingContext sc)
        {
            // Formatters that honor OnDeserializing call this before stored values are applied. A
            // stream without the field therefore keeps Edificio, the same value new objects get.
            _tipoedificacion = TipoEdificacion.Edificio;
        }

        /// <summary>
        /// Collects the eight values in a dictionary under the same names FromXmlNode matches, then
        /// writes one child element per entry, each holding a text node with its value. Enums are
        /// stored as integers.
        /// </summary>
        public XmlNode ToXmlNode(System.Xml.XmlDocument xmldoc, string ns)
        {
            Dictionary<string, string> datos = new Dictionary<string, string>();
            datos.Add("Zona", _zona);
            datos.Add("Sector", _sector);
            datos.Add("TipoVia", ((int)_tipovia).ToString());
            datos.Add("NombreVia", _nombrevia);
            datos.Add("NroPuerta", _numeropuerta);
            datos.Add("TipoEdificacion", ((int)_tipoedificacion).ToString());
            datos.Add("Edificio", _edificio);
            datos.Add("Bloque", _bloque);
            XmlElement direccion = xmldoc.CreateElement("DireccionPredio", ns);
            // Each key becomes a child element in the given namespace, with its value as the only
            // text content.
            foreach (string key in datos.Keys)
            {
                XmlElement hijo = xmldoc.CreateElement(key, ns);
                hijo.AppendChild(xmldoc.CreateTextNode(datos[key]));
                direccion.AppendChild(hijo);
            }
            return direccion;
        }

        /// <summary>
        /// Returns null when the node is not an element named DireccionPredio. Other children and
        /// unknown names are ignored, and a repeated name keeps its last value.
        /// </summary>
        public static DireccionPredio FromXmlNode(XmlNode node)
        {
            DireccionPredio direccion = null;
            // The new object runs the field initializer, so a missing or unparsable
            // TipoEdificacion element leaves Edificio in place.
            if (node.NodeType == XmlNodeType.Element && node.LocalName == "DireccionPredio")
            {
                direccion = new DireccionPredio();
                XmlElement element = node as XmlElement;
                string nodeName, nodeValue;
                int intValue;
                foreach (XmlNode childnode in element.ChildNodes)
                {
                    if (childnode.NodeType == XmlNodeType.Element)
                    {
                        nodeName = childnode.LocalName;
                        nodeValue = Util2.GetTextValue(childnode);
                        switch (nodeName)
                        {
                            case "Zona":
                                direccion._zona = nodeValue;
                                break;
                            case "Sector":
                                direccion._sector = nodeValue;
                                break;
                            case "TipoVia":
                                // An unparsable value keeps the previous road type. For a new
                                // object that is 0, TipoVia.Ninguno (no road type).
                                if (Util2.GetEntero(nodeValue, out intValue))
                                    direccion._tipovia = (TipoVia)intValue;
                                break;
                            case "NombreVia":
                                direccion._nombrevia = nodeValue;
                                break;
                            case "NroPuerta":
                                direccion._numeropuerta = nodeValue;
                                break;
                            case "TipoEdificacion":
                                if (Util2.GetEntero(nodeValue, out intValue))
                                    direccion._tipoedificacion = (TipoEdificacion)intValue;
                                break;
                            case "Edificio":
                                direccion._edificio = nodeValue;
                                break;
                            case "Bloque":
                                direccion._bloque = nodeValue;
                                break;
                        }
                    }
                }// termina el foreach
            }
            return direccion;
        }

        /// <summary>
        /// Uses the same eight keys as ToXmlNode but, unlike Propietario, adds no "$Name" entry.
        /// Null fields are stored as null values.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> datos = new Dictionary<string, string>();
            datos.Add("Zona", _zona);
            datos.Add("Sector", _sector);
            datos.Add("TipoVia", ((int)_tipovia).ToString());
            datos.Add("NombreVia", _nombrevia);
            datos.Add("NroPuerta", _numeropuerta);
            datos.Add("TipoEdificacion", ((int)_tipoedificacion).ToString());
            datos.Add("Edificio", _edificio);
            datos.Add("Bloque", _bloque);
            return datos;
        }

        /// <summary>
        /// Hands the dictionary to Util2.DictToJson, so the JSON keys and values are exactly those
        /// of ToJSONDictionary.
        /// </summary>
        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }

        #endregion
        
    }// Fin de la clase DireccionPredio
}
