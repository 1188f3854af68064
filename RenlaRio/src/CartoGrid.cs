/*
 * Draws a cartographic coordinate grid over a ViewBox. The static helpers pick a grid spacing,
 * either from a pixel length or from a number of divisions of the view, and snap it to a fixed
 * table of round values. DrawGrid then places full lines or tick crosses at each multiple of that
 * spacing inside the view, with coordinate labels on all four image edges. ImageGrid wraps
 * DrawGrid to render onto a new transparent bitmap of the view's size. Map coordinates reach
 * pixels only through vb.PointToImage, and the visible extent comes from vb.GetView.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using BRIVINO.Catastro.Geometria;

namespace BRIVINO.Catastro.Controles
{
    public class CartoGrid
    {
        public CartoGrid()
        {
        }

        /// <summary>
        /// Converts a pixel length to map units by multiplying by vb.Resolution, then snaps it. For
        /// example, 100 px at resolution 3 gives 300, which lies between 250 and 500, so 500 is
        /// returned.
        /// </summary>
        public static double GridSpaceFromImageLength(ViewBox vb, int iLength)
        {
            return NormalizarGridSpace(iLength * vb.Resolution);
        }

        public static double GridSpaceFromDivide(ViewBox vb, int divisiones)
        {
            Envelope envV = vb.GetView();
            // The shorter side of the view decides the raw length, and that length is then
            // snapped.
            double iLength = Math.Min(envV.Width / divisiones, envV.Height / divisiones);
            return NormalizarGridSpace(iLength);
        }

        /// <summary>
        /// Searches the table from the largest interval downward and returns the upper bound of the
        /// first interval that contains longitud; 37 falls in [25, 50] and gives 50. Because the
        /// search runs top-down, a value equal to a table entry matches the interval above it
        /// first, so 50 gives 100. Values below 1 or above 10000000 match no interval, the loop
        /// ends at index 0, and 1 is returned.
        /// </summary>
        public static double NormalizarGridSpace(double longitud)
        {
            int[] escala = new int[] { 1, 2, 5, 10, 20, 25, 50, 100, 150, 200, 250, 500, 750, 1000, 1500, 2000, 2500, 5000
                , 10000, 20000, 25000, 50000, 100000, 200000, 500000, 1000000, 2000000, 10000000 };
            int indice = escala.Length - 1;
            while (indice > 0)
            {
                int iGS = escala[indice];
                int iGS2 = escala[indice - 1];
                if (longitud <= iGS && longitud >= iGS2)
                    break;
                indice--;
            }
            return escala[indice];
        }

        /// <summary>
        /// The caller receives the bitmap and is responsible for disposing it. Only the Graphics
        /// used for drawing is disposed here.
        /// </summary>
        public static Bitmap ImageGrid(ViewBox vb, double espaciado, Font fnt, Brush fondo, bool textoalineado,bool soloticks)
        {
            Bitmap img = new Bitmap(vb.Width, vb.Height);
            Graphics g = Graphics.FromImage(img);
            g.Clear(Color.Transparent);
            DrawGrid(g, vb, espaciado, fnt, fondo, textoalineado, soloticks);
            g.Dispose();
            return img;
        }

        public static void DrawGrid(Graphics g, ViewBox vb, double espaciado, Font fnt, Brush fondo, bool textoalineado,bool soloticks)
        {
            // Labels get a border rectangle by default.
            DrawGrid(g, vb, espaciado, fnt, fondo, textoalineado, soloticks, true);
        }

        public static void DrawGrid(Graphics g, ViewBox vb, double espaciado, Font fnt, Brush fondo, bool textoalineado, bool soloticks,
            bool addbordertext)
        {
            // With a zero or negative spacing the collection loops below would never advance, so
            // nothing is drawn.
            if (espaciado <= 0)
                return;
            Envelope envV = vb.GetView();
            SizeF size;
            RectangleF rect;
            string cadena;
            const string pformato = "#,##0";

            Pen p = new Pen(Brushes.DimGray, 0.25f);
            float x, y, x2, y2;

            List<double> ListX = new List<double>();
            // For a positive Left, this yields the first multiple of espaciado at or right of
            // Left: with Left 1030 and spacing 100, 1030 % 100 is 30, giving 1030 - 30 + 100 =
            // 1100. An exact multiple is kept as it is.
            double xe = ((envV.Left % espaciado) == 0) ? envV.Left : envV.Left - envV.Left % espaciado + espaciado;
            while (xe <= envV.Right)
            {
                ListX.Add(xe);
                xe += espaciado;
            }

            List<double> ListY = new List<double>();
            // Same stepping in Y, from Bottom up to Top.
            double ye = ((envV.Bottom % espaciado) == 0) ? envV.Bottom : envV.Bottom - envV.Bottom % espaciado + espaciado;
            while (ye <= envV.Top)
            {
                ListY.Add(ye);
                ye += espaciado;
            }

            // Tick mode draws a 24-pixel cross at each grid intersection instead of full lines.
            if (soloticks)
            {
                foreach (double t in ListX)
                {
                    foreach (double a in ListY)
                    {
                        PointF point = vb.PointToImage(t, a);
                        x = point.X;
                        y = point.Y;
                        g.DrawLine(p, x, y - 12, x, y + 12);
                        g.DrawLine(p, x - 12, y, x + 12, y);

                    }
                }
            }
            else
            {
                //dibujo de lineas verticales
                foreach (double t in ListX)
                {
                    cadena = t.ToString(pformato);
                    size = g.MeasureString(cadena, fnt);
                    x = vb.PointToImage(t, 0).X;

                    // Lines stop short of both edges by the space a label takes across that edge.
                    // That is the label width when X labels are rotated and its height when they
                    // are horizontal, so lines do not run under the labels.
                    float offset = textoalineado ? size.Width : size.Height;
                    y = 0 + offset;
                    y2 = vb.Height - offset;

                    g.DrawLine(p, x, y, x, y2);
                }

                //dibujo de lineas horizontales
                foreach (double t in ListY)
                {
                    cadena = t.ToString(pformato);
                    size = g.MeasureString(cadena, fnt);
                    // Y labels are horizontal when textoalineado is set, so the width is the inset
                    // here; otherwise the height is.
                    float offset = textoalineado ? size.Width : size.Height;
                    y = vb.PointToImage(0, t).Y;
                    x = 0 + offset;
                    x2 = vb.Width - offset;
                    g.DrawLine(p, x, y, x2, y);
                }
            }

            //etiquetas de X, margen inferior y superior
            foreach (double t in ListX)
            {
                // Labels are drawn after the lines so that the optional fondo fill covers the line
                // beneath each label.
                cadena = t.ToString(pformato);
                size = g.MeasureString(cadena, fnt);
                x2 = x = vb.PointToImage(t, 0).X;
                y = 0;
                y2 = vb.Height;
                rect = new RectangleF(0, 0, size.Width, size.Height);
                if (textoalineado)
                {
                    // After the -90 degree rotation the label's local x runs up the screen and its
                    // local y runs to the right. The rectangle therefore spans size.Width upward
                    // from the bottom edge and is centred on the line across its size.Height.
                    g.TranslateTransform(x - size.Height * .5f, y2);
                    g.RotateTransform(-90);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    // ResetTransform returns to identity, which also discards any transform the
                    // caller had set on g.
                    g.ResetTransform();

                    // Translating down by size.Width makes the rotated label end exactly at the
                    // top edge.
                    g.TranslateTransform(x2 - size.Height * .5f, y + size.Width);
                    g.RotateTransform(-90);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    g.ResetTransform();
                }
                else
                {
                    // Horizontal labels are centred on x, one resting on the bottom edge and one
                    // at the top edge.
                    g.TranslateTransform(x - size.Width * .5f, y2 - size.Height);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    g.ResetTransform();

                    g.TranslateTransform(x2 - size.Width * .5f, y);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    g.ResetTransform();
                }
            }
            //etiquetas de Y, margen izquierdo y derecho
            foreach (double t in ListY)
            {
                cadena = t.ToString(pformato);
                size = g.MeasureString(cadena, fnt);
                y2 = y = vb.PointToImage(0, t).Y;
                x = 0;
                x2 = vb.Width;
                rect = new RectangleF(0, 0, size.Width, size.Height);
                if (textoalineado)
                {
                    // Horizontal labels are centred vertically on the line, one at the left edge
                    // and one inset by their width at the right edge.
                    g.TranslateTransform(x, y - size.Height * .5f);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    g.ResetTransform();

                    g.TranslateTransform(x2 - size.Width, y2 - size.Height * .5f);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    g.ResetTransform();
                }
                else
                {
                    // Shifting down by half the width and then rotating -90 centres the
                    // upward-running text on y, taking size.Height of depth from the left edge.
                    g.TranslateTransform(x, y + size.Width * .5f);
                    g.RotateTransform(-90);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    g.ResetTransform();


                    // Moving in by size.Height keeps the rotated label inside the right edge.
                    g.TranslateTransform(x2 - size.Height, y2 + size.Width * .5f);
                    g.RotateTransform(-90);
                    if (fondo != null) g.FillRectangle(fondo, rect);
                    if (addbordertext) g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(cadena, fnt, Brushes.Black, rect);
                    g.ResetTransform();
                }
            }
        }
    }
}
