/*
 * Draws a PredioCatastro and its tables onto a System.Drawing Graphics surface. MapaToImage sizes
 * a bitmap and asks GetVistaMapa for a ViewBox. That view comes from the parcel's stored
 * VISTA_IMPRESION envelope or from CalcularExtensionMapa, and is passed to DibujarMapa, which
 * paints the parcel's layers in a fixed order, mostly through DibujarEntidad. DibujarEntidad turns
 * each entity into image points with the ViewBox and applies per-entity line type, weight and text
 * placement, using GetDashPattern, GetDashStyle and the shared FactorScalaTexto. The map methods
 * save and restore the caller's clip and transform. DibujarItemCollection and DibujarLeyendaAreas
 * build tables and legends on a Grid, and DibujarTextoAjustado shrinks text that would overflow
 * its cell.
 */
using System;
using System.Collections.Generic;

namespace RenlaRio
{
    /// <summary>
    /// Every member is static; the only state shared between calls is FactorScalaTexto.
    /// </summary>
    public class DrawUtil
    {
        /// <summary>
        /// Multiplier applied to every font size that DibujarEntidad computes for ETexto and
        /// MLTexto entities, after the map text height is divided by the ViewBox resolution. It is
        /// a public mutable static, so changing it affects all later text drawing in the process.
        /// </summary>
        public static float FactorScalaTexto = 3.8478f;

        #region Metodos de Dibujo

        /// <summary>
        /// Maps a line-type name to a GDI+ DashStyle by testing four upper-cased regex groups in
        /// order, where the first group that matches wins. ISO04W100 therefore becomes DashDot even
        /// though the catch-all ISO\d\dW100 of the last group also matches it, while ISO05W100
        /// falls through to DashDotDot. Null, empty or unmatched names such as CONTINUOUS give
        /// Solid.
        /// </summary>
        public static System.Drawing.Drawing2D.DashStyle GetDashStyle(string linetype)
        {
            if (linetype != null && linetype != string.Empty)
            {
                // The alternatives with ^ must match at the start of the name, while the ISO
                // alternatives are unanchored and match anywhere in it.
                string rgexpr = @"^DASHDOT|^CENTER|ISO04W100|ISO08W100|ISO10W100";
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return System.Drawing.Drawing2D.DashStyle.DashDot;

                rgexpr = @"^HIDDEN|^DASHED|ISO02W100|ISO03W100";
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return System.Drawing.Drawing2D.DashStyle.Dash;

                rgexpr = @"^DOT|ISO07W100";
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return System.Drawing.Drawing2D.DashStyle.Dot;

                // This group must stay last; moved earlier, its ISO\d\dW100 alternative would
                // claim ISO02W100, ISO04W100 and the other specific ISO names tested above.
                rgexpr = @"^BORDER|^DIVIDE|^PHANTOM|ISO\d\dW100";
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return System.Drawing.Drawing2D.DashStyle.DashDotDot;

            }
            return System.Drawing.Drawing2D.DashStyle.Solid;
        }

