/*
 * Drives the map dialog through Program.MostrarDialogo and checks three things: the map attached
 * as a photo saved in the record, the layer and block tree built from the record, and the yellow
 * highlight drawn on the canvas for the selected node. The tree and canvas are found by control
 * name, so renaming them in the form breaks these helpers.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRIVINO.Catastro.Controles;
using BRIVINO.Catastro.Datos;
using Xunit;

namespace Catastro.Tests
{
    // Program.MostrarDialogo es estático: las clases que lo sustituyen no corren a la vez.
    [Collection("Dialogos")]
    public class MapaTests
    {
        /// <summary>
        /// Searches nested controls too; Single fails unless exactly one control has that name.
        /// </summary>
        static TreeView Arbol(FrmMapa f) => (TreeView)f.Controls.Find("treeViewLayers", true).Single();
        static string[] Textos(TreeNodeCollection nodos) => nodos.Cast<TreeNode>().Select(n => n.Text).ToArray();

        // Píxeles del color de selección (amarillo) en la imagen del lienzo.
        static int Resaltado(FrmMapa f)
        {
            // The canvas must be the only CanvasMap in the second panel of the split container.
            var canvas = ((SplitContainer)f.Controls.Find("splitContainer1", true).Single()).Panel2.Controls.OfType<CanvasMap>().Single();
            using (var bmp = new Bitmap(canvas.Width, canvas.Height))
            {
                canvas.DrawToBitmap(bmp, new Rectangle(0, 0, canvas.Width, canvas.Height));
                int n = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        // Pure yellow (255,255,0) counts, while white (255,255,255) is excluded by
                        // the blue limit.
                        if (c.R > 200 && c.G > 200 && c.B < 80) n++;
                    }
                return n;
            }
        }

        // Cada "Adjuntar a fotos" reemplaza el plano anterior del mapa y deja la hoja de plano ("PLANO INMUEBLE") como estaba.
        [Fact]
        public void AdjuntarAFotosGuardaElPlanoDibujadoEnElRegistro()
        {
            // The extra photo stands for an earlier sheet: its three bytes must come back
            // unchanged after both runs.
            var p = PredioCatastro.FromFile(RegistroTests.Stub);
            p.Fotos.Add(new ItemFoto("PlanoInmueble.png", "PLANO INMUEBLE") { Data = new byte[] { 1, 2, 3 } });
            string archivo = RegistroTests.Temp(".fdrx");
            PredioCatastro.ExportToFile(p, archivo);
            var antes = Program.MostrarDialogo;
            // The substitute dialog clicks the toolbar item and returns whatever DialogResult the
            // click left on the form.
            Program.MostrarDialogo = f =>
            {
                ((ToolStrip)f.Controls.Find("toolStrip1", true).Single()).Items.Cast<ToolStripItem>().Single(i => i.Text == "Adjuntar a fotos").PerformClick();
                return f.DialogResult;
            };
            try
            {
                Assert.Equal(0, Program.Ejecutar(new[] { "mapa", archivo }));
                // A second run checks that attaching again does not add another photo, since
                // Single would fail on two "PLANO INMUEBLE 2" entries.
                Assert.Equal(0, Program.Ejecutar(new[] { "mapa", archivo }));
            }
            finally { Program.MostrarDialogo = antes; }

            var fotos = PredioCatastro.FromFile(archivo).Fotos;
            Assert.Equal(new byte[] { 1, 2, 3 }, fotos.Single(x => x.Descripcion == "PLANO INMUEBLE").Data);
            var foto = fotos.Single(x => x.Descripcion == "PLANO INMUEBLE 2");
            // The middle row must hold some pixel brighter than 0.3, so an all-dark image fails.
            using (var bmp = new Bitmap(new MemoryStream(foto.Data)))
                Assert.Contains(Enumerable.Range(0, bmp.Width), x => bmp.GetPixel(x, bmp.Height / 2).GetBrightness() > 0.3);
        }

        [Fact]
        public void ArbolMuestraCapasYBloquesDelRegistro()
        {
            var p = PredioCatastro.FromFile(RegistroTests.Stub);
            var frm = new FrmMapa();
            frm.SetPredioCatastro(p);
            // Loading twice must rebuild the tree rather than append, because the exact node lists
            // below would otherwise show duplicates.
            frm.SetPredioCatastro(p);
            TreeView tv = Arbol(frm);
            Assert.Equal(new[] { "Capas", "Bloques" }, Textos(tv.Nodes));
            Assert.Equal(new[] { "LOTE_000" }, Textos(tv.Nodes[0].Nodes));
            Assert.Equal(new[] { "Bloque 1", "Bloque 2" }, Textos(tv.Nodes[1].Nodes));
            Assert.Equal(new[] { "PLANTA_001", "PLANTA_002" }, Textos(tv.Nodes[1].Nodes[0].Nodes));
            Assert.Equal("PoliLinea (Piso)", tv.Nodes[1].Nodes[0].Nodes[0].Nodes[0].Text);

            // Sin capa del lote, el polígono del lote cuelga de un nodo con el nombre de esa capa.
            p.PoligonoLote = p.CapaLote.Entidades[0];
            p.CapaLote = null;
            frm.SetPredioCatastro(p);
            TreeNode lote = tv.Nodes[0].Nodes.Cast<TreeNode>().Single();
            Assert.Equal("LOTE_000", lote.Text);
            Assert.Equal(new[] { "PoliLinea" }, Textos(lote.Nodes));
        }

        [Fact]
        public void NodoSeleccionadoSeResaltaEnElMapa()
        {
            var frm = new FrmMapa();
            frm.SetPredioCatastro(PredioCatastro.FromFile(RegistroTests.Stub));
            TreeView tv = Arbol(frm);
            // With no node selected, nothing is yellow.
            Assert.Equal(0, Resaltado(frm));
            tv.SelectedNode = tv.Nodes[1].Nodes[1];
            int bloque2 = Resaltado(frm);
            Assert.True(bloque2 > 0);
            tv.SelectedNode = tv.Nodes[0].Nodes[0];
            // The lot (20 by 30 in the stub) covers more than block 2 (6 by 5), so its outline
            // gives more yellow pixels.
            Assert.True(Resaltado(frm) > bloque2);
            tv.SelectedNode = tv.Nodes[0];
            // Selecting the Capas root highlights nothing.
            Assert.Equal(0, Resaltado(frm));
        }
    }
}
