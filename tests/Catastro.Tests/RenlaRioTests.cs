// Fichas PDF de RenlaRio, por los comandos pdf, pdffotos y pdfcatastral de Catastro.exe.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using RenlaRio;
using Xunit;

namespace Catastro.Tests
{
    /// <summary>
    /// Saves records, runs the pdf, pdffotos and pdfcatastral commands on them, and searches the
    /// raw PDF page text for the operators the sheets should draw.
    /// </summary>
    public class RenlaRioTests
    {
        /// <summary>
        /// Two blocks, one owner and code 12-345-6-7; the assertions look for the surname and for
        /// the code padded as "0345" and "012-0345-0006-0007".
        /// </summary>
        static PredioCatastro Predio(TipoRegistroPredio tipo)
        {
            var p = new PredioCatastro(tipo, 2);
            p.Propietarios.Add(new Propietario("QUISPE", "MAMANI", "ROSA", 100, TipoDocumentoIdentidad.CI, "1234567", "LP"));
            p.CodigoCatastral = new CodigoCatastral(12, 345, 6, 7);
            return p;
        }

        /// <summary>Guarda el registro y corre el comando sobre él; devuelve el PDF escrito.</summary>
        static string Ejecutar(string comando, PredioCatastro p)
        {
            // One GUID base gives the .fdrx input and the .pdf output side by side; neither file
            // is deleted.
            string baseTmp = Path.Combine(Path.GetTempPath(), "renlario-" + Guid.NewGuid().ToString("N"));
            PredioCatastro.ExportToFile(p, baseTmp + ".fdrx");
            Assert.Equal(0, Program.Ejecutar(new[] { comando, baseTmp + ".fdrx", baseTmp + ".pdf" }));
            return baseTmp + ".pdf";
        }

        /// <summary>Texto de los flujos de contenido de todas las páginas, leído con PdfReader.</summary>
        static string Contenido(string pdf, out int paginas)
        {
            // Each stream is read through UnfilteredValue and decoded as Windows-1252, so text
            // operators such as "(QUISPE) Tj" appear literally.
            using (PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                paginas = doc.PageCount;
                var sb = new StringBuilder();
                // A page can carry several content streams; they are concatenated in order across
                // every page.
                foreach (PdfPage pag in doc.Pages)
                    for (int i = 0; i < pag.Contents.Elements.Count; i++)
                        sb.Append(Encoding.GetEncoding(1252).GetString(pag.Contents.Elements.GetDictionary(i).Stream.UnfilteredValue));
                return sb.ToString();
            }
        }

        [Theory]
        [InlineData(TipoRegistroPredio.Terreno)]
        [InlineData(TipoRegistroPredio.PropiedadUnifamiliar)]
        [InlineData(TipoRegistroPredio.MatrizPH)]
        [InlineData(TipoRegistroPredio.PropiedadHorizontal)]
        public void Pdf_FichaDelTipoConLosDatosDelRegistro(TipoRegistroPredio tipo)
        {
            string s = Contenido(Ejecutar("pdf", Predio(tipo)), out int paginas);
            Assert.Equal(1, paginas);
            Assert.Contains("(QUISPE) Tj", s);
            Assert.Contains("(0345) Tj", s);
        }

        [Fact]
        public void Pdf_SinFichaParaRegistroNinguno()
        {
            // A default record has no sheet, and the ArgumentException escapes Ejecutar.
            Assert.Throws<ArgumentException>(() => Ejecutar("pdf", new PredioCatastro()));
        }

        [Fact]
        public void PdfFotos_SeisFotosPorPagina()
        {
            var p = Predio(TipoRegistroPredio.PropiedadUnifamiliar);
            // Seven photos with no image data at six per page give two pages; the seventh caption
            // must reach the second page.
            for (int i = 0; i < 7; i++) p.Fotos.Add(new ItemFoto(null, "FACHADA" + i));
            string s = Contenido(Ejecutar("pdffotos", p), out int paginas);
            Assert.Equal(2, paginas);
            Assert.Contains("(FACHADA6) Tj", s);
            Assert.Contains("012-0345-0006-0007", s);
        }

