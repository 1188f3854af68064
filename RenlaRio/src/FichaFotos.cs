/*
 * Prints the photographic record of a cadastral record as a paged form. SetPredio fixes the record
 * and recomputes the page count. Each DibujarPagina call then draws, from top to bottom, a 14 mm
 * header with ornament and logo, a 10 mm title band with the cadastral code, a 235 mm photo body,
 * and a 7 mm footer. The footer shows the date and a page counter built from _currPage and
 * _totalPages.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;


namespace RenlaRio
{
    public class FichaFotos : FichaBase
    {
        #region OVERRIDE
        public override void DibujarPagina(Graphics g)
        {
            imprimirFotos(g);
        }

        /// <summary>
        /// Both branches go back to the first page; a null record makes getNumeroDePaginas return
        /// 0.
        /// </summary>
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

        #endregion

        /// <summary>
        /// The page count is the photo count divided by photos per page, rounded up. A record
        /// always gets at least one page, and no record gets none. For example, 7 photos with
        /// ColumnasFoto 2 and FilasFoto 2 give 7 / 4 = 1.75, which becomes 2 pages; a missing or
        /// empty photo list gives 1.
        /// </summary>
        protected override int getNumeroDePaginas()
        {
            if (_predio == null)
                return 0;

            double pgs = 0;
            int col = _predio.Fotos != null ? _predio.Fotos.Count : 0;
            double loudigits = ((double)col) / ((double)(ColumnasFoto * FilasFoto));
            pgs = (int)Math.Ceiling(loudigits);
            if (pgs == 0.0)
            {
                return 1;
            }
            return (int)Math.Ceiling(pgs);
        }

        /// <summary>
        /// Recounts pages after the photo list changes, without resetting the current page as
        /// SetPredio does.
        /// </summary>
        public void UpdateNumPages()
        {
            this._totalPages = this.getNumeroDePaginas();
        }

        private void imprimirFotos(Graphics g)
        {            
            RectangleF recenc = new RectangleF(this._ox, this._oy, this._width, 14);
            float alto_pie_ficha = 7f;
            
            this.dibujarEncabezadoFichaClip(g, recenc);
            RectangleF recinid = new RectangleF(this._ox, recenc.Bottom, this._width, 10);
            Grid gtitulo = new Grid(recinid);
            gtitulo.AddRows(new float[] { 6f });
            gtitulo.DrawText(g, "REGISTRO FOTOGRÁFICO", 0, 0,this.fnt_dato_bigx, Brushes.Black, this.f_center);
            // The title is always drawn, but the code line appears only when CodigoCatastral
            // exists, with its parts joined by hyphens, for example 01, 02 and 003 print as
            // 01-02-003.
            if(_predio.CodigoCatastral!=null)
            {
                var strcod = _predio.CodigoCatastral.ToArrayString();                
                gtitulo.DrawText(g, "CÓDIGO CATASTRAL: "+String.Join("-", strcod), 0, 1, this.fnt_dato_med, Brushes.Black, this.f_center);
            }

            gtitulo.DrawGrid(g, this.pen_2, null);

            RectangleF recbody = new RectangleF(this._ox, recinid.Bottom, this._width, 235f);

            this.dibujarFotografias(g, recbody, this.pen_2, this.pen_1);

            RectangleF rectfoot = new RectangleF(this._ox, recbody.Bottom, this._width, alto_pie_ficha);
            this.dibujarPieFormularioFoto(g,rectfoot);
        }

        /// <summary>
        /// The ornament is clipped to a square as tall as the header cell, because recadorno_real's
        /// initial width is replaced by its height. The clip and transform are saved, the origin is
        /// moved to the cell, and the brightened grayscale image is drawn in a millimetre
        /// container. Both are then restored so the text and logo drawn next are unaffected.
        /// </summary>
        protected void dibujarEncabezadoFichaClip(Graphics G, RectangleF rect)
        {
            Grid grdheader1 = new Grid(rect);
            grdheader1.AddColumns(new float[] { _page_first_column });
            {
                RectangleF recenc = grdheader1.GetRectCell(0, 0);
                RectangleF recadorno_real = new RectangleF(recenc.X, recenc.Y, 88.5f , recenc.Height);
                RectangleF recadorno = new RectangleF(0,0,recenc.Width, recenc.Height);

                recadorno_real.Width = recenc.Height * 1f;

                Bitmap imgadorno = RenlaRio.Properties.Resources.ficha_a_encab;
                Region G_reg = G.Clip;
                G.Clip = new Region(recadorno_real);
                Matrix G_mat = G.Transform.Clone();
                G.TranslateTransform(recenc.X, recenc.Y);

                GraphicsContainer con = G.BeginContainer();
                G.PageUnit = GraphicsUnit.Millimeter;

                Bitmap imgadorno_done;
                {
                    Bitmap imgadorno_lightdark = Utility.AdjustBrightness(imgadorno, 50);
                    imgadorno_done = Utility.MakeGrayscale3(imgadorno_lightdark);
                
                }
                
                RectangleF adjsize;
                DrawUtil.DibujarImagen(G, imgadorno_done, recadorno, false, out adjsize);
                G.EndContainer(con);

                G.Clip = G_reg;
                G.Transform = G_mat;

                
                Grid grr = grdheader1.GetGrid(0, 0);
                // The text column starts 1 mm past the ornament square, which puts the two-line
                // heading beside the image.
                grr.AddColumns(new float[] { recadorno_real.Width + 1 });
                string strinfluge = "Alcaldía Villa Ejemplo\nAutoridad Catastral Municipal";
                grr.DrawParagraph(G, strinfluge, 1, 0, this.fnt_dato_med, Brushes.DimGray, this.f_left);

                RectangleF recong2 = grdheader1.GetRectCell(1, 0);
                this.dibujarLogo(G, recong2);

                
            }

        }

        protected void dibujarPieFormularioFoto(Graphics G, RectangleF rect)
        {
            Grid grdpie = new Grid(rect);
            grdpie.PaddingTop = 0.5f;
            grdpie.PaddingLeft = 1;
            grdpie.PaddingBottom = -1;
            grdpie.PaddingRight = 1;
            
            float width_titulo = 36;
            // The data column takes what remains after two 36 mm title columns, for example 128 mm
            // of a 200 mm footer; the date and page entries go in columns 1 and 2.
            float width_dato = rect.Width - width_titulo * 2;

            grdpie.AddColumns(new float[] {width_dato , width_titulo});
            grdpie.DrawText(G, "FECHA:", 1, 0, this.fnt_dato_ref, Brushes.Black, this.f_left_top);
            grdpie.DrawText(G, this._predio.FechaRegistro.ToString("dd/MM/yyyy"), 1, 0, this.fnt_dato, Brushes.Black, this.f_center);
            grdpie.DrawText(G, "PÁGINA:", 2, 0, this.fnt_dato_ref, Brushes.Black, this.f_left_top);
            // The counter is shown one-based, so _currPage 0 with 3 pages prints 1 de 3.
            string strpage = String.Format("{0} de {1}",_currPage+1,_totalPages);
            grdpie.DrawText(G, strpage, 2, 0, this.fnt_dato, Brushes.Black, this.f_center);

            grdpie.DrawBorder(G, this.pen_2);
            grdpie.DrawVLines(G, this.pen_1);
        }
    }
}
