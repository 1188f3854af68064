/*
 * Splits a rectangle into a table of cells and draws borders, lines, fills and text in those
 * cells, on either a System.Drawing Graphics or a PdfSharp XGraphics. The grid keeps only its
 * outer rectangle and two lists of interior line offsets measured from its left and top edges; the
 * last column and row are closed by the rectangle's right and bottom edges. Layout calls
 * (AddColumns, AddRows, SetTabs, Divide and the DivideN overloads) fill those lists. Cell lookups
 * go through GetRectCell, which rebuilds the absolute boundary arrays from the lists on each call.
 * Both drawing surfaces share that geometry and the padding fields, so the layout must be set
 * before drawing.
 */
namespace RenlaRio
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    //  
    // Representa una grilla de celdas sin encabezados, 
    // donde cada columna y renglon están definidas por una línea
    // ( la última columna y renglón finaliza con el borde de la grilla )
    // Solo guarda las lineas de división de las columas y renglones
    // se debe tener en cuenta que dichas líneas son relativas a la posición
    // que hay interior del rectángulo.
    // 


    public class Grid
    {
        /// <summary>
        /// Outer bounds of the grid in drawing units; every stored offset is added to its X or Y.
        /// </summary>
        protected RectangleF _rc;
        /// <summary>
        /// Offsets of the interior vertical lines from _rc.X, kept as running totals when built
        /// through _addTab; Columns is its count plus one.
        /// </summary>
        protected List<float> _tabs;
        /// <summary>
        /// Offsets of the interior horizontal lines from _rc.Y, kept like _tabs; Rows is its count
        /// plus one.
        /// </summary>
        protected List<float> _vtabs;

        /// <summary>
        /// Only DrawTextFit reads this flag: when it is true, a cell whose text had to be shrunk
        /// gets a thin yellow outline of its padded area. GetGrid does not copy it to child grids.
        /// </summary>
        public bool     ResaltarDesbordeTexto;
        /// <summary>
        /// Starts with an empty rectangle at the origin, so a Divide run before Rectangle is set
        /// produces lines with zero spacing.
        /// </summary>
        public Grid()
            : this(new RectangleF())
        {
        }
        /// <summary>
        /// The four padding values are subtracted from a cell by GetPaddingRect for the text
        /// methods that pad, and GetGrid copies them into each child grid.
        /// </summary>
        public float PaddingLeft   = 0;
        public float PaddingTop    = 0;
        public float PaddingRight  = 0;
        public float PaddingBottom = 0;
        /// <summary>
        /// Both line lists start empty, which gives a single cell covering the whole rectangle.
        /// </summary>
        public Grid(RectangleF rect)
        {
            _rc = rect;
            _tabs = new List<float>();
            _vtabs = new List<float>();
        }


        /// <summary>
        /// Replaces the vertical lines with the given offsets exactly as given, not accumulated as
        /// AddColumns does; {10, 30} puts lines at X+10 and X+30 and makes three columns. The
        /// values are neither sorted nor checked against Width.
        /// </summary>
        public void SetTabs(float[] tabs)
        {
            _tabs = new List<float>();
            foreach (float f in tabs)
            {
                _tabs.Add(f);
            }
        }
        /// <summary>
        /// Row counterpart of SetTabs: the offsets are stored as given from the top edge, with no
        /// accumulation.
        /// </summary>
        public void SetVTabs(float[] vtabs)
        {
            _vtabs = new List<float>();
            foreach (float f in vtabs)
            {
                _vtabs.Add(f);
            }
        }
         
        /// <summary>
        /// Agrega una línea a las columnas representado por dx
        /// dx es un valor relativo en unidades, y es acumulativo
        /// para calcular posteriormente las líneas de lasd divisiones de las columnas
        /// </summary>
        /// <param name="dx"></param>
        private void _addTab(float dx)
        {
            // The first width becomes the first line's offset; each later width is added to the
            // last stored offset, which keeps the list as running totals.
            if ((_tabs.Count) == 0)
            {
                _tabs.Add(dx);
                return;
            }
            int c = _tabs.Count - 1;
            float lastdx = (float)_tabs[c];
            _tabs.Add(lastdx + dx);
        }
         
        /// <summary>
        /// Agrega columnas con el ancho de las mismas,
        /// El ancho es relativo y acumulativo.
        /// Se utiliza para calcular la posoción de las
        /// delimitaciones de las columnas
        /// </summary>
        /// <param name="columnwidth"></param>
        public void AddColumns(params float[] columnwidth)
        {
            // Appends to any lines already present instead of clearing them, so AddColumns(10, 20,
            // 30) on an empty grid stores 10, 30, 60 and yields four columns, the last ending at
            // the right edge.
            for (int i=0; i < columnwidth.Length; i++)
            {
                _addTab(columnwidth[i]);
            }
        }
        
        public void AddRows(params float[] rowheight)
        {
            // Same running-total rule as AddColumns, applied to rows through _addVTab; this also
            // appends without clearing.
            for (int i=0; i < rowheight.Length; i++)
            {
                _addVTab(rowheight[i]);
            }
        }
        /// <summary>
        /// Calcula la posición de las líneas de divisón asumiendo que el
        /// ancho de las columnas son idenitcas ( para un número de columnas ) 
        /// las columnass son el número de columnas
        /// Se asume que las fileas son el número de filas por las que se va a dividir la grilla
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="rows"></param>
        public void Divide(int columns, int rows)
        {
            // Each callee clears its own list first, so this replaces any earlier layout, and the
            // division uses the rectangle's size at the moment of the call.
            DivideNColumns(columns);
            DivideNRows(rows);
        }

        private void _addVTab(float dy)
        {
            // Mirrors _addTab for horizontal lines, keeping _vtabs as running totals from the top
            // edge.
            if ((_vtabs.Count) == 0)
            {
                _vtabs.Add(dy);
                return;
            }
            int c = _vtabs.Count - 1;
            float lastdy = (float)_vtabs[c];
            _vtabs.Add(lastdy + dy);
        }

        /// <summary>
        /// Devuelve las x de las líneas verticales.
        /// </summary>
        /// <returns></returns>
        public float[] TabsToArray()
        {
            // The result always has Columns + 1 entries: the left edge, each line in absolute
            // coordinates, then the right edge. With X 50, Width 100 and tabs {25, 60} it returns
            // {50, 75, 110, 150}.
            List<float> ret = new List<float>();
            ret.Add(_rc.X);
            foreach (float f in _tabs)
            {
                ret.Add(_rc.X + f);
            }
            ret.Add(_rc.X + _rc.Width);
            return ret.ToArray();
        }
        /// <summary>
        /// Devuelve las y de las lineas horizontales
        /// </summary>
        /// <returns></returns>
        public float[] VTabsToArray()
        {
            // Same shape for rows: the top edge, each line, then the bottom edge, for Rows + 1
            // entries.
            List<float> ret = new List<float>();
            ret.Add(_rc.Y);
            foreach (float f in _vtabs)
            {
                ret.Add(_rc.Y + f);
            }
            ret.Add(_rc.Y + _rc.Height);
            return ret.ToArray();
        }
        public int Rows
        {
            // The last row ends at the bottom edge and needs no stored line, hence the plus one;
            // an empty list still gives one row.
            get { return _vtabs.Count + 1;}
        }
        public int Columns
        {
            // An empty _tabs list still counts as one column spanning the full width.
            get { return _tabs.Count  + 1;}
        }
        /// <summary>
        /// x selects the column and y the row. An index outside the grid returns a zero-size
        /// rectangle at the grid's top-left corner instead of throwing, so callers that draw from
        /// it produce nothing visible or only a point there.
        /// </summary>
        public RectangleF GetRectCell(int x, int y)
        {
            RectangleF ret;

            ret = new RectangleF();

            if ((x < this.Columns && x >= 0) && (y < this.Rows && y >= 0))
            {

                float[] cols;
                float[] rows;

                // Going by their contents, cols holds the horizontal line positions (y values) and
                // rows holds the vertical ones (x values); the indexing below follows the
                // contents, not the names.
                cols = VTabsToArray();
                rows = TabsToArray();

                float x1 = rows[x];
                float y1 = cols[y];

                // Index x + 1 is always in range because x < Columns and the x array has Columns +
                // 1 entries; the same holds for y.
                float x2 = rows[x + 1];
                float y2 = cols[y + 1];

                ret.X = x1;
                ret.Y = y1;
                ret.Width = (x2 - x1);
                ret.Height = (y2 - y1);
            }
            else
            {
                ret.X = _rc.Left;
                ret.Y = _rc.Top;
            }

            return ret;

        }
        /// <summary>
        /// Returns the union of a block of cells that starts at column x, row y and spans the given
        /// counts. Only the start is range-checked; an end past the grid is clamped to the far
        /// edge, so with 3 columns, x 1 and a span of 5 the block runs from the second boundary to
        /// the right edge.
        /// </summary>
        public RectangleF GetRectCell(int x, int y, int columns, int rows)
        {
            RectangleF ret;

            ret = new RectangleF();

            if ((x < this.Columns && x >= 0) && (y < this.Rows && y >= 0))
            {

                float[] cols;
                float[] rows_;

                cols = VTabsToArray();
                rows_ = TabsToArray();

                float x1 = rows_[x];
                float y1 = cols[y];

                // xf and yf are boundary indices one past the block; a span of 1 gives the same
                // rectangle as the two-argument overload, and a span of 0 gives zero width or
                // height.
                int xf = (x + columns);
                int yf = (y + rows);

                float x2 = ( xf >= rows_.Length? rows_[rows_.Length - 1] : rows_[xf]);
                float y2 = ( yf >= cols.Length?  cols[cols.Length - 1]: cols[yf]);

                ret.X = x1;
                ret.Y = y1;
                ret.Width = (x2 - x1);
                ret.Height = (y2 - y1);
            }
            else
            {
                ret.X = _rc.Left;
                ret.Y = _rc.Top;
            }

            return ret;

        }



        /// <summary>
        /// Shrinks a copy of the given rectangle inward by the four padding values; a 100-wide cell
        /// with left padding 2 and right padding 3 gives a text area that starts 2 units in and is
        /// 95 wide.
        /// </summary>
        public RectangleF GetPaddingRect(RectangleF recf)
        {
            RectangleF ret = new RectangleF(recf.X, recf.Y, recf.Width, recf.Height);
            ret.X += this.PaddingLeft;
            ret.Y += this.PaddingTop;
            ret.Width -= this.PaddingLeft + this.PaddingRight;
            ret.Height -= this.PaddingTop + this.PaddingBottom;
            return ret;
            
        }
        /// <summary>
        /// Builds a nested grid whose rectangle is one cell of this grid, so that cell can be
        /// divided on its own. The child starts with no interior lines and inherits only the
        /// padding; an out-of-range cell yields a zero-size child at this grid's corner.
        /// </summary>
        public Grid GetGrid(int x, int y)
        {
            Grid ret = new Grid(GetRectCell(x, y));
            ret.PaddingLeft   = this.PaddingLeft;
            ret.PaddingTop    = this.PaddingTop;
            ret.PaddingRight  = this.PaddingRight;
            ret.PaddingBottom = this.PaddingBottom;
            return ret;
        }
        /// <summary>
        /// Block version of GetGrid, with the same clamping of the span as GetRectCell.
        /// </summary>
        public Grid GetGrid(int x, int y, int columns, int rows)
        {
            Grid ret = new Grid(GetRectCell(x, y, columns, rows));
            ret.PaddingLeft   = this.PaddingLeft;
            ret.PaddingTop    = this.PaddingTop;
            ret.PaddingRight  = this.PaddingRight;
            ret.PaddingBottom = this.PaddingBottom;
            return ret;
        }
        /// <summary>
        /// Setting a new rectangle leaves the stored offsets unchanged, so the lines move with the
        /// new origin but are not rescaled to a new size; call Divide again to refit equal
        /// divisions.
        /// </summary>
        public RectangleF Rectangle
        {
            get { return _rc; }
            set { _rc = value; }
        }

        /// <summary>
        /// Leaves a single row spanning the full height.
        /// </summary>
        public void ClearVTabs()
        {
            _vtabs.Clear();
        }

        /// <summary>
        /// Leaves a single column spanning the full width.
        /// </summary>
        public void ClearTabs()
        {
            _tabs.Clear();
        }

        /// <summary>
        /// Replaces the rows with nrows rows of equal height; zero or a negative count throws.
        /// </summary>
        public void DivideNRows(int nrows)
        {
            if (nrows <= 0)
                throw new Exception("El numero de filas debe ser mayor a cero! error en " + ToString());
            
            _vtabs.Clear();
            float nheight = (_rc.Height / nrows);

            // The pre-decrement loop runs nrows - 1 times, one line for every row except the last:
            // Height 90 and nrows 3 give a step of 30 and lines stored at 30 and 60. For nrows 1
            // the loop does not run and one row remains.
            while ( (nrows = (nrows -1)) > 0)
            {
                _addVTab(nheight);
            }
        }


        /// <summary>
        /// Splits the height in proportion to the given weights, so the weights need not add up to
        /// the height. _vtabs is cleared before the weights are checked, so an array rejected for a
        /// zero or negative weight leaves a single row.
        /// </summary>
        public void DivideNRows(float[] pRowHeights)
        {
            if (pRowHeights.Length == 0)
                throw new Exception("Se debe especificar la altura de las filas " + ToString());
           
            _vtabs.Clear();

            // Sum of all weights, used as the denominator for each row's share.
            float nwidths = 0;

            for(int i =0; i < pRowHeights.Length; i++)
            {
                float f = pRowHeights[i];
                if (f == 0 || f < 0)
                    throw new Exception("El ancho de las columnas debe ser mayor a 0 " +  ToString());
                nwidths += pRowHeights[i];
            }


            // Every weight but the last adds a line, since the last row ends at the grid's bottom
            // edge, so Rows equals the number of weights given; {1, 2, 1} gives 3 rows.
            for (int i =0; i < pRowHeights.Length - 1; i++)
            {
                float f1 = pRowHeights[i];
                // Each row gets Height times its share: Height 100 with weights {1, 2, 1} gives a
                // sum of 4 and steps of 25 and 50, which _addVTab stores as 25 and 75.
                float f2 = _rc.Height * (f1 / nwidths);

                _addVTab(f2);
            }
        }

        /// <summary>
        /// Column counterpart of DivideNRows(int): Width 120 and 4 columns give a step of 30 and
        /// lines at 30, 60 and 90.
        /// </summary>
        public void DivideNColumns(int ncolums)
        {
            if (ncolums <= 0)
                throw new Exception("El numero de columnas debe ser mayor a cero! error en " + ToString());
           
            _tabs.Clear();
            float nwidth = (_rc.Width  / ncolums);

            while((ncolums = (ncolums -1)) > 0) 
            {
                _addTab(nwidth);
            }
        }

        /// <summary>
        /// Proportional column widths, checked and scaled to Width as in DivideNRows(float[]);
        /// _tabs is cleared before the checks, so a rejected array leaves a single column.
        /// </summary>
        public void DivideNColumns(float[] pColWidths)
        {

            if (pColWidths.Length == 0)
                throw new Exception("Se debe especificar el ancho de columnas " + ToString());
            _tabs.Clear();

            float nwidths = 0;

            for(int i =0; i < pColWidths.Length; i++)
            {
                float f = pColWidths[i];
                if (f == 0 || f < 0)
                    throw new Exception("El ancho de las columnas debe ser mayor a 0 " +  ToString());
                nwidths += pColWidths[i];
            }


            // As with rows, one line is added per weight except the last, which the right edge
            // closes, so Columns equals the number of widths.
            for (int i =0; i < pColWidths.Length - 1; i++)
            {
                float f1 = pColWidths[i];
                // Width 200 with weights {1, 3} gives a sum of 4 and a single line at 50.
                float f2 = _rc.Width * (f1 / nwidths);

                _addTab(f2);
            }
        }
         

        /// <summary>
        /// Draws the outer border first, then the interior vertical and horizontal lines. Either
        /// pen may be null to skip that part, since each callee returns early on a null pen.
        /// </summary>
        public void DrawGrid(Graphics g, Pen borde, Pen interior)
        {
            DrawBorder(g, borde);
            DrawVLines(g, interior);
            DrawHLines(g, interior);
        }

        /// <summary>
        /// Outlines the whole grid rectangle; nothing is drawn when the pen is null.
        /// </summary>
        public void DrawBorder(Graphics g, Pen borde)
        {
            if (borde != null)
                g.DrawRectangle(borde, _rc.X, _rc.Y, _rc.Width, _rc.Height);
        }

        /// <summary>
        /// The edge methods without cell arguments trace one side of the whole grid rectangle; a
        /// null pen draws nothing.
        /// </summary>
        public void DrawTop(Graphics g, Pen borde)
        {
            if (borde == null)
                return;
            PointF left;
            PointF rigth;

            left = new PointF(_rc.Left, _rc.Top);
            rigth = new PointF(_rc.Right, _rc.Top);
            g.DrawLine(borde, left, rigth);
        }
        /// <summary>
        /// Draws the top edge of a single cell; an out-of-range cell collapses to a point at the
        /// grid's corner.
        /// </summary>
        public void DrawTop(Graphics g, Pen borde, int col, int row)
        {
            if (borde == null)
                return ;

            RectangleF f = GetRectCell(col, row);
            PointF left;
            PointF rigth;

            left = new PointF(f.Left, f.Top);
            rigth = new PointF(f.Right, f.Top);
            g.DrawLine(borde, left, rigth);
        }
        /// <summary>
        /// Top edge across ncols cells of one row, using the span overload so that a span past the
        /// last column stops at the right edge.
        /// </summary>
        public void DrawTop(Graphics g, Pen borde, int col, int row, int ncols)
        {
            if (borde == null)
                return;

            RectangleF f = GetRectCell(col, row, ncols, 1);

            PointF left;
            PointF rigth;

            left =  new PointF(f.Left, f.Top);
            rigth = new PointF(f.Right, f.Top);
            g.DrawLine(borde, left, rigth);
        }
        /// <summary>
        /// Bottom side of the whole grid rectangle.
        /// </summary>
        public void DrawBottom(Graphics g, Pen borde)
        {
            if (borde == null)
                return ;
            PointF left;
            PointF rigth;

            left = new PointF(_rc.Left, _rc.Bottom);
            rigth = new PointF(_rc.Right, _rc.Bottom);
            g.DrawLine(borde, left, rigth);
        }

        public void DrawBottom(Graphics g, Pen borde, int col, int row)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row);
            PointF left;
            PointF rigth;

            left = new PointF(f.Left, f.Bottom);
            rigth = new PointF(f.Right, f.Bottom);
            g.DrawLine(borde, left, rigth);
        }
        /// <summary>
        /// Bottom edge across ncols cells of one row, clamped like the span in DrawTop.
        /// </summary>
        public void DrawBottom(Graphics g, Pen borde, int col, int row, int ncols)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row, ncols, 1);
            PointF left;
            PointF rigth;

            left = new PointF(f.Left, f.Bottom);
            rigth = new PointF(f.Right, f.Bottom);
            g.DrawLine(borde, left, rigth);
        }
        public void DrawLeft(Graphics g, Pen borde)
        {
            if (borde == null)
                return;
            PointF top;
            PointF bottom;
            top = new PointF(_rc.Left, _rc.Top);
            bottom = new PointF(_rc.Left, _rc.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        public void DrawLeft(Graphics g, Pen borde, int col, int row)
        {
            if (borde == null)
                return ;
            RectangleF f  = GetRectCell(col, row);
            PointF top;
            PointF bottom;
            top    = new PointF(f.Left, f.Top);
            bottom = new PointF(f.Left, f.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        /// <summary>
        /// Left edge down nrows cells of one column, using a block one column wide and nrows rows
        /// tall.
        /// </summary>
        public void DrawLeft(Graphics g, Pen borde, int col, int row, int nrows)
        {
            if (borde == null)
                return ;
            RectangleF f  = GetRectCell(col, row, 1 , nrows);
            PointF top;
            PointF bottom;
            top    = new PointF(f.Left, f.Top);
            bottom = new PointF(f.Left, f.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        public void DrawRight(Graphics g, Pen borde)
        {
            if (borde == null)
                return ;
            PointF top;
            PointF bottom;
            top = new PointF(_rc.Right, _rc.Top);
            bottom = new PointF(_rc.Right, _rc.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        public void DrawRight(Graphics g, Pen borde, int col, int row)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row);
            PointF top;
            PointF bottom;
            top    = new PointF(f.Right, f.Top);
            bottom = new PointF(f.Right, f.Bottom);
            g.DrawLine(borde, top, bottom);
        }
        /// <summary>
        /// Right edge down nrows cells; the block is one column wide, so f.Right is the right
        /// boundary of column col.
        /// </summary>
        public void DrawRight(Graphics g, Pen borde, int col, int row, int nrows)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row,1 , nrows);
            PointF top;
            PointF bottom;
            top    = new PointF(f.Right, f.Top);
            bottom = new PointF(f.Right, f.Bottom);
            g.DrawLine(borde, top, bottom);
        }
        /// <summary>
        /// Dibuja el texto en las columnas especificadas por el comienzo de la celda.
        /// La grilla hace como si fuera un forms, permitiendo el dibujo en el panel de los objetos
        /// contenidos en la grilla.
        /// El fundamento es recupear los objetos o texto para "dibujarlo en el panel"
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        public void DrawText(Graphics g, string texto, int col, int row, Font fnt, Brush brsh, StringFormat sfmt) 
        {
            // Unlike DrawParagraph and the PdfSharp DrawText, this draws into the bare cell
            // without subtracting padding; wrapping and alignment come from sfmt.
            RectangleF r = GetRectCell(col, row);
            g.DrawString(texto, fnt, brsh, r, sfmt);
        }

        /// <summary>
        /// Fits the text to the padded cell width: if the text measured in the given font is wider
        /// than the area, it is drawn in a proportionally smaller font. Only width is compared, so
        /// text can still overflow vertically.
        /// </summary>
        public void DrawTextFit(Graphics g, string texto, int col, int row, Font fnt, Brush brsh, StringFormat sfmt)
        {
            // A null text is measured as empty and drawn as empty in the shrink branch.
            string s = texto == null ? "": texto;
            SizeF sz = g.MeasureString(s, fnt);

            RectangleF recf = GetRectCell(col, row);
            recf = GetPaddingRect(recf);

            if (sz.Width > recf.Width)
            {
                // The font size scales by the ratio of available width to measured width: size 10,
                // a measured width of 200 and a 150-wide area give 7.5.
                float newsize = fnt.Size * (recf.Width / sz.Width);
                Font newfnt =  new Font(fnt.Name, newsize, fnt.Style, fnt.Unit, fnt.GdiCharSet, fnt.GdiVerticalFont);

                g.DrawString(s, newfnt, brsh, recf, sfmt);
                // The outline covers the padded area, which marks the cells whose text was shrunk.
                if (ResaltarDesbordeTexto)
                {
                    g.DrawRectangle( new Pen(Color.Yellow, 0.15f), recf.X, recf.Y, recf.Width, recf.Height);
                }
            }
            else
            {
                // No shrink is needed, so the original font is used.
                g.DrawString(texto, fnt, brsh, recf, sfmt);
            }
        }
        /// <summary>
        /// DrawParagraph usa la celda indicada, descontando el padding
        /// de uso: DrawParagraph(g, "Hola", 0, 0, ..)
        /// </summary>
        /// <param name="texto"></param>       
        public void DrawParagraph(Graphics g, string texto, int col, int row, Font fnt, Brush brsh, StringFormat sfmt) 
        {
            // Pads the cell before drawing so the string's wrapping stays inside the margins.
            RectangleF r = GetRectCell(col, row);
            r = GetPaddingRect(r);
            g.DrawString(texto, fnt, brsh, r, sfmt);
        }
        public void DrawParagraph(Graphics g, string texto, int col, int row,int ncols, int nrows, Font fnt, Brush brsh, StringFormat sfmt) 
        {
            // Block variant: padding is applied once around the whole block, not to each cell in
            // it.
            RectangleF r = GetRectCell(col, row, ncols, nrows);
            r = GetPaddingRect(r);
            g.DrawString(texto, fnt, brsh, r, sfmt);
        }


        /// <summary>
        /// Dibuja las columnas usando lineas verticales de igual tamaño
        /// </summary>
        public void DrawVLines(Graphics g, Pen p)
        {
            // Each stored offset becomes a full-height line at X plus the offset. Offsets are not
            // checked against Width, and the outer edges are left to DrawBorder.
            if (p == null)
                return ;

            float x;

            foreach (float f in _tabs)
            {
                x = _rc.X + f;

                PointF top    = new PointF(x, _rc.Y);
                PointF bottom = new PointF(x, _rc.Y + _rc.Height);
                g.DrawLine(p, top, bottom);
            }
        }
        
        /// <summary>
        /// Horizontal counterpart: one full-width line for each stored row offset.
        /// </summary>
        public void DrawHLines(Graphics g, Pen p)
        {
            if (p == null)
                return ;

            float y;

            foreach (float f in _vtabs)
            {
                y = _rc.Y + f;

                PointF left   = new PointF(_rc.X, y);
                PointF rigth = new PointF(_rc.X + _rc.Width, y);

                g.DrawLine(p, left, rigth);
            }
        }

        /// <summary>
        /// This method has no null check on the pen, unlike the edge methods;
        /// Graphics.DrawRectangle throws on a null pen.
        /// </summary>
        public void DrawCell(Graphics g, Pen pborde, int x, int y)
        {
            RectangleF f = GetRectCell(x, y);
            g.DrawRectangle(pborde, f.X, f.Y, f.Width, f.Height);
        }
        /// <summary>
        /// Outlines a block of cells, with the span clamped as in GetRectCell.
        /// </summary>
        public void DrawCell(Graphics g, Pen pborde, int x, int y, int columnas, int filas)
        {
            RectangleF f = GetRectCell(x, y, columnas, filas);
            g.DrawRectangle(pborde, f.X, f.Y, f.Width, f.Height);
        }
        /// <summary>
        /// Fills the whole grid rectangle and ignores padding.
        /// </summary>
        public void FillGrid(Graphics g, Brush brush)
        {
            g.FillRectangle(brush, this._rc);
        }

        /// <summary>
        /// Fills one cell; an out-of-range index gives a zero-size rectangle, so nothing visible is
        /// filled.
        /// </summary>
        public void FillCell(Graphics g, Brush brush, int x, int y)
        {
            RectangleF f = GetRectCell(x, y);
            g.FillRectangle(brush, f.X, f.Y, f.Width, f.Height);
        }
        public void FillCell(Graphics g, Brush brush, int x, int y, int columnas, int filas)
        {
            RectangleF f = GetRectCell(x, y, columnas, filas);
            g.FillRectangle(brush, f.X, f.Y, f.Width, f.Height);
        }

        #region PDFSHARP
        /// <summary>
        /// Same order and null handling as the System.Drawing DrawGrid, drawn through PdfSharp.
        /// </summary>
        public void DrawGrid(PdfSharp.Drawing.XGraphics g,  PdfSharp.Drawing.XPen borde, PdfSharp.Drawing.XPen interior)
        {
            DrawBorder(g, borde);
            DrawVLines(g, interior);
            DrawHLines(g, interior);
        }

        public void DrawBorder(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde)
        {
            if (borde != null)
                g.DrawRectangle(borde, _rc.X, _rc.Y, _rc.Width, _rc.Height);
        }

        public void DrawTop(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde)
        {
            if (borde == null)
                return;
            PdfSharp.Drawing.XPoint left;
            PdfSharp.Drawing.XPoint rigth;

            left = new PdfSharp.Drawing.XPoint(_rc.Left, _rc.Top);
            rigth = new PdfSharp.Drawing.XPoint(_rc.Right, _rc.Top);
            g.DrawLine(borde, left, rigth);
        }
        /// <summary>
        /// The geometry still comes from the float RectangleF cell and is widened to XPoint
        /// coordinates.
        /// </summary>
        public void DrawTop(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row)
        {
            if (borde == null)
                return ;

            RectangleF f = GetRectCell(col, row);
            PdfSharp.Drawing.XPoint left;
            PdfSharp.Drawing.XPoint rigth;

            left  = new PdfSharp.Drawing.XPoint(f.Left, f.Top);
            rigth = new PdfSharp.Drawing.XPoint(f.Right, f.Top);
            g.DrawLine(borde, left, rigth);
        }
        public void DrawTop(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row, int ncols)
        {
            if (borde == null)
                return;

            RectangleF f = GetRectCell(col, row, ncols, 1);

            PdfSharp.Drawing.XPoint left;
            PdfSharp.Drawing.XPoint rigth;

            left =  new PdfSharp.Drawing.XPoint(f.Left, f.Top);
            rigth = new PdfSharp.Drawing.XPoint(f.Right, f.Top);
            g.DrawLine(borde, left, rigth);
        }
        public void DrawBottom(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde)
        {
            if (borde == null)
                return ;
            PdfSharp.Drawing.XPoint left;
            PdfSharp.Drawing.XPoint rigth;

            left = new PdfSharp.Drawing.XPoint(_rc.Left, _rc.Bottom);
            rigth = new PdfSharp.Drawing.XPoint(_rc.Right, _rc.Bottom);
            g.DrawLine(borde, left, rigth);
        }

        public void DrawBottom(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row);
            PdfSharp.Drawing.XPoint left;
            PdfSharp.Drawing.XPoint rigth;

            left = new PdfSharp.Drawing.XPoint(f.Left, f.Bottom);
            rigth = new PdfSharp.Drawing.XPoint(f.Right, f.Bottom);
            g.DrawLine(borde, left, rigth);
        }
        public void DrawBottom(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row, int ncols)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row, ncols, 1);
            PdfSharp.Drawing.XPoint left;
            PdfSharp.Drawing.XPoint rigth;

            left = new PdfSharp.Drawing.XPoint(f.Left, f.Bottom);
            rigth = new PdfSharp.Drawing.XPoint(f.Right, f.Bottom);
            g.DrawLine(borde, left, rigth);
        }
        public void DrawLeft(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde)
        {
            if (borde == null)
                return;
            PdfSharp.Drawing.XPoint top;
            PdfSharp.Drawing.XPoint bottom;
            top = new PdfSharp.Drawing.XPoint(_rc.Left, _rc.Top);
            bottom = new PdfSharp.Drawing.XPoint(_rc.Left, _rc.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        public void DrawLeft(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row)
        {
            if (borde == null)
                return ;
            RectangleF f  = GetRectCell(col, row);
            PdfSharp.Drawing.XPoint top;
            PdfSharp.Drawing.XPoint bottom;
            top    = new PdfSharp.Drawing.XPoint(f.Left, f.Top);
            bottom = new PdfSharp.Drawing.XPoint(f.Left, f.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        public void DrawLeft(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row, int nrows)
        {
            if (borde == null)
                return ;
            RectangleF f  = GetRectCell(col, row, 1 , nrows);
            PdfSharp.Drawing.XPoint top;
            PdfSharp.Drawing.XPoint bottom;
            top    = new PdfSharp.Drawing.XPoint(f.Left, f.Top);
            bottom = new PdfSharp.Drawing.XPoint(f.Left, f.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        public void DrawRight(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde)
        {
            if (borde == null)
                return ;
            PdfSharp.Drawing.XPoint top;
            PdfSharp.Drawing.XPoint bottom;
            top = new PdfSharp.Drawing.XPoint(_rc.Right, _rc.Top);
            bottom = new PdfSharp.Drawing.XPoint(_rc.Right, _rc.Bottom);

            g.DrawLine(borde, top, bottom);
        }
        public void DrawRight(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row);
            PdfSharp.Drawing.XPoint top;
            PdfSharp.Drawing.XPoint bottom;
            top    = new PdfSharp.Drawing.XPoint(f.Right, f.Top);
            bottom = new PdfSharp.Drawing.XPoint(f.Right, f.Bottom);
            g.DrawLine(borde, top, bottom);
        }
        public void DrawRight(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen borde, int col, int row, int nrows)
        {
            if (borde == null)
                return ;
            RectangleF f = GetRectCell(col, row,1 , nrows);
            PdfSharp.Drawing.XPoint top;
            PdfSharp.Drawing.XPoint bottom;
            top    = new PdfSharp.Drawing.XPoint(f.Right, f.Top);
            bottom = new PdfSharp.Drawing.XPoint(f.Right, f.Bottom);
            g.DrawLine(borde, top, bottom);
        }
        /// <summary>
        /// Dibuja el texto en las columnas especificadas por el comienzo de la celda.
        /// La grilla hace como si fuera un forms, permitiendo el dibujo en el panel de los objetos
        /// contenidos en la grilla.
        /// El fundamento es recupear los objetos o texto para "dibujarlo en el panel"
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        public void DrawText(PdfSharp.Drawing.XGraphics g, 
                                
                                string texto, 
                                int col, int row, 
                                PdfSharp.Drawing.XFont fnt, 
                                PdfSharp.Drawing.XBrush brsh, 
                                PdfSharp.Drawing.XStringFormat sfmt) 
        {
            // Unlike the System.Drawing DrawText, this PdfSharp version pads the cell first and
            // then converts it to an XRect.
            RectangleF f = GetRectCell(col, row);
            f = GetPaddingRect(f);
            PdfSharp.Drawing.XRect r = RectF2XRect(f);
            g.DrawString(texto, fnt, brsh, r, sfmt);
        }
        public void DrawTextFit(PdfSharp.Drawing.XGraphics g,
                                string texto,
                                int col, int row,
                                PdfSharp.Drawing.XFont fnt,
                                PdfSharp.Drawing.XBrush brsh,
                                PdfSharp.Drawing.XStringFormat sfmt)
        {
            // As in the System.Drawing version, a null text is measured as empty, and the measured
            // width is compared against the padded cell.
            string s = texto == null? "": texto;

            PdfSharp.Drawing.XSize sz = g.MeasureString(s, fnt);

            RectangleF recf = GetRectCell(col, row);
            recf = GetPaddingRect(recf);
            
            PdfSharp.Drawing.XRect recft = RectF2XRect(recf);
            if (sz.Width > recf.Width)
            {
                // Same proportional shrink, computed in double: size 12, a measured width of 240
                // and a 180-wide area give 9.
                double newsize = fnt.Size * (recf.Width / sz.Width );
                // The new font keeps the family name, style and PDF options of the original and
                // changes only the size.
                PdfSharp.Drawing.XFont newfnt =  new PdfSharp.Drawing.XFont(fnt.FontFamily.Name, newsize , fnt.Style, fnt.PdfOptions);
                    
                g.DrawString(s, newfnt , brsh, recft, sfmt);

                if (ResaltarDesbordeTexto)
                {
                    // Yellow overflow outline around the padded area, drawn only when
                    // ResaltarDesbordeTexto is set.
                    g.DrawRectangle( new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColor.FromName("Yellow"), 0.15f) , recf.X, recf.Y, recf.Width, recf.Height);
                }


                
            }
            else
            {
                g.DrawString(texto, fnt, brsh, recft, sfmt);
                
            }

        }
        /// <summary>
        /// DrawParagraph usa la celda indicada, descontando el padding
        /// </summary>
        /// <param name="texto"></param>       
        public void DrawParagraph(PdfSharp.Drawing.XGraphics g, string texto, int col, int row, PdfSharp.Drawing.XFont fnt, PdfSharp.Drawing.XBrush brsh, PdfSharp.Drawing.Layout.XParagraphAlignment paralignment) 
        {
            // XTextFormatter wraps the text inside the padded cell; it receives TopLeft as the
            // layout format and the caller's paralignment as the horizontal alignment.
            RectangleF f = GetRectCell(col, row);
            f = GetPaddingRect(f);

            PdfSharp.Drawing.Layout.XTextFormatter tx = new PdfSharp.Drawing.Layout.XTextFormatter(g);
            tx.Alignment = paralignment;
            tx.DrawString(texto, fnt, brsh, RectF2XRect(f) , PdfSharp.Drawing.XStringFormats.TopLeft);


        }
        public void DrawParagraph(PdfSharp.Drawing.XGraphics g, string texto, int col, int row,int ncols, int nrows, PdfSharp.Drawing.XFont fnt, PdfSharp.Drawing.XBrush brsh,  PdfSharp.Drawing.Layout.XParagraphAlignment paralignment) 
        {
            // Block variant: padding is applied around the whole block before the text is wrapped
            // into it.
            RectangleF f = GetRectCell(col, row, ncols, nrows);
            f = GetPaddingRect(f);
            PdfSharp.Drawing.Layout.XTextFormatter tx = new PdfSharp.Drawing.Layout.XTextFormatter(g);
            tx.Alignment = paralignment;
            tx.DrawString(texto, fnt, brsh, RectF2XRect(f), PdfSharp.Drawing.XStringFormats.TopLeft);
        }



        /// <summary>
        /// Dibuja las columnas usando lineas verticales de igual tamaño
        /// </summary>
        public void DrawVLines(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen p)
        {
            // One full-height PdfSharp line for each stored column offset, with the same lack of
            // range checks as the System.Drawing version.
            if (p == null)
                return ;

            float x;

            foreach (float f in _tabs)
            {
                x = _rc.X + f;

                PdfSharp.Drawing.XPoint top    = new PdfSharp.Drawing.XPoint(x, _rc.Y);
                PdfSharp.Drawing.XPoint bottom = new PdfSharp.Drawing.XPoint(x, _rc.Y + _rc.Height);
                g.DrawLine(p, top, bottom);
            }
        }
        
        /// <summary>
        /// One full-width PdfSharp line for each stored row offset.
        /// </summary>
        public void DrawHLines(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen p)
        {
            if (p == null)
                return ;

            float y;

            foreach (float f in _vtabs)
            {
                y = _rc.Y + f;

                PdfSharp.Drawing.XPoint left   = new PdfSharp.Drawing.XPoint(_rc.X, y);
                PdfSharp.Drawing.XPoint rigth = new PdfSharp.Drawing.XPoint(_rc.X + _rc.Width, y);

                g.DrawLine(p, left, rigth );
            }
        }

        /// <summary>
        /// Outlines a single cell in PdfSharp using the cell's float coordinates.
        /// </summary>
        public void DrawCell(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XPen pborde, int x, int y)
        {
            RectangleF f = GetRectCell(x, y);
            g.DrawRectangle(pborde, f.X, f.Y, f.Width, f.Height);
        }
        /// <summary>
        /// XGraphics.DrawRectangle with a brush fills rather than outlines, so this paints the
        /// whole grid rectangle.
        /// </summary>
        public void FillGrid(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XBrush brush)
        {
            g.DrawRectangle(brush, RectF2XRect(this._rc));
        }

        /// <summary>
        /// Fills one cell through the brush overload of DrawRectangle; an out-of-range index gives
        /// a zero-size area.
        /// </summary>
        public void FillCell(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XBrush brush, int x, int y)
        {
            RectangleF f = GetRectCell(x, y);
            g.DrawRectangle(brush, f.X, f.Y, f.Width, f.Height);
        }
        public void FillCell(PdfSharp.Drawing.XGraphics g, PdfSharp.Drawing.XBrush brush, int x, int y, int colunas, int filas)
        {
            RectangleF f = GetRectCell(x, y, colunas, filas);
            g.DrawRectangle(brush, f.X, f.Y, f.Width, f.Height);
        }
        #endregion PDFSHARP

        /// <summary>
        /// Widens the float rectangle to PdfSharp's double-based XRect with the same origin and
        /// size; it is used wherever a PdfSharp call takes a rectangle instead of four numbers.
        /// </summary>
        public static PdfSharp.Drawing.XRect RectF2XRect(RectangleF rect)
        {
            PdfSharp.Drawing.XRect ret = new PdfSharp.Drawing.XRect(rect.X,rect.Y,rect.Width,rect.Height);
            return ret;

                    
        }
    }
}
