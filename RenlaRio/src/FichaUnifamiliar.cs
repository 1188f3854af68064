using System;

using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using RenlaRio.Properties;

using BRIVINO.Catastro.Datos;

namespace RenlaRio
{
	/// <summary>
	/// Paper form for single-family houses and plain land plots. It draws on a System.Drawing
	/// Graphics and lays out every box from the origin _ox/_oy and the shared row height.
	/// </summary>
	public class FichaUnifamiliar : FichaBase
	{
        public FichaUnifamiliar():base()
        {
            // Empty table rows are left as they are. NINGUNO is the "no strike-through" option of
            // TacharFilas.
            TacharFilasVacias = TacharFilas.NINGUNO;
            VisualizarAreaImpresion = true;
        }

		/// <summary>
		/// Debe establecer una referencia al objeto Predio
		/// </summary>
		/// <param name="predio"></param>
		public override void SetPredio(PredioCatastro predio)
		{
			// Only PropiedadUnifamiliar and Terreno records are accepted. Any other type, or null,
			// leaves the form with no predio. The page count is recalculated either way, so
			// _totalPages always matches the current _predio.
			if ((predio!=null)
				&& ((predio.TipoRegistro==TipoRegistroPredio.PropiedadUnifamiliar)
				|| (predio.TipoRegistro==TipoRegistroPredio.Terreno)))
			{
				
				_predio = predio;
				// Drawing restarts from the first page whenever a new predio is set.
				_currPage = 0;
				_totalPages = this.getNumeroDePaginas();
			}
			else
			{
				Console.WriteLine("El predio debe ser de tipo Propiedad Unifamiliar o Terreno");
				_predio = null;
				_currPage = 0;
				_totalPages = this.getNumeroDePaginas();
			}
		}


		/// <summary>
		/// Each page is drawn by the same layout routine, so it reads _predio and _currPage as they
		/// stand at the moment of the call.
		/// </summary>
		public override void DibujarPagina(Graphics g)
		{
            this.imprimirFormulario(g);
        }

