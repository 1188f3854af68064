using System;
using System.Collections.Generic;
using System.Drawing;

namespace BRIVINO.Catastro.Geometria
{
	/// <summary>
	/// Mas bien es un ViewPort.
	/// </summary>
	public class ViewBox
	{
		private int _width;
		private int _height;

        //origen del viewport
		private double _ox;
		private double _oy;

        //tamaño del mundo (metros)
		private double _mapWidth;
		private double _mapHeight;

        //resolucion del mundo
		private double _resolution;

        public double DPI = 120d; //puntos por pulgada

		/// <summary>
		/// Starts with a 1:1 view where one world unit equals one pixel.
		/// </summary>
		public ViewBox(int width, int height)
		{
			_width = width;
			_height = height;
			SetView(0d, 0d, (double)width, (double)height);
		}

        /// <summary>
        /// Fits the envelope inside the pixel area keeping aspect ratio: the tighter axis decides
        /// the resolution and the other axis grows. Example: 400x200 pixels and a 100x100 view
        /// gives resolution 0.5 and a 200x100 map, centered on the view. A zero-height view or
        /// pixel area divides by zero.
        /// </summary>
        private void _setView(Envelope view)
		{	
			double imgratio 
				= (double)_width/(double) _height;
			double vratio 
				= view.Width / view.Height;

			_resolution = (imgratio > vratio) 
				? view.Height / (double)_height 
				: view.Width / (double)_width;

			_mapWidth = ((double)_width) * _resolution;
			_mapHeight = ((double)_height) * _resolution;
            
			double[] center = view.GetCenter();

			_ox = center[0] - _mapWidth / 2d;
			_oy = center[1] - _mapHeight / 2d;
		}

		public void SetView(double xmin, double ymin, double xmax, double ymax)
		{
			Envelope env = new Envelope(xmin,ymin,xmax,ymax);
			_setView(env);
		}

        //importante: no es lo mismo ViewBox.SetView(Envelope) que al reves.
        public void SetView(Envelope extent)
		{
            _setView(extent);
		}

		public Envelope GetView()
		{
			return new Envelope(_ox, _oy, _ox + _mapWidth, _oy + _mapHeight);
		}

		public List<PointF> PointsToImage(List<IPunto> puntos)
		{
			List<PointF> pixels = new List<PointF>();
			foreach (IPunto pt in puntos)
			{
				PointF c = PointToImage(pt);				
				pixels.Add(c);
			}
			return pixels;
		}

        public PointF PointToImage(IPunto pt)
		{		
			float x = System.Convert.ToSingle((pt.X - _ox) / _resolution);
			// Screen Y grows downward while world Y grows upward, hence the flip against _height.
			float y = System.Convert.ToSingle(_height - (pt.Y - _oy) / _resolution);
			return new PointF(x, y);			
		}

        public PointF PointToImage(double x, double y)
        {
            Punto p = new Punto(x, y);
            return PointToImage(p);
        }

		/// <summary>
		/// Inverse of PointToImage, up to integer pixel rounding.
		/// </summary>
		public Punto CoordToWorld(int xPix, int yPix)
		{
			double x = _ox + (double)xPix * _resolution;
			double y = _oy + ((double)(_height - yPix)) * _resolution;
            return new Punto(x, y);
		}

		//resolucion: unidades del mundo entre pixeles
		public double Resolution
		{
			get { return _resolution; }
		}

		//escala: factor de escala respecto a extentAnterior
		public void Zoom(double zfactor)
		{
			// A zfactor above 1 shrinks the envelope and zooms in; zero gives an infinite factor.
			double ffactor = 1d / zfactor;
			Envelope newview = GetView();
			newview.ReSize(ffactor);
			SetView(newview);			
		}

        public void Zoom(double zfactor, double cx, double cy)
        {
            double ffactor = 1d / zfactor;
            Envelope newview = GetView();
            newview.ReSize(ffactor, cx, cy);
            SetView(newview);
        }

		public void PanTo(double cx, double cy)
		{
			Zoom(1d,cx,cy);
		}

		/// <summary>
		/// Builds the envelope from the pixel size so the aspect already matches and _setView keeps
		/// this exact resolution.
		/// </summary>
		public void ZoomToResolution(double resolution, 
			double cx, double cy)
		{
			if (resolution <= 0d)
				throw new Exception("La resolución debe ser mayor a 0");

			double width = resolution * (double)_width;
			double height = resolution * (double)_height;

			double hwidth = width / 2d;
			double hheight = height / 2d;

            double xmin = cx - hwidth;
            double ymin = cy - hheight;

            this.SetView(xmin, ymin, xmin + width, ymin + height);
        }

        /// <summary>
        /// Devuelve las coordenadas en el mundo del centro de esta vista
        /// </summary>
        /// <returns>Punto central [x,y]</returns>
        public double[] GetCenter()
        {
            return this.GetView().GetCenter();
        }

        /// <summary>
        /// Devuelve el valor de la escala.
        /// </summary>
        /// <returns>double escala</returns>
        public double GetScale()
        {
            //escala= resolucion * dpi * inchForMeter
            return _resolution * DPI / 0.0254d;
        }

        public void ZoomToScale(double escala)
        {
            double[] c = this.GetCenter();
            this.ZoomToScale(escala, c[0], c[1]);            
        }

        public void ZoomToScale(double escala, double cx, double cy)
        {
            if (escala <= 0d)
                throw new Exception("La escala debe ser mayor a 0");

            double res = escala * (0.0254d / DPI);
            this.ZoomToResolution(res, cx, cy);            
        }

        /// <summary>
        /// Devuelve el ancho del area de dibujo
        /// </summary>
		public int Width
		{
			get { return _width; }
		}
		/// <summary>
		/// Devuelve el alto del area de dibujo
		/// </summary>
		public int Height
		{
			get { return _height; }
		}

	}
}