        // Terreno no tiene obra gruesa: lleva la plantilla vacía.
        [Theory]
        [InlineData(TipoRegistroPredio.PropiedadUnifamiliar, "(75) Tj")]
        [InlineData(TipoRegistroPredio.Terreno, "(ESTRUCTURA) Tj")]
        public void PdfCatastral_TablaDeObraGruesaDelRegistro(TipoRegistroPredio tipo, string texto)
        {
            var p = Predio(tipo);
            // Terreno's ObraGruesa is empty, so only the unifamiliar row gets the 75 and Terreno
            // prints the bare template heading.
            if (p.ObraGruesa.Count > 0) p.ObraGruesa[0][0][1] = 75;
            // A closed 20 × 30 lot gives the catastral sheet a map to draw.
            p.PoligonoLote = new PoliLinea { Closed = true, Vertices = { new Vertice(0, 0), new Vertice(20, 0), new Vertice(20, 30), new Vertice(0, 30) } };
            string s = Contenido(Ejecutar("pdfcatastral", p), out int paginas);
            Assert.Equal(1, paginas);
            Assert.Contains(texto, s);
        }

        /// <summary>
        /// Closed square with corner (x, y) and side lado, walked up, right and down.
        /// </summary>
        static PoliLinea Cuadro(double x, double y, double lado) =>
            new PoliLinea { Closed = true, Vertices = { new Vertice(x, y), new Vertice(x, y + lado), new Vertice(x + lado, y + lado), new Vertice(x + lado, y) } };

        // El mapa vectorial rellena la capa PH con el color de su tipo (AC privada: rojo), y la entidad sin
        // color propio va en el de su capa (3: verde) aunque la anterior traiga el suyo.
        [Fact]
        public void PdfCatastral_ColoresDeCapasPHYExternas()
        {
            var p = Predio(TipoRegistroPredio.PropiedadUnifamiliar);
            p.PoligonoLote = Cuadro(0, 0, 20);
            var ph = new CapaPH(TipoPoligonoPH.AC_PRIVADA);
            ph.Entidades.Add(Cuadro(2, 2, 8));
            p.CapasPH.Add(ph);
            PoliLinea roja = Cuadro(12, 2, 5);
            // Only the first external square has its own colour; the second must fall back to
            // layer colour 3.
            roja.SetAttribute("RgbColor", "255,0,0");
            var capa = new CapaDibujo("EXTERNA", 3);
            capa.Entidades.Add(roja);
            capa.Entidades.Add(Cuadro(12, 12, 5));
            p.CapasExternas = new List<CapaDibujo> { capa };
            string s = Contenido(Ejecutar("pdfcatastral", p), out _);
            // In PDF, "rg" sets the fill colour and "RG" the stroke colour, so red fill and green
            // stroke are expected.
            Assert.Contains("1 0 0 rg", s);
            Assert.Contains("0 1 0 RG", s);
        }

        // Terreno marca todas las filas de bloques como vacías: no se imprimen sus datos.
        [Theory]
        [InlineData(TipoRegistroPredio.Terreno, false)]
        [InlineData(TipoRegistroPredio.PropiedadUnifamiliar, true)]
        public void FichaUnifamiliar_TerrenoDejaVaciasLasFilasDeBloques(TipoRegistroPredio tipo, bool conDatos)
        {
            var p = Predio(tipo);
            p.EstadoFisico = BloqueCollection.BuildEstadoFisicoBloques(2);
            p.Depreciacion = BloqueCollection.BuildDepreciacionBloques(2);
            string s = Contenido(Ejecutar("pdf", p), out _);
            // The "(-) Tj" placeholder appears only when block rows are printed, which Terreno
            // suppresses.
            Assert.Equal(conDatos, s.Contains("(-) Tj"));
        }

        // Con prorrateo TOTAL las superficies van a la tabla a prorrata; si no, a la tabla por planta.
        [Theory]
        [InlineData(ModoProrrateoMPH.Normal, false)]
        [InlineData(ModoProrrateoMPH.Manual, false)]
        [InlineData(ModoProrrateoMPH.TOTAL, true)]
        public void FichaMatriz_TablaSegunProrrateo(ModoProrrateoMPH modo, bool enProrrata)
        {
            var p = Predio(TipoRegistroPredio.MatrizPH);
            p.Prorrateo = modo;
            BloqueCollection tabla = p.GetTablaBloquesFinal();
            tabla.AddItem("PLANTA BAJA");
            tabla[0][0] = 123.45m;
            string s = Contenido(Ejecutar("pdf", p), out _);
            Assert.Contains("(123.45) Tj", s);
            // With TOTAL the value is drawn after the PRORRATA heading; in the other modes it
            // comes before it, in the per-floor table.
            Assert.Equal(enProrrata, s.IndexOf("(123.45) Tj") > s.IndexOf("(PRORRATA) Tj"));
        }
    }
}