        /// <summary>
        /// Imprimimos los datos de la 
        /// en base a una RECTA
        /// </summary>
        /// <param name="g"></param>
        protected void imprimirFormulario(Graphics g)
        {
            ////-------IMPRIMIR FORMULARIO-------//


            //Main Rectangle
            RectangleF rchf = new RectangleF(_ox, _oy, _width, 14);
            //Bottom Style
            float _pie_H = 30;
            //----------------------------------Parte superior del formulario ---------------------------------------//
            //Imprimimos los encabezados en la primera pagina 
            dibujarEncabezadoFicha(g, rchf);
            //------------------------RECT SOLICITANTE-------------------------//
            //Solicitante
            rchf = new RectangleF(_ox, rchf.Bottom, _page_first_column, _page_row_height * 4);
            //Dibujamos el cuadro solicitante
            dibujarSolicitanteFicha(g, rchf);
            //-------------------------------------------------------------------------//
            //-------------------------RECT CODIGO CAT y DIRECCIÓN----------------------//
            //Imprimiento el codigo catastral y direccion
            Grid grdCodCatDir = new Grid(new RectangleF(_ox, rchf.Bottom, rchf.Width, 4 * _page_row_height));
            // Splits the band under the applicant box into two equal columns: cadastral code on
            // the left and address on the right.
            grdCodCatDir.DivideNColumns(2);
            //Dibujamos el codigo catastral
            dibujarCodigoCatFicha(g, grdCodCatDir.GetRectCell(0, 0));
            //Dibujamos el cuadro de direccion
            dibujarDireccionFicha(g, grdCodCatDir.GetRectCell(1, 0));

            //------------------------RECT DGERECHO PROPIETARIO-------------------------//
            //DERECHO PROPIETARIO
            float _right_column = _width - _page_first_column;
            //Reubicamos el cuadro derecho de propiedad
            RectangleF rDerProp = new RectangleF(rchf.Right, rchf.Top, _right_column,  8 * _page_row_height);
            //Dibujamos el cuadro derecho de propiedad
            dibujarDerechoPropFicha(g, rDerProp);

            //------------------------RECT MAPA-------------------------//
            //MAPA 
            float _map_width = 145;
            // The map sits under the ownership box, not under the code and address band. The
            // ownership box is 8 rows tall, against 4 + 4 rows on the left, so both columns meet
            // at the same height.
            RectangleF rc1 = new RectangleF(_ox, rDerProp.Bottom, _page_first_column, _map_width);
            //Dibjamos el cuadro del mapa
            dibujarMapa(g, rc1);

            //----------------------------------Parte Media del Formulario ---------------------------------------//
            //-------------------------RECT USOS-------------------------//
            //USOS
            float _rch_usos_width = 49;
            // From here on, each box is placed from the Bottom or Right of an earlier rectangle.
            // Changing one height shifts every box below it.
            rchf = new RectangleF(_ox, rc1.Bottom, _rch_usos_width, _page_row_height*5);
            //Dibujamos cuadro usos
            dibujarUsos(g, rchf, _page_row_height);

            //-------------------------RECT DESTINOS-------------------------//
            //DESTINOS
            RectangleF rDestino = new RectangleF(rchf.Right, rchf.Top, _rch_usos_width, _page_row_height * 5);
            dibujarDestinos(g, rDestino, _page_row_height);

            //--------------CARACTERISTICAS TERRENO------------------//
            //----------------CARACTERISTICAS TERRENO-----------------//

            //CARACTERISTICAS TERRENO
            float _rch_car_terr_width = 40;
            // The land-characteristics box starts under the uses box, which is 5 rows tall, and is
            // 2 rows tall itself.
            rchf = new RectangleF(_ox, rchf.Bottom, _rch_car_terr_width, _page_row_height * 2);
            //Dibujamos cuadro caracteristicas terreno
            dibujarCaracteristicasTerreno(g, rchf);

            //--------------SERVICIOS BASICOS------------------//
            //SERVICIOS BASICOS
            float _rch_serv_basicos_width = 40;
            // The bottom of the services box (7 rows) is the bottom edge of the whole middle
            // section. The materials column, the built-area table and the footer are all sized
            // from it.
            RectangleF rServBasicos = new RectangleF(_ox, rchf.Bottom, _rch_serv_basicos_width, _page_row_height * 7);
            //Dibujamos cuadro de servicios basicos
            dibujarServBasicosACM(g, rServBasicos);

            //----------DEPRECIACIÓN-----------//
            //DEPRECIACION
            RectangleF r2 = new RectangleF(rchf.Right, rchf.Top, rDestino.Right - rchf.Right, _page_row_height * 4);
            // rDestino is reused. From here on it means the depreciation box, which spans from the
            // land-characteristics column to the right edge of the destinations box.
            rDestino = r2;
            dibujarDepreciacion(g, rDestino, _page_row_height);

            //--------------SUPERFICIE TERRENO------------------//
            //SUPERFICIE TERRENO
            RectangleF _rchf_s_terr = new RectangleF(rDestino.Left, rDestino.Bottom, rDestino.Width, 5 * _page_row_height);
            // Land area goes directly under depreciation with the same width, and is 5 rows tall.
            dibujarSuperficieTerreno(g, _rchf_s_terr);

            //----------MATERIALES Y BLOQUES--------------//
            //Obtenemos la cantidad de filas para MATERIALES y BLOQUES
            int mat_rows = FichaBase.GetNumeroFilasMateriales(_predio);

            // The materials column spans from under the ownership box down to the bottom of
            // services. mat_rows must be above zero for a finite row height. For example, 120
            // units with 12 rows gives 10 units per row.
            float i_height = rServBasicos.Bottom - rDerProp.Bottom;
            float r_height = i_height / mat_rows;//Altura en pasos de linea
                                                 //Altura Primera fila de datos (MATERIALES Y BLOQUES)
            RectangleF rDestino2 = new RectangleF(rDerProp.Location.X, rDerProp.Bottom, _right_column, i_height);

            //----------RECT MATERIALES Y BLOQUES--------------//
            //Imprimimos los Materiales y Bloques
            dibujarMaterialesBloques(g, rDestino2, r_height);

            //----------------------TABLA BLOQUES Y USOS
            //---BLOQUES---//
            float _rchf_m = rDestino2.Left;
            // The built-area table fills the gap between the right edge of depreciation and the
            // left edge of the materials column.
            float _sc_width = _rchf_m - rDestino.Right;
            BloqueCollection tb_bp = _predio.GetTablaBloquesFinal();
            // The code works on a copy of the predio's block table, or on one built from
            // NumeroBloques when none exists. The clearing and expanding steps below must not
            // change the predio's own table.
            if (tb_bp == null) tb_bp = BloqueCollection.BuildPlantas(_predio.NumeroBloques); else tb_bp = tb_bp.Clone();
            // Zero-valued items are cleared before the sums and totals are added, so they are not
            // counted as rows.
            tb_bp.ClearItemsWithCeroValues();

            //Verificamos si la copia se debe reducir a dos bloques por que es una HORIZONTAL PRORRATEADA y tiene más de 2 bloques
            if ((_predio.TipoRegistro == TipoRegistroPredio.MatrizPH)
            && (_predio.Prorrateo == ModoProrrateoMPH.Manual)
            && (tb_bp.NumeroBloques != 2))
            {
                // Forces exactly two blocks, whether the table held more or fewer.
                tb_bp.NumeroBloques = 2;
            }

            //Obtenemos el número de filas configurado de esta sucursal
            int _rows_s = (int)FichaBase.ConfigFilas["SUPERFICIES"];

            //Agregamos los usos en la cantidad de bloques
            FichaBase.AddSumatorias(tb_bp, _predio.Usos);

            // The number of extra rows is known only after ExpandirTotales. It must run before the
            // row height is computed.
            int s_rows;
            //Expandimos la tabla de Bloques, agregando los Usos y Sumatoria final
            FichaBase.ExpandirTotales(tb_bp, _rows_s, out s_rows);
            // The table runs from the top of the uses box down to one row above the bottom of
            // services. That last row is kept for the total built-area line.
            float _rchf_height_m = (rServBasicos.Bottom - rc1.Bottom) - _page_row_height;
            RectangleF rStdDist = new RectangleF(rDestino.Right, rc1.Bottom, _sc_width, _rchf_height_m);
            // Two rows are added for the headers. For example, 100 units of height with 5
            // configured rows and 3 expanded rows gives 100 / 10 = 10 units per row.
            float _row_height_m = rStdDist.Height / (_rows_s + s_rows + 2);
            dibujarSuperficieConstruida(g, rStdDist, tb_bp, _row_height_m);


            //dibujamos la linea para constancia de Bloques
            g.DrawLine(pen_3, rStdDist.Location, new PointF(rStdDist.X, rStdDist.Bottom));

            //--------------RECT DOBLE SC------------------//
            //Superficie construida Total
            RectangleF r = new RectangleF(rStdDist.Left, rStdDist.Bottom, _sc_width, _page_row_height);
            // The total sits directly under the table, in the row kept free by the height
            // calculation.
            dibujarSuperficieConstruidaTotal(g, r);

            //----------------PIE DEL FORMULARIO--------------//
            //PIE DEL FORMULARIO
            RectangleF rchf_pie_Form = new RectangleF(_ox, rServBasicos.Bottom, _width, _pie_H);
            // The footer spans the full width and starts where the services box ends. It is 30
            // units tall.
            dibujarPieFormularioACM(g, rchf_pie_Form);
            //test
            g.DrawRectangle(pen_3, rDestino2.X, rDestino2.Y, rDestino2.Width, rDestino2.Height);

        }
    }