        /// <summary>
        /// Uses the same four groups and precedence as GetDashStyle, but returns dash arrays for
        /// Pen.DashPattern, whose entries GDI+ scales by the pen width. For example {2, 0.5} draws
        /// a dash two widths long and a gap half a width long. When nothing matches it returns
        /// null, which DibujarCapas treats as leaving the pen unchanged and DibujarEntidad follows
        /// with GetDashStyle.
        /// </summary>
        public static float[] GetDashPattern(string linetype)
        {
            // Rejects whitespace-only names as well, whereas GetDashStyle only rejects null and
            // empty; such a name ends with no match in both methods.
            if (!string.IsNullOrWhiteSpace(linetype))
            {
                string rgexpr = @"^DASHDOT|^CENTER|ISO04W100|ISO08W100|ISO10W100";
                // A new array is built on each call, so each pen that receives it gets its own
                // array.
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return new float[] { 3, 0.5f, 0.5f, 0.5f };

                rgexpr = @"^HIDDEN|^DASHED|ISO02W100|ISO03W100";
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return new float[] { 2, 0.5f };

                rgexpr = @"^DOT|ISO07W100";
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return new float[] { 0.5f, 0.5f };

                rgexpr = @"^BORDER|^DIVIDE|^PHANTOM|ISO\d\dW100";
                if (System.Text.RegularExpressions.Regex.IsMatch(linetype.ToUpper(), rgexpr)) return new float[] { 3, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

            }
            return null;
        }

        /// <summary>
        /// Reads the RgbColor attribute as comma-separated integers, so "87, 87, 87" gives
        /// Color.FromArgb(87, 87, 87) and true, and extra parts after the third are ignored. It
        /// returns false with clr left Black in several cases: the entity or attribute is missing,
        /// there are fewer than three parts, a part is not an integer, or a component lies outside
        /// 0 to 255. In the last three cases int.Parse or FromArgb throws and the catch swallows
        /// it.
        /// </summary>
        public static bool GetColorEntidad(BRIVINO.Catastro.Geometria.Entidad ent, out System.Drawing.Color clr)
        {
            clr = System.Drawing.Color.Black;
            if (ent == null) return false;
            string cstrrgb = ent.GetAttribute("RgbColor"); // "87, 87, 87"
            if (string.IsNullOrEmpty(cstrrgb)) return false;
            try
            {
                string[] cots = cstrrgb.Split(",".ToCharArray());
                // int.Parse with only a format provider uses NumberStyles.Integer, which accepts
                // the spaces left after splitting on commas, such as " 87".
                int red = int.Parse(cots[0], Utility.NFI);
                int green = int.Parse(cots[1], Utility.NFI);
                int blue = int.Parse(cots[2], Utility.NFI);
                clr = System.Drawing.Color.FromArgb(red, green, blue);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Calcula la extension del mapa a ser dibujado, esta extension se toma en base de los poligonos a ser dibujados,
        /// es decir en el poligono de lote, en el poligono de lote en planta, en los poligonos de áreas y en texturas.
        /// </summary>
        /// <param name="_predio"></param>
        /// <returns></returns>
        public static BRIVINO.Catastro.Geometria.Envelope CalcularExtensionMapa(BRIVINO.Catastro.Datos.PredioCatastro _predio)
        {
            // Collects entities from the lot polygon, the lot layer, the PH layers, the area
            // layer, every floor of every block and the drawing layers. Roads (CapaVias) and
            // external layers are not included, so their geometry can fall outside the computed
            // view.
            List<BRIVINO.Catastro.Geometria.Entidad> entidades = new List<BRIVINO.Catastro.Geometria.Entidad>();
            if (_predio.PoligonoLote != null) entidades.Add(_predio.PoligonoLote);
            if (_predio.CapaLote != null)
            {
                foreach (BRIVINO.Catastro.Geometria.Entidad ent in _predio.CapaLote.Entidades) entidades.Add(ent);
            }
            if (_predio.CapasPH != null)
            {
                foreach (BRIVINO.Catastro.Datos.CapaDibujo cph in _predio.CapasPH)
                {
                    foreach (BRIVINO.Catastro.Geometria.Entidad ent in cph.Entidades)
                    {
                        entidades.Add(ent);
                    }
                }
            }
            if (_predio.CapaAreas != null)
            {
                foreach (BRIVINO.Catastro.Geometria.Entidad ent in _predio.CapaAreas.Entidades)
                {
                    entidades.Add(ent);
                }
            }
            if (_predio.Bloques != null)
            {
                foreach (BRIVINO.Catastro.Datos.BloqueEdificado bloque in _predio.Bloques)
                {
                    foreach (BRIVINO.Catastro.Datos.CapaPlanta cpl in bloque.Plantas)
                    {
                        foreach (BRIVINO.Catastro.Geometria.Entidad ent in cpl.Entidades) entidades.Add(ent);
                    }
                }
            }
            if (_predio.CapasDibujo != null)
            {
                foreach (BRIVINO.Catastro.Datos.CapaDibujo capa in _predio.CapasDibujo)
                {
                    foreach (BRIVINO.Catastro.Geometria.Entidad entid in capa.Entidades) entidades.Add(entid);
                }
            }
            // The envelope starts empty and grows to cover each entity's envelope in turn. If
            // nothing was gathered it stays empty and null is returned; GetVistaMapa then returns
            // null and MapaToImage skips the map.
            BRIVINO.Catastro.Geometria.Envelope ExtensionMapa =
                new BRIVINO.Catastro.Geometria.Envelope();
            {
                foreach (BRIVINO.Catastro.Geometria.Entidad ent in entidades) ExtensionMapa.Extend(ent.GetEnvelope());
            }

            return (!ExtensionMapa.IsEmpty) ? ExtensionMapa : null;
        }

        /// <summary>
        /// Builds the ViewBox that maps parcel coordinates into a drawing area of size rect. A
        /// stored VISTA_IMPRESION envelope takes precedence over the computed extent. When ajustar
        /// is false and the parcel's drawing scale is positive, the view is zoomed to that scale;
        /// otherwise it stays fitted to the extent. Returns null when no extent is found.
        /// </summary>
        public static BRIVINO.Catastro.Geometria.ViewBox GetVistaMapa(BRIVINO.Catastro.Datos.PredioCatastro _predio, System.Drawing.SizeF rect, bool ajustar)
        {
            BRIVINO.Catastro.Geometria.Envelope extension = null;
            BRIVINO.Catastro.Geometria.ViewBox vb = null;
            string vista = _predio.GetAttribute("VISTA_IMPRESION");
            double _scala = _predio.GetScalaDibujo();
            if (!string.IsNullOrEmpty(vista))
            {
                extension = BRIVINO.Catastro.Geometria.Envelope.FromString(vista);
            }
            else
            {
                extension = CalcularExtensionMapa(_predio);
            }
            if (extension != null)
            {
                // ViewBox takes whole sizes, so the area is rounded: 150.6 by 99.4 becomes 151 by
                // 99.
                int width = (int)System.Math.Round(rect.Width);
                int height = (int)System.Math.Round(rect.Height);
                vb = new BRIVINO.Catastro.Geometria.ViewBox(width, height);
                vb.SetView(extension);
                if (!ajustar && _scala > 0)
                {
                    // 25.4 is the number of millimetres in an inch. MapaToImage passes its area in
                    // millimetres and sets the same DPI again before reading the scale back with
                    // GetScale.
                    vb.DPI = 25.4;
                    vb.ZoomToScale(_scala);
                }
                // Zoom(0.7) applies only when the attribute is null (not merely empty) and the
                // scale is exactly 0, whatever ajustar is. A negative scale skips both this zoom
                // and the scale zoom above, leaving the view fitted to the extent.
                if (vista == null && _scala == 0) vb.Zoom(0.7);
            }
            return vb;
        }

        /// <summary>
        /// Draws img inside rc_foto, either stretched to fill it or, with preserveRatio, scaled to
        /// the largest size that keeps the image's aspect ratio, then centred. nw_rect receives the
        /// rectangle used only in the ratio-preserving branch. It stays an empty RectangleF when
        /// the image is null, has an Undefined pixel format, or is stretched.
        /// </summary>
        public static void DibujarImagen(System.Drawing.Graphics g, System.Drawing.Image img, System.Drawing.RectangleF rc_foto, bool preserveRatio, out System.Drawing.RectangleF nw_rect)
        {
            nw_rect = new System.Drawing.RectangleF();
            if (img == null) return;
            if (img.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined) return;
            if (preserveRatio)
            {
                int w_foto = img.Width;
                int h_foto = img.Height;
                double rf_foto = (double)w_foto / h_foto;
                double rf_area = (double)rc_foto.Width / rc_foto.Height;
                // mx is the shrink factor set by the tighter dimension. For a 400 by 200 image in
                // a 100 by 100 area, the area ratio 1 is below the image ratio 2, so mx = 400 /
                // 100 = 4 and the image becomes 100 by 50.
                double mx = (rf_area > rf_foto) ? ((double)h_foto / rc_foto.Height) : ((double)w_foto / rc_foto.Width);
                float w = (float)System.Math.Round(w_foto / mx);
                float h = (float)System.Math.Round(h_foto / mx);
                // Centring offsets: in the example above x stays at rc_foto.X, and y moves down by
                // (100 - 50) / 2 = 25.
                float x = rc_foto.X + (float)((rc_foto.Width - w) / 2);
                float y = rc_foto.Y + (float)((rc_foto.Height - h) / 2);
                System.Drawing.RectangleF nvrect = new System.Drawing.RectangleF(x, y, w, h);
                g.DrawImage(img, nvrect);
                nw_rect = nvrect;
            }
            else
            {
                g.DrawImage(img, rc_foto);
            }
        }

        /// <summary>
        /// Dibuja la leyenda de las areas
        /// </summary>
        /// <param name="G"></param>
        /// <param name="_predio"></param>
        /// <param name="rect"></param>
        /// <param name="symbol_width"></param>
        /// <param name="p_borde"></param>
        /// <param name="p_lineas"></param>
        /// <param name="fnt_desc"></param>
        /// <param name="s_fmt"></param>
        public static void DibujarLeyendaAreas(System.Drawing.Graphics G, BRIVINO.Catastro.Datos.PredioCatastro _predio, System.Drawing.RectangleF rect, float symbol_width, System.Drawing.Pen p_borde, System.Drawing.Pen p_lineas, System.Drawing.Font fnt_desc, System.Drawing.StringFormat s_fmt)
        {
            // Nothing is drawn when the parcel or its area list is null, or when no area has a
            // positive value.
            if (_predio == null) return;
            if (_predio.ListaAreas == null) return;
            // Only area types with a value above 0 get a legend column, so three types with values
            // 12.5, 0 and 40 give two columns.
            Dictionary<BRIVINO.Catastro.Datos.TipoAreaPredio, double> areas_con_valor = new Dictionary<BRIVINO.Catastro.Datos.TipoAreaPredio, double>();
            foreach (BRIVINO.Catastro.Datos.TipoAreaPredio tipo in _predio.ListaAreas.Keys)
            {
                double value = _predio.ListaAreas[tipo];
                if (value > 0) areas_con_valor.Add(tipo, value);
            }
            if (areas_con_valor.Count == 0) return;
            // Hatches come from Config.GetRellenoAreas, the same source DibujarMapa uses for area
            // fills. Types missing from it get a dim-grey DottedGrid hatch here, whereas
            // DibujarMapa uses a Percent20 hatch for them.
            Dictionary<BRIVINO.Catastro.Datos.TipoAreaPredio, System.Drawing.Drawing2D.HatchBrush> relleno_areas = Config.GetRellenoAreas();
            float width = rect.Width;
            Grid grdLeyenda = new Grid(rect);
            // Columns are requested for the number of kept types and filled in the dictionary's
            // enumeration order, with ind_col counting from 0.
            grdLeyenda.DivideNColumns(areas_con_valor.Count);
            int ind_col = 0;
            foreach (BRIVINO.Catastro.Datos.TipoAreaPredio tipo in areas_con_valor.Keys)
            {
                Grid grdSymbol = grdLeyenda.GetGrid(ind_col, 0);
                // Each legend cell is split again: cell 0, of width symbol_width, holds the hatch
                // swatch and cell 1 holds the description, with a line drawn on the swatch cell's
                // right side.
                grdSymbol.AddColumns(symbol_width);

                System.Drawing.Brush brocha = (relleno_areas.ContainsKey(tipo)) ? relleno_areas[tipo] :
                    new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DottedGrid, System.Drawing.Color.DimGray);
                G.FillRectangle(brocha, grdSymbol.GetRectCell(0,0));
                string desctipo = FichaBase.GetLeyendaAreasDescVal(_predio, tipo);
                grdSymbol.DrawParagraph(G, desctipo, 1, 0, fnt_desc, System.Drawing.Brushes.Black, s_fmt);
                grdSymbol.DrawRight(G, p_lineas, 0, 0);
                ind_col++;
            }
            // The legend's border and inner lines are drawn last, on top of the swatches.
            grdLeyenda.DrawGrid(G, p_borde, p_lineas);
        }
       
        /// <summary>
        /// Draws the full map of a parcel into rcf in a fixed back-to-front order, so later layers
        /// paint over earlier ones. The order is: area fills, block floor outlines, PH polygons,
        /// lot outlines, external layers, drawing layers with text, then roads. The caller's clip
        /// and transform are saved first and restored at the end. Page unit and smoothing change
        /// only inside a graphics container, so the surface returns to its prior state.
        /// </summary>
        public static void DibujarMapa(System.Drawing.Graphics g, BRIVINO.Catastro.Datos.PredioCatastro _predio, System.Drawing.RectangleF rcf, BRIVINO.Catastro.Geometria.ViewBox vb,
            bool singrosor, bool blancoynegro, System.Drawing.Drawing2D.SmoothingMode smootmod, System.Drawing.GraphicsUnit unidades)
        {
            // Line pens come from Config keyed by style and vary with singrosor and blancoynegro.
            // Every lookup below checks for a null dictionary or a missing key and falls back to
            // p_predeterm.
            Dictionary<EstiloLineaMapa, System.Drawing.Pen> dedstilos = Config.GetEstilosLinea(singrosor, blancoynegro);
            // The construction pen's brush is kept so that text on the C_REFPISOS layer takes the
            // same colour as the building lines.
            System.Drawing.Brush brsh_lparedes = (dedstilos != null && dedstilos.ContainsKey(EstiloLineaMapa.CONSTRUCCION)) ? dedstilos[EstiloLineaMapa.CONSTRUCCION].Brush : System.Drawing.Brushes.Black;
            System.Drawing.Pen p_predeterm = new System.Drawing.Pen(System.Drawing.Brushes.Black, 0.13f);
            System.Drawing.Region xclip = g.Clip;
            // Clipping to rcf keeps map geometry that reaches past the view from spilling onto the
            // rest of the page.
            g.Clip = new System.Drawing.Region(rcf);
            System.Drawing.Drawing2D.Matrix save = g.Transform.Clone();
            // The translation is applied before BeginContainer, so it survives EndContainer; that
            // is why the transform is also restored from save at the end.
            g.TranslateTransform(rcf.X, rcf.Y);
            System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
            // PageUnit and SmoothingMode are set inside the container, so EndContainer returns
            // them to the caller's values.
            g.PageUnit = unidades;
            g.SmoothingMode = smootmod;
            Dictionary<BRIVINO.Catastro.Datos.TipoAreaPredio, System.Drawing.Drawing2D.HatchBrush> hatch_areas = Config.GetRellenoAreas();
            if (_predio.CapaAreas != null)
            {
                foreach (BRIVINO.Catastro.Geometria.Entidad ent in _predio.CapaAreas.Entidades)
                {
                    string cstr_ar = ent.GetAttribute("CodigoTipoArea");
                    int iar;
                    // A missing or non-numeric CodigoTipoArea is read as 0 and cast to the enum.
                    // Such areas use whatever hatch Config maps to type 0, or the Percent20
                    // fallback.
                    BRIVINO.Catastro.Datos.TipoAreaPredio tar = (BRIVINO.Catastro.Datos.TipoAreaPredio)((int.TryParse(cstr_ar, out iar)) ? iar : 0);
                    System.Drawing.Drawing2D.HatchBrush brocha = (hatch_areas.ContainsKey(tar)) ? hatch_areas[tar] :
                        new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent20, System.Drawing.Color.DimGray, System.Drawing.Color.Transparent);
                    BRIVINO.Catastro.Geometria.EstiloRelleno estilo = ent.Estilo;
                    // EstiloRelleno decides what is passed: SOLO_RELLENO entities get no pen,
                    // SOLO_BORDE entities get no brush, and any other style gets both. No text
                    // brush is given, so text entities in the area layer are not drawn.
                    DibujarEntidad(g, vb, ent, (estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_RELLENO) ? p_predeterm : null, (estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_BORDE) ? brocha : null, null);
                }
            }
            if (_predio.Bloques != null)
            {
                // Floor pens are chosen once for all blocks. Floors whose NivelCapa level is above
                // 0 use the construction pen, and level 0 or below uses the subsoil pen.
                System.Drawing.Pen pnw = (dedstilos != null && dedstilos.ContainsKey(EstiloLineaMapa.CONSTRUCCION)) ? dedstilos[EstiloLineaMapa.CONSTRUCCION] : p_predeterm;
                System.Drawing.Pen pns = (dedstilos != null && dedstilos.ContainsKey(EstiloLineaMapa.SUBSUELO)) ? dedstilos[EstiloLineaMapa.SUBSUELO] : p_predeterm;
                foreach (BRIVINO.Catastro.Datos.BloqueEdificado bloque in _predio.Bloques)
                {
                    foreach (BRIVINO.Catastro.Datos.CapaPlanta cpl in bloque.Plantas)
                    {
                        
                        int nivel = BRIVINO.Catastro.Datos.CapaDibujo.NivelCapa(cpl.LayerName);
                        foreach (BRIVINO.Catastro.Geometria.Entidad ent in cpl.Entidades){ 
                            if (ent != null)
                            {
                                // Only a pen is passed, so floor geometry is outlined but never
                                // filled and floor text is skipped.
                                DibujarEntidad(g, vb, ent, nivel > 0 ? pnw : pns, null, null);
                            }
                        }
                    }
                }
            }
            Dictionary<BRIVINO.Catastro.Datos.TipoPoligonoPH, System.Drawing.Drawing2D.HatchBrush> hatch_ph =
                Config.GetRellenosPH(blancoynegro);
            Dictionary<BRIVINO.Catastro.Datos.TipoPoligonoPH, System.Drawing.Pen> pens_ph =
                Config.GetBordesPH(singrosor, blancoynegro);
            if (_predio.CapasPH != null)
            {
                System.Drawing.Pen pen_ph = null;
                System.Drawing.Drawing2D.HatchBrush brsh_ph = null;
                // PH layers are walked from last to first, so the first layer in the list is
                // painted last and ends up on top.
                for (int i = _predio.CapasPH.Count - 1; i >= 0; i--)
                {
                    BRIVINO.Catastro.Datos.CapaPH cph = _predio.CapasPH[i];
                    brsh_ph = (hatch_ph.ContainsKey(cph.TipoPoligono)) ? hatch_ph[cph.TipoPoligono] :
                        new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent20, System.Drawing.Color.Gray, System.Drawing.Color.Transparent);
                    // Polygon types unknown to Config get a grey Percent20 hatch on a transparent
                    // background and a grey pen of width 0.25.
                    pen_ph = (pens_ph.ContainsKey(cph.TipoPoligono)) ? pens_ph[cph.TipoPoligono] : new System.Drawing.Pen(System.Drawing.Brushes.Gray, 0.25f);
                    foreach (BRIVINO.Catastro.Geometria.Entidad ent in cph.Entidades)
                    {
                        if (ent != null)
                        {
                            // PH entities are drawn here directly rather than through
                            // DibujarEntidad. Every entity's points are closed as a polygon
                            // whatever its geometry type, and its LineType and LineWeight
                            // attributes are not applied.
                            System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(ent.Coordenadas());
                            System.Drawing.PointF[] pts = vertices.ToArray();
                            BRIVINO.Catastro.Geometria.EstiloRelleno estilo = ent.Estilo;
                            // Same rule as for areas: fill unless the style is SOLO_BORDE, and
                            // outline unless it is SOLO_RELLENO.
                            if (brsh_ph != null && estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_BORDE) g.FillPolygon(brsh_ph, pts);
                            if (estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_RELLENO) g.DrawPolygon(pen_ph, pts);
                        }
                    }
                }
            }
            // The lot is outlined only, never filled, so the area and PH fills drawn earlier stay
            // visible inside it.
            System.Drawing.Pen p_lote = (dedstilos != null && dedstilos.ContainsKey(EstiloLineaMapa.LOTE)) ? dedstilos[EstiloLineaMapa.LOTE] : p_predeterm;
            if (_predio.PoligonoLote != null)
            {
                System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(_predio.PoligonoLote.Coordenadas());
                g.DrawPolygon(p_lote, vertices.ToArray());
            }
            if (_predio.CapaLote != null)
            {
                foreach (BRIVINO.Catastro.Geometria.Entidad ent in _predio.CapaLote.Entidades)
                {
                    System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(ent.Coordenadas());
                    g.DrawPolygon(p_lote, vertices.ToArray());
                }
            }
            //Dibuja las capas de los catastro fuera de los ficheros DWG
            if (_predio.CapasExternas != null && _predio.CapasExternas.Count > 0)
            {
                // External layers go through DibujarCapas, which takes line type, weight and
                // colour from each layer's own settings, with p_predeterm as the base pen.
                DibujarCapas(g, _predio.CapasExternas, vb, p_predeterm);
            }
            if (_predio.CapasDibujo != null && _predio.CapasDibujo.Count > 0)
            {
                // When Config has no reference style, a clone of p_predeterm is used.
                System.Drawing.Pen p_referencia = (dedstilos != null && dedstilos.ContainsKey(EstiloLineaMapa.REFERENCIA)) ? dedstilos[EstiloLineaMapa.REFERENCIA] : (System.Drawing.Pen)p_predeterm.Clone();
                foreach (BRIVINO.Catastro.Datos.CapaDibujo capa in _predio.CapasDibujo)
                {
                    // Text on the C_REFPISOS layer uses the construction pen's brush, and text on
                    // every other drawing layer is black. The name comparison is exact and
                    // case-sensitive.
                    System.Drawing.Brush brocha_texto = (capa.LayerName == "C_REFPISOS") ? brsh_lparedes : System.Drawing.Brushes.Black;
                    foreach (BRIVINO.Catastro.Geometria.Entidad ent in capa.Entidades)
                    {
                        DibujarEntidad(g, vb, ent, p_referencia, null, brocha_texto);
                    }
                }
            }

            // Roads are drawn inline with one pen and geometry only. Text entities in this layer
            // are ignored, and entity LineType and LineWeight attributes are not applied.
            if (_predio.CapaVias != null)
            {
                System.Drawing.Pen p_vias_propiedad = (dedstilos != null && dedstilos.ContainsKey(EstiloLineaMapa.VIAS)) ? dedstilos[EstiloLineaMapa.VIAS] : p_predeterm;
                foreach (BRIVINO.Catastro.Geometria.Entidad ent in _predio.CapaVias.Entidades)
                {
                    if (ent is BRIVINO.Catastro.Geometria.PoliLinea)
                    {
                        BRIVINO.Catastro.Geometria.PoliLinea pl = ent as BRIVINO.Catastro.Geometria.PoliLinea;
                        System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(pl.Coordenadas());
                        // A polyline needs at least two image points; shorter ones are reported on
                        // the console and skipped.
                        if (vertices.Count <= 1)
                        {
                            System.Console.WriteLine(string.Format("No es posible dibujar una polilinea con {0} vertices", vertices.Count));
                            continue;
                        }
                        // Open polylines are drawn as a chain of segments. Closed ones are drawn
                        // as polygons, which joins the last point back to the first.
                        if (!pl.Closed)
                        {
                            g.DrawLines(p_vias_propiedad, vertices.ToArray());
                        }
                        else
                        {
                            g.DrawPolygon(p_vias_propiedad, vertices.ToArray());
                        }
                    }
                    if (ent is BRIVINO.Catastro.Geometria.Linea)
                    {
                        BRIVINO.Catastro.Geometria.Linea el = ent as BRIVINO.Catastro.Geometria.Linea;
                        System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(el.Coordenadas());
                        g.DrawLines(p_vias_propiedad, vertices.ToArray());
                    }
                    if (ent is BRIVINO.Catastro.Geometria.Circulo)
                    {
                        BRIVINO.Catastro.Geometria.Circulo cr = ent as BRIVINO.Catastro.Geometria.Circulo;
                        // Circles are outlined from the point list returned by Coordenadas,
                        // without fill.
                        System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(cr.Coordenadas());
                        g.DrawPolygon(p_vias_propiedad, vertices.ToArray());
                    }
                    if (ent is BRIVINO.Catastro.Geometria.Arco)
                    {
                        BRIVINO.Catastro.Geometria.Arco ar = ent as BRIVINO.Catastro.Geometria.Arco;
                        System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(ar.Coordenadas());
                        g.DrawLines(p_vias_propiedad, vertices.ToArray());
                    }
                }
            }
            // Restore order: ending the container first undoes the page unit, smoothing and
            // anything else set inside it. The clip and transform saved before the container are
            // then put back.
            g.EndContainer(container);
            g.Clip = xclip;
            g.Transform = save;
        }

