/*
 * Models a circle as a center point and a radius, and supplies its area, perimeter, bounding box
 * and a polyline approximation through the Entidad contract. The polyline comes from _toSegments,
 * which Coordenadas uses, while GetEnvelope and the measures are computed straight from center and
 * radius. Serialization writes Centro and Radio as XML children or JSON entries on top of the
 * shared level, sign and fill attributes built by the base class, and circuloFromXmlElement reads
 * the same layout back.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace BRIVINO.Catastro.Geometria
{
    /// <summary>
    /// Círculo definido con un punto CENTRO y un radio.
    /// </summary>
    [Serializable]
    public class Circulo : Entidad
    {
        protected Punto _centro;
        protected double _radio;

        public Circulo(Punto centro, double radio)
            : base()
        {
            _centro = centro;
            _radio = radio;
        }

        public Circulo(double cx, double cy, double radio)
            : base()
        {
            _centro = new Punto(cx, cy);
            _radio = radio;
        }

        /// <summary>
        /// Centro en unidades.
        /// </summary>
        public Punto Centro
        {
            get { return _centro; }
            set { _centro = value; }
        }
        /// <summary>
        /// Radio en unidades.
        /// </summary>
        public double Radio
        {
            get { return _radio; }
            set { _radio = value; }
        }

        /// <summary>
        /// Approximates the circumference with points spaced stepAngle degrees apart. The step
        /// count is rounded, so with 2 degrees it is 180 and each increment is 2π/180 radians.
        /// </summary>
        private List<IPunto> _toSegments(double stepAngle)
        {
            List<IPunto> segs = new List<IPunto>();

            double step = Math.Round(360.0 / stepAngle);
            double inc = 2 * Math.PI / step;
                        
            // The start point rp and its angle from the center fix where the sweep begins.
            Punto rp = GUtil.PolarPoint(_centro, 0, _radio);
            double ang = GUtil.Angle(_centro, rp);
                        
            for (int i = 0; i < step; i++)
            {
                segs.Add(GUtil.PolarPoint(_centro,
                    ang + (i * inc), _radio));

            }
            // After the loop's step points, a copy of the start point is appended so the ring
            // closes; with a 2-degree step the list holds 181 points.
            segs.Add(new Punto(rp.X, rp.Y));

            return segs;
        }

        /// <summary>
        /// Built from the extremes center ± radius rather than from the sampled points, so it is
        /// the exact square around the circle; for center (10,5) and radius 2 it spans (8,3) to
        /// (12,7).
        /// </summary>
        public override Envelope GetEnvelope()
        {
            Envelope env = new Envelope();
            env.Extend(_centro.X - _radio, _centro.Y - _radio);
            env.Extend(_centro.X + _radio, _centro.Y + _radio);
            return env;
        }

        /// <summary>
        /// Lista de Puntos que definen la circunferencia.
        /// </summary>
        /// <returns></returns>
        public override List<IPunto> Coordenadas()
        {
            return _toSegments(2);
        }

        /// <summary>
        /// Longitud de la circunferencia.
        /// </summary>
        /// <returns></returns>
        public override double Longitud()
        {
            // For radius 2 this gives 4π, about 12.57.
            return _radio * 2 * Math.PI;
        }

        /// <summary>
        /// Superficie del circulo.
        /// </summary>
        /// <returns></returns>
        public override double Superficie()
        {
            return Math.PI * Math.Pow(_radio, 2);
        }

        /// <summary>
        /// Devuelve una nueva copia del circulo.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The new circle receives the same centro value, and copyDataTo then copies the level,
            // sign flag, fill style and a separate copy of the attributes.
            Circulo circulo = new Circulo(_centro, _radio);
            base.copyDataTo(circulo);
            return circulo;
        }

        /// <summary>
        /// Devuelve un XmlNode con el circulo.
        /// </summary>
        /// <param name="xdoc"></param>
        /// <returns></returns>
        public override XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement nodo = makeXmlNode(xdoc, ns, "Circulo");

            nodo.AppendChild(Datos.Util2.MakeXElement(xdoc, ns, "Centro", Util.IPuntoToString(_centro)));
            nodo.AppendChild(Datos.Util2.MakeXElement(xdoc, ns, "Radio", _radio.ToString(Util.NFI)));

            // The Parametros child is written only when there are attributes;
            // circuloFromXmlElement reads it back under that name.
            if (_atts != null && _atts.Count > 0)
                nodo.AppendChild(Datos.Util2.MakeXDictionary(xdoc, ns, _atts));

            return nodo;
        }

        /// <summary>
        /// Crea una nueva instancia de Circulo a partir de un XmlElement.
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        internal static Circulo circuloFromXmlElement(XmlElement elem)
        {
            // Returns null when elem is null or is not a Circulo element.
            Circulo nuevo = null;
            if (elem != null && elem.LocalName == "Circulo")
            {
                // Starts from a default center and radius 0. A Centro or Radio child that is
                // missing or fails to parse leaves these defaults, and unrecognized children are
                // ignored.
                nuevo = new Circulo(new Punto(), 0);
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
                // Level, negative flag and fill style are carried as attributes of the element
                // itself rather than as children, so they are read after the child loop.
                updateEntityFromXElement(elem, nuevo);
            }
            return nuevo;
        }

        /// <summary>
        /// Devuelve un Dictonary de propiedades que describen al Círculo.
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> dic;
            dic = buildDictionaryJson("Circulo");
            dic.Add("Centro", Util.IPuntoToString(_centro));
            dic.Add("Radio", _radio.ToString(Util.NFI));
            // Unlike the XML form, this entry is added whether or not the dictionary has any
            // entries.
            dic.Add("object:Parametros", BRIVINO.Catastro.Datos.Util2.DictToJson(_atts));
            return dic;            
        }

        public override string ToJSONString()
        {
            return BRIVINO.Catastro.Datos.Util2.DictToJson(this.ToJSONDictionary());
        }
    }
}
