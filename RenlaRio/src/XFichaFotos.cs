/*
 * Writes a property's photo record to a PDF with PDFsharp, one Letter page per group of photos.
 * SetPredio stores the property and sets _totalPages from the photo count and the ColumnasFoto by
 * FilasFoto grid. PrintToFile then sets _currPage for each page and calls imprimirFotos. Its title
 * band reads the cadastral code, and its footer shows the date and page index. All drawing is in
 * millimetres.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using BRIVINO.Catastro.Datos;

using RenlaRio.Properties;

using PdfSharp.Drawing;

using PdfSharp.Pdf;

namespace RenlaRio
{
    public class XFichaFotos : XFichaBase
    {

        /// <summary>
        /// Returns without writing when no property is set, or when conservarArchivo returns true
        /// for the path. Each page gets its own XGraphics in millimetres, which is disposed before
        /// the next page and before Save.
        /// </summary>
        public override void PrintToFile(string pdfpath, bool sobreescribir)
        {
            if (this._predio == null)
            {
                Console.WriteLine("No hay datos de Predio para imprimir");
                return;
            }

            if (conservarArchivo(pdfpath, sobreescribir)) return;

            PdfDocument pdf = new PdfDocument();

            for (int i = 0; i < _totalPages; i++)
            {
                this._currPage = i;

                PdfPage pdfPage = pdf.AddPage();
                pdfPage.Size = PdfSharp.PageSize.Letter; // usar A4 una vez se tenga un formato
                pdfPage.Orientation = PdfSharp.PageOrientation.Portrait;

                XGraphics g = XGraphics.FromPdfPage(pdfPage, PdfSharp.Drawing.XGraphicsUnit.Millimeter);

                this.imprimirFotos(g);

                g.Dispose();
            }

            pdf.Save(pdfpath);      
        }

        public override void SetPredio(PredioCatastro predio)
        {
            if (predio != null)
            {
                this._predio = predio;
                this._currPage = 0;
                this._totalPages = this.getNumeroDePaginas();
            }
            else
            {                
                this._predio = null;
                this._currPage = 0;
                this._totalPages = this.getNumeroDePaginas();
            }            
        }

        /// <summary>
        /// Divides the photo count by the photos per page and rounds up, with at least one page for
        /// a property that has no photos. With 5 photos on a 2 by 2 grid, 5 / 4 = 1.25 rounds up to
        /// 2 pages; with none, 0 becomes 1.
        /// </summary>
        protected int getNumeroDePaginas()
        {
            if (_predio == null) return 0;

            double fotopages = 0;
            double countfotos = (_predio.Fotos != null ? _predio.Fotos.Count: 0);
            double fotospxpage = ColumnasFoto * FilasFoto;

            double pagesneeded = countfotos / fotospxpage;
            fotopages = (int)Math.Ceiling(pagesneeded);

            return fotopages == 0? 1 : (int)Math.Ceiling(fotopages);
        }

        /// <summary>
        /// Recomputes _totalPages from the current _predio and photo grid without resetting
        /// _currPage.
        /// </summary>
        public void UpdateNumPages()
        {
            this._totalPages = this.getNumeroDePaginas();
        }

        #region -- metodos
        private void imprimirFotos(XGraphics g)
        {
            // The vertical budget in millimetres is header 14, title band 10, photos 235 and
            // footer 7. These add up to 266 below _oy, within the 279.4 mm height of a portrait
            // Letter page.
            RectangleF rk = new RectangleF(_ox, _oy, _width, 14);

            float footer_height = 7;

            // 1. -- dibuja logo y titulo en encabezado --
            this.dibujarEncabezadoFichaClip(g, rk);


            // 2. -- dibuja fotos
            rk = new RectangleF(_ox, rk.Bottom, _width, 10);
            Grid t1 = new Grid(rk);
            t1.AddRows(6);
            t1.DrawText(g, "REGISTRO FOTOGRÁFICO", 0, 0, fnt_dato_bigx, XBrushes.Black, f_center);

            if(this._predio.CodigoCatastral != null)
            {
                string[] ar_codcat = this._predio.CodigoCatastral.ToArrayString();
                t1.DrawText(g, "CÓDIGO CATASTRAL: " + string.Join("-", ar_codcat), 0, 1, fnt_dato_med, XBrushes.Black, f_center);
            }                      
            t1.DrawGrid(g, this.pen_2, null);

            RectangleF fotos_rect = new RectangleF(_ox, rk.Bottom, _width, 235);
            this.dibujarFotografias(g, fotos_rect, this.pen_2, this.pen_1);

            RectangleF rfoot = new RectangleF(_ox, fotos_rect.Bottom, _width, footer_height);
            this.dibujarPieFormularioFoto(g, rfoot);            
        }
       
        /// <summary>
        /// The logo area is narrowed to a square as wide as the row is tall. Save, clip and
        /// translate put r1's origin at the cell's top left, so the brightened grayscale logo is
        /// drawn into r1 but cut to that square. Restore drops the clip and transform before the
        /// text is drawn. The text column starts 1 past the square, and the second outer column
        /// gets dibujarLogo.
        /// </summary>
        protected void dibujarEncabezadoFichaClip(XGraphics G, RectangleF rect)
        {
            RectangleF recorte;
            Grid g = new Grid(rect);
            g.AddColumns(_page_first_column);

            RectangleF logo_rect = g.GetRectCell(0, 0);
            RectangleF cell1 = new RectangleF(logo_rect.X, logo_rect.Y, 88.5f, logo_rect.Height);
            RectangleF r1 = new RectangleF(0, 0, logo_rect.Width, logo_rect.Height);

            // the logo fills the left side ...
            cell1.Width = logo_rect.Height * 1f;
            
            Bitmap logoOrig = Resources.ficha_a_encab;

            G.Save();
                G.IntersectClip(XDrawUtil.RectF2XRect(cell1));
                G.TranslateTransform(logo_rect.X, logo_rect.Y);
                XGraphicsContainer container1 = G.BeginContainer();     // only having problems with XGraphics ... dont know why           
                
                Bitmap logoBr = Utility.AdjustBrightness(logoOrig, 50);
                Bitmap logoGS = Utility.MakeGrayscale3(logoBr);
                XDrawUtil.DibujarImagen(G, logoGS, r1, false, out recorte);
                G.EndContainer(container1);
            G.Restore();

            Grid gprime = g.GetGrid(0, 0);
            gprime.AddColumns(cell1.Width + 1);
            string texto = "Municipio Ejemplo\nOficina de Catastro Urbano";
            gprime.DrawParagraph(G, texto, 1, 0, fnt_dato_med, XBrushes.DimGray, PdfSharp.Drawing.Layout.XParagraphAlignment.Center);

            RectangleF cell2 = g.GetRectCell(1, 0);
            dibujarLogo(G, cell2);
        }

        protected void dibujarPieFormularioFoto(XGraphics G, RectangleF rect)
        {
            Grid footg = new Grid(rect);
            footg.PaddingTop = 0.5f;
            footg.PaddingLeft = 1;
            footg.PaddingBottom = -1;
            footg.PaddingRight = 1;

            float fta_width = 36f;
            float rem_width = rect.Width - (fta_width * 2);

            // Columns 1 and 2, each 36 wide, hold the date and the page; the first column takes
            // the rest. Page numbers are one-based, so _currPage 0 of 3 pages prints "1 de 3".
            footg.AddColumns(rem_width, fta_width);       

            // fecha, pagina
            footg.DrawText(G, "FECHA:", 1, 0, fnt_dato_ref, XBrushes.Black, f_left_top);
            footg.DrawText(G, _predio.FechaRegistro.ToString("dd/MM/yyyy"), 1, 0, fnt_dato, XBrushes.Black, f_center);

            footg.DrawText(G, "PÁGINA:", 2, 0, fnt_dato_ref, XBrushes.Black, f_left_top);
            string pagina = string.Format("{0} de {1}", _currPage+1, _totalPages);
            footg.DrawText(G, pagina, 2, 0, fnt_dato, XBrushes.Black, f_center);
            

            footg.DrawBorder(G, this.pen_2);
            footg.DrawVLines(G, this.pen_1);
        } 

        #endregion    
    }
}
