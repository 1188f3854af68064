/*
 * Builds a letter-size cadastral sheet as a PDF and supplies the shared drawing settings used by
 * the sheet renderers. CrearPDF takes one record through three stages on a single millimetre-based
 * page: a table of the first building material collection, a raster map image below that table,
 * and a vector map below the image. Each stage is placed from the rectangle the previous one
 * reports through an out parameter. Config's factory methods return new fonts, pens, string
 * formats and pen or hatch dictionaries keyed by line style, area type or horizontal-property
 * polygon type.
 */
using System.Collections.Generic;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using System.Drawing.Drawing2D;
using System.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp;

namespace RenlaRio
{
    public class FichaCatastral
    {
        /// <summary>
        /// Writes the sheet for predio to the path archivosalida; nothing is written until the
        /// final Save, so an exception in any drawing step produces no file. Because of the unit
        /// chosen for xgfx, every coordinate passed to it is in millimetres from the page's
        /// top-left corner.
        /// </summary>
        public static void CrearPDF(PredioCatastro predio, string archivosalida)
        {
            PdfDocument pdf_doc = new PdfDocument();
            PdfPage page1 = pdf_doc.AddPage();
            page1.Size = PageSize.Letter;
            page1.Orientation = PageOrientation.Portrait;
            XGraphics xgfx = XGraphics.FromPdfPage(page1, XGraphicsUnit.Millimeter);
            float x0 = 8;
            float y0 = 0;

            RectangleF prect = new RectangleF(x0, y0, 279, 210);
            
            //DRAW GRID TOP

            // Records without obra gruesa (Terreno, unidad PH) get the empty unifamiliar template,
            // as the sheets print for Terreno.
            var mc = predio.ObraGruesa.Count > 0 ? predio.ObraGruesa[0] : MaterialCollection.BuildMaterialesObraGruesa(TipoRegistroPredio.PropiedadUnifamiliar, predio.NumeroBloques)[0];
            // Columns are requested for at most the first five blocks: NumeroBloques = 7 gives
            // 0..4, 3 gives 0, 1, 2, and 0 leaves the list empty.
            var indexs = new List<int>();
            for (int i = 0; i < mc.NumeroBloques && i < 5; i++)
                indexs.Add(i);
            // GetXConfig sizes its fonts in world units via PtsToMM, which matches the millimetre
            // unit of xgfx.
            Config cfg_fc = Config.GetXConfig();
            Grid oGrd;
            // The table is anchored 10 mm from the top and left edges; oGrd receives the laid-out
            // grid, and its rectangle decides where the image goes.
            XDrawUtil.DibujarItemCollection(xgfx, mc, new PointF(10, 10), 5, indexs, cfg_fc,out oGrd);

            //DRAW  IMAGEN LOTE
            Bitmap img_template = new Bitmap(1200, 1200);
            img_template.SetResolution(22.54f, 22.54f);
            Graphics map_gfx = Graphics.FromImage(img_template);
            map_gfx.Clear(Color.AliceBlue);
            RectangleF rmapa1 = new RectangleF(0, 0, 1200, 1200);
            // The view is fitted to the bitmap's pixel size; the vector frame later needs its own
            // view for its millimetre size.
            var vb1 = DrawUtil.GetVistaMapa(predio, rmapa1.Size, true);

            DrawUtil.DibujarMapa(map_gfx, predio, rmapa1, vb1, false, false, SmoothingMode.AntiAlias, GraphicsUnit.Display);
            map_gfx.Dispose();

            // The image box starts 2 mm below the table's bottom-left corner. For example, a grid
            // rectangle at X 10 with Bottom 60 puts a 120 x 120 mm box at (10, 62).
            var p1 = new PointF(oGrd.Rectangle.X, oGrd.Rectangle.Bottom + 2);
            RectangleF img_area;
            // img_area returns the area the image actually occupies inside the box, and the next
            // frame is sized from it rather than from the requested 120 x 120.
            XDrawUtil.DibujarImagen(xgfx, img_template, new RectangleF(p1.X, p1.Y, 120, 120), true, out img_area);
            // The vector frame copies the image area's width and height and sits 2 mm below it. In
            // the example above, a full-size image puts the frame's top at Y 184.
            RectangleF prect_mapa = new RectangleF(img_area.X, img_area.Bottom + 2, img_area.Width, img_area.Height);
            xgfx.DrawRectangle(new XPen(XColors.Red, 0.25), XDrawUtil.RectF2XRect(prect_mapa));
            var vb2 = DrawUtil.GetVistaMapa(predio, prect_mapa.Size, true);
            XDrawUtil.DibujarMapa(xgfx, predio, prect_mapa, vb2, false, false, PdfSharp.Drawing.XSmoothingMode.Default, true);

            xgfx.Dispose();

            pdf_doc.Save(archivosalida);
        }
    }

