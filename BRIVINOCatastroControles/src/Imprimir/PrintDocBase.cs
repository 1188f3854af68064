using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using RenlaRio;

namespace BRIVINO.Catastro.Controles.Imprimir
{
	/// <summary>
	/// Base of the print documents of this library (map sheet, survey sheets). Fonts, pens,
	/// formats, fills, page counters and paper fields come from RenlaRio's FichaBase; this class
	/// adds the print mode, the mode-aware page count and the map view helpers. Each document
	/// draws and pages itself in its own OnPrintPage after calling this one.
	/// </summary>
	public class PrintDocBase : FichaBase
	{
		protected ModoFormulario _modoform = ModoFormulario.FORMULARIO;
		protected int _numPagesForm;
		protected int _numPagesMapa;
		protected int _numPagesFotos;

		public PredioCatastro Predio
		{
			get { return this._predio; }
			set
			{
				this._predio = value;
				this.UpdateNumPages();
			}
		}

		public ModoFormulario ModoDeImpresion
		{
			get { return this._modoform; }
			set { this._modoform = value;
				this.UpdateNumPages();
			}
		}

		public override void SetPredio(PredioCatastro predio)
		{
			this.Predio = predio;
		}

		/// <summary>
		/// Pages are drawn by each document in its OnPrintPage, so there is nothing to draw here.
		/// </summary>
		public override void DibujarPagina(Graphics g)
		{
		}

		/// <summary>
		/// Recomputes the per-section page counts from the mode flags: the form pages, at most one
		/// map page, and the photo pages (photos / (ColumnasFoto * FilasFoto), rounded up).
		/// </summary>
		public new void UpdateNumPages()
		{
			_numPagesForm = (_modoform & ModoFormulario.FORMULARIO) == ModoFormulario.FORMULARIO ? this.getNumeroDePaginas() : 0;
			_numPagesMapa = (_modoform & ModoFormulario.MAPA) == ModoFormulario.MAPA ? 1 : 0;
			double fotopgs = (double)(_predio != null && _predio.Fotos != null ? _predio.Fotos.Count : 0) / (double)(ColumnasFoto * FilasFoto);
			_numPagesFotos = (_modoform & ModoFormulario.FOTOS) == ModoFormulario.FOTOS ? (int)Math.Ceiling(fotopgs) : 0;
			_totalPages = _numPagesForm + _numPagesMapa + _numPagesFotos;
		}

		/// <summary>
		/// The record's map view for a rectangle in millimetres; null when nothing can be framed.
		/// </summary>
		protected ViewBox getVistaMapa(RectangleF rec, bool ajustar)
		{
			return RenlaRio.DrawUtil.GetVistaMapa(_predio, rec.Size, ajustar);
		}

		protected void dibujarMapa(Graphics g, RectangleF rec, ViewBox vb)
		{
			RenlaRio.DrawUtil.DibujarMapa(g, _predio, rec, vb, _omitirGrosor, _blancoynegro, SmoothingMode.AntiAlias, GraphicsUnit.Millimeter);
		}

		/// <summary>
		/// FichaBase's start of page without its paging: the page is set to millimetres and, in
		/// preview, the printable area is outlined in red.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			g.ResetTransform();
			g.PageUnit = GraphicsUnit.Millimeter;
			bool horiz = PrinterSettings.DefaultPageSettings.Landscape;
			if (VisualizarAreaImpresion && AccionImprimir == PrintAction.PrintToPreview)
			{
				Pen p = new Pen(Color.Red, 0.25f);
				p.DashStyle = DashStyle.Dash;
				RectangleF rdimp = Utility.CP2MMRect(this.DefaultPageSettings.PrintableArea);
				g.DrawRectangle(p, rdimp.X, rdimp.Y, horiz ? rdimp.Height : rdimp.Width, horiz ? rdimp.Width : rdimp.Height);
			}
		}

		[Flags]
		public enum ModoFormulario : int
		{
			NINGUNO = 0,
			FORMULARIO = 1,
			MAPA = 2,
			FOTOS = 4,
			TODO = 7,
		}
	}
}
