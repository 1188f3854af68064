// Formulario único de registro (FormPrint) y plano de levantamiento (PrintIXBENORLevTop) de 001, por los
// comandos formulario y levantamiento de Catastro.exe, impresos por un PreviewPrintController (la impresora
// suplente, CUPS cups-pdf, debe estar instalada).
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVINO.Catastro.Controles;
using BRIVINO.Catastro.Controles.Imprimir;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using Xunit;


namespace Catastro.Tests
{
#pragma warning disable 612 // FormPrint está marcado Obsolete, pero es una hoja que el código ofrece
    [Collection("Dialogos")]
    public class FormularioTests
    {
        static int Paginas(PrintDocument hoja)
        {
            PreviewPrintController c = new PreviewPrintController();
            hoja.PrintController = c;
            hoja.Print();
            return c.GetPreviewPageInfo().Length;
        }

        // El comando sobre el stub o sobre un registro nuevo del tipo; la vista previa imprime su documento.
        [Theory]
        [InlineData("formulario", null, 2)]                         // unifamiliar de 2 bloques: formulario y mapa
        [InlineData("formulario", TipoRegistroPredio.MatrizPH, 3)]  // 7 bloques: dos páginas de formulario y el mapa
        [InlineData("levantamiento", null, 1)]
        [InlineData("levantamiento", TipoRegistroPredio.Terreno, 1)]
        public void HojaDelComando(string comando, TipoRegistroPredio? tipo, int paginas)
        {
            string archivo = RegistroTests.Temp(".fdrx");
            if (tipo == null) File.Copy(RegistroTests.Stub, archivo);
            else PredioCatastro.ExportToFile(new PredioCatastro(tipo.Value, 7), archivo);
            int impresas = 0;
            var antes = Program.MostrarDialogo;
            Program.MostrarDialogo = f => { impresas = Paginas(((PrintPreviewDialog)f).Document); return DialogResult.OK; };
            try { Assert.Equal(0, Program.Ejecutar(new[] { comando, archivo })); }
            finally { Program.MostrarDialogo = antes; }
            Assert.Equal(paginas, impresas);
        }

        // Formulario: máx(bloques/5, propietarios/6, derechos/2) páginas; mapa: una; fotos: seis por página.
        [Theory]
        [InlineData(FormPrint.ModoFormulario.FORMULARIO, 6, 7, 1)]
        [InlineData(FormPrint.ModoFormulario.FORMULARIO, 7, 0, 2)]
        [InlineData(FormPrint.ModoFormulario.MAPA, 13, 7, 1)]
        [InlineData(FormPrint.ModoFormulario.FOTOS, 1, 7, 2)]
        [InlineData(FormPrint.ModoFormulario.TODO, 13, 7, 6)]
        public void PaginasPorModoYPropietarios(FormPrint.ModoFormulario modo, int propietarios, int fotos, int paginas)
        {
            PredioCatastro p = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 1);
            for (int i = 0; i < propietarios; i++) p.Propietarios.Add(new Propietario("QUISPE", "MAMANI", "ROSA" + i, 10, TipoDocumentoIdentidad.CI, "1234567", "LP"));
            for (int i = 0; i < fotos; i++) p.Fotos.Add(new ItemFoto(null, "FACHADA" + i));
            FormPrint hoja = new FormPrint { Predio = p, ModoDeImpresion = modo };
            Assert.Equal(paginas, hoja.TotalPaginas);
            Assert.Equal(paginas, Paginas(hoja));
            Assert.Equal(paginas, Paginas(hoja)); // impresa tras la vista previa
        }

        // El botón Imprimir de la vista previa (en Mono, el primero de su ToolBar) envía las páginas a la impresora.
        [Fact]
        public void VistaPreviaImprimeEnLaImpresora()
        {
            string archivo = RegistroTests.Temp(".fdrx");
            File.Copy(RegistroTests.Stub, archivo);
            var impresas = new List<bool>();
            var antes = Program.MostrarDialogo;
            Program.MostrarDialogo = f =>
            {
                var vista = (PrintPreviewDialog)f;
                vista.Document.PrintPage += (s, e) => impresas.Add(vista.Document.PrintController.IsPreview);
                ToolBar barra = vista.Controls.OfType<ToolBar>().Single();
                typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(barra, new object[] { new ToolBarButtonClickEventArgs(barra.Buttons[0]) });
                return DialogResult.OK;
            };
            try { Assert.Equal(0, Program.Ejecutar(new[] { "fichamapa", archivo })); }
            finally { Program.MostrarDialogo = antes; }
            Assert.Equal(new[] { false }, impresas);
        }

        class Levantamiento : PrintIXBENORLevTop
        {
            public List<IPunto> Vertices => getVerticesLote();
            public string Mensajes => _sbMsg.ToString();
        }

        // La lista de coordenadas da los vértices del lote, sin repetir el primero; los que no caben junto al mapa se avisan.
        [Fact]
        public void ListaDeCoordenadasDelLote()
        {
            PoliLinea lote = new PoliLinea { Closed = true };
            lote.Vertices.AddRange(new[] { new Vertice(0, 0), new Vertice(20, 0), new Vertice(20, 30), new Vertice(0, 30) });
            PredioCatastro p = new PredioCatastro(TipoRegistroPredio.Terreno, 0) { PoligonoLote = lote };
            Levantamiento hoja = new Levantamiento { Predio = p };
            Assert.Equal(new[] { "0 0", "20 0", "20 30", "0 30" }, hoja.Vertices.Select(v => v.X + " " + v.Y));
            Assert.Equal(1, Paginas(hoja));
            Assert.Equal("", hoja.Mensajes);

            for (int i = 0; i < 100; i++) lote.Vertices.Add(new Vertice(i * 0.2, 31));
            Assert.Equal(1, Paginas(hoja));
            Assert.Contains("no cabe", hoja.Mensajes);
        }
    }
#pragma warning restore 612
}