    /// <summary>
    /// Holds drawing settings for table sheets. The static fields are default row heights, column
    /// widths, line widths and text heights in points, and the factory methods copy them into a new
    /// instance. These fields are not readonly, so changing one affects every Config built
    /// afterwards.
    /// </summary>
    public class Config 
    {
        public static float TBL_ALTURA_FILA = 3.1f;
        public static float TBL_ANCHO_DESC = 23f;
        public static float TBL_ANCHO_COLUMNAS = 5.4f;

        public static float LINEA_DELGADA = 0.13f;
        public static float LINEA_MEDIA = 0.18f;
        public static float LINEA_GRUESA = 0.25f;

        public static float ALTURA_TEXTO_DESC = 5.4f;
        public static float ALTURA_TEXTO_ENCAB = 5.5f;
        public static float ALTURA_TEXTO_DATO = 6.5f;

        public Font FuenteDato { get; set; }
        public Font FuenteDescrip { get; set; }
        public Font FenteEncabezado { get; set; }

        public Pen PlumaMediana { get; set; }
        public Pen PlumaDelgada { get; set; }
        public Pen PlumaGruesa { get; set; }

        public string FormatoDato { get; set; }
        public string SufijoEncab { get; set; }

        public TacharFilas TacharDatosNulos { get; set; }

