/*
 * Prints a one-page survey map sheet, in millimetres, for the current `_predio`. At begin-print
 * the paper size and margins are fixed. Each page then computes a frame from the paper size and
 * orientation and splits it into four areas: the map, an optional vertex-coordinate column, a
 * right-hand side panel and a bottom title block. The side panel holds metadata, a location inset
 * and either reference layers or a line legend. The reference layers are used only when both
 * `CapasReferencias` and a parsable `BBoxRef` are set.
 */
namespace BRIVINO.Catastro.Controles.Imprimir
{
    using BRIVINO.Catastro.Datos;
    using BRIVINO.Catastro.Geometria;
    using RenlaRio;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Text;
    using System.Windows.Forms;

    public class PrintIXBENORLevTop : PrintIXBENORLev
    {
        #region Variables privadas

        /// <summary>
        /// Layers drawn in the side panel's reference cell; used only when non-null and non-empty.
        /// </summary>
        protected List<CapaDibujo> _capasReferencias = null;

        /// <summary>
        /// Envelope text for the reference cell, parsed with `Envelope.FromString` each time the
        /// side panel is drawn.
        /// </summary>
        protected string _bboxref = null;

        #endregion Variables privadas

        #region Constructores

        public PrintIXBENORLevTop()
            : base()
        {
        }

        #endregion Constructores

        #region Propiedades públicas

        public List<CapaDibujo> CapasReferencias
        {
            get
            {
                return this._capasReferencias;
            }

            set
            {
                this._capasReferencias = value;
            }
        }

        /// <summary>
        /// Stored as text and parsed only while drawing; if parsing yields null, the legend is
        /// drawn instead of the reference layers.
        /// </summary>
        public string BBoxRef
        {
            get
            {
                return this._bboxref;
            }

            set
            {
                this._bboxref = value;
            }
        }

        #endregion Propiedades públicas

        #region Métodos protegidos

        /// <summary>
        /// Makes sure the paper has a usable size before pages are laid out, since the frame in
        /// `OnPrintPage` is derived from `_papelAncho` and `_papelAlto`.
        /// </summary>
        protected void checkPageSize()
        {
            PaperSize ps = PrinterSettings.DefaultPageSettings.PaperSize;
            // A zero width or height is replaced by a 216 x 279 mm letter sheet, converted to
            // paper units with `Utility.MilimeterToCP`, and stored back into the printer defaults.
            if (ps.Width == 0 || ps.Height == 0)
            {
                int width = (int)Utility.MilimeterToCP(216);
                int height = (int)Utility.MilimeterToCP(279);

                PaperSize size = new PaperSize("Carta", width, height);
                PrinterSettings.DefaultPageSettings.PaperSize = size;
                ps = size;
            }

            // These paper-unit values are read later in `OnPrintPage`, where they are swapped for
            // landscape.
            this._papelAncho = ps.Width;
            this._papelAlto = ps.Height;

                // The margins are reset to 100 paper units on every side each time, whatever the
                // paper source.
                PrinterSettings.DefaultPageSettings.Margins = new Margins(100, 100, 100, 100);
            
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // The message buffer is cleared before the page size check, so each print run starts
            // with an empty buffer.
            this._sbMsg.Clear();

            checkPageSize();
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            // The transform is reset and the page unit set to millimetres, so every coordinate
            // below, including `_ox` and `_oy`, is read in millimetres.
            g.ResetTransform();

            g.PageUnit = GraphicsUnit.Millimeter;

            Boolean origin = this.OriginAtMargins;
            Boolean hardMargins = this.UseHardMargins;
            Margins margins = this.DefaultPageSettings.Margins;
            Rectangle rect = DefaultPageSettings.Bounds;
            RectangleF rec2 = DefaultPageSettings.PrintableArea;

            bool landscape = PrinterSettings.DefaultPageSettings.Landscape;

            // In preview only, the printable area is outlined with a dashed red line; printed
            // output never gets it.
            if (this.AccionImprimir == PrintAction.PrintToPreview)
            {
                // Dibuja rectángulo rojo de inicio de impresión
                Pen pen1 = new Pen(Color.Red, 0.25f);
                pen1.DashStyle = DashStyle.Dash;
                float e1 = Utility.CPToMilimeter(rec2.X);
                float e2 = Utility.CPToMilimeter(rec2.Y);
                float e3 = Utility.CPToMilimeter(rec2.Width);
                float e4 = Utility.CPToMilimeter(rec2.Height);
                // `PrintableArea` is given in portrait terms, so width and height are swapped when
                // landscape.
                g.DrawRectangle(pen1, e1, e2, landscape ? e4 : e3, landscape ? e3 : e4);
            }

            float x = this._ox;
            float y = this._oy;

            // In landscape the paper's height becomes the frame's width. For example, a portrait
            // letter sheet gives about 216 x 279 mm, and after the reductions below about 192 x
            // 259 mm.
            float w = landscape ? Utility.CPToMilimeter(this._papelAlto) : Utility.CPToMilimeter(this._papelAncho);
            float h = landscape ? Utility.CPToMilimeter(this._papelAncho) : Utility.CPToMilimeter(this._papelAlto);

            // The fixed 24 mm and 20 mm reductions leave room around the frame drawn from `_ox`
            // and `_oy`.
            w -= 24f;
            h -= 20f;

            // `_recuadro` is shared state: `dibujarPaginaMapa` carves every area from it and draws
            // it as the outer border.
            this._recuadro = new RectangleF(x, y, w, h);

            dibujarPaginaMapa(g);
        }

