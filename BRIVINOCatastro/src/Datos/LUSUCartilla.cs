/*
 * Holds the zoning rule set for one LUSU case: a base PCCartilla, an optional plaza cartilla, and
 * four lists of street-width, setback, special-setback and overhang entries, plus the pattern,
 * district and special-cartilla id. FromXmlNode builds instances from XML, and the three
 * ImportarCartilla overloads reach it: the file and stream versions load an XmlDocument and pass
 * it to the document version. Every list is filled through the Add helpers, which create the list
 * on first use. Callers look up the entries for a measured street width with the Find methods,
 * turn a street-width entry into numbers with GetValuesFromCartillaAnchoVia, and can print a
 * summary with DescribirCartilla.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Esta clase representa la configuración de cartilla LUSU
    /// Aqui se seleccionan parametros/restricciones de cartilla PC
    /// para caso LUSU, ademas parametros especiales aplicables en LUSU
    /// </summary>
    [Serializable]
    public class LUSUCartilla : IJson, ICloneable
    {
        /// <summary>
        /// Local name of the XML element that FromXmlNode accepts and ImportarCartilla searches
        /// for, and the class name passed to the Util2 JSON and XML builders. Elements that carry a
        /// different name are not recognised when read.
        /// </summary>
        public const string NOMBRE_CLASE = "LUSUCartilla";

        /// <summary>
        /// El Patron de zonificación
        /// </summary>
        public string Patron { get; set; }

        /// <summary>
        /// Distrito LUSU asociado
        /// </summary>
        public string DistritoLUSU { get; set; }

        /// <summary>
        /// Cartilla especial (cero implica NO especial)
        /// </summary>
        public int IdCartillaEspecial { get; set; }

        #region Cartilla y reglas

        /// <summary>
        /// La cartilla para una zonificación
        /// </summary>
        public PCCartilla Cartilla { get; set; }

        /// <summary>
        /// Cartilla especial para Plazas
        /// </summary>
        public PCCartillaPlaza CartillaPlaza { get; set; }

        /// <summary>
        /// Lista de anchos de vía que cumplen con el ancho de vía, superficie de manzano
        /// y otras restricciones.
        /// </summary>
        public List<PCCartillaAnchoVia> ListaAnchosVia { get; set; }

        /// <summary>
        /// Lista de retiros que cumplen con el ancho de via y otros
        /// </summary>
        public List<PCCartillaRetiro> ListaRetiros { get; set; }

        /// <summary>
        /// Lista de retiros especiales que cumplen con el patron, distrito y otros
        /// </summary>
        public List<PCCartillaRetiroEspecial> ListaRetiroEspecial { get; set; }

        /// <summary>
        /// Lista de voladizos que cumplen con el ancho de via.
        /// </summary>
        public List<PCCartillaVoladizo> ListaVoladizos { get; set; }

        #endregion

        #region Helpers

        /// <summary>
        /// Appends one street-width entry and creates the list on first use, so ListaAnchosVia
        /// stays null until something is actually added. A null argument is ignored, which lets
        /// FromXmlNode and Clone pass parser or cast results straight in.
        /// </summary>
        public void AddCartillaAnchoVia(PCCartillaAnchoVia cart_anchovia)
        {
            if (cart_anchovia == null) return;
            if (ListaAnchosVia == null)
                ListaAnchosVia = new List<Datos.PCCartillaAnchoVia>();

            ListaAnchosVia.Add(cart_anchovia);
        }

        /// <summary>
        /// Same rule as AddCartillaAnchoVia, applied to setbacks: a null argument is ignored and
        /// the list is created lazily.
        /// </summary>
        public void AddCartillaRetiro(PCCartillaRetiro cart_retiro)
        {
            if (cart_retiro == null) return;
            if (ListaRetiros == null)
                ListaRetiros = new List<Datos.PCCartillaRetiro>();

            ListaRetiros.Add(cart_retiro);
        }

        /// <summary>
        /// Same lazy creation and null filtering, applied to the special setbacks.
        /// </summary>
        public void AddCartillaRetiroEspecial(PCCartillaRetiroEspecial cart_retesp)
        {
            if (cart_retesp == null) return;
            if (ListaRetiroEspecial == null)
                ListaRetiroEspecial = new List<Datos.PCCartillaRetiroEspecial>();

            ListaRetiroEspecial.Add(cart_retesp);
        }

        /// <summary>
        /// Same lazy creation and null filtering, applied to the overhang list.
        /// </summary>
        public void AddCartillaVoladizo(PCCartillaVoladizo cart_voladizo)
        {
            if (cart_voladizo == null) return;
            if (ListaVoladizos == null)
                ListaVoladizos = new List<PCCartillaVoladizo>();

            ListaVoladizos.Add(cart_voladizo);
        }
        #endregion

        #region IJSON implementation

        /// <summary>
        /// Retorna un diccionario siguiendo los nombres de las propiedades dentro un formato JSON
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> ToJSONDictionary()
        {
            // Util2.BuildJSONDictionary builds the key/value map from this instance under
            // NOMBRE_CLASE and receives sb. Any text it leaves there is echoed to the console
            // rather than returned to the caller.
            StringBuilder sb = new StringBuilder();
            var dict = Util2.BuildJSONDictionary(this, NOMBRE_CLASE, sb);

            if (sb.Length > 0)
                Console.WriteLine(sb.ToString());

            return dict;
        }

        /// <summary>
        /// Genera un texto JSON en base a los datos de esta instancia.
        /// </summary>
        /// <returns></returns>
        public string ToJSONString()
        {
            // Serializes through ToJSONDictionary, so the console echo there also happens on this
            // path.
            return Util2.DictToJson(ToJSONDictionary());
        }

        /// <summary>
        /// Retorna un elemento XML siguiendo los nombres de las propiedades
        /// </summary>
        /// <param name="xdoc"></param>
        /// <param name="ns"></param>
        /// <returns></returns>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            StringBuilder sb = new StringBuilder();
            // Util2.BuildXmlElem produces the whole element from this instance, named by
            // NOMBRE_CLASE in namespace ns. FromXmlNode expects that same local name when reading.
            var xml = Util2.BuildXmlElem(xdoc, ns, this, NOMBRE_CLASE, null);

            if (sb.Length > 0)
                Console.WriteLine(sb.ToString());

            return xml;
        }
        #endregion

        #region Cloneable

        /// <summary>
        /// Deep copy. Scalar properties are copied directly, while the base cartilla, the plaza
        /// cartilla and every list entry are cloned through their own Clone. Entries go through the
        /// Add helpers, so a source list that is null or empty leaves the copy's list null. An
        /// entry whose Clone result is not of the expected type becomes null through the cast and
        /// is dropped.
        /// </summary>
        public object Clone()
        {
            var obj = new LUSUCartilla()
            {
                Patron = this.Patron,
                DistritoLUSU = this.DistritoLUSU,
                IdCartillaEspecial = this.IdCartillaEspecial
            };

            if (this.Cartilla != null) obj.Cartilla = this.Cartilla.Clone() as PCCartilla;
            if (this.CartillaPlaza != null) obj.CartillaPlaza = this.CartillaPlaza.Clone() as PCCartillaPlaza;
            if (this.ListaAnchosVia != null)
            {
                foreach (var item in this.ListaAnchosVia)
                    obj.AddCartillaAnchoVia(item.Clone() as PCCartillaAnchoVia);
            }
            if (this.ListaRetiros != null)
            {
                foreach (var item in this.ListaRetiros)
                    obj.AddCartillaRetiro(item.Clone() as PCCartillaRetiro);
            }
            if (this.ListaRetiroEspecial != null)
            {
                foreach (var item in this.ListaRetiroEspecial)
                    obj.AddCartillaRetiroEspecial(item.Clone() as PCCartillaRetiroEspecial);
            }

            if (this.ListaVoladizos != null)
            {
                foreach (var item in this.ListaVoladizos)
                    obj.AddCartillaVoladizo(item.Clone() as PCCartillaVoladizo);
            }
            return obj;
        }
        #endregion

        #region accessores

        /// <summary>
        /// Busca dentro de la lista de anchos de vía uno que este en los rangos correctos
        /// </summary>
        /// <param name="anchovia"></param>
        /// <returns></returns>
        public PCCartillaAnchoVia FindCartillaAnchoVia(double anchovia)
        {
            // Returns the first entry, in list order, whose half-open range from limiteMinimo up
            // to but not including limiteMaximo contains anchovia. Overlapping ranges therefore
            // resolve in favour of the earlier entry, and a null list or no match gives null.
            if (this.ListaAnchosVia != null)
            {
                foreach (var item in ListaAnchosVia)
                {
                    // A negative limit means that side is open: the minimum becomes 0 and the
                    // maximum becomes 999. For example, limits -1 and 8 match widths from 0 to
                    // just under 8, and limits 8 and -1 match from 8 to just under 999. With an
                    // open top, a width of 999 or more finds nothing, and a negative width never
                    // matches any entry.
                    int limMin = item.limiteMinimo < 0 ? 0 : item.limiteMinimo;
                    int limMax = item.limiteMaximo < 0 ? 999 : item.limiteMaximo;

                    // The upper bound is exclusive, so a width exactly equal to one entry's
                    // maximum falls to the entry that starts at that value.
                    if ((anchovia >= limMin) && (anchovia < limMax))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Busca detalladamente un ancho de via y devuelve las eficiencias y
        /// coeficientes de la cartilla asociados
        /// </summary>
        /// <param name="pccav"></param>
        /// <returns></returns>
        public bool GetValuesFromCartillaAnchoVia(PCCartillaAnchoVia pccav, double ale,
            out double ame, out int amf, out double amezocalo)
        {
            // All outputs start at zero, so a null entry returns false with zeros. With an entry,
            // ame and amezocalo are its two percentages applied to ale, and amf is copied
            // unchanged. Example: porcentajeALE 80, porcentajeAleZocalo 60 and ale 250 give ame
            // 200 and amezocalo 150. No search is made here; a null result from
            // FindCartillaAnchoVia can be passed in directly and lands in the false branch.
            ame = 0;
            amezocalo = 0;
            amf = 0;

            if (pccav != null)
            {
                // Dividing by 100.0 keeps the arithmetic in floating point even when the
                // percentage is a whole number.
                ame = (pccav.porcentajeALE / 100.0) * ale;
                amf = pccav.alturaMaximaFachada;
                amezocalo = (pccav.porcentajeAleZocalo / 100.0) * ale;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Busca dentro de la lista de voladizos uno que este en los rangos correctos
        /// </summary>
        /// <param name="anchovia"></param>
        /// <returns></returns>
        public PCCartillaVoladizo FindCartillaVoladizo(double anchovia)
        {
            // Same first-match, half-open lookup as FindCartillaAnchoVia, with open sides
            // defaulting to 0 and 999, applied to the overhang list. Keep the bound rules of the
            // two methods in step, so that one width selects consistent entries from both lists.
            if (this.ListaVoladizos != null)
            {
                foreach (var item in ListaVoladizos)
                {
                    int limMin = item.limiteMinimo < 0 ? 0 : item.limiteMinimo;
                    int limMax = item.limiteMaximo < 0 ? 999 : item.limiteMaximo;

                    if ((anchovia >= limMin) && (anchovia < limMax))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        #endregion

        #region IMPORTAR/EXPORTAR

        /// <summary>
        /// Convierte desde un nodo XML a objeto LUSUCartilla
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static LUSUCartilla FromXmlNode(XmlNode node)
        {
            LUSUCartilla cart = null;
            XmlElement elem = node as XmlElement;

            // Anything other than an element whose local name is NOMBRE_CLASE yields null. Only
            // the local name is compared, not the namespace.
            if (elem != null && elem.LocalName == NOMBRE_CLASE)
            {
                cart = new LUSUCartilla();
                // Each child element is one property. Object and list tags are parsed by the
                // element types' own FromXmlNode, and any other tag's text goes to
                // Util2.UpdateObjectPropValue with the tag as the name. Non-element children such
                // as text or comments are skipped.
                foreach (XmlNode field in elem.ChildNodes)
                {
                    XmlElement felem = field as XmlElement;

                    if (felem != null)
                    {
                        // Text is read for every child, even though only the default branch uses
                        // it.
                        string value = Util2.GetTextValue(felem);
                        string tag = felem.LocalName;

                        switch (tag)
                        {
                            case "Cartilla":
                                {
                                    // Only the first PCCartilla child of the wrapper is used. The
                                    // break leaves just this inner loop, and the outer switch
                                    // break follows it. A wrapper with no such child leaves
                                    // Cartilla null, and a repeated Cartilla tag overwrites the
                                    // earlier value.
                                    foreach (XmlNode node1 in felem.ChildNodes)
                                    {
                                        XmlElement elem1 = node1 as XmlElement;
                                        if (elem1 != null && elem1.LocalName == "PCCartilla")
                                        {
                                            cart.Cartilla = PCCartilla.FromXmlNode(elem1);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "CartillaPlaza":
                                {
                                    // Same first-match rule as for Cartilla, applied to the
                                    // PCCartillaPlaza child.
                                    foreach (XmlNode node1 in felem.ChildNodes)
                                    {
                                        XmlElement elem1 = node1 as XmlElement;
                                        if (elem1 != null && elem1.LocalName == "PCCartillaPlaza")
                                        {
                                            cart.CartillaPlaza = PCCartillaPlaza.FromXmlNode(elem1);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "ListaAnchosVia":
                                {
                                    // Every child element is parsed as a street-width entry
                                    // whatever its name, and null parser results are dropped. A
                                    // repeated ListaAnchosVia tag appends to the same list rather
                                    // than replacing it.
                                    foreach (XmlNode node1 in felem.ChildNodes)
                                    {
                                        XmlElement elem1 = node1 as XmlElement;
                                        if (elem1 != null)
                                        {
                                            PCCartillaAnchoVia cav1 = PCCartillaAnchoVia.FromXmlNode(elem1);
                                            if (cav1 != null) cart.AddCartillaAnchoVia(cav1);
                                        }
                                    }
                                }
                                break;
                            case "ListaRetiros":
                                {
                                    foreach (XmlNode node1 in felem.ChildNodes)
                                    {
                                        XmlElement elem1 = node1 as XmlElement;
                                        if (elem1 != null)
                                        {
                                            PCCartillaRetiro cr1 = PCCartillaRetiro.FromXmlNode(elem1);
                                            if (cr1 != null) cart.AddCartillaRetiro(cr1);
                                        }
                                    }
                                }
                                break;
                            case "ListaRetiroEspecial":
                                {
                                    foreach (XmlNode node1 in felem.ChildNodes)
                                    {
                                        XmlElement elem1 = node1 as XmlElement;
                                        if (elem1 != null)
                                        {
                                            PCCartillaRetiroEspecial cr1 = PCCartillaRetiroEspecial.FromXmlNode(elem1);
                                            if (cr1 != null) cart.AddCartillaRetiroEspecial(cr1);
                                        }
                                    }
                                }
                                break;
                            case "ListaVoladizos":
                                {
                                    foreach (XmlNode node1 in felem.ChildNodes)
                                    {
                                        XmlElement elem1 = node1 as XmlElement;
                                        if (elem1 != null)
                                        {
                                            PCCartillaVoladizo v1 = PCCartillaVoladizo.FromXmlNode(elem1);
                                            if (v1 != null) cart.AddCartillaVoladizo(v1);
                                        }
                                    }
                                }
                                break;
                            default:
                                {
                                    // Covers the scalar properties such as Patron, DistritoLUSU
                                    // and IdCartillaEspecial. Converting the text and handling
                                    // unknown tags are left to Util2.
                                    Util2.UpdateObjectPropValue(cart, tag, value);
                                }
                                break;
                        }
                    }
                }

            }
            return cart;
        }

        /// <summary>
        /// Importa los parametros LUSU de un archivo
        /// </summary>
        /// <param name="archivo"></param>
        /// <param name="sbMensajes"></param>
        /// <returns></returns>
        public static LUSUCartilla ImportarCartilla(string archivo, StringBuilder sbMensajes)
        {
            // Any failure to read or parse the file is caught: the exception message is appended
            // to sbMensajes when one is given, and null is returned. Callers must check for null
            // rather than catch exceptions.
            LUSUCartilla cart_lusu = null;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(archivo);

                // The document overload catches and reports its own errors, so the catch below
                // only sees load errors.
                cart_lusu = ImportarCartilla(xdoc, sbMensajes);
            }
            catch (Exception ex)
            {
                cart_lusu = null;
                if (sbMensajes != null)
                    sbMensajes.AppendLine(ex.Message);
            }
            return cart_lusu;
        }

        /// <summary>
        /// Importa los parametros LUSU de un stream
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="sbMensajes"></param>
        /// <returns></returns>
        public static LUSUCartilla ImportarCartilla(System.IO.Stream stream, StringBuilder sbMensajes)
        {
            // Same error handling as the file overload: exceptions become a message in sbMensajes
            // and a null result.
            LUSUCartilla cart_lusu = null;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(stream);

                cart_lusu = ImportarCartilla(xdoc, sbMensajes);
            }
            catch (Exception ex)
            {
                cart_lusu = null;
                if (sbMensajes != null)
                    sbMensajes.AppendLine(ex.Message);
            }
            return cart_lusu;
        }

        /// <summary>
        /// Importa los parametros LUSU de un objeto xml document
        /// </summary>
        /// <param name="docxml"></param>
        /// <param name="sbMensajes"></param>
        /// <returns></returns>
        public static LUSUCartilla ImportarCartilla(XmlDocument docxml, StringBuilder sbMensajes)
        {
            LUSUCartilla cart_lusu = null;
            try
            {
                // The LUSUCartilla element must be a direct child of the document's root element,
                // and the first match wins. Neither the root itself nor deeper descendants are
                // searched, so a document whose root is LUSUCartilla produces the not-found
                // message.
                XmlElement xmlNode = null;
                XmlNodeList nodes = docxml.DocumentElement.ChildNodes;
                foreach (XmlNode item in nodes)
                {
                    XmlElement elem = item as XmlElement;
                    // Comparing the local name means a prefix or namespace on the element does not
                    // affect the match.
                    if (elem != null && item.LocalName == LUSUCartilla.NOMBRE_CLASE)
                    {
                        xmlNode = elem;
                        break;
                    }
                }

                if (xmlNode != null)
                {
                    cart_lusu = LUSUCartilla.FromXmlNode(xmlNode);
                }
                else
                {
                    // A missing element is not treated as an exception: the message is added and
                    // null is returned.
                    if (sbMensajes != null)
                        sbMensajes.AppendLine("El archivo no contenia información sobre cartilla LUSU.");
                }

            }
            catch (Exception ex)
            {
                // This also catches a null docxml or a document without a root element, whose
                // dereference fails above; the message is then reported like any other error.
                cart_lusu = null;
                if (sbMensajes != null)
                    sbMensajes.AppendLine(ex.Message);
            }
            return cart_lusu;
        }

        #endregion

        #region Funciones

        /// <summary>
        /// Escribe un resumen de la cartilla en el stringbuilder suministrado su hay
        /// una instancia encontrada.
        /// </summary>
        /// <param name="sb"></param>
        public static void DescribirCartilla(LUSUCartilla cartilla_lusu, StringBuilder sb)
        {
            // Writes nothing when either argument is null. Sections are written in order: base
            // cartilla, street widths, setbacks, overhangs, each only when present. The plaza
            // cartilla and the special setbacks are not part of the summary.
            if (cartilla_lusu == null) return;

            if (sb == null) return;
            PCCartilla cartilla_pc = cartilla_lusu.Cartilla;
            if (cartilla_pc != null)
            {
                sb.AppendLine("Cartilla : " + cartilla_pc.zona + " " + cartilla_pc.patron +
                    String.Format(" IdCartilla: {0}", cartilla_pc.idPCCartilla));
                sb.AppendLine("ALE: " + cartilla_pc.ALE.ToString());
                var ls = new List<string>();
                // -1 marks an AMC value as absent, so only values above -1 are listed, joined with
                // "; ". Example: AMC 60 and AMCZocalo 70, with the others at -1, give "AMC: Amc
                // 60; Zocalo 70%". Only the Amc entry has no percent sign. The AMC line is written
                // even when every value is absent, and then it ends right after "AMC: ".
                if (cartilla_pc.AMC > -1) ls.Add("Amc " + cartilla_pc.AMC.ToString());
                if (cartilla_pc.AMCSemisotano > -1) ls.Add("Semisotano " + cartilla_pc.AMCSemisotano.ToString() + "%");
                if (cartilla_pc.AMCSotano > -1) ls.Add("Sotano " + cartilla_pc.AMCSotano.ToString() + "%");
                if (cartilla_pc.AMCZocalo > -1) ls.Add("Zocalo " + cartilla_pc.AMCZocalo.ToString() + "%");
                if (cartilla_pc.AMCTorre > -1) ls.Add("Torre " + cartilla_pc.AMCTorre.ToString() + "%");
                sb.AppendLine("AMC: " + String.Join("; ", ls));
                // NMP uses the same -1 marker for absence; otherwise it is shown as one unit per
                // that many square metres of AME.
                if (cartilla_pc.NMP > -1) sb.AppendLine(String.Format("NMP: 1 und. por cada {0} m2 del AME", cartilla_pc.NMP));
            }

            List<PCCartillaAnchoVia> arrAnchoVia = cartilla_lusu.ListaAnchosVia;
            if (arrAnchoVia != null)
            {
                sb.AppendLine("[ANCHOS DE VÍA]");
                foreach (var item in arrAnchoVia)
                {
                    // Shows porcentajeALE as the AME percentage and alturaMaxFachada in floors,
                    // the same two values GetValuesFromCartillaAnchoVia reads from an entry.
                    sb.AppendLine(" * " + item.descripcion + ", AME = " + item.porcentajeALE.ToString() +
                        "%, AMF = " + item.alturaMaximaFachada.ToString() + " Pisos.");
                }
            }

            List<PCCartillaRetiro> arrRetiros = cartilla_lusu.ListaRetiros;
            if (arrRetiros != null)
            {
                sb.AppendLine("[RETIROS]");
                foreach (var item in arrRetiros)
                {
                    sb.AppendLine(" * Frontal = " + item.frontal.ToString() +
                        ", Fondo = " + item.fondo.ToString() + ", Laterales = " + item.laterales.ToString());
                    // Referencia is written on its own line after each setback entry.
                    sb.AppendLine(item.Referencia);
                }
            }
            List<PCCartillaVoladizo> arrVoladizos = cartilla_lusu.ListaVoladizos;
            if (arrVoladizos != null)
            {
                sb.AppendLine("[VOLADIZOS SOBRE VIA]");
                foreach (var item in arrVoladizos)
                {
                    // Each overhang entry is written as its width followed by its description.
                    sb.AppendLine(" * " + item.anchoVoladizo.ToString() + ", " + item.descripcion);
                }
            }
        }

        #endregion

    }
}