        /// <summary>
        /// A reduced DibujarMapa that draws only the area fills and the PH polygons. It uses the
        /// same setup, fill rules, reverse PH order and state restore, and leaves out blocks, lot
        /// outlines, external and drawing layers, and roads.
        /// </summary>
        public static void DibujarMapaTexturas(System.Drawing.Graphics g, BRIVINO.Catastro.Datos.PredioCatastro _predio, System.Drawing.RectangleF rcf, BRIVINO.Catastro.Geometria.ViewBox vb,
            bool singrosor, bool blancoynegro, System.Drawing.Drawing2D.SmoothingMode smootmod, System.Drawing.GraphicsUnit unidades)
        {
            Dictionary<EstiloLineaMapa, System.Drawing.Pen> dedstilos = Config.GetEstilosLinea(singrosor, blancoynegro);
            System.Drawing.Brush brsh_lparedes = (dedstilos != null && dedstilos.ContainsKey(EstiloLineaMapa.CONSTRUCCION)) ? dedstilos[EstiloLineaMapa.CONSTRUCCION].Brush : System.Drawing.Brushes.Black;
            System.Drawing.Pen p_predeterm = new System.Drawing.Pen(System.Drawing.Brushes.Black, 0.13f);
            System.Drawing.Region xclip = g.Clip;
            g.Clip = new System.Drawing.Region(rcf);
            System.Drawing.Drawing2D.Matrix save = g.Transform.Clone();
            g.TranslateTransform(rcf.X, rcf.Y);
            System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
            g.PageUnit = unidades;
            g.SmoothingMode = smootmod;
            Dictionary<BRIVINO.Catastro.Datos.TipoAreaPredio, System.Drawing.Drawing2D.HatchBrush> hatch_areas = Config.GetRellenoAreas();
            if (_predio.CapaAreas != null)
            {
                foreach (BRIVINO.Catastro.Geometria.Entidad ent in _predio.CapaAreas.Entidades)
                {
                    string cstr_ar = ent.GetAttribute("CodigoTipoArea");
                    int iar;
                    BRIVINO.Catastro.Datos.TipoAreaPredio tar = (BRIVINO.Catastro.Datos.TipoAreaPredio)((int.TryParse(cstr_ar, out iar)) ? iar : 0);
                    System.Drawing.Drawing2D.HatchBrush brocha = (hatch_areas.ContainsKey(tar)) ? hatch_areas[tar] :
                        new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent20, System.Drawing.Color.DimGray, System.Drawing.Color.Transparent);
                    BRIVINO.Catastro.Geometria.EstiloRelleno estilo = ent.Estilo;
                    DibujarEntidad(g, vb, ent, (estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_RELLENO) ? p_predeterm : null, (estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_BORDE) ? brocha : null, null);
                }
            }
            Dictionary<BRIVINO.Catastro.Datos.TipoPoligonoPH, System.Drawing.Drawing2D.HatchBrush> hatch_ph =
                Config.GetRellenosPH(blancoynegro);
            Dictionary<BRIVINO.Catastro.Datos.TipoPoligonoPH, System.Drawing.Pen> pens_ph =
                Config.GetBordesPH(singrosor, blancoynegro);
            if (_predio.CapasPH != null)
            {
                System.Drawing.Pen pen_ph = null;
                System.Drawing.Drawing2D.HatchBrush brsh_ph = null;
                for (int i = _predio.CapasPH.Count - 1; i >= 0; i--)
                {
                    BRIVINO.Catastro.Datos.CapaPH cph = _predio.CapasPH[i];
                    brsh_ph = (hatch_ph.ContainsKey(cph.TipoPoligono)) ? hatch_ph[cph.TipoPoligono] :
                        new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent20, System.Drawing.Color.Gray, System.Drawing.Color.Transparent);
                    pen_ph = (pens_ph.ContainsKey(cph.TipoPoligono)) ? pens_ph[cph.TipoPoligono] : new System.Drawing.Pen(System.Drawing.Brushes.Gray, 0.25f);
                    foreach (BRIVINO.Catastro.Geometria.Entidad ent in cph.Entidades)
                    {
                        if (ent != null)
                        {
                            System.Collections.Generic.List<System.Drawing.PointF> vertices = vb.PointsToImage(ent.Coordenadas());
                            System.Drawing.PointF[] pts = vertices.ToArray();
                            BRIVINO.Catastro.Geometria.EstiloRelleno estilo = ent.Estilo;
                            if (brsh_ph != null && estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_BORDE) g.FillPolygon(brsh_ph, pts);
                            if (estilo != BRIVINO.Catastro.Geometria.EstiloRelleno.SOLO_RELLENO) g.DrawPolygon(pen_ph, pts);
                        }
                    }
                }
            }
            g.EndContainer(container);
            g.Clip = xclip;
            g.Transform = save;
        }

        /// <summary>
        /// Draws each printable layer with a pen built from pen_default, or from a black 0.15 pen
        /// when none is given, adjusted by the layer's line type, weight and colour index. Each
        /// entity goes to DibujarEntidad with that pen and a text brush but no fill brush, so
        /// closed shapes are outlined only.
        /// </summary>
        public static void DibujarCapas(System.Drawing.Graphics g, List<BRIVINO.Catastro.Datos.CapaDibujo> listacapas, BRIVINO.Catastro.Geometria.ViewBox vb, System.Drawing.Pen pen_default)
        {
            System.Drawing.Pen _default = (pen_default != null) ? pen_default : new System.Drawing.Pen(System.Drawing.Color.Black, 0.15f);
            if (listacapas != null && listacapas.Count > 0)
            {
                foreach (BRIVINO.Catastro.Datos.CapaDibujo capa in listacapas)
                {
                    // Layers flagged NoImprimible are skipped entirely.
                    if (capa.NoImprimible) continue;
                    // The base pen is cloned per layer, so settings from one layer never carry
                    // over to the next layer or back to the caller's pen.
                    System.Drawing.Pen p = (System.Drawing.Pen)_default.Clone();
                    // "Continuous" is compared exactly. Other spellings reach GetDashPattern,
                    // which finds no match for them and leaves the pen's dash style as it was.
                    if (capa.TipoLinea != null && capa.TipoLinea != "Continuous")
                    {
                        float[] pattern = GetDashPattern(capa.TipoLinea);
                        if (pattern != null)
                        {
                            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                            p.DashPattern = pattern;
                        }
                    }
                    if (capa.GrosorLinea > 0)
                    {
                        // The weight is divided by 100 and rounded with Math.Round's default
                        // to-even rule: 35 gives 0, 120 gives 1, 150 gives 2 and 250 gives 2. A
                        // weight of 0 or less keeps the base pen's width.
                        p.Width = (float)System.Math.Round(capa.GrosorLinea / 100.0);
                    }
                    System.Drawing.Brush brocha = System.Drawing.Brushes.Black;
                    // Colour indexes 0 and 7 keep the base pen's colour and a black text brush.
                    // Any other index sets both from Utility.GetColorByAcIndex.
                    if (capa.ColorIndex != 0 && capa.ColorIndex != 7)
                    {
                        System.Drawing.Color micolor = Utility.GetColorByAcIndex(capa.ColorIndex);
                        p.Color = micolor;
                        brocha = new System.Drawing.SolidBrush(micolor);
                    }
                    // This value is captured after the index is applied, so it holds either the
                    // base pen's colour or the indexed colour.
                    System.Drawing.Color color_capa = p.Color;
                    foreach (BRIVINO.Catastro.Geometria.Entidad enc in capa.Entidades)
                    {
                        System.Drawing.Color mic;
                        // An entity's own RgbColor overrides the layer colour for that entity
                        // only; entities without one are drawn in the layer colour.
                        p.Color = GetColorEntidad(enc, out mic) ? mic : color_capa;
                        // The text brush keeps the layer colour even for an entity with its own
                        // RgbColor, which changes only the pen.
                        DibujarEntidad(g, vb, enc, p, null, brocha);
                    }
                }
            }
        }

        /// <summary>
        /// Dibuja una entidad (polilinea, linea, circulo, arco, texto o texto multilinea) aplicando el tipo y grosor de linea de la entidad.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="vb"></param>
        /// <param name="ent"></param>
        /// <param name="pline"></param>
        /// <param name="brshplg"></param>
        /// <param name="brshtxt"></param>
        public static void DibujarEntidad(System.Drawing.Graphics g, BRIVINO.Catastro.Geometria.ViewBox vb, BRIVINO.Catastro.Geometria.Entidad ent, System.Drawing.Pen pline, System.Drawing.Brush brshplg, System.Drawing.Brush brshtxt)
        {
            if (ent == null) return;

            System.Collections.Generic.List<System.Drawing.PointF> vertices;
            // p_capa stays null when no pen is given, and every outline below is then skipped,
            // leaving only fills and text.
            System.Drawing.Pen p_capa = null;
            if (pline != null)
            {
                // The pen is cloned so that the entity's LineType and LineWeight affect only this
                // drawing, not the pen the caller reuses for the following entities.
                p_capa = pline.Clone() as System.Drawing.Pen;
                string cstrtp = ent.GetAttribute("LineType");
                if (!string.IsNullOrEmpty(cstrtp))
                {
                    // GetDashPattern and GetDashStyle test the same name groups. When no pattern
                    // is found, GetDashStyle finds none either and sets the clone to Solid, so any
                    // non-empty LineType attribute replaces the caller's dash style.
                    float[] pattern = GetDashPattern(cstrtp);
                    if (pattern != null)
                    {
                        p_capa.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                        p_capa.DashPattern = GetDashPattern(cstrtp);
                    }
                    else
                    {
                        p_capa.DashStyle = GetDashStyle(cstrtp);
                    }
                }
                string cstwgt = ent.GetAttribute("LineWeight");
                if (!string.IsNullOrWhiteSpace(cstwgt))
                {
                    int weigth;
                    // LineWeight must parse as a positive integer. It is divided by 100 and
                    // rounded to even, as layer weights are in DibujarCapas, so "25" gives 0 and
                    // "200" gives 2; any other value keeps the pen's width.
                    if (int.TryParse(cstwgt, out weigth))
                    {
                        if (weigth > 0)
                        {
                            p_capa.Width = (float)System.Math.Round(weigth / 100.0);
                        }
                    }
                }
            }

            // The type checks below are separate ifs, one block per geometry type. A PoliLinea
            // with fewer than two image points returns early, and nothing else is drawn for it.
            if (ent is BRIVINO.Catastro.Geometria.PoliLinea)
            {
                BRIVINO.Catastro.Geometria.PoliLinea PolyL = ent as BRIVINO.Catastro.Geometria.PoliLinea;
                vertices = vb.PointsToImage(PolyL.Coordenadas());
                if (vertices.Count <= 1)
                {
                    System.Console.WriteLine(string.Format("No es posible dibujar una polilinea con {0} vertices", vertices.Count));
                    return;
                }
                // Only closed polylines are filled; open ones are drawn as lines even when a fill
                // brush is passed.
                if (PolyL.Closed)
                {
                    if (brshplg != null) g.FillPolygon(brshplg, vertices.ToArray());
                    if (p_capa != null) { g.DrawPolygon(p_capa, vertices.ToArray()); }
                }
                else
                {
                    if (p_capa != null) { g.DrawLines(p_capa, vertices.ToArray()); }
                }
            }
            if (ent is BRIVINO.Catastro.Geometria.Linea)
            {
                BRIVINO.Catastro.Geometria.Linea linea = ent as BRIVINO.Catastro.Geometria.Linea;
                vertices = vb.PointsToImage(linea.Coordenadas());
                if (p_capa != null) g.DrawLines(p_capa, vertices.ToArray());
            }
            // Circles come from Coordenadas as a point list and are filled and outlined as a
            // polygon.
            if (ent is BRIVINO.Catastro.Geometria.Circulo)
            {
                BRIVINO.Catastro.Geometria.Circulo circulo = ent as BRIVINO.Catastro.Geometria.Circulo;
                vertices = vb.PointsToImage(circulo.Coordenadas());
                if (brshplg != null) g.FillPolygon(brshplg, vertices.ToArray());
                if (p_capa != null) g.DrawPolygon(p_capa, vertices.ToArray());
            }
            if (ent is BRIVINO.Catastro.Geometria.Arco)
            {
                BRIVINO.Catastro.Geometria.Arco arco = ent as BRIVINO.Catastro.Geometria.Arco;
                vertices = vb.PointsToImage(arco.Coordenadas());
                if (p_capa != null) g.DrawLines(p_capa, vertices.ToArray());
            }
            // Text is drawn only when a text brush is given.
            if (ent is BRIVINO.Catastro.Geometria.ETexto && brshtxt != null)
            {
                BRIVINO.Catastro.Geometria.ETexto ttex = ent as BRIVINO.Catastro.Geometria.ETexto;
                try
                {
                    // The map text height is divided by vb.Resolution and then multiplied by
                    // FactorScalaTexto to give the font size. A zero height or zero resolution
                    // yields a size the Font constructor rejects, and the catch below only writes
                    // the message to the console.
                    float dflt_height = System.Convert.ToSingle(ttex.AlturaTexto / vb.Resolution);
                    //Corrección de coordenadas x, y en el texto
                    BRIVINO.Catastro.Geometria.Punto _pt_origin = BRIVINO.Catastro.Geometria.Punto.PolarPoint(ttex.Posicion, ttex.Rotacion + (System.Math.PI / 2.0), ttex.AlturaTexto * 1.18);
                    // After the shift of 1.18 text heights at the rotation plus a quarter turn,
                    // the anchor moves 0.1 heights at the rotation plus a half turn. Both offsets
                    // are in map units, applied before conversion, and DrawString then takes the
                    // converted point as the top-left of the text.
                    _pt_origin = BRIVINO.Catastro.Geometria.Punto.PolarPoint(_pt_origin, ttex.Rotacion + System.Math.PI, ttex.AlturaTexto * 0.1);

                    System.Drawing.PointF ptxy = vb.PointToImage(_pt_origin);
                    System.Drawing.Font fnt = new System.Drawing.Font("Arial", dflt_height * FactorScalaTexto);
                    // Unrotated text is drawn directly at the point. Rotated text is drawn at (0,
                    // 0) in a frame translated to the point and turned by the negated angle,
                    // because RotateTransform turns clockwise on the y-down surface.
                    if (ttex.Rotacion == 0)
                    {
                        g.DrawString(ttex.Texto, fnt, brshtxt, ptxy);
                    }
                    else
                    {
                        System.Drawing.Drawing2D.Matrix save = g.Transform.Clone();
                        float angle = System.Convert.ToSingle(BRIVINO.Catastro.Geometria.GUtil.ToDegrees(ttex.Rotacion));
                        g.TranslateTransform(ptxy.X, ptxy.Y);
                        g.RotateTransform(angle * (-1));
                        System.Drawing.PointF _pt = new System.Drawing.PointF(0, 0);
                        g.DrawString(ttex.Texto, fnt, brshtxt, _pt);
                        // Restoring the saved transform keeps the rotation from applying to later
                        // entities drawn on the same Graphics.
                        g.Transform = save;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex.Message, vb.Resolution, ttex.AlturaTexto);
                }
            }


            // Multiline text is laid out in a box anchored at Posicion, converted to image
            // coordinates, with the same font sizing as single-line text.
            if (ent is BRIVINO.Catastro.Geometria.MLTexto && brshtxt != null)
            {
                BRIVINO.Catastro.Geometria.MLTexto ml = ent as BRIVINO.Catastro.Geometria.MLTexto;
                float txtht = System.Convert.ToSingle(ml.AlturaTexto / vb.Resolution);
                System.Drawing.PointF pt_sup = vb.PointToImage(ml.Posicion);
                System.Drawing.Font fnt = new System.Drawing.Font("Arial", txtht * FactorScalaTexto);

                // The width is Ancho over the resolution, widened by 10 percent. The height uses
                // the ActualHeight attribute when it parses with Utility.NFI, otherwise Ancho,
                // also widened by 10 percent. With Ancho 20, ActualHeight "5" and resolution 0.5,
                // the box is 20 / 0.5 * 1.1 = 44 wide and 5 * 1.1 / 0.5 = 11 high.
                double el_ancho = ml.Ancho;
                float width = System.Convert.ToSingle(el_ancho / vb.Resolution);
                width *= 1.1f;

                string cstrht = ent.GetAttribute("ActualHeight");
                double caht;
                if (cstrht != null && double.TryParse(cstrht, System.Globalization.NumberStyles.Number, Utility.NFI, out caht))
                {
                    el_ancho = caht;
                }
                el_ancho *= 1.10f;
                float height = System.Convert.ToSingle(el_ancho / vb.Resolution);
                System.Drawing.SizeF rect_sz = new System.Drawing.SizeF(width, height);
                // The attachment name is read by its suffix for the horizontal shift and by its
                // prefix for the vertical shift. A missing attribute counts as TopLeft, which
                // gives no shift.
                string attach = ent.GetAttribute("Attachment") ?? "TopLeft";


                // Vertical alignment inside the box is always Center. Horizontal alignment stays
                // Near unless the attachment ends in Center or Right; the regex checks are
                // case-sensitive.
                System.Drawing.StringFormat formato = new System.Drawing.StringFormat();
                formato.LineAlignment = System.Drawing.StringAlignment.Center;
                float xft = 0;
                if (System.Text.RegularExpressions.Regex.IsMatch(attach, "Center$"))
                {
                    // For Center, xft is 0.5, so the box moves half a width to the left. Right
                    // moves it a full width.
                    xft = 0.5f;
                    formato.Alignment = System.Drawing.StringAlignment.Center;
                    formato.LineAlignment = System.Drawing.StringAlignment.Center;
                }
                if (System.Text.RegularExpressions.Regex.IsMatch(attach, "Right$"))
                {
                    xft = 1.0f;
                    formato.Alignment = System.Drawing.StringAlignment.Far;
                    formato.LineAlignment = System.Drawing.StringAlignment.Center;
                }

                float yft = 0.0f;
                // yft moves the box upward, by half its height for Middle and by its full height
                // for Bottom. For MiddleCenter the attachment point therefore ends at the box
                // centre.
                if (System.Text.RegularExpressions.Regex.IsMatch(attach, @"^Middle")) yft = 0.5f;
                if (System.Text.RegularExpressions.Regex.IsMatch(attach, @"^Bottom")) yft = 1.0f;

                
                if (ml.Rotacion == 0)
                {
                    // For MiddleCenter with the 44 by 11 box above, the box starts 22 left of the
                    // image point and 5.5 above it.
                    System.Drawing.RectangleF r_plntxt = new System.Drawing.RectangleF(pt_sup, rect_sz);
                    r_plntxt.X -= r_plntxt.Width * xft;
                    r_plntxt.Y -= r_plntxt.Height * yft;
                    g.DrawString(ml.Texto(), fnt, brshtxt, r_plntxt, formato);
                }
                else
                {
                    // The rotated case applies the same offsets in a frame translated to the
                    // attachment point and turned by the negated angle, so the box rotates about
                    // that point. The transform is restored afterwards.
                    System.Drawing.Drawing2D.Matrix save = g.Transform.Clone();
                    float angle = System.Convert.ToSingle(BRIVINO.Catastro.Geometria.GUtil.ToDegrees(ml.Rotacion));
                    g.TranslateTransform(pt_sup.X, pt_sup.Y);
                    g.RotateTransform(angle * (-1));
                    float _x = (-1) * rect_sz.Width * xft;
                    // Inside the rotated frame, the horizontal offset is subtracted, as in the
                    // unrotated branch.
                    float _y = (-1) * rect_sz.Height * yft;
                    System.Drawing.RectangleF r_plntxt = new System.Drawing.RectangleF(_x, _y, width, height);
                    g.DrawString(ml.Texto(), fnt, brshtxt, r_plntxt, formato);
                    g.Transform = save;
                }
            }
        }

        /// <summary>
        /// Dibuja una tabla estandar , se hizo para dibujar las áreas de construcción resumidas y las áreas de construcción de cada léntura individual.,
        /// </summary>
        /// <param name="G"></param>
        /// <param name="itmColl"></param>
        /// <param name="posicion"></param>
        /// <param name="nrocolumnas"></param>
        /// <param name="columnas"></param>
        /// <param name="dconfig"></param>
        /// <param name="dgrid"></param>
        /// <param name="description"></param>
        public static void DibujarItemCollection(System.Drawing.Graphics G, BRIVINO.Catastro.Datos.ItemsCollection itmColl, System.Drawing.PointF posicion, int nrocolumnas,
            List<int> columnas, Config dconfig, out Grid dgrid, string description, System.Collections.Generic.List<string> colheaders, Dictionary<string, string> abrevs)
        {
            // All fonts, pens, sizes and formats come from dconfig. The description falls back to
            // the collection's own Descripcion when description is null.
            string sufijo = dconfig.SufijoEncab;
            string formt = dconfig.FormatoDato;
            string rectcol = dconfig.ColorRellenoEncab;
            string descrip = (description != null) ? description : itmColl.Descripcion;
            System.Drawing.Font fnt = dconfig.FuenteDato;
            System.Drawing.Font fdes = dconfig.FuenteDescrip;
            System.Drawing.Font fhdr = dconfig.FenteEncabezado;
            float wd = dconfig.AnchoColDesc;
            float wdc = dconfig.AnchoColumnas;
            float h = dconfig.AlturaFilas;
            System.Drawing.Pen p_fino = dconfig.PlumaMediana;
            System.Drawing.Pen p_grid = dconfig.PlumaDelgada;
            System.Drawing.Pen p_grueso = dconfig.PlumaGruesa;
            System.Drawing.StringFormat fmt = Config.FmtLeft();
            System.Drawing.StringFormat fmt2 = Config.FmtCenter();
            System.Drawing.StringFormat fmt3 = Config.FntRight();

            // The table has one header row plus one row per item, and its width is the description
            // column plus nrocolumnas value columns. For 3 items, nrocolumnas 4, AnchoColDesc 40,
            // AnchoColumnas 15 and AlturaFilas 5, it is 100 wide and 20 high.
            int cant_filas = itmColl.Count + 1;
            float w = wd + wdc * nrocolumnas;
            float ht = cant_filas * h;
            float _main_x = posicion.X;
            System.Drawing.RectangleF rc = new System.Drawing.RectangleF(posicion, new System.Drawing.SizeF(w, ht));
            Grid grd = new Grid(rc);
            grd.DivideNRows(cant_filas);
            grd.AddColumns(wd);
            for (int c = 0; c < nrocolumnas; c++) grd.AddColumns(wdc);

            // The header background is filled only when ColorRellenoEncab holds an HTML colour. It
            // is filled before the grid is drawn, so the lines stay on top.
            if (!string.IsNullOrWhiteSpace(rectcol))
            {
                System.Drawing.Color cline = Utility.FromHTML(rectcol);
                System.Drawing.Brush brsh = new System.Drawing.SolidBrush(cline);
                G.FillRectangle(brsh, posicion.X, posicion.Y, w, h);
            }
            grd.DrawGrid(G, p_grid, p_grid);


            System.Drawing.RectangleF? rfin = null;
            // Cells are addressed as (column, row) throughout this method, so (0, 0) is the
            // top-left header cell, which holds the description.
            System.Drawing.RectangleF rdes = grd.GetRectCell(0, 0);
            if (descrip != null)
            {
                rdes.X += .5f;
                G.DrawString(descrip, fhdr, System.Drawing.Brushes.Black, rdes, fmt);
                // A medium line separates the header row from the data rows across the full width.
                G.DrawLine(p_fino, _main_x, rdes.Bottom, _main_x + w, rdes.Bottom);
            }
            for (int i = 0; i < columnas.Count; i++)
            {
                int ncol = columnas[i];
                // columnas maps display positions to item columns. Header i + 1 shows
                // colheaders[ncol] when that index exists, otherwise "B" plus ncol + 1, so ncol 0
                // gives "B1". The configured suffix is appended in both cases.
                string id = colheaders != null && ncol < colheaders.Count ? colheaders[ncol] : ("B" + (ncol + 1).ToString());
                id += sufijo;
                rdes = grd.GetRectCell(i + 1, 0);
                rdes.X -= 1f;
                rdes.Width += 2;
                G.DrawString(id, fhdr, System.Drawing.Brushes.Black, rdes, fmt2);
            }
            // A _TRUNCAR_TEXTO_ attribute that parses as an integer turns on truncation of row
            // descriptions to that length through Truncate.
            string dctrunc = itmColl.GetAttribute("_TRUNCAR_TEXTO_");
            int _maxlength;
            bool es_trunc = int.TryParse(dctrunc, out _maxlength);
            for (int j = 0; j < itmColl.Count; j++)
            {
                BRIVINO.Catastro.Datos.ItemBloques itm = itmColl[j];
                rdes = grd.GetRectCell(0, j + 1);
                rdes.X += 0.2f;
                rdes.Width += 0.2f;
                // The row text is the item's DESCRIPCION attribute or else its Descripcion. It is
                // then replaced by its abbreviation when abrevs has an exact key for it, and
                // finally truncated.
                string rowdesc = itm.GetAttribute("DESCRIPCION") ?? itm.Descripcion;
                if (abrevs != null && abrevs.ContainsKey(rowdesc))
                {
                    rowdesc = abrevs[rowdesc];
                }
                if (es_trunc) rowdesc = Truncate(rowdesc, _maxlength);
                DibujarTextoAjustado(G, rowdesc, rdes, fdes, fmt, System.Drawing.Brushes.Black);
                string srowextra = itm.GetAttribute("_FILA_EXTRA_");
                // Rows marked _FILA_EXTRA_ = "SI" show only their description. No value cells are
                // written for them, so they never become rfin.
                if (srowextra == "SI")
                {
                    continue;
                }
                for (int i = 0; i < columnas.Count; i++)
                {
                    int ncol = columnas[i];
                    decimal cola = itm[ncol];
                    string txt;
                    // With the format _X_, a cell shows X for any positive value; otherwise the
                    // value is formatted with formt and Utility.NFI. In both modes, zero and
                    // negative values show "-".
                    if (formt == "_X_")
                    {
                        txt = (cola > 0) ? "X" : "-";
                    }
                    else
                    {
                        txt = (cola > 0) ? cola.ToString(formt, Utility.NFI) : "-";
                    }
                    System.Drawing.RectangleF rd = grd.GetRectCell(i + 1, j + 1);
                    // rfin ends as the last value cell written, which is the rightmost listed
                    // column of the last row that is not an extra row. The strike-out below uses
                    // it to find the empty areas.
                    rfin = grd.GetRectCell(i + 1, j + 1);
                    // Value cells are widened by 1 on each side before fitting, so text may reach
                    // slightly over the grid lines.
                    rd.Width += 2f;
                    rd.X -= 1f;
                    DibujarTextoAjustado(G, txt, rd, fnt, fmt2, System.Drawing.Brushes.Black);
                }
            }
            //En caso de algún valor nullo se tacha la fila que falta.
            System.Drawing.PointF _ptfrow = grd.GetRectCell(1, 1).Location;
            // TacharDatosNulos decides how empty areas are struck: DOBLE draws an X, SIMPLE a
            // single diagonal, and any other value draws nothing.
            TacharFilas trowsdnull = dconfig.TacharDatosNulos;
            if (rfin != null)
            {
                System.Drawing.RectangleF _rf = (System.Drawing.RectangleF)rfin;
                // When fewer columns were listed than nrocolumnas, the unused columns on the right
                // are struck from the top of the first data row down to the bottom of the last
                // written row. With nrocolumnas 4 and columnas {0, 1}, the third and fourth value
                // columns are struck.
                if (_rf.Right < rc.Right)
                {
                    if (trowsdnull == TacharFilas.DOBLE)
                    {
                        G.DrawLine(p_grid, _rf.Right, rc.Top + h, rc.Right, _rf.Bottom);
                        G.DrawLine(p_grid, _rf.Right, _rf.Bottom, rc.Right, rc.Top + h);
                    }
                    else if (trowsdnull == TacharFilas.SIMPLE)
                    {
                        G.DrawLine(p_grid, _rf.Right, rc.Top + h, rc.Right, _rf.Bottom);
                    }
                }
                // When trailing rows carry no values, such as extra rows at the end, the strip
                // below the last written row is struck across the full width, starting at the
                // description column's left edge.
                if (_rf.Bottom < rc.Bottom)
                {
                    float initx = grd.GetRectCell(0, 1).Left;
                    if (trowsdnull == TacharFilas.DOBLE)
                    {
                        G.DrawLine(p_grid, initx, _rf.Bottom, rc.Right, rc.Bottom);
                        G.DrawLine(p_grid, initx, rc.Bottom, rc.Right, _rf.Bottom);
                    }
                    else if (trowsdnull == TacharFilas.SIMPLE)
                    {
                        G.DrawLine(p_grid, initx, rc.Bottom, rc.Right, _rf.Bottom);
                    }
                }
            }
            else
            {
                // No value cell was written at all: there are no items, no listed columns, or only
                // extra rows. The whole data area from cell (1, 1) to the bottom-right corner is
                // then struck.
                if (trowsdnull == TacharFilas.DOBLE)
                {
                    G.DrawLine(p_grid, _ptfrow.X, _ptfrow.Y, rc.Right, rc.Bottom);
                    G.DrawLine(p_grid, _ptfrow.X, rc.Bottom, rc.Right, _ptfrow.Y);
                }
                else if (trowsdnull == TacharFilas.SIMPLE)
                {
                    G.DrawLine(p_grid, _ptfrow.X, _ptfrow.Y, rc.Right, rc.Bottom);
                }
            }
            // The thick outer border is drawn last, over the grid and the strike lines, and the
            // Grid is handed back through dgrid.
            grd.DrawBorder(G, p_grueso);
            dgrid = grd;
        }

        /// <summary>
        /// Draws text in a rectangle, shrinking the font in proportion when the measured width
        /// exceeds the rectangle. For example, a size-10 font measuring 80 wide in a 60-wide cell
        /// is redrawn at size 7.5. Text that fits keeps the given font; height is never checked and
        /// fonts are never enlarged.
        /// </summary>
        public static void DibujarTextoAjustado(System.Drawing.Graphics G, string texto, System.Drawing.RectangleF recdelim,
            System.Drawing.Font fuente, System.Drawing.StringFormat fmttexto, System.Drawing.Brush brocha)
        {
            // Null text is measured as an empty string, so it never triggers shrinking.
            string txto = (texto != null) ? texto : "";
            System.Drawing.SizeF sz = G.MeasureString(txto, fuente);
            if (sz.Width > recdelim.Width)
            {
                float newsize = fuente.Size * (recdelim.Width / sz.Width);
                // The new font copies the name, style, unit and GDI settings, changing only the
                // size.
                System.Drawing.Font newfont = new System.Drawing.Font(fuente.Name, newsize, fuente.Style, fuente.Unit, fuente.GdiCharSet, fuente.GdiVerticalFont);
                G.DrawString(txto, newfont, brocha, recdelim, fmttexto);
            }
            else
            {
                G.DrawString(texto, fuente, brocha, recdelim, fmttexto);
            }
        }
        
        #endregion

        #region Metodos Estáticos de apoyo

        /// <summary>
        /// Convierte los datos de la ficha de un predio en una imagen, 
        /// </summary>
        /// <param name="predio"></param>
        /// <param name="i_width"></param>
        /// <param name="i_height"></param>
        /// <param name="dpi"></param>
        /// <param name="_omitirGrosor"></param>
        /// <param name="_blancoynegro"></param>
        /// <param name="draw_escala"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap MapaToImage(BRIVINO.Catastro.Datos.PredioCatastro predio, float i_width, float i_height, int dpi, bool _omitirGrosor, bool _blancoynegro, bool draw_escala)
        {
            // The bitmap's resolution is set to dpi, and the map rectangle is laid out in
            // Millimeter page units, so its sizes map onto the bitmap at that density.
            System.Drawing.Size sz = Utility.CalcPixelSize(dpi, i_width, i_height);
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(sz.Width, sz.Height);
            bmp.SetResolution(dpi, dpi);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
            g.ResetTransform();
            g.Clear(System.Drawing.Color.White);
            g.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
            System.Drawing.RectangleF recfmpa = new System.Drawing.RectangleF(0, 0, i_width, i_height);
            // ajustar is false here, so a positive stored scale is honoured. With no extent the
            // view is null, both the map and the scale label are skipped, and the image stays
            // white.
            BRIVINO.Catastro.Geometria.ViewBox _vb = GetVistaMapa(predio, recfmpa.Size, false);
            if (_vb != null) DibujarMapa(g, predio, recfmpa, _vb, _omitirGrosor, _blancoynegro, System.Drawing.Drawing2D.SmoothingMode.AntiAlias, System.Drawing.GraphicsUnit.Millimeter);
            if (draw_escala && _vb != null)
            {
                _vb.DPI = 25.4;
                float fntsze = 8;
                // DPI is set to 25.4 again before GetScale, as in GetVistaMapa. The scale uses
                // group separators and at most one decimal, so 1250 gives "ESCALA 1:1,250" under a
                // culture that groups with commas.
                string sclstr = "ESCALA 1:" + _vb.GetScale().ToString("#,##0.#");
                System.Drawing.Font fnt = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, fntsze);
                // ResetTransform clears any world transform. The label sits 2 mm from the left and
                // 5 mm above the map's bottom edge, because the Millimeter page unit set above is
                // back in place after DibujarMapa's container ends.
                g.ResetTransform();
                g.DrawString(sclstr, fnt, System.Drawing.Brushes.Black, new System.Drawing.PointF(2f, recfmpa.Bottom - 5f));
            }
            // Only the Graphics is disposed; the bitmap is returned to the caller.
            g.Dispose();
            return bmp;
        }

        /// <summary>
        /// recorta el texto que excede al numero de caracteres indicado
        /// </summary>
        /// <param name="text"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string Truncate(string text, int n)
        {
            // Null stays null. Longer text keeps n - 1 characters plus "...", so "ABCDEFG" with n
            // = 5 becomes "ABCD...", seven characters long. Text of length n or less is returned
            // unchanged.
            if (text == null) return null;
            return ((text.Length > n)) ? text.Substring(0, n - 1) + "..." : text.Substring(0);
        }

        #endregion
    }
}