        #region PageMap methods

        protected void dibujarPaginaMapa(Graphics g)
        {
            // Without a parcel nothing is drawn, not even the frame.
            if (this._predio == null)
                return;

            float heightLogo = 27f;        
            float width = 60f;
                        
            RectangleF rec = new RectangleF(this._recuadro.X, this._recuadro.Y, this._recuadro.Width, this._recuadro.Height);
            // The content is kept 2 mm inside the frame border.
            rec.Inflate(-2.0f, -2.0f);

            // With about 188 x 255 mm of content, the footer takes the bottom 27 mm across the
            // full width. The side panel is 60 x 228 mm on the right, which leaves 128 x 228 mm
            // for the map.
            float heightmap = rec.Height - heightLogo;
            float widthmap = rec.Width - width;

            RectangleF cupselloarea = new RectangleF(rec.Right - width, rec.Top, width, rec.Height - heightLogo);
            RectangleF recpiemap = new RectangleF(rec.Left, rec.Bottom - heightLogo, rec.Width, heightLogo);
            RectangleF recmapcoord = new RectangleF(rec.Left, rec.Top, widthmap, heightmap);

            if (this._listaCoordenadas)
            {
                float widthListaCoordenadas = 27f;
                // The coordinate list takes 27 mm from the map's right edge, so the map shrinks
                // and the list sits between the map and the side panel.
                recmapcoord.Width -= widthListaCoordenadas;
                RectangleF recCoordVert = new RectangleF(recmapcoord.Right, recmapcoord.Top, widthListaCoordenadas, heightmap);
                dibujarListaCoordenadas(g, recCoordVert, this.getVerticesLote(), "COORDENADAS LOTE");
            }

            dibujarCarimbo(g, cupselloarea);           

            dibujarPieDeMapa(g, recpiemap);      

            // hay que achicar para evitar perder los bordes
            recmapcoord.Inflate(-3f, -3f);
           
            // The map is drawn after the panels and inside its 3 mm inset, so its edges stay clear
            // of the grid lines.
            this.imprimirMapaLev(g, recmapcoord);

            // The outer frame is drawn last, over everything else.
            g.DrawRectangle(this.pen_1, this._recuadro.X, this._recuadro.Y, this._recuadro.Width, this._recuadro.Height);
        }

