using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVINO.Catastro.Controles;
using BRIVINO.Catastro.Datos;
using Xunit;

namespace Catastro.Tests
{
    public class ControlesTests
    {
        // Runs a command with the dialog replaced by `usuario`, which gets the form and answers for the user.
        static PredioCatastro Comando(string comando, string archivo, Func<Form, DialogResult> usuario)
        {
            var antes = Program.MostrarDialogo;
            Program.MostrarDialogo = usuario;
            try { Assert.Equal(0, Program.Ejecutar(new[] { comando, archivo })); }
            finally { Program.MostrarDialogo = antes; }
            return PredioCatastro.FromFile(archivo);
        }

        static T Ctl<T>(Form f) where T : Control => f.Controls.OfType<T>().Single();
        static T Hijo<T>(Control c, string nombre) where T : Control => (T)c.Controls.Find(nombre, true).Single();

        static string Registro(PredioCatastro p = null)
        {
            string archivo = RegistroTests.Temp(".fdrx");
            if (p == null) File.Copy(RegistroTests.Stub, archivo); else PredioCatastro.ExportToFile(p, archivo);
            return archivo;
        }

        [Fact]
        public void InicialCreaRegistroNuevoYMuestraElExistente()
        {
            string archivo = RegistroTests.Temp(".fdrx");
            var p = Comando("inicial", archivo, f =>
            {
                var frm = (FrmInicial)f;
                frm.TipoRegistro = TipoRegistroPredio.MatrizPH;
                frm.NumeroBloques = 3; frm.Pisos = 4; frm.Sotanos = 1;
                frm.ModoPH = TipoModoPH.ANTIGUO;
                frm.PropesionalResponsable = "ARQ. ROJAS";
                frm.SolicitantePaterno = "MAMANI"; frm.SolicitanteCI = "123";
                return DialogResult.OK;
            });
            Assert.Equal(TipoRegistroPredio.MatrizPH, p.TipoRegistro);
            Assert.Equal(3, p.NumeroBloques);
            Assert.Equal(TipoModoPH.ANTIGUO, p.ModoPH);
            Assert.Equal("4", p.GetAttribute("NUMERO_PISOS"));
            Assert.Equal("ARQ. ROJAS", p.GetAttribute("PROFESIONAL_1"));
            Assert.Equal("MAMANI", p.GetSolicitante()["PATERNO"]);

            Comando("inicial", archivo, f =>
            {
                var frm = (FrmInicial)f;
                Assert.Equal(TipoRegistroPredio.MatrizPH, frm.TipoRegistro);
                Assert.Equal(new[] { 3, 4, 1 }, new[] { frm.NumeroBloques, frm.Pisos, frm.Sotanos });
                Assert.Equal(TipoModoPH.ANTIGUO, frm.ModoPH);
                Assert.Equal("ARQ. ROJAS", frm.PropesionalResponsable);
                Assert.Equal("MAMANI|||123|", frm.GetSolicitanteString());
                frm.Telefono = "2222222";
                return DialogResult.OK;
            });
            Assert.Equal("2222222", PredioCatastro.FromFile(archivo).GetAttribute("TELEFONO"));
        }

