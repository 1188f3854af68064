/*
 * Draws a cadastral record's layers scaled to fit the control and outlines the selected entities
 * on top in the selection colour. SetPredio, ClearSelection and AddSelection only change the
 * shared record and selection state and then invalidate. OnPaint does the work: it gathers the
 * layers in drawing order, unions their envelopes with the lot polygon, fits a view to that
 * extent, then draws the layers, the lot and finally the selection.
 */
using BRIVINO.Catastro.Controles.Imprimir;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Lienzo de FrmMapa: dibuja las capas del predio ajustadas al tamaño del control y resalta
    /// las entidades seleccionadas.
    /// </summary>
    public class CanvasMap : Control
    {
        PredioCatastro _predio = null;
        List<Entidad> _seleccion = new List<Entidad>();

        public CanvasMap()
        {
            // A resize repaints the whole control, so the view is refitted to the new size.
            ResizeRedraw = true;
        }

        /// <summary>
        /// Pincel de las entidades sin color propio (colores 0 y 7 de la capa) y del polígono del lote.
        /// </summary>
        public Brush DefaultBrush { get; set; } = Brushes.Black;
        public Color DefaultSelectionColor { get; set; } = Color.Red;

        public void SetPredio(PredioCatastro predio)
        {
            _predio = predio;
            // The selection belongs to the previous record, so it is dropped with it.
            _seleccion.Clear();
            Invalidate();
        }
        public void ClearSelection()
        {
            _seleccion.Clear();
            Invalidate();
        }
        public void AddSelection(Entidad entidad)
        {
            _seleccion.Add(entidad);
            Invalidate();
        }

        // Capas en orden de dibujo: las de abajo primero, el lote al final.
        private List<CapaDibujo> capas()
        {
            List<CapaDibujo> lista = new List<CapaDibujo>();
            // Each layer source is optional, and a null one is skipped. This runs only from
            // OnPaint, after _predio has been checked for null.
            if (_predio.CapasDibujo != null) lista.AddRange(_predio.CapasDibujo);
            if (_predio.CapaAreas != null) lista.Add(_predio.CapaAreas);
            if (_predio.CapaVias != null) lista.Add(_predio.CapaVias);
            if (_predio.Bloques != null)
            {
                foreach (var bloque in _predio.Bloques)
                {
                    if (bloque.Plantas != null) lista.AddRange(bloque.Plantas);
                }
            }
            if (_predio.CapasPH != null) lista.AddRange(_predio.CapasPH);
            if (_predio.CapaLote != null) lista.Add(_predio.CapaLote);
            return lista;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // With no record or a zero-sized control there is nothing to fit, so nothing is drawn.
            if (_predio == null || Width <= 0 || Height <= 0) return;
            List<CapaDibujo> lista = capas();
            Envelope extension = new Envelope();
            foreach (var capa in lista)
            {
                foreach (var entidad in capa.Entidades)
                {
                    if (entidad != null) extension.Extend(entidad.GetEnvelope());
                }
            }
            if (_predio.PoligonoLote != null) extension.Extend(_predio.PoligonoLote.GetEnvelope());
            // An empty extent means there is no geometry to frame, so the view would have no size
            // to fit.
            if (extension.IsEmpty) return;

            // Ajusta la extensión del predio al control, con un margen del 10%.
            ViewBox vb = new ViewBox(Width, Height);
            vb.SetView(extension);
            vb.Zoom(0.9);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Pen pen = new Pen(DefaultBrush, 1f);
            DrawUtil.DibujarCapas(g, lista, vb, pen);
            DrawUtil.DibujarEntidad(g, vb, _predio.PoligonoLote, pen, null, DefaultBrush);

            Pen penSeleccion = new Pen(DefaultSelectionColor, 2f);
            Brush brushSeleccion = new SolidBrush(DefaultSelectionColor);
            // The selection is drawn last, with a 2-wide pen, so it stays visible over the layers.
            // It is not part of the extent, so an entity outside the record's geometry may fall
            // off the view.
            foreach (var entidad in _seleccion)
            {
                DrawUtil.DibujarEntidad(g, vb, entidad, penSeleccion, null, brushSeleccion);
            }
            // The pens and brush are created on each paint, so they are disposed here.
            pen.Dispose();
            penSeleccion.Dispose();
            brushSeleccion.Dispose();
        }
    }
}