    /// <summary>
    /// PDF version of the same form, drawn with PdfSharp. Its layout mirrors FichaUnifamiliar box
    /// for box, so a change to one should be repeated in the other.
    /// </summary>
    public class XFichaUnifamiliar : XFichaBase
    {
        public XFichaUnifamiliar() : base()
        {
            // Same setup as the paper form: empty rows are not struck out.
            TacharFilasVacias = TacharFilas.NINGUNO;
            VisualizarAreaImpresion = true;
        }

        /// <summary>
        /// Debe establecer una referencia al objeto Predio
        /// </summary>
        /// <param name="predio"></param>
        public override void SetPredio(PredioCatastro predio)
        {
            // Same rule as the paper form. Only PropiedadUnifamiliar or Terreno are kept, otherwise
            // _predio becomes null. The page count is always recalculated.
            if ((predio != null)
                && ((predio.TipoRegistro == TipoRegistroPredio.PropiedadUnifamiliar)
                || (predio.TipoRegistro == TipoRegistroPredio.Terreno)))
            {

                _predio = predio;
                _currPage = 0;
                _totalPages = this.getNumeroDePaginas();
            }
            else
            {
                Console.WriteLine("El predio debe ser de tipo Propiedad Unifamiliar o Terreno");
                _predio = null;
                _currPage = 0;
                _totalPages = this.getNumeroDePaginas();
            }
        }

