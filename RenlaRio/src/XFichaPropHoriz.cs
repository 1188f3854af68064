/*
 * Draws a property record form for horizontal-property parcels into a PDF, producing one
 * letter-size portrait page for each page counted by getNumeroDePaginas. SetPredio accepts the
 * record and fixes the page count. PrintToFile then loops over the pages, setting _currPage and
 * calling imprimirFormulario. imprimirFormulario splits the sheet into a wide left column and a 43
 * mm right column and calls one drawing routine per section, sizing the right-column rows from the
 * space the left column leaves. It temporarily overrides the static FichaBase.ConfigFilas row
 * counts and writes the saved values back at the end of each page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

using BRIVINO.Catastro.Datos;

#pragma warning disable 1591

namespace RenlaRio
{
    public class XFichaPropHoriz : XFichaBase
    {
        public XFichaPropHoriz()
        {
            // Form defaults: empty rows are not struck through, the print area is shown, blocks
            // print in total mode, and FilasFoto and ColumnasFoto are both 2.
            this.TacharFilasVacias = TacharFilas.NINGUNO;
            this.VisualizarAreaImpresion = true;
            this._modobloque = ModoImpresionBloque.TOTAL;
            this.FilasFoto = 2;
            this.ColumnasFoto = 2;
        }
        
        /// <summary>
        /// Only PropiedadHorizontal records are accepted. Any other type sets _predio to null, and
        /// PrintToFile then writes a message without producing a file.
        /// </summary>
        public override void SetPredio(PredioCatastro predio)
        {
            // The page count is recomputed in both branches, so a rejected record also resets
            // _totalPages, while _blo_column_width is only set for accepted records.
            if (predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal)
            {
                _predio = predio;
                _currPage = 0;
                _blo_column_width = 9.72f;
                _totalPages = getNumeroDePaginas();
            }
            else
            {
                Console.WriteLine("El predio debe ser de tipo Propiedad Horizontal");
                _predio = null;
                _currPage = 0;
                _totalPages = getNumeroDePaginas();
            }
        }

        public override void PrintToFile(string pdfpath, bool sobreescribir)
        {
            if (_predio == null)
                Console.WriteLine("No hay datos de Predio para imprimir");
            else
            {
                // When conservarArchivo returns true for this path and overwrite flag, the method
                // returns before a document is created, so nothing is written.
                if (conservarArchivo(pdfpath, sobreescribir)) return;

                PdfDocument pdf = new PdfDocument();

                for (int i = 0; i < _totalPages; i++)
                {
                    // _currPage is set before each page is drawn so the drawing routines see the
                    // current page index.
                    _currPage = i;

                    PdfPage pdfPage = pdf.AddPage();
                    pdfPage.Size = PdfSharp.PageSize.Letter;
                    pdfPage.Orientation = PdfSharp.PageOrientation.Portrait;
                    // Millimetre units make every width and height in imprimirFormulario a length
                    // in mm, such as the 43 mm right column and the 170 mm photo area.
                    XGraphics G = XGraphics.FromPdfPage(pdfPage, XGraphicsUnit.Millimeter);
                    this.imprimirFormulario(G);
                    // Each page gets its own XGraphics, disposed before the next page is added.
                    G.Dispose();
                }

                pdf.Save(pdfpath);
            }
        }

        protected void imprimirFormulario(XGraphics g)
        {
            // Determinar ancho de las columnas de la FICHA
            
            RectangleF gridRect = new RectangleF(_ox, _oy, _width, 14.0f);
            // Height of the footer band, which spans the full width below the photos.
            float piePaginaLimp = 30.0f;

            // FICHATOP
            dibujarEncabezadoFicha(g, gridRect);

            // FICHAINFO
            float ancho_derecho_prop = 43;
            // Left-column width. Apart from the header and footer, every section is either this
            // wide or sits in the 43 mm column beside it.
            float ancho_kitch =  this._width - ancho_derecho_prop;
            gridRect = new RectangleF(_ox, gridRect.Bottom, ancho_kitch, (4 * _page_row_height));
            dibujarSolicitanteFicha(g, gridRect);

            // CODIGO AMB y DIRECCION
            RectangleF gridDirCodigo = new RectangleF(_ox, gridRect.Bottom, gridRect.Width, 4 * _page_row_height);
            Grid gridDirCodAmb = new Grid(gridDirCodigo);
            gridDirCodAmb.DivideNColumns(2);
            dibujarCodigoCatFicha(g, gridDirCodAmb.GetRectCell(0, 0));
            dibujarDireccionFicha(g, gridDirCodAmb.GetRectCell(1, 0));

            // DATOS DEL DERECHO DE PROPIEDAD

            float px = _ox + (_width - ancho_derecho_prop);
            // Eight rows tall so that its bottom lines up with the bottom of the code/address
            // block (4 + 4 rows) in the left column.
            RectangleF derechoprop = new RectangleF(px, gridRect.Top, ancho_derecho_prop, 8 * _page_row_height);
            dibujarDerechoPropFicha(g, derechoprop);

            // DATOS DEL TERRENO
            RectangleF terreno = new RectangleF(_ox, gridDirCodigo.Bottom, ancho_kitch, 3 * _page_row_height);
            dibujarDatosUnidadPH(g, terreno);

            // OBSERVACIONES

            RectangleF observaciones = new RectangleF(_ox, terreno.Bottom, ancho_kitch, 3 * _page_row_height);
            dibujarDisclaimerPH(g, observaciones);

            float alto_fotos = 170f;

            // FOTOS PREDIO
            RectangleF fotopredio = new RectangleF(_ox, observaciones.Bottom, ancho_kitch, alto_fotos);
            dibujarFotografiasUnidad(g, fotopredio);

            // FICHAINVESTEN

            // Guardar los paramетros iniciales
            Dictionary<string, int> kConfigInicial = new Dictionary<string, int>();
            // ConfigFilas is static, so the overrides below would otherwise carry over into later
            // forms that read it; the values are copied here and written back at the end.
            foreach (string tipo in FichaBase.ConfigFilas.Keys)
            {
                kConfigInicial[tipo] = FichaBase.ConfigFilas[tipo];
            }

            // Nuevos Parámetros

            FichaBase.ConfigFilas["PISOS"] = 9;
            FichaBase.ConfigFilas["CIELOS"] = 9;
            FichaBase.ConfigFilas["MUROS INTERIORES"] = 9;
            FichaBase.ConfigFilas["MUROS INTERIORES"] = 1;
            FichaBase.ConfigFilas["PUERTAS"] = 4;
            FichaBase.ConfigFilas["VENTANAS"] = 4;

            // CAlcular filas restantes
            FichaBase.ConfigFilas["USO"] = 5;
            FichaBase.ConfigFilas["DESTINO"] = 5;
            
            // Counted after the overrides, so it reflects the values just set rather than the
            // saved ones.
            int iNumBlock = FichaBase.GetNumeroFilasMateriales(_predio);
            // Always 12 here: 5 USO rows, 5 DESTINO rows and 2 more.
            int iNumUsoDest = FichaBase.ConfigFilas["USO"] + FichaBase.ConfigFilas["DESTINO"] + 2;
            int iNumDepre = 4;

            float alto_filas_restante = fotopredio.Bottom - derechoprop.Bottom;
            // The right column below the property-rights box is split evenly across all its rows.
            // For example, 20 material rows, 4 depreciation rows and 12 use rows (36 in all) over
            // 180 mm give 5 mm rows, and the three blocks end exactly at the footer.
            float altofila = alto_filas_restante / (iNumBlock + iNumDepre + iNumUsoDest);

            // INVESTIGACION BLOQUE
            RectangleF investblo = new RectangleF(derechoprop.Location.X, derechoprop.Bottom, ancho_derecho_prop, iNumBlock * altofila);
            dibujarMaterialesBloques(g, investblo, altofila);

            // INVESTIGACION DEPRECIACIÓN
            RectangleF investdep = new RectangleF(investblo.Left, investblo.Bottom, ancho_derecho_prop, iNumDepre * altofila);
            dibujarDepreciacion(g, investdep, altofila);

            // INVESTIGACION USO DESTINO
            RectangleF investuso = new RectangleF(investdep.Left, investdep.Bottom, ancho_derecho_prop, iNumUsoDest * altofila);
            dibujarUsoDestino(g, investuso, altofila);

            //PIEFORMULARIO
            RectangleF pieformulario = new RectangleF(_ox, fotopredio.Bottom, _width, piePaginaLimp);
            dibujarPieFormularioACM(g, pieformulario);

            // Vertical borders along both sides of the investigation column, from its top down to
            // the footer, drawn after the three blocks.
            g.DrawLine(pen_3, investblo.Left, investblo.Top, investblo.Left, pieformulario.Top);
            g.DrawLine(pen_3, investblo.Right, investblo.Top, investblo.Right, pieformulario.Top);

            // Restaurar los parámetros iniciales
            foreach (string tipo in kConfigInicial.Keys)
            {
                // Only keys that existed before the overrides are restored; a key first added by
                // the overrides keeps its new value.
                FichaBase.ConfigFilas[tipo] = kConfigInicial[tipo];
            }
        }

        /// <summary>
        /// Draws two halves side by side: building name and block on the left, and a table of the
        /// functional units on the right, framed by a heavy border.
        /// </summary>
        protected void dibujarDatosUnidadPH(XGraphics gx, RectangleF rect)
        {
            Grid gridTerreno = new Grid(rect);
            gridTerreno.DivideNColumns(2);
            gridTerreno.PaddingLeft = 0.5f;
            gridTerreno.PaddingTop = 0.5f;

            // Datos del condominio
            Grid gridEdificio = gridTerreno.GetGrid(0, 0);
            gridEdificio.AddRows(_page_row_height);
            gridEdificio.AddColumns(56);
            gridEdificio.FillCell(gx, XBrushes.LightGray, 0, 0, 2, 1);
            gridEdificio.DrawParagraph(gx, "NOMBRE DEL EDIFICIO (CONDOMINIO/CASA)", 0, 0, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
            gridEdificio.DrawParagraph(gx, "BLOQUE", 1, 0, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
            gridEdificio.DrawGrid(gx, null, pen_1);
            // Without an address only the header row is drawn; otherwise the building cell joins
            // the enum description of the building type and the building name with a space.
            if (_predio.Direccion != null)
            {
                string condominio = Utility.GetEnumDescription(_predio.Direccion.TipoEdificio);
                gridEdificio.DrawParagraph(gx, condominio + " " + _predio.Direccion.Edificio, 0, 1, fnt_dato, XBrushes.Black, XParagraphAlignment.Left);
                gridEdificio.DrawParagraph(gx, _predio.Direccion.Bloque ?? string.Empty, 1, 1, fnt_dato, XBrushes.Black, XParagraphAlignment.Left);
            }

            // Datos de las Filas de Propiedad Horizontal
            Grid gridPH = gridTerreno.GetGrid(1, 0);
            gridPH.AddRows(_page_row_height);
            gridPH.AddColumns(39.0f, 10.0f);
            gridPH.FillCell(gx, XBrushes.LightGray, 0, 0, 3, 1);
            gridPH.DrawParagraph(gx, "DESCRIPCIÓN UNIDAD FUNCIONAL", 0, 0, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
            gridPH.DrawParagraph(gx, "No.", 1, 0, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
            gridPH.DrawParagraph(gx, "UBICACIÓN (PLANTA/PISO)", 2, 0, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
            gridPH.DrawGrid(gx, null, pen_1);
            gridPH.DrawLeft(gx, pen_1);

            // Obtener los datos de las unidades de PH y llenar las filas
            List<Fraccionamiento> unidadesPH = _predio.GetUnidadesPH();
            // Each unit adds one line to each of three separate newline-joined paragraphs, so a
            // unit's values share a line position across columns. A null field prints "-" so later
            // units do not shift up. For example, units (Local, 1, PB) and (null, 2, P1) give
            // "Local\n-", "1\n2" and "PB\nP1".
            if (unidadesPH != null)
            {
                List<string> doms = new List<string>();
                List<string> codigos = new List<string>();
                List<string> posiciones = new List<string>();
                foreach (Fraccionamiento unidad in unidadesPH)
                {
                    doms.Add(unidad.Descripcion ?? "-");
                    codigos.Add(unidad.NumeroPH ?? "-");
                    posiciones.Add(unidad.Ubicacion ?? "-");
                }
                gridPH.DrawParagraph(gx, string.Join("\n", doms.ToArray()), 0, 1, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
                gridPH.DrawParagraph(gx, string.Join("\n", codigos.ToArray()), 1, 1, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
                gridPH.DrawParagraph(gx, string.Join("\n", posiciones.ToArray()), 2, 1, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
            }            

            // Borde de la sección de los datos de PH
            gridTerreno.DrawBorder(gx, pen_3);
        }

        protected void dibujarDisclaimerPH(XGraphics gx, RectangleF rect)
        {
            // The size is given in points and converted because the page graphics work in
            // millimetres.
            XFont letra = new XFont(FontFamily.GenericSerif.Name, Utility.PtsToMM(8.5f));
            // Split treats '\r' and '\n' as separate separators, so each CRLF yields an empty
            // entry. Empty entries are skipped below and the rest are joined with spaces into one
            // paragraph, e.g. "A\r\nB" becomes "A B ".
            string[] observaciones = Properties.Resources.TextoDeclaracionPH.Split("\r\n".ToCharArray());

            StringBuilder sb = new StringBuilder();
            foreach (string obs in observaciones)
                sb.Append(obs != String.Empty ? obs + " " : "");

            Grid griddis = new Grid(rect);
            griddis.PaddingTop = 1.0f;
            griddis.PaddingLeft = 2.0f;
            griddis.DrawParagraph(gx, sb.ToString(), 0, 0, letra, XBrushes.Black, XParagraphAlignment.Left);
            griddis.DrawLeft(gx, pen_3);
        }

        protected void dibujarFotografiasUnidad(XGraphics G, RectangleF rect)
        {
            Grid gridFoto = new Grid(rect);
            gridFoto.PaddingTop = 0.5f;
            gridFoto.PaddingLeft = 0.5f;

            // Dibujar la barra de título
            gridFoto.AddRows(_page_row_height);
            // Row 0 holds the grey title bar with heavy top and left borders and a line under the
            // title cell.
            gridFoto.FillCell(G, XBrushes.LightGray, 0, 0);
            gridFoto.DrawTop(G, pen_3);
            gridFoto.DrawLeft(G, pen_3);
            gridFoto.DrawText(
                G,
                "FOTOGRAFÍAS DE LA UNIDAD FUNCIONAL (Si es necesario adjuntar fotografias adicionales)",
                0,
                0,
                fnt_tbl_encab,
                XBrushes.Black,
                f_left);
            gridFoto.DrawBottom(G, pen_3, 0, 0);

            XPen penAyFoto = new XPen(XColors.Black, 0.13);
            penAyFoto.DashStyle = XDashStyle.Dash;

            // The cell below the title bar receives the photos, drawn with the 0.13 mm dashed pen.
            RectangleF rect_gfotos = gridFoto.GetRectCell(0, 1);
            dibujarFotografias(G, rect_gfotos, null, penAyFoto);
        }
    }
}