        private void dibujarCarimbo(Graphics g, RectangleF recref)
        {
            Grid a = new Grid(recref);
            // The five fixed rows are 5, 22, 5, 44 and 5 mm; the reference or legend content goes
            // in the cell that follows them.
            a.AddRows(5f, 22f, 5f, 44f, 5f);
            a.DrawGrid(g, this.pen_1, this.pen_1);

            RectangleF recCelda = a.GetRectCell(0,0);
            g.DrawString("METADATOS", this.fnt_3a, Brushes.Black, recCelda, this.f_center);

            recCelda = a.GetRectCell(0, 1);
            recCelda.Inflate(-1f, -1f);
            this.dibujarMetadatos(g, recCelda);

            recCelda = a.GetRectCell(0, 2);
            g.DrawString("UBICACIÓN", this.fnt_3a, Brushes.Black, recCelda, this.f_center);

            recCelda = a.GetRectCell(0, 3);
            recCelda.Inflate(-0.5f, -0.5f);
            ViewBox vb1 = this.getVistaMapa(recCelda, true);
            if (vb1 != null)
            {
                // A positive `_escalaubic` is divided by 1000 before zooming, so 5000 gives 5.0;
                // otherwise the inset uses 2.5.
                double d = this._escalaubic > 0 ? this._escalaubic / 1000.0 : 2.5;
                vb1.ZoomToScale(d);
                this.dibujarUbicacion(g, recCelda, vb1);
            }

            recCelda = a.GetRectCell(0, 4);
            g.DrawString("REFERENCIAS", this.fnt_dato, Brushes.Black, recCelda, this.f_center);
            recCelda = a.GetRectCell(0, 5);

            // Reference layers replace the legend only when the envelope parses and at least one
            // layer is set.
            Envelope ev = Envelope.FromString(_bboxref);
            if(ev != null && _capasReferencias != null && _capasReferencias.Count > 0)
            {
                this.dibujarReferencias(g, recCelda,ev);
            }
            else
            {
                // The legend's first column, which holds the line samples, is 15 mm wide.
                this.dibujarLeyenda(g, recCelda,15f);
            }
        }

