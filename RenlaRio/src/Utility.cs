using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace RenlaRio
{
    /// <summary>
    /// Funciones complementarias
    /// </summary>
    public sealed class Utility
    {
        //Utilizado siempre en el programa
        public static System.Globalization.NumberFormatInfo NFI = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// Convierte un enumerado en un IEnumerable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> EnumToList<T>()
        {
            // Returns every value of enum T in the order Enum.GetValues gives them.
            Type enumType = typeof(T);

            // Can't use generic type constraints on value types,
            // so have to do check like this
            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T debe ser de tipo System.Enum");

            // Throws ArgumentException when T is not an enum, before any values are read.
            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            // Each value is read as an int, then parsed back into T by its numeric text.
            foreach (int val in enumValArray)
            {
                enumValList.Add((T)Enum.Parse(enumType, val.ToString()));
            }

            return enumValList;
        }


        /// <summary>
        /// Obtiene la description de un enumerado
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String GetEnumDescription(Enum value)
        {
            // Returns the Description attribute text when there is one, otherwise the member name.
            // A value with no named field, such as a combined or undefined value, gives an empty
            // string.
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi == null) return String.Empty;

            System.ComponentModel.DescriptionAttribute[] attributes =
                (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(
                typeof(System.ComponentModel.DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }


        /// <summary>
        /// Rellena un numero con ceros hasta la longitud especificada
        /// </summary>
        /// <param name="numero"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string FillCeros(int numero,int length)
        {
            // Left-pads with '0'. For example, (7, 3) gives "007". Text already at the length or
            // longer is returned as is, never truncated.
            string texto = numero.ToString();
            return FillCeros(texto, length);
        }

        /// <summary>
        /// Rellena un texto con ceros hasta la longitida especificada
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string FillCeros(string txt, int length)
        {
            var _txt = txt;
            while (_txt.Length < length) _txt = "0" + _txt;
            return _txt;
        }


        /// <summary>
        /// Dado un textos que representan una fecha, retorna NULL si no es una fecha
        /// caso contratio la convierte a la forma especificada
        /// </summary>
        /// <param name="textofecha"></param>
        /// <returns></returns>
        public static string ValidarTextoFecha(string textofecha, string formato)
        {
            // Parses with es-BO date formats, so day/month order follows that culture rather than
            // the current one.
            System.Globalization.CultureInfo _f = new System.Globalization.CultureInfo("es-BO") ;
            System.Globalization.DateTimeFormatInfo _ff = _f.DateTimeFormat;
            System.Globalization.DateTimeStyles _fs = System.Globalization.DateTimeStyles.None;
            DateTime Fecha;

            // Returns null for unparsable text. Otherwise returns the date re-formatted with the
            // given pattern.
            if(DateTime.TryParse(textofecha,_ff,_fs, out Fecha))
            {
                return Fecha.ToString(formato);
            }else
                return null;
        }


        /// <summary>
        /// Convierte un texto en una fecha
        /// </summary>
        /// <param name="textofecha">Texto de la fecha</param>
        /// <returns>Fecha con el texto transformado</returns>
        public static DateTime TextoAFecha(string textofecha)
        {
            System.Globalization.CultureInfo _f = new System.Globalization.CultureInfo("es-BO");
            System.Globalization.DateTimeFormatInfo _ff = _f.DateTimeFormat;
            System.Globalization.DateTimeStyles _fs = System.Globalization.DateTimeStyles.None;
            DateTime Fecha;

            // The parse result is ignored. On failure Fecha stays DateTime.MinValue, which is what
            // the caller receives.
            DateTime.TryParse(textofecha, _ff, _fs, out Fecha);

            return Fecha;
        }


        /// <summary>
        /// Convierte de Centesimas de pulgada a milimeters
        /// Para: rectangulos
        /// </summary>
        /// <param name="centpulg"></param>
        /// <returns></returns>
        public static float CPToMilimeter(float centpulg)
        {
            // 1 inch = 25.4 mm, so hundredths of an inch times 0.254. For example, 100 gives 25.4
            // mm.
            return ((centpulg * 25.4f) / 100);
        }

        /// <summary>
        /// Convierte milimetros a centesimas de pulgada
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static float MilimeterToCP(float mm)
        {
            // Inverse of CPToMilimeter. For example, 25.4 mm gives 100.
            return ((100 * mm) / 25.4f);
        }

        //Convierte un rectangulo en centesimas de pulgada, a rectangulo en milimetros
        //Para: rectangulos
        public static RectangleF CP2MMRect(RectangleF rec)
        {
            // Each of position and size is converted on its own. The result is in millimetres.
            float x = Utility.CPToMilimeter(rec.X);
            float y = Utility.CPToMilimeter(rec.Y);
            float width = Utility.CPToMilimeter(rec.Width);
            float height = Utility.CPToMilimeter(rec.Height);
            return new RectangleF(x, y, width, height);

        }

        /// <summary>
        /// Integer overload. Same conversion, and the float result keeps the fractional
        /// millimetres.
        /// </summary>
        public static RectangleF CP2MMRect(Rectangle rec)
        {
            float x = Utility.CPToMilimeter(rec.X);
            float y = Utility.CPToMilimeter(rec.Y);
            float width = Utility.CPToMilimeter(rec.Width);
            float height = Utility.CPToMilimeter(rec.Height);
            return new RectangleF(x, y, width, height);

        }

        /// <summary>
        /// Convierte un tamaño en milimetros a pixeles, en base a la resolucion dada
        /// </summary>
        /// <param name="dpi">Dots Per inch = 72 , 150 , 300 ...</param>
        /// <param name="width_mm">width in mm</param>
        /// <param name="height_mm">height in mm</param>
        /// <returns>Size in Pixels</returns>
        public static Size CalcPixelSize(int dpi, float width_mm, float height_mm)
        {
            //Calculando las dimensiones para Imagen
            //Diponemos de widtj,heignt en MM
            //width en milimetros * (150 pixels en 1 pulgada /25.4 mm en 1 pulgada) = pixeles
            int pWidth = (int)Math.Round((width_mm / 25.4 * dpi));
            // Rounded to the nearest pixel. For example, 215.9 mm at 150 dpi gives 1275 px.
            int pHeight = (int)Math.Round((height_mm / 25.4 * dpi));

            return new Size(pWidth, pHeight);
        }


        public static System.Drawing.Color FromHTML(string clr)
        {
            // Accepts the formats ColorTranslator.FromHtml takes, such as "#RRGGBB" or named
            // colours. Invalid text throws.
            return System.Drawing.ColorTranslator.FromHtml(clr);
        }

        /// <summary>
        /// Returns a new bitmap and leaves the original untouched. The caller owns and must dispose
        /// the result.
        /// </summary>
        public static Bitmap MakeGrayscale3(Bitmap original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);
            //get a graphics object from the new image
            Graphics g = Graphics.FromImage(newBitmap);
            //create the grayscale ColorMatrix
            ColorMatrix colorMatrix = new ColorMatrix(
               new float[][]
                  {
                   new float[] { .3f, .3f, .3f, 0, 0},
                   new float[] { .59f, .59f, .59f, 0, 0},
                   new float[] { .11f, .11f, .11f, 0, 0},
                   new float[] {0, 0, 0, 1, 0},
                   new float[] { 0, 0, 0, 0, 1}
                  });

            //create some image attributes
            ImageAttributes attributes = new ImageAttributes();
            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);

            //draw the original image on the new image
            //using the grayscale color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
               0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //dispose the Graphics object
            attributes.Dispose();
            // Graphics and attributes are released. The returned bitmap is not.
            g.Dispose();
            return newBitmap;
        }

        /// <summary>
        /// Adds Value/255 to each colour channel through the matrix translation row. For example,
        /// 51 adds 0.2, a fifth of full intensity. Negative values darken. Results are clamped by
        /// GDI+.
        /// </summary>
        public static Bitmap AdjustBrightness(Bitmap bm, int Value)
        {
            // https://stackoverflow.com/questions/5427980/changing-color-brightness-without-altering-the-image-view/13791909

            float v = ((float)Value) / 255;
            // New bitmap of the same size. The caller owns it, and bm is not changed.
            Bitmap Bmap = new Bitmap(bm.Width, bm.Height);
            Graphics gp = Graphics.FromImage(Bmap);
            float[][] matrixItems ={ 
      new float[] {1, 0, 0, 0, 0},
      new float[] {0, 1, 0, 0, 0},
      new float[] {0, 0, 1, 0, 0},
      new float[] {0, 0, 0, 1, 0},
      new float[] {v, v, v, 0, 1}};

            ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
            ImageAttributes imgAttributes = new ImageAttributes();
            imgAttributes.SetColorMatrix(colorMatrix);
            gp.DrawImage(bm, new Rectangle(0, 0, bm.Width, bm.Height), 0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel, imgAttributes);
            imgAttributes.Dispose();
            gp.Dispose();
            return Bmap;
        }

        /// <summary>
        /// Convierte una imagen a un array de bytes
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static Byte[] ImageToBytes(Image img)
        {
            // Always encoded as PNG, whatever the source format.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            Byte[] ba = ms.ToArray();
            ms.Close();
            return ba;
        }


        /// <summary>
        /// Dibuja un texto de multiples lineas, con un fondo del color indicado en bgClr
        /// </summary>
        /// <param name="g"></param>
        /// <param name="origen"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        /// <param name="bgClr"></param>
        /// <param name="rect"></param>
        /// <param name="messages"></param>
        public static void DrawMessageOutline(Graphics g
            ,PointF origen
            ,Font fnt
            ,Color clr
            ,Color bgClr
            ,out RectangleF rect
            ,params string[] messages)
        {
            
            float x = origen.X;
            float y = origen.Y;
            float mx = 0;
            float my = 0;
            SizeF size;
            RectangleF r;
           
            // Converts the font size from points to the device's vertical pixel size, which
            // GraphicsPath.AddString expects.
            float emSize = g.DpiY * fnt.SizeInPoints / 72;
            // Each line is first outlined with a 2.5-wide stroke in bgClr, then filled with clr.
            // The background colour forms a halo around the text.
            Pen pen = new Pen(bgClr, 2.5f);
            Brush brush = new SolidBrush(clr);
            foreach (string message in messages)
            {
                size = g.MeasureString(message, fnt);
                r = new RectangleF(x, y, size.Width, size.Height);
                GraphicsPath path = new GraphicsPath();
                path.AddString(message, fnt.FontFamily, (int)fnt.Style, emSize, r, StringFormat.GenericTypographic);
                g.DrawPath(pen, path);
                g.FillPath(brush, path);
                mx = Math.Max(mx, size.Width);
                // Lines are stacked downward by their measured height. mx keeps the widest line.
                my = Math.Max(my, y + size.Height);
                y += size.Height;
                
            }
            rect = new RectangleF(x, origen.Y, mx, y - origen.Y);
        }

        #region ACCOLORINDEX
        /// <summary>
        /// Lazily built lookup of 256 rows of R, G, B values, indexed by colour index.
        /// </summary>
        public static int[,] AcColorIndex = null;
        /// <summary>
        /// Setea los valores de color en base a el index del color en autocad
        /// si el indice es correcto (>0) y (<256) entonces retorna <c>true</c> con los
        /// valores definidos en los parametros out
        /// </summary>
        /// <param name="accindex">Autocad Color Index Number</param>
        /// <param name="r">valor del Color R</param>
        /// <param name="g">valor del color G</param>
        /// <param name="b">valor del color B</param>
        /// <returns>True si el valr de los color fue seteado</returns>
        public static bool RGBValuesFromColorIndex(int accindex, out int r, out int g, out int b)
        {
            //https://forums.autodesk.com/t5/lisp-visual-lisp-and-vba/list-of-color-index-values/td-p/564188
            r = g = b = 0;
            // The table is built on the first call only, then reused by later calls.
            if (AcColorIndex == null)
            {
                AcColorIndex = new int[256, 3]{{0,0,0}, //x000
                                              {255,0,0}, //x001
                                              {255,255,0}, //x002
                                              {0,255,0}, //x003
                                              {0,255,255}, //x004
                                              {0,0,255}, //x005
                                              {255,0,255}, //x006
                                              {255,255,255}, //x007
                                              {65,65,65}, //x008
                                              {128,128,128}, //x009
                                              {255,0,0}, //x010
                                              {255,170,170}, //x011
                                              {189,0,0}, //x012
                                              {189,126,126}, //x013
                                              {129,0,0}, //x014
                                              {129,86,86}, //x015
                                              {104,0,0}, //x016
                                              {104,69,69}, //x017
                                              {79,0,0}, //x018
                                              {79,53,53}, //x019
                                              {255,63,0}, //x020
                                              {255,191,170}, //x021
                                              {189,46,0}, //x022
                                              {189,141,126}, //x023
                                              {129,31,0}, //x024
                                              {129,96,86}, //x025
                                              {104,25,0}, //x026
                                              {104,78,69}, //x027
                                              {79,19,0}, //x028
                                              {79,59,53}, //x029
                                              {255,127,0}, //x030
                                              {255,212,170}, //x031
                                              {189,94,0}, //x032
                                              {189,157,126}, //x033
                                              {129,64,0}, //x034
                                              {129,107,86}, //x035
                                              {104,52,0}, //x036
                                              {104,86,69}, //x037
                                              {79,39,0}, //x038
                                              {79,66,53}, //x039
                                              {255,191,0}, //x040
                                              {255,234,170}, //x041
                                              {189,141,0}, //x042
                                              {189,173,126}, //x043
                                              {129,96,0}, //x044
                                              {129,118,86}, //x045
                                              {104,78,0}, //x046
                                              {104,95,69}, //x047
                                              {79,59,0}, //x048
                                              {79,73,53}, //x049
                                              {255,255,0}, //x050
                                              {255,255,170}, //x051
                                              {189,189,0}, //x052
                                              {189,189,126}, //x053
                                              {129,129,0}, //x054
                                              {129,129,86}, //x055
                                              {104,104,0}, //x056
                                              {104,104,69}, //x057
                                              {79,79,0}, //x058
                                              {79,79,53}, //x059
                                              {191,255,0}, //x060
                                              {234,255,170}, //x061
                                              {141,189,0}, //x062
                                              {173,189,126}, //x063
                                              {96,129,0}, //x064
                                              {118,129,86}, //x065
                                              {78,104,0}, //x066
                                              {95,104,69}, //x067
                                              {59,79,0}, //x068
                                              {73,79,53}, //x069
                                              {127,255,0}, //x070
                                              {212,255,170}, //x071
                                              {94,189,0}, //x072
                                              {157,189,126}, //x073
                                              {64,129,0}, //x074
                                              {107,129,86}, //x075
                                              {52,104,0}, //x076
                                              {86,104,69}, //x077
                                              {39,79,0}, //x078
                                              {66,79,53}, //x079
                                              {63,255,0}, //x080
                                              {191,255,170}, //x081
                                              {46,189,0}, //x082
                                              {141,189,126}, //x083
                                              {31,129,0}, //x084
                                              {96,129,86}, //x085
                                              {25,104,0}, //x086
                                              {78,104,69}, //x087
                                              {19,79,0}, //x088
                                              {59,79,53}, //x089
                                              {0,255,0}, //x090
                                              {170,255,170}, //x091
                                              {0,189,0}, //x092
                                              {126,189,126}, //x093
                                              {0,129,0}, //x094
                                              {86,129,86}, //x095
                                              {0,104,0}, //x096
                                              {69,104,69}, //x097
                                              {0,79,0}, //x098
                                              {53,79,53}, //x099
                                              {0,255,63}, //x100
                                              {170,255,191}, //x101
                                              {0,189,46}, //x102
                                              {126,189,141}, //x103
                                              {0,129,31}, //x104
                                              {86,129,96}, //x105
                                              {0,104,25}, //x106
                                              {69,104,78}, //x107
                                              {0,79,19}, //x108
                                              {53,79,59}, //x109
                                              {0,255,127}, //x110
                                              {170,255,212}, //x111
                                              {0,189,94}, //x112
                                              {126,189,157}, //x113
                                              {0,129,64}, //x114
                                              {86,129,107}, //x115
                                              {0,104,52}, //x116
                                              {69,104,86}, //x117
                                              {0,79,39}, //x118
                                              {53,79,66}, //x119
                                              {0,255,191}, //x120
                                              {170,255,234}, //x121
                                              {0,189,141}, //x122
                                              {126,189,173}, //x123
                                              {0,129,96}, //x124
                                              {86,129,118}, //x125
                                              {0,104,78}, //x126
                                              {69,104,95}, //x127
                                              {0,79,59}, //x128
                                              {53,79,73}, //x129
                                              {0,255,255}, //x130
                                              {170,255,255}, //x131
                                              {0,189,189}, //x132
                                              {126,189,189}, //x133
                                              {0,129,129}, //x134
                                              {86,129,129}, //x135
                                              {0,104,104}, //x136
                                              {69,104,104}, //x137
                                              {0,79,79}, //x138
                                              {53,79,79}, //x139
                                              {0,191,255}, //x140
                                              {170,234,255}, //x141
                                              {0,141,189}, //x142
                                              {126,173,189}, //x143
                                              {0,96,129}, //x144
                                              {86,118,129}, //x145
                                              {0,78,104}, //x146
                                              {69,95,104}, //x147
                                              {0,59,79}, //x148
                                              {53,73,79}, //x149
                                              {0,127,255}, //x150
                                              {170,212,255}, //x151
                                              {0,94,189}, //x152
                                              {126,157,189}, //x153
                                              {0,64,129}, //x154
                                              {86,107,129}, //x155
                                              {0,52,104}, //x156
                                              {69,86,104}, //x157
                                              {0,39,79}, //x158
                                              {53,66,79}, //x159
                                              {0,63,255}, //x160
                                              {170,191,255}, //x161
                                              {0,46,189}, //x162
                                              {126,141,189}, //x163
                                              {0,31,129}, //x164
                                              {86,96,129}, //x165
                                              {0,25,104}, //x166
                                              {69,78,104}, //x167
                                              {0,19,79}, //x168
                                              {53,59,79}, //x169
                                              {0,0,255}, //x170
                                              {170,170,255}, //x171
                                              {0,0,189}, //x172
                                              {126,126,189}, //x173
                                              {0,0,129}, //x174
                                              {86,86,129}, //x175
                                              {0,0,104}, //x176
                                              {69,69,104}, //x177
                                              {0,0,79}, //x178
                                              {53,53,79}, //x179
                                              {63,0,255}, //x180
                                              {191,170,255}, //x181
                                              {46,0,189}, //x182
                                              {141,126,189}, //x183
                                              {31,0,129}, //x184
                                              {96,86,129}, //x185
                                              {25,0,104}, //x186
                                              {78,69,104}, //x187
                                              {19,0,79}, //x188
                                              {59,53,79}, //x189
                                              {127,0,255}, //x190
                                              {212,170,255}, //x191
                                              {94,0,189}, //x192
                                              {157,126,189}, //x193
                                              {64,0,129}, //x194
                                              {107,86,129}, //x195
                                              {52,0,104}, //x196
                                              {86,69,104}, //x197
                                              {39,0,79}, //x198
                                              {66,53,79}, //x199
                                              {191,0,255}, //x200
                                              {234,170,255}, //x201
                                              {141,0,189}, //x202
                                              {173,126,189}, //x203
                                              {96,0,129}, //x204
                                              {118,86,129}, //x205
                                              {78,0,104}, //x206
                                              {95,69,104}, //x207
                                              {59,0,79}, //x208
                                              {73,53,79}, //x209
                                              {255,0,255}, //x210
                                              {255,170,255}, //x211
                                              {189,0,189}, //x212
                                              {189,126,189}, //x213
                                              {129,0,129}, //x214
                                              {129,86,129}, //x215
                                              {104,0,104}, //x216
                                              {104,69,104}, //x217
                                              {79,0,79}, //x218
                                              {79,53,79}, //x219
                                              {255,0,191}, //x220
                                              {255,170,234}, //x221
                                              {189,0,141}, //x222
                                              {189,126,173}, //x223
                                              {129,0,96}, //x224
                                              {129,86,118}, //x225
                                              {104,0,78}, //x226
                                              {104,69,95}, //x227
                                              {79,0,59}, //x228
                                              {79,53,73}, //x229
                                              {255,0,127}, //x230
                                              {255,170,212}, //x231
                                              {189,0,94}, //x232
                                              {189,126,157}, //x233
                                              {129,0,64}, //x234
                                              {129,86,107}, //x235
                                              {104,0,52}, //x236
                                              {104,69,86}, //x237
                                              {79,0,39}, //x238
                                              {79,53,66}, //x239
                                              {255,0,63}, //x240
                                              {255,170,191}, //x241
                                              {189,0,46}, //x242
                                              {189,126,141}, //x243
                                              {129,0,31}, //x244
                                              {129,86,96}, //x245
                                              {104,0,25}, //x246
                                              {104,69,78}, //x247
                                              {79,0,19}, //x248
                                              {79,53,59}, //x249
                                              {51,51,51}, //x250
                                              {80,80,80}, //x251
                                              {105,105,105}, //x252
                                              {130,130,130}, //x253
                                              {190,190,190}, //x254
                                              {255,255,255}//x255
                                              };
            }
            // Only indexes 1 to 255 are accepted. Index 0 and anything out of range return false,
            // with r, g and b left at 0.
            if (accindex > 0 && accindex < 256)
            {
                r = AcColorIndex[accindex, 0];
                g = AcColorIndex[accindex, 1];
                b = AcColorIndex[accindex, 2];
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Obtiene un color en base a la propiedad AcadColorIndex
        /// </summary>
        /// <param name="acindex"></param>
        /// <returns></returns>
        public static Color GetColorByAcIndex(int acindex)
        {
            int r, g, b;
            if (RGBValuesFromColorIndex(acindex, out r, out g, out b))
            {
                // Index 1 to 255 gives the table colour. Anything else, including 0, gives black.
                return Color.FromArgb(r, g, b);
            }
            else
            {
                return Color.Black;
            }
        }

        #endregion

        public static double[] ArrayFloat2Double(float[] dshptrn)
        {
            // Element-by-element widening copy of the array, with the same length and order. A
            // null array throws.
            double[] a = new double[dshptrn.Length];
            for (int i = 0; i < dshptrn.Length; i++)
                a[i] = dshptrn[i];
            return a;
        }


        /// <summary>
        /// Convierte puntos a milimetros
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static float PtsToMM(float pt)
        {
            // 1 point is 1/72 inch, that is 25.4 / 72 mm. For example, 72 pt gives 25.4 mm.
            return 0.35277778f * pt;
        }
    }
}
