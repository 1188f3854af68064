using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Xml;

namespace BRIVINO.Catastro.Geometria
{
    /// <summary>
    /// Área rectangular que contiene una serie de puntos.
    /// </summary>
    [Serializable]
    public class Envelope : Entidad
    {
        private double _xmin;
        private double _ymin;
        private double _xmax;
        private double _ymax;
        /// <summary>
        /// Stays true until the first coordinate is added. While it is true, the min and max fields
        /// have no meaning.
        /// </summary>
        private bool _isEmpty = true;

        public Envelope()
            : base()
        {
            _isEmpty = true;
        }

        public Envelope(double xmin, double ymin, double xmax, double ymax)
            : base()
        {
            // The corners are sorted, so swapped arguments still give xmin ≤ xmax and ymin ≤ ymax.
            // For example, (5, 0, 1, 3) becomes 1,0 to 5,3.
            _xmin = Math.Min(xmin, xmax);
            _ymin = Math.Min(ymin, ymax);
            _xmax = Math.Max(xmin, xmax);
            _ymax = Math.Max(ymin, ymax);
            _isEmpty = false;
        }

        #region Métodos Privados

        private double _getCX()
        {
            return _xmin + (_xmax - _xmin) / 2;
        }
        private double _getCY()
        {
            return _ymin + (_ymax - _ymin) / 2;
        }
        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Extiende el envelope de forma tal que incluya las coordenadas x,y solicitadas.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void Extend(double x, double y)
        {
            if (_isEmpty)
            {
                // The first point becomes a zero-size box. Starting from zeroed fields instead
                // would wrongly pull the origin into the box.
                _xmin = x;
                _ymin = y;
                _xmax = x;
                _ymax = y;
                _isEmpty = false;
            }
            else
            {
                _xmin = Math.Min(_xmin, x);
                _ymin = Math.Min(_ymin, y);
                _xmax = Math.Max(_xmax, x);
                _ymax = Math.Max(_ymax, y);
            }
        }

        /// <summary>
        /// Extiende el envelope de forma tal que incluya los valores de envelope solicitado.
        /// </summary>
        /// <param name="env"></param>
        public void Extend(Envelope env)
        {
            // Adding a null or empty box leaves this one unchanged.
            if (env == null || env.IsEmpty)
                return;

            // Adding the two opposite corners is enough, because together they cover the whole
            // box.
            Extend(env.LowerLC());
            Extend(env.UpperRC());
        }

        /// <summary>
        /// Extiende el envelope de forma tal que incluya el punto solicitado.
        /// </summary>
        /// <param name="pt"></param>
        public void Extend(IPunto pt)
        {
            Extend(pt.X, pt.Y);
        }

        /// <summary>
        /// Punto que representa la esquina inferior izquierda del envelope.
        /// </summary>
        /// <returns></returns>
        public Punto LowerLC()
        {
            return new Punto(_xmin, _ymin);
        }

        /// <summary>
        /// Punto que representa la esquina superior derecha del envelope.
        /// </summary>
        /// <returns></returns>
        public Punto UpperRC()
        {
            return new Punto(_xmax, _ymax);
        }

        /// <summary>
        /// Valor mínimo en X.
        /// </summary>
        public double Left { get { return _xmin; } }
        /// <summary>
        /// Valor mínimo en Y.
        /// </summary>
        public double Bottom { get { return _ymin; } }
        /// <summary>
        /// Valor máximo en X.
        /// </summary>
        public double Right { get { return _xmax; } }
        /// <summary>
        /// Valor máximo en Y.
        /// </summary>
        public double Top { get { return _ymax; } }
        /// <summary>
        /// Indica si envelope está inicializado con coordenadas o no.
        /// </summary>
        public bool IsEmpty { get { return _isEmpty; } }
        /// <summary>
        /// Ancho en unidades.
        /// </summary> 
        public double Width
        {
            get { return _xmax - _xmin; }
        }
        /// <summary>
        /// Alto en unidades.
        /// </summary>
        public double Height
        {
            get { return _ymax - _ymin; }
        }

