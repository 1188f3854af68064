/*
 * Converts System.Drawing pens, brushes, fonts, colours and geometry to PdfSharp X types and uses
 * them to draw a PredioCatastro map, CAD-style entities and ItemsCollection tables onto an
 * XGraphics. DibujarMapa clips and translates to a target rectangle and paints its layers in a
 * fixed order, passing most entities to DibujarEntidad. DibujarEntidad maps model coordinates
 * through the ViewBox and applies per-entity LineType and LineWeight overrides to a copy of the
 * given pen. DibujarCapas sends whole layers through that same entity path, using layer colours.
 * DibujarItemCollection lays out a Grid, writes formatted values into it, crosses out the unused
 * area and returns the Grid to the caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

using BRIVINO.Catastro.Geometria;

using BRIVINO.Catastro.Datos;

using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

namespace RenlaRio
{
    public sealed class XDrawUtil
    {
        /// <summary>
        /// Static constructor: the runtime calls ResolvedorFuentes.Registrar once, before any
        /// member of the class is first used, so every XFont built below is created after that
        /// registration.
        /// </summary>
        static XDrawUtil() { ResolvedorFuentes.Registrar(); }
        /// <summary>
        /// Multiplier applied to every ETexto and MLTexto font size in DibujarEntidad, after the
        /// height has been divided by the ViewBox resolution. For example, a height of 2.5 at
        /// resolution 0.5 gives 5, and 5 × 1.38 gives a 6.9 font. It is public and static, so
        /// changing it affects all later text drawing.
        /// </summary>
        public static float FactorScalaTexto = 1.38f;
        public static XDashStyle GetXDashStyle(string linetype)
        {
            // The line type name is resolved by DrawUtil into a System.Drawing DashStyle, and only
            // the four named dash variants are carried over; Solid, Custom and any other result
            // fall through to XDashStyle.Solid.
            DashStyle sty = DrawUtil.GetDashStyle(linetype);
            switch (sty)
            {
                case DashStyle.DashDot:
                    return XDashStyle.DashDot;
                case DashStyle.Dash:
                    return XDashStyle.Dash;
                case DashStyle.Dot:
                    return XDashStyle.Dot;
                case DashStyle.DashDotDot:
                    return XDashStyle.DashDotDot;
            }
            return XDashStyle.Solid;
        }

        public static Dictionary<TipoAreaPredio, XBrush> GetXRellenoAreas()
        {
            // A new dictionary and new brushes are built on every call. DibujarMapa looks each
            // area up by type code and uses orange for any type that is not listed here.
            Dictionary<TipoAreaPredio, XBrush> estilos = new Dictionary<TipoAreaPredio, XBrush>()
            {
                {TipoAreaPredio.OTRA,new XSolidBrush( XColors.Aqua)},
                {TipoAreaPredio.RESIDUAL,new XSolidBrush( XColors.Beige)},
                {TipoAreaPredio.OCUPADA_POR_VECINO,new XSolidBrush( XColors.LightGreen)},
                {TipoAreaPredio.EN_POSESION,new XSolidBrush( XColors.Khaki)},
                {TipoAreaPredio.PROPIEDAD_MUNICIPAL,new XSolidBrush( XColors.LightPink)},
                {TipoAreaPredio.AREA_AFECTADA_TRAZO,new XSolidBrush( XColors.LightYellow)}
            };

            return estilos;
        }

        public static Dictionary<TipoPoligonoPH, XBrush> GetXRellenosPH(bool blancoynegro)
        {
            // Index 0, 1 and 2 of this array feed the private, common-private and common brushes.
            // The grey set is used when blancoynegro is true.
            XColor[] colores = blancoynegro ?
                new XColor[] { XColors.DimGray, XColors.Gray, XColors.LightGray } :
                new XColor[] { XColors.Red, XColors.DimGray, XColors.DeepSkyBlue };

            // The AC_ and AD_ entries of the same kind get brushes of the same colour, each a
            // separate XSolidBrush instance.
            Dictionary<TipoPoligonoPH, XBrush> rellenos = new Dictionary<TipoPoligonoPH, XBrush>()
            {
                {TipoPoligonoPH.AC_PRIVADA, new XSolidBrush(colores[0])},
                {TipoPoligonoPH.AC_COMUNPRIVADA, new XSolidBrush(colores[1])},
                {TipoPoligonoPH.AC_COMUN, new XSolidBrush(colores[2])},
                //Repetidos
                {TipoPoligonoPH.AD_PRIVADA, new XSolidBrush(colores[0])},
                {TipoPoligonoPH.AD_COMUNPRIVADA, new XSolidBrush(colores[1])},
                {TipoPoligonoPH.AD_COMUN, new XSolidBrush(colores[2])}
            };

            return rellenos;
        }

        public static bool GetXColorEntidad(Entidad ent, out XColor clr)
        {
            // clr is set before any early return, so callers always receive black when the method
            // returns false.
            clr = XColors.Black;
            if (ent == null) return false;
            string color = ent.GetAttribute("RgbColor");
            if (string.IsNullOrEmpty(color)) return false;
            try
            {
                // Expects the attribute as "r,g,b" integers parsed with Utility.NFI. For example,
                // "255,0,0" gives red. Fewer than three parts, or any part that does not parse,
                // lands in the catch: the result is false and clr stays black.
                string[] cl = color.Split(",".ToCharArray());
                int r = int.Parse(cl[0], Utility.NFI);
                int g = int.Parse(cl[1], Utility.NFI);
                int b = int.Parse(cl[2], Utility.NFI);
                clr = XColor.FromArgb(r, g, b);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static XColor GetXColorByAcIndex(int acindex)
        {
            int r, g, b;

            // Colours whose index Utility.RGBValuesFromColorIndex cannot resolve are drawn in
            // black instead of failing.
            if (Utility.RGBValuesFromColorIndex(acindex, out r, out g, out b))
            {
                return XColor.FromArgb(r, g, b);
            }
            else
            {
                return XColors.Black;
            }
        }

        public static List<XPoint> ListPointF2XPoint(List<PointF> puntos)
        {
            List<XPoint> points = new List<XPoint>();
            foreach (PointF pt in puntos)
                points.Add(new XPoint(pt.X, pt.Y));

            return points;
        }

        public static XSize Size2XSize(SizeF size)
        {
            return new XSize(size.Width, size.Height);
        }

        public static XRect RectF2XRect(RectangleF rcf)
        {
            return new XRect(rcf.X, rcf.Y, rcf.Width, rcf.Height);
        }
        public static XPen Pen2XPen(Pen p)
        {
            // Only the red, green and blue channels and the width are copied, so the XPen is
            // opaque and any dash settings on the source pen are not carried over.
            XColor clr = XColor.FromArgb(p.Color.R, p.Color.G, p.Color.B);
            return new XPen(clr, p.Width);
        }
        /// <summary>
        /// Same family, size and style; the size is taken as it stands, in the unit of the
        /// XGraphics (the Config fonts are in mm).
        /// </summary>
        public static XFont Font2XFont(Font f)
        {
            // The size is passed unchanged and the System.Drawing style flags are cast directly to
            // XFontStyleEx.
            return new XFont(f.FontFamily.Name, f.Size, (XFontStyleEx)f.Style);
        }
        public static XPoint Point2XPoint(PointF pt)
        {
            return new XPoint(pt.X, pt.Y);
        }
        public static XBrush BrushToXBrush(Brush brsh)
        {
            // Only SolidBrush is accepted; any other Brush makes this cast throw
            // InvalidCastException. Alpha is dropped, just as in Pen2XPen.
            SolidBrush sup = (SolidBrush)brsh;
            Color clr = sup.Color;
            XColor xclr = XColor.FromArgb(clr.R, clr.G, clr.B);
            XBrush nbrush = new XSolidBrush(xclr);

            return nbrush;

        }
        public static void DibujarImagen(XGraphics g, Image img, RectangleF rc_foto, bool preserveRatio, out RectangleF nw_rect)
        {
            // nw_rect stays an empty rectangle when img is null or when preserveRatio is false;
            // only the ratio-preserving branch reports where the image actually landed.
            nw_rect = new RectangleF();
            if (img == null) return;
            // The System.Drawing image is serialised to bytes and re-read as an XImage, because
            // PdfSharp draws XImage and not Image. The stream is disposed after drawing.
            byte[] buffimg = Utility.ImageToBytes(img);
            using (MemoryStream stream = new MemoryStream(buffimg, 0, buffimg.Length))
            {
                XImage ximg = XImage.FromStream(stream);
                if (preserveRatio)
                {
                    int wimg = img.Width;
                    int himg = img.Height;

                    double ratio = (double)wimg / (double)himg;

                    double ratiorec = (double)rc_foto.Width / (double)rc_foto.Height;
                    // The divisor fits the image inside rc_foto along its limiting side. For a
                    // 400×200 image (ratio 2) and a 100×100 box (ratio 1), the box is not wider,
                    // so the divisor is 400/100 = 4, giving a 100×50 image.
                    double ratioration = ratiorec > ratio ? (double)himg / (double)rc_foto.Height : (double)wimg / (double)rc_foto.Width;

                    float rw = (float)Math.Round((double)wimg / ratioration);
                    float rh = (float)Math.Round((double)himg / ratioration);

                    // The scaled image is centred in the box. In the example above, x is offset by
                    // (100−100)/2 = 0 and y by (100−50)/2 = 25.
                    float x = rc_foto.X + (float)((rc_foto.Width - rw) / 2.0);
                    float y = rc_foto.Y + (float)((rc_foto.Height - rh) / 2.0);

                    RectangleF rnimg = new RectangleF(x, y, rw, rh);

                    g.DrawImage(ximg, RectF2XRect(rnimg));
                    nw_rect = rnimg;
                }
                else
                {
                    g.DrawImage(ximg, RectF2XRect(rc_foto));
                }
            }
        }
        public static void DibujarMapa(XGraphics g, PredioCatastro _predio, RectangleF rcf, ViewBox vb, bool singrosor, bool blancoynegro, XSmoothingMode smootmod, bool draw_fills)
        {
            // Line pens come from Config keyed by EstiloLineaMapa. Every lookup below falls back
            // to the 0.13 black default pen when the dictionary is null or lacks the key.
            Dictionary<EstiloLineaMapa, Pen> estilos = Config.GetEstilosLinea(singrosor, blancoynegro);
            // Text brush for the C_REFPISOS layer only: the CONSTRUCCION pen's brush when that
            // style exists, otherwise black.
            Brush brtextos = estilos?.ContainsKey(EstiloLineaMapa.CONSTRUCCION) == true ? estilos[EstiloLineaMapa.CONSTRUCCION].Brush : Brushes.Black;
            Pen pldefecto = new Pen(Brushes.Black, 0.13f);
            // Save, then clip to rcf, then translate to its top-left corner, so ViewBox image
            // coordinates are relative to rcf and nothing spills outside it. EndContainer and
            // Restore at the end undo these steps in reverse order.
            g.Save();
            g.IntersectClip(RectF2XRect(rcf));
            g.TranslateTransform(rcf.X, rcf.Y);
            XGraphicsContainer contenedor = g.BeginContainer();
            g.SmoothingMode = smootmod;
            //Dibujando
            if (draw_fills)
            {
                // Area fills are painted first so that all later outlines sit on top of them.
                Dictionary<TipoAreaPredio, XBrush> estilos_rellenos = GetXRellenoAreas();
                if (_predio.CapaAreas != null)
                {
                    foreach (Entidad poli in _predio.CapaAreas.Entidades)
                    {
                        string tc = poli.GetAttribute("CodigoTipoArea");
                        int cdi;

                        // A CodigoTipoArea that is missing or not an integer becomes type 0. Any
                        // type absent from the fill table is painted orange.
                        TipoAreaPredio tp = (TipoAreaPredio)(int.TryParse(tc, out cdi) ? cdi : 0);
                        XBrush brush = estilos_rellenos.ContainsKey(tp) ? estilos_rellenos[tp] : new XSolidBrush(XColors.Orange);
                        EstiloRelleno estilopoli = poli.Estilo;
                        // The brush is always passed. The default border pen is dropped only for
                        // SOLO_RELLENO polygons, which are then filled without an outline.
                        DibujarEntidad(g, vb, poli, estilopoli != EstiloRelleno.SOLO_RELLENO ? Pen2XPen(pldefecto) : null, brush, null);
                    }
                }
            }
            if (_predio.Bloques != null)
            {
                // Two pens per planta layer: a positive NivelCapa of the layer name gets the
                // CONSTRUCCION pen, while zero or below gets the SUBSUELO pen.
                Pen pS1 = estilos?.ContainsKey(EstiloLineaMapa.CONSTRUCCION) == true ? estilos[EstiloLineaMapa.CONSTRUCCION] : pldefecto;
                Pen pS0 = estilos?.ContainsKey(EstiloLineaMapa.SUBSUELO) == true ? estilos[EstiloLineaMapa.SUBSUELO] : pldefecto;
                foreach (var bloque in _predio.Bloques)
                {
                    foreach (var capa in bloque.Plantas)
                    {
                        int nivelpiso = CapaDibujo.NivelCapa(capa.LayerName);
                        foreach (Entidad ent in capa.Entidades)
                        {
                            if (ent == null) continue;
                            DibujarEntidad(g, vb, ent, nivelpiso > 0 ? Pen2XPen(pS1) : Pen2XPen(pS0), null, null);
                        }
                    }
                }
            }
            if (draw_fills)
            {
                Dictionary<TipoPoligonoPH, XBrush> rellenosph = GetXRellenosPH(blancoynegro);
                Dictionary<TipoPoligonoPH, Pen> pens = Config.GetBordesPH(singrosor, blancoynegro);
                if (_predio.CapasPH != null)
                {
                    Pen borde = null;
                    XBrush brsh = null;
                    // CapasPH is walked from last to first, so the first layers in the list are
                    // painted last and end up on top where polygons overlap.
                    for (int i = _predio.CapasPH.Count - 1; i >= 0; i--)
                    {
                        CapaPH capa = _predio.CapasPH[i];
                        brsh = rellenosph.ContainsKey(capa.TipoPoligono) ? rellenosph[capa.TipoPoligono] : new XSolidBrush(XColors.Orange);
                        // A border type missing from Config's table falls back to a grey pen 0.25
                        // wide.
                        borde = pens.ContainsKey(capa.TipoPoligono) ? pens[capa.TipoPoligono] : new Pen(Brushes.Gray, 0.25f);
                        foreach (Entidad ent in capa.Entidades)
                        {
                            if (ent == null) continue;
                            List<PointF> plpoints = vb.PointsToImage(ent.Coordenadas());
                            XPoint[] xps = ListPointF2XPoint(plpoints).ToArray();
                            EstiloRelleno estilopoli = ent.Estilo;
                            // Every shared-ownership polygon that is not border-only is filled
                            // with the brush the table gives for its type (orange when it has none).
                            if (brsh != null && estilopoli != EstiloRelleno.SOLO_BORDE) g.DrawPolygon(brsh, xps, XFillMode.Alternate);
                            if (estilopoli != EstiloRelleno.SOLO_RELLENO) g.DrawPolygon(Pen2XPen(borde), xps);
                        }
                    }
                }
            }

            // The same lot pen outlines PoligonoLote and every entity of CapaLote, with no fill,
            // after the fills and the planta layers have been drawn.
            Pen plote = estilos?.ContainsKey(EstiloLineaMapa.LOTE) == true ? estilos[EstiloLineaMapa.LOTE] : pldefecto;

            if (_predio.PoligonoLote != null)
            {
                List<PointF> plpoints = vb.PointsToImage(_predio.PoligonoLote.Coordenadas());
                List<XPoint> points = ListPointF2XPoint(plpoints);
                g.DrawPolygon(Pen2XPen(plote), points.ToArray());
            }
            if (_predio.CapaLote != null)
            {
                foreach (Entidad ent in _predio.CapaLote.Entidades)
                {
                    List<PointF> plpoints = vb.PointsToImage(ent.Coordenadas());
                    List<XPoint> points = ListPointF2XPoint(plpoints);
                    g.DrawPolygon(Pen2XPen(plote), points.ToArray());
                }
            }

            //Opcionales
            if (_predio.CapasExternas != null && _predio.CapasExternas.Count > 0)
            {
                // External layers go through DibujarCapas, which applies their own line type,
                // width and colour over the default pen.
                DibujarCapas(g, _predio.CapasExternas, vb, Pen2XPen(pldefecto));
            }
            if (_predio.CapasDibujo != null && _predio.CapasDibujo.Count > 0)
            {
                // The REFERENCIA pen is used when present, otherwise a clone of the default pen.
                // The one converted pen is shared by all drawing layers.
                Pen plsec = estilos?.ContainsKey(EstiloLineaMapa.REFERENCIA) == true ? estilos[EstiloLineaMapa.REFERENCIA] : (Pen)pldefecto.Clone();
                foreach (CapaDibujo capa in _predio.CapasDibujo)
                {
                    // Only the layer named exactly "C_REFPISOS" takes the CONSTRUCCION text
                    // colour; text on every other drawing layer is black.
                    Brush brt = capa.LayerName == "C_REFPISOS" ? brtextos : Brushes.Black;
                    foreach (Entidad ent in capa.Entidades)
                    {
                        XBrush brus = BrushToXBrush(brt);
                        DibujarEntidad(g, vb, ent, Pen2XPen(plsec), null, brus);
                    }
                }
            }
            //Dibujo de Vias
            if (_predio.CapaVias != null)
            {
                Pen pvias = estilos?.ContainsKey(EstiloLineaMapa.VIAS) == true ? estilos[EstiloLineaMapa.VIAS] : pldefecto;
                foreach (var ent in _predio.CapaVias.Entidades)
                {
                    // CapaVias entities are drawn inline rather than through DibujarEntidad. They
                    // get no fill, no LineType or LineWeight override and no text, and anything
                    // other than these four geometry types is ignored.
                    if (ent is PoliLinea)
                    {
                        PoliLinea poli = (ent as PoliLinea);

                        List<PointF> plpoints = vb.PointsToImage(poli.Coordenadas());
                        List<XPoint> points = ListPointF2XPoint(plpoints);

                        // A polyline with zero or one vertex cannot form a line, so it is logged
                        // to the console and skipped; the loop continues with the next entity.
                        if (plpoints.Count <= 1)
                        {
                            Console.WriteLine(string.Format("No es posible dibujar una polilinea con {0} vertices", plpoints.Count));
                            continue;
                        }
                        if (poli.Closed)
                        {
                            g.DrawPolygon(Pen2XPen(pvias), points.ToArray());
                        }
                        else
                        {
                            g.DrawLines(Pen2XPen(pvias), points.ToArray());
                        }
                    }
                    if (ent is Linea)
                    {
                        Linea el = (ent as Linea);

                        List<PointF> plpoints = vb.PointsToImage(el.Coordenadas());
                        List<XPoint> points = ListPointF2XPoint(plpoints);

                        g.DrawLines(Pen2XPen(pvias), points.ToArray());
                    }
                    if (ent is Circulo)
                    {
                        Circulo el = (ent as Circulo);

                        List<PointF> plpoints = vb.PointsToImage(el.Coordenadas());
                        List<XPoint> points = ListPointF2XPoint(plpoints);

                        g.DrawPolygon(Pen2XPen(pvias), points.ToArray());
                    }
                    if (ent is Arco)
                    {
                        Arco arc = (ent as Arco);

                        List<PointF> plpoints = vb.PointsToImage(arc.Coordenadas());
                        List<XPoint> points = ListPointF2XPoint(plpoints);

                        g.DrawLines(Pen2XPen(pvias), points.ToArray());
                    }

                }
            }


            // EndContainer and Restore must be paired with BeginContainer and Save above, so the
            // clip and translation do not leak into the caller's later drawing on g.
            g.EndContainer(contenedor);
            g.Restore();
        }

        //EXTERNO
        public static void DibujarCapas(XGraphics g, List<CapaDibujo> listacapas, ViewBox vb, XPen pen_default)
        {
            // A null pen_default falls back to a black pen 0.15 wide. Each layer copies it, so the
            // caller's pen is never modified.
            XPen defp = pen_default ?? new XPen(XColors.Black, 0.15);
            if (listacapas != null && listacapas.Count > 0)
            {
                foreach (CapaDibujo dinfo in listacapas)
                {
                    // Layers marked NoImprimible are left out entirely.
                    if (dinfo.NoImprimible) continue;

                    XPen pllay = new XPen(defp);
                    // A null or "Continuous" line type keeps the default dash, as does a name for
                    // which DrawUtil has no dash pattern.
                    if (dinfo.TipoLinea != null && dinfo.TipoLinea != "Continuous")
                    {
                        float[] dshpat = DrawUtil.GetDashPattern(dinfo.TipoLinea);
                        if (dshpat != null)
                        {
                            pllay.DashStyle = XDashStyle.Custom;
                            pllay.DashPattern = Utility.ArrayFloat2Double(dshpat);
                        }
                    }
                    if (dinfo.GrosorLinea > 0)
                    {
                        // GrosorLinea is divided by 100 and rounded with Math.Round's
                        // round-half-to-even rule. For example, 150 gives 1.5, which becomes 2,
                        // and 250 gives 2.5, which also becomes 2. Zero or negative values keep
                        // the default width.
                        pllay.Width = (float)Math.Round((double)dinfo.GrosorLinea / 100.0);
                    }

                    XBrush brs2 = XBrushes.Black;
                    // Colour indexes 0 and 7 keep the default pen colour and black text. Any other
                    // index sets both the pen and the text brush from GetXColorByAcIndex.
                    if (dinfo.ColorIndex != 0 && dinfo.ColorIndex != 7)
                    {
                        XColor pclr = GetXColorByAcIndex(dinfo.ColorIndex);
                        pllay.Color = pclr;
                        brs2 = new XSolidBrush(pclr);
                    }

                    // The layer colour is saved here because pllay.Color is overwritten for each
                    // entity; restoring from colorCapa stops one entity's RgbColor from carrying
                    // over to the next.
                    XColor colorCapa = pllay.Color;
                    foreach (Entidad ent in dinfo.Entidades)
                    {
                        XColor entcolor;
                        // A per-entity RgbColor overrides the layer colour for that entity only;
                        // entities without one are drawn in the layer colour.
                        pllay.Color = GetXColorEntidad(ent, out entcolor) ? entcolor : colorCapa;
                        DibujarEntidad(g, vb, ent, pllay, null, brs2);
                    }
                }
            }
        }

        /// <summary>
        /// El punto de inserción de todos los items del dibujo es en la esquina superior izquierda
        /// </summary>
        public static void DibujarEntidad(XGraphics g, ViewBox vb, Entidad ent, XPen pline, XBrush brshplg, XBrush brshtxt)
        {
            // Null entities are ignored. The type checks below are independent ifs, so an entity
            // matching none of them draws nothing, and a null pline or null brush simply omits
            // that part.
            if (ent == null) return;

            List<PointF> plpoints; List<XPoint> points;
            XPen pldibujo = null;
            if (pline != null)
            {
                // The pen is copied so that the per-entity dash and width changes below do not
                // alter the caller's pen, which DibujarCapas reuses for every entity in a layer.
                pldibujo = new XPen(pline);
                string linetype = ent.GetAttribute("LineType");

                // A LineType with a known dash pattern becomes a custom pattern. Otherwise the
                // name is mapped through GetXDashStyle, which yields Solid for anything
                // unrecognised.
                if (!string.IsNullOrEmpty(linetype))
                {
                    float[] dpt = DrawUtil.GetDashPattern(linetype);
                    if (dpt != null)
                    {
                        pldibujo.DashStyle = XDashStyle.Custom;
                        pldibujo.DashPattern = Utility.ArrayFloat2Double(dpt);
                    }
                    else
                    {
                        pldibujo.DashStyle = GetXDashStyle(linetype);
                    }
                }
                // LineWeight must be a positive integer. It is divided by 100 and rounded to the
                // nearest whole width, so 70 gives 1. Non-numeric or non-positive values leave the
                // width unchanged.
                string tlinea = ent.GetAttribute("LineWeight");
                if (!string.IsNullOrWhiteSpace(tlinea))
                {
                    int iten;
                    if (int.TryParse(tlinea, out iten))
                    {
                        if (iten > 0)
                        {
                            pldibujo.Width = (float)Math.Round((double)iten / 100.0);
                        }
                    }
                }

            }
            //Dibujando
            if (ent is PoliLinea)
            {
                PoliLinea poli = (ent as PoliLinea);

                plpoints = vb.PointsToImage(poli.Coordenadas());
                points = ListPointF2XPoint(plpoints);

                // Polylines with fewer than two projected points are logged and the whole method
                // returns.
                if (plpoints.Count <= 1)
                {
                    Console.WriteLine(string.Format("No es posible dibujar una polilinea con {0} vertices", plpoints.Count));
                    return;
                }
                // Closed polylines are filled first, using the alternate (even-odd) rule, and
                // outlined second, so the border stays visible over the fill. Open polylines get
                // lines only and are never filled.
                if (poli.Closed)
                {
                    if (brshplg != null) g.DrawPolygon(brshplg, points.ToArray(), XFillMode.Alternate);
                    if (pldibujo != null) g.DrawPolygon(pldibujo, points.ToArray());
                }
                else
                {
                    if (pldibujo != null) g.DrawLines(pldibujo, points.ToArray());
                }
            }
            if (ent is Linea)
            {
                Linea el = (ent as Linea);

                plpoints = vb.PointsToImage(el.Coordenadas());
                points = ListPointF2XPoint(plpoints);

                if (pldibujo != null) g.DrawLines(pldibujo, points.ToArray());
            }
            if (ent is Circulo)
            {
                Circulo el = (ent as Circulo);

                plpoints = vb.PointsToImage(el.Coordenadas());
                points = ListPointF2XPoint(plpoints);

                // A Circulo is drawn as the polygon of its Coordenadas points, filled and outlined
                // in the same order as closed polylines.
                if (brshplg != null) g.DrawPolygon(brshplg, points.ToArray(), XFillMode.Alternate);
                if (pldibujo != null) g.DrawPolygon(pldibujo, points.ToArray());
            }
            if (ent is Arco)
            {
                Arco arc = (ent as Arco);

                plpoints = vb.PointsToImage(arc.Coordenadas());
                points = ListPointF2XPoint(plpoints);

                if (pldibujo != null) g.DrawLines(pldibujo, points.ToArray());
            }
            // Single-line text is drawn only when a text brush is given; map calls that pass null
            // for brshtxt skip all text.
            if (ent is ETexto && brshtxt != null)
            {
                ETexto etxt = (ent as ETexto);

                try
                {
                    // Font size is the text height in model units divided by the ViewBox
                    // resolution, then scaled by FactorScalaTexto.
                    float ftam = Convert.ToSingle(etxt.AlturaTexto / vb.Resolution);
                    XStringFormat lftal = new XStringFormat() { LineAlignment = XLineAlignment.Near, Alignment = XStringAlignment.Near };
                    // Because strings are anchored at their top-left corner, the insertion point
                    // is shifted through Punto.PolarPoint. The first step is 1.18 text heights at
                    // the rotation plus a quarter turn, and the second is 0.1 heights at the
                    // rotation plus a half turn.
                    Punto referenciatxt = Punto.PolarPoint(etxt.Posicion, etxt.Rotacion + Math.PI * 0.5, etxt.AlturaTexto * 1.18);
                    referenciatxt = Punto.PolarPoint(referenciatxt, etxt.Rotacion + Math.PI, etxt.AlturaTexto * 0.1);
                    PointF pttext = vb.PointToImage(referenciatxt);
                    XFont f = new XFont("Arial", ftam * FactorScalaTexto);
                    if (etxt.Rotacion == 0.0)
                    {
                        g.DrawString(etxt.Texto, f, brshtxt, Point2XPoint(pttext), lftal);
                    }
                    else
                    {

                        //Alinear texto a punto de referencia
                        g.Save();
                        // For rotated text, the frame is moved to the anchor and rotated by the
                        // negated angle in degrees, so the string pivots about its own anchor.
                        // Save and Restore keep this transform from affecting later entities.
                        float grados = Convert.ToSingle(GUtil.ToDegrees(etxt.Rotacion));

                        g.TranslateTransform(pttext.X, pttext.Y);
                        g.RotateTransform(grados * -1.0f);
                        PointF pt0 = new PointF(0, 0);
                        g.DrawString(etxt.Texto, f, brshtxt, Point2XPoint(pt0), lftal);

                        g.Restore();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while building or drawing this text is written to the console,
                    // so one bad text entity does not stop the rest of the drawing.
                    Console.WriteLine(ex.Message, vb.Resolution, etxt.AlturaTexto);
                }


            }
            if (ent is MLTexto && brshtxt != null)
            {
                MLTexto mltxt = (ent as MLTexto);
                // Uses the same font sizing as single-line text. The layout box width is Ancho
                // divided by the resolution and enlarged by 10%.
                float ftam = Convert.ToSingle(mltxt.AlturaTexto / vb.Resolution);

                PointF pttext = vb.PointToImage(mltxt.Posicion);
                XFont f = new XFont("Arial", ftam * FactorScalaTexto);
                double anchot = mltxt.Ancho;
                string hactual = mltxt.GetAttribute("ActualHeight");
                float wrec = Convert.ToSingle(anchot / vb.Resolution);
                wrec *= 1.1f;
                double val;

                // The box height comes from the ActualHeight attribute when it parses as a number
                // with Utility.NFI; otherwise it is derived from Ancho. Either value is scaled by
                // 1.1 and divided by the resolution.
                if (hactual != null && double.TryParse(hactual, System.Globalization.NumberStyles.Number, Utility.NFI, out val))
                {
                    anchot = val;
                }

                anchot *= 1.1f;
                float hrec = Convert.ToSingle(anchot / vb.Resolution);

                SizeF recsize = new SizeF(wrec, hrec);

                // A missing Attachment counts as "TopLeft", which leaves both offsets at zero.
                string attch = mltxt.GetAttribute("Attachment") ?? "TopLeft";

                XStringFormat lftal = new XStringFormat() { LineAlignment = XLineAlignment.Center };
                XParagraphAlignment xpalign = XParagraphAlignment.Left;

                //Calcular Offset de referencia

                float ofsx = 0f;

                // The suffix of the attachment name sets the horizontal offset and paragraph
                // alignment: none for Left, half the width for Center and the full width for
                // Right.
                if (Regex.IsMatch(attch, "Center$"))
                {
                    ofsx = 0.5f;
                    lftal.Alignment = XStringAlignment.Center; lftal.LineAlignment = XLineAlignment.Center;
                    xpalign = XParagraphAlignment.Center;
                }
                if (Regex.IsMatch(attch, "Right$"))
                {
                    ofsx = 1f;
                    lftal.Alignment = XStringAlignment.Far; lftal.LineAlignment = XLineAlignment.Center;
                    xpalign = XParagraphAlignment.Right;
                }

                float ofsy = 0f;

                // The prefix sets the vertical offset. For example, "MiddleCenter" on a 40×10 box
                // shifts it 20 left and 5 up, so the insertion point sits at the box centre.
                if (Regex.IsMatch(attch, "^Middle")) ofsy = 0.5f;
                if (Regex.IsMatch(attch, "^Bottom")) ofsy = 1f;

                // Unrotated text places the box at the projected point minus the fractional
                // offsets and wraps the text inside it with XTextFormatter.
                if (mltxt.Rotacion == 0.0)
                {
                    RectangleF recdraw = new RectangleF(pttext, recsize);
                    //Moverlo en el offset negativo
                    recdraw.X -= recdraw.Width * ofsx;
                    recdraw.Y -= recdraw.Height * ofsy;

                    XTextFormatter tf = new XTextFormatter(g);
                    tf.Alignment = xpalign;
                    tf.DrawString(mltxt.Texto(), f, brshtxt, RectF2XRect(recdraw), XStringFormats.TopLeft);
                }
                else
                {
                    //Alinear texto a punto de referencia
                    g.Save();
                    float grados = Convert.ToSingle(GUtil.ToDegrees(mltxt.Rotacion));

                    g.TranslateTransform(pttext.X, pttext.Y);
                    g.RotateTransform(grados * -1.0f);

                    //Mover en el contexto del nuevo sistema
                    float desplazamientoX = 0f - recsize.Width * ofsx;//desplazamiento en x
                    // Inside the translated and rotated frame, the anchor is the origin, so the
                    // box starts at the negative offsets. This keeps the attachment point fixed
                    // while the box rotates around it.
                    float desplazamientoY = 0f - recsize.Height * ofsy;//desplazamiento en y
                    //Calculado todo en el nuevo contexto
                    RectangleF recdraw = new RectangleF(desplazamientoX, desplazamientoY, wrec, hrec);

                    XTextFormatter tf = new XTextFormatter(g);
                    tf.Alignment = xpalign;
                    tf.DrawString(mltxt.Texto(), f, brshtxt, RectF2XRect(recdraw), XStringFormats.TopLeft);
                    g.Restore();
                }
            }
        }
        public static void DibujarTextoAjustado(XGraphics G, string texto, RectangleF recdelim, XFont fuente, XStringFormat fmttexto, XBrush brocha)
        {
            // A null text is drawn as an empty string.
            string txt = texto ?? "";
            XSize stringsize = G.MeasureString(txt, fuente);
            // Only width is checked. When the text is too wide, the font shrinks in proportion: a
            // 10-point font measuring 50 in a 40-wide box becomes 10 × 40/50 = 8, keeping the same
            // family, style and PDF options.
            if (stringsize.Width > recdelim.Width)
            {
                double ftam = fuente.Size * (recdelim.Width / stringsize.Width);
                XFont txfont = new XFont(fuente.FontFamily.Name, ftam, fuente.Style, fuente.PdfOptions);
                G.DrawString(txt, txfont, brocha, Grid.RectF2XRect(recdelim), fmttexto);
            }
            else
            {
                G.DrawString(txt, fuente, brocha, Grid.RectF2XRect(recdelim), fmttexto);
            }
        }
        //
        public static SizeF GetSizeItemCollec(ItemsCollection blo, float hrow, float col0, float colWidth)
        {
            // One extra row is reserved for the header. For example, 3 items at row height 5 give
            // 20. Width is the first column plus one column per bloque: 30 + 2 × 15 = 60.
            int nrobuid = blo.NumeroBloques;
            float h = (blo.Count + 1) * hrow;
            float w = col0 + (nrobuid * colWidth);
            return new SizeF(w, h);
        }
        //
        public static Grid GetGridFromItemCollec(ItemsCollection blo, float hrow, float col0, float colWidth, PointF ubic)
        {
            // The grid gets the first column and then one column per bloque. Rows are not divided
            // here; callers that need row cells must divide them.
            SizeF size = GetSizeItemCollec(blo, hrow, col0, colWidth);
            RectangleF rc = new RectangleF(ubic, size);
            //
            Grid gd = new Grid(rc);
            gd.AddColumns(col0);
            for (int i = 0; i < blo.NumeroBloques; i++) gd.AddColumns(colWidth);
            return gd;
        }
        //
        public static void DibujarItemCollection(XGraphics G, ItemsCollection itmColl, PointF posicion, int nrocolumnas, List<int> columnas, Config dconfig, out Grid dgrid, string description = null, List<string> colheaders = null, Dictionary<string, string> abrevs = null)
        {
            // The header text suffix, the value format and the header fill colour all come from
            // dconfig. The header fill is read as an HTML colour string.
            string txtsufijo = dconfig.SufijoEncab;

            string formato = dconfig.FormatoDato;
            string fechaencab = dconfig.ColorRellenoEncab;

            string titulo = description ?? itmColl.Descripcion;

            XFont fontdatos = Font2XFont(dconfig.FuenteDato);
            XFont fontdescripcion = Font2XFont(dconfig.FuenteDescrip);
            XFont fontencabezado = Font2XFont(dconfig.FenteEncabezado);

            float wcoldescrip = dconfig.AnchoColDesc;
            float wcol = dconfig.AnchoColumnas;
            float hrow = dconfig.AlturaFilas;

            XPen pmedian = Pen2XPen(dconfig.PlumaMediana);
            XPen pthinx = Pen2XPen(dconfig.PlumaDelgada);
            XPen pthickx = Pen2XPen(dconfig.PlumaGruesa);

            // The grid has one header row plus one row per item, and a description column plus
            // nrocolumnas data columns, each of uniform width.
            int nfilas = itmColl.Count + 1;
            float wdibujogrid = wcoldescrip + wcol * nrocolumnas;
            float hdibujogrid = nfilas * hrow;

            float xini = posicion.X;

            RectangleF rgrid = new RectangleF(posicion, new SizeF(wdibujogrid, hdibujogrid));
            Grid gdraw = new Grid(rgrid);
            gdraw.DivideNRows(nfilas);
            gdraw.AddColumns(wcoldescrip);
            for (int i = 0; i < nrocolumnas; i++) gdraw.AddColumns(wcol);

            // The header band is filled before the grid lines are drawn so that the lines stay
            // visible over the fill.
            if (!string.IsNullOrWhiteSpace(fechaencab))
            {
                Color rellenah = Utility.FromHTML(fechaencab);
                XBrush sb = new XSolidBrush(XColor.FromArgb(rellenah.R, rellenah.G, rellenah.B));
                G.DrawRectangle(sb, posicion.X, posicion.Y, wdibujogrid, hrow);
            }

            gdraw.DrawGrid(G, pthinx, pthinx);

            RectangleF? lastrect = null;
            //Dibujar Titulo
            RectangleF rc00 = gdraw.GetRectCell(0, 0);
            // The title goes in cell (0,0), nudged 0.5 to the right. A medium-weight line then
            // separates the header row from the data across the full grid width.
            if (titulo != null)
            {
                rc00.X += 0.5f;
                G.DrawString(titulo, fontencabezado, XBrushes.Black, RectF2XRect(rc00), XStringFormats.TopLeft);

                G.DrawLine(pmedian, xini, rc00.Bottom, xini + wdibujogrid, rc00.Bottom);
            }

            //Dibujar Columans Cabecera
            for (int i = 0; i < columnas.Count; i++)
            {
                int ncol = columnas[i];
                // Header cells follow the order of columnas, and each label comes from colheaders
                // by the column number. Without a label, a name is generated: column 2 becomes
                // "B3", followed by the configured suffix.
                string cabecera = (colheaders != null && ncol < colheaders.Count) ? colheaders[ncol] : ("B" + (ncol + 1));
                cabecera += txtsufijo;

                rc00 = gdraw.GetRectCell(i + 1, 0);
                rc00.X -= 1;
                rc00.Width += 2;
                G.DrawString(cabecera, fontencabezado, XBrushes.Black, RectF2XRect(rc00), XStringFormats.Center);
            }

            //Filas

            bool trunction = int.TryParse(itmColl.GetAttribute("_TRUNCAR_TEXTO_"), out int ntrunction);
            // Text truncation is enabled only when the collection's _TRUNCAR_TEXTO_ attribute
            // parses as an integer, which becomes the length limit.
            for (int i = 0; i < itmColl.Count; i++)
            {

                //Descripcion
                ItemBloques detalle = itmColl[i];

                rc00 = gdraw.GetRectCell(0, i + 1);
                rc00.X += 0.2f;
                rc00.Width += 0.2f;

                // The DESCRIPCION attribute takes precedence over Descripcion. An exact match in
                // abrevs replaces it before truncation and fitting.
                string ntx = detalle.GetAttribute("DESCRIPCION") ?? detalle.Descripcion;
                if (abrevs != null && abrevs.ContainsKey(ntx)) { ntx = abrevs[ntx]; }
                if (trunction) ntx = DrawUtil.Truncate(ntx, ntrunction);

                DibujarTextoAjustado(G, ntx, rc00,
                    fontdescripcion, XStringFormats.TopLeft, XBrushes.Black);

                // Rows marked _FILA_EXTRA_ "SI" show only their description. They write no values
                // and do not update lastrect, so they fall into the crossed-out region below.
                string colfinal = detalle.GetAttribute("_FILA_EXTRA_");
                if (colfinal == "SI") continue;

                //Dibujar Datos
                for (int j = 0; j < columnas.Count; j++)
                {
                    int nc = columnas[j];
                    decimal valor = detalle[nc];
                    string str_valor;
                    // With the "_X_" format, positive values show "X". Otherwise values are
                    // formatted with the configured format string and Utility.NFI. In both cases,
                    // zero and negative values show "-".
                    if (formato == "_X_")
                    {

                        str_valor = valor > 0 ? "X" : "-";
                    }
                    else
                    {
                        str_valor = valor > 0 ? valor.ToString(formato, Utility.NFI) : "-";
                    }

                    RectangleF nrc = gdraw.GetRectCell(j + 1, i + 1);
                    // lastrect ends up as the last value cell written: the last selected column of
                    // the last non-extra row. It marks where the data stops.
                    lastrect = gdraw.GetRectCell(j + 1, i + 1);
                    //Buffer
                    nrc.Width += 2;
                    nrc.X -= 1;
                    DibujarTextoAjustado(G, str_valor, nrc,
                        fontdatos, XStringFormats.Center, XBrushes.Black);
                }
            }

            //Última celda trazar cruz
            PointF pstart = gdraw.GetRectCell(1, 1).Location;
            TacharFilas conf_tachado = dconfig.TacharDatosNulos;
            //Se termino con el final de alguna fila
            if (lastrect.HasValue)
            {
                // When the data stops short of the right edge, the unused columns from the header
                // bottom down to the last data row are struck through. DOBLE draws an X, SIMPLE
                // draws a single diagonal and any other setting draws nothing.
                RectangleF lrect = lastrect.Value;
                //Dibujar cruz a la derecha
                if (lrect.Right < rgrid.Right)
                {
                    if (conf_tachado == TacharFilas.DOBLE)
                    {
                        G.DrawLine(pthinx, lrect.Right, rgrid.Top + hrow, rgrid.Right, lrect.Bottom);
                        G.DrawLine(pthinx, lrect.Right, lrect.Bottom, rgrid.Right, rgrid.Top + hrow);
                    }
                    else if (conf_tachado == TacharFilas.SIMPLE)
                    {
                        G.DrawLine(pthinx, lrect.Right, rgrid.Top + hrow, rgrid.Right, lrect.Bottom);
                    }


                }
                //Dibujar cruz debajo
                if (lrect.Bottom < rgrid.Bottom)
                {
                    // When trailing rows hold no values, the area below the last data row is
                    // struck through, starting from the left edge of the description column and
                    // running to the grid's bottom-right corner.
                    float xini0 = gdraw.GetRectCell(0, 1).Left;
                    if (conf_tachado == TacharFilas.DOBLE)
                    {
                        G.DrawLine(pthinx, xini0, lrect.Bottom, rgrid.Right, rgrid.Bottom);
                        G.DrawLine(pthinx, xini0, rgrid.Bottom, rgrid.Right, lrect.Bottom);
                    }
                    else if (conf_tachado == TacharFilas.SIMPLE)
                    {
                        G.DrawLine(pthinx, xini0, rgrid.Bottom, rgrid.Right, lrect.Bottom);
                    }
                }
            }
            else
            {
                //No hay filas: La cruz debe atraviezar hasta la esquina
                if (conf_tachado == TacharFilas.DOBLE)
                {
                    // With no value cell written at all, the strike-through runs from the top-left
                    // of cell (1,1) to the grid's bottom-right corner.
                    G.DrawLine(pthinx, pstart.X, pstart.Y, rgrid.Right, rgrid.Bottom);
                    G.DrawLine(pthinx, pstart.X, rgrid.Bottom, rgrid.Right, pstart.Y);
                }
                else if (conf_tachado == TacharFilas.SIMPLE)
                {
                    G.DrawLine(pthinx, pstart.X, pstart.Y, rgrid.Right, rgrid.Bottom);
                }
            }

            // The thick border is drawn last so it covers the thin grid lines and strike-through
            // ends. The Grid is returned through the out parameter so callers can place content
            // relative to its cells.
            gdraw.DrawBorder(G, pthickx);
            dgrid = gdraw;
        }
    }
}
