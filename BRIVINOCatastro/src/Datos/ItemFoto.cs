/*
 * Holds one photo of the record, either as a file path or as embedded image bytes, and turns it
 * into JPEG bytes for saving, XML export and checks. When no bytes are embedded, DataImage,
 * GetData and UpdateData read the file through getDataFromArchivo. That method applies the EXIF
 * orientation, strips the tag and, unless PreservarTamano is set, scales the longer side down to
 * IMAGE_MAX_SIZE. NormalizarImagen bakes the manual Rotacion angle into the embedded bytes and
 * resets it to zero. ToXmlNode and FromXmlNode round-trip the fields with Data as base64, while
 * the JSON form carries the fields but not the bytes. BuscarErrores and VerificarFotosAdicionales
 * append Spanish validation messages and return error counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIVINO.Catastro.Datos;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Drawing.Imaging;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public class ItemFoto: IJson
    {     
        #region "Fields declarations"
        /// <summary>
        /// Path to the image file. SaveToFolder also uses it as the output name, and
        /// EstablecerCarpeta may move it to another folder.
        /// </summary>
        private string _archivo;
        private string _descripcion;
        /// <summary>
        /// Manual rotation in degrees. Only 90, 180 and 270 turn the image in RotarImagen; any
        /// other value leaves it as is.
        /// </summary>
        private int _rotacion;
        /// <summary>
        /// When true, file loads and the XML export keep the original pixel size instead of scaling
        /// to IMAGE_MAX_SIZE.
        /// </summary>
        private bool _preservarTamano;
        /// <summary>
        /// Embedded image bytes. When non-empty they take precedence over the file in DataImage and
        /// make EsIncrustado true.
        /// </summary>
        private Byte[] _data;
        #endregion
        #region "Constantes"
        public const int IMAGE_WIDTH = 1200;
        public const int IMAGE_HEIGHT = 900;
        /// <summary>
        /// Upper bound in pixels for the longer side when images are scaled down.
        /// </summary>
        public const int IMAGE_MAX_SIZE = 1200;
        /// <summary>
        /// EXIF orientation tag, read by ExifRotate and GetExifRotate and removed from loaded
        /// images once the pixels are turned.
        /// </summary>
        private const int exifOrientationID = 0x112; //274
        #endregion
        
        /// <summary>
        /// Descriptions that VerificarFotosAdicionales requires at least one photo to carry,
        /// compared by exact, case-sensitive match.
        /// </summary>
        public static string[] fotosAdicionales = new string[] { "MODELO 3D", "PLANO INMUEBLE" };
        
        public ItemFoto()
        {          
        }
        public ItemFoto(string archivo, string descripcion)
        {
            _archivo = archivo;
            _descripcion = descripcion;
        }

        #region "Properties"
        public string Archivo
        {
            get { return _archivo; }
            set { _archivo = value; }
        }
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }
        public int Rotacion
        {
            get { return _rotacion; }
            set { _rotacion = value; }
        }
        public byte[] Data
        {
            get { return _data; }
            set{_data = value;}
        }
        public byte[] DataImage
        {
            // An empty array counts like null here, so a zero-length Data falls back to reading
            // and scaling the file. GetData instead returns a non-null empty array as is.
            get { return _data != null && _data.Length > 0 ? _data : getDataFromArchivo(); }
        }
        public bool PreservarTamano
        {
            get { return _preservarTamano; }
            set { _preservarTamano = value; }
        }
        public bool EsIncrustado 
        {
            // True when the bytes are embedded, so the photo no longer depends on the file path.
            get { return _data != null && _data.Length > 0; }
        }

        /// <summary>
        /// Moves a missing file onto nuevaCarpeta, keeping its file name, only when the file exists
        /// there. For example, C:\old\a.jpg with nuevaCarpeta D:\fotos\ becomes D:\fotos\a.jpg. A
        /// path that still exists, a null path or a missing target leaves _archivo unchanged, and
        /// nuevaCarpeta must not be null.
        /// </summary>
        public void EstablecerCarpeta(string nuevaCarpeta)
        {
            // One trailing backslash is trimmed so the join below does not double the separator.
            if (nuevaCarpeta.EndsWith("\\"))
                nuevaCarpeta = nuevaCarpeta.Substring(0, nuevaCarpeta.Length - 1);
            string nuevodirectorio = nuevaCarpeta;
            if (_archivo != null)
            {
                if (!System.IO.File.Exists(_archivo))
                {
                    System.IO.FileInfo fi = new FileInfo(_archivo);
                    string backslash = nuevaCarpeta.EndsWith("\\") ? string.Empty : "\\";
                    string archivocompleto = nuevaCarpeta + backslash + fi.Name;
                    if (System.IO.File.Exists(archivocompleto))
                        _archivo = archivocompleto;
                }
            }
        }

        #endregion

        #region 'Metodos Privados'
        /// <summary>
        /// Loads the file, turns the pixels upright per EXIF and re-encodes them as JPEG. It
        /// returns null when the path is null, the file is missing or any step throws, for example
        /// on a file that is not an image.
        /// </summary>
        private byte[] getDataFromArchivo()
        {            
            byte[] imagenbytes = null;     
            if (_archivo != null && System.IO.File.Exists(_archivo))
            {                
                try
                {
                    Image img = Image.FromFile(_archivo);
                    ExifRotate(img);
                    // The tag is removed after rotating so the orientation is not applied a second
                    // time by whatever reads the output.
                    if (Array.IndexOf(img.PropertyIdList, exifOrientationID) >= 0)
                        img.RemovePropertyItem(exifOrientationID);
                    if (!this._preservarTamano)
                    {                                                
                        #region - resizeimage -                                                
                        // The scaled copy replaces img, and the original is disposed first to
                        // release the file lock that Image.FromFile holds.
                        Image resized = resizeImage(img, IMAGE_MAX_SIZE);
                        img.Dispose();
                        img = resized;
                        #endregion                        
                    }
                    imagenbytes = imageToBytes(img);
                    img.Dispose();
                }
                catch
                {
                    imagenbytes = null;
                }
            }
            return imagenbytes;
        }
        /// <summary>
        /// Applies Rotacion to the embedded bytes, stores the result as JPEG and resets Rotacion to
        /// 0, so the turn is applied only once. Nothing happens without embedded bytes or with
        /// Rotacion 0. On a decode failure both fields stay unchanged.
        /// </summary>
        public void NormalizarImagen()
        {
            if (_data != null && _rotacion != 0)
            {
                try
                {
                    MemoryStream ms = new MemoryStream(_data);
                    Image img = Image.FromStream(ms);
                    RotarImagen(img, _rotacion);
                    byte[] imagenbytes = imageToBytes(img);
                    img.Dispose();
                    ms.Close();
                    // The reset happens only after the rotated bytes are ready, so a failure above
                    // leaves the pending rotation in place.
                    _rotacion = 0;
                    _data = imagenbytes;                    
                }
                catch { }
            }
        }
        /// <summary>
        /// Stores imageBytes only if they decode as an image, copying them from the stream.
        /// Undecodable bytes clear _data and print the error, and a null array also lands in the
        /// catch and clears _data.
        /// </summary>
        public void SetDataImage(byte[] imageBytes)
        {

            try
            {
                MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
                Image image = Image.FromStream(ms);
                _data = ms.ToArray();
                image.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error al cargar datos de imagen, {0}",ex.Message);
                _data = null;
            }
        }
        /// <summary>
        /// Always re-encodes as JPEG, whatever format the source image had, so every pass
        /// recompresses.
        /// </summary>
        private byte[] imageToBytes(Image img)
        {
            MemoryStream ms = new MemoryStream();
            img.Save(ms, ImageFormat.Jpeg);
            byte[] byteArray = ms.ToArray();
            ms.Close();
            return byteArray;
        }
        /// <summary>
        /// Fits the image to an NW by NH box, swapping the two for portrait input, and scales by
        /// the axis that limits first. For example, 4000x3000 into 1200x900 uses a factor of
        /// 4000/1200 and gives 1200x900. Unlike the overload below, this one also enlarges, so
        /// 600x450 becomes 1200x900.
        /// </summary>
        [Obsolete()]
        private Bitmap resizeImage(Image img, int NW, int NH)
        {
            int oldw = img.Width, oldh = img.Height;
            double para = (double)oldw / (double)oldh;
            int w = para > 1 ? NW : NH;
            int h = para > 1 ? NH : NW;
            double newpara = (double)w / (double)h;
            double paradif = newpara > para ? (double)oldh / (double)h : (double)oldw / (double)w;

            int nNewWidth = (int)Math.Round((double)oldw / paradif);
            int nNewHeight = (int)Math.Round((double)oldh / paradif);
            Bitmap bmp = new Bitmap(nNewWidth, nNewHeight);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.DrawImage(img, new System.Drawing.Rectangle(0, 0, nNewWidth, nNewHeight));
            }
            return bmp;
        }
        /// <summary>
        /// Scales so the longer side is at most maxSize and never enlarges. For example, 4000x3000
        /// with 1200 gives psize 0.3 and a 1200x900 bitmap, 1000x3000 gives 400x1200, and 800x600
        /// stays 800x600. The input image is not disposed here.
        /// </summary>
        private Image resizeImage(Image img, int maxSize = 1200)
        {
            int oldw = img.Width, oldh = img.Height;
            double para = (double)oldw / (double)oldh;
            double psize = oldw <= maxSize && oldh <= maxSize ? 1 : (para > 1 ? (double)maxSize / (double)oldw : (double)maxSize / (double)oldh);
            if (psize > 1) psize = 1;
            int nNewWidth = (int)Math.Round(oldw * psize);
            int nNewHeight = (int)Math.Round(oldh * psize);
            Bitmap bmp = new Bitmap(nNewWidth, nNewHeight);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                // The white fill shows through any transparent areas of the source, since the
                // result is saved as JPEG.
                g.Clear(Color.White);
                g.DrawImage(img, new System.Drawing.Rectangle(0,0, nNewWidth, nNewHeight));
            }
            return bmp;
        }
        #endregion

        #region "Metodos Publicos"
        /// <summary>
        /// Re-reads the file into _data, embedding the processed JPEG. A failed read keeps the
        /// current bytes instead of clearing them.
        /// </summary>
        public void UpdateData()
        {
            byte[] imagenbytes = getDataFromArchivo();
            if (imagenbytes != null)
                _data = imagenbytes;
        }
        /// <summary>
        /// Unlike DataImage, a non-null but empty _data is returned as is instead of falling back
        /// to the file.
        /// </summary>
        public byte[] GetData()
        {
            if (_data != null) {
                return _data;
            }
            else {
                return getDataFromArchivo();
            }            
        }
        /// <summary>
        /// Writes the photo's bytes into folder under the file's own name (its description when it
        /// has no file), appending ".jpg" unless it already ends in .jpg, .jpeg or .png. An existing
        /// file is overwritten. archivocreado stays null if the folder is missing or there are no
        /// bytes.
        /// </summary>
        public void SaveToFolder(string folder, out string archivocreado)
        {
            archivocreado = null;
            if (Directory.Exists(folder))
            {
                DirectoryInfo di = new DirectoryInfo(folder);
                // The description serves as the file name only when there is no path. With both
                // null, the FileInfo constructor throws.
                FileInfo arch = new FileInfo(_archivo ?? _descripcion);
                string arch_name = arch.Name;
                string file_new = di.FullName + "\\" + arch_name;
                // For example, description FACHADA is written as FACHADA.jpg, while a.PNG keeps
                // its name because the check ignores case.
                if (!file_new.ToLower().EndsWith(".jpg") && !file_new.ToLower().EndsWith(".jpeg") && !file_new.ToLower().EndsWith(".png"))
                {
                    file_new += ".jpg";
                }

                // Bytes come from GetData, so a file-only photo is written already rotated and
                // possibly scaled, not as a raw copy of the file.
                byte[] ibytes = this.GetData();
                if (ibytes != null)
                {
                    
                    using (Stream file = new FileStream(file_new, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        file.Write(ibytes, 0, ibytes.Length);
                        file.Close();                        
                    }
                    archivocreado = file_new;
                }
            }
        }
        /// <summary>
        /// Counts problems and appends one message per problem, returning 0 to 2. A missing path or
        /// file is reported only when nothing is embedded, and a blank or null description is
        /// always reported.
        /// </summary>
        public int BuscarErrores(StringBuilder mensajes)
        {
            int nerrores = 0;
            if (_data == null || _data.Length == 0)
            {
                string archivoimg = _archivo != null ? _archivo : string.Empty;
                if (archivoimg.Trim() == string.Empty)
                {
                    nerrores++;
                    mensajes.AppendLine("Secc 13: No se ha especificado la ruta del archivo ó foto.");
                }
                else if (!System.IO.File.Exists(archivoimg))
                {
                    nerrores++;
                    mensajes.AppendLine(string.Format("Secc 13: No se ecuentra el archivo '{0}'.", _archivo));
                }
            }
            string descripcion = _descripcion != null ? _descripcion : string.Empty;
            if (descripcion.Trim() == string.Empty)
            {
                nerrores++;
                mensajes.AppendLine("Secc 13: No se ha especificado la descripción de la imagén o foto digital.");
            }
            return nerrores;
        }
        /// <summary>
        /// Returns how many of the fotosAdicionales names are not carried as a description by any
        /// photo in fotos, appending a message for each one. fotos must not be null.
        /// </summary>
        public static int VerificarFotosAdicionales(List<ItemFoto> fotos, StringBuilder mensajes)
        {           
            int nerrores = 0;
            bool encontrado = false;
            foreach (string nombrefoto in fotosAdicionales)
            {
                encontrado = false;
                foreach (ItemFoto foto in fotos)
                {
                    // This is an exact, case-sensitive match, whereas ToXmlNode compares PLANO
                    // INMUEBLE case-insensitively.
                    if (foto._descripcion == nombrefoto)
                        encontrado = true;
                }
                if (!encontrado)
                {
                    nerrores++;
                    mensajes.AppendLine("Secc 13: No se ha especificado foto: " + nombrefoto);
                }                    
            }
            return nerrores;
        }
        /// <summary>
        /// Deep copy: the byte array is duplicated, so changing the contents of one instance's Data
        /// does not reach the other.
        /// </summary>
        public ItemFoto Clone()
        {
            ItemFoto item = new ItemFoto();
            item._archivo = this._archivo;
            item._descripcion = this._descripcion;
            item._rotacion = this._rotacion;            
            item._preservarTamano = this._preservarTamano;
            if (this._data != null)
            {
                item._data = new byte[_data.Length];
                _data.CopyTo(item._data, 0);
            }
            return item;
        }
        #endregion
        #region "IXMLSAVEABLE interface"
        /// <summary>
        /// Writes the four fields as child elements and, only when bytes are embedded, a base64
        /// Data element. A file-only photo exports no image data.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement nodo = xdoc.CreateElement("Foto",ns);
            nodo.AppendChild(Util2.MakeXElement(xdoc, ns, "Archivo", this._archivo));
            nodo.AppendChild(Util2.MakeXElement(xdoc, ns, "Descripcion", this._descripcion));
            nodo.AppendChild(Util2.MakeXElement(xdoc, ns, "Rotacion", this._rotacion.ToString(Util2.NFI)));
            nodo.AppendChild(Util2.MakeXElement(xdoc, ns, "PreservarTamano", this._preservarTamano ? "1" : "0"));

            if (this._data != null && this._data.Length > 0)
            {
                // The floor plan is exported byte for byte. Any other photo is decoded, scaled
                // unless PreservarTamano is set, and re-encoded as JPEG, while the stored _data
                // itself stays unchanged.
                if (_descripcion != null && _descripcion.ToUpper() == "PLANO INMUEBLE")
                {
                    nodo.AppendChild(Util2.MakeXElement(xdoc, ns, "Data", Convert.ToBase64String(this._data, System.Base64FormattingOptions.InsertLineBreaks)));
                }
                else
                {
                    MemoryStream ms = new MemoryStream(this._data);
                    System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                    if (!_preservarTamano)
                    {
                        #region - resizeimage -
                        img = resizeImage(img, IMAGE_MAX_SIZE);
                        #endregion
                    }
                    byte[] resizedbytes = imageToBytes(img);                    
                    img.Dispose();
                    ms.Close();
                    nodo.AppendChild(Util2.MakeXElement(xdoc, ns, "Data", Convert.ToBase64String(resizedbytes, System.Base64FormattingOptions.InsertLineBreaks)));
                }
            }

            return nodo;
        }
        #endregion
        #region "IJSON interface"
        /// <summary>
        /// Only metadata goes into the JSON form; embedded image bytes are left out.
        /// </summary>
        public Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("$Name", "Foto");
            dic.Add("Archivo", this._archivo);
            dic.Add("Descripcion", this._descripcion);
            dic.Add("Rotacion", this._rotacion.ToString(Util2.NFI));
            dic.Add("PreservarTamano", this._preservarTamano ? "1" : "0");
            return dic;
        }
        public string ToJSONString()
        {
            return Util2.DictToJson(this.ToJSONDictionary());
        }
        #endregion
        #region "Methodos Estaticos"
        /// <summary>
        /// Returns null unless node is an element whose local name is Foto; unknown children are
        /// skipped. An unparsable Rotacion leaves 0, and PreservarTamano becomes true only for the
        /// text 1. Invalid base64 in Data makes Convert.FromBase64String throw.
        /// </summary>
        public static ItemFoto FromXmlNode(XmlNode node)
        {
            ItemFoto item = null;
            XmlElement nodo = node as XmlElement;
            if (nodo != null && nodo.LocalName == "Foto")
            {
                item = new ItemFoto();
                foreach (XmlNode hijo in nodo.ChildNodes)
                {
                    XmlElement campo = hijo as XmlElement;
                    if (campo != null)
                    {
                        string value = Util2.GetTextValue(campo);
                        switch (campo.LocalName)
                        {
                            case "Archivo":item._archivo = value;break;
                            case "Descripcion":item._descripcion = value;break;
                            case "Rotacion": int n; if (Util2.GetEntero(value, out n)) item._rotacion = n;  break;
                            case "PreservarTamano": bool s = value != null && value.Trim() == "1"; if (s) item._preservarTamano = true;  break;
                            case "Data": item._data = Convert.FromBase64String(value); break;
                        }
                    }
                }
            }
            return item;

        }

        /// <summary>
        /// Turns the image in place clockwise by 90, 180 or 270 degrees; any other value leaves the
        /// pixels unchanged.
        /// </summary>
        public static void RotarImagen(Image img, int rotacion)
        {
            switch (rotacion)
            {
                case 90: img.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case 180: img.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case 270: img.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                default: img.RotateFlip(RotateFlipType.RotateNoneFlipNone); break;
            }
        }
        /// <summary>
        /// Turns the pixels in place so an image tagged with an EXIF orientation shows upright, and
        /// returns untouched when the tag is absent. The tag itself stays on the image, so callers
        /// remove it.
        /// </summary>
        public static void ExifRotate(Image img)
        {
            bool contieneID = false;
            foreach (int id in img.PropertyIdList)
            {
                if (id == exifOrientationID)
                {
                    contieneID = true;
                    break;
                }
            }
            if (!contieneID)
                return;

            PropertyItem prop = img.GetPropertyItem(exifOrientationID);
            // The orientation is read as a 16-bit value from the start of the tag's bytes. Values
            // 2 to 8 are mapped below, and any other value means no change.
            int val = BitConverter.ToUInt16(prop.Value, 0);
            var rotFlip = RotateFlipType.RotateNoneFlipNone;

            if (val == 3 || val == 4)
                rotFlip = RotateFlipType.Rotate180FlipNone;
            else if (val == 5 || val == 6)
                rotFlip = RotateFlipType.Rotate90FlipNone;
            else if (val == 7 || val == 8)
                rotFlip = RotateFlipType.Rotate270FlipNone;

            // The mirrored orientations add a horizontal flip on top of the turn. For example, 5
            // becomes Rotate90FlipX and 2 becomes a flip alone.
            if (val == 2 || val == 4 || val == 5 || val == 7)
                rotFlip |= RotateFlipType.RotateNoneFlipX;

            if (rotFlip != RotateFlipType.RotateNoneFlipNone)
                img.RotateFlip(rotFlip);
        }
        /// <summary>
        /// Reports the turn that EXIF implies, in the degrees RotarImagen takes, ignoring
        /// mirroring. It returns 0 when the tag is missing or asks for no turn; for example, value
        /// 6 gives 90.
        /// </summary>
        public static int GetExifRotate(Image img)
        {
            int rot = 0;
            bool contieneID = false;
            foreach (int id in img.PropertyIdList)
            {
                if (id == exifOrientationID)
                {
                    contieneID = true;
                    break;
                }
            }
            if (!contieneID)
                return rot;

            PropertyItem prop = img.GetPropertyItem(exifOrientationID);
            int val = BitConverter.ToUInt16(prop.Value, 0);

            if (val == 3 || val == 4)
                rot = 180;
            else if (val == 5 || val == 6)
                rot = 90;
            else if (val == 7 || val == 8)
                rot = 270;

            return rot;
        }
      
        #endregion
    }
}
