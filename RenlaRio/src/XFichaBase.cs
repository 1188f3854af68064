/*
 * Draws the sections of a cadastral record sheet onto a PDFsharp XGraphics surface for subclasses
 * that implement SetPredio and PrintToFile. Each protected dibujar method takes a target rectangle
 * or point in millimetres, lays it out with Grid cells and fills it from the shared _predio
 * record. It draws with the pens, fonts and brush dictionaries set up by the field initializers
 * and the constructor. Paging state lives in _currPage and _totalPages: getNumeroDePaginas sizes
 * the document, and the block-column helpers use _currPage and _modobloque to choose which blocks
 * the current page shows. _predio must be set before any drawing method is called, because most of
 * them dereference it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using RenlaRio;
using BRIVINO.Catastro.Datos;
using System.IO;
using System.Drawing.Drawing2D;
using BRIVINO.Catastro.Geometria;

namespace RenlaRio
{
	/// <summary>
	/// Abstract base that holds the layout constants, drawing resources and section painters;
	/// subclasses supply the record through SetPredio and decide page composition and output in
	/// PrintToFile.
	/// </summary>
	public abstract class XFichaBase
	{
		#region campos miembros implementacion

		/// <summary>
		/// Block columns shown per page. getNumeroDePaginas, getRestoBloques and getColumnasDraw
		/// all divide or step by this value, so changing it changes pagination and column indexing
		/// together.
		/// </summary>
		public const int MAX_BLOQUES_PAGINA = 5;
		/// <summary>
		/// dibujarSupCaracTerreno also uses this as its row count and addresses fixed rows up to
		/// index 9, so the value must stay at least 10.
		/// </summary>
		public const int MAX_PLANTAS_PAGINA = 10;
		/// <summary>
		/// Divisor for the ownership-rights term in getNumeroDePaginas.
		/// </summary>
		public const int MAX_DERECHOPROP_PAGINA = 2;
		public const int MAX_USOS_PAGINA = 5;
        
        protected const string KEY_FILA_EXTRA = "_FILA_EXTRA_";

		/// <summary>
		/// Record being drawn; every section painter reads it. Only getNumeroDePaginas and
		/// dibujarLeyendaAreas check it for null, so it must be assigned before drawing.
		/// </summary>
		protected PredioCatastro _predio;
		/// <summary>
		/// Zero-based index of the page being drawn. It selects the photo slice in
		/// dibujarFotografias and the block columns in getColumnasDraw and getRestoBloques, and it
		/// is printed plus one as the page number.
		/// </summary>
		protected int _currPage;
		/// <summary>
		/// Printed as the total in the page footers; nothing in this class assigns it.
		/// </summary>
		protected int _totalPages;
		/// <summary>
		/// When true, header images, the crest and photos are converted to grayscale, and the flag
		/// is passed on to the map and border helpers.
		/// </summary>
		protected bool _blancoynegro;
		protected bool _omitirGrosor;
		/// <summary>
		/// Brightness adjustment for photos, applied only when greater than zero.
		/// </summary>
		protected int _brilloFotos;
		/// <summary>
		/// Holds the use/destination abbreviations while dibujarUsos, dibujarDestinos or
		/// dibujarUsoDestino run, and is reset to null when each of them finishes.
		/// </summary>
		protected Dictionary<string, string> _abrevs;

		/// <summary>
		/// Colores de relleno de poligonos ph
		/// </summary>
		public Dictionary<TipoPoligonoPH, XBrush> RellenosPH;
		/// <summary>
		/// Pens keyed by horizontal-property polygon type, built by the constructor from the
		/// thickness and black-and-white flags.
		/// </summary>
		public Dictionary<TipoPoligonoPH, Pen> BordesPH;
		public Dictionary<TipoAreaPredio, XBrush> RellenoAreas;
		/// <summary>
		/// GDI+ hatch brushes per area type, rasterised by dibujarLeyendaAreas; a type missing here
		/// falls back to a 20 percent dim-gray hatch.
		/// </summary>
		public Dictionary<TipoAreaPredio, HatchBrush> RellenoAreas2;
		public Dictionary<EstiloLineaMapa, Pen> EstiloLineas;

		/// <summary>
		/// Divisor for the owner term in getNumeroDePaginas; as an instance field it can be changed
		/// per sheet.
		/// </summary>
		public int MAX_PROPIETARIOS_PAGINA = 2;
		/// <summary>
		/// Numeric format for surfaces. Under a culture with comma grouping and a decimal point,
		/// 1234.5 prints as 1,234.50.
		/// </summary>
		public string Formato = "#,##0.00";
		/// <summary>
		/// Chooses in dibujarMapa between rasterising the whole map through GDI+ and drawing it as
		/// PDF vectors.
		/// </summary>
		public bool UseWindowsGraphicsToDrawMap = false;
		/// <summary>
		/// Pixels per inch for bitmaps made from millimetre sizes, using pixels = mm / 25.4 * dpi.
		/// </summary>
		public int ResolucionDPI = 200;

		/// <summary>
		/// Pen widths are in millimetres, the drawing unit used throughout: thin inner lines,
		/// medium separators and thick outer borders.
		/// </summary>
		protected XPen pen_1 = new XPen(XColors.Black, 0.1);
		protected XPen pen_2 = new XPen(XColors.Black, 0.18);
		protected XPen pen_3 = new XPen(XColors.Black, 0.25);

		/// <summary>
		/// Sizes are given in points and converted by Utility.PtsToMM so that they match the
		/// millimetre page units.
		/// </summary>
		protected XFont fnt_itm_desc = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(5.4f));
		protected XFont fnt_tbl_encab = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(5.5f));
		protected XFont fnt_dato = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(6.5f));
		protected XFont fnt_dato_sm = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(6f));
		protected XFont fnt_dato_ref = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(5.4f));
		protected XFont fnt_dato_med = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(8f));
		protected XFont fnt_dato_big = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(11f));
		protected XFont fnt_dato_bigx = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(12f));
		protected XStringFormat f_center = XStringFormats.Center;
		protected XStringFormat f_left = XStringFormats.CenterLeft;
		protected XStringFormat f_left_top = XStringFormats.TopLeft;
		protected XStringFormat f_right = XStringFormats.CenterRight;
		protected XParagraphAlignment xf_left = XParagraphAlignment.Left;
		protected XParagraphAlignment xf_center = XParagraphAlignment.Center;
		protected XParagraphAlignment xf_right = XParagraphAlignment.Right;

		/// <summary>
		/// Sheet content size and origin, in millimetres.
		/// </summary>
		protected float _width = 200f;
		protected float _height = 260f;
		protected float _ox = 8f;
		protected float _oy = 5f;
		/// <summary>
		/// Height of one block-table row. It is also the base size for the north symbol, the legend
		/// swatches and the minimum height of the observations box.
		/// </summary>
		protected float _blo_row_height = 3.1f;
		/// <summary>
		/// Block-table description columns are computed as the rectangle width minus the block
		/// count times the column width below.
		/// </summary>
		protected float _blo_first_column = 23f;
		protected float _blo_column_width = 5.4f;
		/// <summary>
		/// Combined width of the header's image and title columns; dibujarEncabezadoFicha gives the
		/// image this width minus 30.
		/// </summary>
		protected float _page_first_column = 150f;
		protected float _page_row_height = 3.5f;
		/// <summary>
		/// Decides how many block columns a page shows: FIJO uses MAX_BLOQUES_PAGINA, TOTAL uses
		/// every block, and NORMAL uses the blocks left for the current page.
		/// </summary>
		protected ModoImpresionBloque _modobloque = ModoImpresionBloque.FIJO;

		/// <summary>
		/// Photo grid per page; ColumnasFoto times FilasFoto is the number of photos each page
		/// takes.
		/// </summary>
		public int ColumnasFoto = 2;
		public int FilasFoto = 3;
		public bool UseHardMargins = false;
		/// <summary>
		/// How empty data cells are struck through; this value is copied into every Config built
		/// for item tables.
		/// </summary>
		public TacharFilas TacharFilasVacias = TacharFilas.SIMPLE;

		#endregion

		#region campos miembros base

		/// <summary>
		/// Pagina actual de impresión 0 es la primera
		/// </summary>
		public int paginaActual;
		/// <summary>
		/// Area que define los limites de la hoja sin considerar columnas y margenes.
		/// Esta en milimetros
		/// </summary>
		protected RectangleF printableArea;

		/// <summary>
		/// Area donde se configuran los limites de impresion, definido por el usuario
		/// </summary>
		protected RectangleF marginBounds;

		/// <summary>
		/// Ancho disponible de hoja -externo- en milimetros.
		/// </summary>
		protected int availableWidth;

		/// <summary>
		/// Alto disponible de hoja -externo- en milimetros.
		/// </summary>
		protected int availableHeight;

		/// <summary>
		/// Dimensiones del tamaño de papel el valor positivo indica que es en horizontal
		/// </summary>
		protected int _papelAncho;

		/// <summary>
		/// Dimensiones del tamaño de papel el valor positivo indica que es en horizontal
		/// </summary>
		protected int _papelAlto;


		/// <summary>
		/// Flag para resaltar el desborde de dibujo de texto
		/// </summary>
		public bool ResaltarDesbordeTexto;

		/// <summary>
		/// Flag para visualizar area de impresion. Solo para las clases XImpl
		/// </summary>
		public bool VisualizarAreaImpresion;

		#endregion

		#region abstract

		/// <summary>
		/// Runs Registrar once, before any instance is created, so it happens ahead of the XFont
		/// field initializers of the first instance.
		/// </summary>
		static XFichaBase() { ResolvedorFuentes.Registrar(); }

		/// <summary>
		/// Builds the brush and pen dictionaries while _blancoynegro and _omitirGrosor still hold
		/// their default false. Setting those flags later does not rebuild these dictionaries, so
		/// they keep the variants built for false flags unless something reassigns them.
		/// </summary>
		public XFichaBase()
		{
			RellenosPH = XDrawUtil.GetXRellenosPH(_blancoynegro);
			BordesPH = Config.GetBordesPH(_omitirGrosor, _blancoynegro);
			RellenoAreas = XDrawUtil.GetXRellenoAreas();
			RellenoAreas2 = Config.GetRellenoAreas();
			EstiloLineas = Config.GetEstilosLinea(_omitirGrosor, _blancoynegro);
		}

		/// <summary>
		/// The page count is the largest per-page ratio among blocks, owners and ownership rights,
		/// rounded up, with at least one page. Example: 7 blocks give 7 / 5 = 1.4 and the other two
		/// terms give 2 / 2 = 1, so the result is Ceiling(1.4) = 2. A null record gives 0.
		/// </summary>
		protected int getNumeroDePaginas()
		{
			// verificar nulo
			if (_predio == null)
				return 0;

			double maxTotalPage = 0;

			// bloques
			double tmp = _predio.NumeroBloques / (double)XFichaBase.MAX_BLOQUES_PAGINA;
			maxTotalPage = Math.Max(maxTotalPage, tmp);
			
			// propietarios
			var nPropietarios = _predio.Propietarios != null ? _predio.Propietarios.Count : 0;
			nPropietarios = 2;
			tmp = (double)nPropietarios / MAX_PROPIETARIOS_PAGINA;
			maxTotalPage = Math.Max(maxTotalPage, tmp);

			// Derecho Propietario
			nPropietarios = _predio.ListaDerechoProp != null ? _predio.ListaDerechoProp.Count : 0;
			nPropietarios = 2;
			tmp = nPropietarios / (double)MAX_DERECHOPROP_PAGINA;
			maxTotalPage = Math.Max(maxTotalPage, tmp);

			// calcular paginacion
			if (maxTotalPage == 0)
			{
				// Sin bloques
				// Al menos mostrar 1 pagina
				return 1;
			}
			else
			{
				// Ceiling turns any fractional remainder into one more whole page.
				return (int)Math.Ceiling(maxTotalPage);
			}
		}

		#region Dibujo de cuadros llenos

		/// <summary>
		/// Lays out the header band: the image in column 0, the title in column 1 and the
		/// record-type letter in column 2. The number box uses the remaining width, which the code
		/// addresses as column 3 after adding three widths. Image, title and letter depend on
		/// TipoRegistro; any type other than the two horizontal-property ones gets the
		/// single-family set.
		/// </summary>
		protected void dibujarEncabezadoFicha(XGraphics G, RectangleF rect )
		{
			// definir rectangulo general
			Grid gTitulo = new Grid(rect);
			gTitulo.PaddingLeft = 0.5f;
			gTitulo.PaddingBottom = -1f;
			gTitulo.PaddingRight = -1f;
			// With the default _page_first_column of 150, the image, title and letter columns are
			// 120, 30 and 12 mm wide.
			gTitulo.AddColumns(new float[] { (_page_first_column - 30f), 30f, 12f });

			// Cargar imagen dependiendo del tipo
			RectangleF _dbf;
			RectangleF rimg = gTitulo.GetRectCell(0, 0);

			Bitmap bmpLeft;
			string tipo;
			string letra;
			switch (_predio.TipoRegistro)
			{
				case TipoRegistroPredio.PropiedadHorizontal:
					bmpLeft = Properties.Resources.EncabezadoFichaCnov2024;
					tipo = "PROPIEDAD HORIZONTAL UNIDAD";
					letra = "C";
					break;

				case TipoRegistroPredio.MatrizPH:
					bmpLeft = Properties.Resources.EncabezadoFichaBnov2024;
					tipo = "PROPIEDAD HORIZONTAL MATRIZ";
					letra = "B";
					break;

				default:
					bmpLeft = Properties.Resources.EncabezadoFichaAnov2024;
					tipo = "PROPIEDAD UNIFAMILIAR";
					letra = "A";
					break;
			}

			// Atenuar en todo caso
			var bmpTemp = Utility.AdjustBrightness(bmpLeft, 50);

			if (_blancoynegro)
			{
				// Poner imagen de datos del predio
				var imgGris = Utility.MakeGrayscale3(bmpTemp);
				XDrawUtil.DibujarImagen(G, imgGris, rimg, false, out _dbf);
			}
			else
			{
				// Poner imagen de datos del predio
				XDrawUtil.DibujarImagen(G, bmpTemp, rimg, false, out _dbf);
			}

			Grid gPropiedad = gTitulo.GetGrid(1, 0);
			gPropiedad.AddRows(new float[] { 3.5f });
			
			gPropiedad.FillGrid(G, XBrushes.LightGray);
			gPropiedad.DrawParagraph(G, "FICHA CATASTRAL", 0, 0, fnt_dato, XBrushes.Black, xf_left);
			// The single-family title is set in 9.2 pt and the other types in 8.5 pt, so the
			// longer horizontal-property titles get the smaller font.
			float tamYFuenteTipo = _predio.TipoRegistro == TipoRegistroPredio.PropiedadUnifamiliar ? 9.2f : 8.5f;
			var fntTipo = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(tamYFuenteTipo));
			gPropiedad.DrawParagraph(G, tipo, 0, 1, fntTipo, XBrushes.Black, xf_left);

			Grid gLetra = gTitulo.GetGrid(2, 0);
			gLetra.FillGrid(G, XBrushes.LightGray);
			var fntLetra = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(28));
			gLetra.DrawText(G, letra, 0, 0, fntLetra, XBrushes.Black, f_center);

			Grid gNro = gTitulo.GetGrid(3, 0);
			gNro.AddRows(new float[] { 4.2f, 6.8f });
			var fntnro = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(5));
			gNro.DrawParagraph(G, "(Uso Exclusivo de la Autoridad Catastral Municipal)", 0, 0, fntnro, XBrushes.Black, xf_center);
			gNro.DrawParagraph(G, "N°:", 0, 1, fnt_dato_bigx, XBrushes.Black, xf_left);
			// The number comes from the CATASTRO_TIMESTAMP attribute; a missing attribute prints
			// nothing. It goes in row 2, the space left below the 4.2 and 6.8 mm rows.
			string nro = _predio.GetAttribute("CATASTRO_TIMESTAMP") ?? "";
			gNro.DrawParagraph(G, nro, 0, 2, fnt_dato_ref, XBrushes.Black, xf_center);

			gTitulo.DrawVLines(G, pen_2);
			gTitulo.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Fills the applicant table: a gray caption row, then three table rows holding the column
		/// titles and up to two people. The GetSolicitante dictionary wins when its PATERNO entry
		/// has text; otherwise the first two owners are listed, each marked in the PROP. column.
		/// </summary>
		protected void dibujarSolicitanteFicha(XGraphics gx, RectangleF rect)
		{
			// Obtener solicitante
			Grid g1 = new Grid(rect);
			g1.DivideNRows(4);

			Grid cabSolicitante = new Grid(g1.GetRectCell(0, 0));
			cabSolicitante.FillCell(gx, XBrushes.LightGray, 0, 0);
			cabSolicitante.PaddingLeft = 0.5f;
			cabSolicitante.DrawText(gx, "SOLICITANTE(S) (PROPIETARIO / APODERADO)", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			cabSolicitante.DrawBottom(gx, pen_3);

			// The table takes rows 1 to 3 of the four-row outer grid, below the caption.
			Grid tab = new Grid(g1.GetRectCell(0, 1, 1, 3));
			tab.DivideNRows(3);

			// Dimensiones de columnas
			float w = rect.Width - (15 + 20 + 10);
			// The three name columns share equally the width left after 45 mm. The added 25 and 10
			// mm columns hold the document number and the PROP. mark, which leaves 10 mm for the
			// APOD. column at index 5.
			float w3 = w / 3;
			tab.AddColumns(new float[] { w3, w3, w3, 25, 10 });

			tab.PaddingLeft = 0.5f;
			tab.DrawText(gx, "APELLIDO PATERNO", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			tab.DrawText(gx, "APELLIDO MATERNO", 1, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			tab.DrawText(gx, "NOMBRES", 2, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			tab.DrawText(gx, "No. DOCUMENTO", 3, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			tab.DrawText(gx, "PROP.", 4, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			tab.DrawText(gx, "APOD.", 5, 0, fnt_tbl_encab, XBrushes.Black, f_left);

			// asegurarse que el Solicitante no este vacio o null y tenga nombre
			Dictionary<string, string> sol = _predio.GetSolicitante();
			// Indexing the dictionary requires the keys PATERNO, MATERNO, NOMBRE, CI and
			// CONDICION; a missing key throws KeyNotFoundException.
			if (!string.IsNullOrWhiteSpace(sol["PATERNO"]))
			{
				// dibujar datos del solicitante
				string pa = sol["PATERNO"] ?? ""; pa = pa.Trim();
				string ma = sol["MATERNO"] ?? ""; ma = ma.Trim();
				string no = sol["NOMBRE"] ?? ""; no = no.Trim();
				string ci = sol["CI"] ?? ""; ci = ci.Trim();

				// If any one name is over 23 characters, the whole row switches to the 6 pt font.
				XFont f = (pa.Length > 23 || ma.Length > 23 || no.Length > 23) ? fnt_dato_sm : fnt_dato;

				tab.DrawParagraph(gx, pa, 0, 1, 3, 1, f, XBrushes.Black, XParagraphAlignment.Left);
				tab.DrawParagraph(gx, ma, 1, 1, 2, 1, f, XBrushes.Black, XParagraphAlignment.Left);
				tab.DrawParagraph(gx, no, 2, 1, f, XBrushes.Black, XParagraphAlignment.Left);
				tab.DrawParagraph(gx, ci, 3, 1, f, XBrushes.Black, XParagraphAlignment.Left);
				string cond = sol["CONDICION"];
				// CONDICION puts the X under APOD. or PROP.; any other value leaves both cells
				// empty.
				if (cond == "APODERADO")
					tab.DrawText(gx, "X", 5, 1, f, XBrushes.Black, f_center);
				else if (cond == "PROPIETARIO")
					tab.DrawText(gx, "X", 4, 1, f, XBrushes.Black, f_center);
			}
			else if (_predio.Propietarios != null && _predio.Propietarios.Count > 0)
			{
				// Owner rows start at 1, under the column titles. The loop stops after index 1, so
				// at most two owners appear.
				int fila = 1;
				// recuperar nombres
				for (int i = 0; i < _predio.Propietarios.Count; i++)
				{
					Propietario p = _predio.Propietarios[i];

					string pa = p.Paterno ?? ""; pa = pa.Trim();
					string ma = p.Materno ?? ""; ma = ma.Trim();
					string no = p.Nombres ?? ""; no = no.Trim();
					string ci = p.NumeroDocumento ?? ""; ci = ci.Trim();
					XFont f = (pa.Length > 23 || ma.Length > 23 || no.Length > 23) ? fnt_dato_sm : fnt_dato;

					tab.DrawParagraph(gx, pa, 0, fila, 3, 1, f, XBrushes.Black, XParagraphAlignment.Left);
					tab.DrawParagraph(gx, ma, 1, fila, 2, 1, f, XBrushes.Black, XParagraphAlignment.Left);
					tab.DrawParagraph(gx, no, 2, fila, f, XBrushes.Black, XParagraphAlignment.Left);
					tab.DrawParagraph(gx, ci, 3, fila, f, XBrushes.Black, XParagraphAlignment.Left);
					tab.DrawParagraph(gx, "X", 4, fila, f, XBrushes.Black, XParagraphAlignment.Center);
					fila++;

					// Quedarnos solo con dos propietarios
					if (i == 1)
						break;
				}
			}

			// Dibujar lineas de la tabla
			tab.DrawVLines(gx, pen_1);
			tab.DrawHLines(gx, pen_1);
			g1.DrawBorder(gx, pen_3);
		}

		/// <summary>
		/// Draws the cadastral code box: a label column on the left and a value grid with one
		/// column per code part. Horizontal-property units show four parts, including SUB PREDIO,
		/// and fit their values with DrawTextFit; other types show three parts.
		/// </summary>
		protected void dibujarCodigoCatFicha(XGraphics gx, RectangleF rect)
		{
			
			// Codigo catastral
			Grid g2 = new Grid(rect);
			// The label column is 21.5 mm for units and 23 mm for other types.
			float w0n = _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal ? 21.5f : 23f;
			g2.AddColumns(new float[]{w0n });
			
			Grid nro = new Grid(g2.GetRectCell(0, 0));

			// Label rows are 3.5 and 5.25 mm high and the remainder forms a third row; the gray
			// fill covers one column across all three rows.
			nro.AddRows(new float[] { 3.5f, 5.25f });
			nro.FillCell(gx, XBrushes.LightGray, 0, 0, 1, 3);
			nro.DrawHLines(gx, pen_1);
			nro.DrawRight(gx, pen_2);

			nro.PaddingLeft = 0.5f;
			nro.DrawText(gx, "CÓDIGO CATASTRAL", 0, 0, fnt_dato_ref, XBrushes.Black, f_center);
			nro.DrawParagraph(gx, "Identificado por el Solicitante", 0, 1, fnt_dato, XBrushes.Black, XParagraphAlignment.Left);
			nro.DrawParagraph(gx, "Uso exclusivo de Catastro", 0, 2, fnt_dato, XBrushes.Black, XParagraphAlignment.Left);


			// Dibujar Codigo catastral
			Grid g3 = new Grid(g2.GetRectCell(1, 0));
			g3.AddRows(new float[] { 3.5f, 5.25f });
			List<string> titulos_codcat = new List<string>() { "DISTRITO", "MANZANA", "PREDIO", "SUB PREDIO" };

			if (_predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal)
			{
				g3.DivideNColumns(new float[] { 24f, 24f, 24f, 27f });
				for (int i = 0; i < 4; i++)
					g3.DrawText(gx, titulos_codcat[i], i, 0, fnt_dato, XBrushes.Black, f_center);
				if (_predio.CodigoCatastral != null)
				{
					string[] aCC = _predio.CodigoCatastral.ToArrayString();
					// Only the first four parts are drawn, even if ToArrayString returns more;
					// fewer parts leave the remaining cells blank.
					for (int j = 0; j < aCC.Length && j < 4; j++)
					{
						g3.DrawTextFit(gx, aCC[j], j, 1, fnt_dato_big, XBrushes.Black, f_center);
					}
				}
			}
			else
			{
				g3.DivideNColumns(3);
				for (int i = 0; i < 3; i++)
					g3.DrawText(gx, titulos_codcat[i], i, 0, fnt_dato, XBrushes.Black, f_center);
				if (_predio.CodigoCatastral != null)
				{
					string[] aCC = _predio.CodigoCatastral.ToArrayString();
					for (int j = 0; j < aCC.Length && j < 3; j++)
					{
						g3.DrawText(gx, aCC[j], j, 1, fnt_dato_big, XBrushes.Black, f_center);
					}
				}
			}
			g3.DrawHLines(gx, pen_1);
			g3.DrawVLines(gx, pen_1);

			g2.DrawBorder(gx, pen_3);
		}

		/// <summary>
		/// Draws the address box: the reference zone sits beside a gray label in a band, and the
		/// full address text goes below it. A zone line over 40 characters gets a band of two rows
		/// out of five, otherwise one row out of four. With the 18-character prefix, a zone name of
		/// 23 or more characters triggers the two-row layout.
		/// </summary>
		protected void dibujarDireccionFicha(XGraphics gx, RectangleF rect)
		{
			// datos de direccion
			string ref_data = "ZONA REFERENCIAL: " + (_predio.Direccion != null ? _predio.Direccion.Zona ?? "" : "");
			bool longdata = ref_data.Length > 40;
			int ndirdata = longdata ? 2 : 1;
			
			int num_rows = longdata ? 5 : 4;
			Grid g1 = new Grid(rect);
			g1.PaddingLeft = 0.5f;
			g1.DivideNRows(num_rows);

			Grid cabref = g1.GetGrid(0, 0, 1, ndirdata);
			cabref.AddColumns(new float[]{14});
			cabref.FillCell(gx, XBrushes.LightGray, 0, 0);
			cabref.DrawParagraph(gx, "DIRECCIÓN:", 0, 0, 1, 1, fnt_tbl_encab, XBrushes.Black, xf_left);
			cabref.DrawParagraph(gx, ref_data, 1, 0, 1, 1, fnt_dato, XBrushes.Black, xf_left);
			cabref.DrawVLines(gx, pen_1);
			cabref.DrawBottom(gx, pen_1);

			// The address text takes every row below the zone band, which is three rows in either
			// layout.
			Grid dirdata = g1.GetGrid(0, ndirdata, 1, num_rows - ndirdata);
			string dir = _predio.Direccion != null ? _predio.Direccion.ToDireccionString() : "";
			dirdata.DrawParagraph(gx, dir, 0, 0, fnt_dato, XBrushes.Black, xf_left);

			g1.DrawBorder(gx, pen_3);
		}

		/// <summary>
		/// Draws the ownership-rights table and, below it, the property-number or building-name
		/// box, within eight equal rows.
		/// </summary>
		protected void dibujarDerechoPropFicha(XGraphics gx, RectangleF rect)
		{
			// Quitar la fila de observaciones se lleva a cabo desde afuera. Mejor para no confundir.
			int num_rows = 8;

			Grid g1 = new Grid(rect);
			g1.DivideNRows(num_rows);
			g1.PaddingLeft = 0.5f;

			// Horizontal-property and matrix records use five rows for the rights table, which
			// leaves three rows for the box below; other types use six rows and leave two. Two
			// table rows hold titles, so at most three or four rights are listed.
			int nroRowsP = _predio.TipoRegistro == TipoRegistroPredio.MatrizPH || _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal ? 5 : 6;

			Grid gDatosP = g1.GetGrid(0, 0, 1, nroRowsP);
			gDatosP.DivideNRows(nroRowsP);
			gDatosP.PaddingLeft = 0.5f;

			gDatosP.AddColumns(new float[] { 28 });

			XFont f_tamdat = _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal ? fnt_itm_desc : fnt_tbl_encab;

			gDatosP.FillCell(gx, XBrushes.LightGray, 0, 0, 2, 1);
			gDatosP.DrawParagraph(gx, "CALIFICACIÓN DEL DERECHO PROPIETARIO", 0, 0, 2, 1, f_tamdat, XBrushes.Black, xf_center);
			gDatosP.DrawText(gx, "MATRÍCULA O PARTIDA", 0, 1, fnt_tbl_encab, XBrushes.Black, f_center);
			gDatosP.DrawText(gx, "SUPERFICIE", 1, 1, fnt_tbl_encab, XBrushes.Black, f_center);

			if (_predio.ListaDerechoProp != null)
			{
				int nrow = 2;
				// Rights beyond the available data rows are not drawn; an empty or null list
				// leaves the rows blank.
				for (int i = 0; i < _predio.ListaDerechoProp.Count && i < nroRowsP - 2; i++)
				{
					DerechoPropietario dp = _predio.ListaDerechoProp[i];
					string mat = dp.Matricula ?? "";
					string sup = dp.Superficie.ToString(Formato) + " m²";
					gDatosP.DrawText(gx, mat, 0, nrow, fnt_dato, XBrushes.Black, f_left);
					gDatosP.DrawText(gx, sup, 1, nrow, fnt_dato, XBrushes.Black, f_right);
					nrow++;
				}
			}

			// Dibujar lineas horizontales y vertical
			gDatosP.DrawHLines(gx, pen_1);
			gDatosP.DrawLeft(gx, pen_1, 1, 1, nroRowsP - 1);
			gDatosP.DrawHLines(gx, pen_1);
			gDatosP.DrawBorder(gx, pen_2);

			// Dibujar numero de inmueble
			Grid gInm = g1.GetGrid(0, nroRowsP, 1, num_rows - nroRowsP);
			// The first row, one-eighth of the whole rectangle's height, holds the caption; the
			// rest holds the value.
			gInm.AddRows(new float[]{rect.Height/num_rows});
			gInm.FillCell(gx, XBrushes.LightGray, 0, 0);
			
			string nomc = _predio.TipoRegistro == TipoRegistroPredio.MatrizPH ? "NOMBRE DEL EDIFICIO (CONDOMINIO / CASA)" :
				"NÚMERO DE INMUEBLE (BOLETA DE IMPUETOS)";
			gInm.DrawTextFit(gx, nomc, 0, 0, f_tamdat, XBrushes.Black, f_center);

			// Matrix records show the building name from Direccion.Edificio and skip it when it is
			// blank; other types show NumeroInmueble, or nothing when it is null.
			if (_predio.TipoRegistro == TipoRegistroPredio.MatrizPH)
			{
				// Dibujar nombre de edificio
				string nombreInmueble = _predio.Direccion != null ? _predio.Direccion.Edificio : null;
				if (!string.IsNullOrWhiteSpace(nombreInmueble))
				{
					gInm.DrawParagraph(gx, nombreInmueble, 0, 1, fnt_dato, XBrushes.Black, xf_center);
				}
			}
			else
			{
				// mostrar numero inmueble
				gInm.DrawParagraph(gx, _predio.NumeroInmueble ?? "", 0, 1, fnt_dato, XBrushes.Black, xf_center);
			}

			gInm.DrawTop(gx, pen_2);
			gInm.DrawHLines(gx, pen_1);

			g1.DrawBorder(gx, pen_3);
		}

		/// <summary>
		/// Stacks the material tables for the current page's block columns: an OBRA GRUESA section,
		/// left out for horizontal-property units, then an ACABADO REVESTIMIENTOS section. Each
		/// group is cloned, stripped of zero-valued items, padded with blank rows to its configured
		/// count and drawn below the previous one. y moves down to the bottom of each drawn grid.
		/// </summary>
		protected void dibujarMaterialesBloques(XGraphics G, RectangleF rect, float row_height)
		{
			// Dibujar Obra Gruesa y acabados
			float y = rect.Top;
			float w = rect.Width;
			string grpText;
			// The description column gets what the block columns leave: a 100 mm rectangle in FIJO
			// mode gives 100 - 5 * 5.4 = 73 mm.
			float first_col = rect.Width - getNroBloquesActual() * _blo_column_width;
			List<string> cols = getColumnsHeader();

			if (_predio.TipoRegistro != TipoRegistroPredio.PropiedadHorizontal)
			{
				// obra gruesa
				Grid g0 = new Grid(rect);
				g0.PaddingLeft = 0.5f;
				g0.PaddingRight = -0.5f;
				g0.AddRows(new float[] { row_height });
				
				// dibujar encabezado
				g0.FillCell(G, XBrushes.LightGray, 0, 0);
				g0.DrawBorder(G, pen_3);
				g0.DrawText(G, "OBRA GRUESA", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);

				y = g0.GetRectCell(0, 0).Bottom;
				List<MaterialCollection> matCol;
				// A Terreno record has no materials of its own, so an empty unifamiliar template
				// sized to NumeroBloques is drawn instead.
				if (_predio.TipoRegistro == TipoRegistroPredio.Terreno)
				{
					matCol = MaterialCollection.BuildMaterialesObraGruesa(TipoRegistroPredio.PropiedadUnifamiliar, _predio.NumeroBloques);
				}
				else
				{
					matCol = _predio.ObraGruesa;
				}

				// A null list is treated as empty, so only the section header is drawn.
				if (matCol == null)
					matCol = new List<MaterialCollection>();

				foreach (var mc in matCol)
				{
					var mc2 = mc.Clone();
					mc2.ClearItemsWithCeroValues();
					// Completar con lineas en blanco hasta el numero de filas del grupo
					int numFilasMatColl = FichaBase.GetNroFilasMatCol(mc);
					// Padding counts against the size after zero items are removed. A group
					// configured for 6 rows with 2 non-zero items gets 4 blank rows, and a surplus
					// gives 0 rather than a negative count.
					int nrowsFaltantes = numFilasMatColl - mc2.Count;
					FichaBase.AddFilasExtras(mc2, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);

					var ic_length = 22;
					// The _TRUNCAR_TEXTO_ attribute carries a 22-character limit for item
					// descriptions to the table drawer.
					mc2.SetAttribute("_TRUNCAR_TEXTO_", ic_length.ToString());
					grpText = Utility.GetEnumDescription(mc2.Grupo);
					Grid lastGrid = dibujarItemCollection(G, grpText, "%", mc2, new PointF(rect.Left, y), row_height, first_col, _blo_column_width, "G", false, fnt_dato, cols, null);
					y = lastGrid.Rectangle.Bottom;
				}
			}

			// The finishes header is one row high and is placed wherever the previous section
			// ended.
			RectangleF rRevest = new RectangleF(rect.Left, y, w, row_height);
			Grid gRevest = new Grid(rRevest);
			gRevest.PaddingLeft = 0.5f;
			gRevest.FillCell(G, XBrushes.LightGray, 0, 0);
			gRevest.DrawBorder(G, pen_3);
			gRevest.DrawText(G, "ACABADO REVESTIMIENTOS", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			y = rRevest.Bottom;

			List<MaterialCollection> listacab;
			if (_predio.TipoRegistro == TipoRegistroPredio.Terreno)
			{
				listacab = MaterialCollection.BuildMaterialesAcabados(TipoRegistroPredio.PropiedadUnifamiliar, _predio.NumeroBloques);
			}
			else
			{
				listacab = _predio.Acabados;
			}

			if (listacab == null)
				listacab = new List<MaterialCollection>();
			foreach (MaterialCollection mc in listacab)
			{
				var mc2 = mc.Clone();
				mc2.ClearItemsWithCeroValues();

				int numFilasMatColl = FichaBase.GetNroFilasMatCol(mc);
				grpText = Utility.GetEnumDescription(mc2.Grupo);

				// Contar las filas que faltan y agregarlas en blanco
				int nrowsFaltantes = numFilasMatColl - mc2.Count;
				FichaBase.AddFilasExtras(mc2, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);
				
				// Dibujar
				var ic_length = 22;
				mc2.SetAttribute("_TRUNCAR_TEXTO_", ic_length.ToString());
				var coll = dibujarItemCollection(G, grpText, "%", mc2, new PointF(rect.Left, y), row_height, first_col, _blo_column_width, "G", false, fnt_dato,cols, null);
				y = coll.Rectangle.Bottom;
			}
		}

		/// <summary>
		/// Places the matrix materials side by side instead of stacked. The rectangle is split into
		/// four equal-width columns and seven equal rows, and each material group takes the next
		/// column to the right, all starting under the header row. The finishes continue in the
		/// column after the last OBRA GRUESA group.
		/// </summary>
		protected void dibujarMaterialesBloquesMatriz(XGraphics G, RectangleF rect)
		{
			// Dimensiones del tablon
			float row_height = rect.Height / 7;
			float y = rect.Top;

			// Para que se vea mas expresivo los titulos
			float w = rect.Width / 4;

			string grpText;

			// Encabezado de materiales
			RectangleF rect_mat = new RectangleF(rect.Left, rect.Top, w, rect.Height);
			// The description column is computed against a quarter of the width, since each group
			// fills one quarter.
			float first_col = rect_mat.Width - getNroBloquesActual() * _blo_column_width;

			List<string> cols = getColumnsHeader();

			Grid g0 = new Grid(rect);
			g0.PaddingLeft = 0.5f;
			g0.PaddingRight = -0.5f;
			g0.AddRows(new float[] { row_height });
			g0.DivideNColumns(4);
			g0.FillCell(G, XBrushes.LightGray, 0, 0, 4, 1);
			g0.DrawParagraph(G, "OBRA GRUESA", 0, 0, 3, 1, fnt_tbl_encab, XBrushes.Black, xf_left);
			// The OBRA GRUESA header text and its border span the first three quarters.
			g0.GetGrid(0, 0, 3, 1).DrawBorder(G, pen_3);

			y = g0.GetRectCell(0, 0).Bottom;

			List<MaterialCollection> listMatCol = _predio.ObraGruesa;
			if (listMatCol == null)
				listMatCol = new List<MaterialCollection>();

			foreach (MaterialCollection mc in listMatCol)
			{
				var mc2 = mc.Clone();
				mc2.ClearItemsWithCeroValues();

				// Each group is padded to a fixed five rows.
				int numFilasMatColl = 5;

				int nrowsFaltantes = numFilasMatColl - mc2.Count;
				FichaBase.AddFilasExtras(mc2, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);
				mc2.SetAttribute("_TRUNCAR_TEXTO_", 22.ToString());

				grpText = Utility.GetEnumDescription(mc2.Grupo);
				var mc2x = dibujarItemCollection(G, grpText, "%", mc2, new PointF(rect_mat.Left, y), row_height, first_col, _blo_column_width, "G", false, fnt_dato, cols, null);

				// Only the horizontal position changes between groups; y stays under the header,
				// so all groups line up.
				rect_mat = new RectangleF(rect_mat.Right, rect_mat.Top, rect_mat.Width, rect_mat.Height);
			}


			// Dibujar acabados
			RectangleF rect_mat2 = new RectangleF(rect_mat.Left, rect.Top, w, row_height);
			Grid g1 = new Grid(rect_mat2);
			g1.PaddingLeft = 0.5f;
			g1.FillCell(G, XBrushes.LightGray, 0, 0);
			g1.DrawText(G, "ACABADO REVESTIMIENTOS", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			g1.DrawBorder(G, pen_3);

			List<MaterialCollection> listMatCol2 = _predio.Acabados;
			if (listMatCol2 == null)
				listMatCol2 = new List<MaterialCollection>();
			foreach (MaterialCollection mc in listMatCol2)
			{
				var mc2 = mc.Clone();
				mc2.ClearItemsWithCeroValues();

				int numFilasMatColl = 5;
				grpText = Utility.GetEnumDescription(mc2.Grupo);

				int nrowsFaltantes = numFilasMatColl - mc2.Count;
				FichaBase.AddFilasExtras(mc2, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);
				mc2.SetAttribute("_TRUNCAR_TEXTO_", 22.ToString());

				var mc2x = dibujarItemCollection(G, grpText, "%", mc2, new PointF(rect_mat.Left, y), row_height, first_col, _blo_column_width, "G", false, fnt_dato, cols, null);

				rect_mat = new RectangleF(rect_mat.Right, rect_mat.Top, rect_mat.Width, rect_mat.Height);
			}
		}

		/// <summary>
		/// Writes one line of control data at po: the control date when addcontrol is set, then the
		/// professional name, registration, phone and e-mail, each only when non-blank, joined with
		/// "; ". A missing control date prints "---". The line is not wrapped or clipped.
		/// </summary>
		protected void dibujarFechaControl(XGraphics g, PointF po, bool addcontrol)
		{
			List<string> datos = new List<string>();
			string valor;
			if (addcontrol)
			{
				valor = _predio.GetAttribute("FECHA_CONTROL") ?? "---";
				datos.Add("Fecha de Control= " + valor);
			}

			valor = _predio.GetAttribute("PROFESIONAL_1") ?? string.Empty;
			if (valor.Trim() != string.Empty)
				datos.Add(valor.Trim());

			valor = _predio.GetAttribute("NUMERO_REGISTRO_1") ?? string.Empty;
			if (valor.Trim() != string.Empty)
				datos.Add("Registro= " + valor.Trim());

			valor = _predio.GetAttribute("TELEFONO") ?? string.Empty;
			if (valor.Trim() != string.Empty)
				datos.Add("Teléfono= " + valor.Trim());

			valor = _predio.GetAttribute("E_MAIL") ?? string.Empty;
			if (valor.Trim() != string.Empty)
				datos.Add("Correo Electrónico= " + valor.Trim());

			g.DrawString(string.Join("; ", datos.ToArray()), fnt_tbl_encab, XBrushes.Black, XDrawUtil.Point2XPoint(po));
		}

		/// <summary>
		/// Draws the logo from a file path relative to the working directory when the file exists.
		/// Any exception while loading or drawing is written to the console, and the page carries
		/// on without the logo.
		/// </summary>
		protected void dibujarLogo(XGraphics G, RectangleF rlogo)
		{
			try
			{
				if (File.Exists("LogoIXBENOR.png"))
				{
					Image logo = Image.FromFile("LogoIXBENOR.png");
					RectangleF rDibujado;
					XDrawUtil.DibujarImagen(G, logo, rlogo, true, out rDibujado);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Puts the crest in a first column of width anchoColumnaEscudo and the institution title
		/// and two-line subtitle in the remaining width; strformat aligns only the title.
		/// </summary>
		protected void dibujarEscudoYEncabezado(XGraphics G, RectangleF recLimite, float anchoColumnaEscudo, XStringFormat strformat)
		{
			Grid g = new Grid(recLimite);
			g.AddColumns(new float[] { anchoColumnaEscudo });
			RectangleF rDibujado;
			RectangleF r = g.GetRectCell(0, 0);

			// Escudo
			if (_blancoynegro)
			{
				var escudoGris = Utility.MakeGrayscale3(Properties.Resources.EscudoTelmeVik);
				XDrawUtil.DibujarImagen(G, escudoGris, r, true, out rDibujado);
			}
			else
			{
				XDrawUtil.DibujarImagen(G, Properties.Resources.EscudoTelmeVik, r, true, out rDibujado);
			}

			// Titulo
			r = g.GetRectCell(1, 0);
			// The title band starts 4 mm below the cell top and is 2.5 mm tall; the 5 mm subtitle
			// band follows directly below it.
			r.Y += 4;
			r.Height = 2.5f;
			XFont fnt = new XFont("Arial", Utility.PtsToMM(6f), XFontStyleEx.Bold);
			XTextFormatter tf = new XTextFormatter(G);
			G.DrawString("ADMINISTRACIÓN CIUDAD EJEMPLO", fnt, XBrushes.Black, XDrawUtil.RectF2XRect(r), strformat);

			// Subtitulo
			r.Y = r.Bottom;
			r.Height = 5;
			fnt = new XFont("Arial", Utility.PtsToMM(4.8f), XFontStyleEx.Regular);
			string subtitulo = "SECRETARÍA MUNICIPAL DE PLANIFICACIÓN PARA EL DESARROLLO\r\nDIRECCIÓN DE ADMINISTRACIÓN TERRITORIAL Y CATASTRAL";
			// The subtitle is laid out through XTextFormatter, centred, so its embedded line break
			// gives two lines; the title is drawn with plain DrawString.
			tf.Alignment = XParagraphAlignment.Center;
			tf.DrawString(subtitulo, fnt, XBrushes.Black, XDrawUtil.RectF2XRect(r), XStringFormats.TopLeft);
		}

		/// <summary>
		/// Places the current page's photos in a ColumnasFoto by FilasFoto grid, each with a
		/// description strip two block rows tall under the image. Photos are taken in list order,
		/// and a page's slice starts at _currPage times the photos per page.
		/// </summary>
		protected void dibujarFotografias(XGraphics gx, RectangleF areaDibujo, XPen pborde, XPen plineas)
		{
			int fotosPorPagina = ColumnasFoto * FilasFoto;
			float altoDescripcion = _blo_row_height * 2;
			Grid g = new Grid(areaDibujo);
			g.DivideNColumns(ColumnasFoto);
			g.DivideNRows(FilasFoto);

			// With the default 2 by 3 grid each page takes 6 photos; page 1 covers indexes 6 to 11
			// and stops early at the end of the list.
			int inicio = _currPage * fotosPorPagina;
			int fin = inicio + fotosPorPagina;
			for (int i = inicio; i < fin && i < _predio.Fotos.Count; i++)
			{
				// Cells fill row by row: index 8 on page 1 is position 2, which is column 0, row
				// 1.
				int posicion = i % fotosPorPagina;
				int columna = posicion % ColumnasFoto;
				double fila = Math.Floor((double)posicion / ColumnasFoto);
				ItemFoto foto = _predio.Fotos[i];

				RectangleF rFoto = g.GetRectCell(columna, (int)fila);
				// Shrinks the cell by 1 mm on each side, then takes the description strip off the
				// bottom.
				rFoto.Inflate(-1, -1);
				rFoto.Height -= altoDescripcion;
				RectangleF rDesc = new RectangleF(rFoto.X, rFoto.Bottom, rFoto.Width, altoDescripcion);

				// A photo with no data still gets its description drawn.
				if (foto.Data != null)
				{
					MemoryStream ms = new MemoryStream(foto.Data);
					Image img = Image.FromStream(ms);
					Bitmap bmp;
					if (_blancoynegro)
					{
						// The decoded image is cast to Bitmap for MakeGrayscale3 and then
						// disposed, so only the gray copy is drawn.
						bmp = Utility.MakeGrayscale3(img as Bitmap);
						img.Dispose();
					}
					else
					{
						bmp = img as Bitmap;
					}

					ItemFoto.RotarImagen(bmp, foto.Rotacion);
					if (_brilloFotos > 0)
						bmp = Utility.AdjustBrightness(bmp, _brilloFotos);

					RectangleF rDibujado;
					XDrawUtil.DibujarImagen(gx, bmp, rFoto, true, out rDibujado);
					bmp.Dispose();
				}

				gx.DrawString(foto.Descripcion, fnt_tbl_encab, XBrushes.Black, XDrawUtil.RectF2XRect(rDesc), f_left_top);
			}

			// Grid lines and border are optional; a null pen skips them.
			if (plineas != null)
			{
				g.DrawHLines(gx, plineas);
				g.DrawVLines(gx, plineas);
			}

			if (pborde != null)
			{
				g.DrawBorder(gx, pborde);
			}
		}
		#endregion

		#region Utilitarios de columnas

		/// <summary>
		/// Returns how many block columns the current page draws under _modobloque; a mode not
		/// listed gives 0.
		/// </summary>
		protected int getNroBloquesActual()
		{
			int nbloques = 0;
			switch (_modobloque)
			{
				case ModoImpresionBloque.TOTAL:
					nbloques = _predio.NumeroBloques;
					break;
				case ModoImpresionBloque.FIJO:
					nbloques = MAX_BLOQUES_PAGINA;
					break;
				case ModoImpresionBloque.NORMAL:
					nbloques = getRestoBloques();
					break;
			}
			return nbloques;
		}

		/// <summary>
		/// Blocks on the current page in NORMAL mode: full pages get MAX_BLOQUES_PAGINA and the
		/// last page gets the remainder. With 7 blocks, page 0 gives 5 and page 1 gives 7 % 5 = 2;
		/// with 10 blocks, page 1 gives 5 because its last index reaches exactly 10.
		/// </summary>
		private int getRestoBloques()
		{
			int ultimo = _currPage * MAX_BLOQUES_PAGINA + MAX_BLOQUES_PAGINA;
			int resto = ultimo <= _predio.NumeroBloques ? MAX_BLOQUES_PAGINA : _predio.NumeroBloques % MAX_BLOQUES_PAGINA;
			return resto;
		}

		/// <summary>
		/// Extra header columns for the item tables: AP and AC for matrix records with manual
		/// proration, UNIDAD for units, and null for every other case.
		/// </summary>
		protected List<string> getColumnsHeader()
		{
			List<string> cols = null;
			if (_predio.TipoRegistro == TipoRegistroPredio.MatrizPH && _predio.Prorrateo == ModoProrrateoMPH.Manual)
			{
				cols = new List<string>() { "AP", "AC" };
			}
			else if (_predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal)
			{
				cols = new List<string>() { "UNIDAD" };
			}
			return cols;
		}

		/// <summary>
		/// Fills a Config with the row height, description width, block-column width, header
		/// suffix, data format and font, then has XDrawUtil draw the collection at pt for the
		/// current page's columns. It returns the drawn grid so callers can place the next table at
		/// its bottom.
		/// </summary>
		protected Grid dibujarItemCollection(XGraphics G, string Description, string sufix, ItemsCollection itmColl, PointF pt, float rowheight, float firtColWidth, float columsWidth, string formato, bool fillHeader, XFont fnt_data, List<string> cols, Dictionary<string, string> abrevs)
		{
			Grid resultado;
			Config c = Config.GetXConfig();
			c.AlturaFilas = rowheight;
			c.AnchoColDesc = firtColWidth;
			c.AnchoColumnas = columsWidth;
			c.SufijoEncab = sufix;
			c.FormatoDato = formato;
			// Header shading is a fixed light gray when fillHeader is set and none otherwise.
			c.ColorRellenoEncab = fillHeader ? "#CDCDCD" : null;
			// Config holds GDI fonts (mm sizes); XDrawUtil turns them back into XFont.
			c.FuenteDato = new Font(fnt_data.FontFamily.Name, (float)fnt_data.Size, GraphicsUnit.World);
			c.TacharDatosNulos = TacharFilasVacias;

			int nbloques = getNroBloquesActual();
			List<int> columnas = getColumnasDraw(itmColl);
			XDrawUtil.DibujarItemCollection(G, itmColl, pt, nbloques, columnas, c, out resultado, Description, cols, abrevs);
			return resultado;
		}

		/// <summary>
		/// Lists the block indexes the current page shows: it starts at the page's first block and
		/// stops at the collection's NumeroBloques or after nbloques entries. With 7 blocks in
		/// NORMAL mode, page 1 starts at 5 with 2 columns and returns 5 and 6.
		/// </summary>
		protected List<int> getColumnasDraw(ItemsCollection col)
		{
			List<int> columnas = new List<int>();
			int nbloques = getNroBloquesActual();
			// The start index is the page times the columns per page, or times MAX_BLOQUES_PAGINA in
			// NORMAL mode, where the last page holds fewer columns than the pages before it.
			int inicio = _currPage * (_modobloque == ModoImpresionBloque.NORMAL ? MAX_BLOQUES_PAGINA : nbloques);
			for (int i = inicio; i < col.NumeroBloques; i++)
			{
				columnas.Add(i);
				if (columnas.Count >= nbloques)
					break;
			}
			return columnas;
		}

		/// <summary>
		/// Returns tab positions for the owner columns; tipoFicha 2 and 3 select other defaults.
		/// Name widths of owners not documented by RUC or NIT are measured against minimums of 22,
		/// 22 and 17 mm. When any maximum exceeds its limit, the second and third tabs are
		/// recomputed so the gaps share what is left of 117 mm evenly.
		/// </summary>
		protected float[] adjustTabsPropietariosFichaCatastral(XGraphics g, int tipoFicha)
		{
			float[] tabs = new float[] { 34f, 68f, 104f, 138f, 148f, 158f };
			if (tipoFicha == 2)
			{
				tabs = new float[] { 39f, 68f, 104f, 130f, 140f, 150f };
			}
			if (tipoFicha == 3)
			{
				tabs = new float[] { 34f, 68f, 104f, 131f, 141f, 152f };
			}

			float maxPaterno = 22f;
			float maxMaterno = 22f;
			float maxNombres = 17f;
			XSize dim;
			foreach (Propietario p in _predio.Propietarios)
			{
				if (p.TipoDocumento == TipoDocumentoIdentidad.RUC || p.TipoDocumento == TipoDocumentoIdentidad.NIT)
					continue;

				dim = g.MeasureString(p.Paterno.Trim(), fnt_dato);
				maxPaterno = Math.Max((float)dim.Width, maxPaterno);
				dim = g.MeasureString(p.Materno.Trim(), fnt_dato);
				maxMaterno = Math.Max((float)dim.Width, maxMaterno);
				dim = g.MeasureString(p.Nombres.Trim(), fnt_dato);
				maxNombres = Math.Max((float)dim.Width, maxNombres);
			}

			if (maxPaterno > 38f || maxMaterno > 42f || maxNombres > 37f)
			{
				// Example: widest names of 40, 30 and 20 mm leave (117 - 90) / 3 = 9 mm per gap,
				// so with the default tabs tabs[1] = 34 + 40 + 9 = 83 and tabs[2] = 83 + 30 + 9 =
				// 122.
				float espacio = (117f - (maxPaterno + maxMaterno + maxNombres)) / 3f;
				tabs[1] = tabs[0] + maxPaterno + espacio;
				tabs[2] = tabs[1] + maxMaterno + espacio;
			}
			return tabs;
		}

		/// <summary>
		/// Returns a list in the order of listBaseMatColl. For each group it adds a clone of the
		/// first collection in listToJoin with the same Grupo; when there is none, it adds the base
		/// collection itself after MarcarItemsCollection.
		/// </summary>
		protected List<MaterialCollection> mergeMatCollection(List<MaterialCollection> listBaseMatColl, List<MaterialCollection> listToJoin)
		{
			List<MaterialCollection> resultado = new List<MaterialCollection>();
			foreach (MaterialCollection baseColl in listBaseMatColl)
			{
				MaterialCollection encontrado = null;
				if (_predio.ObraGruesa != null)
				{
					foreach (MaterialCollection mc in listToJoin)
					{
						if (mc.Grupo == baseColl.Grupo)
						{
							encontrado = mc;
							break;
						}
					}
				}

				if (encontrado != null)
				{
					resultado.Add(encontrado.Clone());
				}
				else
				{
					// The base collection object is passed to MarcarItemsCollection and then added
					// as is, not a clone.
					FichaBase.MarcarItemsCollection(baseColl);
					resultado.Add(baseColl);
				}
			}
			return resultado;
		}

		#endregion

		#region Dibujo de mapa y terreno

		/// <summary>
		/// Draws a north symbol centred in rect: a circle four block rows across (12.4 mm by
		/// default), a black arrow from the centre to 1 mm past the top, and cross lines reaching 1
		/// mm beyond the circle, with a white N over the arrow.
		/// </summary>
		protected void dibujarNorte(XGraphics G, RectangleF rect)
		{
			float diametro = 4f * _blo_row_height;
			float cx = rect.Left + rect.Width * 0.5f;
			float cy = rect.Top + rect.Height * 0.5f;
			// The rectangle is built at the centre point and then shifted back by half the
			// diameter, so the circle ends up centred.
			RectangleF rCirculo = new RectangleF(cx, cy, diametro, diametro);
			rCirculo.X -= diametro * 0.5f;
			rCirculo.Y -= diametro * 0.5f;
			G.DrawEllipse(pen_2, XDrawUtil.RectF2XRect(rCirculo));

			// Flecha
			XPoint[] flecha = new XPoint[]
			{
				new XPoint(cx - 1.25f, cy),
				new XPoint(cx, rCirculo.Top - 1f),
				new XPoint(cx + 1.25f, cy)
			};
			G.DrawPolygon(XBrushes.Black, flecha, XFillMode.Alternate);
			G.DrawLine(pen_2, cx, cy, cx, rCirculo.Bottom + 1f);
			G.DrawLine(pen_2, rCirculo.Left - 1f, cy, cx, cy);
			G.DrawLine(pen_2, rCirculo.Right + 1f, cy, cx, cy);
			G.DrawString("N", fnt_tbl_encab, XBrushes.White, cx - 0.95f, cy - 2.2f);
		}

		/// <summary>
		/// Draws one legend column per area type with a positive surface, each holding a hatched
		/// swatch rasterised to a bitmap and a description. Nothing is drawn when there is no
		/// record, no area list or no positive area.
		/// </summary>
		protected void dibujarLeyendaAreas(XGraphics G, RectangleF rect)
		{
			if (_predio == null)
				return;
			if (_predio.ListaAreas == null)
				return;

			// Solo las areas con superficie
			Dictionary<TipoAreaPredio, double> areas = new Dictionary<TipoAreaPredio, double>();
			foreach (TipoAreaPredio tipo in _predio.ListaAreas.Keys)
			{
				double sup = _predio.ListaAreas[tipo];
				if (sup > 0)
					areas.Add(tipo, sup);
			}
			if (areas.Count == 0)
				return;

			// The swatch is 1.3 block rows wide, 4.03 mm by default.
			float anchoMuestra = _blo_row_height * 1.3f;
			Grid g = new Grid(rect);
			g.DivideNColumns(areas.Count);
			int columna = 0;
			foreach (TipoAreaPredio tipo in areas.Keys)
			{
				Grid gItem = new Grid(g.GetRectCell(columna, 0));
				gItem.AddColumns(new float[] { anchoMuestra });
				RectangleF rMuestra = gItem.GetRectCell(0, 0);

				int dpi = ResolucionDPI;
				HatchBrush relleno = RellenoAreas2.ContainsKey(tipo) ? RellenoAreas2[tipo] : new HatchBrush(HatchStyle.Percent20, Color.DimGray, Color.Transparent);
				// Converts the swatch size from mm to pixels: 4.03 mm at 200 dpi is 4.03 / 25.4 *
				// 200 ≈ 31.7, which rounds to 32.
				int anchoPx = (int)Math.Round(rMuestra.Width / 25.4 * dpi);
				int altoPx = (int)Math.Round(rMuestra.Height / 25.4 * dpi);
				Bitmap bmp = new Bitmap(anchoPx, altoPx);
				bmp.SetResolution(dpi, dpi);
				Graphics gr = Graphics.FromImage(bmp);
				gr.Clear(Color.White);
				gr.SmoothingMode = SmoothingMode.AntiAlias;
				// Millimetre page units let the fill use the swatch's mm size directly, so it
				// covers the whole bitmap.
				gr.PageUnit = GraphicsUnit.Millimeter;
				gr.FillRectangle(relleno, 0f, 0f, rMuestra.Width, rMuestra.Height);
				gr.Dispose();

				RectangleF rDibujado;
				XDrawUtil.DibujarImagen(G, bmp, rMuestra, true, out rDibujado);
				gItem.DrawRight(G, pen_1, 0, 0);

				string desc = FichaBase.GetLeyendaAreasDescVal(_predio, tipo);
				gItem.DrawParagraph(G, desc, 1, 0, fnt_dato, XBrushes.Black, XParagraphAlignment.Left);
				columna++;
			}
			// Outer border with the medium pen, inner lines with the thin pen.
			g.DrawGrid(G, pen_2, pen_1);
		}

		/// <summary>
		/// Draws the survey section: a gray caption row, the map filling the middle, the scale text
		/// beside the caption, and an area legend at the bottom when any fill surface exists. The
		/// map is either rasterised whole or drawn as vectors over a rasterised texture layer.
		/// </summary>
		protected void dibujarMapa(XGraphics G, RectangleF rec)
		{
			float altoLeyenda = _blo_row_height * 1.3f;
			Grid g = new Grid(rec);
			g.AddRows(new float[] { _page_row_height });
			// Without fill surfaces only the caption row is added and the map takes all remaining
			// height; with them, the middle row leaves altoLeyenda at the bottom for the legend.
			if (FichaBase.SuperficieEnRellenos(_predio) > 0)
			{
				g.AddRows(new float[] { rec.Height - (_page_row_height + altoLeyenda) });
			}
			// Column 0 is 124 mm wide for the caption; the rest holds the scale text.
			g.AddColumns(new float[] { 124f });
			g.PaddingLeft = 1;
			g.FillCell(G, XBrushes.LightGray, 0, 0);
			g.DrawText(G, "LEVANTAMIENTO DEL PREDIO (Si es necesario adjuntar plano a escala adecuada)", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);

			// Norte
			RectangleF rNorte = new RectangleF(rec.Right - 26f, rec.Top + _page_row_height, 26f, _blo_row_height * 5f);
			dibujarNorte(G, rNorte);
			g.DrawRight(G, pen_2, 0, 0);

			Grid gMapa = g.GetGrid(0, 1, 2, 1);
			RectangleF rMapa = gMapa.GetRectCell(0, 0);
			// A null view leaves the map area empty and prints the scale label without a number.
			ViewBox vista = DrawUtil.GetVistaMapa(_predio, rMapa.Size, false);
			if (vista != null)
			{
				if (UseWindowsGraphicsToDrawMap)
				{
					Bitmap bmpMapa = DrawUtil.MapaToImage(_predio, rMapa.Width, rMapa.Height, ResolucionDPI, _omitirGrosor, _blancoynegro, false);
					RectangleF rDibujado;
					XDrawUtil.DibujarImagen(G, bmpMapa, rMapa, true, out rDibujado);
				}
				else
				{
					// Textures are painted with GDI+ onto a bitmap at ResolucionDPI and placed
					// first; the vector map is then drawn over them.
					if (_predio.TieneRellenos)
					{
						// Las texturas se dibujan como imagen
						int anchoPx = (int)Math.Round(rMapa.Width / 25.4 * ResolucionDPI);
						int altoPx = (int)Math.Round(rMapa.Height / 25.4 * ResolucionDPI);
						Bitmap bmp = new Bitmap(anchoPx, altoPx);
						bmp.SetResolution(ResolucionDPI, ResolucionDPI);
						Graphics gr = Graphics.FromImage(bmp);
						gr.ResetTransform();
						gr.Clear(Color.White);
						gr.PageUnit = GraphicsUnit.Millimeter;
						RectangleF rTexturas = new RectangleF(0f, 0f, rMapa.Width, rMapa.Height);
						DrawUtil.DibujarMapaTexturas(gr, _predio, rTexturas, vista, _omitirGrosor, _blancoynegro, SmoothingMode.AntiAlias, GraphicsUnit.Millimeter);
						RectangleF rDibujado;
						XDrawUtil.DibujarImagen(G, bmp, rMapa, true, out rDibujado);
						bmp.Dispose();
					}
					XDrawUtil.DibujarMapa(G, _predio, rMapa, vista, _omitirGrosor, _blancoynegro, XSmoothingMode.AntiAlias, false);
				}
			}

			string escala = "ESCALA: ";
			if (vista != null)
			{
				// The scale denominator is the view width over the box width converted from mm by
				// 0.001: a view 50 units wide in a 100 mm box gives 50 / 0.1 = 500, printed as
				// 1:500.
				double factor = vista.GetView().Width / (vista.Width * 0.001);
				escala = escala + "  1:" + factor.ToString(FichaBase.FormatoEscala);
			}
			g.DrawText(G, escala, 1, 0, fnt_tbl_encab, XBrushes.Black, f_left);

			if (FichaBase.SuperficieEnRellenos(_predio) > 0)
			{
				RectangleF rLeyenda = g.GetRectCell(0, 2, 2, 1);
				dibujarLeyendaAreas(G, rLeyenda);
			}

			g.DrawBottom(G, pen_2, 0, 0);
			g.DrawBottom(G, pen_2, 1, 0);
			g.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Draws land surfaces and terrain characteristics in ten equal rows: caption in row 0, the
		/// three surfaces in rows 1 to 6, a second caption in row 7 and the two slope lines in rows
		/// 8 and 9.
		/// </summary>
		protected void dibujarSupCaracTerreno(XGraphics G, RectangleF rect)
		{
			Grid g = new Grid(rect);
			g.DivideNRows(MAX_PLANTAS_PAGINA);
			g.PaddingLeft = 0.5f;
			g.FillCell(G, XBrushes.LightGray, 0, 0);
			g.DrawText(G, "SUPERFICIE DE TERRENO (m²)", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			g.DrawBottom(G, pen_3, 0, 0);

			// Superficies
			Grid gSup = g.GetGrid(0, 1, 1, 6);
			gSup.DivideNColumns(2);
			gSup.DivideNRows(3);
			gSup.PaddingTop = 1;
			gSup.DrawHLines(G, pen_1);
			gSup.DrawVLines(G, pen_1);
			gSup.DrawParagraph(G, "SUPERFICIE SEGÚN LEVANTAMIENTO", 0, 0, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
			gSup.DrawParagraph(G, "SUPERFICIE LEGAL", 0, 1, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
			gSup.DrawParagraph(G, "SUPERFICIE TOTAL CONSTRUIDA", 0, 2, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);

			// Corrected surfaces take priority when set; the legal surface shows 0 when it is
			// missing.
			double sup = _predio.SuperficieLevCorregida ?? _predio.SuperficieLevantamiento;
			gSup.DrawParagraph(G, sup.ToString(Formato) + " m²", 1, 0, fnt_dato_med, XBrushes.Black, XParagraphAlignment.Right);
			sup = _predio.SuperficieTestimonio ?? 0;
			gSup.DrawParagraph(G, sup.ToString(Formato) + " m²", 1, 1, fnt_dato_med, XBrushes.Black, XParagraphAlignment.Right);
			sup = _predio.SuperficieConstruidaCorregida ?? _predio.GetSupConstruida();
			gSup.DrawParagraph(G, sup.ToString(Formato) + " m²", 1, 2, fnt_dato_med, XBrushes.Black, XParagraphAlignment.Right);

			// Caracteristicas
			Grid gCab = g.GetGrid(0, 7);
			gCab.FillGrid(G, XBrushes.LightGray);
			gCab.DrawBorder(G, pen_3);
			gCab.DrawText(G, "CARACTERÍSTICAS DEL TERRENO", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);

			Grid gCarac = g.GetGrid(0, 8, 1, 2);
			gCarac.AddColumns(new float[] { 27f });
			gCarac.DivideNRows(2);
			gCarac.DrawVLines(G, pen_1);
			gCarac.DrawHLines(G, pen_1);
			gCarac.PaddingTop = 0.5f;
			gCarac.DrawParagraph(G, "PENDIENTE DE TERRENO", 0, 0, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
			PendienteTerreno pendiente = _predio.Pendiente;
			string texto = ((int)pendiente).ToString() + ". " + Utility.GetEnumDescription(pendiente);
			gCarac.DrawParagraph(G, texto, 1, 0, fnt_dato, XBrushes.Black, XParagraphAlignment.Left);
			gCarac.DrawParagraph(G, "PENDIENTE DE VÍA", 0, 1, fnt_tbl_encab, XBrushes.Black, XParagraphAlignment.Left);
			PendienteVia pendienteVia = _predio.PendienteDeVia;
			// A road slope at the enum's default value prints empty, while the terrain slope is
			// printed with its number and description in every case.
			texto = pendienteVia != default(PendienteVia) ? ((int)pendienteVia).ToString() + ". " + Utility.GetEnumDescription(pendienteVia) : "";
			gCarac.DrawParagraph(G, texto, 1, 1, fnt_dato, XBrushes.Black, XParagraphAlignment.Left);

			g.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Compact variant that shows only the terrain slope, in two equal rows.
		/// </summary>
		protected void dibujarCaracteristicasTerreno(XGraphics G, RectangleF rect)
		{
			Grid g = new Grid(rect);
			g.DivideNRows(2);

			Grid gCab = g.GetGrid(0, 0);
			gCab.FillGrid(G, XBrushes.LightGray);
			gCab.DrawBottom(G, pen_3);
			gCab.DrawText(G, "CARACTERÍSTICAS DEL TERRENO", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);

			Grid gDatos = g.GetGrid(0, 1);
			gDatos.PaddingRight = -2;
			gDatos.AddColumns(new float[] { 25f });
			gDatos.DrawVLines(G, pen_1);
			gDatos.PaddingTop = 0.5f;
			gDatos.DrawParagraph(G, "PENDIENTE DE TERRENO", 0, 0, fnt_tbl_encab, XBrushes.Black, xf_left);
			PendienteTerreno pendiente = _predio.Pendiente;
			string texto = ((int)pendiente).ToString() + ". " + Utility.GetEnumDescription(pendiente);
			gDatos.DrawParagraph(G, texto, 1, 0, fnt_dato, XBrushes.Black, xf_left);

			g.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Lists eight service flags as SI or NO, one per row under the caption, with an 8 mm value
		/// column.
		/// </summary>
		protected void dibujarServBasicos(XGraphics G, RectangleF rect)
		{
			Grid g = new Grid(rect);
			g.DivideNRows(9);
			g.PaddingLeft = 0.5f;
			g.FillCell(G, XBrushes.LightGray, 0, 0);
			g.DrawText(G, "SERVICIOS BÁSICOS", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			g.DrawBottom(G, pen_3, 0, 0);

			Grid gServicios = g.GetGrid(0, 1, 1, 8);
			gServicios.DivideNRows(8);
			gServicios.AddColumns(new float[] { rect.Width - 8f });
			// Each value is a single bit and is tested on its own: Servicios equal to 5 marks the
			// first and third services as SI.
			int[] servicios = new int[] { 1, 2, 4, 8, 16, 32, 64, 128 };
			for (int i = 0; i < servicios.Length; i++)
			{
				DispServicios servicio = (DispServicios)servicios[i];
				string desc = Utility.GetEnumDescription(servicio).ToUpper();
				string valor = (_predio.Servicios & servicio) == servicio ? "SI" : "NO";
				gServicios.DrawText(G, desc, 0, i, fnt_tbl_encab, XBrushes.Black, f_left);
				gServicios.DrawText(G, valor, 1, i, fnt_dato, XBrushes.Black, f_center);
			}
			gServicios.DrawHLines(G, pen_1);
			gServicios.DrawVLines(G, pen_1);
			g.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Same layout as dibujarServBasicos but with only the first six flags; the row count
		/// follows the array length.
		/// </summary>
		protected void dibujarServBasicosACM(XGraphics G, RectangleF rect)
		{
			int[] servicios = new int[] { 1, 2, 4, 8, 16, 32 };
			Grid g = new Grid(rect);
			g.DivideNRows(servicios.Length + 1);
			g.PaddingLeft = 0.5f;
			g.FillCell(G, XBrushes.LightGray, 0, 0);
			g.DrawText(G, "SERVICIOS BÁSICOS", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			g.DrawBottom(G, pen_3, 0, 0);

			Grid gServicios = g.GetGrid(0, 1, 1, servicios.Length);
			gServicios.DivideNRows(servicios.Length);
			gServicios.AddColumns(new float[] { rect.Width - 8f });
			for (int i = 0; i < servicios.Length; i++)
			{
				DispServicios servicio = (DispServicios)servicios[i];
				string desc = Utility.GetEnumDescription(servicio).ToUpper();
				string valor = (_predio.Servicios & servicio) == servicio ? "SI" : "NO";
				gServicios.DrawText(G, desc, 0, i, fnt_tbl_encab, XBrushes.Black, f_left);
				gServicios.DrawText(G, valor, 1, i, fnt_dato, XBrushes.Black, f_center);
			}
			gServicios.DrawHLines(G, pen_1);
			gServicios.DrawVLines(G, pen_1);
			g.DrawBorder(G, pen_3);
		}

		#endregion

		#region Dibujo de Bloques
		/// <summary>
		/// Draws the use table and, directly below it, the destination table. Both are padded to
		/// the row counts configured under USO and DESTINO, and their descriptions are truncated at
		/// 17 characters.
		/// </summary>
		protected void dibujarUsoDestino(XGraphics G, RectangleF rect, float h_fila)
		{
			_abrevs = FichaBase.GetAbrevsUsoDest();
			
			BloqueCollection newItmColl;

			// USOS
			newItmColl = _predio.Usos.Clone();
			// Truncar textos en Uso y Destino  a 17
			newItmColl.SetAttribute("_TRUNCAR_TEXTO_", 17.ToString());

			// ConfigFilas must contain USO. The padding is clamped at zero when the collection
			// already has more rows.
			int nrowsFaltantes = FichaBase.ConfigFilas["USO"] - newItmColl.Count;
			FichaBase.AddFilasExtras(newItmColl, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);

			// Verificar si se puede agregar las columnas de la pagina actual
			List<string> cols = getColumnsHeader();
			float first_col = rect.Width - getNroBloquesActual() * _blo_column_width;
			Grid lg = dibujarItemCollection(G, newItmColl.Descripcion, "%", newItmColl, rect.Location, h_fila, first_col, _blo_column_width, "G", true, fnt_dato,cols, null);
			// The destination table starts at the bottom of the use table's drawn grid.
			PointF pt = new PointF(rect.X, lg.Rectangle.Bottom);

			// DESTINOS
			newItmColl = _predio.Destinos.Clone();
			newItmColl.SetAttribute("_TRUNCAR_TEXTO_", 17.ToString());

			nrowsFaltantes = FichaBase.ConfigFilas["DESTINO"] - newItmColl.Count;
			FichaBase.AddFilasExtras(newItmColl, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);

			lg = dibujarItemCollection(G, newItmColl.Descripcion, "%", newItmColl, pt, h_fila, first_col, _blo_column_width, "G", true, fnt_dato, cols, null);
			_abrevs = null;
		}

		/// <summary>
		/// Draws only the use table, with the same padding and truncation as dibujarUsoDestino.
		/// </summary>
		protected void dibujarUsos(XGraphics G, RectangleF rect, float h_fila)
		{
			_abrevs = FichaBase.GetAbrevsUsoDest();

			BloqueCollection newItmColl = _predio.Usos.Clone();
			// Truncar textos en Uso a 17
			newItmColl.SetAttribute("_TRUNCAR_TEXTO_", 17.ToString());

			int nrowsFaltantes = FichaBase.ConfigFilas["USO"] - newItmColl.Count;
			FichaBase.AddFilasExtras(newItmColl, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);

			List<string> cols = getColumnsHeader();
			float first_col = rect.Width - getNroBloquesActual() * _blo_column_width;
			dibujarItemCollection(G, newItmColl.Descripcion, "%", newItmColl, rect.Location, h_fila, first_col, _blo_column_width, "G", true, fnt_dato, cols, null);
			_abrevs = null;
		}

		/// <summary>
		/// Draws only the destination table, padded to the DESTINO row count.
		/// </summary>
		protected void dibujarDestinos(XGraphics G, RectangleF rect, float h_fila)
		{
			_abrevs = FichaBase.GetAbrevsUsoDest();

			BloqueCollection newItmColl = _predio.Destinos.Clone();
			// Truncar textos en Destino a 17
			newItmColl.SetAttribute("_TRUNCAR_TEXTO_", 17.ToString());

			int nrowsFaltantes = FichaBase.ConfigFilas["DESTINO"] - newItmColl.Count;
			FichaBase.AddFilasExtras(newItmColl, nrowsFaltantes < 0 ? 0 : nrowsFaltantes);

			List<string> cols = getColumnsHeader();
			float first_col = rect.Width - getNroBloquesActual() * _blo_column_width;
			dibujarItemCollection(G, newItmColl.Descripcion, "%", newItmColl, rect.Location, h_fila, first_col, _blo_column_width, "G", true, fnt_dato, cols, null);
			_abrevs = null;
		}
		#endregion

		// Dibujar BD o EF
		protected void dibujarEstadoFisico(XGraphics G, RectangleF rect, float row_height)
		{
			// Draws the depreciation table and, below it, the physical-state table, with block
			// columns 1.2 mm wider than elsewhere; the state table uses the _X_ data format.
			PointF pt = rect.Location;
			BloqueCollection ef = _predio.Depreciacion.Clone();
			// With the default width the columns are 6.6 mm, and the description width is
			// recomputed from that.
			float ef_column_width = _blo_column_width + 1.2f;
			float first_col = rect.Width - getNroBloquesActual() * ef_column_width;

			// The second row's description is replaced only when it does not already contain
			// AMPLIACIÓN.
			if(ef != null && ef.Count > 1 && !ef[1].Descripcion.Contains("AMPLIACIÓN"))
			{
				// 2016-08-21: Poner en blanco "AMPLIACION"
				// Solo si existe la/las ampliaciones
				ef[1].SetAttribute("DESCRIPCION", "AÑO DE AMPLIACIÓN");
			}
			List<string> cols = getColumnsHeader();

			// Terreno and Ninguno records get their empty rows marked before drawing.
			bool marcarFilasVacias = _predio.TipoRegistro == TipoRegistroPredio.Terreno || _predio.TipoRegistro == TipoRegistroPredio.Ninguno;
			if (marcarFilasVacias)
				FichaBase.MarcarItemsCollection(ef);

			// Depreciation values use the G format, and this table's bottom becomes the start of
			// the state table.
			Grid lg = dibujarItemCollection(G, ef.Descripcion, "", ef, pt, row_height, first_col, ef_column_width, "G", true, fnt_dato,cols,null);

			pt = new PointF(pt.X, lg.Rectangle.Bottom);
			ef = _predio.EstadoFisico.Clone();

			if(marcarFilasVacias)
				FichaBase.MarcarItemsCollection(ef);

			lg = dibujarItemCollection(G, ef.Descripcion, "", ef, pt, row_height, first_col, ef_column_width, "_X_", true, fnt_dato,cols, null);
		}

		// Dibujar depreciacion (solo datos)
		protected void dibujarDepreciacion(XGraphics G, RectangleF rect, float row_height)
		{
			// Punto de dibujado
			PointF pt = rect.Location;
			// Same first step as dibujarEstadoFisico, but only the depreciation table is drawn.
			BloqueCollection ef = _predio.Depreciacion.Clone();
			float ef_column_width = _blo_column_width + 1.2f;
			float first_col = rect.Width - getNroBloquesActual() * ef_column_width;

			if (ef != null && ef.Count > 1 && !ef[1].Descripcion.Contains("AMPLIACIÓN"))
			{
				// 2016-08-21: Poner en blanco "AMPLIACION"
				// Solo si existe la/las ampliaciones
				ef[1].SetAttribute("DESCRIPCIÓN", "AÑO DE AMPLIACIÓN");
			}
			List<string> cols = getColumnsHeader();

			bool marcarFilasVacias = _predio.TipoRegistro == TipoRegistroPredio.Terreno || _predio.TipoRegistro == TipoRegistroPredio.Ninguno;
			if (marcarFilasVacias)
				FichaBase.MarcarItemsCollection(ef);

			Grid lg = dibujarItemCollection(G, ef.Descripcion, "", ef, pt, row_height,
				first_col, ef_column_width, "G", true, fnt_dato,cols, null);

		}

		/// <summary>
		/// Draws a gray caption row of height h_row and the supplied surface collection below it,
		/// with 8.2 mm block columns and FichaBase.FormatoNumero.
		/// </summary>
		protected void dibujarSuperficieConstruida(XGraphics G, RectangleF ubic, BloqueCollection sup_bloques, float h_row)
		{
			float ancho_columna = 8.2f;
			float w = ubic.Width - getNroBloquesActual() * ancho_columna;
			
			Grid gsupcons = new Grid(ubic);
			gsupcons.AddRows(new float[]{h_row});
			gsupcons.FillCell(G, XBrushes.LightGray, 0, 0);
			gsupcons.DrawCell(G, pen_3, 0, 0);
			gsupcons.DrawText(G, "SUPERFICIE CONSTRUIDA (m²)", 0, 0, fnt_tbl_encab, XBrushes.Black, f_center);
			
			List<string> cols = getColumnsHeader();
			RectangleF drawRect = gsupcons.GetRectCell(0, 1);
			dibujarItemCollection(G, sup_bloques.Descripcion, "", sup_bloques, drawRect.Location, h_row, w, ancho_columna,
				FichaBase.FormatoNumero, false, fnt_dato,cols,null);
		}

		/// <summary>
		/// Draws the matrix surface section in four rows: a caption, the per-floor table, a second
		/// caption and the prorated table.
		/// </summary>
		protected void dibujarSuperficieConstruidaMatriz(XGraphics G, RectangleF ubic, BloqueCollection tbl_sup_tabla, BloqueCollection tbl_prorrata)
		{
			float ancho_columna = 8.2f;
			float first_col = ubic.Width - getNroBloquesActual() * ancho_columna;

			float[] rows = new[] { 10.3f, 89.2f, 6.9f, 66.1f };
			
			// Campo matriz SUPERFICIES CONSTRUIDAS PRIVADAS Y COMUNES POR PLANTA
			Grid gsupriv = new Grid(ubic);
			gsupriv.DivideNRows(rows);
			
			Grid cabtotcons = gsupriv.GetGrid(0, 0);
			cabtotcons.FillGrid(G, XBrushes.LightGray);
			cabtotcons.DrawParagraph(G, "MATRIZ POR TABLA\nSUPERFICIES CONSTRUIDAS (m²)\nPRIVADAS Y COMUNES POR PLANTA", 
				0, 0, fnt_tbl_encab, XBrushes.Black, xf_center);
			
			List<string> cols = getColumnsHeader();
			RectangleF drawRect = gsupriv.GetRectCell( 0,1);
			// The row height splits the table cell among Count rows plus one header row: a cell 80
			// high with 7 rows gives 10 per row.
			float HERR = drawRect.Height / (tbl_sup_tabla.Count + 1);
			dibujarItemCollection(G, tbl_sup_tabla.Descripcion, "", tbl_sup_tabla, drawRect.Location, HERR, first_col, ancho_columna,
				FichaBase.FormatoNumero, false, fnt_dato_sm, cols, null);

			// tabla matriz prorrata
			Grid gprorrata = gsupriv.GetGrid(0, 2);
			gprorrata.FillGrid(G, XBrushes.LightGray);
			gprorrata.DrawParagraph(G, "MATRIZ A PRORRATA\nSUPERFICIES CONSTRUIDAS (m²)", 0,0, fnt_tbl_encab, XBrushes.Black, xf_center);
			
			drawRect = gsupriv.GetRectCell(0, 3);
			float h = drawRect.Height / (tbl_prorrata.Count + 1);
			
			List<string> cols_prorrata = new List<string>() { "PRIVADA", "COMÚN", "TOTAL" };
			Grid gx;
			Config c = Config.GetXConfig();
			c.AlturaFilas = h;
			// The prorated table's description column is twice first_col, and the remaining width
			// is split evenly across its NumeroBloques columns.
			c.AnchoColDesc = first_col * 2f;
			c.AnchoColumnas = (ubic.Width - c.AnchoColDesc)/tbl_prorrata.NumeroBloques;
			
			c.SufijoEncab = "";
			c.FormatoDato = FichaBase.FormatoNumero;
			c.ColorRellenoEncab = null;
			c.FuenteDato = new Font(fnt_dato_sm.FontFamily.Name, (float)fnt_dato_sm.Size, GraphicsUnit.World);
			c.TacharDatosNulos = TacharFilasVacias;
			
			int n = tbl_prorrata.NumeroBloques;
			// Columns 0, 1 and 2 are drawn in every case, captioned PRIVADA, COMÚN and TOTAL.
			List<int> listIndexes = new List<int>() { 0, 1, 2 };
			XDrawUtil.DibujarItemCollection(G, tbl_prorrata, drawRect.Location, n, listIndexes, c, out gx,
				tbl_prorrata.Descripcion, cols_prorrata, null);

			gsupriv.DrawGrid(G, pen_3, pen_2);
		}

		#endregion

		#region Dibujo de Página 2
		/// <summary>
		/// Draws the land-surface box: a caption row, then the survey and legal surfaces in a 2 by
		/// 2 grid.
		/// </summary>
		protected void dibujarSuperficieTerreno(XGraphics G, RectangleF rect)
		{
			Grid gSupPred = new Grid(rect);
			gSupPred.AddRows(new float[]{_page_row_height});
			gSupPred.PaddingLeft = 0.5f;

			Grid gsta = gSupPred.GetGrid(0, 0);
			gsta.FillCell(G, XBrushes.LightGray, 0, 0);
			gsta.DrawText(G, "SUPERFICIE DE TERRENO (m²)", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			gsta.DrawBottom(G, pen_3, 0, 0);

			Grid gSupPred2 = gSupPred.GetGrid(0, 1, 1, 1);
			gSupPred2.DivideNColumns(2);
			gSupPred2.DivideNRows(2);
			gSupPred2.PaddingTop = 1;
			gSupPred2.DrawHLines(G, pen_1);
			gSupPred2.DrawVLines(G, pen_1);

			gSupPred2.DrawParagraph(G, "SUPERFICIE SEGÚN LEVANTAMIENTO", 0, 0, fnt_tbl_encab, XBrushes.Black, xf_left);
			gSupPred2.DrawParagraph(G, "SUPERFICIE LEGAL", 0, 1, fnt_tbl_encab, XBrushes.Black, xf_left);

			var x = _predio.SuperficieLevCorregida ?? _predio.SuperficieLevantamiento;
			gSupPred2.DrawParagraph(G, x.ToString(Formato) + " m²", 1, 0, fnt_dato_med, XBrushes.Black, xf_right);
			x = _predio.SuperficieTestimonio ?? 0;
			gSupPred2.DrawParagraph(G, x.ToString(Formato) + " m²", 1, 1, fnt_dato_med, XBrushes.Black, xf_right);
			gSupPred.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Draws a single row with the total built surface, the label and value columns sized 6.3
		/// and 3.7.
		/// </summary>
		protected void dibujarSuperficieConstruidaTotal(XGraphics G, RectangleF rect)
		{
			Grid g2 = new Grid(rect);
			g2.DivideNColumns(new float[] { 6.3f, 3.7f });
			g2.PaddingLeft = 0.5f;
			g2.FillCell(G, XBrushes.LightGray, 0, 0);

			Grid gTextTotal = g2.GetGrid(0, 0);
			gTextTotal.PaddingRight = -2;
			gTextTotal.DrawParagraph(G, "SUPERFICIE TOTAL CONSTRUIDA", 0, 0, fnt_tbl_encab, XBrushes.Black, xf_left);
			
			// The corrected built surface, when set, wins over the value from GetSupConstruida.
			var x = _predio.SuperficieConstruidaCorregida ?? _predio.GetSupConstruida();
			g2.DrawParagraph(G, x.ToString(Formato) + " m²", 1, 0, fnt_dato, XBrushes.Black, xf_right);
			g2.DrawVLines(G, pen_1);
			g2.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Matrix variant that shows the survey surface and the total built surface under one
		/// caption.
		/// </summary>
		protected void dibujarSuperficieMatriz(XGraphics G, RectangleF rect)
		{
			Grid gSup = new Grid(rect);
			gSup.AddRows(new float[] { _page_row_height });
			gSup.PaddingLeft = 0.5f;

			Grid gCab = gSup.GetGrid(0, 0);
			gCab.FillCell(G, XBrushes.LightGray, 0, 0);
			gCab.DrawText(G, "SUPERFICIE DE TERRENO (m²)", 0, 0, fnt_tbl_encab, XBrushes.Black, f_left);
			gCab.DrawBottom(G, pen_3, 0, 0);

			Grid gDatos = gSup.GetGrid(0, 1, 1, 1);
			gDatos.DivideNColumns(2);
			gDatos.DivideNRows(2);
			gDatos.PaddingTop = 1;
			gDatos.FillCell(G, XBrushes.LightGray, 0, 1);
			gDatos.DrawParagraph(G, "SUPERFICIE SEGÚN LEVANTAMIENTO", 0, 0, fnt_tbl_encab, XBrushes.Black, xf_left);
			gDatos.DrawParagraph(G, "SUPERFICIE TOTAL CONSTRUIDA", 0, 1, fnt_tbl_encab, XBrushes.Black, xf_left);

			var x = _predio.SuperficieLevCorregida ?? _predio.SuperficieLevantamiento;
			gDatos.DrawParagraph(G, x.ToString(Formato) + " m²", 1, 0, fnt_dato_med, XBrushes.Black, xf_right);
			x = _predio.SuperficieConstruidaCorregida ?? _predio.GetSupConstruida();
			gDatos.DrawParagraph(G, x.ToString(Formato) + " m²", 1, 1, fnt_dato_med, XBrushes.Black, xf_right);

			gDatos.DrawTop(G, pen_2);
			gDatos.DrawHLines(G, pen_2);
			gDatos.DrawVLines(G, pen_1);
			gSup.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Draws the observations box with its bottom-left corner at ubic, growing upward to fit
		/// the text, plus a 30 mm right column holding date and page. box returns the drawn
		/// rectangle so callers can place content above it.
		/// </summary>
		protected void dibujarObservaciones(XGraphics G, PointF ubic, float wdt, out RectangleF box, int seccion)
		{
			float x = ubic.X;
			float y = ubic.Y;

			// Formatear los datos
			StringBuilder sbObs = new StringBuilder();
			sbObs.AppendLine("OBSERVACIONES:");
			if (_predio.ListaObservaciones != null)
			{
				foreach (ItemObservacion obs in _predio.ListaObservaciones)
				{
					// la seccion 0 incluye todas las observaciones
					if (obs.Seccion == seccion || seccion == 0)
						sbObs.AppendLine("- " + obs.Observacion);
				}
			}

			float anchoTexto = wdt - 30f;
			// Trailing newline characters are trimmed so the last AppendLine does not add an empty
			// line to the measured height.
			string txtObs = sbObs.ToString().TrimEnd(Environment.NewLine.ToCharArray());
			XSize dimObs = G.MeasureString(txtObs, fnt_tbl_encab, f_left_top);
			float hgt = _blo_row_height * 3f;
			// The height is the measured text height, but at least three block rows (9.3 mm by
			// default).
			hgt = dimObs.Height < hgt ? hgt : (float)dimObs.Height;

			// The rectangle extends upward from ubic.Y.
			RectangleF rObs = new RectangleF(x, y - hgt, wdt, hgt);
			Grid gx = new Grid(rObs);
			gx.AddColumns(new float[] { anchoTexto });

			// Dibujar observaciones
			RectangleF rTextObs = gx.GetRectCell(0, 0);
			G.DrawString(txtObs, fnt_tbl_encab, XBrushes.Black, XDrawUtil.RectF2XRect(rTextObs), f_left_top);
			gx.DrawVLines(G, pen_2);

			// Dibujar fecha y pag.
			gx.AddRows(new float[] { hgt * 0.5f });

			// Fecha
			RectangleF rectL = gx.GetRectCell(1, 0, 1, 1);
			G.DrawString("FECHA", fnt_tbl_encab, XBrushes.Black, new XPoint(rectL.X + 0.5f, rectL.Y + 0.5f));
			rectL.X += 5;
			rectL.Width -= 5;
			// The date prints as day/abbreviated month/year in upper case, with month names from
			// the current culture.
			G.DrawString(_predio.FechaRegistro.ToString("dd/MMM/yyyy").ToUpper(), fnt_dato, XBrushes.Black, XDrawUtil.RectF2XRect(rectL), f_center);

			// Página
			RectangleF rectP = gx.GetRectCell(1, 1, 1, 1);
			G.DrawString("PÁGINA", fnt_tbl_encab, XBrushes.Black, new XPoint(rectP.X + 0.5f, rectP.Y + 0.5f));
			rectP.X += 5;
			rectP.Width -= 5;
			G.DrawString((_currPage + 1).ToString() + " de " + _totalPages.ToString(), fnt_dato, XBrushes.Black, XDrawUtil.RectF2XRect(rectP), f_center);

			gx.DrawBorder(G, pen_3);
			box = rObs;
		}

		#endregion

		#region Miembros publicos abstract

		public abstract void SetPredio(PredioCatastro predio);
		public abstract void PrintToFile(string pdfpath, bool sobreescribir);

		/// <summary>
		/// True when a file already stands at pdfpath and overwriting is not asked, so nothing is
		/// written; with overwriting asked the existing file is deleted first.
		/// </summary>
		protected static bool conservarArchivo(string pdfpath, bool sobreescribir)
		{
			if (!File.Exists(pdfpath)) return false;
			if (sobreescribir) File.Delete(pdfpath);
			return !sobreescribir;
		}

		#endregion
		
		#region maximizar

		/// <summary>
		/// Shortcut for the black-brush case of the overload below.
		/// </summary>
		protected void dibujarTextoAjustado(XGraphics G, string texto, RectangleF recdelim, XFont fuente, XStringFormat fmttexto)
		{
			dibujarTextoAjustado(G, texto, recdelim, fuente, fmttexto, XBrushes.Black);
		}

		/// <summary>
		/// Delegates the drawing to XDrawUtil.DibujarTextoAjustado.
		/// </summary>
		protected void dibujarTextoAjustado(XGraphics G, string texto, RectangleF recdelim, XFont fuente, XStringFormat fmttexto, XBrush brocha)
		{
			XDrawUtil.DibujarTextoAjustado(G, texto, recdelim, fuente, fmttexto, brocha);
		}
		#endregion

		#region miembros privados
		// Ubicacion del Predio
		protected void dibujarUbicacionPredio(XGraphics G, PointF ubic, out RectangleF box)
		{
			// Draws the location header: a DIRECCION label and the zone on a 5 mm line, then the
			// street caption and the street name below it. box returns the area used.
			float x = ubic.X;
			float y = ubic.Y;
			float wdt = _width - 104;
			float hgt = 17; // 5 x 12.7

			// -- ENCABEZADO
			box = new RectangleF(x, y, wdt, hgt);

			// llenar el cuadrado ini superio izq
			G.DrawRectangle(XBrushes.LightGray, ubic.X, ubic.Y, 15, 5);
			Grid gt = new Grid(new RectangleF(x, y, wdt, 5));
			gt.AddColumns(new float[] { 15, 52f });
			
			// A missing address is replaced by an empty one, so its fields can be read without
			// null checks.
			DireccionPredio dir = _predio.Direccion ?? new DireccionPredio();
			RectangleF drawRect = gt.GetRectCell(0, 0);
			G.DrawString("DIRECCION", fnt_tbl_encab, XBrushes.Black, XDrawUtil.RectF2XRect(drawRect), f_left);
			G.DrawRectangle(pen_1, drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height);
			
			drawRect = gt.GetRectCell(1, 0);
			XDrawUtil.DibujarTextoAjustado(G, "ZONA: " + dir.Zona, drawRect, fnt_dato, f_center, XBrushes.Black);
			G.DrawRectangle(pen_1, drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height);

			// Ahora el texto de la direccion, la calle / Avenida / Pasaje
			string sDir = "CALLE / AVENIDA / PASAJE";
			gt.ClearTabs();
			gt.Rectangle = new RectangleF(x, y + 5, (float)wdt, 9f);
			gt.AddRows(new float[]{_blo_row_height});
			drawRect = gt.GetRectCell(0, 0);
			G.DrawString(sDir, fnt_tbl_encab, XBrushes.Black, XDrawUtil.RectF2XRect(drawRect), f_left);
			
			gt.AddColumns(new float[] { 74f, 6 });

			drawRect = gt.GetRectCell(0, 1);
			// The road type's description goes before the name unless the type is Ninguno.
			string valorDir = dir.TipologiaVia != TipoVia.Ninguno ? Utility.GetEnumDescription(dir.TipologiaVia).ToUpper() + " " + dir.NombreVia : dir.NombreVia;
			// Poner el nombre de la calle justificada a la izquierda
			if (G.MeasureString(valorDir, fnt_dato).Width > drawRect.Width)
			{
				// Dividir en 2 lineas
				var sFecha = G.MeasureString("LINEA 1" + Environment.NewLine + "LINEA 2" + Environment.NewLine, fnt_dato, XStringFormats.TopLeft);
				RectangleF myrect = new RectangleF(drawRect.Location, new SizeF(drawRect.Width - 6, (float)sFecha.Height));

				G.DrawString(valorDir, fnt_dato, XBrushes.Black, XDrawUtil.RectF2XRect(myrect), f_left_top);
			}
			else
			{
				G.DrawString(valorDir, fnt_dato, XBrushes.Black, XDrawUtil.RectF2XRect(drawRect), f_center);
			}

			box = new RectangleF(ubic.X, ubic.Y, wdt + 4, hgt);
			G.DrawRectangle(pen_3, box.X, box.Y, box.Width - 31, box.Height);
		}

		/// <summary>
		/// Dibujo de una tabla con los datos generales del predio
		/// </summary>
		protected void dibujarDatosGeneralesPredio(XGraphics G, RectangleF rec, XPen borde, XPen lineas)
		{
			// Lays out eight label/value pairs in four rows and two label/value column pairs, with
			// label columns as wide as the widest label.
			string[] etiquetas = new[] { "CÓDIGO CATASTRAL:", "NÚMERO INMUEBLE:", "ZONA:", "SECTOR:", "DIRECCIÓN:", 
				"NÚMERO PUERTA:", "EDIFICIO:", "BLOQUE:" };
			float wEtiquetas = 5;
			foreach (var sEtq in etiquetas)
				wEtiquetas = Math.Max((float)G.MeasureString(sEtq, fnt_dato).Width, wEtiquetas);

			// Each value column gets half of what the labels leave: 180 mm with 25 mm labels gives
			// 65 mm.
			float costado_parcial = (rec.Width - wEtiquetas * 2) / 2;

			Grid g1 = new Grid(rec);
			g1.AddColumns(new float[] { wEtiquetas, costado_parcial, wEtiquetas });
			g1.DivideNRows(4);
			
			// Titulos
			g1.DrawText(G, etiquetas[0], 0, 0, fnt_dato, XBrushes.Black, f_left);
			g1.DrawText(G, etiquetas[1], 0, 1, fnt_dato, XBrushes.Black, f_left);
			g1.DrawText(G, etiquetas[2], 0, 2, fnt_dato, XBrushes.Black, f_left);
			g1.DrawText(G, etiquetas[3], 0, 3, fnt_dato, XBrushes.Black, f_left);
			g1.DrawText(G, etiquetas[4], 2, 0, fnt_dato, XBrushes.Black, f_left);
			g1.DrawText(G, etiquetas[5], 2, 1, fnt_dato, XBrushes.Black, f_left);
			g1.DrawText(G, etiquetas[6], 2, 2, fnt_dato, XBrushes.Black, f_left);
			g1.DrawText(G, etiquetas[7], 2, 3, fnt_dato, XBrushes.Black, f_left);

			// Code parts are joined with hyphens.
			if(_predio.CodigoCatastral != null)
			{
				var a = _predio.CodigoCatastral.ToArrayString();
				g1.DrawText(G, string.Join("-", a), 1, 0, fnt_dato, XBrushes.Black, f_left);
			}

			if (!string.IsNullOrEmpty(_predio.NumeroInmueble))
				g1.DrawText(G, _predio.NumeroInmueble, 1, 1, fnt_dato, XBrushes.Black, f_left);

			DireccionPredio dir = _predio.Direccion;
			// Without an address only the code and the property number appear.
			if (dir != null)
			{
				if(!string.IsNullOrEmpty(dir.Zona))
					g1.DrawText(G, dir.Zona, 1, 2, fnt_dato, XBrushes.Black, f_left);
				
				g1.DrawText(G, dir.Sector, 1, 3, fnt_dato, XBrushes.Black, f_left);

				string ad = dir.TipologiaVia != TipoVia.Ninguno ? Utility.GetEnumDescription(dir.TipologiaVia).ToUpper() + " " + dir.NombreVia : dir.NombreVia;
				g1.DrawText(G, ad, 3, 0, fnt_dato, XBrushes.Black, f_left);
				g1.DrawText(G, dir.NumeroPuerta, 3, 1, fnt_dato, XBrushes.Black, f_left);
				g1.DrawText(G, dir.Edificio, 3, 2, fnt_dato, XBrushes.Black, f_left);
				g1.DrawText(G, dir.Bloque, 3, 3, fnt_dato, XBrushes.Black, f_left);
			}
			
			g1.DrawGrid(G, borde, lineas);
		}

		/// <summary>
		/// Draws the form footer: the declaration note across a 6.5 mm row, then signature cells
		/// and a date/page cell below it.
		/// </summary>
		protected void dibujarPieFormulario(XGraphics G, RectangleF rect)
		{
			Grid g1 = new Grid(rect);
			g1.AddRows(new float[]{6.5f});
			g1.PaddingLeft = 1;
			g1.PaddingBottom = -1;
			g1.PaddingRight = 1;
			string notadj = RenlaRio.Properties.Resources.TextoDeclaracionJurada;
			// Splitting on carriage return and line feed as separate characters leaves an empty
			// piece between them. Empty pieces are dropped and the rest are joined with spaces
			// into one paragraph.
			string[] aDeclaracion = notadj.Split("\r\n".ToCharArray());
			StringBuilder sb = new StringBuilder();
			sb.Append("NOTA: ");
			foreach (var item in aDeclaracion)
			{
				sb.Append((item != "") ? item + " " : "");
			}
			g1.DrawParagraph(G, sb.ToString(), 0, 0, fnt_itm_desc, XBrushes.Black, XParagraphAlignment.Justify);
			
			g1.DrawBottom(G, pen_3, 0, 0);

			// Ahora insertar los datos de los funcionarios
			Grid gFirmas = new Grid(g1.GetRectCell(0, 1));
			// Three 54 mm columns hold the supervisor/processor, professional and applicant
			// signatures; the remainder, addressed as column 3, holds date and page.
			gFirmas.AddColumns(new float[] { 54f, 54f, 54f });

			// Primera columna
			Grid gSuper = gFirmas.GetGrid(0, 0);
			gSuper.DivideNRows(2);
			gSuper.DrawText(G, "Supervisor de Registro Catastral:", 0, 0, fnt_dato_ref, XBrushes.Black, f_left_top);
			gSuper.DrawText(G, "Procesador Catastral:", 0, 1, fnt_dato_ref, XBrushes.Black, f_left_top);
			gSuper.DrawHLines(G, pen_1);
			
			Grid gFirmaProf = gFirmas.GetGrid(1, 0);
			// Signature captions go in a 3 mm bottom row, which leaves the space above them for
			// the signature.
			gFirmaProf.AddRows(new float[] { gFirmaProf.Rectangle.Height - 3 });
			gFirmaProf.DrawText(G, "Firma Profesional", 0, 1, fnt_dato_ref, XBrushes.Black, XStringFormats.BottomCenter);

			Grid gFirmaProp = gFirmas.GetGrid(2,0);
			gFirmaProp.AddRows(new float[] { gFirmaProp.Rectangle.Height - 3 });
			gFirmaProp.DrawText(G, "Firma Solicitante", 0, 1, fnt_dato_ref, XBrushes.Black, XStringFormats.BottomCenter);

			Grid gFecha = gFirmas.GetGrid(3, 0);
			gFecha.PaddingTop = 0.5f;
			gFecha.PaddingLeft = 0.5f;
			gFecha.DivideNRows(2);
			gFecha.DrawText(G, "FECHA:", 0, 0, fnt_dato_ref, XBrushes.Black, f_left_top);
			gFecha.DrawText(G, _predio.FechaRegistro.ToString("dd/MM/yyyy"), 0, 0, fnt_dato, XBrushes.Black, f_center);
			gFecha.DrawText(G, "PÁGINA:", 0, 1, fnt_dato_ref, XBrushes.Black, f_left_top);
			// Page numbers print one-based: _currPage 0 of 3 pages reads 1 de 3.
			string sPag = String.Format("{0} de {1}", _currPage + 1, _totalPages);
			gFecha.DrawText(G, sPag, 0, 1, fnt_dato, XBrushes.Black, f_center);
			gFecha.DrawHLines(G, pen_1);

			gFirmas.DrawVLines(G, pen_2);
			g1.DrawBorder(G, pen_3);
		}

		/// <summary>
		/// Alternate footer: a 12 mm band with the declaration (168 mm) and date/page (32 mm), then
		/// four equal signature columns whose captions sit in the lower of two rows sized 15 and 4.
		/// </summary>
		protected void dibujarPieFormularioACM(XGraphics G, RectangleF rect)
		{
			const float hgt_firma = 12;
			const float wdt_notaDJ = 168;
			const float wdt_pagina = 32;

			// Dimensiones del boxLayout
			Grid g1 = new Grid(rect);
			g1.AddRows(new float[] { hgt_firma });
			g1.PaddingLeft = 1;
			g1.PaddingBottom = -1;

			// pie con la declaración y la pagina
			Grid gPie = g1.GetGrid(0, 0);
			gPie.AddColumns(new float[] { wdt_notaDJ, wdt_pagina });
			gPie.PaddingRight = -2;
			gPie.PaddingLeft = 0.5f;

			string notadj = RenlaRio.Properties.Resources.TextoDeclaracionJuradaACM;
			XFont fnt = new XFont(FontFamily.GenericSansSerif.Name, Utility.PtsToMM(5.3f));
			gPie.DrawParagraph(G, notadj, 0, 0, fnt, XBrushes.Black, xf_left);
			g1.DrawHLines(G, pen_2);
			
			// info de pagina
			Grid gPag = gPie.GetGrid(1, 0);
			gPag.PaddingTop = 0.5f;
			gPag.PaddingLeft = 1;
			gPag.PaddingRight = 0;
			
			gPag.DivideNRows(2);
			gPag.DrawText(G, "FECHA:", 0, 0, fnt_dato_ref, XBrushes.Black, f_left_top);
			gPag.DrawText(G, _predio.FechaRegistro.ToString("dd/MM/yyyy"), 0, 0, fnt_dato, XBrushes.Black, f_center);
			gPag.DrawText(G, "PÁGINA:", 0, 1, fnt_dato_ref, XBrushes.Black, f_left_top);
			string sPag = String.Format("{0} de {1}", _currPage + 1, _totalPages);
			gPag.DrawText(G, sPag, 0, 1, fnt_dato, XBrushes.Black, f_center);
			gPag.DrawHLines(G, pen_1);
			gPag.DrawLeft(G, pen_2);
			
			// firmas
			Grid gFirmas = new Grid(g1.GetRectCell(0, 1));
			gFirmas.DivideNColumns(4);
			gFirmas.DivideNRows(new float[] { 15, 4 });
			gFirmas.DrawText(G, "Supervisor de Registro Catastral", 0, 1, fnt_dato_ref, XBrushes.Black, f_center);
			gFirmas.DrawText(G, "Procesador Catastral", 1, 1, fnt_dato_ref, XBrushes.Black, f_center);
			gFirmas.DrawText(G, "Firma Profesional", 2, 1, fnt_dato_ref, XBrushes.Black, f_center);
			gFirmas.DrawText(G, "Firma Solicitante", 3, 1, fnt_dato_ref, XBrushes.Black, f_center);
			gFirmas.DrawVLines(G, pen_1);

			g1.DrawBorder(G, pen_3);
		}
		#endregion
	}
}
