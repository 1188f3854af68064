/*
 * Prints a cadastral registration form as a multi-page job by overriding PrintDocument's
 * begin-print and print-page events. Assigning Predio or the print mode recomputes the form, map
 * and photo page counts. OnPrintPage then uses the shared page counter to choose a layout: form,
 * photo sheet or map sheet. Each layout calls section drawers that return their bounding box
 * through an out parameter, so the next section can be placed below or beside the previous one.
 * Pens, fonts and hatch brushes are created once and rebuilt when the colour or line-weight
 * options change. Block tables page five blocks at a time; owners and title records use their own
 * per-page limits.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Controles.Imprimir;
using BRIVINO.Catastro.Geometria;
using RenlaRio;
using System.Text.RegularExpressions;

namespace BRIVINO.Catastro.Controles
{
  [Obsolete]
	public class FormPrint: PrintDocument
	{
		/// <summary>
		/// Builds the shared drawing resources every section uses: a 198-wide form area, three
		/// border pens of increasing weight, the fonts and the string formats. The defaults are
		/// FIJO block mode and form-only printing. OnPrintPage switches the page unit to
		/// millimetres, so all these sizes are millimetres. iniciarRellenos and iniciarPlumas run
		/// last so the map brushes and pens exist before any page is drawn. Predio is not assigned
		/// here, so every page count stays zero until it is set.
		/// </summary>
		public FormPrint()
		{
			// _width is the full form width. Headers, the owner and title tables and the footer
			// all span it. The side-by-side tables in the lower half split it between them, and
			// the right-hand column takes whatever is left.
			_width = 198F;
			_height = 309F;
			pen_1 = new Pen( Brushes.Black, 0.1f );
			pen_2 = new Pen( Brushes.Black, 0.2f );
			pen_3 = new Pen( Brushes.Black, 0.3f );
			fnt_0 = new Font( "Arial Narrow", 5.4f, FontStyle.Bold );
			fnt_1 = new Font( "Arial", 5.5f, FontStyle.Regular );
			fnt_2 = new Font( "Arial", 5.5f, FontStyle.Bold );
			fnt_2a = new Font( "Arial", 5.2f, FontStyle.Bold );
			fnt_2b = new Font( "Arial Narrow", 5.5f, FontStyle.Bold );
			fnt_3 = new Font( "Arial", 6.5f, FontStyle.Bold );
      fnt_3a = new Font( "Arial", 6.5f, FontStyle.Regular );
      fnt_5 = new Font( "Arial", 11f, FontStyle.Bold );
			// f_center centres text both ways. f_left sets only vertical centring, so its
			// horizontal alignment stays at the default near edge. f_left_top anchors text at the
			// top-left for wrapped blocks such as observations and photo captions. f_right
			// right-aligns numeric values.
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
			this.DocumentName = "Formulario Digital de Registro Catastral";
			_currPage = 0;
			this._modobloque = ModoImpresionBloque.FIJO;
			this._modoform = ModoFormulario.FORMULARIO;
			// The order matters: the fill and pen dictionaries must exist before any drawer looks
			// them up, and the BlancoyNegro and OmitirGrosorLinea setters depend on these methods
			// being rerunnable.
			iniciarRellenos();
			iniciarPlumas();
		}

		#region "Campos"

    /// <summary>
    /// Blocks per page. Block index i always prints in column i % 5 and page p starts at block p *
    /// 5. In FIJO mode it is also the fixed column count, so changing it changes table widths,
    /// paging and column mapping together.
    /// </summary>
    public const int MAX_BLOQUES_PAGINA = 5;
    public const int MAX_PLANTAS_PAGINA = 10;
    public const int MAX_DERECHOPROP_PAGINA = 2;
    public const int MAX_USOS_PAGINA = 5;
    /// <summary>
    /// Attribute key that marks padding rows. dibujarItemCollection compares it with the value
    /// "SI", crosses out from the first marked row down, and prints no values for marked rows.
    /// </summary>
    protected const string KEY_FILA_EXTRA = "_FILA_EXTRA_";

    private PredioCatastro _predio;
    private Pen pen_1;
    private Pen pen_2;
    private Pen pen_3;
    private Font fnt_0;
    private Font fnt_1;
    private Font fnt_2;
    private Font fnt_2a;
    private Font fnt_2b;
    private Font fnt_3;
    private Font fnt_3a;
    private Font fnt_5;
    private StringFormat f_center;
    private StringFormat f_left;
    private StringFormat f_left_top;
    private StringFormat f_right;
    private float _width;
    private float _height;
    private int _currPage;
    private int _numPagesForm;
    private int _numPagesMapa;
    private int _numPagesFotos;
    private int _totalPages;
    private ModoImpresionBloque _modobloque;
    private ModoFormulario _modoform;
    private bool _blancoynegro;
    private bool _omitirGrosor;
    private int _brilloFotos;
    private Pen _penconstrucc;
    private Pen _pensubsuelo;
    private Pen _penlote;
    private Pen _penref;
    private Pen _penvias;
    /// <summary>
    /// Abbreviation table for long row descriptions. It is non-null only while
    /// dibujarUsoEstadoFisico draws its first two tables, and both dibujarItemCollection variants
    /// read it during that time.
    /// </summary>
    protected Dictionary<string, string> _abrevs;
    /// <summary>
    /// Public lookup tables for the PH legend, PH map layers and area hatches. iniciarRellenos
    /// clears and refills them instead of replacing them, so references held outside stay valid
    /// after a colour or weight change.
    /// </summary>
    public Dictionary<TipoPoligonoPH, HatchBrush> RellenosPH;
    public Dictionary<TipoPoligonoPH, Pen> BordesPH;
    public Dictionary<TipoAreaPredio, HatchBrush> RellenoAreas;

		#endregion

		#region "Parametrizacion"

		/// <summary>
		/// Unlike the other limits this is a settable field. It sets both the owner table height,
		/// (limit + 1) rows of 3.1 mm (21.7 mm for 6), and the owner count per page used by
		/// getNumeroDePaginas.
		/// </summary>
		public int MAX_PROPIETARIOS_PAGINA = 6;

    /// <summary>
    /// Top-left origin of the form in millimetres, exposed as PosicionIzquierda and
    /// PosicionSuperior. OnPrintPage may shift it by the printer's hard margins when UseHardMargins
    /// is on.
    /// </summary>
    private float _ox = 10F;
    private float _oy = 5F;
    /// <summary>
    /// Base row height shared by almost every table. Block tables also use it for the header fill.
    /// The first column of 23 mm holds row labels, and each block column is 5.4 mm, so five blocks
    /// give 23 + 27 = 50 mm.
    /// </summary>
    private float _blo_row_height = 3.1F;
    private float _blo_first_column = 23F;
    private float _blo_column_width = 5.4F;

    /// <summary>
    /// Numeric patterns for ToString. With nfi, FormatoNumero turns 1234.5 into "1,234.50",
    /// FormatoPorcentaje turns 50 into "50" and 33.333 into "33.33", and FormatoEscala turns 1500
    /// into "1,500". The PH patterns keep up to six or five decimals for index values.
    /// </summary>
    public string FormatoNumero = "#,##0.00";
    public string FormatoPorcentaje = "#,##0.##";
    public string FormatoNumeroPH = "#,##0.00####";
    public string FormatoPorcentajePH = "#,##0.00###";
    public string FormatoEscala = "#,##0.#";
    public string FormatoFecha = "dd/MM/yyyy";
    /// <summary>
    /// Fixed en-us number format, so values print with "." as the decimal point and "," for
    /// grouping whatever the machine culture is. Calls that pass no provider, such as the surface
    /// totals, use the current culture instead.
    /// </summary>
    public NumberFormatInfo nfi = CultureInfo.GetCultureInfo("en-us").NumberFormat;
    /// <summary>
    /// Photo grid per photo page. Both values feed the photo page count and the cell size, so both
    /// must stay positive.
    /// </summary>
    public int ColumnasFoto = 2;
    public int FilasFoto = 3;
    /// <summary>
    /// When true, OnPrintPage subtracts the printer's hard margins from the origin so the form
    /// lands at the same physical spot on printers with different unprintable borders.
    /// </summary>
    public bool UseHardMargins = false;

    #endregion

    #region "Propiedades"

    /// <summary>
    /// Setting the record recomputes all page counts immediately. Changes made to the record
    /// afterwards, such as adding photos, are not counted until UpdateNumPages runs again.
    /// </summary>
    public PredioCatastro Predio
    {
      get { return this._predio; }
      set
      {
        this._predio = value;
        this.UpdateNumPages();
      }
    }

    public float PosicionIzquierda
    {
      get { return this._ox; }
      set { this._ox = value; }
    }

    public float PosicionSuperior
    {
      get { return this._oy; }
      set { this._oy = value; }
    }

    public int TotalPaginas
    {
      get { return this._totalPages; }
    }

    public int PaginasFormulario
    {
      get { return this._numPagesForm; }
    }

    public int PaginasPlano
    {
      get { return this._numPagesMapa; }
    }

    public int PaginasFotos
    {
      get { return this._numPagesFotos; }
    }

    public ModoImpresionBloque ModoBloque
    {
      get { return this._modobloque; }
      set { this._modobloque = value; }
    }

    /// <summary>
    /// Flag value that combines FORMULARIO, MAPA and FOTOS. The setter recomputes the page counts,
    /// because each section's page count depends on its bit.
    /// </summary>
    public ModoFormulario ModoDeImpresion
    {
      get { return this._modoform; }
      set { this._modoform = value;
        this.UpdateNumPages();
      }
    }
    
    /// <summary>
    /// Toggling rebuilds the hatch brushes and updates the map pens, so the next page drawn uses
    /// the new colours. The logo and photos are converted to grayscale at draw time.
    /// </summary>
    public bool BlancoyNegro
    {
      get { return this._blancoynegro; }
      set { this._blancoynegro = value;
        iniciarRellenos();
        iniciarPlumas();
      }
    }

    public bool OmitirGrosorLinea
    {
      get { return this._omitirGrosor; }
      set { this._omitirGrosor = value;
        iniciarRellenos();
        iniciarPlumas();
      }
    }

    /// <summary>
    /// Only a positive value is applied. imprimirFotos then passes each photo bitmap through
    /// Utility.AdjustBrightness with this amount.
    /// </summary>
    public int BrilloFotos
    {
      get { return this._brilloFotos; }
      set { this._brilloFotos = value; }
    }

		#endregion

    #region "Funciones publicas"

    /// <summary>
    /// Rewinds the shared page counter. Every drawer derives its slice of owners, title records,
    /// blocks or photos from it, so a print job that starts without a reset would start mid-record.
    /// </summary>
    public void Reset()
    {
      _currPage = 0;
    }

		/// <summary>
		/// Recomputes the per-section page counts from the mode flags. Example: 7 photos with 2x3
		/// per page gives 7/6 = 1.17, so 2 photo pages; 0 photos gives 0 pages. The map always
		/// takes at most one page.
		/// </summary>
		public void UpdateNumPages()
		{
			_numPagesForm = (_modoform & ModoFormulario.FORMULARIO) == ModoFormulario.FORMULARIO ? this.getNumeroDePaginas() : 0;
			_numPagesMapa = (_modoform & ModoFormulario.MAPA) == ModoFormulario.MAPA ? 1 : 0;
			// The divisor is ColumnasFoto * FilasFoto. Zero in either gives a division by zero in
			// double arithmetic (Infinity or NaN), so both must stay positive.
			double fotopgs = (double)(_predio != null && _predio.Fotos != null ? _predio.Fotos.Count : 0) / (double)(ColumnasFoto * FilasFoto);
			_numPagesFotos = (_modoform & ModoFormulario.FOTOS) == ModoFormulario.FOTOS ? (int)Math.Ceiling(fotopgs) : 0;
			// _totalPages drives HasMorePages in OnPrintPage and the "n de m" page label.
			_totalPages = _numPagesForm + _numPagesMapa + _numPagesFotos;
		}

		#endregion

		#region "Funciones protegidas"

		/// <summary>
		/// The form takes as many pages as the largest of blocks/5, owners/MAX_PROPIETARIOS_PAGINA
		/// and title records/2, rounded up. Example: 7 blocks, 3 owners and 5 records give max(1.4,
		/// 0.5, 2.5), so 3 pages. With nothing to show it still returns 1 page.
		/// </summary>
		protected int getNumeroDePaginas()
		{
			// Without a record there are no form pages, so a form-only job reports zero pages.
			if( _predio == null ) return 0;
			// These equality tests only catch the single-flag modes. With combined flags the full
			// count below is used, which UpdateNumPages needs when the FORMULARIO bit is set.
			if( _modoform == ModoFormulario.MAPA ) return 1;
			if( _modoform == ModoFormulario.FOTOS ) return 1;
			double num_pags = 0;
			// Fractional page counts are kept until the final ceiling. For example, 5 blocks give
			// exactly 1.0 and do not add a second page, while 6 blocks give 1.2 and round up to 2.
			num_pags = Math.Max( num_pags, _predio.NumeroBloques / (double)MAX_BLOQUES_PAGINA );
			int nro = ( _predio.Propietarios != null ) ? _predio.Propietarios.Count : 0;
			num_pags = Math.Max( num_pags, nro / (double)MAX_PROPIETARIOS_PAGINA );
			nro = ( _predio.ListaDerechoProp != null ) ? _predio.ListaDerechoProp.Count : 0;
			// The literal 2 must match MAX_DERECHOPROP_PAGINA and the "* 2" paging in
			// dibujarDerechoProp.
			num_pags = Math.Max( num_pags, nro / 2.0 );
			if( num_pags == 0 ) {
				return 1;
			}
			else {
				return (int)Math.Ceiling( num_pags );
			}
		}

    /// <summary>
    /// Maps line-type names to dash styles. Tests run in order, so earlier patterns win. The last
    /// catch-all ISO pattern catches any remaining ISOxxW100 names.
    /// </summary>
    protected DashStyle getDashStyle(string linetype)
    {
      // A null or empty name gives Solid. Names are upper-cased first, so matching ignores case.
      // Each "^" anchors only the alternative it precedes; the ISO alternatives match anywhere in
      // the name. For example, "dashed2" becomes "DASHED2" and matches ^DASHED, giving Dash;
      // "DASHDOT" misses the first three patterns and gives DashDotDot; "ISO05W100" falls to the
      // last pattern.
      if( linetype != null && linetype != string.Empty ) {
        string patc = @"^CENTER|ISO04W100|ISO08W100|ISO10W100";
        if( Regex.IsMatch( linetype.ToUpper(), patc ) ) return DashStyle.DashDot;
        patc = @"^HIDDEN|^DASHED|ISO02W100|ISO03W100";
        if( Regex.IsMatch( linetype.ToUpper(), patc ) ) return DashStyle.Dash;
        patc = @"^DOT|ISO07W100";
        if( Regex.IsMatch( linetype.ToUpper(), patc ) ) return DashStyle.Dot;
        patc = @"^DASHDOT|^BORDER|^DIVIDE|^PHANTOM|ISO\d\dW100";
        if( Regex.IsMatch( linetype.ToUpper(), patc ) ) return DashStyle.DashDotDot;
      }
      return DashStyle.Solid;
    }

    /// <summary>
    /// Header band 14 units high. The control code comes from CATASTRO_TIMESTAMP and prints as
    /// preliminary when absent.
    /// </summary>
    protected void dibujarEcabezados(Graphics G, PointF ubic, out RectangleF box, bool addCodigoControl)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
			float col01 = 12F;
			float col02 = 70F;
			float col03 = 150F;
			float hrow1 = 14F;
			// Four header cells separated by the tab stops 12, 70 and 150 give widths 12, 58, 80
			// and 48 over the 198 width. The logo is stretched into the 12x14 first cell.
			Grid gall = new Grid(new RectangleF(X0, Y0, _width, hrow1));
			float[] tabs = new float[] { col01, col02, col03 };
			gall.SetTabs(tabs);
			RectangleF rc = gall.GetRectCell(0, 0);
      if( _blancoynegro ) {
        Bitmap imgGrayscale = Utility.MakeGrayscale3( Properties.Resources.EscudoTelmeVik );
        G.DrawImage( imgGrayscale, rc );
      }
      else {
        G.DrawImage( Properties.Resources.EscudoTelmeVik, rc );
      }
      // The grid is drawn after the logo so the cell borders sit on top of the image edge.
      gall.DrawGrid( G, pen_3, pen_1 );

      rc = gall.GetRectCell( 1, 0 );
      rc.Y += 4f;
      rc.Height = 2.5f;
      Font fnt = new Font( "Arial", 6f, FontStyle.Bold );
      G.DrawString( "MUNICIPIO DE VILLA EJEMPLO", fnt, Brushes.Black, rc, this.f_center );
      rc.Y = rc.Bottom;
      rc.Height = 5f;
      fnt = new Font( "Arial", 5f, FontStyle.Regular );
      string txt = "OFICIALÍA MAYOR DE PLANIFICACIÓN PARA EL DESARROLLO\r\nDIRECCIÓN DE ADMINISTRACIÓN TERRITORIAL Y CATASTRAL";
      G.DrawString( txt, fnt, Brushes.Black, rc, this.f_center );

      rc = gall.GetRectCell( 2, 0 );
      rc.Y += 2f;
      rc.Height = 4f;
      Font fontTitle1 = new Font( "Times New Roman", 12f, FontStyle.Regular );
      G.DrawString( "FORMULARIO UNICO DE", fontTitle1, Brushes.Black, rc, this.f_center );

      rc.Y = rc.Bottom;
      rc.Height = 6f;
      Font fontTitle2 = new Font( "Times New Roman", 16f, FontStyle.Bold );
      G.DrawString( "REGISTRO CATASTRAL", fontTitle2, Brushes.Black, rc, this.f_center );

      rc = gall.GetRectCell( 3, 0 );
      rc.Height = 3.5f;
      Font fonCont = new Font( "Times New Roman", 10f, FontStyle.Regular );
      G.DrawString( "FORMULARIO Nº", fonCont, Brushes.Black, rc, this.f_center );
      rc.Y = rc.Bottom;
      rc.Height = 2f;
      G.DrawString( "(USO EXCLUSIVO DE CATASTRO)", fnt, Brushes.Black, rc, this.f_center );
      // Form and map pages pass true and photo pages pass false. The code is read from the
      // record's attribute table, so _predio must be set.
      if( addCodigoControl ) {
        string cod_control = _predio.GetAttribute( "CATASTRO_TIMESTAMP" );
        if( cod_control == null ) {
          cod_control = "*** PRELIMINAR ***";
        }
        rc.Y = rc.Bottom + 5;
        rc.Height = 3.5f;
        G.DrawString( cod_control, fonCont, Brushes.Black, rc, this.f_center );
      }
      // The box is the whole 198x14 grid. Callers start the next section at its Bottom.
      box = gall.Rectangle;
		}

		/// <summary>
		/// Default column stops for the owner table. They widen only when some name exceeds its
		/// default. The three name columns then share 117 units, each getting its widest text plus
		/// an equal split of the rest.
		/// </summary>
		protected float[] adjustTabsPropietarios(Graphics g)
		{
			// The tabs are x offsets inside the 162-wide grid. Column 0 is the 4-wide row number,
			// then surname 4-42, second surname 42-84, names 84-121, percent 121-129, document
			// type 129-139, and document number 139 to the end. The default name widths 38, 42 and
			// 37 are the thresholds tested below.
			float[] tabs = new float[7] { 4F, 42F, 84F, 121F, 129F, 139F, 162F };
      float tam_app = 22, tam_apm = 22, tam_non = 17;
      SizeF sz;
      // Propietarios must be non-null here, and natural persons must have non-null name parts,
      // because each part is trimmed and measured.
      foreach( Propietario pro in _predio.Propietarios ) {
        //*** Si el tipo de documento es un RUC o NIT (persona jurídica) no tomar en cuenta ***
        if( pro.TipoDocumento == TipoDocumentoIdentidad.RUC ||
          pro.TipoDocumento == TipoDocumentoIdentidad.NIT ) continue;

        sz = g.MeasureString( pro.Paterno.Trim(), fnt_3 );
        tam_app = Math.Max( sz.Width, tam_app );
        
        sz = g.MeasureString( pro.Materno.Trim(), fnt_3 );
        tam_apm = Math.Max( sz.Width, tam_apm );
        
        sz = g.MeasureString( pro.Nombres.Trim(), fnt_3 );
        tam_non = Math.Max( sz.Width, tam_non );
      }
      if( (tam_app > 38 || tam_apm > 42) || tam_non > 37 ) {
        // The widest text of each name column is kept and the remaining space is split three ways.
        // For example, measured widths 50, 30 and 20 sum to 100, so widthex = 17/3 ≈ 5.67. The
        // stops then become 59.67 and 95.33, and the names column ends at 121 with 25.67 units. If
        // the three widths exceed 117, widthex goes negative.
        float widthex = (117F - (tam_app + tam_apm + tam_non)) / 3;
        tabs[1] = tabs[0] + tam_app + widthex;
        tabs[2] = tabs[1] + tam_apm + widthex;
      }
			return tabs;
		}

		protected void dibujarPropietarios(Graphics Gs, PointF ubicacion, out RectangleF box)
		{
			float X0 = ubicacion.X;
			float Y0 = ubicacion.Y;
			float wdt = 162F;
			// With the default limit of 6, the height is 3.1 * 7 = 21.7: one header row and six
			// owner rows. rowH below divides it back to 3.1.
			float hgt = _blo_row_height * ( MAX_PROPIETARIOS_PAGINA + 1 );
			box = new RectangleF( X0, Y0, _width, hgt );
			int total_filas = MAX_PROPIETARIOS_PAGINA + 1;
			float rowH = (float)hgt / total_filas;

			Gs.FillRectangle( Brushes.LightGray, X0, Y0, 4, hgt );
			RectangleF recGrid = new RectangleF( X0 + 4, Y0, wdt, hgt );
			Grid g = new Grid( recGrid );
			float[] tabs = adjustTabsPropietarios( Gs );
			g.SetTabs( tabs );
			// Six rows of rowH are added, and the grid's remaining height forms the seventh row,
			// so header plus owners exactly fill hgt.
			for( int i = 0; i < total_filas - 1; i++ ) {
				g.AddRows( new float[] { rowH } );
			}
			g.DrawGrid( Gs, pen_1, pen_1 );

			//*** DIBUJAR LETREROS ***
			Gs.TranslateTransform( X0, Y0 + hgt );
			Gs.RotateTransform( -90 );
			Font fnt = fnt_2;
			RectangleF rc = new RectangleF( -1f, 0f, hgt + 2, 4 );
			Gs.DrawString( "PROPIETARIO(S)", fnt, Brushes.Black, rc, this.f_center );
			Gs.ResetTransform();
			Gs.DrawRectangle( pen_3, X0, Y0, wdt + 4, hgt );

			string[] headers = new string[] { "APELLIDO PATERNO", "APELLIDO MATERNO", "NOMBRES", "%", "T. DOC.", "Nº DOCUMENTO" };
			// Headers start at column 1 because column 0 holds the running row number.
			int header_index = 1;
			foreach( string ss in headers ) {
				RectangleF rctxt = g.GetRectCell( header_index, 0 );
				Gs.DrawString( ss, fnt_1, Brushes.Black, rctxt, this.f_center );
				header_index++;
			}
			int delta_row = 1;
			// Owners page by MAX_PROPIETARIOS_PAGINA. After the last owner, the remaining rows are
			// crossed out once.
			int ini_index = _currPage * MAX_PROPIETARIOS_PAGINA;
			for( int i = ini_index; i < ini_index + MAX_PROPIETARIOS_PAGINA; i++ ) {
				if( i >= _predio.Propietarios.Count ) {
					// The cross spans all 7 columns from the first unused row to the last row. For
					// example, with 4 owners on the page delta_row is 5, so the span covers 6 - 4
					// = 2 rows.
					RectangleF rcEx = g.GetRectCell( 0, delta_row, 7, MAX_PROPIETARIOS_PAGINA - ( delta_row - 1 ) );
					Gs.DrawLine( pen_1, rcEx.Left, rcEx.Bottom, rcEx.Right, rcEx.Top );
					Gs.DrawLine( pen_1, rcEx.Left, rcEx.Top, rcEx.Right, rcEx.Bottom );
					break;
				}
				Propietario pr = this.Predio.Propietarios[i];
				int colIndex = 0;
				RectangleF rcelda = g.GetRectCell( colIndex, delta_row );
				rcelda.X += 0.5f;
				// The number shown is the absolute list index plus one, so numbering continues
				// across pages: the first owner on page 2 prints as 7.
				Gs.DrawString( ( i + 1 ).ToString(), fnt_3, Brushes.Black, rcelda, this.f_left );
				colIndex++;
				// For RUC or NIT documents the three name parts are concatenated without
				// separators into a cell widened by 79. That covers the second surname and names
				// columns, so colIndex skips three columns at once.
				if( pr.TipoDocumento == TipoDocumentoIdentidad.RUC ||
					pr.TipoDocumento == TipoDocumentoIdentidad.NIT ) {
          string sss = pr.Paterno.Trim() + pr.Materno.Trim() + pr.Nombres.Trim();
					rcelda = g.GetRectCell( colIndex, delta_row );
					rcelda.X += 0.5f;
					rcelda.Width += 79f;
					Gs.DrawString( sss, fnt_3, Brushes.Black, rcelda, this.f_left );
					colIndex += 3;
				}
				else {
					rcelda = g.GetRectCell( colIndex, delta_row );
					rcelda.X += 0.5f;
					rcelda.Width += 1;
					Gs.DrawString( pr.Paterno.Trim(), fnt_3, Brushes.Black, rcelda, this.f_left );
					colIndex++;

					rcelda = g.GetRectCell( colIndex, delta_row );
					rcelda.X += 0.5f;
					rcelda.Width += 1;
					Gs.DrawString( pr.Materno.Trim(), fnt_3, Brushes.Black, rcelda, this.f_left );
					colIndex++;

					rcelda = g.GetRectCell( colIndex, delta_row );
					rcelda.X += 0.5f;
					rcelda.Width += 1;
					Gs.DrawString( pr.Nombres.Trim(), fnt_3, Brushes.Black, rcelda, this.f_left );
					colIndex++;
				}
				rcelda = g.GetRectCell( colIndex, delta_row );
				rcelda.X -= 0.5f;
				rcelda.Width += 0.5f;
				Gs.DrawString( pr.Porcentaje.ToString(this.FormatoPorcentaje, this.nfi), fnt_3, Brushes.Black, rcelda, this.f_right );
				colIndex++;

				rcelda = g.GetRectCell( colIndex, delta_row );
				rcelda.X -= 0.5f;
				rcelda.Width += 1;
				// A document type of 0 or below prints blank. Other values print the enum's
				// description text.
				string doctype = ( (int)pr.TipoDocumento > 0 ) ? Utility.GetEnumDescription( pr.TipoDocumento ) : string.Empty;
				Gs.DrawString( doctype, fnt_3, Brushes.Black, rcelda, this.f_center );
				colIndex++;

				rcelda = g.GetRectCell( colIndex, delta_row );
				rcelda.X += 0.5f;
				rcelda.Width += 1;
				string document = pr.NumeroDocumento;
				// The issuing place is appended after a space only when it has non-blank text.
				document += ( pr.LugarExpedido != null && pr.LugarExpedido.Trim() != string.Empty ) ? " " + pr.LugarExpedido.Trim() : string.Empty;
				Gs.DrawString( document, fnt_3, Brushes.Black, rcelda, this.f_center );
				colIndex++;

				delta_row++;
			}

			float rw_x = X0 + 4 + wdt;
			// The pad to the right of the owner grid starts at X0 + 166 and is 198 - 166 = 32
			// wide.
			RectangleF recPad = new RectangleF( rw_x, Y0, ( _width - ( wdt + 4 ) ), hgt );
			Grid grPad = new Grid( recPad );
			// Three explicit rows plus the remainder give four rows: property number title, 5-high
			// value, PMC title, and the remaining height for the PMC list.
			grPad.AddRows( new float[] { rowH, 5F, rowH } );
			RectangleF rc2 = grPad.GetRectCell( 0, 0 );
			Gs.FillRectangle( Brushes.LightGray, rc2 );
			rc2 = grPad.GetRectCell( 0, 2 );
			Gs.FillRectangle( Brushes.LightGray, rc2 );
			grPad.DrawGrid( Gs, pen_3, pen_1 );
			rc2 = grPad.GetRectCell( 0, 0 );
			Gs.DrawString( "Nº DE INMUEBLE", fnt_2, Brushes.Black, rc2, this.f_center );
			rc2 = grPad.GetRectCell( 0, 2 );
			Gs.DrawString( "PADRON MUNICIPAL (PMC)", fnt_2, Brushes.Black, rc2, this.f_center );
			rc2 = grPad.GetRectCell( 0, 1 );
			Gs.DrawString( Predio.NumeroInmueble, fnt_3, Brushes.Black, rc2, this.f_center );

      List<string> padrones = new List<string>();
      string pad = ( _predio.PMC ?? string.Empty ).Trim();
      if( pad != string.Empty ) {
        padrones.Add( pad );
      }
      foreach( Propietario pro in _predio.Propietarios ) {
        pad = ( pro.PMC ?? string.Empty ).Trim();
        if( pad != string.Empty && !padrones.Contains( pad ) ) padrones.Add( pad );
        // Up to three distinct non-empty PMC values are shown: the property's own first, then the
        // owners'.
        if( padrones.Count >= 3 ) {
          break;
        }
      }
      rc2 = grPad.GetRectCell( 0, 3 );
      // The PMC values are stacked one per line in the last row. A property without its own PMC
      // shows only owner values.
      pad = string.Join("\r\n", padrones.ToArray());
      Gs.DrawString( pad, fnt_3, Brushes.Black, rc2, this.f_center );
    }

		protected void dibujarDerechoProp(Graphics G, PointF ubicacion, out RectangleF box)
		{
			float X0 = ubicacion.X;
			float Y0 = ubicacion.Y;
			float hgt_txt = 21F;
			// The box is three rows high: one header row and two record rows. Its left 21 units
			// are the grey label strip, and the grid uses the other 177.
			SizeF sz = new SizeF( this._width, _blo_row_height * 3 );
			RectangleF cell = new RectangleF( ubicacion, sz );
			box = cell;
			G.FillRectangle( Brushes.LightGray, box.X, box.Y, hgt_txt, box.Height );
			G.DrawRectangle( pen_3, cell.X, cell.Y, cell.Width, cell.Height );
			RectangleF recGrid = new RectangleF( X0 + hgt_txt, Y0, cell.Width - hgt_txt, cell.Height );
			Grid g = new Grid( recGrid );
			// The tab stops split the 177-wide grid into six columns: notary 0-55, registration
			// date 55-78, registry number 78-105, deed number 105-126, deed date 126-152 and area
			// 152 to the end.
			float[] tabs = new float[] { 55, 78, 105, 126, 152 };
			g.SetTabs( tabs );
			g.AddRows( new float[] { _blo_row_height, _blo_row_height } );
			g.DrawGrid( G, pen_3, pen_1 );
			string[] headers = new string[] {	"NOMBRE DEL NOTARIO", "FECHA INSCRIPCION", "MATRICULA O PARTIDA",
																				"Nº TESTIMONIO", "FECHA TESTIMONIO", "SUPERFICIE" };
			int hed = 0;
			foreach( string s in headers ) {
				RectangleF rci = g.GetRectCell( hed, 0 );
				G.DrawString( s, fnt_1, Brushes.Black, rci, this.f_center );
				hed++;
			}

			G.DrawString( "CALIFICACIÓN DEL DERECHO PROPIETARIO", fnt_2, Brushes.Black,
				new RectangleF( X0 + 1.0F, Y0, hgt_txt - 4, sz.Height ), this.f_left );
			// Two title records per page, matching the page count. Later pages past the list
			// return early with empty rows.
			int ini_index = _currPage * 2;
			int delta_row = 1;
			for( int i = ini_index; i < ini_index + 2; i++ ) {
				// The out box is already assigned above, so returning early when the records run
				// out still gives the caller a valid box.
				if( i >= _predio.ListaDerechoProp.Count ) return;
				DerechoPropietario de = _predio.ListaDerechoProp[i];
				string item_val;
        RectangleF rci;
				int columna = 0;
				item_val = de.Notario;
				rci = g.GetRectCell( columna, delta_row );
				rci.X += 0.5F;
				rci.Width += 1;
				G.DrawString( item_val, fnt_3, Brushes.Black, rci, this.f_left );
				columna++;
				// DateTime.MinValue stands for no date and prints blank.
				item_val = ( de.FechaInscripcion > DateTime.MinValue ) ? de.FechaInscripcion.ToString( this.FormatoFecha ) : string.Empty;
				rci = g.GetRectCell( columna, delta_row );
				rci.X += 0.5F;
				rci.Width += 1;
				G.DrawString( item_val, fnt_3, Brushes.Black, rci, this.f_center );
				columna++;
				item_val = de.Matricula;
				rci = g.GetRectCell( columna, delta_row );
				rci.X += 0.5F;
				rci.Width += 1;
				G.DrawString( item_val, fnt_3, Brushes.Black, rci, this.f_center );
				columna++;
				item_val = de.NumeroTestimonio;
				rci = g.GetRectCell( columna, delta_row );
				rci.X += 0.5F;
				rci.Width += 1;
				G.DrawString( item_val, fnt_3, Brushes.Black, rci, this.f_center );
				columna++;
				item_val = ( de.FechaTestimonio > DateTime.MinValue ) ? de.FechaTestimonio.ToString( this.FormatoFecha ) : string.Empty;
				rci = g.GetRectCell( columna, delta_row );
				rci.X += 0.5F;
				rci.Width += 1;
				G.DrawString( item_val, fnt_3, Brushes.Black, rci, this.f_center );
				columna++;
				// Area uses the shared number format with the en-us provider and is right-aligned
				// with a 0.5 inset.
				item_val = de.Superficie.ToString( this.FormatoNumero, this.nfi );
				rci = g.GetRectCell( columna, delta_row );
				rci.Width -= 0.5F;
				G.DrawString( item_val, fnt_3, Brushes.Black, rci, this.f_right );
				columna++;
				delta_row++;
			}


		}

		protected void dibujarCodigoCatastral(Graphics G, PointF ubicacion, out RectangleF box)
		{
			float X0 = ubicacion.X;
			float Y0 = ubicacion.Y;
			float wdt1 = 100f;
			float hgt1 = 14f;
			float hgt_txt = 7F;
			float wdt_lev = 22F;
			// The 100-wide box is split into a 7-wide label strip, a 22-wide legend column and
			// four code cells of (100 - 7 - 22) / 4 = 17.75 each. Three are added explicitly and
			// the fourth takes the remaining grid width.
			float wdt_cod = (wdt1 - hgt_txt) - wdt_lev;
			float w_cell = wdt_cod / 4;

			G.FillRectangle( Brushes.LightGray, X0, Y0, hgt_txt, hgt1 );
			Grid grLev = new Grid( new RectangleF( X0 + hgt_txt, Y0, wdt1 - hgt_txt, hgt1 ) );
			grLev.AddColumns( new float[] { wdt_lev, w_cell, w_cell, w_cell } );
			// Rows are 3.5 for the headers and 5 for the owner-identified line, and the remaining
			// 5.5 is left for the office-use line.
			grLev.AddRows( new float[] { 3.5f, 5f } );
			grLev.DrawGrid( G, pen_1, pen_1 );
			G.TranslateTransform( X0, Y0 + hgt1 );
			G.RotateTransform( -90 );
			RectangleF recCC = new RectangleF( 0, 0, hgt1, hgt_txt );
			G.DrawString( "CODIGO CATASTRAL", fnt_2, Brushes.Black, recCC, this.f_center );
			G.ResetTransform();
			string[] leyendas = { "IDENTIFICADO POR EL PROPIETARIO", "USO EXCLUSIVO CATASTRO" };
			int ley_ind = 1;
			foreach( string ley in leyendas ) {
				RectangleF rci = grLev.GetRectCell( 0, ley_ind );
				rci.X += 1f;
				G.DrawString( ley, fnt_1, Brushes.Black, rci, this.f_left );
				ley_ind++;
			}
			string[] headers = new string[] { "DISTRITO", "MANZANA", "PREDIO", "SUB PREDIO" };
			ley_ind = 1;
			foreach( string ley in headers ) {
				RectangleF rci = grLev.GetRectCell( ley_ind, 0 );
				G.DrawString( ley, fnt_1, Brushes.Black, rci, this.f_center );
				ley_ind++;
			}
			// The code parts go only into the owner-identified row, one per column starting at
			// column 1. The office-use row is left blank, as is the whole row when there is no
			// code.
			if( this.Predio.CodigoCatastral != null ) {
				string[] codes = Predio.CodigoCatastral.ToArrayString();
				ley_ind = 1;
				foreach( string code in codes ) {
					RectangleF rci = grLev.GetRectCell( ley_ind, 1 );
					G.DrawString( code, fnt_5, Brushes.Black, rci, this.f_center );
					ley_ind++;
				}
			}
			box = new RectangleF( X0, Y0, wdt1, hgt1 );
			G.DrawRectangle( pen_3, X0, Y0, wdt1, hgt1 );
		}

		protected void dibujarUbicacionPredio(Graphics G, PointF ubic, out RectangleF box)
		{
			float X0 = ubic.X + 4f;
			float Y0 = ubic.Y;
			// The address box sits right of the 100-wide code box: a 4-wide label strip plus 198 -
			// 104 = 94 units of content, so the two boxes together span the full 198 width.
			float wdt1 = _width - 100f - 4f;
			float hgt1 = 14f;
			box = new RectangleF( X0, Y0, wdt1 + 4, hgt1 );

			G.FillRectangle( Brushes.LightGray, ubic.X, ubic.Y, 4f, hgt1 );
			Grid g = new Grid( new RectangleF( X0, Y0, wdt1, 5f ) );
			// The top 5-high row holds ZONA (11), the zone value (46), SECTOR (11) and the sector
			// value in the remaining 26.
			g.AddColumns( new float[] { 11f, 46f, 11f } );
			DireccionPredio dir = Predio.Direccion;
			RectangleF rci = g.GetRectCell( 0, 0 );
			G.DrawString( "ZONA", fnt_1, Brushes.Black, rci, this.f_center );
			G.DrawRectangle( pen_1, rci.X, rci.Y, rci.Width, rci.Height );
			rci = g.GetRectCell( 1, 0 );
			G.DrawString( dir.Zona, fnt_3, Brushes.Black, rci, this.f_center );
			G.DrawRectangle( pen_1, rci.X, rci.Y, rci.Width, rci.Height );
			rci = g.GetRectCell( 2, 0, 1, 1 );
			G.DrawString( "SECTOR", fnt_1, Brushes.Black, rci, this.f_center );
			G.DrawRectangle( pen_1, rci.X, rci.Y, rci.Width, rci.Height );
			rci = g.GetRectCell( 3, 0, 1, 1 );
			G.DrawString( dir.Sector, fnt_3, Brushes.Black, rci, this.f_center );
			G.DrawRectangle( pen_1, rci.X, rci.Y, rci.Width, rci.Height );
			//*************************************
			string sss = "CALLE / AVENIDA / PASAJE";
			// The label height is measured so the street label row fits the font. The grid is then
			// moved to the lower 9 units, and the value row takes the rest.
			SizeF szf = G.MeasureString( sss, fnt_1, (int)Math.Round( wdt1 ) );
			g.ClearTabs();
			g.Rectangle = new RectangleF( X0, Y0 + 5f, wdt1, 9f );
			g.AddRows( new float[] { szf.Height } );
			rci = g.GetRectCell( 0, 0 );
			G.DrawString( sss, fnt_1, Brushes.Black, rci, this.f_left );

			// The second row splits into the street type and name (75), "Nro." (6) and the door
			// number in the remaining 13.
			g.AddColumns( new float[] { 75f, 6F } );
			rci = g.GetRectCell( 0, 1 );
			G.DrawString( Utility.GetEnumDescription( dir.TipologiaVia ).ToUpper() + " " + dir.NombreVia, fnt_3, Brushes.Black, rci, this.f_center );
			rci = g.GetRectCell( 1, 1 );
			G.DrawString( "Nro.", fnt_1, Brushes.Black, rci, this.f_center );
			rci = g.GetRectCell( 2, 1 );
			G.DrawString( dir.NumeroPuerta, fnt_3, Brushes.Black, rci, this.f_center );
			G.TranslateTransform( ubic.X, ubic.Y + hgt1 );
			G.RotateTransform( -90 );
			RectangleF recCC = new RectangleF( 0, 0, hgt1, 4 );
			G.DrawString( "DIRECCIÓN", fnt_2, Brushes.Black, recCC, this.f_center );
			G.DrawRectangle( pen_1, recCC.X, recCC.Y, recCC.Width, recCC.Height );
			G.ResetTransform();
			box = new RectangleF( ubic.X, ubic.Y, wdt1 + 4, hgt1 );
			G.DrawRectangle( pen_3, box.X, box.Y, box.Width, box.Height );
		}

    /// <summary>
    /// Padding rows carry the extra-row mark, so dibujarItemCollection crosses them out and leaves
    /// their values empty. This keeps side-by-side tables the same height.
    /// </summary>
    private void addFilasExtras(ItemsCollection itmcol, int filasExtras)
    {
      for( int j = 0; j < filasExtras; j++ ) {
        // Padding rows have an empty description, so they add height and a crossed-out area but no
        // text.
        ItemBloques iblo = new ItemBloques( string.Empty );
        marcarItemBloques( iblo );
        itmcol.AddItem( iblo );
      }
    }

    private void marcarItemsCollection(ItemsCollection itmcoll)
    {
      foreach( ItemBloques iblo in itmcoll ) marcarItemBloques( iblo );
    }

    private void marcarItemBloques(ItemBloques itmblo)
    {
      itmblo.SetAttribute( KEY_FILA_EXTRA, "SI" );
    }

    /// <summary>
    /// For each base group, the matching group from listToJoin is cloned when present. Otherwise
    /// the base group is kept with all its rows marked as extra, so it prints crossed out. Order
    /// and group set follow the base list.
    /// </summary>
    protected List<MaterialCollection> mergeMatCollection(
      List<MaterialCollection> listBaseMatColl, 
      List<MaterialCollection> listToJoin)
    {
      List<MaterialCollection> listRetur = new List<MaterialCollection>();
      foreach( MaterialCollection matColBase in listBaseMatColl ) {
        MaterialCollection matColJoin = null;
        // When ObraGruesa is null, no group matches, so every base group, acabados included, is
        // crossed out.
        if( _predio.ObraGruesa != null ) {
          foreach( MaterialCollection matcolLect in listToJoin ) {
            if( matcolLect.Grupo == matColBase.Grupo ) {
              matColJoin = matcolLect;
              break;
            }
          }
        }

        if( matColJoin != null ) {
          listRetur.Add( matColJoin.Clone() );
        }
        else {
          marcarItemsCollection( matColBase );
          listRetur.Add( matColBase );
        }
      }
      return listRetur;
    }

    protected void dibujarMaterialesBloques(Graphics G, PointF ubic, out RectangleF box)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
      int nrobloques = getNroBloquesActual();
      // The table width comes from the block column count, for example 23 + 5 * 5.4 = 50 in FIJO
      // mode. Every group table below uses the same width.
      float wdt1 = _blo_first_column + nrobloques * _blo_column_width;
      float Ycur = Y0;
			RectangleF rcItem;
      //*** Obra Gruesa ***
      rcItem = new RectangleF( X0, Ycur, wdt1, _blo_row_height );
			G.FillRectangle( Brushes.LightGray, rcItem );
			G.DrawRectangle( pen_3, rcItem.X, rcItem.Y, rcItem.Width, rcItem.Height );
			G.DrawString( "OBRA GRUESA", fnt_2, Brushes.Black, rcItem, this.f_center );
			Ycur += _blo_row_height;

      string txtDesc;
      Grid gtxt;
      List<MaterialCollection> listMatGru;

      // For other record types, the layout is rebuilt on the PropiedadUnifamiliar template so
      // every record prints the same row set. The record's own data is merged in by group.
      if( _predio.TipoRegistro != TipoRegistroPredio.PropiedadUnifamiliar )
      {
        //*** Reconstruir la coleccion de materiales ***
        listMatGru = mergeMatCollection(
          MaterialCollection.BuildMaterialesObraGruesa( TipoRegistroPredio.PropiedadUnifamiliar, _predio.NumeroBloques ),
          _predio.ObraGruesa );
      }
      else {
        listMatGru = _predio.ObraGruesa;
      }
      // Each group table starts at the previous one's bottom, so the group count and rows per
      // group determine the section height. For PropiedadUnifamiliar the record's own list is used
      // as it is, so it must be non-null.
      foreach( MaterialCollection matc in listMatGru ) {
        txtDesc = Utility.GetEnumDescription( matc.Grupo );
        gtxt = dibujarItemCollection( G, txtDesc, "%", (ItemsCollection)matc,
          new PointF( X0, Ycur ), _blo_row_height, _blo_first_column, _blo_column_width );
        Ycur = gtxt.Rectangle.Bottom;
      }
      //*** Acabados ***
			rcItem = new RectangleF( X0, Ycur, wdt1, _blo_row_height );
			G.FillRectangle( Brushes.LightGray, rcItem );
			G.DrawRectangle( pen_3, rcItem.X, rcItem.Y, rcItem.Width, rcItem.Height );
			G.DrawString( "ACABADOS REVESTIMIENTOS", fnt_2, Brushes.Black, rcItem, this.f_center );
			Ycur += _blo_row_height;

      List<MaterialCollection> listMatAcabados;

      if( _predio.TipoRegistro != TipoRegistroPredio.PropiedadUnifamiliar ) {
        //*** Reconstruir la coleccion de acabados ***
        listMatAcabados = mergeMatCollection(
          MaterialCollection.BuildMaterialesAcabados( TipoRegistroPredio.PropiedadUnifamiliar, _predio.NumeroBloques ),
          _predio.Acabados );
      }
      else {
        listMatAcabados = _predio.Acabados;
      }
      foreach( MaterialCollection matc in listMatAcabados ) {
        txtDesc = Utility.GetEnumDescription( matc.Grupo );
        gtxt = dibujarItemCollection( G, txtDesc, "%", (ItemsCollection)matc,
          new PointF( X0, Ycur ), _blo_row_height, _blo_first_column, _blo_column_width );
        Ycur = gtxt.Rectangle.Bottom;
      }
      // The box height is from Y0 to the last acabados table. imprimirFormulario uses its Bottom
      // to place the footer and its Width to place the tables on the right.
      box = new RectangleF( X0, Y0, wdt1, Ycur - Y0 );
    }

    /// <summary>
    /// Splits filasExtras between uses (half, rounded down) and destinations (the rest). Example: 5
    /// extra rows give 2 and 3, so the column matches the tallest neighbour.
    /// </summary>
    protected void dibujarUsoEstadoFisico(Graphics G, PointF ubic, int filasExtras, out RectangleF box)
		{
			// The abbreviation table must be set before the two draws below and cleared after
			// them. Depreciation and physical state rows are therefore never abbreviated.
			_abrevs = new Dictionary<string, string>() {
				{ "MULTIFAMILIAR CON ASCENSOR", "MULTIF.CON ASCENSOR" },
				{ "MULTIFAMILIAR SIN ASCENSOR", "MULTIF.SIN ASCENSOR" },
				{ "DEPENDENCIA EMPLEADA-BANO", "DEP. EMPLEADA-BAÑO" },
				{ "PARRILLERO U HORNO RUSTICO", "PARR. HORNO RUSTIC" },
				{ "UNIFAMILIAR EN CONDOMINIO", "UNIFAM. CONDOMINIO"},
				{ "CENTRO DE REAHABILITACION", "CENTRO DE REHABILIT" },
				{ "CENTROS DE INVESTIGACION", "CENTROS DE INVESTIG" },
				{ "EDIFICIOS MIXTOS CON ASCENSOR", "EDIF.MIXTOS C/ASCEN" },
				{ "EDIFICIOS MIXTOS SIN ASCENSOR", "EDIF.MIXTOS S/ASCEN" },
				{ "RESIDENCIAL/ALOJAMIENTO", "RESIDENCIAL/ALOJAM." },
				{ "DEPOSITO P/GAS LICUADO", "DEPOSITO P/GAS LICUA" },
				{ "PLANTA DE TRATAMIENTO DE AGUA", "PLANTA TRAT. DE AGUA" },
				{ "PLANTA DE ENERGIA ELECTRICA", "PLANTA ENERGIA ELEC" },
				{ "SUBESTACION ELECTRICA", "SUBESTACION ELECTRI" },
				{ "SALON DE JUEGOS/FIESTAS", "SALON JUEGOS/FIESTA" },
				{ "ORGANISMO INTERNACIONAL", "ORGANIS. INTERNAC."}
      };

			float X0 = ubic.X;
			float Y0 = ubic.Y;
      int cexUso = filasExtras / 2;
      // Clones are padded, so the padding rows never enter the record's own collections.
      BloqueCollection icol2 = Predio.Usos.Clone();
      addFilasExtras( icol2, cexUso );
      // The uses and destinations tables are one unit narrower in the label column and one unit
      // wider per block (22 + 5 * 6.4 = 54 in FIJO), with a grey header and "G" formatting.
      Grid resUsos = dibujarItemCollection( G, icol2.Descripcion, "%", icol2, ubic, _blo_row_height,
				_blo_first_column - 1, _blo_column_width + 1, "G", true, fnt_3, false );
			PointF ubic_inf = new PointF( X0, resUsos.Rectangle.Bottom );
      icol2 = Predio.Destinos.Clone();
      addFilasExtras( icol2, filasExtras - cexUso );
      Grid resDest = dibujarItemCollection( G, icol2.Descripcion, "%", icol2, ubic_inf, _blo_row_height,
				_blo_first_column - 1, _blo_column_width + 1, "G", true, fnt_3, false );
      _abrevs = null;
      ubic_inf = new PointF( X0, resDest.Rectangle.Bottom );
      BloqueCollection itmcol3 = Predio.Depreciacion.Clone();
      // Index 1 is relabelled through the DESCRIPCION attribute, which dibujarItemCollection reads
      // before Descripcion. It needs at least two rows.
      if( itmcol3 != null && itmcol3.Count > 1 && !itmcol3[1].Descripcion.Contains( "AMPLIACIÓN" ) ) {
        itmcol3[1].SetAttribute( "DESCRIPCION", "AÑO DE AMPLIACIÓN" );
      }
      // For land-only (Terreno) records, depreciation and physical state print fully crossed
      // out.
      bool sw_agregarFila = _predio.TipoRegistro == TipoRegistroPredio.Terreno;
      if( sw_agregarFila ) marcarItemsCollection( itmcol3 );
      Grid resDepr = dibujarItemCollection( G, itmcol3.Descripcion, string.Empty, itmcol3, ubic_inf, _blo_row_height,
				_blo_first_column - 1, _blo_column_width + 1, "G", true, fnt_3, false );

      ubic_inf = new PointF( X0, resDepr.Rectangle.Bottom );
      BloqueCollection icol4 = Predio.EstadoFisico.Clone();
      if( sw_agregarFila ) marcarItemsCollection( icol4 );
      // Physical state uses the "_X_" format, so each block shows X or "-" instead of a number.
      Grid resEfic = dibujarItemCollection( G, icol4.Descripcion, string.Empty, icol4, ubic_inf, _blo_row_height,
				_blo_first_column - 1, _blo_column_width + 1, "_X_", true, fnt_3, false );
      box = new RectangleF( X0, Y0, resEfic.Rectangle.Width, resEfic.Rectangle.Bottom - Y0 );
		}

    /// <summary>
    /// Draws floor surfaces, the total built area, and the land area block. sup_bloques is padded
    /// in place, so callers pass a copy.
    /// </summary>
    protected void dibujarRelacionSuperficies(Graphics G, PointF ubic, int filasExtras, BloqueCollection sup_bloques, out RectangleF box)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
			// The section is 61 wide. Floor labels take 17 and five block columns of 8.8 take the
			// rest. The total row uses 41 for its label and 20 for the value.
			float wdt1 = 61f;
			float hgt1 = 17f;
			//*** Titulo *****
			RectangleF rci = new RectangleF( X0, Y0, wdt1, _blo_row_height );
			G.FillRectangle( Brushes.LightGray, rci );
			G.DrawRectangle( pen_3, rci.X, rci.Y, rci.Width, rci.Height );
			G.DrawString( "RELACIÓN DE SUPERFICIES (m2)", fnt_2, Brushes.Black, rci, this.f_center );
      //*** Superficie por Planta ***
      addFilasExtras( sup_bloques, filasExtras );
      bool prorrManual = ( _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal
        && _predio.Prorrateo == ModoProrrateoMPH.Manual );
      // Block columns are (61-17)/5 = 8.8 wide, fitting up to 5 blocks in the 61-wide box.
      Grid superP = dibujarItemCollection( G, sup_bloques.Descripcion, string.Empty, sup_bloques, new PointF( X0, rci.Bottom ), _blo_row_height,
				hgt1, ( wdt1 - hgt1 ) / 5, this.FormatoNumero, false, fnt_3, prorrManual );
      //******* Sup. Total *********
      Grid supTot = new Grid( new RectangleF( X0, superP.Rectangle.Bottom, wdt1, _blo_row_height ) );
      float colwd = 41f;
      supTot.AddColumns( new float[] { colwd } );
      supTot.DrawGrid( G, pen_3, pen_1 );
			rci = supTot.GetRectCell( 0, 0 );
			G.DrawString( "SUPERFICIE TOTAL CONSTRUIDA", fnt_2, Brushes.Black, rci, this.f_left );
			rci = supTot.GetRectCell( 1, 0 );
      string total;

      // MatrizPH and Terreno print "-" instead of the computed total.
      if( _predio.TipoRegistro != TipoRegistroPredio.MatrizPH &&
        _predio.TipoRegistro != TipoRegistroPredio.Terreno )
        total = null;
      else
        total = "-";
      double supltot = 0;
      BloqueCollection supTotItmCol = _predio.GetTablaBloquesFinal();
      if( supTotItmCol != null ) {
        // With manual prorating, items are summed first so the use-based calculation sees combined
        // values.
        if( _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal && _predio.Prorrateo == ModoProrrateoMPH.Manual ) {
          // The summed result is cast back with "as", so a result of any other type gives null and
          // then fails inside CalcularSupUtilConstruida.
          supTotItmCol = supTotItmCol.SumarItems() as BloqueCollection;
        }
        BloqueCollection supByUses = PredioCatastro.CalcularSupUtilConstruida( supTotItmCol, _predio.Usos );
        // Index 3 of the result is where the total is taken from; the result needs at least four
        // rows.
        if( supByUses != null ) supltot = (double)supByUses[3].SumarValores();
      }
      // A corrected value, when present, replaces the computed total even if it is zero.
      if( _predio.SuperficieConstruidaCorregida != null ) supltot = _predio.SuperficieConstruidaCorregida.Value;
      // Unless the "-" override applies, the total prints with FormatoNumero and " m2". This
      // ToString passes no provider, so it follows the current culture.
      string sss = ( total == null ) ? supltot.ToString( this.FormatoNumero ) + " m2" : total;
      G.DrawString( sss, fnt_3, Brushes.Black, rci, this.f_right );
      rci = new RectangleF( X0, rci.Bottom, wdt1, _blo_row_height );
      G.FillRectangle( Brushes.LightGray, rci );
      G.DrawRectangle( pen_3, rci.X, rci.Y, rci.Width, rci.Height );
      G.DrawString( "SUPERFICIE TERRENO (m2)", fnt_2, Brushes.Black, rci, this.f_center );
			// Five land rows of 3.1 (15.5 high). The loop adds four rows and the grid remainder
			// forms the fifth, matching the five labels. The fourth label is the description of
			// the record's current area type.
			Grid supTer = new Grid( new RectangleF( X0, rci.Bottom, wdt1, 5f * _blo_row_height ) );
      supTer.AddColumns( new float[] { colwd } );
      string areaActual = Utility.GetEnumDescription( this._predio.AreaActual );
      string[] lista = new string[] { "SUPERFICIE SEGÚN LEVANTAMIENTO", "SUPERFICIE SEGÚN TESTIMONIO", "ÁREA EXCEDENTE", areaActual, "SUPERFICIE UTIL" };
      for( int i = 1; i < lista.Length; i++ ) supTer.AddRows( new float[] { _blo_row_height } );
      supTer.DrawGrid( G, pen_3, pen_1 );
      for( int i = 0; i < lista.Length; i++ ) {
        rci = supTer.GetRectCell( 0, i );
        rci.X += 0.5f;
        rci.Width += 1;
        G.DrawString( lista[i], fnt_2, Brushes.Black, rci, this.f_left );
      }
      bool EsRHorizontalNuevo = ( _predio.TipoRegistro == TipoRegistroPredio.MatrizPH );
      if( EsRHorizontalNuevo ) {
        RectangleF rcEx = supTer.GetRectCell( 1, 0 );
        G.DrawLine( pen_1, rcEx.Left, rcEx.Top, rcEx.Right, supTer.Rectangle.Bottom );
        G.DrawLine( pen_1, rcEx.Left, supTer.Rectangle.Bottom, rcEx.Right, rcEx.Top );
      }
      // For MatrizPH, emp is an empty string, so every land field prints blank under the cross.
      // Otherwise emp is null and the ?? falls through to the formatted value.
      string emp = ( EsRHorizontalNuevo ) ? string.Empty : null;

      double dvalor;
      rci = supTer.GetRectCell( 1, 0 );
      // A corrected survey area replaces the measured one. The same text is reused below when the
      // usable area is not positive.
      dvalor = ( _predio.SuperficieLevCorregida == null ) ? _predio.SuperficieLevantamiento : _predio.SuperficieLevCorregida.Value;
      string suplev = emp ?? dvalor.ToString( this.FormatoNumero ) + " m2";
      G.DrawString( suplev, fnt_3, Brushes.Black, rci, this.f_right );

      rci = supTer.GetRectCell( 1, 1 );
      string suptes = emp;
      // A missing deed area prints as 0.00 m2 instead of blank.
      dvalor = ( _predio.SuperficieTestimonio == null ) ? 0 : _predio.SuperficieTestimonio.Value;
      G.DrawString( suptes ?? dvalor.ToString( this.FormatoNumero ) + " m2", fnt_3, Brushes.Black, rci, this.f_right );


      rci = supTer.GetRectCell( 1, 2 );
      string supexc = emp;
      if( supexc == null ) {
        // Excess area and current-type area come from the record's own calculations,
        // GetSupExcedente and GetSuperficie, not from the values shown above.
        supexc = Predio.GetSupExcedente().ToString( this.FormatoNumero ) + " m2";
      }
      G.DrawString( supexc, fnt_3, Brushes.Black, rci, this.f_right );

      rci = supTer.GetRectCell( 1, 3 );
      string suparea = emp;
      if( suparea == null ) {
        suparea = Predio.GetSuperficie( Predio.AreaActual ).ToString( this.FormatoNumero ) + " m2";
      }
      G.DrawString( suparea, fnt_3, Brushes.Black, rci, this.f_right );

      rci = supTer.GetRectCell( 1, 4 );
      dvalor = ( _predio.SuperficieUtilCorregida == null ) ? _predio.SuperficieUtil : _predio.SuperficieUtilCorregida.Value;
      // The positive test uses the uncorrected SuperficieUtil while the printed value may be the
      // corrected one. When it is not positive, the survey area text is printed instead.
      suparea = ( Predio.SuperficieUtil > 0 ) ? dvalor.ToString( this.FormatoNumero ) + " m2" : suplev;
      string supUtil = emp ?? suparea;
      G.DrawString( supUtil, fnt_3, Brushes.Black, rci, this.f_right );

      box = new RectangleF( X0, Y0, wdt1, supTer.Rectangle.Bottom - Y0 );
    }

    protected void dibujarLeyendaAreas(Graphics G, PointF ubic, float ww, out RectangleF box)
    {
      float X0 = ubic.X;
      float Y0 = ubic.Y;
      float wdt1 = _blo_row_height;
      // Each legend cell starts with a hatch swatch 4.65 wide (1.5 rows) and then the text "code =
      // value m2" in the remaining width.
      float wdt_code = _blo_row_height * 1.5f;
      box = new RectangleF( X0, Y0, ww, wdt1 );
      // Legend columns share the width equally among areas. A null ListaAreas fails at the Keys
      // loop below.
      var areaWidth = ( _predio.ListaAreas != null ) ? ww / (float)_predio.ListaAreas.Count : ww;
      Grid gaux = new Grid( box );
      int x_index = 0;
      foreach( var key in _predio.ListaAreas.Keys ) {
        gaux.AddColumns( new float[] { areaWidth } );
        double valor = _predio.ListaAreas[key];
        var codigo = Utility.GetEnumDescription( key );
        Pen pen = new Pen( Brushes.Black, 0.13f );
        // Area types missing from RellenoAreas get a gray 20% hatch, and the map uses the same
        // fallback, so legend and map match.
        var hbrush = ( RellenoAreas.ContainsKey( key ) ) ? RellenoAreas[key] :
          new HatchBrush( HatchStyle.Percent20, Color.DimGray, Color.Transparent );
        RectangleF rc = gaux.GetRectCell( x_index, 0 );
        rc.Width = wdt_code;
        G.FillRectangle( hbrush, rc.X, rc.Y, rc.Width, rc.Height );
        G.DrawRectangle( pen, rc.X, rc.Y, rc.Width, rc.Height );
        rc = gaux.GetRectCell( x_index, 0 );
        rc.X += wdt_code;
        rc.Width -= wdt_code;
        G.DrawString( codigo + " = " + valor.ToString( this.FormatoNumero, this.nfi ) + " m2", fnt_2b,
          Brushes.Black, rc, this.f_left );
        x_index++;
      }
      // The grid is drawn last so its lines stay over the swatch edges.
      gaux.DrawGrid( G, pen_3, pen_1 );
    }

    protected void dibujarServicios(Graphics G, PointF ubic, float ww, out RectangleF box)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
			float wdt_header = 25F;
      RectangleF rci = new RectangleF( X0, Y0, ww, _blo_row_height );
			G.FillRectangle( Brushes.LightGray, rci );
			G.DrawRectangle( pen_3, rci.X, rci.Y, rci.Width, rci.Height );
			G.DrawString( "SERVICIOS BÁSICOS", fnt_2, Brushes.Black, rci, this.f_center );
			// The six services are single bits 1 through 32 of the DispServicios flags. Each is
			// shown as SI when its bit is set. For example, Servicios = 5 marks the first and
			// third services SI and the rest NO.
			int[] ltserv = new int[] { 1, 2, 4, 8, 16, 32 };
			// Six rows, with a 25-wide name column and the SI/NO value in the remaining width.
			Grid gauxs = new Grid( new RectangleF( X0, rci.Bottom, ww, ltserv.Length * _blo_row_height ) );
			gauxs.AddColumns( new float[] { wdt_header } );
			for( int i = 1; i < ltserv.Length; i++ ) gauxs.AddRows( new float[] { _blo_row_height } );
			gauxs.DrawGrid( G, pen_3, pen_1 );
			for( int i = 0; i < ltserv.Length; i++ ) {
				DispServicios serv = (DispServicios)ltserv[i];
				string servicio = Utility.GetEnumDescription( serv );
				string disponible = ( ( Predio.Servicios & serv ) == serv ) ? "SI" : "NO";

				rci = gauxs.GetRectCell( 0, i );
				rci.X += 0.5F;
				G.DrawString( servicio.ToUpper(), fnt_2, Brushes.Black, rci, this.f_left );
				rci = gauxs.GetRectCell( 1, i );
				G.DrawString( disponible, fnt_3, Brushes.Black, rci, this.f_center );
			}

			//*** TITULO CARACTERISTICAS TERRENO ***
			rci = new RectangleF( X0, gauxs.Rectangle.Bottom, ww, _blo_row_height );
			G.FillRectangle( Brushes.LightGray, rci );
			G.DrawRectangle( pen_3, rci.X, rci.Y, rci.Width, rci.Height );
			rci.X -= 1;
			rci.Width += 2;
      G.DrawString( "CARACTERÍSTICAS DEL TERRENO", fnt_2b, Brushes.Black, rci, this.f_center );

			//*** CARACTERISTICAS TERRENO ***
			Grid gterWeng = new Grid( new RectangleF( X0, rci.Bottom, ww, 7f * _blo_row_height ) );
			gterWeng.AddColumns( new float[] { 12.5F } );
			for( int i = 0; i < 6; i++ ) gterWeng.AddRows( new float[] { _blo_row_height } ) ;
			gterWeng.DrawGrid( G, pen_3, pen_1 );
			Dictionary<string, string> diccion = new Dictionary<string, string>();
			UbicacionTerreno ubicter = Predio.Ubicacion;
			// Each terrain value is shown as "code. description", cut to 16 characters to fit its
			// cell.
			string antetitulo = ((int)ubicter).ToString() + ". " + Utility.GetEnumDescription( ubicter );
      if( antetitulo.Length > 16 ) antetitulo = antetitulo.Substring( 0, 16 );
			diccion.Add( "UBICACIÓN", antetitulo );
			PendienteTerreno pendter = Predio.Pendiente;
			antetitulo = ((int)pendter).ToString() + ". " + Utility.GetEnumDescription( pendter );
      if( antetitulo.Length > 16 ) antetitulo = antetitulo.Substring( 0, 16 );
			diccion.Add( "PENDIENTE", antetitulo );
			NivelTerreno nivelter = Predio.Nivel;
			antetitulo = ((int)nivelter).ToString() + ". " + Utility.GetEnumDescription( nivelter );
      if( antetitulo.Length > 16 ) antetitulo = antetitulo.Substring( 0, 16 );
      diccion.Add( "NIVEL", antetitulo );
			FormaTerreno formater = Predio.Forma;
			antetitulo = ((int)formater).ToString() + ". " + Utility.GetEnumDescription( formater );
      if( antetitulo.Length > 16 ) antetitulo = antetitulo.Substring( 0, 16 );
			diccion.Add( "FORMA", antetitulo );
			AceraTerreno aceterr = Predio.Acera;
			antetitulo = ((int)aceterr).ToString() + ". " + Utility.GetEnumDescription( aceterr );
      if( antetitulo.Length > 16 ) antetitulo = antetitulo.Substring( 0, 16 );
			diccion.Add( "ACERA", antetitulo );
			diccion.Add( "FRENTE", string.Concat( Predio.Frente.ToString( this.FormatoNumero ), " m" ) );
			diccion.Add( "FONDO", string.Concat( Predio.Fondo.ToString( this.FormatoNumero ), " m" ) );
      //Poner vacio
			int y_index = 0;
      bool EsRHorizontalNuevo = ( _predio.TipoRegistro == TipoRegistroPredio.MatrizPH );
      if( EsRHorizontalNuevo ) {
        rci = gterWeng.GetRectCell( 1, 0 );
        G.DrawLine( pen_1, rci.Left, rci.Top, rci.Right, gterWeng.Rectangle.Bottom );
        G.DrawLine( pen_1, rci.Left, gterWeng.Rectangle.Bottom, rci.Right, rci.Top );
      }

			foreach( string desc in diccion.Keys ) {
				rci = gterWeng.GetRectCell( 0, y_index );
				rci.X += 0.5F;
				G.DrawString( desc, fnt_2, Brushes.Black, rci, this.f_left );
				rci = gterWeng.GetRectCell( 1, y_index );
				bool esDato = ( desc == "FRENTE" || desc == "FONDO" );
				// FRENTE and FONDO are measured values, so they are right-aligned and inset by 1.
				// The descriptive entries are left-aligned and widened by 1 so short overflow
				// still shows.
				rci.Width = ( esDato ) ? rci.Width - 1 : rci.Width + 1;
				StringFormat sf = ( esDato ) ? this.f_right : this.f_left;
        // For MatrizPH every value prints empty under the cross drawn above. The labels still
        // print.
        string datu = ( EsRHorizontalNuevo ) ? string.Empty : diccion[desc];
				G.DrawString( datu, fnt_3, Brushes.Black, rci, sf );
				y_index++;
			}
			box = new RectangleF( X0, Y0, ww, gterWeng.Rectangle.Bottom - Y0 );
		}

		protected void dibujarNorte(Graphics G, PointF ubic, float ww, int filasExtras, out RectangleF box)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
			float hgt_blank = 5 * _blo_row_height;
			// Extra rows are added above the north symbol, which stays centred in the fixed 5-row
			// lower part.
			float hgt_tot = ( filasExtras > 0 ) ? filasExtras * _blo_row_height : 0;
			RectangleF rci = new RectangleF( X0, Y0, ww, hgt_blank + hgt_tot );
			G.DrawRectangle( pen_3, rci.X, rci.Y, rci.Width, rci.Height );
			rci = new RectangleF( X0, Y0 + hgt_tot, ww, hgt_blank );
			// The circle's diameter is 4 rows (12.4) and its centre is the centre of the lower
			// 15.5-high area.
			float circle_wd = 4 * _blo_row_height;
			float X1 = X0 + ww * 0.5F;
			float Y1 = Y0 + hgt_blank * 0.5F + hgt_tot;
			RectangleF dimofcir = new RectangleF( X1, Y1, circle_wd, circle_wd );
			dimofcir.X -= circle_wd * 0.5F;
			dimofcir.Y -= circle_wd * 0.5F;
			G.DrawEllipse( pen_2, dimofcir );
			// The arrow is a filled triangle from the circle's centre line to 1 unit above its
			// top. The white "N" is offset to sit on the black triangle. The three lines form the
			// south and east-west arms, each reaching 1 unit past the circle.
			PointF[] pflt = new PointF[] { 
				new PointF( X1 - 1.25F, Y1 ), new PointF( X1, dimofcir.Top - 1F ), new PointF( X1 + 1.25F, Y1 ) };
			G.FillPolygon( Brushes.Black, pflt );
			G.DrawLine( pen_2, X1, Y1, X1, dimofcir.Bottom + 1 );
			G.DrawLine( pen_2, dimofcir.Left - 1, Y1, X1, Y1 );
			G.DrawLine( pen_2, dimofcir.Right + 1, Y1, X1, Y1 );
			G.DrawString( "N", fnt_2, Brushes.White, X1 - 0.95f, Y1 - 2.2f );
			box = new RectangleF( X0, Y0, ww, hgt_blank + hgt_tot );
		}

		protected void dibujarPieFormulario(Graphics G, PointF ubic, out RectangleF box)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
			float hgt_pie = 7F;
			RectangleF rci = new RectangleF( X0, Y0, _width, hgt_pie );
			G.DrawRectangle( pen_3, X0, Y0, rci.Width, rci.Height );
			// Splitting on both '\r' and '\n' leaves an empty entry between each pair. Those are
			// skipped, so the declaration becomes one space-joined paragraph that wraps inside the
			// 7-high strip.
			string[] lines = Properties.Resources.TextoDeclaracionJurada.Split( "\r\n".ToCharArray() );
			StringBuilder cadenaBuilder = new StringBuilder();
			foreach( string line in lines ) {
				cadenaBuilder.Append( ( line != string.Empty ) ? line + " " : "" );
			}
			G.DrawString( cadenaBuilder.ToString(), fnt_1, Brushes.Black, rci, this.f_left );
			Grid firmas = new Grid( new RectangleF( X0, rci.Bottom, rci.Width, 16f ) );
			// Three columns of 50, 49 and 50 plus the remaining 49 cover the 198 width. The first
			// column holds the technical note and the plan number; the other three hold signature
			// captions.
			firmas.AddColumns( new float[] { 50f, 49f, 50f } );
			Grid g1 = new Grid( firmas.GetRectCell( 0, 0 ) );
			// The first column is split into a 7-high note row and the remaining 9 for the plan
			// number and date.
			g1.AddRows( new float[] { 7f } );
			string txt1 = "NOTA TÉCNICA: En caso de que el propietario cuente con " +
				"plano de construcción aprobado deberá anotar en esta casilla el número y la fecha de aprobación.";
			RectangleF rc = g1.GetRectCell( 0, 0 );
			G.DrawString( txt1, fnt_1, Brushes.Black, rc, this.f_left );

			rc = g1.GetRectCell( 0, 1 );
			string ppc = this.Predio.GetAttribute( "PLANO_CONSTRUC_NUMERO" ) ?? string.Empty;
			string fpc = this.Predio.GetAttribute( "PLANO_CONSTRUC_FECHA" ) ?? string.Empty;
			// The dashes print only when both plan attributes are missing or empty.
			string sss = ( ppc + fpc != string.Empty ) ? "Plano de Construcción:\r\nNro. " + ppc.Trim() + " del " + fpc.Trim() : "------";
			G.DrawString( sss, fnt_3, Brushes.Black, rc, this.f_center );
      //*** Firmas ***
      firmas.DrawGrid( G, pen_3, pen_1 );
      // The grid is drawn before the signature row is added, so that row has no lines and stays
      // free for signatures.
      firmas.AddRows( new float[] { 12.5f } );
      rci = firmas.GetRectCell( 1, 1 );
			G.DrawString( "Procesador Catastral", fnt_1, Brushes.Black, rci, this.f_center );
      rci = firmas.GetRectCell( 2, 1 );
			G.DrawString( "Firma del propietario", fnt_1, Brushes.Black, rci, this.f_center );
			rci = firmas.GetRectCell( 3, 1 );
			G.DrawString( "Firma del profesional", fnt_1, Brushes.Black, rci, this.f_center );
			rci.Y -= _blo_row_height - 1;
			rci.Height = _blo_row_height;
			box = new RectangleF( X0, Y0, firmas.Rectangle.Width, firmas.Rectangle.Bottom - Y0 );
		}

    protected void dibujarPieFormularioSimple(Graphics G, PointF ubic, out RectangleF box)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
			float hgt_pie = 16F;
			Grid firmas = new Grid( new RectangleF( X0, Y0, _width, hgt_pie ) );
			// Two signature columns: 100 for the owner and the remaining 98 for the professional.
			// The grid is drawn before the caption row is added, as in dibujarPieFormulario.
			firmas.AddColumns( new float[] { 100f } );
			firmas.DrawGrid( G, pen_3, pen_1 );
			firmas.AddRows( new float[] { 12.5f } );
			RectangleF rc = firmas.GetRectCell( 0, 1 );
			G.DrawString( "Firma del propietario", fnt_1, Brushes.Black, rc, this.f_center );
			rc = firmas.GetRectCell( 1, 1 );
			G.DrawString( "Firma del profesional", fnt_1, Brushes.Black, rc, this.f_center );
			rc.Y -= _blo_row_height - 1;
			rc.Height = _blo_row_height;
			box = firmas.Rectangle;
    }

    /// <summary>
    /// The box grows upward from ubic. Its height is at least 3 rows and at most the measured text
    /// capped at 10 rows. soloFotos picks only section 13 notes, while form pages show every other
    /// section.
    /// </summary>
    protected void dibujarObservaciones(Graphics G, PointF ubic, float wdt, out RectangleF box, bool soloFotos)
		{
			float X0 = ubic.X;
			float Y0 = ubic.Y;
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( "OBSERVACIONES:" );
      //*** Aplicar filtro Fotos ***
			if( _predio.ListaObservaciones != null ) {
        foreach( ItemObservacion iobs in _predio.ListaObservaciones ) {
          if( soloFotos && iobs.Seccion == 13 ) {
            sb.AppendLine( "- " + iobs.Observacion );
          }
          else if( !soloFotos && iobs.Seccion != 13 ) {
            sb.AppendLine( "- " + iobs.Observacion );
          }
        }
			}
			// The right 30 units are reserved for the date and page cells, so observation text
			// wraps at wdt - 30.
			float observWidth = wdt - 30;
			string observStr = sb.ToString().TrimEnd(Environment.NewLine.ToCharArray());
			// Measurement is limited to 10 rows (31 high). For example, text that needs 5 rows
			// gives a 15.5-high box, and one or two lines keep the 9.3 minimum.
			SizeF observSize = G.MeasureString( observStr, fnt_1, new SizeF( observWidth, _blo_row_height * 10 ), this.f_left_top );
			float observHeight = _blo_row_height * 3;
			observHeight = ( observSize.Height < observHeight ) ? observHeight : observSize.Height;
			RectangleF observRect = new RectangleF( X0, Y0 - observHeight, wdt, observHeight );
			Grid gobs = new Grid( observRect );
			gobs.AddColumns( new float[] { observWidth } );
			RectangleF observCell = gobs.GetRectCell( 0, 0 );
			G.DrawString( observStr, fnt_1, Brushes.Black, observCell, this.f_left_top );
			gobs.DrawVLines( G, pen_2 );

			// The added row splits the right column into two halves: date on top, page below. Each
			// uses a 5-wide caption and the rest for the value.
			gobs.AddRows( new float[] { observHeight * 0.5f } );
			RectangleF gfecha = gobs.GetRectCell( 1, 0, 1, 1 );
			Grid gfrc1 = new Grid( gfecha );
			G.DrawString( "FECHA", fnt_1, Brushes.Black, new PointF( gfecha.X + 0.5f, gfecha.Y + 0.5f ) );
			gfecha.X += 5f;
			gfecha.Width -= 5f;
			G.DrawString( _predio.FechaRegistro.ToString( "dd/MMM/yyyy" ).ToUpper(), fnt_3, Brushes.Black, gfecha, this.f_center );

			RectangleF gpagina = gobs.GetRectCell( 1, 1, 1, 1 );
			Grid gpg2 = new Grid( gpagina );
			G.DrawString( "PÁGINA", fnt_1, Brushes.Black, new PointF( gpagina.X + 0.5f, gpagina.Y + 0.5f ) );
			gpagina.X += 5f;
			gpagina.Width -= 5f;
			// The page label uses the global counter, so on a photo page it counts form pages too.
			G.DrawString( (this._currPage + 1).ToString() + " de " + this._totalPages.ToString(), fnt_3, Brushes.Black, gpagina, this.f_center );

			gobs.DrawBorder( G, pen_3 );
			box = observRect;
    }

    /// <summary>
    /// Builds the PH table bottom-up from ubicacion: legend row, one row per unit in reverse order,
    /// two header rows, then the title. The returned box's Top is where the map must end.
    /// </summary>
    protected void dibujarFraccionamientoPH(Graphics G, PointF ubicacion, float wdt, out RectangleF box)
		{
			// The record's own unit comes first, then the rest. Rows are drawn upward from the
			// last entry, so the first unit ends up as the top data row.
			List<Fraccionamiento> listaFracc = new List<Fraccionamiento>();
			if( this._predio.UnidadPH != null ) listaFracc.Add( this._predio.UnidadPH );
			if( this._predio.UnidadesPH != null ) foreach( Fraccionamiento fr in this._predio.UnidadesPH ) listaFracc.Add( fr );
			float X0 = ubicacion.X;
			float Y0 = ubicacion.Y;
			float wcc = 8F;
			float wca = 11F;
			// VIGENTE mode has 3+3 area columns and 4 index columns; otherwise 2+2 area columns
			// and 6 index columns. Both leave the same total for location.
			float wcap = ( _predio.ModoPH == TipoModoPH.VIGENTE ) ? wcc * 4 : wcc * 6;
			float wcap2 = ( _predio.ModoPH == TipoModoPH.VIGENTE ) ? wca * 3 : wca * 2;
			float wcap3 = ( _predio.ModoPH == TipoModoPH.VIGENTE ) ? wca * 3 : wca * 2;
			float wUbic = wdt - ( wcap3 + wcap2 + wcap );
			float wUbic1 = ( wUbic / 2 ) - 2F;
			float wfrac = 6 ;
			float wUbic2 = wUbic - ( wUbic1 + wfrac );
			float wcapa1 = ( _predio.ModoPH == TipoModoPH.VIGENTE ? wcap2 / 3 : wcap2 / 2 );
			float wcapa2 = ( _predio.ModoPH == TipoModoPH.VIGENTE ? wcap3 / 3 : wcap2 / 2 );
			float wcapaf = ( _predio.ModoPH == TipoModoPH.VIGENTE ? wcap / 4 : wcap / 6 );
			float hgt_title = _blo_row_height * 3;
			float hgt_local = _blo_row_height;
			float Ycur = Y0 - hgt_local;
			// The bottom row, directly above ubicacion, is the legend of hatch swatches. Every
			// unit row is then stacked above it.
			RectangleF rci = new RectangleF( X0, Y0 - hgt_local, wdt, hgt_local );
			Grid gridf = new Grid( rci );
			if( _predio.ModoPH == TipoModoPH.VIGENTE ) {
				gridf.AddColumns( new float[] { 
					wUbic1, wfrac, wUbic2, 
					wcapa1, wcapa1, wcapa1,
					wcapa2, wcapa2, wcapa2,
					wcapaf, wcapaf, wcapaf } );
			}
			else {
				gridf.AddColumns( new float[] { 
					wUbic1, wfrac, wUbic2,
					wcapa1, wcapa1,
					wcapa2, wcapa2,
					wcapaf, wcapaf, wcapaf, wcapaf, wcapaf } );
			}

			TipoPoligonoPH[] dibujarRellenos;
			if( this._predio.ModoPH == TipoModoPH.VIGENTE ) {
				dibujarRellenos = new TipoPoligonoPH[] { 
					TipoPoligonoPH.AC_PRIVADA, TipoPoligonoPH.AC_COMUNPRIVADA, TipoPoligonoPH.AC_COMUN,
				TipoPoligonoPH.AD_PRIVADA, TipoPoligonoPH.AD_COMUNPRIVADA, TipoPoligonoPH.AD_COMUN };
			}
			else {
				dibujarRellenos = new TipoPoligonoPH[] {
					TipoPoligonoPH.AC_PRIVADA, TipoPoligonoPH.AC_COMUN,
				TipoPoligonoPH.AD_PRIVADA, TipoPoligonoPH.AD_COMUN };
			}
			// Swatches start at column 3, after description, number and location, so each one sits
			// under the area column it identifies.
			int indice = 3;
			foreach( TipoPoligonoPH tt in dibujarRellenos ) {
				RectangleF rel = gridf.GetRectCell( indice++, 0 );
				G.DrawRectangle( pen_1, rel.X, rel.Y, rel.Width, rel.Height );
				rel.X += 0.25F;
				rel.Y += 0.25F;
				rel.Width -= 0.5F;
				rel.Height -= 0.5F;
				// Every type listed needs entries in RellenosPH and BordesPH, which
				// iniciarRellenos always adds.
				G.FillRectangle( this.RellenosPH[tt], rel );
				G.DrawRectangle( this.BordesPH[tt], rel.X, rel.Y, rel.Width, rel.Height );
			}
			gridf.DrawBorder( G, pen_3 );
			if( listaFracc.Count > 0 ) {
				indice = listaFracc.Count - 1;
				for( ; indice >= 0; indice-- ) {
					Fraccionamiento fxx = listaFracc[indice];
					// Each row grows to fit its location text wrapped in the location column, up
					// to five rows of measurement, with a minimum of one row.
					SizeF sz1 = G.MeasureString( fxx.Ubicacion, fnt_2, new SizeF( wUbic2, _blo_row_height * 5F ), this.f_center );
					hgt_local = ( sz1.Height > _blo_row_height ) ? sz1.Height : _blo_row_height;
					Ycur -= hgt_local;
					// Only the rectangle moves. The grid keeps its column widths, so every unit
					// row lines up with the legend and headers.
					gridf.Rectangle = new RectangleF( X0, Ycur, gridf.Rectangle.Width, hgt_local );
					int ccol = 0;
					gridf.DrawGrid( G, pen_1, pen_1 );
					gridf.DrawText( G, fxx.Descripcion, ccol++, 0, fnt_2, Brushes.Black, this.f_center );
					gridf.DrawText( G, fxx.NumeroPH ?? string.Empty, ccol++, 0, fnt_2, Brushes.Black, this.f_center );
					gridf.DrawText( G, fxx.Ubicacion, ccol++, 0, fnt_2, Brushes.Black, this.f_center );
					if( fxx is FraccVigente ) {
						FraccVigente fcv = fxx as FraccVigente;
						gridf.DrawText( G, fcv.ACubiertaPrivada.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.ACubiertaComunPrivada.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.ACubiertaComun.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.ADescubiertaPrivada.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.ADescubiertaComunPrivada.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.ADescubiertaComun.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIP.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIPPorcentaje.ToString( this.FormatoPorcentajePH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIS.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FISPorcentaje.ToString( this.FormatoPorcentajePH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
					}
					else {
            // Units that are not FraccVigente are taken as FraccAntiguo. Any other subtype would
            // make fcv null.
            FraccAntiguo fcv = fxx as FraccAntiguo;
						gridf.DrawText( G, fcv.AConstruidaPrivada.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.AConstruidaComun.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.ADescubiertaPrivada.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.ADescubiertaComun.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIP.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIPPorcentaje.ToString( this.FormatoPorcentajePH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIE.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIEPorcentaje.ToString( this.FormatoPorcentajePH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FIS.ToString( this.FormatoNumeroPH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
						gridf.DrawText( G, fcv.FISPorcentaje.ToString( this.FormatoPorcentajePH, this.nfi ), ccol++, 0, fnt_2, Brushes.Black, this.f_center );
					}
				}
			}
			else {
				// With no units, one blank row with column lines keeps the table shape.
				hgt_local = _blo_row_height;
				Ycur -= hgt_local;
				gridf.Rectangle = new RectangleF( X0, Ycur, gridf.Rectangle.Width, hgt_local );
				gridf.DrawVLines( G, pen_1 );
			}
			hgt_local = _blo_row_height * 2;
			Ycur -= hgt_local;
			gridf.Rectangle = new RectangleF( X0, Ycur, wdt, hgt_local );
			// The header block is two rows. Description, number and location span both rows, and
			// the area groups use the top row for the group title and the bottom row for
			// subtitles.
			gridf.AddRows( new float[] { _blo_row_height } );
			gridf.DrawBorder( G, pen_3 );

			string[] titulos = new string[] { "DESCRIPCIÓN", "No.", "UBICACIÓN" };
			for( int jj = 0; jj < titulos.Length; jj++ ) {
				RectangleF rcaux = gridf.GetRectCell( jj, 0, 1, 2 );
				Grid se1 = new Grid( rcaux );
				se1.DrawBorder( G, pen_1 );
				se1.DrawText( G, titulos[jj], 0, 0, fnt_1, Brushes.Black, this.f_center );
			}
			if( _predio.ModoPH == TipoModoPH.VIGENTE ) {
				RectangleF rcaux = gridf.GetRectCell( 3, 0, 3, 1 );
				Grid se1 = new Grid( rcaux );
				se1.DrawBorder( G, pen_1 );
				se1.DrawText( G, "ÁREA CUBIERTA", 0, 0, fnt_1, Brushes.Black, this.f_center );
				titulos = new string[] { "PRIVADA", "COM. PRIV.", "COMÚN" };
				for( int jj = 0; jj < titulos.Length; jj++ ) {
					rcaux = gridf.GetRectCell( 3 + jj, 1, 1, 1 );
					Grid se2 = new Grid( rcaux );
					se2.DrawBorder( G, pen_1 );
					se2.DrawText( G, titulos[jj], 0, 0, fnt_0, Brushes.Black, this.f_center );
				}

				rcaux = gridf.GetRectCell( 6, 0, 3, 1 );
				Grid se3 = new Grid( rcaux );
				se3.DrawBorder( G, pen_1 );
				se3.DrawText( G, "ÁREA DESCUBIERTA", 0, 0, fnt_1, Brushes.Black, this.f_center );
				for( int jj = 0; jj < titulos.Length; jj++ ) {
					rcaux = gridf.GetRectCell( 6 + jj, 1, 1, 1 );
					Grid se2 = new Grid( rcaux );
					se2.DrawBorder( G, pen_1 );
					se2.DrawText( G, titulos[jj], 0, 0, fnt_0, Brushes.Black, this.f_center );
				}
				titulos = new string[] { "F.I.P.", "%", "F.I.S.", "%" };
				for( int jj = 0; jj < titulos.Length; jj++ ) {
					rcaux = gridf.GetRectCell( 9 + jj, 0, 1, 2 );
					Grid se1b = new Grid( rcaux );
					se1b.DrawBorder( G, pen_1 );
					se1b.DrawText( G, titulos[jj], 0, 0, fnt_1, Brushes.Black, this.f_center );
				}
			}
			else {
				RectangleF rcaux = gridf.GetRectCell( 3, 0, 2, 1 );
				Grid se3 = new Grid( rcaux );
				se3.DrawBorder( G, pen_1 );
				se3.DrawText( G, "ÁREA CONSTRUIDA", 0, 0, fnt_1, Brushes.Black, this.f_center );
				titulos = new string[] { "PRIVADA", "COMÚN" };
				for( int jj = 0; jj < titulos.Length; jj++ ) {
					rcaux = gridf.GetRectCell( 3 + jj, 1, 1, 1 );
					Grid se2 = new Grid( rcaux );
					se2.DrawBorder( G, pen_1 );
					se2.DrawText( G, titulos[jj], 0, 0, fnt_1, Brushes.Black, this.f_center );
				}

				rcaux = gridf.GetRectCell( 5, 0, 2, 1 );
				Grid se4 = new Grid( rcaux );
				se4.DrawBorder( G, pen_1 );
				se4.DrawText( G, "ÁREA DESCUBIERTA", 0, 0, fnt_1, Brushes.Black, this.f_center );
				for( int jj = 0; jj < titulos.Length; jj++ ) {
					rcaux = gridf.GetRectCell( 5 + jj, 1, 1, 1 );
					Grid se2 = new Grid( rcaux );
					se2.DrawBorder( G, pen_1 );
					se2.DrawText( G, titulos[jj], 0, 0, fnt_1, Brushes.Black, this.f_center );
				}
				titulos = new string[] { "F.I.P.", "%", "F.I.E.", "%", "F.I.S.", "%" };
				for( int jj = 0; jj < titulos.Length; jj++ ) {
					rcaux = gridf.GetRectCell( 7 + jj, 0, 1, 2 );
					Grid se2 = new Grid( rcaux );
					se2.DrawBorder( G, pen_1 );
					se2.DrawText( G, titulos[jj], 0, 0, fnt_1, Brushes.Black, this.f_center );
				}
			}

			hgt_local = _blo_row_height * 1.5f;
			Ycur -= hgt_local;
			// Clearing both tab sets turns the grid into a single cell for the building title row,
			// 1.5 rows high.
			gridf.ClearVTabs();
			gridf.ClearTabs();
			gridf.Rectangle = new RectangleF( X0, Ycur, wdt, hgt_local );
			gridf.DrawBorder( G, pen_3 );
			//*** Antetitulo de los fraccionamientos ***
			string ttpm = _predio.Direccion.Edificio ?? string.Empty;
			ttpm = ttpm.Trim();
			string ttpm2 = _predio.Direccion.Bloque ?? string.Empty;
			ttpm += ( ttpm2.Trim() != string.Empty ) ? " - BLOQUE " + ttpm2.Trim() : string.Empty;
			// Prefixes the building type name unless the title already starts with it.
			if(!ttpm.ToUpper().StartsWith( _predio.Direccion.TipoEdificio.ToString().ToUpper() )) {
				ttpm = _predio.Direccion.TipoEdificio.ToString().ToUpper() + " " + ttpm;
			}
			gridf.DrawText( G, ttpm, 0, 0, fnt_5, Brushes.Black, this.f_left );
			// The returned height runs from the title top down to ubicacion. The caller uses the
			// box's Top as the lower edge of the map.
			hgt_local = Y0 - Ycur;
			box = new RectangleF( X0, Ycur, wdt, hgt_local );
		}

		/// <summary>
		/// Obtiene la cantidad de bloques o niveles a mostrarse del predio en la hoja agrupada actual
		/// </summary>
		/// <returns>Numero de Bloques o Niveles</returns>
		private int getNroBloquesActual()
		{
			// The column count decides the width of every block table. FIJO always reserves 5
			// columns, while TOTAL can exceed what the page allows.
			int nregs = 0;
			switch( _modobloque ) {
				case ModoImpresionBloque.TOTAL:
					nregs = _predio.NumeroBloques;
					break;
				case ModoImpresionBloque.FIJO:
					nregs = MAX_BLOQUES_PAGINA;
					break;
				case ModoImpresionBloque.NORMAL:
					nregs = getRestoBloques();
					break;
			}
			return nregs;
		}

		/// <summary>
		/// Number of block columns on the current page in NORMAL mode. Example: 7 blocks on page 1
		/// gives hasta=10 and 7 % 5 = 2. A last page that is exactly full (10 blocks) gets all 5
		/// columns.
		/// </summary>
		private int getRestoBloques()
		{
			// hasta is one past the last block index this page would show.
			int hasta = _currPage * MAX_BLOQUES_PAGINA + MAX_BLOQUES_PAGINA;
			// The else branch also applies to pages after the last block page, where it returns
			// the remainder instead of zero.
			int nreg = hasta <= _predio.NumeroBloques ? MAX_BLOQUES_PAGINA : _predio.NumeroBloques % MAX_BLOQUES_PAGINA;
			return nreg;
		}

		/// <summary>
		/// Height counts one header row plus one row per item. Width is the first column plus one
		/// column per block on this page.
		/// </summary>
		private SizeF getSizeItemCollec(ItemsCollection blo, float hrow, float col0, float colWidth)
		{
			int cantcol = getNroBloquesActual();
			float hgt = ( blo.Count + 1 ) * hrow;
			float wgt = col0 + cantcol * colWidth;
			return new SizeF( wgt, hgt );
		}

		private Grid dibujarItemCollection(Graphics G, string Description, string sufix, ItemsCollection itmColl,
			PointF pt, float rowheight, float firtColWidth, float columsWidth)
		{
			// Plain tables use "G" formatting, no grey header, the standard data font and no
			// manual prorating.
			return dibujarItemCollection( G, Description, sufix, itmColl, pt, rowheight, firtColWidth, columsWidth,
				"G", false, fnt_3, false );
		}

		/// <summary>
		/// Draws one table with a header row and one row per item. Block i goes in column i % 5, so
		/// the page index picks the block slice. With prorrateo_manual, one extra column is allowed
		/// and headers alternate AP/AC instead of B1..Bn.
		/// </summary>
		private Grid dibujarItemCollection(Graphics G, string Description, string sufix, ItemsCollection itmColl,
			PointF pt, float rowheight, float firtColWidth, float columsWidth, string formato,
			bool fillHeader, Font fnt_data, bool prorrateo_manual
		)
		{
      // cant_cels raises the last allowed block index by one under manual prorating. The column
      // count from getNroBloquesActual does not change.
      int cant_cels = ( prorrateo_manual ) ? 1 : 0;
			int cantcol = getNroBloquesActual();
			float X0 = pt.X;
			float Y0 = pt.Y;
			SizeF sss = getSizeItemCollec( itmColl, rowheight, firtColWidth, columsWidth );
			float wg = sss.Width;
			float hg = sss.Height;
			// Height is one header row plus one row per item; width is the label column plus one
			// column per block on this page.
			RectangleF rc = new RectangleF( pt, sss );
			Grid g = new Grid( rc );
			g.AddColumns( new float[] { firtColWidth } );
			// AddColumns with firtColWidth plus cantcol-1 more columns leaves the last block
			// column taking the remaining grid width. This is how cantcol columns fill sss.Width.
			for( int i = 0; i < cantcol - 1; i++ ) {
        g.AddColumns( new float[] { columsWidth } );
			}
			for( int x = 0; x < itmColl.Count; x++ ) {
				g.AddRows( new float[] { rowheight } );
			}
			if( fillHeader ) {
				RectangleF rcaux = new RectangleF( X0, Y0, wg, _blo_row_height );
				G.FillRectangle( Brushes.LightGray, rcaux );
			}
			g.DrawGrid( G, pen_1, pen_1 );
			RectangleF rc1 = g.GetRectCell( 0, 0 );
			rc1.X += 0.5F;
			G.DrawString( Description, fnt_2, Brushes.Black, rc1, this.f_left );
			// The heavier line under the header separates the title row from the data rows.
			G.DrawLine( pen_3, X0, rc1.Bottom, X0 + wg, rc1.Bottom );
			//*** Titulo de Bloques ***
			int ini_bloq_index = _currPage * MAX_BLOQUES_PAGINA;
			if( prorrateo_manual ) {
        string[] distr = new string[] { "AP", "AC" };
        for( int i = ini_bloq_index; i < ini_bloq_index + MAX_BLOQUES_PAGINA; i++ ) {
          // Stops at the last block, so on a partial last page the unused columns keep a blank
          // header.
          if( i >= _predio.NumeroBloques + cant_cels ) break;
          int colindex = i % MAX_BLOQUES_PAGINA;
          rc1 = g.GetRectCell( colindex + 1, 0 );
          rc1.X -= 1F;
          rc1.Width += 2;
          // Headers alternate by absolute index. For example, with 2 blocks under manual
          // prorating, indices 0, 1 and 2 are allowed and print AP, AC, AP.
          int indcelda = i % distr.Length;
          string codeP = distr[indcelda];
          G.DrawString( codeP, fnt_2b, Brushes.Black, rc1, this.f_center );
        }
      }
      else {
        for( int i = ini_bloq_index; i < ini_bloq_index + MAX_BLOQUES_PAGINA; i++ ) {
          if( i >= _predio.NumeroBloques + cant_cels ) break;
          int colindex = i % MAX_BLOQUES_PAGINA;
          rc1 = g.GetRectCell( colindex + 1, 0 );
          rc1.X -= 1F;
          rc1.Width += 2;
          string codeP = "B" + ( i + 1 ).ToString() + sufix;
          G.DrawString( codeP, fnt_2b, Brushes.Black, rc1, this.f_center );
        }
      }
			// Only the first extra-marked row is found. The cross spans from it to the table's
			// bottom-right corner, so extra rows must come after real ones.
			int yrow = 0;
			for( ; yrow < itmColl.Count; yrow++ ) {
				if( itmColl[yrow].GetAttribute(KEY_FILA_EXTRA) == "SI" ) {
					RectangleF rcf = g.GetRectCell( 1, yrow );
					G.DrawLine( pen_1, rcf.Left, rc.Bottom, rc.Right, rcf.Bottom );
					G.DrawLine( pen_1, rcf.Left, rcf.Bottom, rc.Right, rc.Bottom );
					break;
				}
			}
			//*** Titulo de Filas ***
			yrow = 0;
			while( yrow < itmColl.Count ) {
				ItemBloques ibls = itmColl[yrow];
				rc1 = g.GetRectCell( 0, yrow + 1);
				rc1.X += 0.2F;
				rc1.Width += 4F;
				// A DESCRIPCION attribute overrides the item's own description. This is how
				// dibujarUsoEstadoFisico relabels a depreciation row without changing its data.
				string desc = ibls.GetAttribute("DESCRIPCION") ?? ibls.Descripcion;
				// Only the first matching abbreviation is applied per description. _abrevs is
				// non-null only while dibujarUsoEstadoFisico draws uses and destinations.
				if( _abrevs != null ) {
					foreach( string kk in _abrevs.Keys ) {
						// LastIndexOf finds the key anywhere in the text, and Replace then
						// replaces every occurrence of that key.
						if( desc.LastIndexOf( kk ) == -1 ) continue;
						string rep = _abrevs[kk];
						desc = desc.Replace( kk, rep );
						break;
					}
				}
				G.DrawString( desc, fnt_0, Brushes.Black, rc1, this.f_left );
        string sw_dibuj = ibls.GetAttribute( KEY_FILA_EXTRA );
        if( sw_dibuj == "SI" ) {
          //*** No hacer nada ***
        }
        else {
          //*** Pintar valores ***
          for( int i = ini_bloq_index; i < ini_bloq_index + MAX_BLOQUES_PAGINA; i++ ) {
            if( i >= _predio.NumeroBloques + cant_cels ) break;
            // The value is read by absolute block index, so the item must hold at least
            // NumeroBloques (+1 in manual prorating) values.
            decimal valor = ibls[i];
            string valorTxt;
            // The "_X_" format marks presence only: any positive value prints X. Zero or negative
            // values print "-" in every format.
            if( formato == "_X_" ) {
              valorTxt = ( valor > Decimal.Zero ) ? "X" : "-";
            }
            else {
              // For example, 12.5 with "G" prints "12.5" and 1234.5 with FormatoNumero prints
              // "1,234.50". Both use the en-us provider.
              valorTxt = ( valor > Decimal.Zero ) ? valor.ToString( formato, this.nfi ) : "-";
            }
            int colindex = i % MAX_BLOQUES_PAGINA;
            RectangleF rcaux = g.GetRectCell( colindex + 1, yrow + 1 );
            rcaux.Width += 2;
            rcaux.X -= 1;
            G.DrawString( valorTxt, fnt_data, Brushes.Black, rcaux, this.f_center );
          }
        }
        yrow++;
			}
			g.DrawBorder( G, pen_3 );
			return g;
		}

    /// <summary>
    /// Duplicates dibujarItemCollection with manual prorating always on and FormatoNumero fixed.
    /// </summary>
    private Grid dibujarItemCollectionProMan(Graphics G, string Description, ItemsCollection itmColl,
      PointF pt, float rowheight, float firtColWidth, float columsWidth,
      bool fillHeader, Font fnt_data
    )
    {
      int cantcol = getNroBloquesActual();
      float X0 = pt.X;
      float Y0 = pt.Y;
      SizeF sss = getSizeItemCollec( itmColl, rowheight, firtColWidth, columsWidth );
      float wg = sss.Width;
      float hg = sss.Height;
      RectangleF rc = new RectangleF( pt, sss );
      Grid g = new Grid( rc );
      g.AddColumns( new float[] { firtColWidth } );
      for( int i = 0; i < cantcol - 1; i++ ) {
        g.AddColumns( new float[] { columsWidth } );
      }
      for( int x = 0; x < itmColl.Count; x++ ) {
        g.AddRows( new float[] { rowheight } );
      }
      if( fillHeader ) {
        RectangleF rcaux = new RectangleF( X0, Y0, wg, _blo_row_height );
        G.FillRectangle( Brushes.LightGray, rcaux );
      }
      g.DrawGrid( G, pen_1, pen_1 );
      RectangleF rc1 = g.GetRectCell( 0, 0 );
      rc1.X += 0.5F;
      G.DrawString( Description, fnt_2, Brushes.Black, rc1, this.f_left );
      G.DrawLine( pen_3, X0, rc1.Bottom, X0 + wg, rc1.Bottom );
      //*** Titulo de Bloques ***
      int ini_bloq_index = _currPage * MAX_BLOQUES_PAGINA;
      string[] distr = new string[] { "AP", "AC" };
      for( int i = ini_bloq_index; i < ini_bloq_index + MAX_BLOQUES_PAGINA; i++ ) {
        if( i >= _predio.NumeroBloques + 1 ) break;
        int colindex = i % MAX_BLOQUES_PAGINA;
        rc1 = g.GetRectCell( colindex + 1, 0 );
        rc1.X -= 1F;
        rc1.Width += 2;
        int indcelda = i % distr.Length;
        string codeP = distr[indcelda];
        G.DrawString( codeP, fnt_2b, Brushes.Black, rc1, this.f_center );
      }
      int yrow = 0;
      for( ; yrow < itmColl.Count; yrow++ ) {
        if( itmColl[yrow].GetAttribute( KEY_FILA_EXTRA ) == "SI" ) {
          RectangleF rcf = g.GetRectCell( 1, yrow );
          G.DrawLine( pen_1, rcf.Left, rc.Bottom, rc.Right, rcf.Bottom );
          G.DrawLine( pen_1, rcf.Left, rcf.Bottom, rc.Right, rc.Bottom );
          break;
        }
      }
      //*** Titulo de Filas ***
      yrow = 0;
      while( yrow < itmColl.Count ) {
        ItemBloques ibls = itmColl[yrow];
        rc1 = g.GetRectCell( 0, yrow + 1 );
        rc1.X += 0.2F;
        rc1.Width += 4F;
        string desc = ibls.GetAttribute( "DESCRIPCION" ) ?? ibls.Descripcion;
        if( _abrevs != null ) {
          foreach( string kk in _abrevs.Keys ) {
            if( desc.LastIndexOf( kk ) == -1 ) continue;
            string rep = _abrevs[kk];
            desc = desc.Replace( kk, rep );
            break;
          }
        }
        G.DrawString( desc, fnt_0, Brushes.Black, rc1, this.f_left );
        string sw_dibuj = ibls.GetAttribute( KEY_FILA_EXTRA );
        if( sw_dibuj == "SI" ) {
          //*** No hacer nada ***
        }
        else {
          //*** Pintar valores ***
          for( int i = ini_bloq_index; i < ini_bloq_index + MAX_BLOQUES_PAGINA; i++ ) {
            if( i >= _predio.NumeroBloques + 1 ) break;
            decimal valor = ibls[i];
            string valorTxt = ( valor > Decimal.Zero ) ? valor.ToString( this.FormatoNumero, this.nfi ) : "-";
            int colindex = i % MAX_BLOQUES_PAGINA;
            RectangleF rcaux = g.GetRectCell( colindex + 1, yrow + 1 );
            rcaux.Width += 2;
            rcaux.X -= 1;
            G.DrawString( valorTxt, fnt_data, Brushes.Black, rcaux, this.f_center );
          }
        }
        yrow++;
      }
      g.DrawBorder( G, pen_3 );
      return g;
    }

    private void drawImageFromClip(Graphics g, float posx, float posy, float iwidth, float iheight)
    {
      IDataObject data = Clipboard.GetDataObject();
      if( data != null ) {
        if( data.GetDataPresent( DataFormats.Bitmap ) ) {
          Image img = (Image)data.GetData( DataFormats.Bitmap, true );
          float imgwidth = img.Width;
          float imgHeight = img.Height;
          float picAspect = iwidth / iheight;
          float imgAspect = imgwidth / imgHeight;
          float scale = ( picAspect > imgAspect ) ? iheight / imgHeight : iwidth / imgwidth;
          imgwidth *= scale;
          imgHeight *= scale;
          g.DrawImage( img, new RectangleF( posx, posy, imgwidth, imgHeight ) );
        }
      }
    }

    private void dibujarFechaControl(Graphics g, PointF po, bool addcontrol)
		{
			List<string> textos = new List<string>();
      //*** Fecha de Control ***
			string auxs;
      if( addcontrol ) {
        // The control date appears only when addcontrol is true and shows "---" when the attribute
        // is missing. The other attributes are trimmed and left out when blank.
        auxs = _predio.GetAttribute( "FECHA_CONTROL" ) ?? "---";
        textos.Add( "Fecha de Control= " + auxs );
      }
      auxs = _predio.GetAttribute( "PROFESIONAL_1" ) ?? string.Empty;
      if( auxs.Trim() != string.Empty ) textos.Add( auxs.Trim() );
			
			auxs = _predio.GetAttribute( "NUMERO_REGISTRO_1" ) ?? string.Empty;
			if( auxs.Trim() != string.Empty ) textos.Add( "Registro= " + auxs.Trim() );
			auxs = _predio.GetAttribute( "TELEFONO" ) ?? string.Empty;
			if( auxs.Trim() != string.Empty ) textos.Add( "Teléfono= " + auxs.Trim() );
			auxs = _predio.GetAttribute( "E_MAIL" ) ?? string.Empty;
			if( auxs.Trim() != string.Empty ) textos.Add( "Correo Electrónico= " + auxs.Trim() );
			// The print time is the local clock when the page is rendered. All parts are joined
			// with "; " and drawn unwrapped from the given point.
			textos.Add( "Fecha Impresión= " + DateTime.Now.ToString( "dd/MM/yyyy HH:mm:ss" ) );
			g.DrawString( string.Join( "; ", textos.ToArray() ), fnt_1, Brushes.Black, po );
		}

		/// <summary>
		/// Collects every drawn entity to frame the map. An empty envelope gives null, so no map is
		/// drawn.
		/// </summary>
		private Envelope getExtensionMapa()
		{
			List<Entidad> lstobj = new List<Entidad>();
			if( _predio.PoligonoLote != null ) lstobj.Add( _predio.PoligonoLote );
      // Every layer drawn by dibujarMapa is collected here except CapaVias, so roads show only
      // where they fall inside the extent of the other layers.
      if( _predio.CapaLote != null )
      {
        foreach( Entidad itt in _predio.CapaLote.Entidades ) lstobj.Add( itt );
      }
      if( _predio.CapasPH != null ) {
				foreach( CapaDibujo cap in _predio.CapasPH ) {
					foreach( Entidad ett in cap.Entidades ) {
						lstobj.Add( ett );
					}
				}
			}
			if( _predio.CapaAreas != null ) {
				foreach( Entidad ett in _predio.CapaAreas.Entidades ) {
					lstobj.Add( ett );
				}
			}
			if( _predio.Bloques != null ) {
				foreach( BloqueEdificado bloq in _predio.Bloques ) {
					foreach( CapaPlanta planta in bloq.Plantas ) {
						foreach( Entidad ett in planta.Entidades ) lstobj.Add( ett );
					}
				}
			}
      if( _predio.CapasDibujo != null ) {
        foreach( CapaDibujo cap in _predio.CapasDibujo ) {
          foreach( Entidad ett in cap.Entidades ) lstobj.Add( ett );
        }
      }

      var envelope = new Envelope();
			foreach( var entidad in lstobj ) envelope.Extend( entidad.GetEnvelope() );
			return ( !envelope.IsEmpty ) ? envelope : null;
		}

		/// <summary>
		/// Uses the stored print view when present, otherwise the extent of all layers. Returns
		/// with vbox null when nothing can be framed. Clip and transform are restored only inside
		/// the non-null branch.
		/// </summary>
		private void dibujarMapa(Graphics g, RectangleF rcf, ModoFormulario modomapa, out ViewBox vbox)
		{
			vbox = null;
			Envelope envl = null;
			//*** Determinar el envelope ***
			string sss = _predio.GetAttribute( "VISTA_IMPRESION" );
      // The scale is read before the extent is chosen because both the zoom rule and the margin
      // rule below depend on it.
      double ESCALADIBUJO = this._predio.GetScalaDibujo();
      if( sss != null ) {
				envl = Envelope.FromString( sss );
			}
			else {
				envl = getExtensionMapa();
			}
			if( envl != null ) {
				// The view box uses the map rectangle's width and height rounded to whole units.
				// dibujarMapa and the scale label both read the view's width.
				int wdthUT = (int)Math.Round( rcf.Width );
				int hgt = (int)Math.Round( rcf.Height );
        ViewBox vb = new ViewBox( wdthUT, hgt );
				vb.SetView( envl );
        if( modomapa == ModoFormulario.FORMULARIO) {
          // A positive drawing scale fixes the zoom on form pages, with DPI 25.4 meaning one unit
          // per millimetre.
          if ( ESCALADIBUJO > 0 ) {
            vb.DPI = 25.4;
            vb.ZoomToScale( ESCALADIBUJO );
          }
        }
        // With automatic extent and no scale, zoom out to leave a margin around the drawing.
        if( sss == null && ESCALADIBUJO == 0 ) vb.Zoom( 0.7 );
				vbox = vb;
				// The caller's clip is saved, drawing is clipped to the map rectangle, and
				// coordinates become relative to its top-left corner.
				Region regIni = g.Clip;
				g.Clip = new Region( rcf );
				g.TranslateTransform( rcf.X, rcf.Y );
				GraphicsContainer gc = g.BeginContainer();
				// The container isolates PageUnit and transforms; EndContainer restores them
				// before the clip is reset.
				g.PageUnit = GraphicsUnit.Millimeter;
        List<PointF> points;
        //******************** Areas ******************
        if( _predio.CapaAreas != null ) {
          Pen pen = new System.Drawing.Pen( Brushes.Black, 0.13f );
          foreach( var area in _predio.CapaAreas.Entidades ) {
            var gru = area.GetAttribute( "CodigoTipoArea" );
            int ncodi;
            // A missing or non-numeric CodigoTipoArea falls back to OTRA.
            var codigo = ( int.TryParse( gru, out ncodi ) ) ? (TipoAreaPredio)ncodi : TipoAreaPredio.OTRA;
            var hbrush = ( RellenoAreas.ContainsKey(codigo) ) ? RellenoAreas[codigo] :
              new HatchBrush( HatchStyle.Percent20, Color.DimGray, Color.Transparent );
            var estilo = area.Estilo;
            if( area is PoliLinea ) {
              var pline = area as PoliLinea;
              points = vbox.PointsToImage( pline.Coordenadas() );
              // Polylines with fewer than two image points cannot form a polygon. They are skipped
              // and reported on the console.
              if( points.Count <= 1) {
                Console.WriteLine( string.Format( "No es posible dibujar una Polilinea con {0} vertices", points.Count ) );
                continue;
              }
              if (estilo != EstiloRelleno.SOLO_BORDE ) g.FillPolygon( hbrush, points.ToArray() );
              if (estilo != EstiloRelleno.SOLO_RELLENO ) g.DrawPolygon( pen, points.ToArray() );
            }
            if( area is Circulo ) {
              var pline = area as Circulo;
              points = vbox.PointsToImage( pline.Coordenadas() );
              if (estilo != EstiloRelleno.SOLO_BORDE ) g.FillPolygon( hbrush, points.ToArray() );
              if (estilo != EstiloRelleno.SOLO_RELLENO ) g.DrawPolygon( pen, points.ToArray() );
            }
          }
        }
        //*************** Bloques y plantas ***************
        if ( _predio.Bloques != null ) {
          foreach( var bloque in _predio.Bloques ) {
            foreach( var planta in bloque.Plantas ) {
              // The floor level comes from the layer name. Levels above zero use the construction
              // pen; zero or below use the dashed subsurface pen.
              int nivel = CapaDibujo.NivelCapa( planta.LayerName );
              foreach( var ett in planta.Entidades ) {
                if( ett == null ) continue;
                points = vbox.PointsToImage( ett.Coordenadas() );
                if( nivel > 0 ) {
                  g.DrawPolygon( _penconstrucc, points.ToArray() );
                }
                else {
                  g.DrawPolygon( _pensubsuelo, points.ToArray() );
                }
              }
            }
          }
        }
        if( _predio.CapasPH != null ) {
					Pen pp = null;
					HatchBrush bb = null;
					// PH layers are drawn in reverse, so the first layer in the list paints last
					// and ends up on top.
					for( int j = _predio.CapasPH.Count - 1; j >= 0; j-- ) {
						// The list is cast element by element to CapaPH, so CapasPH must hold only
						// that type.
						CapaPH cap = (CapaPH)_predio.CapasPH[j];
            bb = ( RellenosPH.ContainsKey( cap.TipoPoligono ) ) ? RellenosPH[cap.TipoPoligono] :
              new HatchBrush( HatchStyle.Percent20, Color.Gray, Color.Transparent );
            pp = ( BordesPH.ContainsKey( cap.TipoPoligono ) ) ? BordesPH[cap.TipoPoligono] :
							new Pen( Brushes.Gray, 0.25f );
						foreach( var ett in cap.Entidades ) {
							if( ett == null ) continue;
              if( ett != null ) {
                points = vbox.PointsToImage( ett.Coordenadas() );
                PointF[] pnts = points.ToArray();
                // Fills need at least 3 points. SOLO_BORDE style only outlines and SOLO_RELLENO only
                // fills; other styles do both.
                if (bb != null && pnts.Length > 2 && !(ett.Estilo == EstiloRelleno.SOLO_BORDE))
                  g.FillPolygon( bb, pnts );
                if (!(ett.Estilo == EstiloRelleno.SOLO_RELLENO))
                  g.DrawPolygon( pp, pnts );
              }
            }
					}
				}
				if( _predio.PoligonoLote != null ) {
					points = vbox.PointsToImage( _predio.PoligonoLote.Coordenadas() );
					g.DrawPolygon( _penlote, points.ToArray() );
				}
        //******************* Linea Lote *****************
        if( _predio.CapaLote != null ) {
          foreach( Entidad ett in _predio.CapaLote.Entidades ) {
            points = vbox.PointsToImage( ett.Coordenadas() );
            g.DrawPolygon( _penlote, points.ToArray() );
          }
        }
				if( _predio.CapasDibujo != null && _predio.CapasDibujo.Count > 0 ) {
					//*** Capa del escriturado y la construccion ***
					foreach( CapaDibujo capau in _predio.CapasDibujo ) {
            foreach( Entidad ett in capau.Entidades ) {
              // The shared reference pen takes each entity's line type before drawing, so it never
              // keeps one from the previous entity.
              _penref.DashStyle = getDashStyle( ett.GetAttribute( "LineType" ) );
              if( ett is PoliLinea ) {
                PoliLinea pline = ett as PoliLinea;
                points = vbox.PointsToImage( pline.Coordenadas() );
								if( points.Count <= 1 ) {
									Console.WriteLine( string.Format( "No es posible dibujar una Polilinea con {0} vertices", points.Count ) );
									continue;
								}
                if( pline.Closed ) {
                  g.DrawPolygon( _penref, points.ToArray() );
                }
                else {
                  g.DrawLines( _penref, points.ToArray() );
                }
              }
              if( ett is Linea ) {
                Linea pline = ett as Linea;
                points = vbox.PointsToImage( pline.Coordenadas() );
                g.DrawLines( _penref, points.ToArray() );
              }
              if( ett is Circulo ) {
                Circulo pline = ett as Circulo;
                points = vbox.PointsToImage( pline.Coordenadas() );
                g.DrawPolygon( _penref, points.ToArray() );
              }
              if( ett is Arco ) {
                Arco pline = ett as Arco;
                points = vbox.PointsToImage( pline.Coordenadas() );
                g.DrawLines( _penref, points.ToArray() );
              }
              if( ett is ETexto ) {
                ETexto ttx = ett as ETexto;
                // The text height is converted to page units by dividing by vbox.Resolution. The
                // font size is then that value times 3.8478.
                float altorel = Convert.ToSingle( ttx.AlturaTexto / vbox.Resolution );
                // DrawString with a point places the text's top-left corner, so the anchor moves
                // up 1.18 text heights along the text's perpendicular and then back 0.10 heights
                // along its baseline. For example, at rotation 0 with height 2, the anchor moves
                // up 2.36 and left 0.2.
                Punto aa = Punto.PolarPoint( ttx.Posicion, ttx.Rotacion + Math.PI / 2, ttx.AlturaTexto * 1.18 );
                aa = Punto.PolarPoint( aa, ttx.Rotacion + Math.PI, ttx.AlturaTexto * 0.10 );
                PointF pf = vbox.PointToImage( aa );
                // The font size is scaled from the entity's text height divided by the view
                // resolution, times a fixed factor.
                Font ftt = new Font( "Arial", altorel * 3.8478f );
                // C_REFPISOS text prints red in colour mode only.
                Brush braux = ( capau.LayerName == "C_REFPISOS" && !this._blancoynegro ) ? (Brush)Brushes.Red : (Brush)Brushes.Black;
                if( ttx.Rotacion == 0 ) {
                  g.DrawString( ttx.Texto, ftt, braux, pf );
                }
                else {
                  // The transform is cloned and restored so the rotation applies only to this
                  // text. The angle is negated because GDI+ angles run clockwise on the page while
                  // the drawing's rotation runs counter-clockwise.
                  Matrix orig = g.Transform.Clone();
                  float angle = Convert.ToSingle( GUtil.ToDegrees( ttx.Rotacion ) );
                  g.TranslateTransform( pf.X, pf.Y );
                  g.RotateTransform( angle * -1 );
                  PointF pse = new PointF( 0, 0 );
                  g.DrawString( ttx.Texto, ftt, braux, pse );
                  g.Transform = orig;
                }
              }
              if( ett is MLTexto ) {
                MLTexto ttx = ett as MLTexto;
                float altorel = Convert.ToSingle( ttx.AlturaTexto / vbox.Resolution );
                PointF pf = vbox.PointToImage( ttx.Posicion );
                Font ftt = new Font( "Arial", altorel * 3.8478f );
                Brush braux = ( capau.LayerName == "C_REFPISOS" && !this._blancoynegro ) ? (Brush)Brushes.Red : (Brush)Brushes.Black;
                double auxp = ttx.Ancho;
                // The width takes "ActualHeight" and the height takes "ActualWidth", when they
                // parse with invariant en-us numbers. Both are widened by 10%.
                string sc = ( (Entidad)ttx ).GetAttribute( "ActualHeight" );
                double actw;
                if( sc != null && double.TryParse( sc, NumberStyles.Number, this.nfi, out actw ) ) {
                  auxp = actw;
                }
                auxp *= 1.10000002384185791;
                float w = Convert.ToSingle( auxp / vbox.Resolution );
                auxp = ttx.Ancho;
                sc = ( (Entidad)ttx ).GetAttribute( "ActualWidth" );
                double actH;
                if( sc != null && double.TryParse( sc, NumberStyles.Number, this.nfi, out actH ) ) {
                  auxp = actH;
                }
                auxp *= 1.10000002384185791;
                float h = Convert.ToSingle( auxp / vbox.Resolution );
                SizeF sz = new SizeF( w, h );
                // Without an Attachment attribute the text is anchored top-left.
                string att = ( (Entidad)ttx ).GetAttribute( "Attachment" ) ?? "TopLeft";
                StringFormat sf = this.f_left;
                float xaux = 0;
                // Center and Right attachments shift left by half or all of the width, and the
                // string format does the alignment. Middle and Bottom shift up by half or all of
                // the height.
                if( Regex.IsMatch( att, "Center$" ) ) {
                  xaux = 0.5F;
                  sf = this.f_center;
                }
                if( Regex.IsMatch( att, "Right$" ) ) {
                  xaux = 1;
                  sf = this.f_right;
                }
                float yaux = 0;
                if( Regex.IsMatch( att, "^Middle" ) ) yaux = 0.5F;
                if( Regex.IsMatch( att, "^Bottom" ) ) yaux = 1;
                if( ttx.Rotacion == 0 ) {
                  RectangleF ins = new RectangleF( pf, sz );
                  ins.X -= ins.Width * xaux;
                  ins.Y -= ins.Height * yaux;
                  g.DrawString( ttx.Texto(), ftt, braux, ins, sf );
                }
                else {
                  Matrix orig = g.Transform.Clone();
                  float angle = Convert.ToSingle( GUtil.ToDegrees( ttx.Rotacion ) );
                  g.TranslateTransform( pf.X, pf.Y );
                  g.RotateTransform( angle * -1 );
                  // In the rotated case the same fractional offsets are applied in the rotated
                  // frame, so the attachment point stays at pf.
                  float wx = ( -1 * sz.Width ) * xaux, hx = ( -1 * sz.Height ) * yaux;
                  RectangleF ubi = new RectangleF( wx, hx, w, h );
                  g.DrawString( ttx.Texto(), ftt, braux, ubi, sf );
                  g.Transform = orig;
                }
              }
            }
					}
				}
        //******** Capa Vias ***********
        if( _predio.CapaVias != null ) {
          foreach( Entidad ett in _predio.CapaVias.Entidades ) {
            if( ett is PoliLinea ) {
              PoliLinea pline = ett as PoliLinea;
              points = vbox.PointsToImage( pline.Coordenadas() );
              if( points.Count <= 1) {
                Console.WriteLine( string.Format( "No es posible dibujar una Polilinea con {0} vertices", points.Count ) );
                continue;
              }
              if( pline.Closed ) {
                g.DrawPolygon( _penvias, points.ToArray() );
              }
              else {
                g.DrawLines( _penvias, points.ToArray() );
              }
            }
            if( ett is Linea ) {
              Linea pline = ett as Linea;
              points = vbox.PointsToImage( pline.Coordenadas() );
              g.DrawLines( _penvias, points.ToArray() );
            }
            if( ett is Circulo ) {
              Circulo pline = ett as Circulo;
              points = vbox.PointsToImage( pline.Coordenadas() );
              g.DrawPolygon( _penvias, points.ToArray() );
            }
            if( ett is Arco ) {
              Arco pline = ett as Arco;
              points = vbox.PointsToImage( pline.Coordenadas() );
              g.DrawLines( _penvias, points.ToArray() );
            }
          }
        }
        // The order is EndContainer, then the saved clip, then ResetTransform to remove the
        // translation to the map corner, which leaves the page ready for the labels drawn after
        // the map.
        g.EndContainer( gc );
				g.Clip = regIni;
				g.ResetTransform();
			}
		}

		private RectangleF cloneRectangleF(RectangleF rc)
		{
			return new RectangleF( rc.X, rc.Y, rc.Width, rc.Height );
		}

		#endregion

		#region "Funciones Rellenos"

		/// <summary>
		/// Rebuilt whenever colour or line-weight options change. Dictionaries are cleared and
		/// refilled so existing references stay valid.
		/// </summary>
		protected void iniciarRellenos()
		{
			Color[] col;
			// Each three-colour set covers private, common-private and common areas. Covered and
			// uncovered variants share a colour and differ by hatch pattern.
			if( this._blancoynegro ) col = new Color[] { Color.DimGray, Color.DimGray, Color.DimGray };
			else col = new Color[] { Color.Red, Color.DimGray, Color.DeepSkyBlue };
			if( RellenosPH == null )  RellenosPH = new Dictionary<TipoPoligonoPH, HatchBrush>();
			else RellenosPH.Clear();
			RellenosPH.Add( TipoPoligonoPH.AC_PRIVADA,
				new HatchBrush( HatchStyle.DiagonalCross, col[0], Color.Transparent ) );
			RellenosPH.Add( TipoPoligonoPH.AC_COMUNPRIVADA,
				new HatchBrush( HatchStyle.SmallGrid, col[1], Color.Transparent ) );
			RellenosPH.Add( TipoPoligonoPH.AC_COMUN,
				new HatchBrush( HatchStyle.LightVertical, col[2], Color.Transparent ) );
			RellenosPH.Add( TipoPoligonoPH.AD_PRIVADA,
				new HatchBrush( HatchStyle.NarrowHorizontal, col[0], Color.Transparent ) );
			RellenosPH.Add( TipoPoligonoPH.AD_COMUNPRIVADA,
				new HatchBrush( HatchStyle.LightDownwardDiagonal, col[1], Color.Transparent ) );
			RellenosPH.Add( TipoPoligonoPH.AD_COMUN,
				new HatchBrush( HatchStyle.ZigZag, col[2], Color.Transparent ) );

			Brush[] brushes;
			if( this._blancoynegro ) brushes = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };
			else brushes = new Brush[] { Brushes.Red, Brushes.Red, Brushes.DeepSkyBlue };
			// With OmitirGrosor every PH border is 0.13. Otherwise private and common borders are
			// 0.35 and common-private borders are 0.25.
			float[] widths;
			if( this._omitirGrosor ) widths = new float[] { 0.13f, 0.13f, 0.13f };
			else widths = new float[] { 0.35f, 0.25f, 0.35f };
			if( BordesPH == null ) BordesPH = new Dictionary<TipoPoligonoPH, Pen>();
			else BordesPH.Clear();
			BordesPH.Add( TipoPoligonoPH.AC_PRIVADA, new Pen( brushes[0], widths[0] ) );
			BordesPH.Add( TipoPoligonoPH.AC_COMUNPRIVADA, new Pen( brushes[1], widths[1] ) );
			BordesPH.Add( TipoPoligonoPH.AC_COMUN, new Pen( brushes[2], widths[2] ) );
			BordesPH.Add( TipoPoligonoPH.AD_PRIVADA, new Pen( brushes[0], widths[0] ) );
			BordesPH.Add( TipoPoligonoPH.AD_COMUNPRIVADA, new Pen( brushes[1], widths[1] ) );
			BordesPH.Add( TipoPoligonoPH.AD_COMUN, new Pen( brushes[2], widths[2] ) );

      // The area hatches are dim gray in both colour modes, so only the PH fills and borders
      // change with BlancoyNegro.
      if( RellenoAreas == null ) RellenoAreas = new Dictionary<TipoAreaPredio, HatchBrush>();
      else RellenoAreas.Clear();
      RellenoAreas.Add( TipoAreaPredio.OTRA, new HatchBrush( HatchStyle.OutlinedDiamond, Color.DimGray, Color.Transparent ) );
      RellenoAreas.Add( TipoAreaPredio.RESIDUAL, new HatchBrush( HatchStyle.NarrowVertical, Color.DimGray, Color.Transparent ) );
      RellenoAreas.Add( TipoAreaPredio.OCUPADA_POR_VECINO, new HatchBrush( HatchStyle.LightUpwardDiagonal, Color.DimGray, Color.Transparent ) );
      RellenoAreas.Add( TipoAreaPredio.EN_POSESION, new HatchBrush( HatchStyle.Weave, Color.DimGray, Color.Transparent ) );
      RellenoAreas.Add( TipoAreaPredio.PROPIEDAD_MUNICIPAL, new HatchBrush( HatchStyle.Trellis, Color.DimGray, Color.Transparent ) );
		}

		/// <summary>
		/// Existing pens are updated in place, so their dash styles persist. The reference and road
		/// pens stay black in both modes.
		/// </summary>
		protected void iniciarPlumas()
		{
			float grr = this._omitirGrosor ? 0.1F : 0.25F;
			Brush dd = this._blancoynegro ? (Brush)Brushes.Black : Brushes.Red;
			if( _penconstrucc == null ) {
				_penconstrucc = new Pen( dd, grr );
			}
			else {
				_penconstrucc.Brush = dd;
				_penconstrucc.Width = grr;
			}
			if( _pensubsuelo == null ) {
				_pensubsuelo = new Pen( dd, grr );
				// The dash style is set only when the pen is created. Later calls change only the
				// brush and width.
				_pensubsuelo.DashStyle = DashStyle.Dash;
			}
			else {
				_pensubsuelo.Brush = dd;
				_pensubsuelo.Width = grr;
			}

			Brush dd2 = this._blancoynegro ? (Brush)Brushes.Black : Brushes.Blue;
			if( _penlote == null ) {
				_penlote = new Pen( dd2, grr );
			}
			else {
				_penlote.Brush = dd2;
				_penlote.Width = grr;
			}

			float grr2 = this._omitirGrosor ? 0.1F : 0.18F;
			if( _penref == null ) {
				_penref = new Pen( Brushes.Black, grr2 );
			}
			else {
				_penref.Width = grr2;
			}

			float grr3 = this._omitirGrosor ? 0.1F : 0.13F;
			if( _penvias == null ) {
				_penvias = new Pen( Brushes.Black, grr3 );
				_penvias.DashStyle = DashStyle.DashDot;
			}
			else {
				_penvias.Width = grr3;
			}
		}

		#endregion

		#region "Metodos heredados de la clase PrintDocument"

    /// <summary>
    /// Every job starts again from the first page. Printers reporting a zero paper size get a
    /// 215x330 mm Folio sheet.
    /// </summary>
    protected override void OnBeginPrint(PrintEventArgs e)
    {
      base.OnBeginPrint(e);
      Reset();
      PaperSize psize = PrinterSettings.DefaultPageSettings.PaperSize;
      if (psize.Width == 0 || psize.Height == 0)
      {
        // PaperSize takes hundredths of an inch, so the 215x330 mm size is converted through
        // Utility.MilimeterToCP.
        int wdt = (int)Utility.MilimeterToCP(215F);
        int hgt = (int)Utility.MilimeterToCP(330F);
        PaperSize psize2 = new PaperSize("Folio", wdt, hgt);
        PrinterSettings.DefaultPageSettings.PaperSize = psize2;
      }
    }

    /// <summary>
    /// Drives the page sequence: form pages come first, then photo pages, then the map page. The
    /// counter is advanced after each page, so it acts as the global page index; OnBeginPrint
    /// resets it.
    /// </summary>
    protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage( e );
			Graphics g = e.Graphics;
			// From here all layout values are millimetres, which matches the constants used
			// throughout the drawers.
			g.PageUnit = GraphicsUnit.Millimeter;
			// With OriginAtMargins off, the graphics origin is the printable area's corner, not
			// the margin corner. That is why the hard margin is subtracted when UseHardMargins is
			// set.
			this.OriginAtMargins = false;
			int mgr = (int)Utility.MilimeterToCP( 5 );
			// The 5 mm margins are stored in the page settings. The drawers position everything
			// from XruP and YruP and do not read them.
			DefaultPageSettings.Margins = new Margins( mgr, mgr, mgr, mgr );
			g.ResetTransform();
			//*** XruP, YruP = sistema de coordenadas del usuario ***
			float xini = DefaultPageSettings.HardMarginX;
			float yini = DefaultPageSettings.HardMarginY;
			// With hard margins on, the printable origin offset is subtracted so the form lands at
			// the same physical spot.
			float XruP = this.UseHardMargins ? this._ox - Utility.CPToMilimeter( xini ) : this._ox;
			float YruP = this.UseHardMargins ? this._oy - Utility.CPToMilimeter( yini ) : this._oy;
			// Form pages are pages 0 to _numPagesForm-1. The photo branch tests against
			// _numPagesForm + _numPagesFotos, so photos always follow the form. Whatever is left
			// over goes to the map when the MAPA bit is set.
			if( ( this._modoform & ModoFormulario.FORMULARIO ) == ModoFormulario.FORMULARIO && _currPage < _numPagesForm ) {
				imprimirFormulario( g, XruP, YruP );
			}
			//***** Las fotos se deben agregar al final ****
			else if( ( this._modoform & ModoFormulario.FOTOS ) == ModoFormulario.FOTOS && _currPage < _numPagesForm + _numPagesFotos ){
				imprimirFotos( g, XruP, YruP );
			}
			else if( ( this._modoform & ModoFormulario.MAPA ) == ModoFormulario.MAPA ) {
				imprimirMapaSimple( g, XruP, YruP );
			}
			// HasMorePages is derived from _totalPages as computed by UpdateNumPages. If the photo
			// list or ColumnasFoto/FilasFoto change after Predio is assigned, the count goes stale
			// until UpdateNumPages runs again.
			_currPage++;
			if( _currPage < _totalPages ) {
				e.HasMorePages = true;
			}
			else {
				e.HasMorePages = false;
			}
		}

		/// <summary>
		/// Lays out the form top to bottom. Each section starts at the previous section's returned
		/// box, so section heights drive everything below. The right-hand column tables are aligned
		/// to the same row count.
		/// </summary>
		private void imprimirFormulario(Graphics g, float xxi, float yyi)
		{
			PointF ubicacion = new PointF( xxi, yyi );
			RectangleF item;

			dibujarEcabezados( g, ubicacion, out item, true );
			PointF linea2 = new PointF( xxi, item.Bottom );
			RectangleF item2;

			dibujarPropietarios( g, linea2, out item2 );
			PointF linea3 = new PointF( xxi, item2.Bottom );
			RectangleF itempad;

			dibujarDerechoProp( g, linea3, out itempad );
			PointF linea4 = new PointF( xxi, itempad.Bottom );
			RectangleF item3;

			dibujarCodigoCatastral( g, linea4, out item3 );
			// The address box starts at the right edge of the code box and shares its top.
			PointF linea5 = new PointF( item3.X + item3.Width, item3.Y );
			RectangleF item4;

			dibujarUbicacionPredio( g, linea5, out item4 );
			PointF linea6 = new PointF( linea4.X, item4.Bottom );
			RectangleF item6aux;
			dibujarMaterialesBloques( g, linea6, out item6aux );
			RectangleF item6;
			// The footer is pinned at 281.336 mm unless the materials table runs past it, in which
			// case it follows the table.
			float hrbb = ( item6aux.Bottom < 281.336F ) ? 281.336F : item6aux.Bottom;
			dibujarPieFormulario( g, new PointF( item6aux.X, hrbb ), out item6 );
			//*** Dibujar lineas ***
			g.DrawLine( pen_3, new PointF( item6.X, item6.Y ), new PointF( item6aux.X, item6aux.Bottom ) );
			dibujarFechaControl( g, new PointF( item6.Left, item6.Bottom ), true );

			int cantLv1 = ( Predio.Usos != null ) ? Predio.Usos.Count : 0;
			int cantLv2 = ( Predio.Destinos != null ) ? Predio.Destinos.Count : 0;
			// Row budget per column. Column 3 has 11 fixed rows plus uses and destinations, column
			// 4 has 9 plus non-zero floors, and column 5 is fixed at 20. Example: 4 uses, 3
			// destinations and 6 floors give max(18, 15, 20) = 20, so 2, 5 and 0 extra rows.
			int cantLv3 = 11 + cantLv1 + cantLv2;
			BloqueCollection blCol = Predio.GetTablaBloquesFinal();
			// Works on a clone or a fresh table, since ClearItemsWithCeroValues and the padding
			// change it.
			if( blCol == null ) blCol = BloqueCollection.BuildPlantas( Predio.NumeroBloques );
      else blCol = blCol.Clone();
			//*** Eliminar items con valores 0 ***
			blCol.ClearItemsWithCeroValues();
			int cantLv4 = 9 + blCol.Count;
			if( _predio.TipoRegistro == TipoRegistroPredio.PropiedadHorizontal && _predio.Prorrateo == ModoProrrateoMPH.Manual ) {
				// Manual prorating prints exactly two columns (AP/AC).
				if( blCol.NumeroBloques != 2 ) blCol.NumeroBloques = 2;
			}
			int cantLv5 = 20;
			int cant_max = Math.Max( cantLv3, cantLv4 );
			cant_max = Math.Max( cant_max, cantLv5 );
			int filasExtras;
			// The three tables to the right start at the materials table's right edge and top.
			// Each receives the extra rows it needs to reach cant_max.
			PointF linea7 = new PointF( item6aux.Right, item6aux.Y );
			filasExtras = cant_max - cantLv3;
			RectangleF item_aux1;
			dibujarUsoEstadoFisico( g, linea7, filasExtras, out item_aux1 );

			filasExtras = cant_max - cantLv4;
			RectangleF item_aux2;
			dibujarRelacionSuperficies( g, new PointF( item_aux1.Right, item_aux1.Y ), filasExtras, blCol, out item_aux2 );

			RectangleF item_aux3;
			// The right column takes whatever width the owners table leaves after the three
			// tables.
			float item_aux3wd = item2.Width - ( item6aux.Width + item_aux1.Width + item_aux2.Width );
			dibujarServicios( g, new PointF( item_aux2.Right, item_aux2.Y ), item_aux3wd, out item_aux3 );

			filasExtras = cant_max - cantLv5;
			RectangleF item_aux4;
			dibujarNorte( g, new PointF( item_aux3.Left, item_aux3.Bottom ), item_aux3wd, filasExtras, out item_aux4 );

      //*** Agregar Levantamiento del predio ***
      float hgtleva = item6aux.Y + (cant_max * _blo_row_height);
      float wttl = (item_aux3.Right - item6aux.Right);
      RectangleF rc = new RectangleF( item6aux.Right, hgtleva, wttl, _blo_row_height );
      g.FillRectangle( Brushes.LightGray, rc );
      g.DrawRectangle( new Pen( Brushes.Black, 0.35F ), rc.X, rc.Y, rc.Width, rc.Height );
      g.DrawString( "LEVANTAMIENTO DEL PREDIO (Si es necesario adjuntar plano a escala adecuada)",
        fnt_2, Brushes.Black, new PointF( rc.X + 0.5f, rc.Y + 0.5f ) );
      // The vertical divider in the header row lines up with the services column. The scale text
      // is written to its right.
      g.DrawLine( pen_3, new PointF( item_aux3.X, rc.Top ), new PointF( item_aux3.X, rc.Bottom ) );

      //*** Observaciones ***
      RectangleF observRect;
			// Observations grow upward from the footer top across the map width, so the map must
			// end at their Top or at a table placed above them.
			dibujarObservaciones(g, new PointF(item6aux.Right,item6.Top), wttl, out observRect, false);
      RectangleF mapaRect;
      ViewBox view0;
      string escala;
			//*** Datos del Mapa ****
      if( this._predio.TipoRegistro == TipoRegistroPredio.MatrizPH ) {
        RectangleF rcfrac;
				// The PH table also grows upward from the observations top, and the map fills the
				// space between the survey header and the table's top.
				dibujarFraccionamientoPH( g, new PointF( item6aux.Right, observRect.Top ), wttl, out rcfrac );
				mapaRect = new RectangleF( item6aux.Right, rc.Bottom, wttl, rcfrac.Top - rc.Bottom );
      }
      else {
        double suma_areas = 0;
        // The area legend is drawn only when the listed areas sum to more than zero. It takes one
        // row directly above the observations.
        if( _predio.ListaAreas != null ) foreach( TipoAreaPredio key in _predio.ListaAreas.Keys) suma_areas += _predio.ListaAreas[key];
				if(suma_areas > 0) {
					RectangleF rcareas;
          dibujarLeyendaAreas( g, new PointF( item6aux.Right, observRect.Top - _blo_row_height ), wttl, out rcareas );
          mapaRect = new RectangleF( item6aux.Right, rc.Bottom, wttl, rcareas.Top - rc.Bottom );
        }
        else {
          mapaRect = new RectangleF( item6aux.Right, rc.Bottom, wttl, observRect.Top - rc.Bottom );
        }
      }
			dibujarMapa(g,mapaRect, ModoFormulario.FORMULARIO, out view0);
      //*** Calcular la escala del plano ***
      escala = "ESCALA ";
      if( view0 != null ) {
        // Scale is view width in ground units over paper width in metres. Example: 150 units
        // across 100 mm gives 150/0.1, so 1:1500.
        double scl = view0.GetView().Width / ( view0.Width * 0.001 );
        view0.DPI = 25.4;
        escala = escala + "  1:" + scl.ToString( this.FormatoEscala );
      }
      g.DrawString( escala, fnt_2, Brushes.Black, new PointF( item_aux3.X + 0.5f, rc.Top + 0.5f ) );
      g.DrawRectangle( new Pen( Brushes.Black, 0.35F ), mapaRect.X, mapaRect.Y,
				mapaRect.Width, mapaRect.Height );
    }

		private void imprimirMapaSimple(Graphics g, float xxi, float yyi)
		{
			PointF ubicacion = new PointF( xxi, yyi );
			RectangleF item;
			dibujarEcabezados( g, ubicacion, out item, true );

			PointF linea3 = new PointF( xxi, item.Bottom );
			RectangleF item3;
			dibujarCodigoCatastral( g, linea3, out item3 );
			PointF linea4 = new PointF( item3.X + item3.Width, item3.Y );
			RectangleF item4;
			dibujarUbicacionPredio( g, linea4, out item4 );
			RectangleF itemFinal;
			float hpos = 282f;
			dibujarPieFormulario( g, new PointF( item.X, hpos ), out itemFinal );
			dibujarFechaControl( g, new PointF( itemFinal.Left, itemFinal.Bottom ), true );
      //*************** Observaciones *************
      float hgty = item3.Bottom;
      // wdt1 is the full form width from the left edge to the address box's right edge. wdt2 is
      // the x position 33 units left of that edge, where the scale cell begins.
      float wdt1 = item4.Right - xxi, wdt2 = item4.Right - 33f;
      RectangleF rcLevPredio = new RectangleF( xxi, hgty, wdt1, _blo_row_height );
      g.FillRectangle( Brushes.LightGray, rcLevPredio );
      g.DrawRectangle( new Pen( Brushes.Black, 0.35F ), rcLevPredio.X, rcLevPredio.Y, rcLevPredio.Width, rcLevPredio.Height );
      g.DrawString( "LEVANTAMIENTO DEL PREDIO", fnt_2, Brushes.Black, new PointF( rcLevPredio.X + 0.5f, rcLevPredio.Y + 0.5f ) );
      g.DrawLine( pen_3, new PointF( wdt2, rcLevPredio.Top ), new PointF( item4.Right - 33f, rcLevPredio.Bottom ) );

      StringBuilder sb = new StringBuilder();
			// This page lists all observations with no section filter, in a fixed three-row box.
			sb.AppendLine( "OBSEVACIONES:" );
			if( _predio.ListaObservaciones != null ) {
        foreach( ItemObservacion iobs in _predio.ListaObservaciones ) {
					sb.AppendLine( "- " + iobs.Observacion );
				}
			}
			// The observation box is three rows high directly above the footer. Its right 30 units
			// hold the date and page cells, and the map fills the space between the survey header
			// and this box.
			float ytt = itemFinal.Top - _blo_row_height * 3;
			RectangleF rcObserv = new RectangleF( xxi, ytt, wdt1, _blo_row_height * 3 );
			g.DrawRectangle( pen_3, rcObserv.X, rcObserv.Y, rcObserv.Width, rcObserv.Height );
			rcObserv.Width = rcObserv.Width - 30F;
			g.DrawString( sb.ToString(), fnt_1, Brushes.Black, rcObserv );
			rcObserv.X = rcObserv.Right;
			rcObserv.Width = 30F;
			g.DrawLine( pen_3, new PointF( rcObserv.X, rcObserv.Y ), new PointF( rcObserv.X, rcObserv.Bottom ) );
			//**** Fecha ***
			rcObserv.Height = _blo_row_height * 1.5f;
      g.DrawString( "FECHA", fnt_1, Brushes.Black, new PointF( rcObserv.X + 0.5f, rcObserv.Y + 0.5f ) );
			rcObserv.X += 5;
			rcObserv.Width = 25;
			g.DrawString( _predio.FechaRegistro.ToString( "dd/MMM/yyyy" ).ToUpper(), fnt_3, Brushes.Black, rcObserv, this.f_center );
			//*** Paginas ***
			rcObserv.Y = rcObserv.Bottom;
			rcObserv.Height = _blo_row_height * 1.5f;
			rcObserv.X -= 5;
			g.DrawString( "PÁGINA", fnt_1, Brushes.Black, new PointF( rcObserv.X + 0.5f, rcObserv.Y + 0.5f ) );
			rcObserv.X += 5;
			rcObserv.Width = 25;
			g.DrawString( (this._currPage + 1).ToString() + " de " + this._totalPages.ToString(), fnt_3, Brushes.Black, rcObserv, this.f_center );

			ytt = itemFinal.Top - _blo_row_height * 3;
			RectangleF rax = new RectangleF( xxi, ytt, wdt1, _blo_row_height * 3 );
			RectangleF itemXX = new RectangleF( xxi, rcLevPredio.Bottom, wdt1, rax.Top - rcLevPredio.Bottom );
			ViewBox viix;
			dibujarMapa( g, itemXX, ModoFormulario.MAPA, out viix );
      //*** Calcular la escala del plano ***
      string escala = "ESCALA ";
      if( viix != null ) {
        double scl = viix.GetView().Width / ( viix.Width * 0.001 );
        escala = escala + "  1:" + scl.ToString( this.FormatoEscala );
      }
      g.DrawString( escala, fnt_2, Brushes.Black, new PointF( wdt2 + 0.5f, rcLevPredio.Top + 0.5f ) );
      g.DrawRectangle( new Pen( Brushes.Black, 0.35F ), itemXX.X, itemXX.Y, itemXX.Width, itemXX.Height );
		}

		/// <summary>
		/// Each photo page holds ColumnasFoto*FilasFoto photos. The page's first photo is
		/// (_currPage - _numPagesForm) * count, since photo pages follow the form.
		/// </summary>
		private void imprimirFotos(Graphics g, float xxi, float yyi)
		{
			PointF ubicacion = new PointF( xxi, yyi );
			RectangleF rcHeaders;
			dibujarEcabezados( g, ubicacion, out rcHeaders, false );

			PointF linea3 = new PointF( xxi, rcHeaders.Bottom );
			RectangleF item3;
			dibujarCodigoCatastral( g, linea3, out item3 );
			PointF linea4 = new PointF( item3.X + item3.Width, item3.Y );
			RectangleF item4;
			dibujarUbicacionPredio( g, linea4, out item4 );
			RectangleF itemFinal;
			float hpos = 289f;
			dibujarPieFormularioSimple( g, new PointF( rcHeaders.X, hpos ), out itemFinal );
			dibujarFechaControl( g, new PointF( itemFinal.Left, itemFinal.Bottom ), false );

      //*************** Fotos *************
      float hgty = item3.Bottom;
      float wdt1 = item4.Right - xxi, wdt2 = item4.Right - 33f;
      RectangleF rcLevPredio = new RectangleF( xxi, hgty, wdt1, _blo_row_height );
      g.FillRectangle( Brushes.LightGray, rcLevPredio );
      g.DrawRectangle( new Pen( Brushes.Black, 0.35F ), rcLevPredio.X, rcLevPredio.Y, rcLevPredio.Width, rcLevPredio.Height );
      g.DrawString( "INFORMACIÓN GRÁFICA", fnt_2, Brushes.Black, new PointF( rcLevPredio.X + 0.5f, rcLevPredio.Y + 0.5f ) );

      RectangleF rcObservs;
      dibujarObservaciones( g, new PointF( xxi, itemFinal.Top ), wdt1, out rcObservs, true );
      //**** Calcular espacio de las fotos ****
      int cantPics = ColumnasFoto * FilasFoto;
      float XInit = rcLevPredio.X;
      float YInit = rcLevPredio.Bottom;
      float hgt_fototext = _blo_row_height * 3F;
      // For example, 210 units of free height over 3 rows gives 70 per row. The 9.3-unit caption
      // strip leaves 60.7 for each image.
      float y_delta = ( rcObservs.Top - rcLevPredio.Bottom ) / (float)FilasFoto;
      float x_delta = wdt1 / (float)ColumnasFoto;
      int inimg = ( _currPage - _numPagesForm ) * cantPics;
      int finimg = inimg + cantPics;
      g.DrawLine( pen_2, rcLevPredio.Left, rcLevPredio.Bottom, rcObservs.Left, rcObservs.Top );
      g.DrawLine( pen_2, rcLevPredio.Right, rcLevPredio.Bottom, rcObservs.Right, rcObservs.Top );
      //*** Linea Vertical ***
      for( int cc = 1; cc < ColumnasFoto; cc++ ) {
        float xx_xpos = rcLevPredio.Left + ( x_delta * cc );
        g.DrawLine( pen_2, xx_xpos, rcLevPredio.Bottom, xx_xpos, rcObservs.Top );
      }
      //*** Linea Horizontal ***
      for( int ff = 1; ff < FilasFoto; ff++ ) {
        float yy_ypos = rcLevPredio.Bottom + ( y_delta * ff );
        g.DrawLine( pen_2, rcLevPredio.Left, yy_ypos, rcLevPredio.Right, yy_ypos );
      }
      //*** Dibujar las fotos en bucle ***
      for( int i = inimg; i < finimg; i++ ) {
        // Returns at the first missing photo, so the trailing cells on the last page stay empty
        // apart from the grid lines.
        if( i >= _predio.Fotos.Count ) return;
        // For example, photo 7 in a 2x3 grid is at position 1 on its page: column 1, row 0.
        int indflot = i % cantPics;
        int colflot = indflot % ColumnasFoto;
        double filaflot = Math.Floor( (double)indflot / (double)ColumnasFoto );
        float xfx = XInit + ( (float)colflot * x_delta );
        float yfx = YInit + ( (float)( filaflot * y_delta ) );
        ItemFoto foto = _predio.Fotos[i];
        RectangleF itemfoto = new RectangleF( xfx, yfx, x_delta, y_delta - hgt_fototext );
        if( foto.Data != null ) {
          MemoryStream mems = new MemoryStream( foto.Data );
          Image img = Image.FromStream( mems );
          int imgw = img.Width;
          int imgH = img.Height;
          double imgap = (double)imgw / (double)imgH;
          double itap = (double)x_delta / (double)( y_delta - hgt_fototext );
          // Scale is chosen so the image fits inside the cell while keeping its aspect ratio. The
          // result is centred in the area above the caption strip.
          double scale = ( itap > imgap ) ? (double)imgH / ( y_delta - hgt_fototext ) : (double)imgw / x_delta;
          float imgwf = (float)Math.Round( imgw / scale );
          float imgHf = (float)Math.Round( imgH / scale );
          float imgxx = xfx + (float)( x_delta - imgwf ) / 2;
          float imgyy = yfx + (float)( y_delta - hgt_fototext - imgHf ) / 2;
          Bitmap bmp;
          // MakeGrayscale3 returns a new bitmap, so the decoded source is disposed here. In colour
          // mode the decoded image itself is drawn and disposed.
          if( this._blancoynegro ) {
            bmp = Utility.MakeGrayscale3( ( img as Bitmap ) );
            img.Dispose();
          }
          else {
            bmp = ( img as Bitmap );
          }
          // AdjustBrightness replaces bmp with its result, and only the final bitmap is disposed
          // after drawing.
          if( this._brilloFotos > 0 ) bmp = Utility.AdjustBrightness( bmp, this._brilloFotos );
          g.DrawImage( bmp, new RectangleF( imgxx, imgyy, imgwf, imgHf ) );
          bmp.Dispose();
          mems.Close();
        }
        g.DrawRectangle( pen_2, itemfoto.X, itemfoto.Y, itemfoto.Width, itemfoto.Height );
        RectangleF ditem = new RectangleF( itemfoto.X, itemfoto.Bottom, itemfoto.Width, hgt_fototext );
        g.DrawRectangle( pen_2, ditem.X, ditem.Y, ditem.Width, ditem.Height );
        // The caption wraps from the top-left of the strip under the image, inside the strip's
        // frame.
        g.DrawString( foto.Descripcion, fnt_2, Brushes.Black, ditem, this.f_left_top );
      }
    }

		#endregion

		#region "Enumeraciones"

    [Flags]
    public enum ModoFormulario : int
    {
      NINGUNO = 0,
      FORMULARIO = 1,
      MAPA = 2,
      FOTOS = 4,
      TODO = 7,
    }

    /// <summary>
    /// NORMAL draws only the blocks left on the current page, TOTAL draws every block on one table,
    /// and FIJO always reserves five columns.
    /// </summary>
    public enum ModoImpresionBloque : int
    {
      NORMAL = 0,
      TOTAL = 1,
      FIJO = 2,
    }

		#endregion
	}
}
