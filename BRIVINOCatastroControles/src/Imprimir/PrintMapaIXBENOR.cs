/*
 * Prints a single map layout, or draws the same layout into a bitmap, on a fixed 200 x 200 mm
 * paper size. OnBeginPrint calls checkPageSize, which sets _papelAncho and _papelAlto. OnPrintPage
 * then advances the inherited page counter and calls imprimirMapaSimple, which draws the north
 * arrow, map, grid and scale label in millimetre units. PrintToImage draws the same elements into
 * a 150 dpi bitmap over the whole paper and reads the paper fields that checkPageSize sets.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Controles;
using BRIVINO.Catastro.Geometria;
using RenlaRio;

namespace BRIVINO.Catastro.Controles.Imprimir
{
	public class PrintMapaIXBENOR : PrintDocBase
	{		
		public PrintMapaIXBENOR()
		{
			// The MAPA flag is what lets OnPrintPage and PrintToImage draw the map at all; the
			// origin is 0,0 in millimetres.
			_modoform = ModoFormulario.MAPA;
			_ox = 0;
			_oy = 0;
			
			// Areas of type OTRA are filled with a grey outlined-diamond hatch on a transparent
			// background.
			RellenoAreas[TipoAreaPredio.OTRA] = new HatchBrush(HatchStyle.OutlinedDiamond, Color.DimGray, Color.Transparent);
			
			this.TacharFilasVacias = TacharFilas.SIMPLE;
	
			VisualizarAreaImpresion = true;
		}
		
		protected void checkPageSize()
		{
			var sb = new System.Text.StringBuilder();
			
			PaperSize psA = PrinterSettings.DefaultPageSettings.PaperSize;
			if(psA.Width == 0 || psA.Height == 0)
			{
			}
			
			// Overrides whatever paper the printer reports with a fixed 200 x 200 mm custom size on
			// this document's page settings; _papelAncho and _papelAlto then come from this size,
			// so every layout below depends on it.
			int w = (int)Utility.MilimeterToCP(200);
			int h = (int)Utility.MilimeterToCP(200);
			System.Drawing.Printing.PaperSize p;
			p = new System.Drawing.Printing.PaperSize("Personal 8x13", w, h);
			DefaultPageSettings.PaperSize = p;
			PaperSize psB = DefaultPageSettings.PaperSize;
			this._papelAncho = psB.Width;
			this._papelAlto = psB.Height;
		}
		
		/// <summary>
		/// This 6.5-point font is used only for the scale label.
		/// </summary>
		protected Font fnt_3a = new Font(FontFamily.GenericSansSerif, 6.5f);
		
		
		private void dibujarGrilla(Graphics g, RectangleF recmapa, ViewBox vb)
		{
			// The caller's clip is saved and restored afterwards. The clip is then narrowed to the
			// map rectangle so grid lines and labels stay inside it.
			Region clp = g.Clip;			
			g.Clip = new Region(recmapa);
			// Translating to the map corner makes the grid draw relative to the map rectangle.
			g.TranslateTransform(recmapa.X, recmapa.Y);
			var gc = g.BeginContainer();
			g.PageUnit = GraphicsUnit.Millimeter;
			
			// CartoGrid derives the grid spacing from the view, with 3 passed as the divisor.
			double valorAprox = CartoGrid.GridSpaceFromDivide(vb, 3);
					
			CartoGrid.DrawGrid(g, vb, valorAprox, this.fnt_tbl_encab, Brushes.White, false, false);
			
			g.EndContainer(gc);
			g.Clip = clp;
			// This clears every transform, including any preview offset set in OnPrintPage, so
			// drawing after this call is not shifted by it.
			g.ResetTransform();
		}
		
		private void dibujarEscala(Graphics g, RectangleF recescala, ViewBox vb)
		{
			g.FillRectangle(Brushes.White, recescala);
			g.DrawString("ESCALA 1:" + vb.GetScale().ToString(FormatoEscala), this.fnt_3a, Brushes.Black, recescala);
		}
		
		private void imprimirMapaSimple(Graphics g, float xxi, float yyi)
		{
			float ancho, alto;
			
			// The map leaves 16 units of width and 22 of height free. If the conversion yields 200
			// mm, the map is 184 by 178 mm.
			ancho = Utility.CPToMilimeter(this._papelAncho) - 16;
			alto = Utility.CPToMilimeter(this._papelAlto) - 22;			
			
			//dibujar norte
			dibujarNorte2(g, new PointF(ancho - 21, yyi + 2), 15f);			
			
			
			RectangleF recmapa = new RectangleF(xxi, yyi, ancho, alto);			
			ViewBox vb = getVistaMapa(recmapa,false);
			// Without a view nothing more is drawn on the page, and only the north arrow remains.
			if(vb == null) return;
			dibujarMapa(g, recmapa, vb);
			
			//dibujar la grilla
			this.dibujarGrilla(g, recmapa, vb);
			
			// The label box starts 18 mm left of the map's right edge and is 25 mm wide, so it
			// reaches 7 mm past that edge. It sits inside the bottom 4 mm.
			RectangleF recescala = new RectangleF(recmapa.Right - 18, recmapa.Bottom - 4, 25, 3.5f);
			// At 25.4 dots per inch one dot is one millimetre, which matches the millimetre page
			// unit before GetScale is read for the label.
			vb.DPI = 25.4;
			dibujarEscala(g, recescala, vb);
		}
		
		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint (e);
			
			this.checkPageSize();
		}

		protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint (e);
		}
		
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			Graphics g = e.Graphics;
			
			g.ResetTransform();
			
			marginBounds = e.MarginBounds;
			printableArea = e.PageSettings.PrintableArea;
			// In preview the graphics origin is not at the printable area, so it is shifted by
			// that offset.
			if(AccionImprimir == PrintAction.PrintToPreview)
				g.TranslateTransform(printableArea.X, printableArea.Y);
			// In landscape the printable area's width and height are swapped to get the usable
			// width and height.
			availableWidth =  (int)Math.Floor((double)(OriginAtMargins ? marginBounds.Width : (e.PageSettings.Landscape ? printableArea.Height : printableArea.Width)));
			availableHeight = (int)Math.Floor((double)(OriginAtMargins ? marginBounds.Height : (e.PageSettings.Landscape ? printableArea.Width : printableArea.Height)));
			bool morePages = false;
			// At most one page is drawn per call. Pages outside the requested range are skipped,
			// and morePages ends the loop once a page is drawn.
			while(!morePages && _currPage < _totalPages)
			{
				if(!pageInRange(_currPage + 1, e.PageSettings.PrinterSettings))
				{
					_currPage++;
					continue;
				}
				float x = e.PageSettings.HardMarginX; // obtiene los márgenes duros de la impresión
				float y = e.PageSettings.HardMarginY;
				g.PageUnit = GraphicsUnit.Millimeter;
				float xx = _ox;
				float yy = _oy;
				if(AccionImprimir == PrintAction.PrintToPreview)
				{
					g.ResetTransform();
					// This repeats the preview offset, converted to millimetres, because PageUnit
					// is now Millimeter.
					g.TranslateTransform(Utility.CPToMilimeter(printableArea.X), Utility.CPToMilimeter(printableArea.Y));
				}
				if((_modoform & ModoFormulario.MAPA) == ModoFormulario.MAPA){
					this.imprimirMapaSimple(g, xx, yy);
				}
				morePages = true;
				_currPage++;
			}
			// More pages are reported only when the very next page exists and lies in the
			// requested range.
			if(_currPage < _totalPages && pageInRange(_currPage + 1, e.PageSettings.PrinterSettings))
			{
				e.HasMorePages = true;
			}else
			{
				e.HasMorePages = false;
			}
		}
		
		public Bitmap PrintToImage()
		{
			float ancho, alto;
			ancho = Utility.CPToMilimeter(this._papelAncho);
			alto = Utility.CPToMilimeter(this._papelAlto);
			
			//actual 150 dpi
			int resolution = 150;
			// For example, 200 mm gives 200 * 150 / 25.4 = 1181.1, which is truncated to 1181
			// pixels.
			int wi = (int)(ancho*resolution/25.4);
			int he = (int)(alto*resolution/25.4);
			
			Bitmap bmp = new Bitmap(wi, he);
			bmp.SetResolution(resolution,resolution);
			Graphics g = Graphics.FromImage(bmp);
				g.ResetTransform();
				g.Clear(Color.White);
				g.PageUnit = GraphicsUnit.Millimeter;				
				float xx = _ox;
				float yy = _oy;
				if(AccionImprimir == PrintAction.PrintToPreview)
				{
					g.ResetTransform();
					g.TranslateTransform(Utility.CPToMilimeter(0), Utility.CPToMilimeter(0));
				}
				
				g.InterpolationMode = InterpolationMode.HighQualityBilinear;
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				
				if((_modoform & ModoFormulario.MAPA) == ModoFormulario.MAPA){
					dibujarNorte2(g, new PointF(ancho - 21, yy + 6), 15f);			
					// Unlike the printed page, the map fills the whole paper with no margin
					// deduction.
					RectangleF recmapa = new RectangleF(xx, yy, ancho, alto);			
					ViewBox vb = getVistaMapa(recmapa,false);
					if(vb == null) return bmp;
					dibujarMapa(g, recmapa, vb);
					//dibujar la grilla
					this.dibujarGrilla(g, recmapa, vb);					
					// Both offsets are larger than on the printed page, so the label stays within
					// the bitmap edges.
					RectangleF recescala = new RectangleF(recmapa.Right - 22, recmapa.Bottom  - 10, 25, 3.5f);
					vb.DPI = 25.4;
					dibujarEscala(g, recescala, vb);
				}
			
			return bmp;
		}		
	
		protected void dibujarNorte2(Graphics G, PointF ubic, float ww)
		{
			float x = ubic.X;
			float y = ubic.Y;
			
			// The box is ww wide and five row heights tall. The circle's diameter is four row
			// heights, centred in the box.
			float altorec = 5*_blo_row_height;
			RectangleF rec = new RectangleF(x, y, ww, altorec);
			
			float w = 4 * _blo_row_height;
						
			float cx = x + ww * 0.5f;
			float cy = y + altorec * 0.5f;			
			RectangleF recd = new RectangleF(cx, cy, w, w);
			recd.X -= w * 0.5f;
			recd.Y -= w * 0.5f;
			
			G.DrawEllipse(pen_2, recd);			
			
			// The black triangle runs from the centre to 1 unit above the circle's top.
			PointF[] pts = new PointF[]{
					new PointF(cx - 1.25f, cy),
					new PointF(cx, recd.Top - 1),
					new PointF(cx + 1.25f, cy)
			};
			G.FillPolygon(Brushes.Black, pts);
			
			// The three lines run down and to each side, each extending 1 unit beyond the circle.
			G.DrawLine(pen_2, cx, cy, cx, recd.Bottom + 1);
			G.DrawLine(pen_2, recd.Left - 1, cy, cx, cy);
			G.DrawLine(pen_2, recd.Right + 1, cy, cx, cy);	

			// The white N is offset from the centre so that it lands on the black triangle.
			G.DrawString("N", fnt_tbl_encab, Brushes.White, cx - 0.95f, cy - 2.2f);
		}
		
	}
}
