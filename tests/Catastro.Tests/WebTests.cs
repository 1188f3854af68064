/*
 * Checks the web export. The "web" command writes a page with its libraries, textures and a script
 * holding the record's data. WriteWebAppFiles keeps or overwrites files already in the folder and
 * reports the paths it writes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BRIVINO.Catastro.Controles;
using Xunit;

namespace Catastro.Tests
{
    public class WebTests
    {
        /// <summary>
        /// These are not referenced by src or href in the page, but they must still be written
        /// beside it.
        /// </summary>
        static readonly string[] Texturas = { "Avenue-WhiteTexture-floorcer-b.jpg", "Katmandu-Beige-floorcer-b.jpg", "Kenya-Arena-floorcer-b.jpg", "golf.jpg", "bump08.jpg", "floor-tile-5.jpg" };

        [Fact]
        public void WebEscribeLaPaginaSusLibreriasYElScriptDelRegistro()
        {
            string carpeta = RegistroTests.Temp(""), pagina = Path.Combine(carpeta, "casa.html");
            Assert.Equal(0, Program.Ejecutar(new[] { "web", RegistroTests.Stub, pagina }));

            string html = File.ReadAllText(pagina);
            // Collects each double-quoted src or href value.
            var cargados = Regex.Matches(html, "(?:src|href)=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Contains("casa.js", cargados);
            // The record's data goes into a script named after the page, not into a fixed file
            // name.
            Assert.DoesNotContain("IXBENOR_JsonData.js", cargados);
            Assert.Equal(11, cargados.Count);
            foreach (string f in cargados.Concat(Texturas))
                Assert.True(new FileInfo(Path.Combine(carpeta, f)).Length > 0, f);

            string script = File.ReadAllText(Path.Combine(carpeta, "casa.js"));
            Assert.StartsWith("var ixbenor_data = {", script);
            // Vertices are written as "x y" pairs joined by commas: the lot measures 20 by 30.
            Assert.Contains("\"Vertices\":\"0 0,0 30,20 30,20 0\"", script);          // lote
            Assert.Contains("\"Vertices\":\"2 2,2 10,12 10,12 2\"", script);          // bloque 1
            Assert.Contains("\"Vertices\":\"2 15,2 20,8 20,8 15\"", script);          // bloque 2
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WriteWebAppFilesGuardaLosExistentesSalvoAlReemplazar(bool reemplazar)
        {
            string carpeta = Directory.CreateDirectory(RegistroTests.Temp("")).FullName;
            string three = Path.Combine(carpeta, "three.min.js"), golf = Path.Combine(carpeta, "golf.jpg");
            // "viejo" is five bytes, so a five-byte golf.jpg means the file was left untouched.
            File.WriteAllText(three, "viejo");
            File.WriteAllText(golf, "viejo");
            var escritos = new List<string>();

            Assert.True(WrapperThreejs.WriteWebAppFiles(carpeta, reemplazar, escritos));

            // Without replacing, the two seeded files are skipped, so 14 of the 16 paths are
            // written.
            Assert.Equal(reemplazar ? 16 : 14, escritos.Count);
            Assert.Equal(reemplazar, escritos.Contains(three));
            Assert.Equal(reemplazar, escritos.Contains(golf));
            Assert.Equal(!reemplazar, File.ReadAllText(three) == "viejo");
            Assert.Equal(!reemplazar, File.ReadAllBytes(golf).Length == 5);
            // The folder ends with 16 files either way.
            Assert.Equal(16, Directory.GetFiles(carpeta).Length);
        }
    }
}