        private void dibujarPieDeMapa(Graphics g, RectangleF recpiemap)
        {
            const float widthEscudo = 22f;
            // The columns are 22 mm and the footer width minus 48 mm, with the remainder in a
            // third cell. A 188 mm footer gives 22, 140 and 26 mm.
            Grid piemap = new Grid(recpiemap);
            piemap.AddColumns(widthEscudo);
            piemap.AddColumns(recpiemap.Width - 48f);
            piemap.DrawGrid(g, this.pen_1, this.pen_1);
            RectangleF rec0 = piemap.GetRectCell(0, 0);
            rec0.Inflate(-1f, -1f);
            Bitmap bmp1 = Controles.Properties.Resources.EscudoLaPaz;
            // In black-and-white mode each image is converted to grayscale before drawing. Each
            // bitmap fetched here is disposed right after it is drawn.
            if (this._blancoynegro)
                bmp1 = Utility.MakeGrayscale3(bmp1);
            g.DrawImage(bmp1, rec0);
            bmp1.Dispose();
            rec0 = piemap.GetRectCell(2, 0);
            rec0.Inflate(-1f, -1f);
            bmp1 = Controles.Properties.Resources.logo_lp_lider_blanco;
            if (this._blancoynegro)
                bmp1 = Utility.MakeGrayscale3(bmp1);
            g.DrawImage(bmp1, rec0);
            bmp1.Dispose();

            
            // Cuadro del medio del pie de mapa
            RectangleF rec1 = piemap.GetRectCell(1, 0);
            Grid a1 = new Grid(rec1);
            // A 5 mm title row sits above the rest of the middle cell.
            a1.AddRows(5f);
            a1.DrawHLines(g, this.pen_1);

            rec0 = a1.GetRectCell(0, 0);
            Font font1 = new Font("Times New Roman", 11f, FontStyle.Bold);
            g.DrawString("ADMINISTRACIÓN REGIONAL MODELO", font1, Brushes.Black, rec0, this.f_center);

            // cuadro de enmedio fuera del título
            RectangleF rec2 = a1.GetRectCell(0,1);
            Grid a2 = new Grid(rec2);
            // The first three columns take 30%, 30% and 20% of the width; the remaining 20% forms
            // a fourth column, used for the supervisor.
            a2.AddColumns(rec2.Width * 0.3f);
            a2.AddColumns(rec2.Width * 0.3f);
            a2.AddColumns(rec2.Width * 0.2f);
            a2.DrawVLines(g, this.pen_1);

            // secretaria
            Grid a3 = new Grid(a2.GetRectCell(0, 0));
            // A 9 mm block of office names sits above the request details.
            a3.AddRows(9f);
            a3.DrawHLines(g, this.pen_1);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SECRETARIA MUNICIPAL DE PLANIFICACIÓN PARA EL DESARROLLO");
            sb.AppendLine("DIRECCIÓN DE ADMINISTRACIÓN TERRITORIAL Y CATASTRAL");
            sb.AppendLine("UNIDAD DE ANÁLISIS TOPOGRÁFICO Y GEODÉSICO");
            rec0 = a3.GetRectCell(0, 0);
            g.DrawString(sb.ToString(), this.fnt_2a, Brushes.Black, rec0, this.f_center);
            sb.Clear();
            sb.AppendLine("Levantamiento Catastral Solicitado por: ");
            // Only a null requester falls back to "---". Other attributes below are trimmed, and
            // they also fall back when blank or whitespace.
            sb.AppendLine(this._predio.GetAttribute("NOMBRE_SOLICITANTE") ?? "---");
            String ixbenor = this._predio.GetAttribute("ID_LEVANTAMIENTO");
            ixbenor = String.IsNullOrWhiteSpace(ixbenor) ? "---" : ixbenor.Trim();
            sb.Append("Nº de Trámite: " + ixbenor + " ");

            String sitram = this._predio.GetAttribute("NUMERO_SITRAM");
            sitram = String.IsNullOrWhiteSpace(sitram) ? "---" : sitram.Trim();
            sb.AppendLine("Sitr@m Nº: " + sitram);
                        
            // The date is printed as day-month-year with dashes.
            sb.AppendLine("Fecha: " + this._predio.FechaRegistro.ToString("dd-MM-yyyy"));
            rec0 = a3.GetRectCell(0, 1);
            rec0.Inflate(-0.8f, -0.8f);
            g.DrawString(sb.ToString(), this.fnt_3a, Brushes.Black, rec0, this.f_left_top); 

            // datos topografo
            a3 = new Grid(a2.GetRectCell(1, 0));
            // Rows of 6 and 3 mm hold the two headings; the area text goes in the third cell.
            a3.AddRows(6f, 3f);
            a3.DrawHLines(g, this.pen_1);
            Font fnt = new Font(FontFamily.GenericSansSerif, 6.35f, FontStyle.Bold);

            sb.Clear();
            sb.Append("LEVANTAMIENTO TOPOGRÁFICO GEORREFERENCIADO");

            rec0 = a3.GetRectCell(0, 0);
            rec0.Inflate(-2.0f, 0.0f);
            g.DrawString(sb.ToString(), fnt, Brushes.Black, rec0, this.f_center);

            fnt = new Font(FontFamily.GenericSansSerif, 6.0f, FontStyle.Bold);
            rec0 = a3.GetRectCell(0, 1);
            g.DrawString("DATOS DEL ÁREA", fnt, Brushes.Black, rec0, this.f_center);

            sb.Clear();
            // The survey area is formatted with the inherited `FormatoNumero` and `NFI`.
            sb.AppendLine("Superficie Seg/Lev : " + this._predio.GetSupLevantamiento().ToString(FormatoNumero, NFI) + " m²");

            String zr = this._predio.GetAttribute("ZONA_REFERENCIAL");
            zr = String.IsNullOrWhiteSpace(zr) ? "---" : zr;
            sb.AppendLine();
            sb.AppendLine("zona: " + zr);
            rec0 = a3.GetRectCell(0, 2);
            rec0.Inflate(-0.8f, -0.8f);
            g.DrawString(sb.ToString(), this.fnt_3a, Brushes.Black, rec0);

            // datos profesionales
            StringFormat sffoot = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far };

