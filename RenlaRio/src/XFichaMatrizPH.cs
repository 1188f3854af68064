/*
 * Writes the MatrizPH form of a property to a PDF with PDFsharp. SetPredio stores the property
 * only when it is a MatrizPH and recomputes the page count. PrintToFile then creates one portrait
 * Letter page per counted page, sets _currPage and calls imprimirFormulario. That method derives
 * each section's rectangle from the edges of the previous one and passes it to an inherited
 * drawing helper. Drawing units are millimetres, and the shared row counts in
 * FichaBase.ConfigFilas are read but not changed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using BRIVINO.Catastro.Datos;
using RenlaRio.Properties;

using PdfSharp.Pdf;
using PdfSharp.Drawing;


namespace RenlaRio
{
    public class XFichaMatrizPH : XFichaBase
    {
        public XFichaMatrizPH()
            : base()
        {
            this.TacharFilasVacias = TacharFilas.NINGUNO; 
            this.VisualizarAreaImpresion = true;     
        }

        public override void SetPredio(PredioCatastro predio)
        {
            // Any other input clears _predio and logs a message. Both paths reset _currPage and
            // recompute _totalPages once _predio is set.
            if (predio != null && predio.TipoRegistro == TipoRegistroPredio.MatrizPH)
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
                Console.WriteLine("El predio debe ser de tipo MatrizPH");
            }
        }

        /// <summary>
        /// Stops early when there is no property, or when conservarArchivo returns true for the
        /// path. Each page's XGraphics is disposed before moving on, and the document is saved once
        /// after the loop.
        /// </summary>
        public override void PrintToFile(string pdfpath, bool sobreescribir)
        {
            if (this._predio == null)
            {
                System.Console.WriteLine("No hay datos de Predio para imprimir");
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

                imprimirFormulario(g);

                g.Dispose();                
            }

            pdf.Save(pdfpath);
        }


        /// <summary>
        /// Needs a property accepted by SetPredio, since _predio is used without a null check. The
        /// fixed heights in mm are header 14, map 148, first data row 18, materials band 24 and
        /// footer 30.
        /// </summary>
        protected void imprimirFormulario(XGraphics g)
        {           
            // -- ENCABEZADO --
            RectangleF hd = new RectangleF(_ox, _oy, _width, 14);            
            float footer_height = 30;

            // 1. -- dibuja logo y titulo en encabezado --
            this.dibujarEncabezadoFicha(g, hd);

            // 3. -- dibuja Solicitante --
            hd = new RectangleF(_ox, hd.Bottom, _page_first_column, 4 * _page_row_height);
            this.dibujarSolicitanteFicha(g, hd); // /Solicitante           

            // -- CodigoCatastral y Ubicacion del Predio --
            // dos columnas
            Grid headerGrid = new Grid(new RectangleF(_ox, hd.Bottom, hd.Width, 4 * _page_row_height));
            headerGrid.DivideNColumns(2);

            this.dibujarCodigoCatFicha(g, headerGrid.GetRectCell(0, 0)); // /CodigoCatastral y Ubicacion del Predio (cell 1)
            this.dibujarDireccionFicha(g, headerGrid.GetRectCell(1, 0));

            // -- Derecho propietario y tramites --
            float w = _width - _page_first_column;
            // Placed at the top right of the applicant block and 8 rows tall, covering the 4
            // applicant rows and the 4 header-grid rows beside them. The map therefore starts at
            // the bottom of both.
            RectangleF rdp = new RectangleF(hd.Right, hd.Top, w, 8 * _page_row_height);
            this.dibujarDerechoPropFicha(g, rdp); // /Derecho Propietario

            // -- Mapa --
            float map_height = 148;
            RectangleF rmap = new RectangleF(_ox, rdp.Bottom, _page_first_column, map_height);
            this.dibujarMapa(g, rmap);

            float superficie_width = 50f;
            float serv_basico_width = 35f;
            // The left column is split into 50, 35 and the rest. A first column of 150 gives
            // depreciation 65, and its four rows are 18 / 4 = 4.5 tall.
            float depr_width = _page_first_column - (superficie_width + serv_basico_width);
            float header_height = 18;

            // -- FILA 1 -- Superficie /  Servicios Basicos / Depreciacion --

            RectangleF r1 = new RectangleF(rmap.Left, rmap.Bottom, superficie_width, header_height);
            this.dibujarSuperficieMatriz(g, r1);

            RectangleF r2 = new RectangleF(r1.Right, r1.Top, serv_basico_width, header_height);
            this.dibujarServBasicosACM(g, r2);

            RectangleF r3 = new RectangleF(r2.Right, r2.Top, depr_width, header_height);
            this.dibujarDepreciacion(g, r3, r3.Height / 4f);

            // -- FILA 2 -- Materiales Bloques --
            float rowmat_height = 24f;
            RectangleF r4 = new RectangleF(r1.Left, r1.Bottom, _width, rowmat_height);
            this.dibujarMaterialesBloquesMatriz(g, r4);

            // calcular la altura de la fila 3 y de la fila 4
            int num_filas_materiales = FichaBase.GetNumeroFilasMateriales(this._predio);
            int num_filas_areasconstruidas = FichaBase.ConfigFilas["SUPERFICIES"] + 3;
            int num_filas_usos = FichaBase.ConfigFilas["USO"] + FichaBase.ConfigFilas["DESTINO"] + 2;

            float row_height = (r2.Bottom - rdp.Bottom) / (num_filas_materiales + num_filas_areasconstruidas + num_filas_usos);

            BloqueCollection areasconst_bloques = this._predio.GetTablaBloquesFinal();
            // The stored table is cloned before zero items are cleared and sums are added.
            // BuildPlantas supplies a table from NumeroBloques when there is none.
            if (areasconst_bloques == null) areasconst_bloques = BloqueCollection.BuildPlantas(this._predio.NumeroBloques);
            else areasconst_bloques = areasconst_bloques.Clone();
                        
            areasconst_bloques.ClearItemsWithCeroValues();
            int num_real;
            const int MAX_FILAS_BLOQUE = 23;
            const int MAX_FILAS_BLOQUE_CUBIERTA = 16;
            // -- FILA 3 -- Superificie Construida
            RectangleF r5 = new RectangleF(r3.Right, rmap.Top, w, r4.Top - rmap.Top);

            // r5 covers the right column beside the map and the first data row, 166 tall. The
            // first table is expanded to 23 rows and the second to 16. Under TOTAL proration the
            // property's table is set to 3 blocks, summed and shown second, with a BuildPlantas
            // table from NumeroBloques first. Otherwise the property's table is shown first and a
            // 3-block BuildPlantas table second.
            if (_predio.TipoRegistro == TipoRegistroPredio.MatrizPH &&
                _predio.Prorrateo == ModoProrrateoMPH.TOTAL) // prorrateo se hace sobre  total cubierta ... 
            {
                if (!(areasconst_bloques.NumeroBloques == 3))
                {
                    areasconst_bloques.NumeroBloques = 3;
                }
                FichaBase.AddSumatorias(areasconst_bloques, this._predio.Usos);
                FichaBase.ExpandirTotales(areasconst_bloques, MAX_FILAS_BLOQUE_CUBIERTA, out num_real);
                BloqueCollection plantas_bloques = BloqueCollection.BuildPlantas(this._predio.NumeroBloques);
                FichaBase.ExpandirTotales(plantas_bloques, MAX_FILAS_BLOQUE, out num_real);

                this.dibujarSuperficieConstruidaMatriz(g, r5, plantas_bloques, areasconst_bloques);
            }
            else
            {
                FichaBase.AddSumatorias(areasconst_bloques, this._predio.Usos);
                FichaBase.ExpandirTotales(areasconst_bloques, MAX_FILAS_BLOQUE, out num_real);

                BloqueCollection cubierta_bloques = BloqueCollection.BuildPlantas(3);
                FichaBase.ExpandirTotales(cubierta_bloques, MAX_FILAS_BLOQUE_CUBIERTA, out num_real);

                this.dibujarSuperficieConstruidaMatriz(g, r5, areasconst_bloques, cubierta_bloques);
            }

            // -- PIE --
            RectangleF rfoot = new RectangleF(_ox, r4.Bottom, _width, footer_height);
            this.dibujarPieFormularioACM(g, rfoot);

            // r5 ends at _ox + _width, so this thick line is the page's right border. It runs from
            // the map's top to the footer, crossing the materials band.
            g.DrawLine(pen_3, r5.Right, r5.Top, r5.Right, rfoot.Top);
        }
    }
}
