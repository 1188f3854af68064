// Fichas de papel de RenlaRio, por los comandos ficha, fotos y fichamapa de Catastro.exe,
// impresas por un PreviewPrintController (la impresora suplente, CUPS cups-pdf, debe estar instalada).
using System.Drawing;
using System.Drawing.Printing;
using BRIVINO.Catastro.Datos;
using RenlaRio;
using Xunit;

namespace Catastro.Tests
{
    // Las fichas cambian FichaBase.ConfigFilas (estática) mientras dibujan: no corren a la par con otras pruebas.
    [CollectionDefinition("Fichas", DisableParallelization = true)]
    [Collection("Fichas")]
    public class FichasTests
    {
        /// <summary>Imprime la hoja dos veces, como la vista previa y luego su botón Imprimir; ambas dan las mismas páginas.</summary>
        static PreviewPageInfo[] Imprimir(FichaBase hoja)
        {
            PreviewPageInfo[] vista = null;
            for (int i = 0; i < 2; i++)
            {
                PreviewPrintController c = new PreviewPrintController();
                hoja.PrintController = c;
                hoja.Print();
                if (vista != null) Assert.Equal(vista.Length, c.GetPreviewPageInfo().Length);
                vista = c.GetPreviewPageInfo();
            }
            return vista;
        }

        // Cinco bloques por página: siete bloques dan dos; un terreno no tiene bloques y una unidad PH tiene uno.
        [Theory]
        [InlineData(TipoRegistroPredio.Terreno, 1)]
        [InlineData(TipoRegistroPredio.PropiedadUnifamiliar, 2)]
        [InlineData(TipoRegistroPredio.MatrizPH, 2)]
        [InlineData(TipoRegistroPredio.PropiedadHorizontal, 1)]
        public void Ficha_PaginasDeLaFichaDelTipo(TipoRegistroPredio tipo, int paginas)
        {
            Assert.Equal(paginas, Imprimir(Program.Hoja("ficha", new PredioCatastro(tipo, 7))).Length);
        }

        [Fact]
        public void Fotos_SeisFotosPorPagina()
        {
            PredioCatastro p = PredioCatastro.FromFile(RegistroTests.Stub);
            for (int i = 0; i < 7; i++) p.Fotos.Add(new ItemFoto(null, "FACHADA" + i));
            Assert.Equal(2, Imprimir(Program.Hoja("fotos", p)).Length);
        }

        [Fact]
        public void FichaMapa_HojaDelMapaYPngDelLote()
        {
            PreviewPageInfo[] pags = Imprimir(Program.Hoja("fichamapa", PredioCatastro.FromFile(RegistroTests.Stub)));
            Assert.Single(pags);
            Assert.Equal(new Size(590, 488), pags[0].PhysicalSize); // 150 x 124 mm

            string png = RegistroTests.Temp(".png");
            Assert.Equal(0, Program.Ejecutar(new[] { "fichamapa", RegistroTests.Stub, png }));
            using (Bitmap bmp = new Bitmap(png))
            {
                Assert.Equal(new Size(1180, 976), bmp.Size); // 200 dpi
                bool lote = false; // el borde del lote va en azul marino
                for (int x = 0; x < bmp.Width && !lote; x += 2)
                    for (int y = 0; y < bmp.Height && !lote; y++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        lote = c.B > c.R + 60 && c.B > c.G + 60;
                    }
                Assert.True(lote);
            }

            // Un registro sin geometría no tiene vista: la hoja y la imagen salen sin mapa ni escala.
            PredioCatastro sin = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 1);
            Assert.Single(Imprimir(Program.Hoja("fichamapa", sin)));
            ((FichaMapa)Program.Hoja("fichamapa", sin)).PrintToImage().Dispose();
        }

        [Theory]
        [InlineData("ficha", TipoRegistroPredio.Ninguno)]
        [InlineData("fichamapa", TipoRegistroPredio.MatrizPH)]
        public void SinHojaParaElTipo(string comando, TipoRegistroPredio tipo)
        {
            Assert.Null(Program.Hoja(comando, new PredioCatastro(tipo, 1)));
        }

        // Las páginas se recuentan con UpdateNumPages tras cambiar la grilla de fotos.
        [Theory]
        [InlineData(0, 2, 3, 1)]
        [InlineData(6, 2, 3, 1)]
        [InlineData(5, 2, 2, 2)]
        public void FotosPorPagina(int fotos, int columnas, int filas, int paginas)
        {
            PredioCatastro p = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 1);
            for (int i = 0; i < fotos; i++) p.Fotos.Add(new ItemFoto(null, "F" + i));
            FichaBase hoja = Program.Hoja("fotos", p);
            hoja.ColumnasFoto = columnas;
            hoja.FilasFoto = filas;
            hoja.UpdateNumPages();
            Assert.Equal(paginas, hoja.TotalPaginas);
        }

        // La ficha tiene dos lugares de propietario: más propietarios no dan más páginas.
        [Theory]
        [InlineData(5, 2, 1)]
        [InlineData(1, 1, 2)]
        public void PropietariosPorPagina(int propietarios, int porPagina, int paginas)
        {
            PredioCatastro p = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 1);
            for (int i = 0; i < propietarios; i++) p.Propietarios.Add(new Propietario("QUISPE", "MAMANI", "ROSA" + i, 20, TipoDocumentoIdentidad.CI, "1234567", "LP"));
            FichaBase hoja = Program.Hoja("ficha", p);
            hoja.MAX_PROPIETARIOS_PAGINA = porPagina;
            hoja.UpdateNumPages();
            Assert.Equal(paginas, hoja.TotalPaginas);
        }
    }
}