        public float AlturaFilas { get; set; }
        public float AnchoColDesc { get; set; }
        public float AnchoColumnas { get; set; }
        /// <summary>
        /// Both factories store this as a hex string (#CDCDCD) rather than a Color, so it must be
        /// parsed before use.
        /// </summary>
        public string ColorRellenoEncab { get; set; }
        // INICIALIZANDO
        public static Config GetXConfig() 
        {
            Config cfg = new Config();
            cfg.FuenteDato = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(Config.ALTURA_TEXTO_DATO), GraphicsUnit.World);
            cfg.FuenteDescrip = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(Config.ALTURA_TEXTO_DESC), GraphicsUnit.World);
            cfg.FenteEncabezado = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(Config.ALTURA_TEXTO_ENCAB), GraphicsUnit.World);
            cfg.PlumaMediana = new Pen(Brushes.Black, Config.LINEA_MEDIA);
            cfg.PlumaDelgada = new Pen(Brushes.Black, Config.LINEA_DELGADA);
            cfg.PlumaGruesa = new Pen(Brushes.Black, Config.LINEA_GRUESA);
            cfg.FormatoDato = "G";
            cfg.TacharDatosNulos = TacharFilas.SIMPLE;
            cfg.AlturaFilas = Config.TBL_ALTURA_FILA;
            cfg.AnchoColDesc = Config.TBL_ANCHO_DESC;
            cfg.AnchoColumnas = Config.TBL_ANCHO_COLUMNAS;
            cfg.ColorRellenoEncab = "#CDCDCD";

            return cfg;
        }

        // INICIALIZANDO
        public static Config GetConfig()
        {
            Config cfg = new Config();
            cfg.FuenteDato = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(Config.ALTURA_TEXTO_DATO));
            cfg.FuenteDescrip = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(Config.ALTURA_TEXTO_DESC));
            cfg.FenteEncabezado = new Font(FontFamily.GenericSansSerif, Utility.PtsToMM(Config.ALTURA_TEXTO_ENCAB));
            cfg.PlumaMediana = new Pen(Brushes.Black, Config.LINEA_MEDIA);
            cfg.PlumaDelgada = new Pen(Brushes.Black, Config.LINEA_DELGADA);
            cfg.PlumaGruesa = new Pen(Brushes.Black, Config.LINEA_GRUESA);
            cfg.FormatoDato = "G";
            cfg.TacharDatosNulos = TacharFilas.SIMPLE;
            cfg.AlturaFilas = Config.TBL_ALTURA_FILA;
            cfg.AnchoColDesc = Config.TBL_ANCHO_DESC;
            cfg.AnchoColumnas = Config.TBL_ANCHO_COLUMNAS;
            cfg.ColorRellenoEncab = "#CDCDCD";
            return cfg;
        }

        public static StringFormat FmtCenter()
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            return sf;
        }

        /// <summary>
        /// Only vertical alignment is set; horizontal alignment keeps the StringFormat default of
        /// Near, which gives left-aligned, vertically centred text.
        /// </summary>
        public static StringFormat FmtLeft()
        {
            StringFormat sf1 = new StringFormat();
            sf1.LineAlignment = StringAlignment.Center;
            return sf1;
        }

        public static StringFormat FmtLeftTop()
        {
            StringFormat sf1 = new StringFormat();
            sf1.Alignment = StringAlignment.Near;
            sf1.LineAlignment = StringAlignment.Near;
            return sf1;
        }

        public static StringFormat FntRight()
        {
            StringFormat sf2 = new StringFormat();
            sf2.Alignment = StringAlignment.Far;
            sf2.LineAlignment = StringAlignment.Center;
            return sf2;    
        }

        /// <summary>
        /// Returns a new pen per map line style. With singrosor every width is 0.1; otherwise
        /// CONSTRUCCION, SUBSUELO and LOTE use 0.25, REFERENCIA 0.18 and VIAS 0.13. blancoynegro
        /// turns the red construction and subsoil pens and the blue lot pen black, after which only
        /// dash styles tell subsoil and roads apart.
        /// </summary>
        public static Dictionary<EstiloLineaMapa, Pen> GetEstilosLinea( bool singrosor, bool blancoynegro)
        {
            Dictionary<EstiloLineaMapa, Pen> plumas = new Dictionary<EstiloLineaMapa, Pen>();
            float grosor = singrosor ? 0.1f : 0.25f;
            Brush brocha_color = blancoynegro ? Brushes.Black : Brushes.Red;

            Pen p0 = new Pen(brocha_color, grosor);
            plumas.Add(EstiloLineaMapa.CONSTRUCCION, p0);

            Pen p1 = new Pen(brocha_color, grosor);
            p1.DashStyle = DashStyle.Dash;
            plumas.Add(EstiloLineaMapa.SUBSUELO, p1);

            Brush brocha_color0 = blancoynegro ? Brushes.Black : Brushes.Blue;
            Pen p2 = new Pen(brocha_color0, grosor);
            plumas.Add(EstiloLineaMapa.LOTE, p2);

            float grosor1 = singrosor ? 0.1f : 0.18f;
            Pen p3 = new Pen(Brushes.Black, grosor1);
            plumas.Add(EstiloLineaMapa.REFERENCIA, p3);

            float grosor2 = singrosor ? 0.1f : 0.13f;
            Pen p4 = new Pen(Brushes.Black, grosor2);
            p4.DashStyle = DashStyle.DashDot;
            plumas.Add(EstiloLineaMapa.VIAS, p4);

            return plumas;
        }

        /// <summary>
        /// The hatches draw DimGray lines over a transparent background so the map underneath stays
        /// visible. Only these six area types have an entry, and the Dictionary indexer throws for
        /// any other key.
        /// </summary>
        public static Dictionary<TipoAreaPredio, HatchBrush> GetRellenoAreas()
        {
            var Rellenos = new Dictionary<TipoAreaPredio, HatchBrush>
            {
                {TipoAreaPredio.OTRA,
                    new HatchBrush(HatchStyle.NarrowHorizontal, Color.DimGray, Color.Transparent)
                },
                {TipoAreaPredio.RESIDUAL,
                    new HatchBrush(HatchStyle.NarrowVertical, Color.DimGray, Color.Transparent)
                },
                {TipoAreaPredio.OCUPADA_POR_VECINO,
                    new HatchBrush(HatchStyle.LightUpwardDiagonal, Color.DimGray, Color.Transparent)
                },
                {TipoAreaPredio.EN_POSESION,
                    new HatchBrush(HatchStyle.Weave, Color.DimGray, Color.Transparent)
                },
                {TipoAreaPredio.PROPIEDAD_MUNICIPAL,
                    new HatchBrush(HatchStyle.Trellis, Color.DimGray, Color.Transparent)
                },
                {TipoAreaPredio.AREA_AFECTADA_TRAZO,
                    new HatchBrush(HatchStyle.ZigZag, Color.DimGray, Color.Transparent)
                },
            };
            return Rellenos;
        }

        /// <summary>
        /// Index 0 of each array serves the private polygons, 1 the common-private and 2 the common
        /// ones, shared by the AC_ and AD_ variants, so both variants of a kind get identical
        /// borders. For example, in colour with full widths AC_COMUN and AD_COMUN both get a
        /// DeepSkyBlue 0.35 pen, while singrosor drops every width to 0.13.
        /// </summary>
        public static Dictionary<TipoPoligonoPH, Pen> GetBordesPH(bool singrosor, bool blancoynegro)
        {
            Brush[] brochas;
            if(blancoynegro)
                brochas = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };
            else
                brochas = new Brush[] { Brushes.Red, Brushes.Red, Brushes.DeepSkyBlue};

            float[] grosor;
            if (singrosor)
                grosor = new float[] { 0.13f, 0.13f, 0.13f};
            else
                grosor = new float[] { 0.35f, 0.25f, 0.35f };

            var Bordes = new Dictionary<TipoPoligonoPH, Pen>
            {
                { TipoPoligonoPH.AC_PRIVADA,
                    new Pen(brochas[0], grosor[0])
                },
                { TipoPoligonoPH.AC_COMUNPRIVADA,
                    new Pen(brochas[1], grosor[1])
                },
                { TipoPoligonoPH.AC_COMUN,
                    new Pen(brochas[2], grosor[2])
                },
                { TipoPoligonoPH.AD_PRIVADA,
                    new Pen(brochas[0], grosor[0])
                },
                { TipoPoligonoPH.AD_COMUNPRIVADA,
                    new Pen(brochas[1], grosor[1])
                },
                { TipoPoligonoPH.AD_COMUN,
                    new Pen(brochas[2], grosor[2])
                },

            };
            return Bordes;

        }

        /// <summary>
        /// AC_ and AD_ variants share a colour index but use different hatch styles, so the pattern
        /// is what tells them apart. In black-and-white mode every fill is DimGray.
        /// </summary>
        public static Dictionary<TipoPoligonoPH, HatchBrush> GetRellenosPH(bool blancoynegro)
        {
            Color[] colores;
            if (blancoynegro)
                colores = new Color[] { Color.DimGray, Color.DimGray, Color.DimGray };
            else
                colores = new Color[] { Color.Red ,Color.DimGray, Color.DeepSkyBlue };

            var Rellenos = new Dictionary<TipoPoligonoPH, HatchBrush>
            {
                { TipoPoligonoPH.AC_PRIVADA,
                    new HatchBrush(HatchStyle.DiagonalCross, colores[0], Color.Transparent)
                },
                { TipoPoligonoPH.AC_COMUNPRIVADA,
                    new HatchBrush(HatchStyle.SmallGrid, colores[1], Color.Transparent)
                },
                { TipoPoligonoPH.AC_COMUN,
                    new HatchBrush(HatchStyle.LightVertical, colores[2], Color.Transparent)
                },
                { TipoPoligonoPH.AD_PRIVADA,
                    new HatchBrush(HatchStyle.NarrowHorizontal, colores[0], Color.Transparent)
                },
                { TipoPoligonoPH.AD_COMUNPRIVADA,
                    new HatchBrush(HatchStyle.LightDownwardDiagonal, colores[1], Color.Transparent)
                },
                { TipoPoligonoPH.AD_COMUN,
                    new HatchBrush(HatchStyle.ZigZag, colores[2], Color.Transparent)
                },

            };

            return Rellenos;

        }
    }
}
