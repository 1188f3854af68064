/*
 * Carries the measurements for one LUSU check: eighteen numeric values (sixteen doubles and two
 * ints), a list of ItemNivelPC surfaces and a list of CapaDibujo layers. Values are set through
 * plain properties or read from XML with FromXmlNode. ToXmlNode and ToJSONDictionary write them
 * back under the same tag and key names that FromXmlNode reads. Clone copies every value and
 * clones the surfaces, but shares the layer objects with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Esta clase guarda parametros obtenidos en la exportación de un archivo DWG
    /// para los fines de LUSU, debe guardar su información en XML
    /// </summary>
    [Serializable]
    public class LUSUParams : IJson, ICloneable
    {
        /// <summary>
        /// Each numeric field below has a public property of the same name, and a tag or key of the
        /// same name in ToXmlNode, FromXmlNode and ToJSONDictionary; it is also copied in Clone.
        /// Adding a value means updating all four methods.
        /// </summary>
        private double _areaLoteEdificable;
        private double _anchoVia;
        private double _frenteLote;
        private double _areaMaxEdificada;
        private double _areaTotalConstruida;
        private int _alturaMaxFachada;
        private double _AMCTorre;
        private double _AMCZocalo;
        private double _AMCSemisotano;
        private double _AMCSotano;
        private double _RMEFrontal;
        private double _RMEFondo;
        private double _RMELateral1;
        private double _RMELateral2;
        private int _numMinParqueos;
        private double _supVoladizoVia;
        private double _areaMinVerde;
        private double _voladizoSobreVia;

        /// <summary>
        /// Created in the constructor and never set to null elsewhere, so ToXmlNode always writes a
        /// ListaSuperficies element, empty when no surfaces were added. The field and property are
        /// spelled ListaSupeficies, while the XML and JSON name is ListaSuperficies.
        /// </summary>
        private List<ItemNivelPC> _listaSupeficies;

        public const string NOMBRE_CLASE = "LUSUParams";

        public const string ATTKEY_TIPOAC = "TipoAreaComplem";

        #region Constructor

        public LUSUParams()
        {
            _listaSupeficies = new List<ItemNivelPC>();
        }
        #endregion

        #region Propiedades

        public double AreaLoteEdificable
        {
            get { return _areaLoteEdificable; }
            set { _areaLoteEdificable = value; }
        }

        public double AnchoVia
        {
            get { return _anchoVia; }
            set { _anchoVia = value; }
        }

        public double FrenteLote
        {
            get { return _frenteLote; }
            set { _frenteLote = value; }
        }

        public double AreaMaxEdificada
        {
            get { return _areaMaxEdificada; }
            set { _areaMaxEdificada = value; }
        }

        public double AreaTotalConstruida
        {
            get { return _areaTotalConstruida; }
            set { _areaTotalConstruida = value; }
        }

        public int AlturaMaxFachada
        {
            get { return _alturaMaxFachada; }
            set { _alturaMaxFachada = value; }
        }

        public double AMCTorre
        {
            get { return _AMCTorre; }
            set { _AMCTorre = value; }
        }

        public double AMCZocalo
        {
            get { return _AMCZocalo; }
            set { _AMCZocalo = value; }
        }
        
        public double AMCSemisotano
        {
            get { return _AMCSemisotano; }
            set { _AMCSemisotano = value; }
        }

        public double AMCSotano
        {
            get { return _AMCSotano; }
            set { _AMCSotano = value; }
        }

        public double RMEFrontal
        {
            get { return _RMEFrontal; }
            set { _RMEFrontal = value; }
        }

        public double RMEFondo
        {
            get { return _RMEFondo; }
            set { _RMEFondo = value; }
        }

        public double RMELateral1
        {
            get { return _RMELateral1; }
            set { _RMELateral1 = value; }
        }
        
        public double RMELateral2
        {
            get { return _RMELateral2; }
            set { _RMELateral2 = value; }
        }

        /// <summary>
        /// Read-only: the list can be changed through the returned reference or AddItem, but the
        /// list itself cannot be replaced.
        /// </summary>
        public List<ItemNivelPC> ListaSupeficies
        {
            get { return _listaSupeficies; }
        }

        public int NumMinParqueos
        {
            get { return _numMinParqueos; }
            set { _numMinParqueos = value; }
        }

        public double SupVoladizoVia
        {
            get { return _supVoladizoVia; }
            set { _supVoladizoVia = value; }
        }

        public double AreaMinVerde
        {
            get { return _areaMinVerde; }
            set { _areaMinVerde = value; }
        }

        public double VoladizoSobreVia
        {
            get { return _voladizoSobreVia; }
            set { _voladizoSobreVia = value; }
        }
        #endregion

        #region Lista superficies

        /// <summary>
        /// Accepts null items, unlike the LUSUCartilla adders; Clone skips them when copying.
        /// </summary>
        public void AddItem(ItemNivelPC itm)
        {
            if (_listaSupeficies == null)
                _listaSupeficies = new List<ItemNivelPC>();

            _listaSupeficies.Add(itm);
        }
        #endregion

        #region Lista capas

        /// <summary>
        /// Starts null, unlike the surface list, and can be replaced or set to null through
        /// ListaCapas. It is written to XML and JSON only when it is not null.
        /// </summary>
        private List<CapaDibujo> _listaCapas;
        public List<CapaDibujo> ListaCapas
        {
            get { return _listaCapas; }
            set { _listaCapas = value; }
        }

        /// <summary>
        /// Creates the layer list on first use; a null capa is accepted.
        /// </summary>
        public void AddCapa(CapaDibujo capa)
        {
            if (_listaCapas == null)
                _listaCapas = new List<CapaDibujo>();

            _listaCapas.Add(capa);
        }

        #endregion

    #region IMPORTAR/EXPORTAR

        /// <summary>
        /// Convierte desde un nodo XML a objeto 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static LUSUParams FromXmlNode(XmlNode node)
        {
            LUSUParams par = null;
            XmlElement elem = node as XmlElement;

            // Only an element with local name NOMBRE_CLASE is read; anything else returns null.
            if (elem != null && elem.LocalName == NOMBRE_CLASE)
            {
                par = new LUSUParams();
                foreach (XmlNode field in elem.ChildNodes)
                {
                    XmlElement felem = field as XmlElement;

                    if (felem != null)
                    {
                        // Every child's text is parsed both as a double and as an int before the
                        // tag is known, and each case takes the result that matches its field
                        // type. AlturaMaxFachada and NumMinParqueos take the integer, and all
                        // others take the double. What a field receives for text that does not
                        // parse depends on Util2.GetDoble and Util2.GetEntero.
                        string value = Util2.GetTextValue(felem);
                        int ivalue;
                        double dvalue;
                        Util2.GetDoble(value, out dvalue);
                        Util2.GetEntero(value, out ivalue);

                        // Unknown tags are ignored, and a tag that is absent leaves its field at
                        // the default zero of a new instance.
                        switch (felem.LocalName)
                        {
                            #region Atributos/Params
                            case "AreaLoteEdificable":
                                par._areaLoteEdificable = dvalue;
                                break;
                            case "AnchoVia":
                                par._anchoVia = dvalue;
                                break;
                            case "FrenteLote":
                                par._frenteLote = dvalue;
                                break;
                            case "AreaMaxEdificada":
                                par._areaMaxEdificada = dvalue;
                                break;
                            case "AreaTotalConstruida":
                                par._areaTotalConstruida = dvalue;
                                break;
                            case "AlturaMaxFachada":
                                par._alturaMaxFachada = ivalue;
                                break;
                            case "AMCTorre":
                                par._AMCTorre = dvalue;
                                break;
                            case "AMCZocalo":
                                par._AMCZocalo = dvalue;
                                break;
                            case "AMCSemisotano":
                                par._AMCSemisotano = dvalue;
                                break;
                            case "AMCSotano":
                                par._AMCSotano = dvalue;
                                break;
                            case "RMEFrontal":
                                par._RMEFrontal = dvalue;
                                break;
                            case "RMEFondo":
                                par._RMEFondo = dvalue;
                                break;
                            case "RMELateral1":
                                par._RMELateral1 = dvalue;
                                break;
                            case "RMELateral2":
                                par._RMELateral2 = dvalue;
                                break;
                            case "NumMinParqueos":
                                par._numMinParqueos = ivalue;
                                break;
                            case "SupVoladizoVia":
                                par._supVoladizoVia = dvalue;
                                break;
                            case "AreaMinVerde":
                                par._areaMinVerde = dvalue;
                                break;
                            case "VoladizoSobreVia":
                                par._voladizoSobreVia = dvalue;
                                break;
                            #endregion

                            // Each child element is parsed as an ItemNivelPC whatever its name,
                            // and null results are skipped. Items are appended to the list the
                            // constructor created, so repeated ListaSuperficies tags accumulate.
                            case "ListaSuperficies":
                                foreach (XmlNode nd in felem.ChildNodes)
                                {
                                    XmlElement ellis = nd as XmlElement;
                                    if (ellis != null)
                                    {
                                        ItemNivelPC inp = ItemNivelPC.FromXmlNode(ellis);
                                        if (inp != null)
                                            par.AddItem(inp);
                                    }
                                }
                                break;
                            // Layers follow the same rule, but their list is created only when the
                            // first layer is added. An empty or missing ListaCapas element
                            // therefore leaves ListaCapas null.
                            case "ListaCapas":
                                foreach (XmlNode nd in felem.ChildNodes)
                                {
                                    XmlElement ellis = nd as XmlElement;
                                    if (ellis != null)
                                    {
                                        CapaDibujo capa = CapaDibujo.FromXmlNode(ellis);
                                        if (capa != null)
                                            par.AddCapa(capa);
                                    }
                                }
                                break;
                        }
                        
                    }
                }

            }
            return par;
        }
        #endregion

        #region IJSON y IXML implementation

        /// <summary>
        /// Retorna un elemento XML siguiendo los nombres de las propiedades
        /// </summary>
        /// <param name="xdoc"></param>
        /// <param name="ns"></param>
        /// <returns></returns>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            // Elements are written in a fixed order, and every number, the two integers included,
            // is formatted through Util2.NFI rather than the current culture. The tag names match
            // the cases FromXmlNode reads, so it can read the element back.
            XmlElement xroot = xdoc.CreateElement(NOMBRE_CLASE, ns);
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AreaLoteEdificable", _areaLoteEdificable.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AnchoVia", _anchoVia.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "FrenteLote", _frenteLote.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AreaMaxEdificada", _areaMaxEdificada.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AreaTotalConstruida", _areaTotalConstruida.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AlturaMaxFachada", _alturaMaxFachada.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AMCTorre", _AMCTorre.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AMCZocalo", _AMCZocalo.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AMCSemisotano", _AMCSemisotano.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AMCSotano", _AMCSotano.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "RMEFrontal", _RMEFrontal.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "RMEFondo", _RMEFondo.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "RMELateral1", _RMELateral1.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "RMELateral2", _RMELateral2.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "NumMinParqueos", _numMinParqueos.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "SupVoladizoVia", _supVoladizoVia.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "AreaMinVerde", _areaMinVerde.ToString(Util2.NFI)));
            xroot.AppendChild(Util2.MakeXElement(xdoc, ns,
                "VoladizoSobreVia", _voladizoSobreVia.ToString(Util2.NFI)));

            // Always true after construction, so an empty surface list is still written as an
            // element.
            if (_listaSupeficies != null)
            {
                xroot.AppendChild(Util2.MakeListaXElement(xdoc, ns,
                    "ListaSuperficies", _listaSupeficies.ToArray()));
            }

            // Layers are written only when the list exists, consistent with FromXmlNode leaving
            // ListaCapas null when no layers were read.
            if (_listaCapas != null)
            {
                xroot.AppendChild(Util2.MakeListaXElement(xdoc, ns,
                    "ListaCapas", _listaCapas.ToArray()));
            }
            return xroot;
        }

        /// <summary>
        /// Retorna un diccionario siguiendo los nombres de las propiedades dentro un formato JSON
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> ToJSONDictionary()
        {
            // The keys are fixed and distinct, so Dictionary.Add does not throw here. "$Name"
            // carries the class name, and the list entries use "object:"-prefixed keys whose
            // values are already JSON text from Util2.ArrayIJsonToJsonString.
            Dictionary<string, string> dictionaryProperty = new Dictionary<string, string>();
            dictionaryProperty.Add("$Name", NOMBRE_CLASE);
            dictionaryProperty.Add("AreaLoteEdificable", _areaLoteEdificable.ToString(Util2.NFI));
            dictionaryProperty.Add("AnchoVia", _anchoVia.ToString(Util2.NFI));
            dictionaryProperty.Add("FrenteLote", _frenteLote.ToString(Util2.NFI));
            dictionaryProperty.Add("AreaMaxEdificada", _areaMaxEdificada.ToString(Util2.NFI));
            dictionaryProperty.Add("AreaTotalConstruida", _areaTotalConstruida.ToString(Util2.NFI));
            dictionaryProperty.Add("AlturaMaxFachada", _alturaMaxFachada.ToString(Util2.NFI));
            dictionaryProperty.Add("AMCTorre", _AMCTorre.ToString(Util2.NFI));
            dictionaryProperty.Add("AMCZocalo", _AMCZocalo.ToString(Util2.NFI));
            dictionaryProperty.Add("AMCSemisotano", _AMCSemisotano.ToString(Util2.NFI));
            dictionaryProperty.Add("AMCSotano", _AMCSotano.ToString(Util2.NFI));
            dictionaryProperty.Add("RMEFrontal", _RMEFrontal.ToString(Util2.NFI));
            dictionaryProperty.Add("RMEFondo", _RMEFondo.ToString(Util2.NFI));
            dictionaryProperty.Add("RMELateral1", _RMELateral1.ToString(Util2.NFI));
            dictionaryProperty.Add("RMELateral2", _RMELateral2.ToString(Util2.NFI));
            dictionaryProperty.Add("NumMinParqueos", _numMinParqueos.ToString(Util2.NFI));
            dictionaryProperty.Add("SupVoladizoVia", _supVoladizoVia.ToString(Util2.NFI));
            dictionaryProperty.Add("AreaMinVerde", _areaMinVerde.ToString(Util2.NFI));
            dictionaryProperty.Add("VoladizoSobreVia", _voladizoSobreVia.ToString(Util2.NFI));
            if (_listaSupeficies != null)
            {
                dictionaryProperty.Add("object:ListaSuperficies", Util2.ArrayIJsonToJsonString(_listaSupeficies.ToArray()));
            }
            if (_listaCapas != null)
            {
                dictionaryProperty.Add("object:ListaCapas", Util2.ArrayIJsonToJsonString(_listaCapas.ToArray()));
            }

            return dictionaryProperty;
        }

        /// <summary>
        /// Genera un texto JSON en base a los datos de esta instancia.
        /// </summary>
        /// <returns></returns>
        public string ToJSONString()
        {
            // Serialization goes through ToJSONDictionary, so any key added there appears in this
            // text.
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion

        #region Cloneable

        /// <summary>
        /// Copies all numeric fields and clones the surfaces one by one through ItemNivelPC.Clone,
        /// skipping null items. Layers are added by reference, so the copy and the source share the
        /// same CapaDibujo objects.
        /// </summary>
        public object Clone()
        {
            LUSUParams par = new LUSUParams();

            par._areaLoteEdificable = this._areaLoteEdificable;
            par._anchoVia = this._anchoVia;
            par._frenteLote = this._frenteLote;
            par._areaMaxEdificada = this._areaMaxEdificada;
            par._areaTotalConstruida = this._areaTotalConstruida;
            par._alturaMaxFachada = this._alturaMaxFachada;
            par._AMCTorre = this._AMCTorre;
            par._AMCZocalo = this._AMCZocalo;
            par._AMCSemisotano = this._AMCSemisotano;
            par._AMCSotano = this._AMCSotano;
            par._RMEFrontal = this._RMEFrontal;
            par._RMEFondo = this._RMEFondo;
            par._RMELateral1 = this._RMELateral1;
            par._RMELateral2 = this._RMELateral2;
            par._numMinParqueos = this._numMinParqueos;
            par._supVoladizoVia = this._supVoladizoVia;
            par._areaMinVerde = this._areaMinVerde;
            par._voladizoSobreVia = this._voladizoSobreVia;

            if (_listaSupeficies != null)
            {
                foreach (var item in _listaSupeficies)
                {
                    if (item != null)
                        par.AddItem(item.Clone() as ItemNivelPC);
                }
            }

            // The copy's layer list stays null when the source list is null, empty or holds only
            // null entries.
            if (_listaCapas != null)
            {
                foreach (var item in _listaCapas)
                {
                    if (item != null)
                        par.AddCapa(item);
                }
            }
            return par;
        }
        #endregion
    }
}