        [Fact]
        public void MetadatosGuardaValoresYBorraClavesPropias()
        {
            var predio = new PredioCatastro(TipoRegistroPredio.Terreno, 0);
            predio.SetAttribute("NUMERO_PISOS", "2");
            predio.SetAttribute("MI_CLAVE", "x");
            predio.SetAttribute("OTRA_CLAVE", "y");
            var p = Comando("metadatos", Registro(predio), f =>
            {
                var dgv = Hijo<DataGridView>(f, "dgvAtts");
                dgv.Rows.Remove(dgv.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "MI_CLAVE"));
                dgv.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "NUMERO_TRAMITE").Cells[1].Value = "T-7";
                return DialogResult.OK;
            });
            Assert.Equal("2", p.GetAttribute("NUMERO_PISOS"));
            Assert.Equal("y", p.GetAttribute("OTRA_CLAVE"));
            Assert.Equal("T-7", p.GetAttribute("NUMERO_TRAMITE"));
            Assert.False(p.Attributos.ContainsKey("MI_CLAVE"));
        }

        [Fact]
        public void PropietariosYDerechosVuelvenAlRegistro()
        {
            string archivo = Registro();
            var p = Comando("propietarios", archivo, f =>
            {
                var ctl = Ctl<CtlLstPropietarios>(f);
                Assert.Equal(2, ctl.Contar());
                ctl.ListaPropietarios.RemoveAt(1);
                ctl.ListaPropietarios[0] = new Propietario("QUISPE", "CHOQUE", "ANA", 100, TipoDocumentoIdentidad.RUN, "77", "LP");
                return DialogResult.OK;
            });
            var prop = Assert.Single(p.Propietarios);
            Assert.Equal(new object[] { "QUISPE", TipoDocumentoIdentidad.RUN }, new object[] { prop.Paterno, prop.TipoDocumento });

            var fecha = new DateTime(2020, 5, 4);
            p = Comando("derechos", archivo, f =>
            {
                Ctl<CtlLstDerechoProp>(f).ListaDerechosProps.Add(new DerechoPropietario("NOTARIA 3", fecha, "2.01.1.99.0001", "T-45", fecha, 612.5));
                return DialogResult.OK;
            });
            var dp = Assert.Single(p.ListaDerechoProp);
            Assert.Equal(new object[] { "2.01.1.99.0001", 612.5 }, new object[] { dp.Matricula, dp.Superficie });
            Assert.Single(p.Propietarios);
        }

        [Theory]
        [InlineData(TipoModoPH.ANTIGUO)]
        [InlineData(TipoModoPH.VIGENTE)]
        public void UnidadesPHSegunModoDelRegistro(TipoModoPH modo)
        {
            var predio = new PredioCatastro(TipoRegistroPredio.MatrizPH, 1) { ModoPH = modo };
            var p = Comando("unidadesph", Registro(predio), f =>
            {
                if (modo == TipoModoPH.ANTIGUO) Ctl<CtlListaPHAnt>(f).UnidadesPH.AddRange(new[] { new FraccAntiguo("DEPTO", "PH-1", "P1"), new FraccAntiguo() });
                else Ctl<CtlListaPHVigente>(f).UnidadesPH.AddRange(new[] { new FraccVigente("DEPTO", "PH-1", "P1"), new FraccVigente() });
                return DialogResult.OK;
            });
            Assert.Equal(2, p.UnidadesPH.Count);
            Assert.Equal("PH-1", p.UnidadesPH[0].NumeroPH);
            Assert.All(p.UnidadesPH, u => Assert.Equal(modo, u.ModoPH));
        }

        [Fact]
        public void SuperficiesMuestraUtilYExcedenteYGuarda()
        {
            string archivo = Registro();
            double lev = PredioCatastro.FromFile(archivo).SuperficieLevantamiento;
            var p = Comando("superficies", archivo, f =>
            {
                var ctl = Ctl<CtlSuperficies>(f);
                Assert.Equal(lev, ctl.SupLevantamiento);
                ctl.SetArea(TipoAreaPredio.RESIDUAL, 20);
                ctl.SupTestimonio = 500;
                Assert.Equal(lev - 20, ctl.SuperficieUtil);
                return DialogResult.OK;
            });
            Assert.Equal(500, p.SuperficieTestimonio);
            Assert.Equal(20, p.SuperficieResidual);
            Assert.Equal(lev - 20, p.SuperficieUtil);
        }

        [Theory]
        [InlineData(300, 20, 250, 280, 30.0, "EXCEDENTE", "9.22%")]
        [InlineData(300, 0, 290, 300, 0.0, "NO EXCEDENTE", "8.67%")]
        [InlineData(120, 0, 100, 120, 20.0, "EXCEDENTE", "10.00%")]
        [InlineData(120, 0, 0, 120, null, null, null)]
        public void SuperficiesUtilExcedenteYTolerancia(double lev, double residual, double testimonio, double util, double? excedente, string mensaje, string tolerancia)
        {
            var ctl = new CtlSuperficies { Formato = "0.00" };
            ctl.SetArea(TipoAreaPredio.RESIDUAL, residual);
            ctl.SupTestimonio = testimonio;
            ctl.SupLevantamiento = lev;
            Assert.Equal(util, ctl.SuperficieUtil);
            Assert.Equal(excedente, ctl.SuperficieExcedente);
            var tip = (ToolTip)typeof(CtlSuperficies).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctl);
            string texto = tip.GetToolTip(Hijo<Button>(ctl, "btnInforExcedente"));
            if (mensaje == null) Assert.Equal("", texto);
            else Assert.StartsWith(mensaje + Environment.NewLine, texto);
            if (tolerancia != null) Assert.Contains("Tolerancia: " + tolerancia, texto);
        }

        [Theory]
        [InlineData(TipoRegistroPredio.Ninguno, false, false, false)]
        [InlineData(TipoRegistroPredio.Terreno, false, false, true)]
        [InlineData(TipoRegistroPredio.PropiedadUnifamiliar, true, false, true)]
        [InlineData(TipoRegistroPredio.MatrizPH, true, true, true)]
        [InlineData(TipoRegistroPredio.PropiedadHorizontal, false, true, true)]
        public void InicialHabilitaSegunTipo(TipoRegistroPredio tipo, bool edificaciones, bool ph, bool aceptar)
        {
            var frm = new FrmInicial { TipoRegistro = TipoRegistroPredio.MatrizPH };
            frm.TipoRegistro = tipo;
            Assert.Equal(new[] { edificaciones, ph, aceptar },
                new[] { "grpEdificaciones", "grpPH", "btnAceptar" }.Select(n => Hijo<Control>(frm, n).Enabled));
        }

        [Fact]
        public void TipoDocumentoDelPropietarioIdaYVuelta()
        {
            var ctl = new CtlLstPropietarios();
            var prop = new Propietario("A", "B", "C", 100, TipoDocumentoIdentidad.SinEspecificar, "1", "LP");
            ctl.ListaPropietarios.AddRange(new[] { prop, new Propietario() });
            var frm = new Form();
            frm.Controls.Add(ctl);
            frm.Show();
            Application.DoEvents();
            var dgv = Hijo<DataGridView>(ctl, "dgvPropietarios");
            var textos = ((BindingSource)((DataGridViewComboBoxColumn)dgv.Columns["TipoDocumento"]).DataSource)
                .Cast<KeyValuePair<TipoDocumentoIdentidad, string>>().ToDictionary(kv => kv.Key, kv => kv.Value);
            Assert.Equal(new[] { "S/E", " " }, new[] { textos[TipoDocumentoIdentidad.SinEspecificar], textos[TipoDocumentoIdentidad.Ninguno] });
            Assert.Equal(TipoDocumentoIdentidad.SinEspecificar, dgv.Rows[0].Cells["TipoDocumento"].Value);
            dgv.Rows[0].Cells["TipoDocumento"].Value = TipoDocumentoIdentidad.Extranjero;
            Assert.Equal(TipoDocumentoIdentidad.Extranjero, prop.TipoDocumento);
            frm.Dispose();
        }
    }
}