        /// <summary>
        /// Devuelve el centro del envelope como arreglo de coordenadas.
        /// </summary>
        /// <returns>Arreglo con X e Y.</returns>
        public double[] GetCenter()
        {
            double[] ret = new double[2] { _getCX(), _getCY() };
            return ret;
        }

        /// <summary>
        /// Devuelve el centro del envelope como Punto.
        /// </summary>
        /// <returns>Punto.</returns>
        public Punto Centro()
        {
            double cx = _getCX();
            double cy = _getCY();
            Punto centro = new Punto(cx, cy);
            return centro;

        }
        /// <summary>
        /// Reduce o amplia este envelope (este se(ajusta a los límites del parámetro)) 
        /// </summary>
        /// <param name="scale"></param>
        public void ReSize(double scale)
        {
            Punto cp = Centro();
            ReSize(scale, cp.X, cp.Y);
        }

        public void SetSize(double width, double height)
        {
            double hw = width / 2;
            double hh = height / 2;

            double cx = _getCX();
            double cy = _getCY();

            _xmin = cx - hw;
            _ymin = cy - hh;
            _xmax = cx + hw;
            _ymax = cy + hh;
        }

        /// <summary>
        /// Reduce o amplia este envelope (este se(ajusta a los límites del parámetro)) 
        /// </summary>
        /// <param name="scale"></param>
        public void ReSize(double scale, double cx, double cy)
        {
            // Scale must be greater than 0. Zero or a negative value would collapse or invert the
            // box.
            if (scale <= 0)
                throw new Exception("El factor de escala deber ser mayor a 0.");

            if (_isEmpty)
                return;

            // These are half sizes. For example, a width of 10 and a scale of 2 give w = 10, so
            // the new box spans cx − 10 to cx + 10.
            double w = Width * scale / 2;
            double h = Height * scale / 2;

            _xmin = cx - w;
            _ymin = cy - h;
            _xmax = cx + w;
            _ymax = cy + h;
        }

        /// <summary>
        /// Representación en arreglo de valores de este envelope.
        /// </summary>
        /// <returns></returns>
        public double[] ToArray()
        {
            double[] values = new double[4] { _xmin, _ymin, _xmax, _ymax };
            return values;
        }

        /// <summary>
        /// Retorna &lt;true&gt; si env se superpone con este envelope.
        /// </summary>
        /// <param name="env"></param>
        /// <returns></returns>
        public bool Overlap(Envelope env)
        {
            // Edges that only touch count as overlapping, because only strict inequalities reject.
            // Neither box is checked for being empty.
            if (env._xmax < _xmin || env._xmin > _xmax)
                return false;
            if (env._ymax < _ymin || env._ymin > _ymax)
                return false;
            return true;
        }

        /// <summary>
        /// Traslada este envelope.
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public void Translate(double dx, double dy)
        {
            _xmin += dx;
            _ymin += dy;
            _xmax += dx;
            _ymax += dy;
        }

        /// <summary>
        /// Representación de valores xmin, ymin, xmax, ymax.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string[] values = new string[4]
            {
                _xmin.ToString(Util.NFI),
                _ymin.ToString(Util.NFI),
                _xmax.ToString(Util.NFI),
                _ymax.ToString(Util.NFI)
            };

            return String.Join(" ", values);
        }

        /// <summary>
        /// Devuelve una copia exacta de este envelope.
        /// </summary>
        /// <returns></returns>
        public override Envelope GetEnvelope()
        {
            Envelope env = new Envelope();
            env._xmin = _xmin;
            env._ymin = _ymin;
            env._xmax = _xmax;
            env._ymax = _ymax;
            env._isEmpty = _isEmpty;
            return env;
        }

        #endregion

        #region Métodos heredados

        public override double Superficie()
        {
            // The absolute values keep the area and perimeter non-negative even if min and max end
            // up swapped.
            return Math.Abs(Width) * Math.Abs(Height);
        }

        public override double Longitud()
        {
            return (Math.Abs(Width) + Math.Abs(Height)) * 2;
        }

        public override List<IPunto> Coordenadas()
        {
            List<IPunto> pts = new List<IPunto>();
            // Returns a closed ring of 5 points, counter-clockwise from the lower-left corner,
            // where the first point is repeated at the end.
            pts.Add(new Punto(_xmin, _ymin));
            pts.Add(new Punto(_xmax, _ymin));
            pts.Add(new Punto(_xmax, _ymax));
            pts.Add(new Punto(_xmin, _ymax));
            pts.Add(new Punto(_xmin, _ymin));

            return pts;
        }

