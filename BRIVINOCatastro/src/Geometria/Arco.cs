using System;
using System.Xml;
using System.Collections.Generic;

namespace BRIVINO.Catastro.Geometria
{
    /// <summary>
    /// Arco de circulo definido por un Centro, radio, Angulo inicial y Angulo final.
    /// </summary>
    [Serializable]
    public class Arco : Entidad
    {
        /// <summary>
        /// Angles are in radians, and the arc runs from _anguloInicio to _anguloFinal.
        /// </summary>
        private double _anguloInicio = 0;
        private double _anguloFinal = 0;
        private Punto _centro;
        private double _radio = 0;

        /// <summary>
        /// Arco de circulo con centro 0,0, radio 0, angulo inicial y angulo final en 0.
        /// </summary>
        public Arco() : this(new Punto(0, 0), 0, 0, 0) { }

        /// <summary>
        /// Construye un nuevo arco a partir de un centro, un radio y sus ángulos.
        /// </summary>
        /// <param name="centro">Punto que describe el centro del círculo.</param>
        /// <param name="radio">Valor en unidades del radio.</param>
        /// <param name="anguloInicio">Ángulo inicial (en radianes).</param>
        /// <param name="anguloFinal">Ángulo final (en radianes).</param>
        public Arco(Punto centro, double radio, double anguloInicio, double anguloFinal)
        {
            // The centre is stored as given, so a Punto passed in here is shared with the caller.
            _centro = centro;
            _radio = radio;
            // Both angles pass through GUtil.ValidarAngulo on every entry point except XML
            // reading, which assigns the fields directly.
            _anguloInicio = GUtil.ValidarAngulo(anguloInicio);
            _anguloFinal = GUtil.ValidarAngulo(anguloFinal);
        }

        /// <summary>
        /// Punto que describe el centro del círculo.
        /// </summary>
        public Punto Centro
        {
            get { return _centro; }
            set { _centro = value; }
        }

        /// <summary>
        /// Ángulo inicial (en radianes).
        /// </summary>
        public double AnguloInicial
        {
            get { return _anguloInicio; }
            set { _anguloInicio = GUtil.ValidarAngulo(value); }
        }

        /// <summary>
        /// Ángulo final (en radianes).
        /// </summary>
        public double AnguloFinal
        {
            get { return _anguloFinal; }
            set { _anguloFinal = GUtil.ValidarAngulo(value); }
        }
        /// <summary>
        /// Angulo total en radianes.
        /// </summary>
        public double AnguloTotal
        {
            get
            {
                // When the end angle is below the start angle, the arc wraps past zero, so a full
                // turn is added before taking the difference. For example, a start of 5.5 and an
                // end of 0.5 give 0.5 + 2π − 5.5 ≈ 1.283 rad.
                double fin = _anguloFinal < _anguloInicio ? (_anguloFinal + 2 * Math.PI) : _anguloFinal;
                return fin - _anguloInicio;
            }
            set
            {
                // A negative value keeps the end angle where it is and moves the start back by the
                // validated amount. A positive value keeps the start and moves the end.
                double at = GUtil.ValidarAngulo(value);
                _anguloInicio = value < 0 ? GUtil.ValidarAngulo(_anguloFinal - at) : _anguloInicio;
                _anguloFinal = value < 0 ? _anguloFinal : GUtil.ValidarAngulo(_anguloInicio + at);
            }
        }

        /// <summary>
        /// Valor de radio en unidades del arco.
        /// </summary>
        public double Radio
        {
            get { return _radio; }
            set { _radio = value; }
        }

        /// <summary>
        /// Samples the arc every stepAngle degrees. The result always holds the exact start and end
        /// points, with evenly spaced points between them.
        /// </summary>
        private List<IPunto> _getCoordinates(double stepAngle)
        {
            List<IPunto> segs = new List<IPunto>();
                        
            // For a 90° arc with a 2° step, this gives round(45) = 45 segments. The loop then adds
            // 44 inner points, so the list has 46 points in total. An arc under 1° rounds to 0
            // segments, and then only the two end points are returned.
            double nsegments = Math.Round(AnguloTotal / GUtil.ToRadians(stepAngle));
            double astep = AnguloTotal / nsegments;
            double ai = AnguloInicial;

            // The first and last points use the stored angles instead of ai + i*astep, so the ends
            // are exact and are not affected by rounding drift.
            segs.Add(GUtil.PolarPoint(_centro, _anguloInicio, _radio));
            for (int i = 1; i < nsegments; i++)
            {
                segs.Add(GUtil.PolarPoint(_centro, GUtil.ValidarAngulo(ai + i * astep), _radio));
            }
            segs.Add(GUtil.PolarPoint(_centro, _anguloFinal, _radio));

            return segs;
        }

        /// <summary>
        /// 0
        /// </summary>
        /// <returns></returns>
        public override double Superficie()
        {
            // An arc is an open curve, so it encloses no area.
            return 0;
        }

        /// <summary>
        /// longitud del arco en unidades.
        /// </summary>
        /// <returns></returns>
        public override double Longitud()
        {
            // Arc length equals r·θ. For example, a radius of 10 and a total angle of π/2 give
            // about 15.708.
            return _radio * AnguloTotal;
        }