            rec0 = a2.GetRectCell(2, 0);
            rec0.Inflate(-1.0f, -1.0f);
            sb.Clear();
            // A missing name prints as a blank line, so the title keeps its position.
            sb.AppendLine(this._predio.GetAttribute("PROFESIONAL_1") ?? " ");
            sb.AppendLine("TOPÓGRAFO RESPONSABLE");
            g.DrawString(sb.ToString(), this.fnt_2a, Brushes.Black, rec0, sffoot);

            rec0 = a2.GetRectCell(3, 0);
            rec0.Inflate(-1.0f, -1.0f);
            sb.Clear();
            sb.AppendLine(this._predio.GetAttribute("NOMBRE_SUPERVISOR") ?? " ");
            sb.AppendLine("SUPERVISOR UATG-DATC");
            g.DrawString(sb.ToString(), this.fnt_2a, Brushes.Black, rec0, sffoot);
        }        

        /// <summary>
        /// Writes a fixed block of text for the map base and projection; no parcel data is used.
        /// </summary>
        private void dibujarMetadatos(Graphics g, RectangleF recmeta)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("MAPA BASE: ");
            sb.AppendLine("Red Geodésica La Paz 2013");
            sb.AppendLine();
            sb.AppendLine("BASE MATEMÁTICA: ");
            sb.AppendLine("Sistema de Proyección U.T.M. Zona 19 Sur");
            sb.AppendLine("Elipsoide (DATUM) WGS 84");

