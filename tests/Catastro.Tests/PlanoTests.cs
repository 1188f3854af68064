using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVINO.Catastro.Controles;
using BRIVINO.Catastro.Controles.Imprimir;
using BRIVINO.Catastro.Datos;
using Xunit;

namespace Catastro.Tests
{
    [Collection("Dialogos")]
    public class PlanoTests
    {
        // Runs `plano` on a copy of the stub with the dialog shown (its preview lays out the sheet) and `usuario` acting in it.
        static PredioCatastro Plano(string archivo, Action<FrmMapa2> usuario)
        {
            var antes = Program.MostrarDialogo;
            Program.MostrarDialogo = f =>
            {
                f.Show();
                Application.DoEvents();
                usuario((FrmMapa2)f);
                return f.DialogResult;
            };
            try { Assert.Equal(0, Program.Ejecutar(new[] { "plano", archivo })); }
            finally
            {
                Program.MostrarDialogo = antes;
                // Mono's preview only hides its "Printing" status form: closed here so later tests don't find it open.
                foreach (Form d in Application.OpenForms.Cast<Form>().ToArray()) d.Dispose();
            }
            return PredioCatastro.FromFile(archivo);
        }

        static string Registro()
        {
            string archivo = RegistroTests.Temp(".fdrx");
            File.Copy(RegistroTests.Stub, archivo);
            return archivo;
        }

        static void Clic(Form f, string boton) => ((Button)f.Controls.Find(boton, true).Single()).PerformClick();

        static Bitmap Foto(PredioCatastro p) => new Bitmap(new MemoryStream(Assert.Single(p.Fotos, i => i.Descripcion == "PLANO INMUEBLE").Data));

        // Drawn width, in mm at 150 dpi, of the stub's 20 m wide lot (its blue outline).
        static double AnchoLoteMm(Bitmap bmp)
        {
            int min = int.MaxValue, max = -1;
            for (int y = 0; y < bmp.Height; y += 2)
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.B - Math.Max(c.R, c.G) > 60) { min = Math.Min(min, x); max = Math.Max(max, x); }
                }
            return (max - min) * 25.4 / 150;
        }

        [Fact]
        public void PlanoSeAdjuntaComoFotoYSeImprimeEnUnaHoja200mm()
        {
            string archivo = Registro();
            using (Bitmap bmp = Foto(Plano(archivo, f => Clic(f, "btnVistaPrevia"))))
                Assert.Equal(new Size(1180, 1180), bmp.Size);

            // Printed to the default printer (the PDF queue); the pages are seen as the document asks their settings.
            var hojas = new List<PaperSize>();
            Plano(archivo, f => { f.PaginasFornulario.QueryPageSettings += (s, e) => hojas.Add(e.PageSettings.PaperSize); Clic(f, "btnImprimir"); });
            Assert.Equal(new Size(787, 787), new Size(Assert.Single(hojas).Width, hojas[0].Height));
        }

        [Fact]
        public void PrintToImageDibujaElLoteAjustadoALaHoja()
        {
            var doc = new PrintMapaIXBENOR { Predio = PredioCatastro.FromFile(RegistroTests.Stub) };
            doc.PrintController = new PreviewPrintController();
            doc.Print();
            using (Bitmap bmp = doc.PrintToImage())
            {
                Assert.Equal(new[] { 1180f, 1180f, 150f }, new[] { bmp.Width, bmp.Height, bmp.HorizontalResolution });
                // Without a scale the 30 m side fills the 200 mm sheet, zoomed out by 0.7: 20 m → 93.3 mm.
                Assert.InRange(AnchoLoteMm(bmp), 92.5, 94);
            }

            // Without geometry there is no view: the sheet and the image come out without the map.
            var sin = new PrintMapaIXBENOR { Predio = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 1), PrintController = new PreviewPrintController() };
            sin.Print();
            sin.PrintToImage().Dispose();
        }

        [Fact]
        public void EscalaDeLaGrillaLlegaAlPlano()
        {
            var p = Plano(Registro(), f =>
            {
                var pg = (PropertyGrid)f.Controls.Find("propGridIxbenor", true).Single();
                GridItem item = pg.SelectedGridItem;
                while (item.Parent != null) item = item.Parent;
                item = item.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Single(i => i.Label == "EscalaMapa");
                item.PropertyDescriptor.SetValue(pg.SelectedObject, 250d);
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(pg, new object[] { new PropertyValueChangedEventArgs(item, 0d) });
                Clic(f, "btnVistaPrevia");
            });
            // 1:250 draws the 20 m lot 80 mm wide.
            using (Bitmap bmp = Foto(p))
                Assert.InRange(AnchoLoteMm(bmp), 79.5, 80.5);
        }
    }
}