        /// <summary>
        /// Writes one Letter portrait page per page in _totalPages. Nothing is written when no
        /// predio is set.
        /// </summary>
        public override void PrintToFile( string pdfpath, bool sobreescribir)
        {
            if (_predio == null)
            {
                Console.WriteLine("No hay datos de Predio para imprimir");
            }
            else
            {
                if (conservarArchivo(pdfpath, sobreescribir)) return;
                PdfSharp.Pdf.PdfDocument _doc = new PdfSharp.Pdf.PdfDocument();
                for (int i = 0; i < _totalPages; i++)
                {
                    // _currPage is set before each page is drawn, so the drawing code sees the
                    // page it is producing.
                    _currPage = i;
                    PdfSharp.Pdf.PdfPage _pdfpage = _doc.AddPage();
                    _pdfpage.Size = PdfSharp.PageSize.Letter;
                    _pdfpage.Orientation = PdfSharp.PageOrientation.Portrait;
                    // Millimetre units let the same layout numbers used on paper be used here.
                    PdfSharp.Drawing.XGraphics _xg = PdfSharp.Drawing.XGraphics.FromPdfPage(_pdfpage, PdfSharp.Drawing.XGraphicsUnit.Millimeter);
                    this.imprimirFormulario(_xg);
                    // Each page's graphics are disposed before the next page is added.
                    _xg.Dispose();

                }
                // Saved only after every page has been drawn.
                _doc.Save(pdfpath);
            }
        }

