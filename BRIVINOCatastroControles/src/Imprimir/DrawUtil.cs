/*
 * Converts cadastral layers and entities into GDI+ drawing calls for printing and preview.
 * DibujarCapas walks each printable layer. It builds a pen and text brush from the layer's line
 * type, weight and colour index, then passes each entity to DibujarEntidad. DibujarEntidad refines
 * that pen from the entity's own LineType and LineWeight attributes. It then draws polylines,
 * lines, circles, arcs and single-line or multi-line text in image coordinates obtained from the
 * ViewBox. GetDashPattern, GetDashStyle and GetColorEntidad translate text attributes into pen
 * settings.
 */
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using RenlaRio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace BRIVINO.Catastro.Controles.Imprimir
{
    /// <summary>
    /// Holds only static members, so it is used without creating an instance.
    /// </summary>
    public sealed class DrawUtil
    {
        /// <summary>
        /// Maps a line type name to one of the built-in GDI+ dash styles, testing the upper-cased
        /// name against the rules in order and returning the first match; null, empty or unmatched
        /// names give Solid.
        /// </summary>
        public static DashStyle GetDashStyle(string linetype)
        {
            if (linetype != null && linetype != String.Empty)
            {
                // Names after ^ must start with that word, so "CENTER2" or "dashdot" count as
                // dash-dot; ISO names may appear anywhere in the string.
                string tr = "^DASHDOT|^CENTER|ISO04W100|ISO08W100|ISO10W100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return DashStyle.DashDot;
                tr = "^HIDDEN|^DASHED|ISO02W100|ISO03W100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return DashStyle.Dash;
                tr = "^DOT|ISO07W100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return DashStyle.Dot;
                // This catch-all for any two-digit ISO...W100 name is tested last, so ISO02W100 is
                // already claimed by the dash rule while, for example, ISO05W100 ends here as
                // DashDotDot.
                tr = "^BORDER|^DIVIDE|^PHANTOM|ISO\\d\\dW100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return DashStyle.DashDotDot;
            }
            return DashStyle.Solid;
        }

        /// <summary>
        /// Uses the same matching rules as GetDashStyle but returns a custom dash/gap array, or
        /// null when nothing matches; GDI+ reads these lengths as multiples of the pen width, so
        /// the pattern grows with thicker lines.
        /// </summary>
        public static float[] GetDashPattern(string linetype)
        {
            if (!string.IsNullOrWhiteSpace(linetype))
            {
                string tr = "^DASHDOT|^CENTER|ISO04W100|ISO08W100|ISO10W100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return new float[] { 3, .5f, .5f, .5f };
                tr = "^HIDDEN|^DASHED|ISO02W100|ISO03W100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return new float[] { 2, .5f };
                tr = "^DOT|ISO07W100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return new float[] { .5f, .5f };
                tr = "^BORDER|^DIVIDE|^PHANTOM|ISO\\d\\dW100";
                if (Regex.IsMatch(linetype.ToUpper(), tr)) return new float[] { 3, .5f, .5f, .5f, .5f, .5f };
            }
            return null;
        }

        /// <summary>
        /// Reads the "RgbColor" attribute as "r,g,b". For example, "255,0,0" gives red and true. A
        /// null entity, a missing attribute, fewer than three parts, non-numeric parts or values
        /// outside 0–255 all leave clr Black and return false.
        /// </summary>
        public static bool GetColorEntidad(Entidad ent, out Color clr)
        {
            clr = Color.Black;
            if (ent == null) return false;
            string rgba_cadena = ent.GetAttribute("RgbColor");
            if (String.IsNullOrEmpty(rgba_cadena)) return false;
            try
            {
                // Parts beyond the third are ignored, and a missing part makes the indexing throw
                // into the catch below.
                var sps = rgba_cadena.Split(",".ToCharArray());
                int r = int.Parse(sps[0], Utility.NFI);
                int g = int.Parse(sps[1], Utility.NFI);
                int b = int.Parse(sps[2], Utility.NFI);
                clr = Color.FromArgb(r, g, b);
                return true;
            }catch{
                return false;
            }
        }

        /// <summary>
        /// Draws every layer not marked NoImprimible in list order. Each entity takes its own
        /// RgbColor when present and the layer colour otherwise. A null pen_default falls back to a
        /// thin black pen.
        /// </summary>
        public static void DibujarCapas(Graphics g, List<CapaDibujo> listacapas,ViewBox vb,Pen pen_default)
        {
            Pen pline_default = pen_default ?? new Pen(Color.Black, .15f);
            if (listacapas != null && listacapas.Count > 0)
            {
                foreach (var c in listacapas)
                {
                    if (c.NoImprimible) continue;
                    // A fresh clone per layer keeps one layer's dash, width and colour from
                    // carrying into the next and leaves the caller's pen untouched.
                    Pen pen1 = (Pen)pline_default.Clone();
                    Brush brsh_txt = Brushes.Black;
                    if (c.TipoLinea != null && c.TipoLinea != "Continuous") 
                    {
                        var pat_ = GetDashPattern(c.TipoLinea);
                        if (pat_ != null) 
                        {
                            pen1.DashStyle = DashStyle.Custom;
                            pen1.DashPattern = pat_;
                        }
                    }
                    if (c.GrosorLinea > 0)
                    {
                        // Weight is divided by 100 and rounded half-to-even, e.g. 250 gives 2 and
                        // 260 gives 3.
                        pen1.Width = (float)Math.Round(c.GrosorLinea / 100d);
                    }
                    brsh_txt = Brushes.Black;
                    // Indexes 0 and 7 keep the default pen colour and black text; any other index
                    // sets both the pen and the text brush.
                    if (c.ColorIndex != 0 && c.ColorIndex != 7)
                    {
                        var acColor = Utility.GetColorByAcIndex(c.ColorIndex);
                        pen1.Color = acColor;
                        brsh_txt = new SolidBrush(acColor);
                    }
                    // Saved because the loop below overwrites pen1.Color per entity, and the next
                    // entity must fall back to the layer colour.
                    Color capaColor = pen1.Color;
                    foreach (var e in c.Entidades)
                    {
                        Color colorEntidad;
                        // An entity colour applies only to that entity; entities without one use
                        // the layer colour.
                        pen1.Color = DrawUtil.GetColorEntidad(e, out colorEntidad) ? colorEntidad : capaColor;
                        // The fill brush is null here, so closed shapes on layers are outlined but
                        // never filled.
                        DrawUtil.DibujarEntidad(g, vb, e, pen1, null,brsh_txt);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one entity with its own copy of pline, adjusted by the entity's LineType and
        /// LineWeight. A null pline skips all outlines, a null brshplg skips fills and a null
        /// brshtxt skips text. Each type test runs separately.
        /// </summary>
        public static void DibujarEntidad(Graphics g, ViewBox vb, Entidad ent, Pen pline, Brush brshplg, Brush brshtxt)
        {
            if (ent == null) return;
            List<PointF> pf;
            Pen pen_ = null;
            if (pline != null)
            {
                // Cloned so entity-level dash and width changes never alter the pen the caller
                // reuses for other entities.
                pen_ = pline.Clone() as Pen;
                string lt = ent.GetAttribute("LineType");
                if (!String.IsNullOrEmpty(lt))
                {
                    var pat_ = GetDashPattern(lt);
                    if (pat_ != null)
                    {
                        pen_.DashStyle = DashStyle.Custom;
                        pen_.DashPattern = GetDashPattern(lt);
                    }
                    else
                    {
                        pen_.DashStyle = GetDashStyle(lt);
                    }
                }
                string lw = ent.GetAttribute("LineWeight");
                if (!string.IsNullOrWhiteSpace(lw))
                {
                    int lww;
                    if (int.TryParse(lw, out lww))
                    {
                        if (lww > 0)
                        {
                            // Same scaling as layer weights: the attribute value over 100,
                            // rounded; non-numeric or non-positive values keep the layer width.
                            pen_.Width = (float)Math.Round(lww / 100d);
                        }
                    }
                }
            }

            if (ent is PoliLinea)
            {
                var pl = (ent as PoliLinea);
                pf = vb.PointsToImage(pl.Coordenadas());
                // DrawLines needs at least two points, so shorter polylines are reported to the
                // console and skipped.
                if (pf.Count < 2)
                {
					Console.WriteLine(String.Format("No es posible dibujar una polilinea con {0} vertices", pf.Count));
                    return;
                }
                if (pl.Closed)
                {
                    if (brshplg != null)g.FillPolygon(brshplg, pf.ToArray());
                    if (pen_ != null)g.DrawPolygon(pen_, pf.ToArray());
                }
                else
                {
                    if (pen_ != null)g.DrawLines(pen_, pf.ToArray());
                }
            }
            if (ent is Linea)
            {
                var pl = (ent as Linea);
                pf = vb.PointsToImage(pl.Coordenadas());
                if (pen_ != null)g.DrawLines(pen_, pf.ToArray());
            }
            // Circles come as a point list from Coordenadas and are drawn as a polygon, filled
            // first so the outline stays on top.
            if (ent is Circulo)
            {
                var cir = (ent as Circulo);
                pf = vb.PointsToImage(cir.Coordenadas());
                if (brshplg != null) g.FillPolygon(brshplg, pf.ToArray());
                if (pen_ != null) g.DrawPolygon(pen_, pf.ToArray());
            }
            if (ent is Arco)
            {
                var cir = (ent as Arco);
                pf = vb.PointsToImage(cir.Coordenadas());
                if (pen_ != null) g.DrawLines(pen_, pf.ToArray());
            }

            if (ent is ETexto && brshtxt != null)
            {
                var txte = (ent as ETexto);
                try
                {
                    // Text height in map units divided by the ViewBox resolution gives the size
                    // basis in image units, which then sets the Arial font size.
                    float scale = Convert.ToSingle(txte.AlturaTexto / vb.Resolution);
                    //desplaza el punto de insertacion hacia arriba
                    Punto pi = Punto.PolarPoint(txte.Posicion, txte.Rotacion + Math.PI / 2, txte.AlturaTexto * 1.18);
                    pi = Punto.PolarPoint(pi, txte.Rotacion + Math.PI, txte.AlturaTexto * 0.1);
                    PointF plf = vb.PointToImage(pi);
                    Font f = new Font("Arial", scale * 3.8478f);
                    if (txte.Rotacion == 0)
                    {
                        g.DrawString(txte.Texto, f, brshtxt, plf);
                    }
                    else
                    {
                        // The current transform is copied so it can be restored after rotating;
                        // otherwise every later entity would be drawn rotated.
                        Matrix lmtx = g.Transform.Clone();
                        float angulo = Convert.ToSingle(GUtil.ToDegrees(txte.Rotacion));
                        g.TranslateTransform(plf.X, plf.Y);
                        g.RotateTransform(angulo * -1);
                        PointF pff = new PointF(0f, 0f);
                        g.DrawString(txte.Texto, f, brshtxt, pff);
                        g.Transform = lmtx;
                    }
                }catch (Exception ex){
                    Console.WriteLine(ex.Message, vb.Resolution, txte.AlturaTexto);
                }
            }

            // Multi-line text is drawn inside a rectangle built from the entity width and height,
            // scaled by 1.1, and positioned by its Attachment attribute.
            if (ent is MLTexto && brshtxt != null)
            {
                var txte = (ent as MLTexto);
                float scale = Convert.ToSingle(txte.AlturaTexto / vb.Resolution);
                PointF plf = vb.PointToImage(txte.Posicion);
                Font f = new Font("Arial", scale * 3.8478f);
                //ajuste ancho
                double ancho=txte.Ancho;
                float width = Convert.ToSingle(ancho / vb.Resolution);
                width *= 1.1f;
                //ajuste alto
                string ActualHeight = txte.GetAttribute("ActualHeight");
                double altoR;
                // ActualHeight is parsed with Utility.NFI; when it is missing or unparsable, the
                // entity's width value is used as the height.
                if (ActualHeight != null && double.TryParse(ActualHeight, System.Globalization.NumberStyles.Number, Utility.NFI, out  altoR))
                {
                    ancho = altoR;
                }
                ancho *= 1.1f;
                float height = Convert.ToSingle(ancho / vb.Resolution);
                var szF = new SizeF(width, height);

                // A missing Attachment is treated as TopLeft, which keeps both offset fractions at
                // zero and the default near alignment.
                string attach = txte.GetAttribute("Attachment")??"TopLeft";
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                float wc = 0f;
                // A suffix sets the horizontal fraction and a prefix the vertical one, e.g.
                // "MiddleCenter" gives wc=.5 and hc=.5, so the rectangle is centred on the
                // insertion point.
                if (Regex.IsMatch(attach, "Center$"))
                {
                    wc = .5f;
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                }
                if (Regex.IsMatch(attach, "Right$"))
                {
                    wc = 1f;
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Center;
                }
                float hc = 0f;
                if (Regex.IsMatch(attach, "^Middle")) hc = .5f;
                if (Regex.IsMatch(attach, "^Bottom")) hc = 1f;
                if (txte.Rotacion == 0)
                {
                    // Shifting by the fractions of the rectangle size moves the insertion point to
                    // the matching corner, edge or centre of the text box.
                    var rct = new RectangleF(plf, szF);
                    rct.X -= rct.Width * wc;
                    rct.Y -= rct.Height * hc;

                    g.DrawString(txte.Texto(), f, brshtxt, rct, sf);
                }
                else
                {
                    Matrix lmtx = g.Transform.Clone();
                    float angulo = Convert.ToSingle(GUtil.ToDegrees(txte.Rotacion));
                    g.TranslateTransform(plf.X, plf.Y);
                    g.RotateTransform(angulo * -1);
                    // In the rotated frame the insertion point is the origin, so the same
                    // fractional offsets are applied as negative coordinates.
                    float wcdelta = szF.Width * wc * -1;
                    float hcdelta = szF.Height * hc * -1;
                    RectangleF rct = new RectangleF(wcdelta, hcdelta, width, height);
                    g.DrawString(txte.Texto(), f, brshtxt, rct, sf);
                    g.Transform = lmtx;
                }
            }
        }
    }
}
