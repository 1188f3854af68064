/*
 * Runs the record-editing commands (inicial, metadatos, propietarios, derechos, unidadesph,
 * superficies) through Program.Ejecutar. The static dialog hook is replaced by a delegate that
 * acts on the form as a user would and picks the dialog result, and each test then reloads the
 * .fdrx file to check what was written. Other tests build FrmInicial, CtlSuperficies or
 * CtlLstPropietarios directly. They check which groups get enabled for each record type, the
 * derived useful and surplus areas with their tooltip, and the two-way binding of the owner grid's
 * document-type combo.
 */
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
    [Collection("Dialogos")]
    public class ControlesTests
    {
        // Runs a command with the dialog replaced by `usuario`, which gets the form and answers for the user.
        static PredioCatastro Comando(string comando, string archivo, Func<Form, DialogResult> usuario)
        {
            // The hook is swapped for the duration of one command and restored in finally, and
            // every command must exit with 0 before the file is reloaded.
            var antes = Program.MostrarDialogo;
            Program.MostrarDialogo = usuario;
            try { Assert.Equal(0, Program.Ejecutar(new[] { comando, archivo })); }
            finally { Program.MostrarDialogo = antes; }
            return PredioCatastro.FromFile(archivo);
        }

        /// <summary>
        /// Only direct children of the form are searched, and exactly one of type T must exist.
        /// </summary>
        static T Ctl<T>(Form f) where T : Control => f.Controls.OfType<T>().Single();
        static T Hijo<T>(Control c, string nombre) where T : Control => (T)c.Controls.Find(nombre, true).Single();

        /// <summary>
        /// With no record given, the shared stub file is copied. Otherwise the given record is
        /// exported to a fresh temporary path.
        /// </summary>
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
            // The temporary path has no file yet, so this first run makes a new record from what
            // the form holds.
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

            // The second run opens the file just written, so the form must show the saved values
            // first. Then a telephone change made there must reach the file as well.
            Comando("inicial", archivo, f =>
            {
                var frm = (FrmInicial)f;
                Assert.Equal(TipoRegistroPredio.MatrizPH, frm.TipoRegistro);
                Assert.Equal(new[] { 3, 4, 1 }, new[] { frm.NumeroBloques, frm.Pisos, frm.Sotanos });
                Assert.Equal(TipoModoPH.ANTIGUO, frm.ModoPH);
                Assert.Equal("ARQ. ROJAS", frm.PropesionalResponsable);
                // The solicitante comes back as pipe-separated fields, with the unset ones left
                // empty.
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
                // Deleting a grid row removes that attribute key from the record. OTRA_CLAVE is
                // left in the grid and keeps its value.
                dgv.Rows.Remove(dgv.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "MI_CLAVE"));
                // NUMERO_TRAMITE was never set on the record, yet its row must exist in the grid,
                // or Single would throw.
                dgv.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "NUMERO_TRAMITE").Cells[1].Value = "T-7";
                return DialogResult.OK;
            });
            Assert.Equal("2", p.GetAttribute("NUMERO_PISOS"));
            Assert.Equal("y", p.GetAttribute("OTRA_CLAVE"));
            Assert.Equal("T-7", p.GetAttribute("NUMERO_TRAMITE"));
            Assert.False(p.Attributos.ContainsKey("MI_CLAVE"));
        }

        // Clicks the host's Agregar and types the values into the row it makes current, as the user does.
        static void Agregar(Form f, params (string columna, string texto)[] valores)
        {
            // The host form is expected to have a single FlowLayoutPanel, whose Agregar button
            // adds the row.
            f.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Agregar").PerformClick();
            var dgv = f.Controls[0].Controls.OfType<DataGridView>().Single();
            // The grid can't add rows by itself, so rows appear only through Agregar, which makes
            // the new last row current.
            Assert.False(dgv.AllowUserToAddRows);
            Assert.Equal(dgv.Rows.Count - 1, dgv.CurrentCell.RowIndex);
            foreach (var (columna, texto) in valores)
            {
                // Each value goes through BeginEdit, the editing control and EndEdit, so it is
                // committed the way typed text is, not by setting Value.
                dgv.CurrentCell = dgv.CurrentRow.Cells[columna];
                dgv.BeginEdit(true);
                dgv.EditingControl.Text = texto;
                dgv.EndEdit();
            }
        }

        // Shows the host form, lets `usuario` act in it and answers `respuesta`.
        static Func<Form, DialogResult> Usuario(Action<Form> usuario, DialogResult respuesta = DialogResult.OK) => f =>
        {
            // The form is shown and the message queue is pumped so its controls and grid exist
            // before the user acts. It is hidden again before the result is returned.
            f.Show();
            Application.DoEvents();
            usuario(f);
            f.Hide();
            return respuesta;
        };

        [Fact]
        public void PropietariosSeAgreganDesdeElAnfitrion()
        {
            string archivo = Registro();
            byte[] original = File.ReadAllBytes(archivo);
            // Answering Cancel after adding an owner must leave the file byte-for-byte unchanged.
            Comando("propietarios", archivo, Usuario(f => Agregar(f, ("apPaterno", "ROCA")), DialogResult.Cancel));
            Assert.Equal(original, File.ReadAllBytes(archivo));

            var p = Comando("propietarios", archivo, Usuario(f =>
            {
                Agregar(f, ("apPaterno", "PEREZ"), ("Nombres", "ANA"), ("NumeroDocumento", "999"), ("Porcentaje", "25"));
                Agregar(f, ("apPaterno", "ROCA"), ("Nombres", "LUIS"), ("NumeroDocumento", "888"), ("Porcentaje", "25"));
            }));
            // The stub's two owners plus the two added make four, so Skip(2) reads only the new
            // ones, with "25" stored as the double 25.0.
            Assert.Equal(4, p.Propietarios.Count);
            Assert.Equal(new object[] { "PEREZ", "ANA", "999", 25.0, "ROCA", "LUIS", "888", 25.0 },
                p.Propietarios.Skip(2).SelectMany(x => new object[] { x.Paterno, x.Nombres, x.NumeroDocumento, x.Porcentaje }));
        }

        [Fact]
        public void DerechosSeAgreganALaListaVacia()
        {
            var p = Comando("derechos", Registro(), Usuario(f =>
            {
                // The stub has no derechos, so the two typed rows are the whole list, with "612.5"
                // read back as 612.5.
                Agregar(f, ("Notario", "NOTARIA 3"), ("Matricula", "2.01.1.99.0001"), ("Superficie", "612.5"));
                Agregar(f, ("Notario", "NOTARIA 7"), ("Matricula", "2.01.1.99.0002"), ("Superficie", "100"));
            }));
            Assert.Equal(new object[] { "NOTARIA 3", "2.01.1.99.0001", 612.5, "NOTARIA 7", "2.01.1.99.0002", 100.0 },
                p.ListaDerechoProp.SelectMany(d => new object[] { d.Notario, d.Matricula, d.Superficie }));
        }

        [Theory]
        [InlineData(TipoModoPH.ANTIGUO, "AConstruidaPrivada_")]
        [InlineData(TipoModoPH.VIGENTE, "ACubiertaPrivada_")]
        public void UnidadesPHSeAgreganSegunModoDelRegistro(TipoModoPH modo, string columnaArea)
        {
            // The record's ModoPH decides the area column: AConstruidaPrivada_ for ANTIGUO and
            // ACubiertaPrivada_ for VIGENTE. The saved units come back as FraccAntiguo or
            // FraccVigente to match.
            string archivo = Registro(new PredioCatastro(TipoRegistroPredio.MatrizPH, 1) { ModoPH = modo });
            Comando("unidadesph", archivo, Usuario(f =>
            {
                Agregar(f, ("Descripcion_", "DEPTO A"), ("NumeroPH_", "PH-1"), (columnaArea, "80.5"));
                Agregar(f, ("Descripcion_", "DEPTO B"), ("NumeroPH_", "PH-2"), (columnaArea, "70.25"));
            }));
            // Reopening must show exactly the two saved units, with no extra blank row because the
            // grid doesn't add rows.
            var p = Comando("unidadesph", archivo, Usuario(f => Assert.Equal(2, f.Controls[0].Controls.OfType<DataGridView>().Single().Rows.Count)));
            Assert.Equal(new[] { "PH-1", "PH-2" }, p.UnidadesPH.Select(u => u.NumeroPH));
            Assert.All(p.UnidadesPH, u => Assert.Equal(modo, u.ModoPH));
            double[] areas = modo == TipoModoPH.ANTIGUO ? p.UnidadesPH.Cast<FraccAntiguo>().Select(u => u.AConstruidaPrivada).ToArray()
                : p.UnidadesPH.Cast<FraccVigente>().Select(u => u.ACubiertaPrivada).ToArray();
            Assert.Equal(new[] { 80.5, 70.25 }, areas);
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
                // Useful area is levantamiento minus residual, and changing testimonio afterwards
                // must not move it.
                ctl.SetArea(TipoAreaPredio.RESIDUAL, 20);
                Assert.Equal(lev - 20, ctl.SuperficieUtil);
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
            // The tooltip component is a private field, so it is read through reflection to get
            // the text shown on the info button.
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
            // The form starts as MatrizPH, where all three controls are enabled, so each case
            // shows what its own type turns off.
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
            // The form is shown and its messages pumped so the owner grid binds to the list before
            // its cells are read.
            frm.Show();
            Application.DoEvents();
            var dgv = Hijo<DataGridView>(ctl, "dgvPropietarios");
            // The TipoDocumento combo column takes its choices from a BindingSource of
            // enum-to-text pairs. SinEspecificar shows as "S/E" and Ninguno as a single space.
            var textos = ((BindingSource)((DataGridViewComboBoxColumn)dgv.Columns["TipoDocumento"]).DataSource)
                .Cast<KeyValuePair<TipoDocumentoIdentidad, string>>().ToDictionary(kv => kv.Key, kv => kv.Value);
            Assert.Equal(new[] { "S/E", " " }, new[] { textos[TipoDocumentoIdentidad.SinEspecificar], textos[TipoDocumentoIdentidad.Ninguno] });
            Assert.Equal(TipoDocumentoIdentidad.SinEspecificar, dgv.Rows[0].Cells["TipoDocumento"].Value);
            // Setting the cell writes the new document type straight through to the bound
            // Propietario object.
            dgv.Rows[0].Cells["TipoDocumento"].Value = TipoDocumentoIdentidad.Extranjero;
            Assert.Equal(TipoDocumentoIdentidad.Extranjero, prop.TipoDocumento);
            frm.Dispose();
        }
    }
}