        /// <summary>
        /// Imprimimos los datos de la 
        /// en base a una RECTA
        /// </summary>
        /// <param name="g"></param>
        protected void imprimirFormulario(PdfSharp.Drawing.XGraphics g)
        {
            ////-------IMPRIMIR FORMULARIO-------//

            //Main Rectangle
            RectangleF rchf = new RectangleF(_ox, _oy, _width, 14);
            //Bottom Style
            float _pie_H = 30;
            //----------------------------------Parte superior del formulario ---------------------------------------//
            //Imprimimos los encabezados en la primera pagina 
            dibujarEncabezadoFicha(g, rchf);
            //------------------------RECT SOLICITANTE-------------------------//
            //Solicitante
            rchf = new RectangleF(_ox, rchf.Bottom, _page_first_column, _page_row_height * 4);
            //Dibujamos el cuadro solicitante
            dibujarSolicitanteFicha(g, rchf);
            //-------------------------------------------------------------------------//
            //-------------------------RECT CODIGO CAT y DIRECCIÓN----------------------//
            //Imprimiento el codigo catastral y direccion
            Grid grdCodCatDir = new Grid(new RectangleF(_ox, rchf.Bottom, rchf.Width, 4 * _page_row_height));
            // Two equal columns: code on the left, address on the right.
            grdCodCatDir.DivideNColumns(2);
            //Dibujamos el codigo catastral
            dibujarCodigoCatFicha(g, grdCodCatDir.GetRectCell(0, 0));
            //Dibujamos el cuadro de direccion
            dibujarDireccionFicha(g, grdCodCatDir.GetRectCell(1, 0));

            //------------------------RECT DGERECHO PROPIETARIO-------------------------//
            //DERECHO PROPIETARIO
            float _right_column = _width - _page_first_column;
            //Reubicamos el cuadro derecho de propiedad
            RectangleF rDerProp = new RectangleF(rchf.Right, rchf.Top, _right_column, 8 * _page_row_height);
            //Dibujamos el cuadro derecho de propiedad
            dibujarDerechoPropFicha(g, rDerProp);

            //------------------------RECT MAPA-------------------------//
            //MAPA 
            float _map_width = 145;
            // Placed under the ownership box, so the left and right columns line up (4 + 4 rows
            // against 8).
            RectangleF rc1 = new RectangleF(_ox, rDerProp.Bottom, _page_first_column, _map_width);
            //Dibjamos el cuadro del mapa
            dibujarMapa(g, rc1);

            //----------------------------------Parte Media del Formulario ---------------------------------------//
            //-------------------------RECT USOS-------------------------//
            //USOS
            float _rch_usos_width = 49;
            // Every box below is chained from the Bottom or Right of an earlier one. Height
            // changes propagate.
            rchf = new RectangleF(_ox, rc1.Bottom, _rch_usos_width, _page_row_height * 5);
            //Dibujamos cuadro usos
            dibujarUsos(g, rchf, _page_row_height);

            //-------------------------RECT DESTINOS-------------------------//
            //DESTINOS
            RectangleF rDestino = new RectangleF(rchf.Right, rchf.Top, _rch_usos_width, _page_row_height * 5);
            dibujarDestinos(g, rDestino, _page_row_height);

            //--------------CARACTERISTICAS TERRENO------------------//
            //----------------CARACTERISTICAS TERRENO-----------------//

            //CARACTERISTICAS TERRENO
            float _rch_car_terr_width = 40;
            rchf = new RectangleF(_ox, rchf.Bottom, _rch_car_terr_width, _page_row_height * 2);
            //Dibujamos cuadro caracteristicas terreno
            dibujarCaracteristicasTerreno(g, rchf);

            //--------------SERVICIOS BASICOS------------------//
            //SERVICIOS BASICOS
            float _rch_serv_basicos_width = 40;
            RectangleF rServBasicos = new RectangleF(_ox, rchf.Bottom, _rch_serv_basicos_width, _page_row_height * 7);
            //Dibujamos cuadro de servicios basicos
            dibujarServBasicosACM(g, rServBasicos);

            //----------DEPRECIACIÓN-----------//
            //DEPRECIACION
            RectangleF r2 = new RectangleF(rchf.Right, rchf.Top, rDestino.Right - rchf.Right, _page_row_height * 4);
            // rDestino now means the depreciation box. Land area and the built-area table are
            // placed from it.
            rDestino = r2;
            dibujarDepreciacion(g, rDestino, _page_row_height);

            //--------------SUPERFICIE TERRENO------------------//
            //SUPERFICIE TERRENO
            RectangleF _rchf_s_terr = new RectangleF(rDestino.Left, rDestino.Bottom, rDestino.Width, 5 * _page_row_height);
            dibujarSuperficieTerreno(g, _rchf_s_terr);

            //----------MATERIALES Y BLOQUES--------------//
            //Obtenemos la cantidad de filas para MATERIALES y BLOQUES
            int mat_rows = FichaBase.GetNumeroFilasMateriales(_predio);

            // Materials column height runs from under the ownership box down to the bottom of
            // services. mat_rows must be above zero.
            float i_height = rServBasicos.Bottom - rDerProp.Bottom;
            float r_height = i_height / mat_rows;//Altura en pasos de linea
                                                 //Altura Primera fila de datos (MATERIALES Y BLOQUES)
            RectangleF rDestino2 = new RectangleF(rDerProp.Location.X, rDerProp.Bottom, _right_column, i_height);

            //----------RECT MATERIALES Y BLOQUES--------------//
            //Imprimimos los Materiales y Bloques
            dibujarMaterialesBloques(g, rDestino2, r_height);

            //----------------------TABLA BLOQUES Y USOS
            //---BLOQUES---//
            float _rchf_m = rDestino2.Left;
            // Width of the gap between depreciation and the materials column, used by the
            // built-area table.
            float _sc_width = _rchf_m - rDestino.Right;
            BloqueCollection tb_bp = _predio.GetTablaBloquesFinal();
            // The code works on a copy, or on a table built from NumeroBloques, so the predio's
            // stored table is left unchanged.
            if (tb_bp == null) tb_bp = BloqueCollection.BuildPlantas(_predio.NumeroBloques); else tb_bp = tb_bp.Clone();
            // Clearing must come before sums and expansion, so zero items are not counted.
            tb_bp.ClearItemsWithCeroValues();

            //Verificamos si la copia se debe reducir a dos bloques por que es una HORIZONTAL PRORRATEADA y tiene más de 2 bloques
            if ((_predio.TipoRegistro == TipoRegistroPredio.MatrizPH)
            && (_predio.Prorrateo == ModoProrrateoMPH.Manual)
            && (tb_bp.NumeroBloques != 2))
            {
                // Forces exactly two blocks.
                tb_bp.NumeroBloques = 2;
            }

            //Obtenemos el número de filas configurado de esta sucursal
            int _rows_s = (int)FichaBase.ConfigFilas["SUPERFICIES"];

            //Agregamos los usos en la cantidad de bloques
            FichaBase.AddSumatorias(tb_bp, _predio.Usos);

            // Filled by ExpandirTotales. It must be known before the row height is set.
            int s_rows;
            //Expandimos la tabla de Bloques, agregando los Usos y Sumatoria final
            FichaBase.ExpandirTotales(tb_bp, _rows_s, out s_rows);
            // One row above the bottom of services is kept for the total line.
            float _rchf_height_m = (rServBasicos.Bottom - rc1.Bottom) - _page_row_height;
            RectangleF rStdDist = new RectangleF(rDestino.Right, rc1.Bottom, _sc_width, _rchf_height_m);
            // Two rows are added for headers. For example, 100 units over 5 + 3 + 2 rows gives 10
            // units per row.
            float _row_height_m = rStdDist.Height / (_rows_s + s_rows + 2);
            dibujarSuperficieConstruida(g, rStdDist, tb_bp, _row_height_m);


            //dibujamos la linea para constancia de Bloques
            g.DrawLine(pen_3, XDrawUtil.Point2XPoint(rStdDist.Location), new PdfSharp.Drawing.XPoint(rStdDist.X, rStdDist.Bottom));

            //--------------RECT DOBLE SC------------------//
            //Superficie construida Total
            RectangleF r = new RectangleF(rStdDist.Left, rStdDist.Bottom, _sc_width, _page_row_height);
            // Drawn in the row kept free under the table.
            dibujarSuperficieConstruidaTotal(g, r);

            //----------------PIE DEL FORMULARIO--------------//
            //PIE DEL FORMULARIO
            RectangleF rchf_pie_Form = new RectangleF(_ox, rServBasicos.Bottom, _width, _pie_H);
            // Full-width footer, 30 units tall, starting at the bottom of services.
            dibujarPieFormularioACM(g, rchf_pie_Form);
            // Outlines the materials column with the same pen as the table line.
            g.DrawRectangle(pen_3, XDrawUtil.RectF2XRect(rDestino2));
        }
    }
}
