/*
 * Shows a property on a CanvasMap in the right-hand split panel, lists its layers and building
 * blocks in a tree, and highlights on the canvas the entities of the selected tree node.
 * SetPredioCatastro must be called first: it keeps what Clone returns, hands it to the canvas and
 * fills the tree. The toolbar either saves a square 1181-pixel render of the canvas to a PNG file
 * and opens it, or adds that render as a photo and closes the form with OK. SavePlanoTo then
 * writes the held photo into another property.
 */
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVINO.Catastro.Controles
{
    public partial class FrmMapa : Form
    {
        /// <summary>
        /// Set by SetPredioCatastro; the selection, save and attach handlers all read its members.
        /// </summary>
        PredioCatastro _predio = null;
        /// <summary>
        /// Both root nodes are created on the first fill and only emptied on later fills, so the
        /// tree never holds duplicate roots.
        /// </summary>
        TreeNode tncapas = null;
        TreeNode tnbloques = null;
        CanvasMap canvas = null;

        /// <summary>
        /// Set only by AdjuntarFotoPlano; its being non-null decides OK versus Abort, and
        /// SavePlanoTo copies from it.
        /// </summary>
        ItemFoto itmFotoPlano = null;
        /// <summary>
        /// SavePlanoTo finds the photo to overwrite by this exact text, which AdjuntarFotoPlano
        /// also gives the new photo.
        /// </summary>
        string descFotoPlano = "PLANO INMUEBLE 2";
        public FrmMapa()
        {
            InitializeComponent();

            // The canvas is built in code and added to Panel2 after InitializeComponent, because
            // the panel exists only once that has run.
            canvas = new CanvasMap();
            canvas.Dock = DockStyle.Fill;
            canvas.BackColor = System.Drawing.Color.Black;
            canvas.DefaultBrush = Brushes.White;
            canvas.DefaultSelectionColor = Color.Yellow;
            splitContainer1.Panel2.Controls.Add(canvas);
        }
        public void SetPredioCatastro(PredioCatastro predio)
        {
            // The form keeps the result of Clone, so the photo attached later goes into that
            // object, not into the argument.
            _predio = predio.Clone();
            canvas.SetPredio(_predio);
            llenarListaCapas();
        }
        /// <summary>
        /// Rebuilds both roots: lot, areas, roads, PH layers and drawing layers go under "Capas",
        /// and each block with its floor layers goes under "Bloques".
        /// </summary>
        private void llenarListaCapas()
        {
            if (tncapas == null)
            {
                tncapas = new TreeNode("Capas");
                treeViewLayers.Nodes.Add(tncapas);
            }
            else
            {
                tncapas.Nodes.Clear();

            }
            if (tnbloques == null)
            {
                tnbloques = new TreeNode("Bloques");
                treeViewLayers.Nodes.Add(tnbloques);
            }
            else
            {
                tnbloques.Nodes.Clear();
            }
            // With no property the two empty roots stay in the tree.
            if (_predio == null)
                return;

            if (_predio.CapaLote != null)
            {
                TreeNode tn = layerToTreeNode(_predio.CapaLote);
                tncapas.Nodes.Add(tn);

            }
            else if (_predio.PoligonoLote != null)
            {
                // With no lot layer but a lot polygon, a node named after the lot layer is built
                // with the polygon as its only tagged child.
                TreeNode tnPoligono = new TreeNode(CapaDibujo.NombreCapaLote());
                tncapas.Nodes.Add(tnPoligono);
                TreeNode tnentidad = new TreeNode(_predio.PoligonoLote.GetType().Name);
                tnentidad.Tag = _predio.PoligonoLote;
                tnPoligono.Nodes.Add(tnentidad);
            }
            if (_predio.CapaAreas != null)
            {
                TreeNode tn = layerToTreeNode(_predio.CapaAreas);
                tncapas.Nodes.Add(tn);

            }
            if (_predio.CapaVias != null)
            {
                TreeNode tn = layerToTreeNode(_predio.CapaVias);
                tncapas.Nodes.Add(tn);

            }
            if (_predio.CapasPH != null)
            {
                foreach (var item in _predio.CapasPH)
                {
                    TreeNode tn = layerToTreeNode(item);
                    tncapas.Nodes.Add(tn);
                }

            }
            if (_predio.CapasDibujo != null)
            {
                foreach (var item in _predio.CapasDibujo)
                {
                    TreeNode tn = layerToTreeNode(item);
                    tncapas.Nodes.Add(tn);
                }

            }


            if (_predio.Bloques != null)
            {
                foreach (var item in _predio.Bloques)
                {
                    // The block node is tagged with the block itself so selecting it highlights
                    // every floor's entities.
                    TreeNode tnbloque = new TreeNode("Bloque " + item.Idbloque);
                    tnbloque.Tag = item;
                    if (item.Plantas != null)
                    {
                        foreach (var capa in item.Plantas)
                        {
                            TreeNode tncapa = layerToTreeNode(capa);

                            tnbloque.Nodes.Add(tncapa);

                        }
                    }
                    tnbloques.Nodes.Add(tnbloque);
                }
            }
            tncapas.Expand();
            tnbloques.Expand();
        }
        /// <summary>
        /// Returns a node tagged with the layer and one child per entity, labelled by the entity's
        /// type name; a numeric "TipoPlanta" attribute, e.g. value 2, is cast to TipoPlanta and its
        /// description appended in parentheses. int.Parse throws on a non-numeric value.
        /// </summary>
        private TreeNode layerToTreeNode(CapaDibujo capa)
        {
            TreeNode tn = new TreeNode(capa.LayerName);
            tn.Tag = capa;
            foreach (var entidad in capa.Entidades)
            {
                string descripcion = entidad.GetType().Name;
                if (entidad.Attributos.ContainsKey("TipoPlanta"))
                {
                    int val = int.Parse(entidad.GetAttribute("TipoPlanta"));
                    TipoPlanta p = (TipoPlanta)val;
                    descripcion += " (" + GetEnumDescription(p) + ")";
                }
                TreeNode tnentidad = new TreeNode(descripcion);
                tnentidad.Tag = entidad;
                tn.Nodes.Add(tnentidad);
            }
            return tn;
        }
        protected static string GetEnumDescription(Enum value)
        {
            // A value that matches no single named member, such as an undefined number, yields no
            // field and gives an empty string.
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null) return string.Empty;
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Falls back to the member name when no Description attribute is present.
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Each selection starts from an empty highlight and adds entities by the node's tag type:
        /// one entity, all of a layer, or all floors of a block.
        /// </summary>
        private void treeViewLayers_AfterSelect(object sender, TreeViewEventArgs e)
        {

            canvas.ClearSelection();
            // nodo con una sola entidad
            var entidad = e.Node.Tag as Entidad;
            if (entidad != null)
            {
                canvas.AddSelection(entidad);
            }
            // capa de dibujo
            var layer = e.Node.Tag as CapaDibujo;
            if (layer != null)
            {
                foreach (var item in layer.Entidades)
                {
                    canvas.AddSelection(item);
                }
            }
            var bloque = e.Node.Tag as BloqueEdificado;
            if (bloque != null)
            {
                foreach (var plantas in bloque.Plantas)
                {
                    foreach (var item in plantas.Entidades)
                    {
                        canvas.AddSelection(item);
                    }
                }

            }

            // A node whose text equals NombreCapa(0) also highlights the lot polygon, which covers
            // the synthetic lot node when no lot layer exists.
            if (e.Node.Text == CapaDibujo.NombreCapa(0))
            {
                if (_predio.PoligonoLote != null)
                {
                    canvas.AddSelection(_predio.PoligonoLote);
                }
            }
            // Invalidate forces the canvas to repaint with the new selection.
            canvas.Invalidate();

        }

        /// <summary>
        /// Captures the control, then scales it to fit a black 1181×1181 square, centred. For a
        /// 600×400 canvas: ratio = min(1181/600, 1181/400) ≈ 1.968, scaled size 1181×787, drawn at
        /// (0, 197), leaving black bands above and below.
        /// </summary>
        private Bitmap GetControlImage(Control ctl)
        {
            Bitmap bmp = new Bitmap(ctl.Width, ctl.Height);
            // Sets only the resolution stored in the image; pixel size stays that of the control.
            bmp.SetResolution(150, 150);
            ctl.DrawToBitmap(bmp, new Rectangle(0, 0, ctl.Width, ctl.Height));
            float A4P_Width = 1181f;
            float A4P_Height = 1181f;

            SolidBrush blackBrush = new SolidBrush(Color.Black);
            
            var ratio = Math.Min(A4P_Width / bmp.Width, A4P_Height / bmp.Height);
            var resizedBitmap = new Bitmap((int)(A4P_Width), (int)(A4P_Height));
            var graph = Graphics.FromImage(resizedBitmap);
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            var scaleWidth = (int)(bmp.Width * ratio);
            var scaleHeight = (int)(bmp.Height * ratio);
            graph.FillRectangle(blackBrush, new RectangleF(0, 0, A4P_Width, A4P_Height));
            graph.DrawImage(bmp, new Rectangle(((int)A4P_Width - scaleWidth) / 2, ((int)A4P_Height - scaleHeight) / 2, scaleWidth, scaleHeight));
            return resizedBitmap;
        }

        private void tsbCancelar_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.Cancel;
        }

        private void tsbGuardarImagen_Click(object sender, EventArgs e)
        {
            GuardarImgPlano();
        }
        /// <summary>
        /// Proposes "&lt;code&gt;_PlanoInmueble2.png", or "_PlanoInmueble2.png" when the property
        /// has no cadastral code. The relative name resolves against the current directory, which
        /// becomes the dialog's starting folder.
        /// </summary>
        private void GuardarImgPlano()
        {
            
            try
            {
                Bitmap bmp = GetControlImage(canvas);
                string codigo = "";
                if (_predio.CodigoCatastral != null)
                {
                    codigo = _predio.CodigoCatastral.CodigoSIFCA();
                }
                string archivo = codigo + "_PlanoInmueble2.png";
                System.IO.FileInfo fi = new System.IO.FileInfo(archivo);

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "PNG Files (*.png)|*.png";
                sfd.FileName = System.IO.Path.ChangeExtension(fi.Name, ".png");
                sfd.InitialDirectory = fi.DirectoryName;
                sfd.Title = "Guardar plano inmueble";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    fi = new System.IO.FileInfo(sfd.FileName);
                    try
                    {
                        // After saving, the bitmap is disposed and the path passed to
                        // Process.Start to open the file; any failure shows a message box instead.
                        bmp.Save(fi.FullName ,System.Drawing.Imaging.ImageFormat.Png);
                        bmp.Dispose();
                        System.Threading.Thread.Sleep(100);
                        System.Diagnostics.Process.Start(fi.FullName);
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message, "Error al guardar plano", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
            }
            catch (Exception ext) { System.Windows.Forms.MessageBox.Show(ext.Message); }
        }

        /// <summary>
        /// Closes with OK when a photo exists, otherwise with Abort so the caller can tell nothing
        /// was attached.
        /// </summary>
        private void tsbAdjuntarAFotos_Click(object sender, EventArgs e)
        {
            AdjuntarFotoPlano();
            if(itmFotoPlano!=null)
            {
                DialogResult = DialogResult.OK;
            }
            else DialogResult = DialogResult.Abort;

        }
        /// <summary>
        /// Encodes the render as PNG in memory and appends it as a new photo to the form's
        /// property, creating the list when it is null. An exception is shown in a message box and
        /// leaves itmFotoPlano unchanged.
        /// </summary>
        private void AdjuntarFotoPlano()
        {
            try
            {
                 
                Bitmap bmp = GetControlImage(canvas);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                byte[] data = ms.ToArray();
                ms.Close();
                bmp.Dispose();
                if (_predio.Fotos == null)
                    _predio.Fotos = new List<ItemFoto>();
                itmFotoPlano = new ItemFoto("PlanoInmueble2.png", "PLANO INMUEBLE 2");
                itmFotoPlano.SetDataImage(data);                
                _predio.Fotos.Add(itmFotoPlano);
            }
            catch (Exception ext) { System.Windows.Forms.MessageBox.Show(ext.Message); }
        }

        /// <summary>
        /// Call only after an attach succeeded, since itmFotoPlano and predio.Fotos are read
        /// without null checks. Every photo whose description matches gets the new file name and
        /// data; when none matches, the held photo itself is appended.
        /// </summary>
        public void SavePlanoTo(PredioCatastro predio)
        {
            bool added = false;
            foreach(var foto in predio.Fotos)
            {
                if(foto.Descripcion== descFotoPlano)
                {
                    added = true;
                    foto.Archivo = itmFotoPlano.Archivo;
                    foto.Data = itmFotoPlano.Data;
                    foto.Descripcion = itmFotoPlano.Descripcion;
                }
            }
            if(!added)
            {
                predio.Fotos.Add(itmFotoPlano);
            }
        }
    }
}