        /// <summary>
        /// Lista de vértices del Arco.
        /// </summary>
        /// <returns></returns>
        public override List<IPunto> Coordenadas()
        {
            return this._getCoordinates(2);
        }

        /// <summary>
        /// Envelope del arco.
        /// </summary>
        /// <returns></returns>
        public override Envelope GetEnvelope()
        {
            Envelope env = new Envelope();
            // The box is built from the 2° sample points, not from the true circle extremes. It
            // can therefore fall slightly short of the arc where the arc passes an axis direction.
            foreach (IPunto p in _getCoordinates(2))
            {
                env.Extend(p.X, p.Y);
            }
            return env;
        }

        /// <summary>
        /// Clona el arco.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            Arco arco = new Arco(_centro, _radio, _anguloInicio, _anguloFinal);
            // Copies level, negative flag, fill style and a separate copy of the attributes. The
            // clone does not share the attribute dictionary with this arc.
            base.copyDataTo(arco);
            return arco;
        }

        /// <summary>
        /// Retorna un XmlNode con la definición del arco.
        /// </summary>
        /// <param name="xdoc">Documento XML que contendrá el nodo.</param>
        /// <param name="ns">Namespace para el nodo XML.</param>
        /// <returns></returns>
        public override XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement nodo = makeXmlNode(xdoc, ns, "Arco");

            nodo.AppendChild(Datos.Util2.MakeXElement(xdoc, ns, "AnguloInicial", _anguloInicio.ToString(Util.NFI)));
            nodo.AppendChild(Datos.Util2.MakeXElement(xdoc, ns, "AnguloFinal", _anguloFinal.ToString(Util.NFI)));
            nodo.AppendChild(Datos.Util2.MakeXElement(xdoc, ns, "Centro", Util.IPuntoToString(_centro)));
            nodo.AppendChild(Datos.Util2.MakeXElement(xdoc, ns, "Radio", _radio.ToString(Util.NFI)));

            // The Parametros child is written only when there are attributes. On reading, a
            // missing Parametros leaves the default empty dictionary.
            if (_atts != null && _atts.Count > 0)
                nodo.AppendChild(Datos.Util2.MakeXDictionary(xdoc, ns, _atts));

            return nodo;
        }

        /// <summary>
        /// Desjeraliza el arco a partir de un XmlElement.
        /// </summary>
        /// <param name="elem">XmlElement que describe el arco.</param>
        /// <returns></returns>
        internal static Arco arcoFromXmlElement(XmlElement elem)
        {
            Arco nuevo = null;
            if (elem != null && elem.LocalName == "Arco")
            {
                // Defaults are centre 0,0, radius 0 and both angles 0. Any child that is missing
                // or fails to parse keeps its default.
                nuevo = new Arco();
                double dblv;
                Punto un_punto;
                Dictionary<string, string> atts;
                foreach (XmlNode n in elem.ChildNodes)
                {
                    XmlElement e = n as XmlElement;
                    if (e != null)
                    {
                        string content_value = Datos.Util2.GetTextValue(n);
                        switch (e.LocalName)
                        {
                            case "AnguloInicial":
                                if (Datos.Util2.GetDoble(Datos.Util2.GetTextValue(n), out dblv))
                                    nuevo._anguloInicio = dblv;
                                break;
                            case "AnguloFinal":
                                if (Datos.Util2.GetDoble(Datos.Util2.GetTextValue(n), out dblv))
                                    nuevo._anguloFinal = dblv;
                                break;
                            case "Centro":
                                if (Util.PuntoFromString(content_value, out un_punto))
                                    nuevo._centro = un_punto;
                                break;
                            case "Radio":
                                if (Datos.Util2.GetDoble(Datos.Util2.GetTextValue(n), out dblv))
                                    nuevo._radio = dblv;
                                break;
                            case "Parametros":
                                atts = Datos.Util2.GetAttsFromXmlNode(e);
                                nuevo._atts = atts;
                                break;
                        }
                    }
                }
                // Runs after the children are read and takes Nivel, Negativo and EstiloRelleno
                // from the element's own attributes.
                updateEntityFromXElement(elem, nuevo);
            }
            return nuevo;
        }

        /// <summary>
        /// Retorna una representación en diccionario del Arco.
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> dic;
            dic = buildDictionaryJson("Arco");
            dic.Add("AnguloInicial", _anguloInicio.ToString(Util.NFI));
            dic.Add("AnguloFinal", _anguloFinal.ToString(Util.NFI));
            dic.Add("Centro", Util.IPuntoToString(_centro));
            dic.Add("Radio", _radio.ToString(Util.NFI));
            // The "object:" prefix marks a value that is itself serialized JSON and is not a plain
            // string.
            dic.Add("object:Parametros", BRIVINO.Catastro.Datos.Util2.DictToJson(_atts));
            return dic;
        }

        public override string ToJSONString()
        {
            return Datos.Util2.DictToJson(ToJSONDictionary());
        }
    }
}
