/*
 * Stores a 2D point with a bulge value. Translate carries the bulge along, while DistanceTo and
 * ToPunto ignore it.
 */
using System;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Geometria
{
    /// <summary>
    /// Because this is a struct, a Vertice read from a List is a copy. Setting X, Y or Bulge on it
    /// leaves the list entry unchanged.
    /// </summary>
    [Serializable]
    public struct Vertice : IPunto
    {
        private double _x;       
        private double _y;        
        private double _bulge;

        public Vertice(double x, double y)
            : this(x, y, 0d)
        {            
        }

        public Vertice(double x, double y, double bulge)
        {
            this._x = x;
            this._y = y;
            this._bulge = bulge;

        }

        public double X
        {
            get { return _x; }
            set { _x = value; }
        }

        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }
        
        public double Bulge
        {
            get { return _bulge; }
            set { _bulge = value; }
        }

        public Vertice Translate(double dx, double dy)
        {
            return new Vertice(_x + dx, _y + dy, _bulge);
        }

        /// <summary>
        /// Straight-line distance on X and Y only: from (0,0) to (3,4) it is 5, whatever the bulge.
        /// </summary>
        public double DistanceTo(IPunto coord)
        {
            double cx = coord.X;
            double cy = coord.Y;

            return Math.Abs(Math.Sqrt(Math.Pow(cx - _x, 2d) +
                Math.Pow(cy - _y, 2d)));
        }

        public Punto ToPunto()
        {
            return new Punto(_x, _y);
        }
    }
}
