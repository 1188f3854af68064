/*
 * Draws with GDI+ one form page for a property registered as MatrizPH. SetPredio accepts or
 * rejects the property and recomputes the page count. DibujarPagina passes the Graphics to
 * imprimirFormulario, which builds each section's rectangle from the edges of the one before it
 * and hands it to an inherited drawing helper. The page splits into a left column
 * _page_first_column wide and a right column that takes the rest of _width.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using BRIVINO.Catastro.Datos;
using RenlaRio.Properties;

namespace RenlaRio
{
    public class FichaMatrizPH : FichaBase
    {
        public FichaMatrizPH()
            : base()
        {
            this.TacharFilasVacias = TacharFilas.NINGUNO; 
            this.VisualizarAreaImpresion = true;     
        }

        /// <summary>
        /// Only a non-null MatrizPH property is stored; any other input clears _predio and logs a
        /// message. Either way _currPage goes back to 0 and _totalPages is recomputed after _predio
        /// has been set.
        /// </summary>
        public override void SetPredio(PredioCatastro predio)
        {
            if(predio != null && predio.TipoRegistro == TipoRegistroPredio.MatrizPH)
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

        public override void DibujarPagina(Graphics g)
        {
            imprimirFormulario(g);
        }

        /// <summary>
        /// Uses _predio without a null check, so SetPredio must have accepted a property first.
        /// </summary>
        protected void imprimirFormulario(Graphics g)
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
            // Starts at the top right corner of the applicant block and is 8 rows tall: the 4
            // applicant rows plus the 4 header-grid rows. The map below it therefore starts where
            // both columns end.
            RectangleF rdp = new RectangleF(hd.Right, hd.Top, w, 8 * _page_row_height);            
            this.dibujarDerechoPropFicha(g, rdp); // /Derecho Propietario

            // -- Mapa --
            float map_height = 148;
            RectangleF rmap = new RectangleF(_ox, rdp.Bottom, _page_first_column, map_height);
            this.dibujarMapa(g, rmap);

            float superficie_width = 50f;
            float serv_basico_width = 35f;
            // Depreciation takes what is left of the left column; a first column of 150 would
            // leave 150 - (50 + 35) = 65.
            float depr_width = _page_first_column -(superficie_width + serv_basico_width);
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

            // When a table is stored, the edits that follow run on its Clone result rather than on
            // the object returned. When there is none, BuildPlantas makes a collection from
            // NumeroBloques.
            BloqueCollection areasconst_bloques = this._predio.GetTablaBloquesFinal();
            if (areasconst_bloques == null) areasconst_bloques = BloqueCollection.BuildPlantas(this._predio.NumeroBloques);
            else areasconst_bloques = areasconst_bloques.Clone();
            
            areasconst_bloques.ClearItemsWithCeroValues();
            int num_real;
            const int MAX_FILAS_BLOQUE = 23;
            const int MAX_FILAS_BLOQUE_CUBIERTA = 16;
            // -- FILA 3 -- Superificie Construida
            RectangleF r5 = new RectangleF(r3.Right, rmap.Top, w, r4.Top - rmap.Top);

            // r5 is the right column beside the map and the first data row, 148 + 18 = 166 tall,
            // ending where the materials band starts. dibujarSuperficieConstruidaMatriz gets two
            // tables, the first expanded to 23 rows and the second to 16. With TOTAL proration the
            // property's table is set to 3 blocks and goes second, with a BuildPlantas table
            // first. Otherwise the property's table goes first and a 3-block BuildPlantas table
            // goes second.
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
            this.dibujarPieFormularioACM(g,  rfoot);

            // r5.Right equals _ox + _width, so this is the page's outer right edge. It is drawn
            // with the thick pen from the map's top, through the materials band, down to the
            // footer.
            g.DrawLine(pen_3, r5.Right, r5.Top, r5.Right, rfoot.Top);
        }
    }
}
