/*
 * Prints the cadastral record sheet of one parcel as a paged PrintDocument, with every measure in
 * millimetres. The static factories choose a concrete sheet class from the parcel's record type
 * and hand the parcel over through SetPredio. UpdateNumPages then fixes the page count.
 * OnBeginPrint rewinds to the first page and checks the paper size. OnPrintPage switches the page
 * unit to millimetres, skips pages outside the printer's range and calls the subclass's
 * DibujarPagina for the current zero-based page. The protected dibujar helpers each lay out one
 * section of the sheet with Grid cells. They share the fonts, pens and string formats built here.
 * The block-table helpers read _currPage and _modobloque to decide which block columns belong on
 * the page being drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIVINO.Catastro.Datos;
using System.Drawing;
using System.Drawing.Printing;
using BRIVINO.Catastro.Geometria;
using RenlaRio.Properties;
using System.Drawing.Drawing2D;
using System.IO;
using System.Globalization;

namespace RenlaRio
{
    /// <summary>
    /// Concrete sheets override SetPredio and DibujarPagina. Most helpers below read _predio
    /// without a null check, so a parcel must be set before any drawing; only getNumeroDePaginas
    /// guards against a missing parcel.
    /// </summary>
    public abstract class FichaBase : PrintDocument
    {
        /// <summary>
        /// Block columns per page. getNumeroDePaginas divides the block count by it,
        /// getRestoBloques and getColumnasDraw step through blocks in chunks of it, and FIJO mode
        /// always reserves this many columns. For example, 12 blocks span pages of 5, 5 and 2.
        /// </summary>
        public const int MAX_BLOQUES_PAGINA = 5;
        /// <summary>
        /// dibujarSupCaracTerreno splits its area into exactly this many equal rows and addresses
        /// rows 0 to 9 by index, so changing it moves every row there.
        /// </summary>
        public const int MAX_PLANTAS_PAGINA = 10;
        /// <summary>
        /// getNumeroDePaginas divides a fixed count of 2 registry rows by this value, so with 2
        /// that term always contributes exactly one page.
        /// </summary>
        public const int MAX_DERECHOPROP_PAGINA = 2;
        public const int MAX_USOS_PAGINA = 5;

        /// <summary>
        /// Stored as the string attribute _TRUNCAR_TEXTO_ on cloned use and destination collections
        /// before they are drawn, so their descriptions are cut to this length.
        /// </summary>
        public const int TRUNC_TEXTO_USOS = 17;
        /// <summary>
        /// The same truncation attribute, set on each cloned material collection before it is
        /// drawn.
        /// </summary>
        public const int TRUNC_TEXTO_MATERIAL = 22;

        /// <summary>
        /// Attribute key that marks a row as padding or as a row with no real data.
        /// MarcarItemBloques sets it to "SI" on blank filler rows, and whole collections get it for
        /// Terreno and Ninguno records.
        /// </summary>
        protected const string KEY_FILA_EXTRA = "_FILA_EXTRA_";

        #region Parametros para impresion de lista de datos de Predio

        /// <summary>
        /// Two-decimal format for surface tables and the area legend. For example, 1234.5 prints as
        /// 1,234.50.
        /// </summary>
        public static string FormatoNumero = "#,##0.00";
        public static string FormatoPorcentaje = "#,##0.##";
        /// <summary>
        /// The PH variants keep between two and six decimals. For example, 12.3456789 prints as
        /// 12.345679 with FormatoNumeroPH.
        /// </summary>
        public static string FormatoNumeroPH = "#,##0.00####";
        public static string FormatoPorcentajePH = "#,##0.00###";
        /// <summary>
        /// Format of the denominator in the map scale label. For example, 500.04 prints as 500.
        /// </summary>
        public static string FormatoEscala = "#,##0.#";
        public static string FormatoFecha = "dd/MM/yyyy";

        /// <summary>
        /// Invariant number format used by GetLeyendaAreasDescVal, so the legend always uses a
        /// point as the decimal separator whatever the machine culture is.
        /// </summary>
        public static NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// Minimum row count per table group. Material groups are looked up by the description of
        /// their Grupo enum, and the use and destination tables by "USO" and "DESTINO". Shorter
        /// collections are padded with marked blank rows up to this count. Keys must match those
        /// descriptions exactly, or GetNroFilasMatCol returns 0 and no padding happens.
        /// </summary>
        public static Dictionary<string, int> ConfigFilas = new Dictionary<string, int>() { 
            {"PISOS",        7}, 
            {"CIELOS",       4}, 
            {"MUROS INTERIORES", 6}, 
            {"FACHADAS",         6},
            {"PUERTAS",      4}, 
            {"VENTANAS",     4}, 
            {"USO",          4}, 
            {"DESTINO",      4}, 
            {"SUPERFICIES", 10}, 
            {"ESTRUCTURA",   5}, 
            {"MUROS",        5}, 
            {"CUBIERTA",     5} };

        #endregion

        #region Atributos, Inicializacion

        /// <summary>
        /// Parcel being printed; assigned by the subclass in SetPredio. While it is null,
        /// getNumeroDePaginas returns 0.
        /// </summary>
        protected PredioCatastro _predio;
        /// <summary>
        /// All four formats are rebuilt by iniciarParametros. f_left only centres vertically and
        /// keeps the default near horizontal alignment.
        /// </summary>
        protected StringFormat f_center;
        protected StringFormat f_left;
        protected StringFormat f_left_top;
        protected StringFormat f_right;

        /// <summary>
        /// Sizes are given in points and converted to millimetres in World units. OnPrintPage sets
        /// the page unit to millimetres, so these fonts keep their intended size on paper.
        /// </summary>
        protected Font fnt_itm_desc = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(5.4f), GraphicsUnit.World);
        protected Font fnt_tbl_encab = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(5.5f), GraphicsUnit.World);
        protected Font fnt_dato = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(6.5f), GraphicsUnit.World);
        protected Font fnt_dato_sm = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(6f), GraphicsUnit.World);
        protected Font fnt_dato_ref = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(5.4f), GraphicsUnit.World);
        protected Font fnt_dato_med = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(8f), GraphicsUnit.World);
        protected Font fnt_dato_big = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(11f), GraphicsUnit.World);
        protected Font fnt_dato_bigx = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(12f), GraphicsUnit.World);

        /// <summary>
        /// Pen widths are millimetres. Across the helpers, pen_1 draws inner cell lines, pen_2
        /// section separators and pen_3 outer borders.
        /// </summary>
        protected Pen pen_1 = new Pen(Color.Black, 0.1f);
        protected Pen pen_2 = new Pen(Color.Black, 0.18f);
        protected Pen pen_3 = new Pen(Color.Black, 0.25f);
        

        /// <summary>
        /// Page extent in millimetres. dibujarUbicacionPredio derives its box width from _width
        /// (200 - 104 = 96 mm).
        /// </summary>
        protected float _width = 200f;
        protected float _height = 260f;
        /// <summary>
        /// Page origin offsets in millimetres, read and written through PosicionIzquierda and
        /// PosicionSuperior.
        /// </summary>
        protected float _ox = 4;
        protected float _oy = 2; 
        

        /// <summary>
        /// Geometry of block tables. Each block gets a column _blo_column_width wide, and the
        /// description column takes whatever width remains. For example, 5 blocks in a 190 mm table
        /// leave 190 - 27 = 163 mm.
        /// </summary>
        protected float _blo_row_height = 3.1f;
        protected float _blo_first_column = 23f;
        protected float _blo_column_width = 5.4f;

        /// <summary>
        /// Width of the header area before the last cell. dibujarEncabezadoFicha gives the image
        /// column this value minus 30 mm, which is 120 mm by default.
        /// </summary>
        protected float _page_first_column = 150f;
        protected float _page_row_height = 3.5f;

        /// <summary>
        /// Chooses how many block columns getNroBloquesActual reports: FIJO always 5, TOTAL every
        /// block of the parcel, NORMAL the blocks left for the current page.
        /// </summary>
        protected ModoImpresionBloque _modobloque = ModoImpresionBloque.FIJO;

        /// <summary>
        /// Zero-based index of the page being drawn. OnPrintPage advances it and Reset puts it back
        /// to 0. _totalPages is only assigned in UpdateNumPages.
        /// </summary>
        protected int _currPage = 0;
        protected int _totalPages = 0;

        /// <summary>
        /// Changed through BlancoyNegro and OmitirGrosorLinea, whose setters rebuild the fill and
        /// pen dictionaries.
        /// </summary>
        protected bool _blancoynegro = false;
        protected bool _omitirGrosor = false;
        /// <summary>
        /// Brightness offset for photos; dibujarFotografias applies it only when it is greater than
        /// zero.
        /// </summary>
        protected int _brilloFotos = 0;

        /// <summary>
        /// Holds the use and destination abbreviation table only while those tables are drawn; each
        /// of those methods sets it back to null when done.
        /// </summary>
        protected Dictionary<string, string> _abrevs = null;

        /// <summary>
        /// Number format for surface values and for the registry row areas.
        /// </summary>
        public string Formato = "#,##0.00";
        public int ResolucionDPI = 200;
        /// <summary>
        /// The photo grid is ColumnasFoto by FilasFoto cells, so each page holds their product.
        /// With 2 and 3 that is 6 photos per page.
        /// </summary>
        public int ColumnasFoto = 2;
        public int FilasFoto = 3;
        public bool UseHardMargins = false;
        /// <summary>
        /// Copied into Config.TacharDatosNulos for every block table drawn through
        /// dibujarItemCollection and for the prorate table.
        /// </summary>
        public TacharFilas TacharFilasVacias = TacharFilas.SIMPLE;

        /// <summary>
        /// The flags are still false here, so the first fills and pens are the colour, full-weight
        /// variants.
        /// </summary>
        public FichaBase()
        {
            iniciarParametros();
        }

        /// <summary>
        /// Builds the string formats and asks Config for hatch fills, borders and line styles that
        /// match the current colour and line-weight flags. Each call replaces the public
        /// dictionaries with new ones, so references taken earlier keep the old set. RellenoAreas
        /// and RellenoAreas2 come from two separate Config calls.
        /// </summary>
        protected void iniciarParametros()
        {
            f_center = new StringFormat();
            f_center.Alignment = StringAlignment.Center;
            f_center.LineAlignment = StringAlignment.Center;
            f_left = new StringFormat();
            f_left.LineAlignment = StringAlignment.Center;
            f_left_top = new StringFormat();
            f_left_top.Alignment = StringAlignment.Near;
            f_left_top.LineAlignment = StringAlignment.Near;
            f_right = new StringFormat();
            f_right.Alignment = StringAlignment.Far;
            f_right.LineAlignment = StringAlignment.Center;

            // The colour and line-weight flags are read at this point. A flag changed without
            // running this method again would leave these dictionaries on the old setting.
            RellenosPH = Config.GetRellenosPH(_blancoynegro);
            BordesPH = Config.GetBordesPH(_omitirGrosor, _blancoynegro);
            RellenoAreas = Config.GetRellenoAreas();
            RellenoAreas2 = Config.GetRellenoAreas();
            EstiloLineas = Config.GetEstilosLinea(_omitirGrosor, _blancoynegro);
        }

        /// <summary>
        /// Returns a new dictionary on each call that maps long use and destination names to
        /// shorter labels. Dictionary.Add throws on a repeated key, so every key listed must stay
        /// distinct.
        /// </summary>
        public static Dictionary<string, string> GetAbrevsUsoDest()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("MULTIFAMILIAR CON ASCENSOR", "MULTIF.CON ASCENSOR");
            dic.Add("MULTIFAMILIAR SIN ASCENSOR", "MULTIF.SIN ASCENSOR");
            dic.Add("DEPENDENCIA EMPLEADA-BANO", "DEP. EMPLEADA-BAÑO");
            dic.Add("PARRILLERO U HORNO RUSTICO", "PARR. HORNO RUST.");
            dic.Add("UNIFAMILIAR EN CONDOMINIO", "UNIFAM. CONDOMINIO");
            dic.Add("CENTRO DE REAHABILITACION", "CENTRO DE REHABILIT");
            dic.Add("CENTROS DE INVESTIGACION", "CENTROS DE INVESTIG");
            dic.Add("EDIFICIOS MIXTOS CON ASCENSOR", "EDIF.MIXTOS C/ASCEN");
            dic.Add("EDIFICIOS MIXTOS SIN ASCENSOR", "EDIF.MIXTOS S/ASCEN");
            dic.Add("RESIDENCIAL/ALOJAMIENTO", "RESIDENCIAL/ALOJAM.");
            dic.Add("DEPOSITO P/GAS LICUADO", "DEPOSITO P/GAS LICUA");
            dic.Add("PLANTA DE TRATAMIENTO DE AGUA", "PLANTA TRAT. DE AGUA");
            dic.Add("PLANTA DE ENERGIA ELECTRICA", "PLANTA ENERGIA ELEC");
            dic.Add("SUBESTACION ELECTRICA", "SUBESTACION ELECTRI");
            dic.Add("SALON DE JUEGOS/FIESTAS", "SALON JUEGOS/FIESTA");
            dic.Add("ORGANISMO INTERNACIONAL", "ORGANIS. INTERNAC.");

            return dic;
        }

        /// <summary>
        /// Terreno and PropiedadUnifamiliar both get the unifamiliar sheet. MatrizPH and
        /// PropiedadHorizontal get their own classes. Any other record type, or a null parcel,
        /// returns null. SetPredio runs right after construction, so sheet constructors run before
        /// the parcel is available.
        /// </summary>
        public static FichaBase InicializarFicha(PredioCatastro predio)
        {
            if (predio == null) return null;

            FichaBase ficha = null;
            switch (predio.TipoRegistro)
            {
                case TipoRegistroPredio.Terreno:
                case TipoRegistroPredio.PropiedadUnifamiliar:
                    ficha = new FichaUnifamiliar();
                    ficha.SetPredio(predio);
                    break;
                case TipoRegistroPredio.MatrizPH:
                    ficha = new FichaMatrizPH();
                    ficha.SetPredio(predio);
                    break;
                case TipoRegistroPredio.PropiedadHorizontal:
                    ficha = new FichaPropHoriz();
                    ficha.SetPredio(predio);
                    break;
                default:
                    ficha = null;
                    break;            
            }

            return ficha;
        }

        /// <summary>
        /// Every one of the four known record types gets the photo sheet; any other type leaves the
        /// result null.
        /// </summary>
        public static FichaBase InicializarFichaFotos(PredioCatastro predio)
        {
            if (predio == null) return null;

            FichaBase ficha = null;
            switch (predio.TipoRegistro)
            {
                case TipoRegistroPredio.Terreno:
                case TipoRegistroPredio.PropiedadUnifamiliar:
                case TipoRegistroPredio.MatrizPH:
                case TipoRegistroPredio.PropiedadHorizontal:
                    ficha = new FichaFotos();
                    ficha.SetPredio(predio);
                    break;
            }

            return ficha;
        }

        #endregion
        
        #region Propiedades

        public float PosicionIzquierda
        {
            get { return _ox; }
            set { _ox = value; }
        }

        public float PosicionSuperior
        {
            get { return _oy; }
            set { _oy = value; }
        }

        public int TotalPaginas
        {
            get { return _totalPages; }
        }

        /// <summary>
        /// The setter reruns iniciarParametros, so the grayscale fills and pens take effect
        /// immediately and not only at the next construction.
        /// </summary>
        public bool BlancoyNegro
        {
            get { return _blancoynegro; }
            set
            {
                _blancoynegro = value;
                iniciarParametros();
            }
        }

        /// <summary>
        /// Like BlancoyNegro, the setter rebuilds the borders and line styles with the new weight
        /// setting.
        /// </summary>
        public bool OmitirGrosorLinea
        {
            get { return _omitirGrosor; }
            set
            {
                _omitirGrosor = value;
                iniciarParametros();
            }
        }

        public int BrilloFotos
        {
            get { return _brilloFotos; }
            set { _brilloFotos = value; }
        }

        /// <summary>
        /// Divisor for the fixed owner count of 2 in getNumeroDePaginas. Setting it to 1 makes
        /// every sheet need at least 2 pages.
        /// </summary>
        public int MAX_PROPIETARIOS_PAGINA = 2;


        #endregion

        #region Dibujos

        /// <summary>
        /// Call after SetPredio and before printing. Until _totalPages is set, the loop in
        /// OnPrintPage draws nothing, because _currPage is not below _totalPages.
        /// </summary>
        public void UpdateNumPages()
        {
            _totalPages = getNumeroDePaginas();
        }

        /// <summary>
        /// The page count is the largest of three ratios, rounded up: blocks over
        /// MAX_BLOQUES_PAGINA, 2 owners over MAX_PROPIETARIOS_PAGINA, and 2 registry rows over
        /// MAX_DERECHOPROP_PAGINA. For example, 7 blocks give max(1.4, 1, 1) = 1.4, which rounds up
        /// to 2 pages; 3 blocks give max(0.6, 1, 1) = 1 page.
        /// </summary>
        protected virtual int getNumeroDePaginas()
        {
            if (_predio == null) return 0;

            double nropag_bloque = 0;

            nropag_bloque = Math.Max(nropag_bloque, (_predio.NumeroBloques / (double)MAX_BLOQUES_PAGINA));

            int ncast = 2; // Solo dos espacios para propietarios en la ficha catastral
            nropag_bloque = Math.Max(nropag_bloque, ncast / (double)MAX_PROPIETARIOS_PAGINA);

            int nreg = 2; // Solo dos espacios para filas de derecho propietario en la ficha catastral
            nropag_bloque = Math.Max(nropag_bloque, nreg / (double)MAX_DERECHOPROP_PAGINA);

            if (nropag_bloque == 0)
            {
                return 1;
            }

            return (int)Math.Ceiling(nropag_bloque);
        }

        /// <summary>
        /// Returns to the first page; OnBeginPrint calls it so every print job starts over.
        /// </summary>
        public void Reset()
        {
            _currPage = 0;
        }


        /// <summary>
        /// nroPagina is one-based. AllPages accepts pages up to _totalPages. SomePages accepts
        /// FromPage to ToPage inclusive. CurrentPage accepts only the page stored in paginaActual.
        /// Any other range, such as Selection, accepts nothing.
        /// </summary>
        protected bool pageInRange(int nroPagina, PrinterSettings psets)
        {
            if (psets.PrintRange == PrintRange.AllPages && nroPagina <= _totalPages) return true;
            if (psets.PrintRange == PrintRange.SomePages && (nroPagina >= psets.FromPage && nroPagina <= psets.ToPage)) return true;
            if (psets.PrintRange == PrintRange.CurrentPage && nroPagina == paginaActual) return true;
            return false;
        }


        /// <summary>
        /// Header band split into cells 0 to 3: the type image, a 30 mm title cell, a 12 mm letter
        /// cell and the number cell that takes the remaining width.
        /// </summary>
        protected void dibujarEncabezadoFicha(Graphics G, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            gr.AddColumns(new float[] { _page_first_column - 30f, 30f, 12f });
            RectangleF rimagen = gr.GetRectCell(0, 0);

            Bitmap bmp_encab;
            string tipoficha;
            string letra;
            // Picks the header bitmap, subtitle and sheet letter. Everything other than a PH unit
            // or a PH matrix, Terreno included, gets the unifamiliar "A" version.
            switch (_predio.TipoRegistro)
            {
                case TipoRegistroPredio.PropiedadHorizontal:
                    {
                        bmp_encab = Resources.EncabezadoFichaCnov2024;
                        tipoficha = "PROPIEDAD HORIZONTAL UNIDAD";
                        letra = "C";
                        break;
                    }
                case TipoRegistroPredio.MatrizPH:
                    {
                        bmp_encab = Resources.EncabezadoFichaBnov2024;
                        tipoficha = "PROPIEDAD HORIZONTAL MATRIZ";
                        letra = "B";
                        break;
                    }
                default:
                    bmp_encab = Resources.EncabezadoFichaAnov2024;
                    tipoficha = "PROPIEDAD UNIFAMILIAR";
                    letra = "A";
                    break;
            }

            // The image is brightened by 50 first and then optionally made grayscale, so
            // black-and-white output gets the lightened grey version.
            Bitmap bmp_aux = Utility.AdjustBrightness(bmp_encab, 50);
            RectangleF brect;
            if (_blancoynegro)
            {
                Bitmap bmp_grey = Utility.MakeGrayscale3(bmp_aux);
                DrawUtil.DibujarImagen(G, bmp_grey, rimagen, false, out brect);
            }
            else
            {
                DrawUtil.DibujarImagen(G, bmp_aux, rimagen, false, out brect);
            }

            Grid grtitulo = gr.GetGrid(1, 0);
            grtitulo.AddRows(new float[] { 3.5f });
            grtitulo.FillGrid(G, Brushes.LightGray);
            grtitulo.DrawParagraph(G, "FICHA CATASTRAL", 0, 0, fnt_dato, Brushes.Black, f_left);
            // PropiedadUnifamiliar gets a 9.2 pt subtitle. Every other type, Terreno included,
            // gets 8.5 pt, which fits the longer PH subtitles in the 30 mm cell.
            float tamtipo = _predio.TipoRegistro == TipoRegistroPredio.PropiedadUnifamiliar ? 9.2f : 8.5f;
            Font fnt_tipo = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(tamtipo), GraphicsUnit.World);
            grtitulo.DrawParagraph(G, tipoficha, 0, 1, fnt_tipo, Brushes.Black, f_left);

            Grid grletra = gr.GetGrid(2, 0);
            grletra.FillGrid(G, Brushes.LightGray);
            Font fnt_letra = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(28f), GraphicsUnit.World);
            grletra.DrawText(G, letra, 0, 0, fnt_letra, Brushes.Black, f_center);

            Grid grnumero = gr.GetGrid(3, 0);
            grnumero.AddRows(new float[] { 4.2f, 6.8f });
            Font fnt_nota = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(5f), GraphicsUnit.World);
            grnumero.DrawParagraph(G, "(Uso Exclusivo de la Autoridad Catastral Municipal)", 0, 0, fnt_nota, Brushes.Black, f_center);
            grnumero.DrawParagraph(G, "N°:", 0, 1, fnt_dato_bigx, Brushes.Black, f_left);
            // A parcel without the timestamp attribute prints an empty cell under "N°:".
            string marca = _predio.GetAttribute("CATASTRO_TIMESTAMP") ?? "";
            grnumero.DrawParagraph(G, marca, 0, 2, fnt_dato_ref, Brushes.Black, f_center);

            gr.DrawVLines(G, pen_2);
            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// Four equal rows: the title in row 0, then a three-row table below it with one header row
        /// and two data rows.
        /// </summary>
        protected void dibujarSolicitanteFicha(Graphics gx, RectangleF rect)
        {
            Grid grid = new Grid(rect);

            grid.DivideNRows(4);

            //SOLICITANTE (titulo)
            Grid grsolic = new Grid(grid.GetRectCell(0, 0));
            grsolic.FillCell(gx, Brushes.LightGray, 0, 0);
            grsolic.PaddingLeft = 0.5f;
            grsolic.DrawText(gx, "SOLICITANTE(S) (PROPIETARIO / APODERADO)", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            grsolic.DrawBottom(gx, pen_3);

            Grid gr = new Grid(grid.GetRectCell(0, 1,1,3));
            //GRILLA DE VALORES DE SOLICITANTE
            gr.DivideNRows(3);

            // Three name columns share the width left after 45 mm. The document (25 mm) and PROP
            // (10 mm) columns are fixed, and APOD takes the final 10 mm. For example, a 200 mm
            // area gives 155 / 3 = 51.67 mm per name column.
            float wdt = (rect.Width-45) / 3f;
            gr.AddColumns(new float[] { wdt, wdt, wdt, 25, 10 });
            gr.PaddingLeft = 0.5f;
            gr.DrawText(gx, "APELLIDO PATERNO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawText(gx, "APELLIDO MATERNO", 1, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawText(gx, "NOMBRES", 2, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawText(gx, "No. DOCUMENTO", 3, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawText(gx, "PROP.", 4, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawText(gx, "APOD.", 5, 0, fnt_tbl_encab, Brushes.Black, f_left);

            Dictionary<string, string> solicitante = _predio.GetSolicitante();
            // Verificar primero el caso del solicitante registrado
            if (solicitante != null && !string.IsNullOrWhiteSpace(solicitante["PATERNO"]))
            {
                string pat = (solicitante["PATERNO"] ?? "");
                string mat = (solicitante["MATERNO"] ?? "");
                string nom = (solicitante["NOMBRE"] ?? "");
                string ci = (solicitante["CI"] ?? "");
                pat = pat.Trim();
                mat = mat.Trim();
                nom = nom.Trim();
                ci = ci.Trim();

                // If any of the three names is longer than 23 characters, the whole row switches
                // to the 6 pt font.
                Font ftDatos = (pat.Length > 23 || mat.Length > 23 || nom.Length > 23) ? fnt_dato_sm : fnt_dato;

                gr.DrawParagraph(gx, pat, 0, 1, 3, 1, ftDatos, Brushes.Black, f_left);
                gr.DrawParagraph(gx, mat, 1, 1, 2, 1, ftDatos, Brushes.Black, f_left);
                gr.DrawParagraph(gx, nom, 2, 1, ftDatos, Brushes.Black, f_left);
                gr.DrawParagraph(gx, ci, 3, 1, ftDatos, Brushes.Black, f_left);

                // Only the exact values PROPIETARIO and APODERADO place an X; any other condition
                // leaves both boxes empty.
                string cond = solicitante["CONDICION"];
                switch (cond)
                {
                    case "PROPIETARIO":
                        gr.DrawText(gx, "X", 4, 1, ftDatos, Brushes.Black, f_center);
                        break;
                    case "APODERADO":
                        gr.DrawText(gx, "X", 5, 1, ftDatos, Brushes.Black, f_center);
                        break;
                }
            }
            else if (_predio.Propietarios != null && _predio.Propietarios.Count > 0)
            {
                // Fallback to the owner list. The loop stops after the second owner (i == 1),
                // matching the table's two data rows, and every owner is marked in the PROP
                // column.
                int fil = 1;
                for (int i = 0 ; i< _predio.Propietarios.Count ; i++)
                {
                    Propietario p = _predio.Propietarios[i];
                    
                    string pat = (p.Paterno ?? "");
                    string mat = (p.Materno ?? "");
                    string nom = (p.Nombres ?? "");
                    string ci = (p.NumeroDocumento ?? "");
                    pat = pat.Trim();
                    mat = mat.Trim();
                    nom = nom.Trim();
                    ci = ci.Trim();

                    Font ftDatos = (pat.Length > 23 || mat.Length > 23 || nom.Length > 23) ? fnt_dato_sm : fnt_dato;

                    gr.DrawParagraph(gx, pat, 0, fil, 3, 1, ftDatos, Brushes.Black, f_left);
                    gr.DrawParagraph(gx, mat, 1, fil, 2, 1, ftDatos, Brushes.Black, f_left);
                    gr.DrawParagraph(gx, nom, 2, fil, ftDatos, Brushes.Black, f_left);
                    gr.DrawParagraph(gx, ci, 3, fil, ftDatos, Brushes.Black, f_left);
                    gr.DrawParagraph(gx, "X", 4, fil, ftDatos, Brushes.Black, f_center);
                    fil++;
                    if (i == 1) break;
                }
            }

            gr.DrawVLines(gx, pen_1);
            gr.DrawHLines(gx, pen_1);
            
            grid.DrawBorder(gx, pen_3);
        }

        /// <summary>
        /// Code box: a fixed label column on the left, then a two-row grid with part names and
        /// values. The label column is 21.5 mm for PH units and 23 mm for the others.
        /// </summary>
        protected void dibujarCodigoCatFicha(Graphics gx, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            float anchocol = _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal ? 21.5f : 23;
            gr.AddColumns(new float[] { anchocol });
            //CELDA 1,1
            Grid grFija = new Grid(gr.GetRectCell(0, 0));
            grFija.AddRows(new float[] { 3.5f, 5.25f });
            grFija.FillCell(gx, Brushes.LightGray, 0, 0 , 1, 3);
            grFija.DrawHLines(gx, pen_1);
            grFija.DrawRight(gx, pen_2);
            grFija.PaddingLeft = .5f;
            grFija.DrawText(gx, "CÓDIGO CATASTRAL", 0, 0, fnt_dato_ref, Brushes.Black, f_center);
            grFija.DrawParagraph(gx, "Identificado por el Solicitante", 0, 1, fnt_dato, Brushes.Black, f_left);
            grFija.DrawParagraph(gx, "Uso exclusivo de Catastro", 0, 2, fnt_dato, Brushes.Black, f_left);

            //CELDA 1,2
            Grid grDigitos = new Grid(gr.GetRectCell(1, 0));
            grDigitos.AddRows(new float[] { 3.5f, 5.25f });
            List<string> denoms = new List<string>() { "DISTRITO", "MANZANA", "PREDIO", "SUB PREDIO" };
            // PH units show four code parts, including the sub-parcel, and use DrawTextFit to fit
            // them into narrower cells. Other types show only the first three parts.
            if(_predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal)
            {
                grDigitos.DivideNColumns(new float[] { 24, 24,24,27 });
                for (int i = 0; i < 4; i++) grDigitos.DrawText(gx, denoms[i], i, 0, fnt_dato, Brushes.Black, f_center);
                if (_predio.CodigoCatastral != null)
                {
                    string[] valocats = _predio.CodigoCatastral.ToArrayString();
                    // The c < valocats.Length check leaves trailing cells empty when the code has
                    // fewer parts than columns.
                    for (int c = 0; c < 4 && c < valocats.Length; c++)
                    {
                        grDigitos.DrawTextFit(gx, valocats[c], c, 1, fnt_dato_big, Brushes.Black, f_center);
                    }
                }
            }
            else
            {
                grDigitos.DivideNColumns(3);
                for (int i = 0; i < 3; i++) grDigitos.DrawText(gx, denoms[i], i, 0, fnt_dato, Brushes.Black, f_center);
                if (_predio.CodigoCatastral != null)
                {
                    string[] valocats = _predio.CodigoCatastral.ToArrayString();
                    for (int c = 0; c < 3 && c < valocats.Length; c++)
                    {
                        grDigitos.DrawText(gx, valocats[c], c, 1, fnt_dato_big, Brushes.Black, f_center);
                    }
                }
            }
            
            grDigitos.DrawHLines(gx, pen_1);
            grDigitos.DrawVLines(gx, pen_1);

            gr.DrawBorder(gx, pen_3);
        }

        /// <summary>
        /// If the label "ZONA REFERENCIAL: " (18 characters) plus the zone is longer than 40
        /// characters, the title takes 2 of 5 rows instead of 1 of 4. That happens for zone names
        /// over 22 characters.
        /// </summary>
        protected void dibujarDireccionFicha(Graphics gx, RectangleF rect)
        {
            string zonareferencial = "ZONA REFERENCIAL: ";
            zonareferencial += _predio.Direccion != null ? (_predio.Direccion.Zona ?? "") : "";
            bool grandes=zonareferencial.Length>40;
            int ncol = grandes ? 2 : 1;
            int nfils = grandes ? 5 : 4;

            Grid gr = new Grid(rect);
            gr.PaddingLeft = 0.5f;
            gr.DivideNRows(nfils);
            Grid grtit = gr.GetGrid(0, 0, 1, ncol);
            grtit.AddColumns(new float[] { 14 });
            grtit.FillCell(gx, Brushes.LightGray, 0, 0);
            grtit.DrawParagraph(gx, "DIRECCIÓN:", 0, 0, 1, 1, fnt_tbl_encab, Brushes.Black, f_left);
            grtit.DrawParagraph(gx, zonareferencial, 1, 0, 1, 1, fnt_dato, Brushes.Black, f_left);
            grtit.DrawVLines(gx, pen_1);
            grtit.DrawBottom(gx, pen_1);

            // The address text starts just below the title and spans nfils - ncol rows, which is 3
            // rows in both layouts (4 - 1 and 5 - 2).
            Grid grval = gr.GetGrid(0, ncol, 1, nfils - ncol);
            zonareferencial = _predio.Direccion != null ? _predio.Direccion.ToDireccionString() : "";
            grval.DrawParagraph(gx, zonareferencial, 0, 0, fnt_dato, Brushes.Black, f_left);
            gr.DrawBorder(gx, pen_3);
        }

        /// <summary>
        /// Eight equal rows, split between the registry table at the top and the property number or
        /// building box below it.
        /// </summary>
        protected void dibujarDerechoPropFicha(Graphics gx, RectangleF rect)
        {
            int nfilders = 8;
            Grid gr = new Grid(rect);
            gr.DivideNRows(nfilders);
            gr.PaddingLeft = 0.5f;

            // PH matrix and PH unit sheets get a five-row table with room for 3 entries. Other
            // types get six rows with room for 4. In both, the first 2 rows are the title and the
            // column headers.
            int derechonfil = (_predio.TipoRegistro == TipoRegistroPredio.MatrizPH || _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal) ? 5 : 6;
            //DERECHO PROPIETARIO
            Grid grderech = gr.GetGrid(0, 0, 1, derechonfil);
            grderech.DivideNRows(derechonfil);
            grderech.PaddingLeft = 0.5f;
            grderech.AddColumns(new float[] { 28 });
            Font fnttit = _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal ? fnt_itm_desc : fnt_tbl_encab;
            grderech.FillCell(gx, Brushes.LightGray, 0, 0, 2, 1);
            grderech.DrawParagraph(gx, "CALIFICACIÓN DEL DERECHO PROPIETARIO", 0, 0, 2, 1, fnttit, Brushes.Black, f_center);
            grderech.DrawText(gx, "MATRÍCULA O PARTIDA", 0, 1, fnt_tbl_encab, Brushes.Black, f_center);
            grderech.DrawText(gx, "SUPERFICIE", 1, 1, fnt_tbl_encab, Brushes.Black, f_center);

            if (_predio.ListaDerechoProp != null)
            {
                int fder = 2;
                // Entries beyond the available data rows are not printed; the loop stops at
                // derechonfil - 2 entries.
                for (int f = 0; f < _predio.ListaDerechoProp.Count && f<derechonfil-2; f++)
                {
                    DerechoPropietario dp = _predio.ListaDerechoProp[f];
                    string matr = dp.Matricula ?? ""; 
                    // The area uses the instance Formato. For example, 250.5 prints as "250.50
                    // m²".
                    string sup = dp.Superficie.ToString(Formato) + " m²";
                    grderech.DrawText(gx, matr, 0, fder, fnt_dato, Brushes.Black, f_left);
                    grderech.DrawText(gx, sup, 1, fder, fnt_dato, Brushes.Black, f_right);
                    fder++;
                }
            }

            grderech.DrawHLines(gx, pen_1);
            grderech.DrawLeft(gx, pen_1, 1, 1,derechonfil-1);
            grderech.DrawHLines(gx, pen_1);
            grderech.DrawBorder(gx, pen_2);

            //UBICACION INMUEBLE
            Grid grinmueble = gr.GetGrid(0, derechonfil, 1, nfilders - derechonfil);
            // The box's first row is one eighth of the whole area, the same height as each row of
            // the table above.
            grinmueble.AddRows(new float[]{ rect.Height / (float) nfilders});
            grinmueble.FillCell(gx, Brushes.LightGray, 0, 0);
            // A PH matrix shows its building name from the address; other types show the property
            // number from the tax bill.
            string dats = _predio.TipoRegistro == TipoRegistroPredio.MatrizPH ? "NOMBRE DEL EDIFICIO (CONDOMINIO / CASA)" : "NÚMERO DE INMUEBLE (BOLETA DE IMPUETOS)";
            grinmueble.DrawTextFit(gx, dats, 0, 0, fnttit, Brushes.Black, f_center);

            if (_predio.TipoRegistro == TipoRegistroPredio.MatrizPH)
            {
                // A missing address or a blank building name leaves the value row empty.
                string edif = _predio.Direccion != null ? _predio.Direccion.Edificio : null;
                if (!string.IsNullOrWhiteSpace(edif))
                {
                    grinmueble.DrawParagraph(gx, edif, 0, 1, fnt_dato, Brushes.Black, f_center);
                }
            }
            else
            {
                grinmueble.DrawParagraph(gx, _predio.NumeroInmueble ?? "", 0, 1, fnt_dato, Brushes.Black, f_center);
            }
            
            grinmueble.DrawTop(gx, pen_2);
            grinmueble.DrawHLines(gx, pen_1);      
      
            //BORDES
            gr.DrawBorder(gx, pen_3);
        }

        /// <summary>
        /// Draws the material tables stacked top to bottom. Each group's grid starts at the bottom
        /// of the previous one. PH units skip OBRA GRUESA and start directly with ACABADO
        /// REVESTIMIENTOS. The description column gets the rect width minus one block column per
        /// block shown on this page.
        /// </summary>
        protected void dibujarMaterialesBloques(Graphics G, RectangleF rect, float row_height)
        {
            float yoffset = rect.Top;
            float wtotal = rect.Width;
            string desc;
            float wdt_blo = rect.Width - getNroBloquesActual() * _blo_column_width;
            List<string> cols = getColumnsHeader();

            // Obra Gruesa                  
            if (_predio.TipoRegistro != TipoRegistroPredio.PropiedadHorizontal)
            {
                Grid grtitle_obra = new Grid(rect);
                grtitle_obra.PaddingLeft = 0.5f;
                grtitle_obra.PaddingRight = -0.5f;
                grtitle_obra.AddRows(new float[] { row_height });
                grtitle_obra.FillCell(G, Brushes.LightGray, 0, 0);
                grtitle_obra.DrawBorder(G, pen_3);
                grtitle_obra.DrawText(G, "OBRA GRUESA", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
                yoffset = grtitle_obra.GetRectCell(0, 0).Bottom;

                // Terreno parcels always print the empty PropiedadUnifamiliar template for the parcel's block
                // count instead of their stored structure materials.
                List<MaterialCollection> obragruesa_aux = _predio.TipoRegistro == TipoRegistroPredio.Terreno ? MaterialCollection.BuildMaterialesObraGruesa(TipoRegistroPredio.PropiedadUnifamiliar, _predio.NumeroBloques) : _predio.ObraGruesa;
                if (obragruesa_aux == null) obragruesa_aux = new List<MaterialCollection>();
                foreach (MaterialCollection col in obragruesa_aux)
                {
                    // Each group is cloned before zero-valued items are removed, so the parcel's
                    // stored collections stay intact.
                    MaterialCollection mcol = col.Clone();                    
                    mcol.ClearItemsWithCeroValues();

                    // The padding target comes from the group's configured row count. For example,
                    // a PISOS group with 3 non-zero items gets 7 - 3 = 4 blank marked rows. A
                    // group already longer than its target gets none.
                    int lmax = GetNroFilasMatCol(col);
                    int faltan = lmax - mcol.Count;
                    AddFilasExtras(mcol, faltan < 0 ? 0 : faltan);

                    mcol.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_MATERIAL.ToString());
                    desc = Utility.GetEnumDescription(mcol.Grupo);
                    Grid grid = dibujarItemCollection(G, desc, "%", mcol, new PointF(rect.Left, yoffset), row_height, wdt_blo, _blo_column_width, "G", false, fnt_dato, cols, null);
                    yoffset = grid.Rectangle.Bottom;
                }
            }

            // Acabados Revestimientos
            RectangleF rectAcab = new RectangleF(rect.Left, yoffset, wtotal, row_height);
            Grid grtitle_acab = new Grid(rectAcab);
            grtitle_acab.PaddingLeft = 0.5f;
            grtitle_acab.FillCell(G, Brushes.LightGray, 0, 0);
            grtitle_acab.DrawBorder(G, pen_3);
            grtitle_acab.DrawText(G, "ACABADO REVESTIMIENTOS", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            yoffset = rectAcab.Bottom;
            List<MaterialCollection> acabadosrev_aux = _predio.TipoRegistro == TipoRegistroPredio.Terreno ? MaterialCollection.BuildMaterialesAcabados(TipoRegistroPredio.PropiedadUnifamiliar, _predio.NumeroBloques) : _predio.Acabados;
            if (acabadosrev_aux == null) acabadosrev_aux = new List<MaterialCollection>();

            foreach (MaterialCollection col in acabadosrev_aux)
            {
                MaterialCollection mcol = col.Clone();
                mcol.ClearItemsWithCeroValues();

                int lmax = GetNroFilasMatCol(col);
                desc = Utility.GetEnumDescription(mcol.Grupo);
                lmax = lmax - mcol.Count;
                AddFilasExtras(mcol, lmax < 0 ? 0 : lmax);
                mcol.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_MATERIAL.ToString());
                
                Grid grid = dibujarItemCollection(G, desc, "%", mcol, new PointF(rect.Left, yoffset), row_height, wdt_blo, _blo_column_width, "G", false, fnt_dato, cols, null);
                yoffset = grid.Rectangle.Bottom;
            }
        }

        /// <summary>
        /// Matrix layout: rect is split into 4 equal-width columns of 7 rows. Each group is placed
        /// one column further right, all starting on the row below the OBRA GRUESA title, so groups
        /// sit side by side instead of stacked. Every group is padded to a fixed 5 rows.
        /// </summary>
        protected void dibujarMaterialesBloquesMatriz(Graphics G, RectangleF rect)
        {
            float h_row = rect.Height / 7f;
            float yoffset = rect.Top;
            float wtotal = rect.Width / 4f;

            string desc;           
            RectangleF rb = new RectangleF(rect.Left, rect.Top, wtotal, rect.Height);
            float wdt_blo = rb.Width - getNroBloquesActual() * _blo_column_width;

            List<string> cols = getColumnsHeader();

            Grid grtitle_obra = new Grid(rect);
            grtitle_obra.PaddingLeft = 0.5f;
            grtitle_obra.PaddingRight = -0.5f;
            grtitle_obra.AddRows(new float[] { h_row });
            grtitle_obra.DivideNColumns(4);
            grtitle_obra.FillCell(G, Brushes.LightGray, 0, 0, 4, 1);
            // The OBRA GRUESA title and its border cover the first three columns, while the grey
            // fill covers all four.
            grtitle_obra.DrawParagraph(G, "OBRA GRUESA", 0, 0,3,1, fnt_tbl_encab, Brushes.Black, f_left);
            grtitle_obra.GetGrid(0, 0, 3, 1).DrawBorder(G, pen_3);
            yoffset = grtitle_obra.GetRectCell(0, 0).Bottom;
            
            List<MaterialCollection> obragruesa_aux = _predio.ObraGruesa == null ? new List<MaterialCollection>() : _predio.ObraGruesa;
            foreach (MaterialCollection col in obragruesa_aux)
            {
                MaterialCollection mcol = col.Clone();
                mcol.ClearItemsWithCeroValues();
                
                int lmax = 5;
                int faltan = lmax - mcol.Count;
                AddFilasExtras(mcol, faltan < 0 ? 0 : faltan);

                mcol.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_MATERIAL.ToString());
                desc = Utility.GetEnumDescription(mcol.Grupo);
                Grid grid = dibujarItemCollection(G, desc, "%", mcol, new PointF(rb.Left, yoffset), h_row, wdt_blo, _blo_column_width, "G", false, fnt_dato, cols, null);
                rb = new RectangleF(rb.Right, rb.Top, rb.Width, rb.Height);
            }

            //Matriz para acabados
            RectangleF rectAcab = new RectangleF(rb.Left, rect.Top, wtotal, h_row);
            Grid grtitle_acab = new Grid(rectAcab);
            grtitle_acab.PaddingLeft = 0.5f;
            grtitle_acab.FillCell(G, Brushes.LightGray, 0, 0);
            grtitle_acab.DrawText(G, "ACABADO REVESTIMIENTOS", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            grtitle_acab.DrawBorder(G, pen_3);
            
            List<MaterialCollection> acabadosrev_aux = _predio.Acabados == null ? new List<MaterialCollection>() : _predio.Acabados;
            foreach (MaterialCollection col in acabadosrev_aux)
            {
                MaterialCollection mcol = col.Clone();
                mcol.ClearItemsWithCeroValues();

                int lmax = 5;
                desc = Utility.GetEnumDescription(mcol.Grupo);
                lmax = lmax - mcol.Count;
                AddFilasExtras(mcol, lmax < 0 ? 0 : lmax);
                mcol.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_MATERIAL.ToString());

                Grid grid = dibujarItemCollection(G, desc, "%", mcol, new PointF(rb.Left, yoffset), h_row, wdt_blo, _blo_column_width, "G", false, fnt_dato, cols, null);
                rb = new RectangleF(rb.Right, rb.Top, rb.Width, rb.Height);
            }
        }

        /// <summary>
        /// Writes a single line of professional data joined with "; ", leaving out blank
        /// attributes. The control date appears only when addcontrol is true, and shows "---" when
        /// it is missing. For example, a name and phone only give "NAME; Teléfono= 123".
        /// </summary>
        protected void dibujarFechaControl(Graphics g, PointF po, bool addcontrol)
        {
            List<string> datos = new List<string>();
            string txt;
            if (addcontrol)
            {
                txt = _predio.GetAttribute("FECHA_CONTROL") ?? "---";
                datos.Add("Fecha de Control= " + txt);
            }
            
            txt = _predio.GetAttribute("PROFESIONAL_1") ?? string.Empty;
            if (txt.Trim() != string.Empty) datos.Add(txt.Trim());

            txt = _predio.GetAttribute("NUMERO_REGISTRO_1") ?? string.Empty;
            if (txt.Trim() != string.Empty) datos.Add("Registro= " + txt.Trim());

            txt = _predio.GetAttribute("TELEFONO") ?? string.Empty;
            if (txt.Trim() != string.Empty) datos.Add("Teléfono= " + txt.Trim());

            txt = _predio.GetAttribute("E_MAIL") ?? string.Empty;
            if (txt.Trim() != string.Empty) datos.Add("Correo Electrónico= " + txt.Trim());

            g.DrawString(string.Join("; ", datos.ToArray()), fnt_tbl_encab, Brushes.Black, po);
        }

        /// <summary>
        /// Reads the logo from a relative path, so it depends on the process's working directory. A
        /// missing file draws nothing, and any load or draw exception is only written to the
        /// console.
        /// </summary>
        protected void dibujarLogo(Graphics G, RectangleF rlogo)
        {
            try
            {
                if (File.Exists("LogoIXBENOR.png"))
                {
                    Image img = Image.FromFile("LogoIXBENOR.png");
                    RectangleF rdraw;
                    DrawUtil.DibujarImagen(G, img, rlogo, true, out rdraw);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The shield goes in a column anchoredColumn wide. The institution name is placed 4 mm
        /// below the top of the second cell on a 2.5 mm line, and the two-line department text goes
        /// in the 5 mm below it.
        /// </summary>
        protected void dibujarEscudoYEncabezado(Graphics G, RectangleF recLimite, float anchoColumnaEscudo, StringFormat strformat)
        {        
            Grid gridLogo = new Grid(recLimite);
            gridLogo.AddColumns(new float[] { anchoColumnaEscudo});
            RectangleF rdraw;

            RectangleF recImagen = gridLogo.GetRectCell(0, 0);
            if (_blancoynegro)
            {
                Bitmap imgBN = Utility.MakeGrayscale3(Resources.EscudoTelmeVik);
                DrawUtil.DibujarImagen(G, imgBN, recImagen, true, out rdraw);
            }
            else
            {
                DrawUtil.DibujarImagen(G, Resources.EscudoTelmeVik, recImagen, true, out rdraw);
            }
            
            RectangleF recInstitucional = gridLogo.GetRectCell(1, 0);
            recInstitucional.Y = recInstitucional.Y + 4;
            recInstitucional.Height = 2.5f;
            Font fnt1 = new Font("Arial", Utility.PtsToMM(6f), FontStyle.Bold, GraphicsUnit.World);
            G.DrawString("ALCALDÍA VILLA MODELO", fnt1, Brushes.Black, recInstitucional, strformat);
            
            recInstitucional.Y = recInstitucional.Bottom;
            recInstitucional.Height = 5f;
            Font fnt2 = new Font("Arial", Utility.PtsToMM(4.8f), FontStyle.Regular, GraphicsUnit.World);
            G.DrawString("SECRETARÍA MUNICIPAL DE PLANIFICACIÓN PARA EL DESARROLLO\r\nDIRECCIÓN DE ADMINISTRACIÓN TERRITORIAL Y CATASTRAL", fnt2, Brushes.Black, recInstitucional, f_left_top);      
        }

        /// <summary>
        /// Page p shows photos p×N to p×N+N-1, where N is ColumnasFoto × FilasFoto. With a 2×3
        /// grid, page 1 holds photos 6 to 11. Each cell is shrunk by 1 mm on every side, and its
        /// bottom two block-row heights (6.2 mm) are kept for the caption.
        /// </summary>
        protected void dibujarFotografias(Graphics gx, RectangleF areaDibujo, Pen pborde, Pen plineas)
        {
            int nimgpage = ColumnasFoto * FilasFoto;
            float altoncab = _blo_row_height*2;
            float altofoto = areaDibujo.Height / FilasFoto;
            float wdtbloko = areaDibujo.Width / ColumnasFoto;

            Grid grid = new Grid(areaDibujo);
            grid.DivideNColumns(ColumnasFoto);            
            grid.DivideNRows(FilasFoto);

            int ik = _currPage * nimgpage;
            for (int f = ik, maximg = ik + nimgpage; f < maximg; f++)
            {
                if (f >= _predio.Fotos.Count) break;

                // Position inside the page grid: the column is the index modulo the column count
                // and the row is the index divided by it, rounded down. For example, photo 9 on a
                // 2×3 grid has in-page index 3, so it goes to column 1, row 1.
                int frest = f % nimgpage;
                int frestCol = frest % ColumnasFoto;
                double frestRow = Math.Floor((double)frest / ColumnasFoto);

                ItemFoto f_date = _predio.Fotos[f];

                RectangleF rcell = grid.GetRectCell(frestCol, (int)frestRow);
                rcell.Inflate(-1, -1);
                rcell.Height -= altoncab;
                RectangleF rhead = new RectangleF(rcell.X, rcell.Bottom, rcell.Width, altoncab);

                // A photo without image bytes still prints its caption.
                if (f_date.Data != null)
                {
                    MemoryStream ms = new MemoryStream(f_date.Data);
                    Image image = Image.FromStream(ms);

                    Bitmap bmpProc;
                    // In grayscale mode the decoded image is disposed once the gray copy exists.
                    // In colour mode the decoded image itself is rotated, brightened and drawn.
                    if (_blancoynegro)
                    {
                        bmpProc = Utility.MakeGrayscale3(image as Bitmap);
                        image.Dispose();
                    }
                    else
                    {
                        bmpProc = image as Bitmap;
                    }

                    ItemFoto.RotarImagen(bmpProc, f_date.Rotacion);
                    if (_brilloFotos > 0) bmpProc = Utility.AdjustBrightness(bmpProc, _brilloFotos);

                    RectangleF rdraw;
                    DrawUtil.DibujarImagen(gx, bmpProc, rcell, true, out rdraw);
                    // The processed bitmap is disposed after drawing, so each photo is decoded
                    // again on every page render.
                    bmpProc.Dispose();
                }

                gx.DrawString(f_date.Descripcion, fnt_tbl_encab, Brushes.Black, rhead, f_left_top);                
            }

            // Passing null for either pen leaves out the inner lines or the border.
            if (plineas != null)
            {
                grid.DrawHLines(gx, plineas);
                grid.DrawVLines(gx, plineas);
            }

            if (pborde != null)
            {
                grid.DrawBorder(gx, pborde);
            }
        }
        /// <summary>
        /// Number of block columns the current page reserves. The mode chooses between the parcel's
        /// total, the fixed page capacity, or the blocks remaining for this page.
        /// </summary>
        protected int getNroBloquesActual()
        {
            int nbl=0;
            switch(_modobloque)
            {
                case ModoImpresionBloque.TOTAL:
                    nbl = _predio.NumeroBloques;
                    break;
                case ModoImpresionBloque.FIJO:
                    nbl = MAX_BLOQUES_PAGINA;
                    break; 
                case ModoImpresionBloque.NORMAL:
                    nbl = getRestoBloques();
                    break;
            }
            return nbl;
        }
        /// <summary>
        /// The number of block columns on the current page in NORMAL mode. It is full pages of
        /// MAX_BLOQUES_PAGINA first and then the remainder. For example, 7 blocks give 5 on page 0.
        /// On page 1 the index is 10, which is past 7, so 7 % 5 = 2 are shown. A last page that is
        /// exactly full (5 or 10 blocks) shows all 5.
        /// </summary>
        private int getRestoBloques()
        {
            int index = (_currPage * MAX_BLOQUES_PAGINA) + MAX_BLOQUES_PAGINA;
            
            int nbl = index <= _predio.NumeroBloques ? MAX_BLOQUES_PAGINA : _predio.NumeroBloques % MAX_BLOQUES_PAGINA;

            return nbl;
        }

        /// <summary>
        /// A PH matrix with manual prorating gets the extra headers AP and AC. A PH unit gets
        /// UNIDAD. All other cases return null, and the tables are drawn without extra headers.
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
        /// Copies the layout arguments into the Config returned by Config.GetXConfig and draws the
        /// collection with the block count and block indexes of the current page. fillHeader true
        /// shades the header with #CDCDCD; false leaves it unfilled.
        /// </summary>
        protected Grid dibujarItemCollection(Graphics G, string Description, string sufix, ItemsCollection itmColl, PointF pt, float rowheight, float firtColWidth, float columsWidth, string formato, bool fillHeader, Font fnt_data , List<string> cols, Dictionary<string, string> abrevs)
        {
            Grid grid;

            Config cfg = Config.GetXConfig();
            cfg.AlturaFilas = rowheight;
            cfg.AnchoColDesc = firtColWidth;
            cfg.AnchoColumnas = columsWidth;
            cfg.SufijoEncab = sufix;
            cfg.FormatoDato = formato;
            cfg.ColorRellenoEncab = fillHeader ? "#CDCDCD" : null;
            cfg.FuenteDato = fnt_data;
            cfg.TacharDatosNulos = TacharFilasVacias;

            int nbloques = getNroBloquesActual();
            List<int> blocols = getColumnasDraw(itmColl);
            DrawUtil.DibujarItemCollection(G, itmColl, pt, nbloques, blocols, cfg, out grid, Description, cols, abrevs);
            return grid;
        }

        /// <summary>
        /// Block indexes shown on this page start at _currPage times the per-page count (times
        /// MAX_BLOQUES_PAGINA in NORMAL mode, whose last page holds fewer) and stop at that count or
        /// at the collection's last block. For example, in FIJO or NORMAL mode page 1 with 7 blocks
        /// yields indexes 5 and 6.
        /// </summary>
        protected List<int> getColumnasDraw(ItemsCollection col)
        {
            List<int> cols = new List<int>();
            int nbloques_pg = getNroBloquesActual();
            int index = _currPage * (_modobloque == ModoImpresionBloque.NORMAL ? MAX_BLOQUES_PAGINA : nbloques_pg);
            
            
            for(int f = index; f<col.NumeroBloques; f++)
            {
                cols.Add(f);

                // The loop also stops at the collection's own block count, so a collection with
                // fewer blocks than the page reserves yields fewer indexes.
                if (cols.Count >= nbloques_pg) break;
            }

            return cols;
        }

        /// <summary>
        /// Tab stops for the owner list. tipoFicha 2 and 3 get their own defaults. Names of owners
        /// with foreign or passport documents are not measured. Column widths start at a minimum of
        /// 22, 22 and 17 mm.
        /// </summary>
        protected float[] adjustTabsPropietariosFichaCatastral(Graphics g , int tipoFicha)
        {
            float[] tabs = new float[] { 34f, 68f, 104f, 138f, 148f, 158f };
            if (tipoFicha == 2) tabs = new float[] { 39f, 68f, 104f, 130f, 140f, 150f };
            if (tipoFicha == 3) tabs = new float[] { 34f, 68f, 104f, 131f, 141f, 152f };

            float wpaterno = 22;
            float wmaterno = 22;
            float wname = 17;

            foreach (Propietario p in _predio.Propietarios)
            {
                if (p.TipoDocumento == TipoDocumentoIdentidad.Extranjero || p.TipoDocumento == TipoDocumentoIdentidad.Pasaporte) continue;
                SizeF siz = g.MeasureString(p.Paterno.Trim(), fnt_dato);
                wpaterno = Math.Max(siz.Width, wpaterno);
                siz = g.MeasureString(p.Materno.Trim(), fnt_dato);
                wmaterno = Math.Max(siz.Width, wmaterno);                
                siz = g.MeasureString(p.Nombres.Trim(), fnt_dato);
                wname = Math.Max(siz.Width, wname);
            }                      

            // When any measured width passes 38, 42 or 37 mm, the maternal and first-name tabs are
            // recomputed so that the names share the leftover of 117 mm equally. For example,
            // widths 40, 30 and 20 leave 27, giving 9 each, so tabs[1] = 34 + 40 + 9 = 83 and
            // tabs[2] = 83 + 30 + 9 = 122.
            if (wpaterno > 38 || wmaterno > 42 || wname > 37)
            {
                float rest = 117 - (wpaterno + wmaterno + wname);
                float part = rest / 3;
                tabs[1] = tabs[0] + wpaterno + part;
                tabs[2] = tabs[1] + wmaterno + part;
            }

            return tabs;
        }

        /// <summary>
        /// Keeps the order and groups of the base list. For each base group, a clone of the
        /// same-group collection from listToJoin is used when one exists. Matching is tried only
        /// when _predio.ObraGruesa is non-null. Unmatched base collections are marked as padding
        /// and added themselves, not copied, so the caller's items carry the mark afterwards.
        /// </summary>
        protected List<MaterialCollection> mergeMatCollection(List<MaterialCollection> listBaseMatColl, List<MaterialCollection> listToJoin)
        {
            List<MaterialCollection> joined = new List<MaterialCollection>();
            foreach (MaterialCollection col in listBaseMatColl)
            {
                MaterialCollection catcol = null;
                if (_predio.ObraGruesa != null)
                {
                    foreach (MaterialCollection catc in listToJoin)
                    {
                        if (catc.Grupo == col.Grupo)
                        {
                            catcol = catc;
                            break;
                        }
                    }
                }
                if (catcol != null)
                {
                    joined.Add(catcol.Clone());
                }
                else
                {
                    MarcarItemsCollection(col);
                    joined.Add(col);
                }
            }
            return joined;
        }

        /// <summary>
        /// The circle's diameter is four block-row heights (12.4 mm), centred in rect. A black
        /// triangle runs from the centre to 1 mm above the circle, lines extend 1 mm past the
        /// circle on three sides, and a white "N" is drawn over the triangle.
        /// </summary>
        protected void dibujarNorte(Graphics G, RectangleF rect)
        {
            float h = 4 * _blo_row_height;
            float xc = rect.Left + rect.Width * 0.5f;
            float yc = rect.Top + rect.Height * 0.5f;
            RectangleF circ = new RectangleF(xc, yc, h, h);
            circ.X -= h * 0.5f;
            circ.Y -= h * 0.5f;
            G.DrawEllipse(pen_2, circ);
            PointF[] triag = new PointF[]{ new PointF(xc - 1.25f , yc), new PointF(xc , circ.Top - 1), new PointF(xc +1.25f , yc)};
            G.FillPolygon(Brushes.Black, triag,FillMode.Alternate );
            G.DrawLine(pen_2, xc, yc, xc , circ.Bottom + 1);
            G.DrawLine(pen_2, circ.Left - 1, yc, xc, yc);
            G.DrawLine(pen_2, circ.Right + 1,  yc, xc, yc);
            G.DrawString("N", fnt_tbl_encab, Brushes.White, xc - 0.95f, yc - 2.2f);
        }

        /// <summary>
        /// Layout: a header row, the map below it, and a legend row added only when the parcel has
        /// area values that sum above zero. The first column is 124 mm wide, and the north arrow
        /// sits 26 mm from the right edge just under the header.
        /// </summary>
        protected void dibujarMapa(Graphics G, RectangleF rec)
        {
            float desenl = _blo_row_height * 1.3f;
            Grid gr = new Grid(rec);
            gr.AddRows(new float[] { _page_row_height });
            if (SuperficieEnRellenos(_predio) > 0)
            {
                gr.AddRows(new float[] {rec.Height - (_page_row_height + desenl)});
            }
            gr.AddColumns(new float[] { (200f) - 76 });
            gr.PaddingLeft = 1.0f;
            gr.FillCell(G, Brushes.LightGray, 0, 0);
            gr.DrawText(G, "LEVANTAMIENTO DEL PREDIO (Si es necesario adjuntar plano a escala adecuada)", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);

            RectangleF rnorte = new RectangleF(rec.Right - 26, rec.Top + _page_row_height, 26, _blo_row_height * 5);
            dibujarNorte(G, rnorte);
            gr.DrawRight(G, pen_2, 0, 0);

            Grid gr2 = gr.GetGrid(0, 1, 2, 1);
            RectangleF gr2inf = gr2.GetRectCell(0, 0);
            // The view is computed for the map cell's size. When no view can be built, the map is
            // left blank and the scale shows only its label.
            ViewBox vista = DrawUtil.GetVistaMapa(_predio, gr2inf.Size, false);
            if (vista != null)
            {
                DrawUtil.DibujarMapa(G, _predio, gr2inf, vista, _omitirGrosor, _blancoynegro, SmoothingMode.AntiAlias, GraphicsUnit.Millimeter);
            }

            string scale = "ESCALA: ";
            if (vista != null)
            {
                // The scale is the view width divided by the box width times 0.001. For example, a
                // view 50 wide in a box 100 wide gives 50 / 0.1 = 500, printed as "1:500".
                scale += "  1:" + (vista.GetView().Width / (vista.Width * 0.001)).ToString(FormatoEscala);
            }
            gr.DrawText(G, scale, 1, 0, fnt_tbl_encab, Brushes.Black, f_left);

            if (SuperficieEnRellenos(_predio) > 0)
            {
                RectangleF rcelda2 = gr.GetRectCell(0, 2, 2, 1);
                DrawUtil.DibujarLeyendaAreas(G, _predio, rcelda2, _blo_row_height * 1.3f, pen_2, pen_1, fnt_dato_ref, f_left);
            }
           

            gr.DrawBottom(G, pen_2, 0, 0);
            gr.DrawBottom(G, pen_2, 1, 0);
            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// Ten rows: the title in row 0, a three-row value table across rows 1 to 6, a heading in
        /// row 7, and the two slope rows in 8 and 9.
        /// </summary>
        protected void dibujarSupCaracTerreno(Graphics G, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            gr.DivideNRows(MAX_PLANTAS_PAGINA);
            gr.PaddingLeft = 0.5f;
            gr.FillCell(G, Brushes.LightGray, 0, 0);
            gr.DrawText(G, "SUPERFICIE DE TERRENO (m²)", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawBottom(G, pen_3, 0, 0);

            //Columna izq (valores)
            Grid grvalores = gr.GetGrid(0, 1, 1, 6);
            grvalores.DivideNColumns(2);
            grvalores.DivideNRows(3);
            grvalores.PaddingTop = 1;
            grvalores.DrawHLines(G, pen_1);
            grvalores.DrawVLines(G, pen_1);
            grvalores.DrawParagraph(G, "SUPERFICIE SEGÚN LEVANTAMIENTO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            grvalores.DrawParagraph(G, "SUPERFICIE LEGAL", 0, 1, fnt_tbl_encab, Brushes.Black, f_left);
            grvalores.DrawParagraph(G, "SUPERFICIE TOTAL CONSTRUIDA", 0, 2, fnt_tbl_encab, Brushes.Black, f_left);

            // The corrected survey area wins over the raw survey area. A missing legal area prints
            // 0.00. The constructed area falls back to GetSupConstruida when no corrected value
            // exists.
            double vals = _predio.SuperficieLevCorregida ?? _predio.SuperficieLevantamiento;
            grvalores.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 0, fnt_dato_med, Brushes.Black, f_right);
            vals = _predio.SuperficieTestimonio ?? 0;
            grvalores.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 1, fnt_dato_med, Brushes.Black, f_right);
            vals = _predio.SuperficieConstruidaCorregida ?? _predio.GetSupConstruida();
            grvalores.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 2, fnt_dato_med, Brushes.Black, f_right);


            Grid grcabez = gr.GetGrid(0, 7);
            grcabez.FillGrid(G, Brushes.LightGray);
            grcabez.DrawBorder(G, pen_3);
            grcabez.DrawText(G, "CARACTERÍSTICAS DEL TERRENO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);


            Grid grcarac = gr.GetGrid(0, 8, 1, 2);
            grcarac.AddColumns(new float[] { 27 });
            grcarac.DivideNRows(2);
            grcarac.DrawVLines(G, pen_1);
            grcarac.DrawHLines(G, pen_1);
            grcarac.PaddingTop = 0.5f;
            grcarac.DrawParagraph(G, "PENDIENTE DE TERRENO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            PendienteTerreno pend = _predio.Pendiente;
            string cad = ((int)pend).ToString() + ". " + Utility.GetEnumDescription(pend);
            grcarac.DrawParagraph(G, cad, 1, 0, fnt_dato, Brushes.Black, f_left);
            grcarac.DrawParagraph(G, "PENDIENTE DE VÍA", 0, 1, fnt_tbl_encab, Brushes.Black, f_left);
            PendienteVia pendv = _predio.PendienteDeVia;
            // A road slope of SE prints an empty cell. The terrain slope always prints its
            // number and description.
            cad = pendv != PendienteVia.SE ? ((int)pendv).ToString() + ". " + Utility.GetEnumDescription(pendv) : "";
            grcarac.DrawParagraph(G, cad, 1, 1, fnt_dato, Brushes.Black, f_left);


            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// Single-row version of the terrain characteristics that shows only the terrain slope
        /// under its heading.
        /// </summary>
        protected void dibujarCaracteristicasTerreno(Graphics G, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            gr.DivideNRows(2);
            Grid grcabez = gr.GetGrid(0, 0);
            grcabez.FillGrid(G, Brushes.LightGray);
            grcabez.DrawBottom(G, pen_3);
            grcabez.DrawText(G,"CARACTERÍSTICAS DEL TERRENO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);

            Grid grcarac = gr.GetGrid(0, 1);
            grcarac.PaddingRight = -2;
            grcarac.AddColumns(new float[] { 25});
            grcarac.DrawVLines(G, pen_1);
            grcarac.PaddingTop = 0.5f;
            grcarac.DrawParagraph(G, "PENDIENTE DE TERRENO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            PendienteTerreno pend = _predio.Pendiente;
            string cad = ((int)pend).ToString() + ". " + Utility.GetEnumDescription(pend);
            grcarac.DrawParagraph(G, cad, 1, 0, fnt_dato, Brushes.Black, f_left);
            gr.DrawBorder(G,pen_3);
        }

        /// <summary>
        /// Lists eight service flags, the single bits 1 to 128. A service reads SI only when its
        /// bit is set in the parcel's Servicios mask. For example, a mask of 5 marks the services
        /// for bits 1 and 4.
        /// </summary>
        protected void dibujarServBasicos(Graphics G, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            gr.DivideNRows(9);
            gr.PaddingLeft = 0.5f;
            gr.FillCell(G, Brushes.LightGray, 0, 0);
            gr.DrawText(G,"SERVICIOS BÁSICOS", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawBottom(G, pen_3, 0, 0);
            int nservs = 8;

            Grid grvalores = gr.GetGrid(0, 1, 1, nservs);
            grvalores.DivideNRows(nservs);
            grvalores.AddColumns(new float[] { rect.Width - 8});

            int[] servs = new int[]{ 1, 2, 4, 8, 16, 32, 64, 128};
            for (int serv = 0; serv < servs.Length; serv++)
            {
                DispServicios disp = (DispServicios)servs[serv];
                string cad = Utility.GetEnumDescription(disp).ToUpper();        
                string txt = (_predio.Servicios & disp) == disp ? "SI" : "NO";
                grvalores.DrawText(G, cad, 0, serv, fnt_tbl_encab, Brushes.Black, f_left);
                grvalores.DrawText(G, txt, 1, serv, fnt_dato, Brushes.Black, f_center);
            }
            grvalores.DrawHLines(G, pen_1);
            grvalores.DrawVLines(G, pen_1);
            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// Same check as dibujarServBasicos, but only for the first six flags (bits 1 to 32). The
        /// row count follows the array length.
        /// </summary>
        protected void dibujarServBasicosACM(Graphics G, RectangleF rect)
        {
            int[] servs = new int[]{ 1, 2, 4, 8, 16, 32};
            Grid gr = new Grid(rect);
            gr.DivideNRows(servs.Length+1);
            gr.PaddingLeft = 0.5f;
            gr.FillCell(G, Brushes.LightGray, 0, 0);
            gr.DrawText(G, "SERVICIOS BÁSICOS", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            gr.DrawBottom(G, pen_3, 0, 0);
            int nservs = servs.Length;

            Grid grvalores = gr.GetGrid(0, 1, 1, nservs);
            grvalores.DivideNRows(nservs);
            grvalores.AddColumns(new float[] { rect.Width - 8});
            
            for (int serv = 0; serv < servs.Length; serv++)
            {
                DispServicios disp = (DispServicios)servs[serv];
                string cad = Utility.GetEnumDescription(disp).ToUpper();                
                string txt = (_predio.Servicios & disp) == disp ? "SI" : "NO";
                grvalores.DrawText(G, cad, 0, serv, fnt_tbl_encab, Brushes.Black, f_left);
                grvalores.DrawText(G, txt, 1, serv, fnt_dato, Brushes.Black, f_center);
            }
            grvalores.DrawHLines(G, pen_1);
            grvalores.DrawVLines(G, pen_1);   
            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// Draws the use table and then the destination table directly below it. Each is a clone
        /// with truncated text, padded to 4 rows. Both share the same description width and header
        /// fill.
        /// </summary>
        protected void dibujarUsoDestino(Graphics G, RectangleF rect, float h_fila)
        {
            _abrevs = GetAbrevsUsoDest();

            BloqueCollection subcols = _predio.Usos.Clone();

            // Hace que el texto de uso se trunque             
            subcols.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_USOS.ToString());
            int lmax = ConfigFilas["USO"] - subcols.Count;
            if (lmax < 0) lmax = 0;
            AddFilasExtras(subcols, lmax);
            
            List<string> cols = getColumnsHeader();
            float wdt_blo = rect.Width - getNroBloquesActual() * _blo_column_width;
            Grid grid = dibujarItemCollection(G, subcols.Descripcion, "%", subcols, rect.Location, h_fila, wdt_blo, _blo_column_width, "G", true, fnt_dato, cols, null);
            PointF ptdestinos = new PointF(rect.X, grid.Rectangle.Bottom);

            subcols = _predio.Destinos.Clone();
            subcols.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_USOS.ToString());
            lmax = ConfigFilas["DESTINO"] - subcols.Count;
            if (lmax < 0) lmax = 0;
            AddFilasExtras(subcols, lmax);

            grid = dibujarItemCollection(G, subcols.Descripcion, "%", subcols, ptdestinos, h_fila, wdt_blo, _blo_column_width, "G", true, fnt_dato, cols, null);
            
            _abrevs = null;
        }

        /// <summary>
        /// Use table alone, with the same truncation, padding and widths as in dibujarUsoDestino.
        /// </summary>
        protected void dibujarUsos(Graphics G, RectangleF rect, float h_fila)
        {
            _abrevs = GetAbrevsUsoDest();
            BloqueCollection subcols = _predio.Usos.Clone();

            // Hace que el texto de uso se trunque en la linea que corresponda 
            subcols.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_USOS.ToString());
            int lmax = ConfigFilas["USO"] - subcols.Count;
            if (lmax < 0) lmax = 0;
            AddFilasExtras(subcols, lmax);

            List<string> cols = getColumnsHeader();
            float wdt_blo = rect.Width - getNroBloquesActual() * _blo_column_width;
            Grid grid = dibujarItemCollection(G, subcols.Descripcion, "%", subcols, rect.Location, h_fila, wdt_blo, _blo_column_width, "G", true, fnt_dato, cols, null);
            _abrevs = null;
        }

        /// <summary>
        /// Destination table alone, padded to the DESTINO row count.
        /// </summary>
        protected void dibujarDestinos(Graphics G, RectangleF rect, float h_fila)
        {
            _abrevs = GetAbrevsUsoDest();
            
            BloqueCollection subcols = _predio.Destinos.Clone();
            
            // Hace que el texto de uso se trunque             
            subcols.SetAttribute("_TRUNCAR_TEXTO_", TRUNC_TEXTO_USOS.ToString());
            int lmax = ConfigFilas["DESTINO"] - subcols.Count;
            if (lmax < 0) lmax = 0;
            AddFilasExtras(subcols, lmax);
            
            
            List<string> cols = getColumnsHeader();
            float wdt_blo = rect.Width - getNroBloquesActual() * _blo_column_width;
            Grid grid = dibujarItemCollection(G, subcols.Descripcion, "%", subcols, rect.Location, h_fila, wdt_blo, _blo_column_width, "G", true, fnt_dato, cols, null);
            _abrevs = null;
        }

        /// <summary>
        /// The second depreciation row is relabelled as the extension year unless its text already
        /// mentions it. For Terreno and Ninguno records every row is flagged with the padding mark.
        /// Block columns here are 1.2 mm wider than the default.
        /// </summary>
        protected void dibujarEstadoFisico(Graphics G, RectangleF rect, float row_height)
        {
            // Both tables below use block columns 1.2 mm wider than the default, 6.6 mm each, so
            // the description column shrinks by 1.2 mm per block shown.
            PointF pt = rect.Location;

            BloqueCollection subcols = _predio.Depreciacion.Clone();
            float wdt_blo_item = _blo_column_width + 1.2f;
            float wdt_blo = rect.Width - getNroBloquesActual() * wdt_blo_item;
            if (subcols != null && subcols.Count > 1 && !subcols[1].Descripcion.Contains("AMPLIACIÓN")) // Debe ser el año de AMPLIACION
            {
                subcols[1].SetAttribute("DESCRIPCION", "AÑO DE AMPLIACIÓN");
            }

            // Dibuja la grilla correspondiente           
            List<string> cols = getColumnsHeader();

            bool uuurrr = _predio.TipoRegistro == TipoRegistroPredio.Terreno || _predio.TipoRegistro == TipoRegistroPredio.Ninguno;
            if (uuurrr) MarcarItemsCollection(subcols);

            Grid grid = dibujarItemCollection(G, subcols.Descripcion, "", subcols, pt, row_height, wdt_blo, wdt_blo_item, "G", true, fnt_dato, cols, null);
            pt = new PointF(pt.X, grid.Rectangle.Bottom);

            subcols = _predio.EstadoFisico.Clone();
            if(uuurrr) MarcarItemsCollection(subcols);

            // The physical-state table is drawn just below the depreciation table and passes "_X_"
            // as its data format instead of "G".
            grid = dibujarItemCollection(G, subcols.Descripcion, "", subcols, pt, row_height, wdt_blo, wdt_blo_item, "_X_", true, fnt_dato, cols, null);
            
        }

        /// <summary>
        /// Draws only the depreciation table, with the wider block columns. Its second row is
        /// relabelled and, for Terreno or Ninguno records, its rows are marked as padding.
        /// </summary>
        protected void dibujarDepreciacion(Graphics G, RectangleF rect, float row_height)
        {
            PointF pt = rect.Location;

            BloqueCollection subcols = _predio.Depreciacion.Clone();
            float wdt_blo_item = _blo_column_width + 1.2f;
            float wdt_blo = rect.Width - getNroBloquesActual() * wdt_blo_item;
            if (subcols != null && subcols.Count > 1 && !subcols[1].Descripcion.Contains("AMPLIACIÓN")) // Debe ser el año de AMPLIACION
            {
                subcols[1].SetAttribute("DESCRIPCIÓN", "AÑO DE AMPLIACIÓN");
            }

            // Dibuja la grilla correspondiente           
            List<string> cols = getColumnsHeader();

            bool uuurrr = _predio.TipoRegistro == TipoRegistroPredio.Terreno || _predio.TipoRegistro == TipoRegistroPredio.Ninguno;
            if (uuurrr) MarcarItemsCollection(subcols);

            Grid grid = dibujarItemCollection(G, subcols.Descripcion, "", subcols, pt, row_height, wdt_blo, wdt_blo_item, "G", true, fnt_dato, cols, null);
        }

        /// <summary>
        /// Per-block columns here are 8.2 mm. A title row comes first, and the table starts in the
        /// cell below it with two-decimal values in the small font.
        /// </summary>
        protected void dibujarSuperficieConstruida(Graphics G, RectangleF ubic, BloqueCollection sup_bloques, float h_row)
        {
            float wtotalclmn = 8.2f;
            float wdtblo = ubic.Width - getNroBloquesActual() * wtotalclmn;
            Grid grtitle = new Grid(ubic);
            grtitle.AddRows(new float[] { h_row });
            grtitle.FillCell(G, Brushes.LightGray, 0, 0);
            grtitle.DrawCell(G, pen_3, 0, 0);
            grtitle.DrawText(G, "SUPERFICIE CONSTRUIDA (m²)", 0, 0, fnt_tbl_encab, Brushes.Black, f_center);

            List<string> cols = getColumnsHeader();
            RectangleF rdr = grtitle.GetRectCell(0, 1);
            Grid grid = dibujarItemCollection(G, sup_bloques.Descripcion, "", sup_bloques, rdr.Location, h_row, wdtblo, wtotalclmn,  FormatoNumero,  false, fnt_dato_sm, cols, null);
        }

        /// <summary>
        /// Four stacked bands: a title, the per-plant table, a second title and the prorate table.
        /// Each table's row height is its band height divided by item count + 1, the extra row
        /// being the header. For example, 9 items get a tenth of their band each.
        /// </summary>
        protected void dibujarSuperficieConstruidaMatriz(Graphics G, RectangleF ubic, BloqueCollection tbl_sup_tabla, BloqueCollection tbl_prorrata)
        {
            float wtotalclmn = 8.2f;
            float wb = ubic.Width - getNroBloquesActual() * wtotalclmn;
            
            float[] hyrow = new float[] { 10.3f , 89.2f , 6.9f , 66.1f };
            
            Grid gr = new Grid(ubic);
            gr.DivideNRows(hyrow);
            Grid grid1 = gr.GetGrid(0, 0);
            grid1.FillGrid(G, Brushes.LightGray);
            grid1.DrawParagraph(G, "MATRIZ POR TABLA\nSUPERFICIES CONSTRUIDAS (m²)\nPRIVADAS Y COMUNES POR PLANTA", 0, 0, fnt_tbl_encab, Brushes.Black, f_center);
            List<string> cols = getColumnsHeader();            
            RectangleF rdr = gr.GetRectCell(0, 1);
            float h_row = rdr.Height / (tbl_sup_tabla.Count + 1);
            dibujarItemCollection(G, tbl_sup_tabla.Descripcion, "", tbl_sup_tabla, rdr.Location, h_row, wb, wtotalclmn, FormatoNumero, false, fnt_dato_sm, cols, null);

            Grid grid2 = gr.GetGrid(0, 2);
            grid2.FillGrid(G, Brushes.LightGray);
            grid2.DrawParagraph(G, "MATRIZ A PRORRATA\nSUPERFICIES CONSTRUIDAS (m²)", 0, 0, fnt_tbl_encab, Brushes.Black, f_center);
            rdr = gr.GetRectCell(0, 3);
            h_row = rdr.Height / (tbl_prorrata.Count + 1);
            List<string> cols2 = new List<string>() { "PRIVADA", "COMÚN", "TOTAL" };
            

            Grid grproYes;
            Config cfginv = Config.GetXConfig();
            cfginv.AlturaFilas = h_row;
            // The prorate table's description column is twice the normal width. The rest of ubic
            // is split evenly across the collection's blocks, and block indexes 0 to 2 are shown
            // under PRIVADA, COMÚN and TOTAL.
            cfginv.AnchoColDesc = wb * 2;
            cfginv.AnchoColumnas = (ubic.Width - cfginv.AnchoColDesc) / tbl_prorrata.NumeroBloques;
            cfginv.SufijoEncab = "";
            cfginv.FormatoDato = FormatoNumero;
            cfginv.ColorRellenoEncab = null;
            cfginv.FuenteDato = fnt_dato_sm;
            cfginv.TacharDatosNulos = TacharFilasVacias;

            
            int nbloques = tbl_prorrata.NumeroBloques;
            List<int> blocols = new List<int>() { 0,1,2 };
            DrawUtil.DibujarItemCollection(G, tbl_prorrata, rdr.Location, nbloques, blocols, cfginv, out grproYes, tbl_prorrata.Descripcion, cols2, null);

            gr.DrawGrid(G, pen_3, pen_2);
        }

        /// <summary>
        /// Two-row surface table under a title: the survey area (corrected value first) and the
        /// legal area, which prints 0.00 when missing.
        /// </summary>
        protected void dibujarSuperficieTerreno(Graphics G, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            gr.AddRows(new float[]{_page_row_height});
            gr.PaddingLeft = 0.5f;
            Grid grtitle = gr.GetGrid(0, 0);
            grtitle.FillCell(G, Brushes.LightGray, 0, 0);
            grtitle.DrawText(G, "SUPERFICIE DE TERRENO (m²)", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            grtitle.DrawBottom(G, pen_3, 0, 0);

            Grid grtable = gr.GetGrid(0, 1, 1, 1);
            grtable.DivideNColumns(2);
            grtable.DivideNRows(2);
            grtable.PaddingTop = 1.0f;
            grtable.DrawHLines(G, pen_1);
            grtable.DrawVLines(G, pen_1);
            grtable.DrawParagraph(G, "SUPERFICIE SEGÚN LEVANTAMIENTO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            grtable.DrawParagraph(G, "SUPERFICIE LEGAL", 0, 1, fnt_tbl_encab, Brushes.Black, f_left);
            double vals = _predio.SuperficieLevCorregida ?? _predio.SuperficieLevantamiento;
            grtable.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 0, fnt_dato_med, Brushes.Black, f_right);
            vals = _predio.SuperficieTestimonio ?? 0;
            grtable.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 1, fnt_dato_med, Brushes.Black, f_right);
            


            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// One row: the label takes 6.3 parts and the value 3.7 parts of the width. The constructed
        /// area uses the corrected value when there is one.
        /// </summary>
        protected void dibujarSuperficieConstruidaTotal(Graphics G, RectangleF rect)
        {
            // Dibujar
            Grid grtitle = new Grid(rect);
            grtitle.DivideNColumns(new float[]{ 6.3f, 3.7f});
            grtitle.PaddingLeft = 0.5f;
            grtitle.FillCell(G, Brushes.LightGray, 0, 0);
            Grid gr = grtitle.GetGrid(0, 0);
            gr.PaddingRight = -2.0f;
            gr.DrawParagraph(G, "SUPERFICIE TOTAL CONSTRUIDA", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            
            double vals = _predio.SuperficieConstruidaCorregida ?? _predio.GetSupConstruida();
            grtitle.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 0, fnt_dato, Brushes.Black, f_right);
            grtitle.DrawVLines(G, pen_1);
            grtitle.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// Matrix version: the survey area and the total constructed area, with the second row
        /// shaded grey.
        /// </summary>
        protected void dibujarSuperficieMatriz(Graphics G, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            gr.AddRows(new float[]{_page_row_height});
            gr.PaddingLeft = 0.5f;
            Grid grtitle = gr.GetGrid(0, 0);
            grtitle.FillCell(G, Brushes.LightGray, 0, 0);
            grtitle.DrawText(G, "SUPERFICIE DE TERRENO (m²)", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            grtitle.DrawBottom(G, pen_3, 0, 0);

            Grid grtable = gr.GetGrid(0,1,1,1);
            grtable.DivideNColumns(2);
            grtable.DivideNRows(2);
            grtable.PaddingTop = 1.0f;            
            grtable.FillCell(G,Brushes.LightGray, 0 , 1);
            grtable.DrawParagraph(G, "SUPERFICIE SEGÚN LEVANTAMIENTO", 0, 0, fnt_tbl_encab, Brushes.Black, f_left);
            grtable.DrawParagraph(G, "SUPERFICIE TOTAL CONSTRUIDA", 0, 1, fnt_tbl_encab, Brushes.Black, f_left);
            double vals = _predio.SuperficieLevCorregida ?? _predio.SuperficieLevantamiento;
            grtable.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 0, fnt_dato_med, Brushes.Black, f_right);
            vals = _predio.SuperficieConstruidaCorregida ?? _predio.GetSupConstruida();
            grtable.DrawParagraph(G, vals.ToString(Formato) + " m²", 1, 1, fnt_dato_med, Brushes.Black, f_right);
            grtable.DrawTop(G, pen_2);
            grtable.DrawHLines(G, pen_2);
            grtable.DrawVLines(G, pen_1);
            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// The box grows upward from ubic, so ubic.Y is its bottom edge. With seccion 0 every
        /// observation is listed; any other value lists only that section's observations. The
        /// height is the measured text height, but never less than three block rows (9.3 mm). The
        /// rightmost 30 mm hold the date and page cells.
        /// </summary>
        protected void dibujarObservaciones(Graphics G, PointF ubic, float wdt, out RectangleF box, int seccion)
        {
            float xc = ubic.X;
            float yc = ubic.Y;

            StringBuilder obst = new StringBuilder();
            obst.AppendLine("OBSERVACIONES:");
            if (_predio.ListaObservaciones != null)
            {
                foreach (ItemObservacion obs in _predio.ListaObservaciones)
                {
                    if (obs.Seccion == seccion)
                    {
                        obst.AppendLine("- " + obs.Observacion);
                    }
                    else if (seccion == 0 && obs.Seccion != seccion)
                    {
                        obst.AppendLine("- " + obs.Observacion);
                    }
                }
            }
            float wtx = wdt - 30;
            // AppendLine leaves a trailing newline; trimming it keeps the measurement from
            // counting an empty last line.
            string txt = obst.ToString().TrimEnd(Environment.NewLine.ToCharArray());
            SizeF tallatxt = G.MeasureString(txt, fnt_tbl_encab, new SizeF(wtx,  _blo_row_height * 10));
            float hrow = _blo_row_height * 3;
            hrow = tallatxt.Height < hrow ? hrow : (float)tallatxt.Height;

            RectangleF r = new RectangleF(xc, yc - hrow, wdt, hrow);
            Grid areaTabla = new Grid(r);
            areaTabla.AddColumns(new float[] { wtx });
            RectangleF rtxt = areaTabla.GetRectCell(0, 0);
            G.DrawString(txt, fnt_tbl_encab, Brushes.Black, rtxt, f_left_top);
            areaTabla.DrawVLines(G, pen_2);

            areaTabla.AddRows(new float[] { hrow * 0.5f });
            RectangleF rfecha = areaTabla.GetRectCell(1, 0, 1, 1);
            Grid grfecha = new Grid(rfecha);
            G.DrawString("FECHA", fnt_tbl_encab, Brushes.Black, new PointF(rfecha.X + 0.5f, rfecha.Y + 0.5f));
            rfecha.X += 5;
            rfecha.Width -= 5;
            // The month abbreviation follows the current culture and is upper-cased. For example,
            // "05/ENE/2023" in a Spanish culture.
            G.DrawString(_predio.FechaRegistro.ToString("dd/MMM/yyyy").ToUpper(), fnt_dato, Brushes.Black, rfecha, f_center);

            RectangleF rpagina = areaTabla.GetRectCell(1, 1, 1, 1);
            Grid grpg = new Grid(rpagina);
            G.DrawString("PÁGINA", fnt_tbl_encab, Brushes.Black, new PointF(rpagina.X + 0.5f, rpagina.Y + 0.5f));
            rpagina.X += 5f;
            rpagina.Width -= 5;
            // Page numbers are shown one-based. For example, _currPage 0 of 3 prints "1 de 3".
            G.DrawString((_currPage+1).ToString() + " de " + _totalPages.ToString(), fnt_dato, Brushes.Black, rpagina, f_center);
            areaTabla.DrawBorder(G, pen_3);

          
            box = r;
        }
        
        protected void dibujarTextoAjustado(Graphics G, string texto, RectangleF recdelim, Font fuente, StringFormat fmttexto)
        {
            dibujarTextoAjustado(G, texto, recdelim, fuente, fmttexto, Brushes.Black);
        }

        protected void dibujarTextoAjustado(Graphics G, string texto, RectangleF recdelim, Font fuente, StringFormat fmttexto, Brush brocha)
        {
            DrawUtil.DibujarTextoAjustado(G, texto, recdelim, fuente, fmttexto, brocha);
        }

        /// <summary>
        /// Address box: a 5 mm top row with a 15 mm label and a 52 mm zone cell, then a 9 mm area
        /// with the street line. A missing address is drawn from an empty DireccionPredio so the
        /// labels still print.
        /// </summary>
        protected void dibujarUbicacionPredio(Graphics G, PointF ubic, out RectangleF box)
        {
            float xc = ubic.X;
            float yc = ubic.Y;
            float wletras = 15;
            float wzona = _width - 104;
            float htotal = 17;
            box = new RectangleF(xc, yc, wzona, htotal);
            
            G.FillRectangle(Brushes.LightGray, ubic.X, ubic.Y, 15, 5);
            Grid grDireccion = new Grid(new RectangleF(xc, yc, wzona, 5));
            grDireccion.AddColumns(new float[] { wletras, 52});    
            DireccionPredio porte = _predio.Direccion ?? new DireccionPredio();
            RectangleF r1 = grDireccion.GetRectCell(0, 0);
            G.DrawString("DIRECCION", fnt_tbl_encab, Brushes.Black, r1, f_left);
            G.DrawRectangle(pen_1, r1.X, r1.Y, r1.Width, r1.Height);
            

            RectangleF r2 = grDireccion.GetRectCell(1, 0);            
            DrawUtil.DibujarTextoAjustado(G, "ZONA: " + porte.Zona, r2, fnt_dato, f_center, Brushes.Black);
            G.DrawRectangle(pen_1, r2.X, r2.Y, r2.Width, r2.Height);

            string linea = "CALLE / AVENIDA / PASAJE";
            grDireccion.ClearTabs();
            grDireccion.Rectangle = new RectangleF(xc, yc+5, wzona, 9f);
            grDireccion.AddRows(new float[] { _blo_row_height });
            RectangleF r3 = grDireccion.GetRectCell(0, 0);
            G.DrawString(linea, fnt_tbl_encab, Brushes.Black, r3, f_left);
            grDireccion.AddColumns(new float[] { 74, 6 });
            RectangleF r4 = grDireccion.GetRectCell(0, 1);
            linea = porte.TipologiaVia != TipoVia.Ninguno ? Utility.GetEnumDescription(porte.TipologiaVia).ToUpper() + " " + porte.NombreVia : porte.NombreVia;
            // A street text wider than its cell is drawn top-aligned in a box two text lines high.
            // The height comes from measuring two sample lines in the same font.
            if (G.MeasureString(linea, fnt_dato).Width > r4.Width)
            {
                
                SizeF size = G.MeasureString("LINEA 1" + System.Environment.NewLine + "LINEA 2" + System.Environment.NewLine, fnt_dato, r4.Size);
                RectangleF row = new RectangleF(r4.Location, new SizeF(r4.Width - 6, (float)size.Height));
                G.DrawString(linea, fnt_dato, Brushes.Black, row, f_left_top);
            }
            else
            {
                G.DrawString(linea, fnt_dato, Brushes.Black, r4, f_center);
            }

            // The returned box is 4 mm wider than the zone width. Its border is drawn 31 mm
            // narrower than the returned box.
            box = new RectangleF(ubic.X, ubic.Y, wzona + 4, htotal);
            G.DrawRectangle(pen_3, box.X, box.Y, box.Width - 31, box.Height);
        }

        /// <summary>
        /// Eight labels in two label/value column pairs of four rows. The label columns take the
        /// width of the widest label, measured at a 5 mm minimum, and the two value columns split
        /// what is left.
        /// </summary>
        protected void dibujarDatosGeneralesPredio(Graphics G, RectangleF rec, Pen borde, Pen lineas)
        {
            string[] campos = new string[] {
                "CÓDIGO CATASTRAL:",
                "NÚMERO INMUEBLE:",
                "ZONA:",
                "SECTOR:",
                "DIRECCIÓN:", 
                "NÚMERO PUERTA:", 
                "EDIFICIO:", 
                "BLOQUE:" };

            float wtit = 5;
            foreach (string cad in campos) wtit = Math.Max((float)G.MeasureString(cad, fnt_dato).Width, wtit);
            float wdato = (rec.Width - wtit * 2) / 2;
            Grid grtable = new Grid(rec);
            grtable.AddColumns(new float[] { wtit, wdato, wtit });            
            grtable.DivideNRows(4);
            grtable.DrawText(G, campos[0], 0, 0, fnt_dato, Brushes.Black, f_left);
            grtable.DrawText(G, campos[1], 0, 1, fnt_dato, Brushes.Black, f_left);
            grtable.DrawText(G, campos[2], 0, 2, fnt_dato, Brushes.Black, f_left);
            grtable.DrawText(G, campos[3], 0, 3, fnt_dato, Brushes.Black, f_left);
            grtable.DrawText(G, campos[4], 2, 0, fnt_dato, Brushes.Black, f_left);
            grtable.DrawText(G, campos[5], 2, 1, fnt_dato, Brushes.Black, f_left);
            grtable.DrawText(G, campos[6], 2, 2, fnt_dato, Brushes.Black, f_left);
            grtable.DrawText(G, campos[7], 2, 3, fnt_dato, Brushes.Black, f_left);

            if (_predio.CodigoCatastral != null)
            {
                string[] arrcod = _predio.CodigoCatastral.ToArrayString();
                // Code parts are joined with hyphens. For example, parts 1, 23 and 4 print as
                // "1-23-4".
                grtable.DrawText(G, string.Join("-", arrcod), 1, 0, fnt_dato, Brushes.Black, f_left);
            }
            if (!string.IsNullOrEmpty(_predio.NumeroInmueble)) grtable.DrawText(G, _predio.NumeroInmueble,  1, 1, fnt_dato, Brushes.Black, f_left);

            DireccionPredio pregion = _predio.Direccion;

            if (pregion != null)
            {
                if (!string.IsNullOrEmpty(pregion.Zona)) grtable.DrawText(G, pregion.Zona,  1, 2, fnt_dato, Brushes.Black, f_left);
                grtable.DrawText(G, pregion.Sector, 1, 3, fnt_dato, Brushes.Black, f_left);
                string tipovia = pregion.TipologiaVia != TipoVia.Ninguno ? Utility.GetEnumDescription(pregion.TipologiaVia).ToUpper() + " " + pregion.NombreVia : pregion.NombreVia;
                grtable.DrawText(G, tipovia , 3, 0, fnt_dato, Brushes.Black, f_left);
                grtable.DrawText(G, pregion.NumeroPuerta , 3, 1, fnt_dato, Brushes.Black, f_left);
                grtable.DrawText(G, pregion.Edificio , 3, 2, fnt_dato, Brushes.Black, f_left);
                grtable.DrawText(G, pregion.Bloque , 3, 3, fnt_dato, Brushes.Black, f_left);
            }  
                        
            grtable.DrawGrid(G, borde, lineas);
        }

        /// <summary>
        /// Footer: a 6.5 mm note row, then a strip of three 54 mm cells (staff labels, professional
        /// signature, applicant signature) followed by the date and page cell.
        /// </summary>
        protected void dibujarPieFormulario(Graphics G, RectangleF rect)
        {

            Grid gr = new Grid(rect);
            gr.AddRows(new float[] { 6.5f });
            gr.PaddingLeft = 1;
            gr.PaddingBottom = -1;
            gr.PaddingRight = 1;

            // Splitting on both '\r' and '\n' leaves an empty piece between them. Empty pieces are
            // skipped, so "A\r\nB" becomes "NOTA: A B ".
            string[] lineas = Resources.TextoDeclaracionJurada.Split("\r\n".ToCharArray());
            StringBuilder texto = new StringBuilder();
            texto.Append("NOTA: ");
            foreach (string st in lineas)
            {
                texto.Append(st != string.Empty ? st + " " : "");
            }
            gr.DrawParagraph(G, texto.ToString(), 0, 0, fnt_itm_desc, Brushes.Black, f_left);
                      
            gr.DrawBottom(G, pen_3, 0, 0);

            Grid graval = new Grid(gr.GetRectCell(0, 1));
            graval.AddColumns(new float[]{ 54, 54, 54});
            Grid gralft = graval.GetGrid(0 , 0);
            gralft.DivideNRows(2);
            gralft.DrawText(G, "Supervisor de Registro Catastral:", 0, 0, fnt_dato_ref, Brushes.Black, f_left_top);
            gralft.DrawText(G, "Procesador Catastral:", 0, 1, fnt_dato_ref, Brushes.Black, f_left_top);
            gralft.DrawHLines(G, pen_1);

            Grid grfirma = graval.GetGrid(1, 0);
            grfirma.AddRows(new float[] { grfirma.Rectangle.Height - 3 });
            grfirma.DrawText(G, "Firma Profesional", 0, 1, fnt_dato_ref, Brushes.Black, f_center);


            Grid grsolic = graval.GetGrid(2, 0);
            grsolic.AddRows(new float[] { grsolic.Rectangle.Height - 3 });
            grsolic.DrawText(G, "Firma Solicitante", 0, 1, fnt_dato_ref, Brushes.Black, f_center);

            Grid grrig = graval.GetGrid(3, 0 );
            grrig.PaddingTop = 0.5f;
            grrig.PaddingLeft = 0.5f;
            grrig.DivideNRows(2);
            grrig.DrawText(G, "FECHA:", 0, 0, fnt_dato_ref, Brushes.Black, f_left_top);
            grrig.DrawText(G, _predio.FechaRegistro.ToString("dd/MM/yyyy"), 0, 0, fnt_dato, Brushes.Black, f_center);
            grrig.DrawText(G, "PÁGINA:", 0, 1, fnt_dato_ref, Brushes.Black, f_left_top);
            string pag = string.Format("{0} de {1}", _currPage + 1, _totalPages);
            grrig.DrawText(G, pag , 0, 1, fnt_dato, Brushes.Black, f_center);
            grrig.DrawHLines(G, pen_1);
            graval.DrawVLines(G, pen_2);  
            
            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// Variant footer: a 12 mm row with the declaration text on a 168 mm left cell and date and
        /// page in the rest, then four equal signature cells below it.
        /// </summary>
        protected void dibujarPieFormularioACM(Graphics G, RectangleF rect)
        {
            Grid gr = new Grid(rect);
            gr.AddRows(new float[]{12});
            gr.PaddingLeft = 1;
            gr.PaddingBottom = -1;
            
            Grid grleft = gr.GetGrid(0,0);
            grleft.AddColumns(new float[]{ 168 , 32});
            grleft.PaddingRight = -2; 
            grleft.PaddingLeft = 0.5f;
            string texto = Properties.Resources.TextoDeclaracionJuradaACM;
            Font lit = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(5.3f), GraphicsUnit.World);
            grleft.DrawParagraph(G, texto, 0, 0, lit, Brushes.Black, f_left);
            
            gr.DrawHLines(G, pen_2);
                       

            Grid grright = grleft.GetGrid(1, 0 ); 
            grright.PaddingTop = 0.5f;
            grright.PaddingLeft = 1;
            grright.PaddingRight = 0;
            grright.DivideNRows(2);
            grright.DrawText(G, "FECHA:", 0, 0, fnt_dato_ref, Brushes.Black, f_left_top);
            grright.DrawText(G, _predio.FechaRegistro.ToString("dd/MM/yyyy"), 0, 0, fnt_dato, Brushes.Black, f_center);
            grright.DrawText(G, "PÁGINA:", 0, 1, fnt_dato_ref, Brushes.Black, f_left_top);
            string pag = string.Format("{0} de {1}", _currPage + 1, _totalPages);
            grright.DrawText(G, pag , 0, 1, fnt_dato, Brushes.Black, f_center);
            grright.DrawHLines(G, pen_1);
            grright.DrawLeft(G, pen_2);
            
            Grid grfirmas = new Grid(gr.GetRectCell(0, 1));
            grfirmas.DivideNColumns(4);
            grfirmas.DivideNRows(new float[] {15, 4 });
            //Firmas
            grfirmas.DrawText(G, "Supervisor de Registro Catastral", 0, 1, fnt_dato_ref, Brushes.Black, f_center);
            grfirmas.DrawText(G, "Procesador Catastral", 1, 1, fnt_dato_ref, Brushes.Black, f_center);
            grfirmas.DrawText(G, "Firma Profesional", 2, 1, fnt_dato_ref, Brushes.Black, f_center);
            grfirmas.DrawText(G, "Firma Solicitante", 3, 1, fnt_dato_ref, Brushes.Black, f_center); 
           
            grfirmas.DrawVLines(G, pen_1);
            gr.DrawBorder(G, pen_3);
        }

        /// <summary>
        /// If the configured paper has zero width or height, a 215 × 330 mm custom size is
        /// installed. Margins are then set to 100 hundredths of an inch (one inch) on each side.
        /// The stored paper dimensions are read from the PaperSize object fetched before that
        /// check.
        /// </summary>
        protected void checkPageSize()
        {
            PaperSize pz = PrinterSettings.DefaultPageSettings.PaperSize;
            if (pz.Width == 0 || pz.Height == 0)
            {
                int ancho = (int)Utility.MilimeterToCP(215);
                int alto = (int)Utility.MilimeterToCP(330); // Para oficio es 356
                PaperSize paperA4 = new PaperSize("Personal 8x13", ancho, alto);
                PrinterSettings.DefaultPageSettings.PaperSize = paperA4;
            }
            _papelAncho = pz.Width;
            _papelAlto = pz.Height;
            PrinterSettings.DefaultPageSettings.Margins = new Margins(100, 100, 100, 100);
        }
        #endregion                

        #region Propiedades Adicionales   

        /// <summary>
        /// Hatch fills and pens chosen by Config for the current colour and weight flags;
        /// iniciarParametros replaces them on every call.
        /// </summary>
        public Dictionary<TipoPoligonoPH, HatchBrush> RellenosPH;
        public Dictionary<TipoPoligonoPH, Pen> BordesPH;
        public Dictionary<TipoAreaPredio, HatchBrush> RellenoAreas;
        public Dictionary<TipoAreaPredio, HatchBrush> RellenoAreas2;
        public Dictionary<EstiloLineaMapa, Pen> EstiloLineas;
        /// <summary>
        /// Page number checked by pageInRange when the printer asks for the current page only.
        /// </summary>
        public int paginaActual = 0;
        /// <summary>
        /// The printable-area outline in OnPrintPage is drawn only when this is PrintToPreview.
        /// </summary>
        public PrintAction AccionImprimir = PrintAction.PrintToFile;

        protected RectangleF printableArea;
        protected RectangleF marginBounds;
        protected int availableWidth;
        protected int availableHeight;
        protected int _papelAncho;
        protected int _papelAlto;

        public bool ResaltarDesbordeTexto = false;
        public bool VisualizarAreaImpresion = false;       

        #endregion

        #region Eventos de Impresión

        /// <summary>
        /// The paper size check runs at the start of every print job, before any page is drawn, and
        /// every job starts again from the first page.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            Reset();
            checkPageSize();
        }

        /// <summary>
        /// Each call draws at most one page. It skips pages outside the printer range, draws the
        /// first page that is in range, and advances _currPage. For example, with 3 pages and range
        /// 2 to 3: the first call skips page 1, draws page 2 and reports more pages; the second
        /// call draws page 3 and reports none.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics g = e.Graphics;
            g.ResetTransform();
            // Millimetre page units match the World-unit fonts and millimetre pen widths defined
            // above.
            g.PageUnit = GraphicsUnit.Millimeter;

            bool OAM = this.OriginAtMargins;
            bool UHM = this.UseHardMargins;
            Margins mgs = this.DefaultPageSettings.Margins;
            Rectangle bnd = this.DefaultPageSettings.Bounds;
            RectangleF bnd2 = this.DefaultPageSettings.PrintableArea;
            bool horiz = PrinterSettings.DefaultPageSettings.Landscape;

            if (VisualizarAreaImpresion && AccionImprimir == PrintAction.PrintToPreview)
            {
                Pen p = new Pen(Color.Red, 0.25f);
                p.DashStyle = DashStyle.Dash;
                RectangleF rdimp = Utility.CP2MMRect(bnd2);
                // The printable area is converted to millimetres, and its width and height are
                // swapped in landscape.
                g.DrawRectangle(p, rdimp.X, rdimp.Y, horiz ? rdimp.Height : rdimp.Width, horiz ? rdimp.Width : rdimp.Height);
            }
            
            bool evalPages = false;
            // pageInRange takes a one-based page number, so _currPage + 1 is the page being
            // tested.
            while (!evalPages && _currPage < _totalPages)
            {
                if (!pageInRange(_currPage + 1, e.PageSettings.PrinterSettings))
                {
                    _currPage++;
                    continue;
                }
                
                if (_currPage < _totalPages)
                {
                    DibujarPagina(g);                    
                }
                evalPages = true;
                _currPage++;
            }

            // More pages are requested only when the next page exists and is also in range. A gap
            // in the range therefore ends the job.
            if (_currPage < _totalPages && pageInRange(_currPage+1, e.PageSettings.PrinterSettings))
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Implementations must store the parcel in _predio; most drawing helpers depend on it.
        /// </summary>
        public abstract void SetPredio(PredioCatastro predio);        

        /// <summary>
        /// Draws page _currPage. OnPrintPage calls it before advancing the counter, so helpers see
        /// the zero-based index of the page being drawn.
        /// </summary>
        public abstract void DibujarPagina(Graphics g);

        /// <summary>
        /// Legend text for one area type. For example, 120.5 prints as "DESC =120.50m2" using the
        /// invariant format. For OTRA, a non-blank DESCRIPCION_AREA_OTRA attribute replaces the
        /// enum description. Any exception, such as a type missing from the area list, returns
        /// "---".
        /// </summary>
        public static string GetLeyendaAreasDescVal(PredioCatastro _predio, TipoAreaPredio tarea)
        {
            try
            {
                double superficie = _predio.ListaAreas[tarea];
                string desc = Utility.GetEnumDescription(tarea);
                if (tarea == TipoAreaPredio.OTRA)
                {
                    string descotra = _predio.GetAttribute("DESCRIPCION_AREA_OTRA");
                    if (!string.IsNullOrWhiteSpace(descotra)) desc = descotra.Trim();
                }
                return string.Format("{0} ={1}m2", desc, superficie.ToString(FormatoNumero, NFI));
            }
            catch
            {
                return "---";
            }
        }

        /// <summary>
        /// Sum of all area values, or 0 when the list is null or empty. dibujarMapa adds its legend
        /// row only when this is above zero.
        /// </summary>
        public static double SuperficieEnRellenos(PredioCatastro _predio)
        {
            double total = 0;
            if (_predio.ListaAreas != null && _predio.ListaAreas.Count > 0)
            {
                foreach (TipoAreaPredio tarea in _predio.ListaAreas.Keys)
                {
                    total += _predio.ListaAreas[tarea];
                }
            }
            return total;
        }

        /// <summary>
        /// Appends filasExtras blank rows with empty descriptions, each marked as padding. Zero or
        /// a negative count adds nothing.
        /// </summary>
        public static void AddFilasExtras(ItemsCollection itmcol , int filasExtras)
        {
            for (int i = 0; i < filasExtras; i++)
            {
                ItemBloques fila = new ItemBloques(string.Empty);
                MarcarItemBloques(fila);
                itmcol.AddItem(fila);
            }
        }

        /// <summary>
        /// Adds derived rows only when missing. An "NC" row is cloned from the CARPORT row of the
        /// computed usable-surface table and added only if its values sum above zero. A "TOTALES"
        /// row is cloned from the UTIL row and always added. Existing rows with those names are
        /// kept as they are.
        /// </summary>
        public static void AddSumatorias(BloqueCollection tbl_superficies, BloqueCollection tablaUsos)
        {
            if (tbl_superficies == null) return;
            ItemBloques sum = tbl_superficies.GetByDescription("TOTALES");
            ItemBloques ins = tbl_superficies.GetByDescription("NC");

            BloqueCollection utilcol = PredioCatastro.CalcularSupUtilConstruida(tbl_superficies, tablaUsos);
            if (ins == null)
            {
                ins = utilcol.GetByDescription("CARPORT").Clone();
                ins.Descripcion = "NC";
                if (ins.SumarValores() > 0) { tbl_superficies.AddItem(ins);}
            }
            if (sum == null)
            {
                sum = utilcol.GetByDescription("UTIL").Clone();
                sum.Descripcion = "TOTALES";
                tbl_superficies.AddItem(sum);
            }
            return;
        }

        /// <summary>
        /// Rebuilds the collection so that regular rows come first, then blank padding up to
        /// nrofilas regular rows, then NC and TOTALES last. filas_extras counts only NC and
        /// TOTALES. For example, 3 regular rows with NC and TOTALES and nrofilas 5 give 3 + 2
        /// blanks + NC + TOTALES, with filas_extras 2. If several rows share a special name, only
        /// the last one is kept.
        /// </summary>
        public static void ExpandirTotales(ItemsCollection itmcoll , int nrofilas , out int filas_extras)
        {
            filas_extras = 0;
            List<ItemBloques> catedrales = new List<ItemBloques>();
            ItemBloques tots = null;
            ItemBloques nc = null;

            foreach (ItemBloques ibl in itmcoll)
            {
                if (ibl.Descripcion == "TOTALES")
                {
                    tots = ibl;
                }
                else if (ibl.Descripcion == "NC")
                {
                    nc = ibl;
                }
                else
                {
                    catedrales.Add(ibl);
                }
            }
            
            itmcoll.ClearItems();
            foreach (ItemBloques c in catedrales) itmcoll.AddItem(c);

            int fes = nrofilas - itmcoll.Count;
            if (fes < 0) fes = 0;
            AddFilasExtras(itmcoll, fes);            
            if (nc != null)
            {
                itmcoll.AddItem(nc);
                filas_extras++;
            }
            if (tots != null)
            {
                itmcoll.AddItem(tots);
                filas_extras++;
            }           
        }

        /// <summary>
        /// Marks every row of the collection with the padding attribute.
        /// </summary>
        public static void MarcarItemsCollection(ItemsCollection itmcoll)
        {
            foreach (ItemBloques ibl in itmcoll) MarcarItemBloques(ibl);
        }
        public static void MarcarItemBloques(ItemBloques iblo)
        {
            iblo.SetAttribute(KEY_FILA_EXTRA, "SI");
        }

        /// <summary>
        /// Configured row count for a material group, looked up by the description of its Grupo. A
        /// null collection or an unlisted group returns 0.
        /// </summary>
        public static int GetNroFilasMatCol(MaterialCollection mc)
        {
            if (mc == null) return 0;
            string nm = Utility.GetEnumDescription(mc.Grupo);
            if (ConfigFilas.ContainsKey(nm))
            {
                return ConfigFilas[nm];
            }
            return 0;
        }

        /// <summary>
        /// This row count must mirror dibujarMaterialesBloques. It counts one title row for OBRA
        /// GRUESA (skipped for PropiedadHorizontal), one title for ACABADO, and each collection's configured
        /// rows plus one header row. Terreno uses the templates built with the PropiedadUnifamiliar type, as the
        /// drawing does.
        /// </summary>
        public static int GetNumeroFilasMateriales(PredioCatastro predio)
        {
            if (predio == null) return 0;

            int nfilas = 0;

            if (predio.TipoRegistro != TipoRegistroPredio.PropiedadHorizontal)
            {
                nfilas++;

                List<MaterialCollection> obra_gruesa = predio.TipoRegistro == TipoRegistroPredio.Terreno ? MaterialCollection.BuildMaterialesObraGruesa(TipoRegistroPredio.PropiedadUnifamiliar, predio.NumeroBloques) : predio.ObraGruesa;
                if (obra_gruesa == null) obra_gruesa = new List<MaterialCollection>();
                
                foreach (MaterialCollection col in obra_gruesa)
                {                    
                    // The + 1 counts the header row each group's table draws above its item rows.
                    nfilas += FichaBase.GetNroFilasMatCol(col) + 1;
                }
            }

            // Acabados               
            nfilas++;

            List<MaterialCollection> acabados = predio.TipoRegistro == TipoRegistroPredio.Terreno ? MaterialCollection.BuildMaterialesAcabados(TipoRegistroPredio.PropiedadUnifamiliar, predio.NumeroBloques) : predio.Acabados;
            if (acabados == null) acabados = new List<MaterialCollection>();
            foreach (MaterialCollection col in acabados)
            {
                nfilas += FichaBase.GetNroFilasMatCol(col) + 1;
            }

            return nfilas;
        }

        #endregion
    }
}
