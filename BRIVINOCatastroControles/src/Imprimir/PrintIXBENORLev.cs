namespace BRIVINO.Catastro.Controles.Imprimir
{
    using BRIVINO.Catastro.Datos;
    using BRIVINO.Catastro.Geometria;
    using RenlaRio;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;

    /// <summary>
    /// Base of the survey-plan sheet (PrintIXBENORLevTop): the survey map, the location map, the
    /// lot's coordinate list and the area legend. Its options are those of IXBENOROpts.
    /// </summary>
    public class PrintIXBENORLev : PrintDocBase
    {
        #region Variables protegidas

        protected double _escalaubic = 0;

        protected bool _listaCoordenadas = true;

        protected RectangleF _recuadro;

        protected StringBuilder _sbMsg = new StringBuilder();

        protected Font fnt_2a = new Font("Arial", 5.2f, FontStyle.Bold);

        protected Font fnt_3a = new Font(FontFamily.GenericSansSerif, 6.5f);

        #endregion Variables protegidas

        #region Constructores

        public PrintIXBENORLev()
            : base()
        {
        }

        #endregion Constructores

        #region Propiedades públicas

        /// <summary>
        /// Scale of the location map in thousands, as IXBENOROpts.EscalaUbicacion: 2500 is 1:2500.
        /// </summary>
        public double EscalaUbicacion
        {
            get { return this._escalaubic; }
            set { this._escalaubic = value; }
        }

        #endregion Propiedades públicas

        #region Métodos protegidos

        /// <summary>
        /// The vertices of the lot polygon and of the polylines on the lot layer, in drawing order,
        /// without the closing repeat of the first vertex.
        /// </summary>
        protected List<IPunto> getVerticesLote()
        {
            List<IPunto> vertices = new List<IPunto>();
            List<Entidad> lote = new List<Entidad>();
            if (this._predio.PoligonoLote != null) lote.Add(this._predio.PoligonoLote);
            if (this._predio.CapaLote != null) lote.AddRange(this._predio.CapaLote.Entidades);
            foreach (Entidad ent in lote)
            {
                if (ent is PoliLinea)
                {
                    foreach (Vertice v in ((PoliLinea)ent).Vertices) vertices.Add(v.ToPunto());
                }
            }
            return vertices;
        }

        /// <summary>
        /// A title row, a header row and one row per vertex (number, X, Y), as many as fit in rec;
        /// the vertices left out are noted in _sbMsg.
        /// </summary>
        protected void dibujarListaCoordenadas(Graphics g, RectangleF rec, List<IPunto> vertices, string titulo)
        {
            int nro = Math.Min(vertices.Count, (int)(rec.Height / this._blo_row_height) - 2);
            Grid grd = new Grid(new RectangleF(rec.X, rec.Y, rec.Width, (nro + 2) * this._blo_row_height));
            grd.AddColumns(5f, (rec.Width - 5f) / 2f);
            for (int i = 0; i <= nro; i++) grd.AddRows(this._blo_row_height);
            grd.FillCell(g, Brushes.LightGray, 0, 0, 3, 1);
            grd.DrawParagraph(g, titulo, 0, 0, 3, 1, this.fnt_tbl_encab, Brushes.Black, this.f_center);
            grd.DrawText(g, "Nº", 0, 1, this.fnt_tbl_encab, Brushes.Black, this.f_center);
            grd.DrawText(g, "X", 1, 1, this.fnt_tbl_encab, Brushes.Black, this.f_center);
            grd.DrawText(g, "Y", 2, 1, this.fnt_tbl_encab, Brushes.Black, this.f_center);
            for (int i = 0; i < nro; i++)
            {
                grd.DrawText(g, (i + 1).ToString(), 0, i + 2, this.fnt_tbl_encab, Brushes.Black, this.f_center);
                grd.DrawTextFit(g, vertices[i].X.ToString("0.00", NFI), 1, i + 2, this.fnt_tbl_encab, Brushes.Black, this.f_right);
                grd.DrawTextFit(g, vertices[i].Y.ToString("0.00", NFI), 2, i + 2, this.fnt_tbl_encab, Brushes.Black, this.f_right);
            }
            grd.DrawGrid(g, this.pen_1, this.pen_1);
            if (nro < vertices.Count)
                this._sbMsg.AppendLine("La lista de coordenadas del lote no cabe en la hoja: faltan " + (vertices.Count - nro) + " vértices.");
        }

        /// <summary>
        /// The location map: the record's map drawn with the given (zoomed-out) view.
        /// </summary>
        protected void dibujarUbicacion(Graphics g, RectangleF rec, ViewBox vb)
        {
            this.dibujarMapa(g, rec, vb);
        }

        /// <summary>
        /// The survey map fitted in rec, with the north arrow in the upper right corner and the
        /// scale in the lower right one, as FichaBase's map. Without geometry nothing is drawn and
        /// the fact is noted in _sbMsg.
        /// </summary>
        protected void imprimirMapaLev(Graphics g, RectangleF rec)
        {
            ViewBox vb = this.getVistaMapa(rec, false);
            if (vb == null)
            {
                this._sbMsg.AppendLine("El registro no tiene geometría para el mapa.");
                return;
            }
            this.dibujarMapa(g, rec, vb);
            this.dibujarNorte(g, new RectangleF(rec.Right - 26f, rec.Top, 26f, this._blo_row_height * 5));
            // Scale is view width in ground units over paper width in metres, as on FormPrint.
            double scl = vb.GetView().Width / (vb.Width * 0.001);
            RectangleF recescala = new RectangleF(rec.Right - 30f, rec.Bottom - 4f, 30f, 4f);
            g.DrawString("ESCALA 1:" + scl.ToString(FormatoEscala), this.fnt_tbl_encab, Brushes.Black, recescala, this.f_right);
        }

        /// <summary>
        /// One row per area with a surface: its hatch in the symbol cell and "description = value
        /// m2" in the text cell; each next area goes one row height lower. Area kinds without a
        /// hatch get the default one, as on FormPrint's legend.
        /// </summary>
        protected void dibujarLeyendaAreas(Graphics g, RectangleF recSimbolo, RectangleF recTexto, float altoFila)
        {
            if (this._predio.ListaAreas == null) return;
            Pen pen = new Pen(Brushes.Black, 0.13f);
            foreach (TipoAreaPredio tipo in this._predio.ListaAreas.Keys)
            {
                if (this._predio.ListaAreas[tipo] <= 0) continue;
                HatchBrush hbrush = this.RellenoAreas.ContainsKey(tipo) ? this.RellenoAreas[tipo] :
                    new HatchBrush(HatchStyle.Percent20, Color.DimGray, Color.Transparent);
                g.FillRectangle(hbrush, recSimbolo);
                g.DrawRectangle(pen, recSimbolo.X, recSimbolo.Y, recSimbolo.Width, recSimbolo.Height);
                g.DrawString(GetLeyendaAreasDescVal(this._predio, tipo), this.fnt_tbl_encab, Brushes.Black, recTexto, this.f_left);
                recSimbolo.Y += altoFila;
                recTexto.Y += altoFila;
            }
        }

        #endregion Métodos protegidos
    }
}
