// Slips of the record library (BRIVINOCatastro) in its own round trips and sums.
using System.Globalization;
using System.IO;
using System.Threading;
using BRIVINO.Catastro.Datos;
using BRIVINO.Catastro.Geometria;
using Xunit;

namespace Catastro.Tests
{
    public class RegistroSlipsTests
    {
        static PredioCatastro RoundTrip(PredioCatastro predio, string ext)
        {
            string f = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
            try
            {
                PredioCatastro.ExportToFile(predio, f);
                return PredioCatastro.FromFile(f);
            }
            finally { File.Delete(f); }
        }

        // Binary save of a layer holding an Envelope; the Envelope read back from XML is not empty.
        [Theory]
        [InlineData(".ixbenor")]
        [InlineData(".fdrx")]
        public void EnvelopeEnCapaSobreviveIdaYVuelta(string ext)
        {
            var predio = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 2);
            var capa = new CapaDibujo("LOTE");
            capa.Entidades.Add(new Envelope(1, 2, 5, 7));
            predio.CapasDibujo.Add(capa);

            var env = (Envelope)RoundTrip(predio, ext).CapasDibujo[0].Entidades[0];

            Assert.False(env.IsEmpty);
            Assert.Equal(new[] { 1.0, 2, 5, 7 }, new[] { env.Left, env.Bottom, env.Right, env.Top });
        }

        // An arc's JSON carries its geometry, not only its attributes.
        [Fact]
        public void ArcoEnJsonDelRegistroLlevaSuGeometria()
        {
            var predio = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 2);
            var capa = new CapaDibujo("ARCOS");
            capa.Entidades.Add(new Arco(new Punto(1, 1), 3, 0, 1.5));
            predio.CapasDibujo.Add(capa);

            string json = predio.ToJSON();

            Assert.Contains("\"Arco\"", json);
            Assert.Contains("\"Radio\"", json);
        }

        // A unit's level and layers come back from .fdrx/.fdrz.
        [Theory]
        [InlineData(".fdrx")]
        [InlineData(".fdrz")]
        public void FraccionamientoConservaNivelYCapas(string ext)
        {
            var predio = new PredioCatastro(TipoRegistroPredio.PropiedadHorizontal, 1);
            var uph = new FraccVigente("Depto", "1", "Piso 2") { IDNivel = 2 };
            uph.CapasPH.Add(new CapaPH(TipoPoligonoPH.AC_PRIVADA));
            predio.UnidadPH = uph;

            var leido = RoundTrip(predio, ext).UnidadPH;

            Assert.Equal(2, leido.IDNivel);
            Assert.Single(leido.CapasPH);
        }

        // Setting the record type with no surfaces table builds the table.
        [Fact]
        public void TipoRegistroSinTablaDeSuperficiesLaConstruye()
        {
            var predio = new PredioCatastro(TipoRegistroPredio.Terreno, 2);
            predio.SuperficieBloques = null;

            predio.TipoRegistro = TipoRegistroPredio.PropiedadUnifamiliar;

            Assert.NotNull(predio.SuperficieBloques);
        }

        // Floors and basements go from the start parameters into the record and back.
        [Fact]
        public void InitParamsEscribePisosYSotanos()
        {
            var predio = new PredioCatastro(TipoRegistroPredio.PropiedadUnifamiliar, 2);
            InitParams.UpdatePredioWithInitParams(predio, new InitParams { NumeroPisos = 3, NumeroSotanos = 1 });

            var leidos = new InitParams();
            InitParams.UpdateInitParamsFromPredio(leidos, predio);

            Assert.Equal(3, leidos.NumeroPisos);
            Assert.Equal(1, leidos.NumeroSotanos);
        }

        // A circle's envelope is its bounding square, not the inscribed one.
        [Fact]
        public void EnvelopeDeCirculoLoContiene()
        {
            Envelope env = new Circulo(5, 5, 2).GetEnvelope();

            Assert.Equal(new[] { 3.0, 3, 7, 7 }, new[] { env.Left, env.Bottom, env.Right, env.Top }, new Tol());
        }

        // The deed and adjusted useful areas are written invariantly, like their neighbours, under the user's culture.
        [Fact]
        public void SuperficiesSeEscribenSinLaCulturaDelUsuario()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-BO");
            try
            {
                var predio = RoundTrip(new PredioCatastro(TipoRegistroPredio.Terreno, 0) { SuperficieTestimonio = 520.5, SuperficieUtilCorregida = 570.25 }, ".fdrx");
                Assert.Equal(new double?[] { 520.5, 570.25 }, new[] { predio.SuperficieTestimonio, predio.SuperficieUtilCorregida });
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }

        // A lot drawn counterclockwise has a positive area, and its hole subtracts.
        [Fact]
        public void LoteAntihorarioTieneSuperficiePositiva()
        {
            var predio = new PredioCatastro(TipoRegistroPredio.Terreno, 0) { CapaLote = new CapaDibujo(CapaDibujo.NombreCapaLote()) };
            predio.CapaLote.Entidades.AddRange(Entidad.FromWKTString("POLYGON((0 0,20 0,20 30,0 30,0 0),(1 1,2 1,2 2,1 2,1 1))"));

            Assert.Equal(599, predio.GetSupLevantamiento(), 9);
        }

        class Tol : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return System.Math.Abs(a - b) < 1e-9; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
