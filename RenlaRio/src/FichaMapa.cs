/*
 * Prints a single-page map of a cadastral record, either to a printer or into a bitmap. SetPredio
 * accepts only horizontal property, single-family and land records and sets one page. OnBeginPrint
 * then resets and sizes the paper for that record type. DibujarPagina draws the optional north
 * symbol, the map fitted to the whole paper, an optional grid and a numeric scale label.
 * PrintToImage repeats these steps on a 200 dpi bitmap, with slightly different offsets for the
 * north symbol and the scale.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using BRIVINO.Catastro.Controles;

namespace RenlaRio
{
    public class FichaMapa : FichaBase {

        #region CONSTRUCTURAS Y PROPIEDADES
        /// <summary>
        /// Font(FontFamily, float) measures size in points, so this is a 6.5 pt font, used for the
        /// scale label.
        /// </summary>
        protected Font fnt_3a = new Font(FontFamily.GenericSansSerif, 6.5f);
        public FichaMapa()
            : base()
        {
            _ox = 0;
            _oy = 0;
            
            // Replaces the OTRA hatch in the inherited RellenoAreas with an outlined-diamond
            // pattern; other area types keep their inherited fills.
            RellenoAreas[TipoAreaPredio.OTRA] = new HatchBrush(HatchStyle.OutlinedDiamond, Color.DimGray, Color.Transparent);
            
            DibujarEscala = true;
            DibujarNorte = true;
            DibujarGrilla = false;
        }

        /// <summary>
        /// A null record or any other record type clears the record and sets zero pages; the origin
        /// is zeroed again only when a record is accepted.
        /// </summary>
        public override void SetPredio(PredioCatastro predio)
        {
            if (predio != null && (predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal || predio.TipoRegistro == TipoRegistroPredio.PropiedadUnifamiliar || predio.TipoRegistro == TipoRegistroPredio.Terreno))
            {                
                this._predio = predio;
                this._currPage = 0;
                this._totalPages = 1;
                this._ox = 0;
                this._oy = 0;

            }
            else
            {
                System.Console.WriteLine("El predio debe ser de tipo Propiedad Unifamiliar o Terreno");
                this._predio = null;
                this._currPage = 0;
                this._totalPages = 0;
            }
        }

        #endregion
        #region PRINTER        
        public override void DibujarPagina(Graphics g)
        {
            imprimirMapaSimple(g,_ox,_oy);
        }

        #endregion

        public bool DibujarGrilla { get; set; }
        public bool DibujarNorte { get; set; }
        public bool DibujarEscala { get; set; }

        /// <summary>
        /// Sets the document's paper, zero-margin, for the record type: 150 x 124 mm for single-family
        /// or horizontal property, 150 x 149 mm for land, otherwise 200 x 200 mm. The size is then
        /// cached in _papelAncho and _papelAlto.
        /// </summary>
        protected void checkPageSize()
        {
            // PaperSize measures in hundredths of an inch, so millimetre sizes go through
            // MilimeterToCP and are truncated to int. Converting back with CPToMilimeter can
            // therefore give slightly less than the nominal millimetres.
            PaperSize pgsize = DefaultPageSettings.PaperSize;
            int width = (int)(Utility.MilimeterToCP(200f));
            int height = (int)(Utility.MilimeterToCP(200f));
            string pname = "Personal MAPA";
            if (_predio != null)
            {
                switch (_predio.TipoRegistro)
                {
                    case TipoRegistroPredio.PropiedadUnifamiliar:
                    case TipoRegistroPredio.PropiedadHorizontal:
                        width = (int)Utility.MilimeterToCP(150f);
                        height = (int)Utility.MilimeterToCP(124f);
                        pname = "Personal MAPA PU";
                        break;
                    case TipoRegistroPredio.Terreno:
                        width = (int)Utility.MilimeterToCP(150f);
                        height = (int)Utility.MilimeterToCP(149f);
                        pname = "Personal MAPA MTZ";
                        break;
                }
            }            
            PaperSize ppsize = new PaperSize(pname, width, height);
            DefaultPageSettings.PaperSize = ppsize;
            DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            pgsize = DefaultPageSettings.PaperSize;
            this._papelAncho = pgsize.Width;
            this._papelAlto = pgsize.Height;

        }

        /// <summary>
        /// Clips to the map rectangle and draws in millimetres from its corner, which keeps grid
        /// lines and white labels inside the map. Spacing comes from the view with a divisor of 3.
        /// Afterwards the clip is restored, but ResetTransform sets the identity transform rather
        /// than any earlier one.
        /// </summary>
        private void dibujarCuadricula(Graphics g, RectangleF recmapa, ViewBox vb)
        {
            var crg = g.Clip;
            g.Clip = new Region(recmapa);
            g.TranslateTransform(recmapa.X, recmapa.Y);

            GraphicsContainer gcon = g.BeginContainer();
            g.PageUnit = GraphicsUnit.Millimeter;

            double gsize = CartoGrid.GridSpaceFromDivide(vb, 3);

            CartoGrid.DrawGrid(g, vb, gsize, this.fnt_tbl_encab, Brushes.White,false,false);

            g.EndContainer(gcon);
            g.Clip = crg;
            g.ResetTransform();
        }

        private void dibujarEscalaNumerica(Graphics g, RectangleF recescala, ViewBox vb)
        {            
            g.FillRectangle(Brushes.White,recescala);
            // The ratio is formatted with FichaBase.FormatoEscala and drawn over a white box so
            // map lines do not show through the text.
            g.DrawString("ESCALA 1:" + vb.GetScale().ToString(FichaBase.FormatoEscala), this.fnt_3a, Brushes.Black, recescala);
        }

        private void imprimirMapaSimple(Graphics g, float xxi, float yyi)
        {
            // checkPageSize sets _papelAncho and _papelAlto, and OnBeginPrint runs it before any
            // page is drawn, so the map fills the chosen paper.
            float papelAncho = Utility.CPToMilimeter(_papelAncho);
            float papelAlto = Utility.CPToMilimeter(_papelAlto);
            // The symbol box is 15 mm wide and starts 21 mm from the right paper edge, so its
            // centre sits 13.5 mm from that edge.
            if (DibujarNorte)
                this.dibujarSimboloNorte(g, new PointF(papelAncho - 21, yyi + 2), 15);

            RectangleF rmapa = new RectangleF(xxi, yyi, papelAncho, papelAlto);
            ViewBox vb = DrawUtil.GetVistaMapa(_predio, rmapa.Size, false);

            if (vb != null)
                DrawUtil.DibujarMapa(g, _predio, rmapa, vb, this._omitirGrosor, this._blancoynegro, SmoothingMode.AntiAlias, GraphicsUnit.Millimeter);

            if (DibujarGrilla)
                dibujarCuadricula(g, rmapa, vb);

            // Like the map drawing above, the scale label is only drawn when a view is available.
            RectangleF rt = new RectangleF(rmapa.Right - 18, rmapa.Bottom - 4, 25, 3.5f);//ajuste
            if (vb != null)
            {
                vb.DPI = 25.4;
                if (DibujarEscala)
                    dibujarEscalaNumerica(g, rt, vb);
            }


        }

        /// <summary>
        /// Sizes the paper itself, so no print run is needed first. Pixel sizes are mm × 200 /
        /// 25.4, truncated; a 150 x 124 mm page gives about 1181 x 976, slightly less after the
        /// paper-size truncation. Only the Graphics is disposed, and the bitmap is returned.
        /// </summary>
        public Bitmap PrintToImage()
        {
            this.checkPageSize();

            float papelAncho = Utility.CPToMilimeter(_papelAncho);
            float papelAlto = Utility.CPToMilimeter(_papelAlto);

            int dpi = 200;
            int wp = (int)((papelAncho * dpi) / 25.4);
            int hp = (int)((papelAlto * dpi) / 25.4);

            Bitmap bmp = new Bitmap(wp, hp);
            bmp.SetResolution(dpi, dpi);
            Graphics g = Graphics.FromImage(bmp);
            g.ResetTransform();
            g.Clear(System.Drawing.Color.White);
            g.PageUnit = GraphicsUnit.Millimeter;
            float xmm = _ox;
            float ymm = _oy;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (DibujarNorte)
                this.dibujarSimboloNorte(g, new PointF(papelAncho - 21, ymm + 6), 15);

            RectangleF rmapa = new RectangleF(xmm, ymm, papelAncho, papelAlto);
            ViewBox vb = DrawUtil.GetVistaMapa(_predio, rmapa.Size, false);

            if (vb != null)
                DrawUtil.DibujarMapa(g, _predio, rmapa, vb, this._omitirGrosor, this._blancoynegro, SmoothingMode.AntiAlias, GraphicsUnit.Millimeter);

            if (DibujarGrilla)
                dibujarCuadricula(g, rmapa, vb);

            RectangleF rt = new RectangleF(rmapa.Right - 22, rmapa.Bottom - 10, 25, 3.5f);//ajuste        
            if (vb != null)
            {
                vb.DPI = 25.4;
                if (DibujarEscala)
                    dibujarEscalaNumerica(g, rt, vb);
            }

            g.Dispose();
            return bmp;
        }
        #region DRAW
        /// <summary>
        /// Draws a north arrow centred in a box ww wide and five row heights tall. It has a circle
        /// four row heights across, a filled triangle from the centre to 1 mm above the circle,
        /// cross lines reaching 1 mm beyond it on the other three sides, and a white N near the
        /// centre.
        /// </summary>
        protected void dibujarSimboloNorte(Graphics G, PointF ubic, float ww)
        {
            float xn0 = ubic.X;
            float yn0 = ubic.Y;
            float hc = 5 * _blo_row_height;
            RectangleF recn = new RectangleF(xn0, yn0, ww, hc);
            float crl = 4 * _blo_row_height;
            
            
            float cxn = xn0 + ww*0.5f;
            float cyn = yn0 + hc*0.5f;
            RectangleF recc = new RectangleF(cxn, cyn, crl, crl);
            recc.X -= crl*0.5f;
            recc.Y -= crl*0.5f;
            G.DrawEllipse(pen_2, recc);
            PointF[] poly = new PointF[] { 
                new PointF(cxn-1.25f, cyn),
                new PointF(cxn, recc.Top-1),
                new PointF(cxn+1.25f, cyn)
            };
            G.FillPolygon(Brushes.Black, poly);
            G.DrawLine(pen_2, cxn, cyn, cxn, recc.Bottom + 1);
            G.DrawLine(pen_2, recc.Left - 1, cyn, cxn, cyn);
            G.DrawLine(pen_2, recc.Right + 1, cyn, cxn, cyn);
            G.DrawString("N", this.fnt_tbl_encab, Brushes.White, cxn - 0.95f, cyn - 2.2f);


        }
        #endregion
        /// <summary>
        /// Reset runs and the paper is sized before any page event, because page drawing reads
        /// _papelAncho and _papelAlto; base.OnBeginPrint is not called.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            this.Reset();
            this.checkPageSize();
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
        }



    }
}
