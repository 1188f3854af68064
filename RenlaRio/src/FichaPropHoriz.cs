/*
 * Draws with GDI+ one form page for a single unit of a property registered as PropiedadHorizontal.
 * imprimirFormulario stacks sections down a wide left column: applicant, cadastral code and
 * address, unit data, condominium paragraph and photos. Beside it runs a 43-wide right column
 * holding ownership, materials, depreciation and uses, with a footer across both. For the right
 * column it overrides row counts in the static FichaBase.ConfigFilas, sizes its rows from them and
 * puts the previous values back at the end. The other methods each fill one rectangle handed in by
 * imprimirFormulario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

using BRIVINO.Catastro.Datos;

using RenlaRio.Properties;

namespace RenlaRio
{
    public class FichaPropHoriz : FichaBase
    {
        /// <summary>
        /// Photos are laid out in a 2 by 2 grid, and blocks print in TOTAL mode.
        /// </summary>
        public FichaPropHoriz()
            : base()
        {
            this.TacharFilasVacias = TacharFilas.NINGUNO;
            this.VisualizarAreaImpresion = true;
            this._modobloque = ModoImpresionBloque.TOTAL;
            this.FilasFoto = 2;
            this.ColumnasFoto = 2;
        }

        /// <summary>
        /// Only a PropiedadHorizontal property is stored, and only then is _blo_column_width set to
        /// 9.72. Any other type clears _predio and logs a message. Both paths reset _currPage and
        /// recompute _totalPages.
        /// </summary>
        public override void SetPredio(PredioCatastro predio)
        {
            if (predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal)
            {
                this._predio = predio;                
                this._currPage = 0;
                this._blo_column_width = 9.72f;
                this._totalPages = this.getNumeroDePaginas();
            }
            else
            {
                System.Console.WriteLine("El predio debe ser de tipo Propiedad Unifamiliar o Terreno");
                this._predio = null;
                this._currPage = 0;
                this._totalPages = this.getNumeroDePaginas();
            }
        }

        public override void DibujarPagina(Graphics g)
        {
            this.imprimirFormulario(g);
        }

        #region --metodos GDI
        /// <summary>
        /// The left column is w2 = _width - 43 wide, and the right column, w1 = 43, starts at x1 =
        /// _ox + w2. With a width of 200, w2 is 157 and x1 is _ox + 157.
        /// </summary>
        protected void imprimirFormulario(Graphics g)
        {           
            // -- ENCABEZADO --
            RectangleF hd = new RectangleF(_ox, _oy, _width, 14);            
            float footer_height = 30;

            // 1. -- dibuja logo y titulo en encabezado --
            this.dibujarEncabezadoFicha(g, hd);

            float w1 = 43;
            float w2 = _width - w1;

            // -- S O L I C I T A N T E 
            hd = new RectangleF(_ox, hd.Bottom, w2, 4 * _page_row_height);
            this.dibujarSolicitanteFicha(g, hd); // /Solicitante           
            
            // -- CodigoCatastral y Ubicacion del Predio
            // dos columnas
            RectangleF currRect = new RectangleF(_ox, hd.Bottom, hd.Width, 4 * _page_row_height);
            Grid headerGrid = new Grid(currRect);
            headerGrid.DivideNColumns(2);

            this.dibujarCodigoCatFicha(g, headerGrid.GetRectCell(0, 0)); // /CodigoCatastral y Ubicacion del Predio (cell 1)
            this.dibujarDireccionFicha(g, headerGrid.GetRectCell(1, 0));                    

            // -- Derecho propietario y tramites --
            float x1 = _ox + (_width - w1);
            // This block is 8 rows tall, so it ends level with the applicant block plus the header
            // grid, which are 4 rows each. The right column's lower sections all start at
            // r3.Bottom.
            RectangleF r3 = new RectangleF(x1, hd.Top, w1, 8 * _page_row_height);
            this.dibujarDerechoPropFicha(g, r3); // /Derecho Propietario            

            // -- D A T O S    P H 
            // dibujar en el rectangulo existente
            // Nombre edificio, numero de bloque            
            // dibujar tabla

            currRect = new RectangleF(_ox, currRect.Bottom, w2, 3 * _page_row_height);
            this.dibujarDatosUnidadPH(g, currRect);

            // -- PARAGRAFO DEL CONDOMINNIO -- 
            currRect = new RectangleF(_ox, currRect.Bottom, w2, 3 * _page_row_height);
            this.dibujarDisclaimerPH(g, currRect);                    

            // -- FOTOGRAFIAS
            // dibujar fotografias
            float fotos_height = 170;
            RectangleF rfotos = new RectangleF(_ox, currRect.Bottom, w2, fotos_height);
            this.dibujarFotografiasUnidad(g, rfotos);
            
            // ConfigFilas is static and shared across all instances, so its values are copied here
            // and written back only at the end of this method. Every call in between, including
            // GetNumeroFilasMateriales and the drawing helpers, sees the overrides below.
            Dictionary<string, int> restore_filas = new Dictionary<string, int>();
            foreach (string key in FichaBase.ConfigFilas.Keys) restore_filas[key] = FichaBase.ConfigFilas[key];

            // Ajustar las configuraciones de filas por default para esta pagina            
            FichaBase.ConfigFilas["PISOS"] = 9;
            FichaBase.ConfigFilas["CIELOS"] = 9;
            FichaBase.ConfigFilas["MUROS INTERIORES"] = 9;
            FichaBase.ConfigFilas["MUROS INTERIORES"] = 1;
            FichaBase.ConfigFilas["PUERTAS"] = 4;
            FichaBase.ConfigFilas["VENTANAS"] = 4;
            FichaBase.ConfigFilas["USO"] = 5;
            FichaBase.ConfigFilas["DESTINO"] = 5;

            int num_filas_materiales = FichaBase.GetNumeroFilasMateriales(this._predio);
            int num_filas_usos = FichaBase.ConfigFilas["USO"] + FichaBase.ConfigFilas["DESTINO"] + 2;
            int num_filas_otrasunidades = 4;
            // Sizes rows so the right column fills exactly from r3.Bottom down to the photos'
            // bottom, where the footer starts. That span is 3 + 3 rows of _page_row_height plus
            // 170 for the photos. It holds the materials rows, 4 depreciation rows and 5 + 5 + 2 =
            // 12 use rows. With 10 material rows and a _page_row_height of 5, the span is 200 and
            // each row is 200 / 26 ≈ 7.69.
            float row_height = (rfotos.Bottom - r3.Bottom) / (num_filas_materiales + num_filas_otrasunidades + num_filas_usos);

            // derecha
            RectangleF rmat = new RectangleF(r3.Location.X, r3.Bottom, w1, num_filas_materiales * row_height);
            this.dibujarMaterialesBloques(g, rmat, row_height);

            RectangleF rdepr = new RectangleF(rmat.Left, rmat.Bottom, w1, 4 * row_height);
            this.dibujarDepreciacion(g, rdepr, row_height);

            RectangleF rusos = new RectangleF(rdepr.Left, rdepr.Bottom, w1, num_filas_usos * row_height);
            this.dibujarUsoDestino(g, rusos, row_height);

            // footer todo el ancho ...
            RectangleF rfoot = new RectangleF(_ox, rfotos.Bottom, _width, footer_height);
            this.dibujarPieFormularioACM(g, rfoot);

            // Thick vertical lines run down both edges of the right column, from the materials
            // section to the footer.
            g.DrawLine(pen_3, rmat.Left, rmat.Top, rmat.Left, rfoot.Top);
            g.DrawLine(pen_3, rmat.Right, rmat.Top, rmat.Right, rfoot.Top);

            // restore las configuraciones de fila 
            foreach (string key in restore_filas.Keys) FichaBase.ConfigFilas[key] = restore_filas[key];
        }

        /// <summary>
        /// Splits the rect into two halves. The left grid has a header row and a value row, with a
        /// 56-wide building column and a block column. Values are written only when Direccion is
        /// set, and a null Bloque shows as empty. The right grid has columns of 39, 10 and the rest
        /// for description, number and location.
        /// </summary>
        protected void dibujarDatosUnidadPH(Graphics gx, RectangleF rect)
        {
            Grid g = new Grid(rect);
            g.DivideNColumns(2);
            g.PaddingLeft = 0.5f;
            g.PaddingTop = 0.5f;
            
            Grid g1 = g.GetGrid(0, 0);
            g1.AddRows(this._page_row_height);
            g1.AddColumns(56f);            
            g1.FillCell(gx, Brushes.LightGray, 0, 0, 2, 1);
            g1.DrawParagraph(gx, "NOMBRE DEL EDIFICIO (CONDOMINIO/CASA)", 0, 0, this.fnt_tbl_encab, Brushes.Black, this.f_left);
            g1.DrawParagraph(gx, "BLOQUE", 1, 0, this.fnt_tbl_encab, Brushes.Black, this.f_left);
            g1.DrawGrid(gx, null, pen_1);                                    

            if(_predio.Direccion != null)
            {
                string tipoedificio = Utility.GetEnumDescription(_predio.Direccion.TipoEdificio);
                g1.DrawParagraph(gx, tipoedificio + " " + _predio.Direccion.Edificio , 0, 1, fnt_dato, Brushes.Black, f_left);
                g1.DrawParagraph(gx, _predio.Direccion.Bloque ?? string.Empty, 1, 1, this.fnt_dato, Brushes.Black, this.f_left);
            }                                    

            Grid g2 = g.GetGrid(1, 0);            
                        
            g2.AddRows(this._page_row_height);
            g2.AddColumns(39f, 10f);
            g2.FillCell(gx, Brushes.LightGray, 0, 0, 3, 1);
            g2.DrawParagraph(gx, "DESCRIPCIÓN UNIDAD FUNCIONAL", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            g2.DrawParagraph(gx, "No.", 1, 0, fnt_tbl_encab, Brushes.Black, f_left);
            g2.DrawParagraph(gx, "UBICACIÓN (PLANTA/PISO)", 2, 0, fnt_tbl_encab, Brushes.Black, f_left);
            g2.DrawGrid(gx, null, pen_1);                               
            g2.DrawLeft(gx, pen_1);

            var fracs = _predio.GetUnidadesPH();
            if(fracs != null)            
            {
                // All units go into one cell per column as newline-joined text. A null field
                // becomes "-" so that every unit keeps its line and the three columns stay aligned
                // row by row.
                List<string> descrip = new List<string>();
                List<string> numph = new List<string>();
                List<string> ubicacion = new List<string>();

                foreach (var frac in fracs)
                {
                    descrip.Add(frac.Descripcion ?? "-");
                    numph.Add(frac.NumeroPH ?? "-");
                    ubicacion.Add(frac.Ubicacion ?? "-");
                }

                g2.DrawParagraph(gx, string.Join("\n", descrip.ToArray()), 0, 1, fnt_tbl_encab, Brushes.Black, f_left);
                g2.DrawParagraph(gx, string.Join("\n", numph.ToArray()), 1, 1, fnt_tbl_encab, Brushes.Black, f_left);
                g2.DrawParagraph(gx, string.Join("\n",ubicacion.ToArray()), 2, 1, fnt_tbl_encab, Brushes.Black, f_left);
            }

            
            g.DrawBorder(gx, pen_3);
        }

        protected void dibujarDisclaimerPH(Graphics gx, RectangleF rect)
        {
            const float fontpt_size = 8.5f;
            Font fnt = new Font(FontFamily.GenericSerif, Utility.PtsToMM(fontpt_size), GraphicsUnit.World);
            // Split on a char array breaks at every '\r' and every '\n' separately, so each CRLF
            // leaves an empty piece. The loop drops empty pieces and joins the rest with single
            // spaces into one paragraph for the grid to wrap. For "A\r\nB" the pieces are A, empty
            // and B, and the result is "A B ".
            string[] parrafoPH = Properties.Resources.TextoDeclaracionPH.Split("\r\n".ToCharArray());
            
            StringBuilder strPH = new StringBuilder();
            foreach(string row in parrafoPH) strPH.Append(row != string.Empty? row+" ":"");
            Grid gPH = new Grid(rect);

            gPH.PaddingTop = 1f;
            gPH.PaddingLeft = 2f;            
            gPH.DrawParagraph(gx, strPH.ToString(), 0, 0, fnt, Brushes.Black, f_left);
            gPH.DrawLeft(gx, pen_3);            
        }
        #endregion

        #region -- metodos GDI fotografias
        /// <summary>
        /// Row 0 is a gray title strip closed by a thick bottom line. The photos go into cell (0,
        /// 1) below it, framed with a dashed pen 0.13 wide.
        /// </summary>
        protected void dibujarFotografiasUnidad(Graphics G, RectangleF rect)
        {
            Grid g = new Grid(rect);
            g.PaddingTop = 0.5f;
            g.PaddingLeft = 0.5f;
            g.AddRows(this._page_row_height);
            g.FillCell(G, Brushes.LightGray, 0, 0);
            g.DrawTop(G, pen_3);
            g.DrawLeft(G, pen_3);

            g.DrawText(G, "FOTOGRAFÍAS DE LA UNIDAD FUNCIONAL (Si es necesario adjuntar fotografias adicionales)", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            g.DrawBottom(G, pen_3, 0, 0);

            Pen dottedPen = new Pen(Brushes.Black, 0.13f);
            dottedPen.DashStyle = DashStyle.Dash;
            RectangleF rimg = g.GetRectCell(0, 1);
            dibujarFotografias(G, rimg, null, dottedPen);
        }

        #endregion
    }
}
