/*
 * Static helpers shared by the data classes: invariant-culture number and date parsing, zero
 * padding, enum listing and descriptions, and the pieces of a hand-built XML and JSON
 * serialization. String dictionaries become Parametros/Item elements or JSON objects. A key
 * prefixed with "object:" marks a value that is already JSON and is written without quotes.
 * BuildJSONDictionary and BuildXmlElem walk an object's public properties by reflection: they
 * format numbers and booleans directly, nest IJson values, and record per-property exceptions in
 * an optional StringBuilder instead of stopping. The Get* parsers return false rather than
 * throwing, and the XML readers return null when the node is not the expected element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Reflection;
using SD = System.Drawing;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Clase de utilidades, implementa varios metodos estaticos utiles.
    /// </summary>
    sealed class Util2
    {
        /// <summary>
        /// Invariant formats make text written by one machine parse back identically on another,
        /// whatever its regional settings.
        /// </summary>
        public static NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;
        public static DateTimeFormatInfo DTFI = CultureInfo.InvariantCulture.DateTimeFormat;

        /// <summary>
        /// Whole copies are appended until the length reaches total, so the result can overshoot:
        /// ("ab", 5) gives "ababab". There is always at least one copy, even for total 0.
        /// </summary>
        public static string RepeatText(string s, int total)
        {
            string res = s;
            while (res.Length < total)
            {
                res += s;
            }
            return res;
        }

        /// <summary>
        /// Rellena al principio con ceros un numero hasta completar una longitud
        /// </summary>
        /// <param name="numero"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string FillCeros(int numero, int length)
        {
            string sret = numero.ToString();
            return FillCeros(sret, length);
        }
        /// <summary>
        /// Prepends zeros one at a time: ("42", 5) gives "00042". Text already at or over the
        /// length is returned unchanged.
        /// </summary>
        public static string FillCeros(string txt, int length)
        {
            string sret = txt;
            while (sret.Length < length)
            {
                sret = "0" + sret;
            }
            return sret;
        }

        /// <summary>
        /// NumberStyles.Number accepts a sign and thousands separators, so "1,234.5" gives 1234.5.
        /// A failed parse returns 0, which callers cannot tell apart from a real zero.
        /// </summary>
        public static double StringToDouble(string strnumber)
        {

            double dresult;
            if (double.TryParse(strnumber, NumberStyles.Number, NFI, out dresult))
            {
                return dresult;
            }
            // Lo que sea, retornar 0.
            return 0;
        }
        /// <summary>
        /// Si la fecha es valida, retorna la fecha en el 
        /// formato indicado.
        /// Si la fecha es incorrecta retorna null
        /// </summary>
        public static string ValidarTextoFecha(string textofecha, string formatofecha)
        {
            // Parsing uses the es-BO culture rather than the invariant one that GetFecha uses, so
            // the same text can be read differently by the two methods.
            DateTimeFormatInfo dti = new CultureInfo("es-BO").DateTimeFormat;
            DateTimeStyles dts = DateTimeStyles.None;
            DateTime dtime;
            if (DateTime.TryParse(textofecha, dti, dts, out dtime))
            {
                return dtime.ToString(formatofecha);
            }
            return null;
        }

        public static DateTime TextoAFecha(string textofecha)
        {
            DateTimeFormatInfo dti = new CultureInfo("es-BO").DateTimeFormat;
            DateTimeStyles dts = DateTimeStyles.None;
            DateTime dtime;
            // The TryParse result is ignored; on failure the out value is DateTime.MinValue, and
            // that is what is returned.
            DateTime.TryParse(textofecha, dti, dts, out dtime);
            return dtime;
        }

        public static IEnumerable<T> EnumToList<T>()
        {
            Type enumType = typeof(T);

            // Can't use type constraints on value types, so have to do check like this
            if (enumType.BaseType != typeof(System.Enum))
                throw new ArgumentException("T debe ser de tipo System.Enum");

            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            // Unboxing each value as int requires an enum whose underlying type is int; other
            // underlying types throw InvalidCastException here.
            foreach (int val in enumValArray)
            {
                enumValList.Add((T)Enum.Parse(enumType, val.ToString()));
            }

            return enumValList;
        }

        public static string GetEnumDescription(Enum value)
        {
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

            // GetField finds nothing when the value is not a single named member, such as an
            // undefined number, and then an empty string is returned.
            if (fi == null) return String.Empty;

            System.ComponentModel.DescriptionAttribute[] attributes =
                (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            // Falls back to the member name when no DescriptionAttribute is present.
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// A null valor gives an empty element with no text node; BuildXmlElem uses this for list
        /// containers.
        /// </summary>
        public static XmlElement MakeXElement(XmlDocument xdoc, string ns, string tagname, string valor)
        {
            XmlElement el = xdoc.CreateElement(tagname, ns);
            if (valor != null)
                el.AppendChild(xdoc.CreateTextNode(valor));
            return el;
        }

        /// <summary>
        /// Each entry becomes &lt;Item Key="..."&gt;value&lt;/Item&gt;. The ErroresFormulario value
        /// goes into CDATA, which GetTextValue reads back the same way as plain text.
        /// </summary>
        public static XmlElement MakeXDictionary(XmlDocument xdoc, string ns, Dictionary<string, string> atts)
        {
            XmlElement el = xdoc.CreateElement("Parametros", ns);
            foreach (KeyValuePair<string, string> kvp in atts)
            {
                XmlElement item = xdoc.CreateElement("Item", ns);
                item.SetAttribute("Key", kvp.Key);
                if (kvp.Key == "ErroresFormulario")
                {
                    item.AppendChild(xdoc.CreateCDataSection(kvp.Value));
                }
                else
                {
                    item.AppendChild(xdoc.CreateTextNode(kvp.Value));
                }
                el.AppendChild(item);
            }
            return el;
        }

        /// <summary>
        /// Items with a missing or empty Key are skipped. A repeated key makes Dictionary.Add throw
        /// ArgumentException. An Item with no text maps to null.
        /// </summary>
        public static Dictionary<string, string> GetAttsFromXmlNode(XmlNode node)
        {
            Dictionary<string, string> dict = null;

            XmlElement elem = node as XmlElement;
            if (elem != null && elem.LocalName == "Parametros")
            {
                dict = new Dictionary<string, string>();

                foreach (XmlNode n in elem.ChildNodes)
                {
                    XmlElement item = n as XmlElement;
                    if (item != null && item.LocalName == "Item")
                    {
                        string key = item.GetAttribute("Key");
                        if (key != null && key != string.Empty)
                            dict.Add(key, GetTextValue(n));
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Uses NumberStyles.Any, which is broader than GetDecimal. Unparsable items are dropped,
        /// but keys are not filtered, so a missing Key becomes "" and duplicates throw.
        /// </summary>
        public static Dictionary<string, decimal> GetDictStrDecimalFromXmlNode(XmlNode node, string nodeName)
        {
            Dictionary<string, decimal> dict = null;

            XmlElement elem = node as XmlElement;
            if (elem != null && elem.LocalName == nodeName)
            {
                dict = new Dictionary<string, decimal>();

                foreach (XmlNode n in elem.ChildNodes)
                {
                    XmlElement item = n as XmlElement;
                    if (item != null && item.LocalName == "Item")
                    {
                        string key = item.GetAttribute("Key");
                        string valor = GetTextValue(n);
                        decimal ndecimal = 0;
                        if (valor != null && decimal.TryParse(valor, NumberStyles.Any, NFI, out ndecimal))
                        {
                            dict.Add(key, ndecimal);
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Each key becomes a child element's name, so keys must be valid XML names or
        /// CreateElement throws XmlException.
        /// </summary>
        public static XmlElement MakeXElements(XmlDocument xdoc, string ns, string tagname, Dictionary<string, string> dict)
        {
            XmlElement el = xdoc.CreateElement(tagname, ns);
            foreach (string atributo in dict.Keys)
            {
                el.AppendChild(MakeXElement(xdoc, ns, atributo, dict[atributo]));
            }
            return el;
        }

        /// <summary>
        /// Ticks keeps the exact instant; the text is an invariant-culture rendering that GetFecha
        /// can parse.
        /// </summary>
        public static XmlElement MakeXDateTime(XmlDocument xdoc, string ns, string tagname, DateTime fecha)
        {
            XmlElement el = xdoc.CreateElement(tagname, ns);
            el.SetAttribute("Ticks", fecha.Ticks.ToString());
            el.AppendChild(xdoc.CreateTextNode(fecha.ToString(DTFI)));
            return el;
        }

        /// <summary>
        /// Each element contributes the node from its own ToXmlNode, in enumeration order.
        /// </summary>
        public static XmlElement MakeListaXElement(XmlDocument xdoc, string ns, string tagname, IEnumerable<IJson> elementos)
        {
            XmlElement lista = xdoc.CreateElement(tagname, ns);
            foreach (IJson el in elementos)
            {
                lista.AppendChild(el.ToXmlNode(xdoc, ns));
            }
            return lista;
        }

        public static Dictionary<string, string> MakeJsonDictDataTime(DateTime fecha)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("Fecha", fecha.ToString(DTFI));
            d.Add("Ticks", fecha.Ticks.ToString());
            return d;
        }

        /// <summary>
        /// Adds quotes only; no characters inside are escaped.
        /// </summary>
        public static string QuoteStr(string val)
        {
            return "\"" + val + "\"";
        }

        /// <summary>
        /// Backslashes are escaped first, otherwise the backslashes added for newlines and quotes
        /// would be doubled again: a"b becomes a\"b.
        /// </summary>
        public static string MakeJsonPair(string key, string value)
        {
            if (value == null)
            {
                return QuoteStr(key) + ":null";
            }
            else
            {
                string val = value.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"");
                return QuoteStr(key) + ":\"" + val + "\"";
            }
        }


        public static void WriteJsonDict(StringBuilder sb, Dictionary<string, string> atts)
        {
            WriteJsonDict(sb, atts, false);
        }
        /// <summary>
        /// removeKeyObj drops the braces so the pairs can be spliced into an enclosing object. A
        /// null map writes nothing at all, whereas DictToJson returns "null".
        /// </summary>
        public static void WriteJsonDict(StringBuilder sb, Dictionary<string, string> atts, bool removeKeyObj)
        {
            if (atts == null) return;
            sb.Append((removeKeyObj) ? string.Empty : "{");
            int cont = 0;
            foreach (KeyValuePair<string, string> kvp in atts)
            {
                if (cont > 0) sb.Append(',');
                WriteJsonKeyValue(sb, kvp.Key, kvp.Value);
                cont++;
            }
            sb.Append((removeKeyObj) ? string.Empty : "}");
        }

        /// <summary>
        /// Decimals pass through WriteJsonKeyValue as strings, so they come out quoted:
        /// {"a":"1.5"}.
        /// </summary>
        public static void WriteJsonDict(StringBuilder sb, Dictionary<string, decimal> atts)
        {
            if (atts == null) return;
            sb.Append("{");
            int cont = 0;
            foreach (KeyValuePair<string, decimal> kvp in atts)
            {
                if (cont > 0) sb.Append(',');
                WriteJsonKeyValue(sb, kvp.Key, kvp.Value.ToString(NFI));
                cont++;
            }
            sb.Append("}");
        }

        public static void WriteJsonKeyValue(StringBuilder sb, string key, string value)
        {
            WriteJsonKeyValue(sb, key, value, false);
        }

        public static void WriteJsonKeyValue(StringBuilder sb, string key, string value, bool addComma)
        {
            // The seven characters of "object:" are stripped, and the value is appended raw, so it
            // must already be valid JSON.
            if (key.StartsWith("object:"))
            {
                string skey = key.Substring(7);
                sb.Append(QuoteStr(skey)).Append(':').Append((value == null) ? "null" : value);
            }
            else
            {
                // Environment.NewLine is first reduced to a single newline, so on Windows "a\r\nb"
                // ends up written as "a\nb" with one escaped newline. Backslashes are escaped
                // before newlines and quotes, as in MakeJsonPair.
                string sval = (value == null) ? "null" : "\"" + value.Replace(Environment.NewLine, "\n").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"") + "\"";
                sb.Append(QuoteStr(key)).Append(':').Append(sval);
            }
            if (addComma) sb.Append(",");
        }


        /// <summary>
        /// Returning the literal "null" lets the result be used directly as an "object:" value.
        /// </summary>
        public static string DictToJson(Dictionary<string, string> atts, bool removeKeyObj)
        {
            if (atts == null) return "null";
            StringBuilder sb = new StringBuilder();
            WriteJsonDict(sb, atts, removeKeyObj);
            return sb.ToString();
        }
        public static string DictToJson(Dictionary<string, string> atts)
        {
            return DictToJson(atts, false);
        }

        public static string DictToJson(Dictionary<string, decimal> atts)
        {
            if (atts == null) return "null";
            StringBuilder sb = new StringBuilder();
            WriteJsonDict(sb, atts);
            return sb.ToString();
        }


        /// <summary>
        /// A null list gives a C# null, not the text "null". Null items are skipped without leaving
        /// an empty slot, and items are joined with ", ".
        /// </summary>
        public static string ArrayIJsonToJsonString(IEnumerable<IJson> lista)
        {
            if (lista == null) return null;
            StringBuilder sb = new StringBuilder();
            int cont = 0;
            sb.Append("[");
            foreach (IJson item in lista)
            {
                if (item == null) continue;
                if (cont > 0) sb.Append(", ");
                sb.Append(item.ToJSONString());
                cont++;
            }
            sb.Append("]");
            return sb.ToString();
        }


        /// <summary>
        /// The separator is treated as a set of characters, and empty tokens are dropped: "1  2 "
        /// split on " " gives ["1","2"]. A null input gives an empty array.
        /// </summary>
        public static string[] SplitString(string valor, string separador)
        {
            List<string> ls = new List<string>();
            if (valor != null)
            {
                string[] lst = valor.Split(separador.ToCharArray());
                foreach (string item in lst)
                {
                    if (item != string.Empty)
                        ls.Add(item);
                }
            }
            return ls.ToArray();
        }

        /// <summary>
        /// Only the first property whose name matches exactly is touched, and only Int32, Decimal,
        /// Double, Boolean and String types are set. Text that does not parse leaves the property
        /// unchanged.
        /// </summary>
        public static void UpdateObjectPropValue(object obj, string prop, string svalue)
        {
            if (prop == null || obj == null) return;
            foreach (PropertyInfo pi in obj.GetType().GetProperties())
            {
                if (pi.Name == prop)
                {
                    try
                    {
                        switch (pi.PropertyType.Name)
                        {
                            case "Int32":
                                int nentero;
                                if (GetEntero(svalue, out nentero))
                                    pi.SetValue(obj, Convert.ChangeType(nentero, pi.PropertyType), null);
                                break;
                            case "Decimal":
                                decimal ndecimal;
                                if (GetDecimal(svalue, out ndecimal))
                                    pi.SetValue(obj, Convert.ChangeType(ndecimal, pi.PropertyType), null);
                                break;
                            case "Double":
                                double ndoble;
                                if (GetDoble(svalue, out ndoble))
                                    pi.SetValue(obj, Convert.ChangeType(ndoble, pi.PropertyType), null);
                                break;
                            case "Boolean":
                                bool nboolean;
                                // bool.TryParse ignores case, so "True" from ObjectToJsonSValue
                                // reads back. YES, SI and 1 in any case also set true; any other
                                // text leaves the value as it was rather than setting false.
                                if (bool.TryParse(svalue, out nboolean))
                                {
                                    pi.SetValue(obj, Convert.ChangeType(nboolean, pi.PropertyType), null);
                                }
                                else if (svalue != null && (svalue.ToUpper() == "YES" || svalue.ToUpper() == "SI" || svalue.ToUpper() == "1"))
                                {
                                    pi.SetValue(obj, Convert.ChangeType(true, pi.PropertyType), null);
                                }
                                break;
                            case "String":
                                pi.SetValue(obj, Convert.ChangeType(svalue, pi.PropertyType), null);
                                break;
                            default:
                                break;

                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error: " + e.Message);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a map ready for WriteJsonDict. The switch uses the runtime type name, and nulls
        /// are kept as null so they print as JSON null. Lists and IJson values go under "object:"
        /// keys holding JSON that is already serialized. Any exception thrown while reading a
        /// property, including from an indexer, which needs arguments, is logged to mensajes and
        /// that property is left out.
        /// </summary>
        public static Dictionary<string, string> BuildJSONDictionary(object obj, string clsname, StringBuilder mensajes)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (clsname != null) dict.Add("$Name", clsname);

            foreach (PropertyInfo pi in obj.GetType().GetProperties())
            {
                try
                {
                    PropertyInfo pinfo = obj.GetType().GetProperty(pi.Name);
                    Type ptype = pinfo.PropertyType;
                    object value = obj.GetType().GetProperty(pi.Name).GetValue(obj, null);
                    if (value != null)
                    {
                        switch (value.GetType().Name)
                        {
                            case "Int32":
                            case "Decimal":
                            case "Double":
                            case "Boolean":
                                dict.Add(pi.Name, ObjectToJsonSValue(value));
                                break;
                            case "String":
                                dict.Add(pi.Name, (string)value);
                                break;
                            // Matches only the runtime type List<T>. Elements that are not IJson
                            // are dropped, so a list of plain numbers serializes as [].
                            case "List`1":
                                System.Collections.ICollection col = value as System.Collections.ICollection;
                                if (col != null)
                                {
                                    object[] list = new object[col.Count];
                                    col.CopyTo(list, 0);
                                    List<IJson> lsIjson = new List<IJson>();
                                    for (int i = 0; i < list.Length; i++)
                                    {
                                        IJson ex = list[i] as IJson;
                                        if (ex != null) lsIjson.Add(ex);
                                    }
                                    dict.Add("object:" + pi.Name, ArrayIJsonToJsonString(lsIjson));
                                }

                                break;
                            default:
                                IJson extexport = value as IJson;
                                if (extexport != null)
                                {
                                    dict.Add("object:" + pi.Name, extexport.ToJSONString());
                                }
                                else
                                {
                                    dict.Add(pi.Name, value.ToString());
                                }
                                break;
                        }
                    }
                    else
                    {
                        dict.Add(pi.Name, null);
                    }

                }
                catch (Exception e)
                {
                    if (mensajes != null) mensajes.AppendLine(e.Message + "->" + obj.GetType().Name + "->" + pi.Name);
                }



            }
            return dict;
        }

        /// <summary>
        /// Numbers use invariant formatting; booleans give "True" or "False".
        /// </summary>
        public static string ObjectToJsonSValue(object o)
        {
            string sret = null;
            if (o != null)
            {
                switch (o.GetType().Name)
                {
                    case "Int32":
                        sret = ((int)o).ToString(NFI);
                        break;
                    case "Decimal":
                        sret = ((decimal)o).ToString(NFI);
                        break;
                    case "Double":
                        sret = ((double)o).ToString(NFI);
                        break;
                    case "Boolean":
                        sret = ((bool)o).ToString();
                        break;
                    default:
                        sret = o.ToString();
                        break;
                }
            }
            return sret;
        }

        /// <summary>
        /// Uses an empty ignore list, so every public property is considered.
        /// </summary>
        public static XmlElement BuildXmlElem(XmlDocument xdoc, string ns, object obj, string clsname, StringBuilder mensajes)
        {
            List<string> ignProps = new List<string>();
            return BuildXmlElem(xdoc, ns, obj, clsname, mensajes, ignProps);
        }
        /// <summary>
        /// Creates an element named clsname with one child per property. Unlike the JSON builder,
        /// null values are left out entirely, and the switch uses the declared property type, so an
        /// object-typed property holding a number falls to the default branch. IJson values are
        /// wrapped in an element named after the property, and lists become a container holding
        /// each IJson item's node.
        /// </summary>
        public static XmlElement BuildXmlElem(XmlDocument xdoc, string ns, object obj, string clsname, StringBuilder mensajes, List<string> ignoreProps)
        {
            XmlElement elem = xdoc.CreateElement(clsname, ns);

            foreach (PropertyInfo pi in obj.GetType().GetProperties())
            {
                try
                {
                    if (ignoreProps != null && ignoreProps.Contains(pi.Name))
                    {
                        continue;
                    }
                    Type ptype = pi.PropertyType;
                    object value = obj.GetType().GetProperty(pi.Name).GetValue(obj, null);
                    if (value != null)
                    {
                        switch (ptype.Name)
                        {
                            case "Int32":
                            case "Decimal":
                            case "Double":
                            case "Boolean":
                                elem.AppendChild(MakeXElement(xdoc, ns, pi.Name, ObjectToJsonSValue(value)));
                                break;
                            case "String":
                                elem.AppendChild(MakeXElement(xdoc, ns, pi.Name, (string)value));
                                break;
                            case "List`1":
                                System.Collections.ICollection col = value as System.Collections.ICollection;
                                if (col != null)
                                {
                                    XmlElement listelem = MakeXElement(xdoc, ns, pi.Name, null);
                                    object[] list = new object[col.Count];
                                    col.CopyTo(list, 0);
                                    for (int i = 0; i < list.Length; i++)
                                    {
                                        IJson ex = list[i] as IJson;
                                        if (ex != null)
                                        {
                                            XmlNode n = ex.ToXmlNode(xdoc, ns);
                                            if (ex != null)
                                                listelem.AppendChild(n);
                                        }
                                    }
                                    elem.AppendChild(listelem);
                                }

                                break;
                            default:
                                IJson extexport = value as IJson;
                                if (extexport != null)
                                {
                                    XmlElement objelem = xdoc.CreateElement(pi.Name, ns);
                                    objelem.AppendChild(extexport.ToXmlNode(xdoc, ns));
                                    elem.AppendChild(objelem);
                                }
                                else
                                {
                                    // Values of other types are written only to the console, and
                                    // the XML gets no child for them.
                                    Console.WriteLine("Tipo de objeto no reconocido '" + value.GetType().Name + "'");
                                }

                                break;
                        }

                    }
                }
                catch (Exception e)
                {
                    if (mensajes != null) mensajes.AppendLine(e.Message + "->" + obj.GetType().Name + "->" + pi.Name);
                }
            }

            return elem;
        }

        public static string GetTextValue(XmlNode nodo)
        {
            // Only the first child is read, and only when it is text or CDATA. An empty element,
            // or one that starts with a child element, yields null.
            if (nodo.HasChildNodes && (nodo.FirstChild.NodeType == XmlNodeType.Text || nodo.FirstChild.NodeType == XmlNodeType.CDATA))
            {
                return nodo.FirstChild.Value;
            }
            return null;
        }

        public static bool GetFecha(XmlNode nodo, out DateTime fecha)
        {
            return GetFecha(GetTextValue(nodo), out fecha);
        }

        /// <summary>
        /// Parses with the invariant format that MakeXDateTime writes; the Ticks attribute is not
        /// consulted.
        /// </summary>
        public static bool GetFecha(string valor, out DateTime fecha)
        {
            return DateTime.TryParse(valor, DTFI, DateTimeStyles.None, out fecha);
        }

        public static bool GetDoble(string valor, out double dbl)
        {
            return double.TryParse(valor, NumberStyles.Number, NFI, out dbl);
        }

        public static bool GetDecimal(string valor, out decimal dcm)
        {
            // NumberStyles.Number allows a sign, a decimal point and thousands separators but no
            // exponent, so "1e3" returns false.
            return decimal.TryParse(valor, NumberStyles.Number, NFI, out dcm);
        }

        public static bool GetEntero(string valor, out int entero)
        {
            // NumberStyles.Integer rejects decimal points and separators, so "2.0" returns false.
            return int.TryParse(valor, NumberStyles.Integer, NFI, out entero);
        }
    }
}