        public override object Clone()
        {
            Envelope env = new Envelope(_xmin, _ymin, _xmax, _ymax);
            base.copyDataTo(env);
            return env;
        }

        public override XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement nodo = makeXmlNode(xdoc, ns, "Envelope");

            // The BBox text is xmin ymin xmax ymax separated by spaces, and FromString reads this
            // same format.
            string[] values = new string[4]
            {
                _xmin.ToString(Util.NFI),
                _ymin.ToString(Util.NFI),
                _xmax.ToString(Util.NFI),
                _ymax.ToString(Util.NFI),
            };
            nodo.AppendChild(Datos.Util2.MakeXElement(xdoc, ns, "BBox", string.Join(" ", values)));

            if (_atts != null && _atts.Count > 0)
                nodo.AppendChild(Datos.Util2.MakeXDictionary(xdoc, ns, _atts));

            return nodo;
        }

        internal static Envelope envelopeFromXmlElement(XmlElement elem)
        {
            Envelope nuevo = null;
            if (elem != null && elem.LocalName == "Envelope")
            {
                nuevo = new Envelope();
                Dictionary<string, string> atts;
                foreach (XmlNode n in elem.ChildNodes)
                {
                    XmlElement e = n as XmlElement;
                    if (e != null)
                    {
                        string content_value = Datos.Util2.GetTextValue(n);
                        switch (e.LocalName)
                        {
                            case "BBox":
                                Envelope enventel = BRIVINO.Catastro.Geometria.Envelope.FromString(content_value);
                                if (enventel != null)
                                {
                                    nuevo._xmin = enventel._xmin;
                                    nuevo._ymin = enventel._ymin;
                                    nuevo._xmax = enventel._xmax;
                                    nuevo._ymax = enventel._ymax;
                                    nuevo._isEmpty = false;
                                }
                                break;
                            case "Parametros":
                                atts = Datos.Util2.GetAttsFromXmlNode(e);
                                nuevo._atts = atts;
                                break;
                        }
                    }
                }
                updateEntityFromXElement(elem, nuevo);
            }
            return nuevo;
        }

        public static Envelope FromString(string str)
        {
            if (str == null)
                return null;

            string s = str.Trim();
            // The pattern needs exactly four space-separated decimal numbers and accepts no
            // exponent. Text such as "1..2" passes the pattern but fails double.Parse, and the
            // catch below then returns null.
            string pattern = @"^([+-]?\d+[.\d]*)\s+([+-]?\d+[.\d]*)\s+([+-]?\d+[.\d]*)\s+([+-]?\d+[.\d]*)$";
            Match m = Regex.Match(s, pattern);
            if (m.Success)
            {
                try
                {
                    double xmi = double.Parse(m.Groups[1].Value, Util.NFI);
                    double ymi = double.Parse(m.Groups[2].Value, Util.NFI);
                    double xma = double.Parse(m.Groups[3].Value, Util.NFI);
                    double yma = double.Parse(m.Groups[4].Value, Util.NFI);
                    // The constructor reorders the corners, so the values parsed from the string
                    // do not have to be in min and max order.
                    return new Envelope(xmi, ymi, xma, yma);
                }
                catch { return null; }
            }
            else
                return null;
        }

        public override Dictionary<string, string> ToJSONDictionary()
        {
            string[] values = new string[]
            {
                _xmin.ToString(Util.NFI),
                _ymin.ToString(Util.NFI),
                _xmax.ToString(Util.NFI),
                _ymax.ToString(Util.NFI),
            };

            Dictionary<string, string> dic;
            dic = buildDictionaryJson("Envelope");
            dic.Add("BBox", string.Join(" ", values));
            dic.Add("object:Parametros", BRIVINO.Catastro.Datos.Util2.DictToJson(_atts));

            return dic;
        }

        public override string ToJSONString()
        {
            return Datos.Util2.DictToJson(ToJSONDictionary());
        }

        #endregion
    }
}
