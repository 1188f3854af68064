/*
 * Exercises the record library and the convertir command of Catastro.exe. The tests check that
 * records survive conversions between formats, that foreign binary content is rejected, how PH
 * mode is inferred, and the exit codes for bad arguments. They also cover the materials tables,
 * useful-surface arithmetic, the excess-area tolerance bands and the error search. Temp and Stub
 * are shared with the other test classes. The assembly attribute below makes every test in the
 * assembly run one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using BRIVINO.Catastro.Datos;
using Xunit;

// Las fichas y los diálogos comparten estado estático (Config, Program.MostrarDialogo), y libgdiplus y
// algunas codificaciones de Mono fallan en paralelo: las pruebas corren una tras otra.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Catastro.Tests
{
    public class RegistroTests
    {
        /// <summary>
        /// Builds a fresh GUID-named path in the temp directory for the given extension; the file
        /// is neither created nor deleted here, so each caller writes its own output there.
        /// </summary>
        internal static string Temp(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        /// <summary>
        /// The stub record that is deployed next to the test assembly; tests that change it copy it
        /// first, so this path is only read.
        /// </summary>
        internal static string Stub => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "predio.fdrx");

        /// <summary>
        /// A null type uses the stub as it stands; the other rows export a new record of that type
        /// and block count and use that as the source.
        /// </summary>
        [Theory]
        [InlineData(null, 0)]
        [InlineData(TipoRegistroPredio.Terreno, 0)]
        [InlineData(TipoRegistroPredio.PropiedadUnifamiliar, 2)]
        [InlineData(TipoRegistroPredio.MatrizPH, 3)]
        [InlineData(TipoRegistroPredio.PropiedadHorizontal, 1)]
        public void ConvertirIdaYVueltaDaElMismoRegistro(TipoRegistroPredio? tipo, int bloques)
        {
            string origen = Stub;
            if (tipo.HasValue)
            {
                origen = Temp(".fdrx");
                PredioCatastro.ExportToFile(new PredioCatastro(tipo.Value, bloques), origen);
            }
            // Compared as an OuterXml string, so any change in element content, attribute values
            // or their order after a round trip fails the test.
            string esperado = PredioCatastro.FromFile(origen).FormularioXML().OuterXml;
            // Each format is written from the source and read back through a second conversion to
            // .fdrx, so both the writer and the reader of every format are covered.
            foreach (string ext in new[] { ".fdrz", ".ixbenor", ".fdrx" })
            {
                string salida = Temp(ext), vuelta = Temp(".fdrx");
                Assert.Equal(0, Program.Ejecutar(new[] { "convertir", origen, salida }));
                Assert.Equal(0, Program.Ejecutar(new[] { "convertir", salida, vuelta }));
                Assert.Equal(esperado, PredioCatastro.FromFile(vuelta).FormularioXML().OuterXml);
            }
        }

        // Un .ixbenor solo puede traer los tipos de un predio: otro contenido se rechaza al leerlo.
        [Fact]
        public void IxbenorQueNoGuardaUnPredioSeRechaza()
        {
            string ajeno = Temp(".ixbenor");
            // A well-formed BinaryFormatter stream that holds an ArrayList rather than a record.
            using (FileStream fs = File.Create(ajeno)) new BinaryFormatter().Serialize(fs, new ArrayList { "x" });
            // The rejection surfaces as an exception out of Ejecutar, not as an exit code.
            Assert.Throws<SerializationException>(() => Program.Ejecutar(new[] { "convertir", ajeno, Temp(".fdrx") }));
        }

        // Una matriz PH sin modo PH guardado toma el modo de sus unidades y no pierde las antiguas.
        [Fact]
        public void MatrizSinModoPHConservaSusUnidadesAntiguas()
        {
            var m = new PredioCatastro(TipoRegistroPredio.MatrizPH, 2) { ModoPH = TipoModoPH.ANTIGUO };
            m.AddUnidadPH(new FraccAntiguo("DEPTO 1", "1", "PISO 1"));
            m.AddUnidadPH(new FraccAntiguo("DEPTO 2", "2", "PISO 2"));
            XmlDocument xdoc = m.FormularioXML();
            ((XmlElement)xdoc.GetElementsByTagName("Predio")[0]).RemoveAttribute("ModoPH");
            string origen = Temp(".fdrx"), salida = Temp(".fdrx");
            xdoc.Save(origen);
            Assert.Equal(0, Program.Ejecutar(new[] { "convertir", origen, salida }));
            PredioCatastro leido = PredioCatastro.FromFile(salida);
            Assert.Equal(TipoModoPH.ANTIGUO, leido.ModoPH);
            Assert.Equal(new[] { "1", "2" }, leido.UnidadesPH.Select(u => u.NumeroPH));
        }

        [Fact]
        public void ComandoDesconocidoOFaltaArgumentoDevuelveError()
        {
            // Main returns 1 for a missing path, an unknown command and a convertir without an
            // output path.
            Assert.Equal(1, Program.Main(new[] { "convertir" }));
            Assert.Equal(1, Program.Main(new[] { "nada", Stub }));
            Assert.Equal(1, Program.Main(new[] { "convertir", Stub }));
        }

        [Fact]
        public void TablasDeMaterialesSalenDeListaMateriales()
        {
            var p = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 2);
            var grupos = p.ObraGruesa.Concat(p.Acabados).ToList();
            // ObraGruesa followed by Acabados must hold groups 1 to 9 in that order; every item's
            // CODIGO starts with its two-digit group, so group 3 gives "03".
            Assert.Equal(Enumerable.Range(1, 9).Select(g => (GrupoMateriales)g), grupos.Select(m => m.Grupo));
            foreach (MaterialCollection mc in grupos)
            {
                Assert.True(mc.Count > 0);
                foreach (ItemBloques ib in mc)
                    Assert.StartsWith(((int)mc.Grupo).ToString("00"), ib.GetAttribute("CODIGO"));
            }
            Assert.Empty(new PredioCatastro(TipoRegistroPredio.Terreno, 0).ObraGruesa);
        }

        [Fact]
        public void SuperficieUtilConstruidaDescuentaTerrazaYCarport()
        {
            var sup = new BloqueCollection("PLANTAS", 1);
            sup.AddItem("PLANTA_001"); sup.AddItem("TERRAZA");
            // Plant 100 and terrace 20 in block 0; uses are housing 75 and garage 25.
            sup[0][0] = 100; sup[1][0] = 20;
            var usos = BloqueCollection.BuildUsos(1);
            usos.AddItem("101 - VIVIENDA"); usos.AddItem("106 - GARAJE");
            usos[0][0] = 75; usos[1][0] = 25;
            var r = PredioCatastro.CalcularSupUtilConstruida(sup, usos);
            // The first four rows come out as 120, 20, 25 and 75: the total of both rows, the
            // terrace, the garage use, and the total less terrace and garage (120 − 20 − 25).
            Assert.Equal(new[] { 120m, 20m, 25m, 75m }, Enumerable.Range(0, 4).Select(i => r[i][0]));
        }

        [Fact]
        public void SuperficieUtilRestaResidualYRecuperadas()
        {
            var areas = new Dictionary<TipoAreaPredio, double>
            {
                { TipoAreaPredio.RESIDUAL, 10 }, { TipoAreaPredio.RECUPERADA_MARGENADMISIBLE, 5 },
                { TipoAreaPredio.RECUPERADA_DIFLEVTEST, 3 }, { TipoAreaPredio.OCUPADA_POR_VECINO, 7 },
            };
            // 100 − 10 − 5 − 3 = 82: the area occupied by a neighbour is not subtracted. A null
            // dictionary leaves the area unchanged.
            Assert.Equal(82, PredioCatastro.CalcularSuperficieUtil(100, areas));
            Assert.Equal(100, PredioCatastro.CalcularSuperficieUtil(100, null));
        }

        /// <summary>
        /// The tolerance narrows as the legal area grows, and the rows agree with a percentage of
        /// the legal area: 1500 × 2.65% = 39.75 is above 30 of excess, so no excess; 2500 × 2% = 50
        /// is below 51, so excess.
        /// </summary>
        [Theory]
        [InlineData(100, 111, 10, true)]
        [InlineData(100, 109, 10, false)]
        [InlineData(1000, 1100, 4.09, true)]
        [InlineData(1500, 1530, 2.65, false)]
        [InlineData(2500, 2551, 2, true)]
        public void AreaExcedenteSegunBandaDeTolerancia(double legal, double util, double tolerancia, bool excede)
        {
            bool r = PredioCatastro.CalcularAreaExcendente(legal, util, out string msg, out double exc, out double margen, out double tol);
            Assert.Equal(excede, r);
            Assert.Equal(tolerancia, tol);
            // The reported excess is util − legal rounded to two decimals.
            Assert.Equal(Math.Round(util - legal, 2), exc);
            Assert.Equal(excede ? "EXCEDENTE" : "NO EXCEDENTE", msg);
        }

        [Fact]
        public void BuscarErroresReportaDatosFaltantes()
        {
            var sb = new StringBuilder();
            var p = PredioCatastro.FromFile(Stub);
            int errores = p.BuscarErrores(sb);
            // The stub is expected to have at least one error with text; an empty record reports
            // none.
            Assert.True(errores > 0);
            Assert.NotEqual(string.Empty, sb.ToString());
            Assert.Equal(0, new PredioCatastro().BuscarErrores(new StringBuilder()));
        }
    }
}