            g.DrawString(sb.ToString(), this.fnt_3a, Brushes.Black, recmeta);
        }

        private void dibujarCalleZona(Graphics g, RectangleF reccalle)
        {
            Grid recCalleZona = new Grid(reccalle);
            // The area is split into four equal rows, and only the first three are filled.
            recCalleZona.DivideNRows(4);
            g.DrawString("ZONA: " + this._predio.GetAttribute("LEVZONAREF"), this.fnt_3a, Brushes.Black, recCalleZona.GetRectCell(0, 0), this.f_left);
            g.DrawString("SECTOR: ", this.fnt_3a, Brushes.Black, recCalleZona.GetRectCell(0, 1), this.f_left);
            g.DrawString("CALLE: " + this._predio.GetAttribute("LEVDIRECCION"), this.fnt_3a, Brushes.Black, recCalleZona.GetRectCell(0, 2), this.f_left_top);
        }

        private void dibujarReferencias(Graphics g, RectangleF recref, Envelope bbox)
        {
            int w = (int)Math.Round(recref.Width);
            int h = (int)Math.Round(recref.Height);
            // The view box is sized to the cell rounded to whole units, so a 60 x 60.4 cell gives
            // 60 x 60, and the view is fitted to the envelope.
            ViewBox vb = new ViewBox(w, h);
            vb.SetView(bbox);
                        
            // The clip and transform are saved first, because the cell clip and translation must
            // be undone after the layers are drawn. Without this, anything drawn later would be
            // clipped to, or shifted by, this cell.
            Region clp = g.Clip;
            g.Clip = new Region(recref);
            Matrix mtx = g.Transform.Clone();
            g.TranslateTransform(recref.X, recref.Y);
            GraphicsContainer container = g.BeginContainer();
            // The page unit is set again inside the container so the layers are drawn in
            // millimetres relative to the cell's corner.
            g.PageUnit = GraphicsUnit.Millimeter;
            // dibuja capas
            DrawUtil.DibujarCapas(g, this._capasReferencias, vb, new Pen(Color.Black,0.18f));
            g.EndContainer(container);
            // The clip and transform are restored only after `EndContainer`, in the reverse of the
            // order they were set.
            g.Clip = clp;
            g.Transform = mtx;
        }

        private void dibujarLeyenda(Graphics g, RectangleF recref, float col1width)
        {
            // This thin black pen is used for any line style not found in `EstiloLineas`.
            Pen p1 = new Pen(Brushes.Black, 0.13f);

            // The legend starts 1 mm below the cell's top edge.
            recref.Y += 1;

            Grid gLey = new Grid(recref);
            // There are four rows of `_blo_row_height`; column 0 holds the samples and column 1
            // the labels.
            gLey.AddRows(this._blo_row_height, this._blo_row_height, this._blo_row_height, this._blo_row_height);
            gLey.AddColumns(col1width);

            RectangleF rec00 = gLey.GetRectCell(0, 0);
            Pen pnLote = (this.EstiloLineas != null && this.EstiloLineas.ContainsKey(EstiloLineaMapa.LOTE)) ? this.EstiloLineas[EstiloLineaMapa.LOTE] : p1;
            float IncPen = -5.0f;
            float IncPenAlt = -0.5f;
            // Each sample cell loses 5 mm at both sides and 0.5 mm at top and bottom. A 15 mm
            // column therefore gives a 5 mm line, drawn at half the cell's height.
            rec00.Inflate(IncPen, IncPenAlt);
            float y = rec00.Top + rec00.Height * 0.5f;
            PointF[] arrPoints = new PointF[2] { new PointF(rec00.Left, y), new PointF(rec00.Right, y) };
            g.DrawLines(pnLote, arrPoints);
            rec00 = gLey.GetRectCell(1, 0);
            g.DrawString("Polígono de Lote", this.fnt_tbl_encab, Brushes.Black, rec00);

            RectangleF rec01 = gLey.GetRectCell(0, 1);
            Pen pnCons = (this.EstiloLineas != null && this.EstiloLineas.ContainsKey(EstiloLineaMapa.CONSTRUCCION)) ? this.EstiloLineas[EstiloLineaMapa.CONSTRUCCION] : p1;
            rec01.Inflate(IncPen, IncPenAlt);
            y = rec01.Top + rec01.Height * 0.5f;
            arrPoints = new PointF[2] { new PointF(rec01.Left, y), new PointF(rec01.Right, y) };
            g.DrawLines(pnCons, arrPoints);
            rec01 = gLey.GetRectCell(1, 1);
            g.DrawString("Construcciones", this.fnt_tbl_encab, Brushes.Black, rec01);

            RectangleF rec02 = gLey.GetRectCell(0, 2);
            Pen pnVias = (this.EstiloLineas != null && this.EstiloLineas.ContainsKey(EstiloLineaMapa.VIAS)) ? this.EstiloLineas[EstiloLineaMapa.VIAS] : p1;
            rec02.Inflate(IncPen, IncPenAlt);
            y = rec02.Top + rec02.Height * 0.5f;
            arrPoints = new PointF[2] { new PointF(rec02.Left, y), new PointF(rec02.Right, y) };
            g.DrawLines(pnVias, arrPoints);
            rec02 = gLey.GetRectCell(1, 2);
            g.DrawString("Eje de vía", this.fnt_tbl_encab, Brushes.Black, rec02);

            RectangleF rec03 = gLey.GetRectCell(0, 3);
            RectangleF rec04 = gLey.GetRectCell(1, 3);
            rec03.Inflate(IncPen, IncPenAlt);
            // The fourth row's sample and label cells are handed to `dibujarLeyendaAreas`, which
            // draws the area entries.
            this.dibujarLeyendaAreas(g, rec03, rec04, this._blo_row_height);
        }

        #endregion PageMap methods

        #endregion Métodos protegidos
    }
}
