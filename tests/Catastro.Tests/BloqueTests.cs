/*
 * Drives the block editor (FrmBloqueSimple) both through the `bloque` command, with the static
 * dialog hook swapped for a delegate that types into the form, and directly, by showing the form
 * and clicking its buttons. Llenar puts together a block that passes validation. The save test
 * reloads the .fdrx file and reads each table by block index. The validation test breaks one rule
 * at a time and reads the modal result. The carport test checks the areas derived from the uso
 * rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVINO.Catastro.Controles;
using BRIVINO.Catastro.Datos;
using Xunit;

namespace Catastro.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection never run at the same time, which matters because both
    /// test classes here replace the static Program.MostrarDialogo.
    /// </summary>
    [Collection("Dialogos")]
    public class BloqueTests
    {
        /// <summary>
        /// Find with true searches nested controls too; Single throws when the name matches no
        /// control or several.
        /// </summary>
        static T Hijo<T>(Control c, string nombre) where T : Control => (T)c.Controls.Find(nombre, true).Single();
        static CtlBloqueDatos[] Materiales(Form f) =>
            new[] { "pnlObraGruesa", "pnlAcababos" }.SelectMany(p => Hijo<Panel>(f, p).Controls.OfType<CtlBloqueDatos>()).ToArray();

        // Picks a row from the uso/destino catalog as the user does and types its percentage.
        static void Elegir(Form f, string ctl, string item, string valor)
        {
            var du = Hijo<CtlDestinoUso>(f, ctl);
            Hijo<ComboBox>(du, "cbxCatalogo").SelectedItem = item;
            du.dgvBloque.CurrentCell.Value = valor;
        }

        // A block that passes validation: each material group 100 % in its first row, uso and destino 100 %,
        // year built, one physical state, a base level.
        static void Llenar(Form f)
        {
            // Column 1 holds the percentage, so 100 in row 0 makes each material group total
            // exactly 100 %.
            foreach (CtlBloqueDatos m in Materiales(f)) m.dgvBloque[1, 0].Value = "100";
            Elegir(f, "ctlUso", "106 - GARAJE", "40");
            Elegir(f, "ctlUso", "101 - VIVIENDA", "60");
            Elegir(f, "ctlDestino", "102 - COMERCIO", "100");
            Hijo<CtlDepreciacion>(f, "ctlDepreciacion1").dgvBloque[1, 0].Value = "1995";
            // Row 1 of the four physical states is marked, which the save test reads back as 0, 1,
            // 0, 0.
            Hijo<CtlEstadoFisico>(f, "ctlEstadoFisico1").dgvBloque[1, 1].Value = "X";
            Hijo<CtlBloqueDatos2>(f, "ctlBloqueNiveles").dgvBloque[1, 0].Value = "-1.5";
        }

        static FrmBloqueSimple Abrir()
        {
            var frm = new FrmBloqueSimple();
            // The form gets its data from the shared stub record, and Llenar then overwrites the
            // cells that validation checks.
            frm.SetDatosConstruccion(PredioCatastro.FromFile(RegistroTests.Stub), 0);
            frm.Show();
            Llenar(frm);
            return frm;
        }

        // Runs `bloque archivo n` with the dialog replaced by `usuario`, who answers OK.
        static PredioCatastro Bloque(string archivo, string n, Action<Form> usuario)
        {
            // The previous hook is restored in finally, so a failing assertion doesn't leave this
            // test's user in place for later tests.
            var antes = Program.MostrarDialogo;
            Program.MostrarDialogo = f => { usuario(f); return DialogResult.OK; };
            try { Assert.Equal(0, Program.Ejecutar(new[] { "bloque", archivo, n })); }
            finally { Program.MostrarDialogo = antes; }
            return PredioCatastro.FromFile(archivo);
        }

        [Fact]
        public void BloqueGuardaLoIngresadoSoloEnEseBloque()
        {
            string archivo = RegistroTests.Temp(".fdrx");
            File.Copy(RegistroTests.Stub, archivo);
            // Block "2" is saved at index 1 of each table. The PH test below shows block "1" going
            // to index 0.
            var p = Bloque(archivo, "2", Llenar);
            // The same file is asked for block 3 through Main, with no replacement dialog, and the
            // test expects exit code 1.
            Assert.Equal(1, Program.Main(new[] { "bloque", archivo, "3" }));

            var materiales = p.ObraGruesa.Concat(p.Acabados).ToList();
            // Nine material groups, spread across the obra gruesa and acabados panels.
            Assert.Equal(9, materiales.Count);
            Assert.All(materiales, mc => Assert.Equal(100m, mc[0][1]));
            Assert.Equal(new[] { "106 - GARAJE", "101 - VIVIENDA" }, p.Usos.DescriptionToArray());
            // The usos keep the order in which Llenar picked them: GARAJE 40 first, then VIVIENDA
            // 60.
            Assert.Equal(new[] { 40m, 60m }, p.Usos.Cast<ItemBloques>().Select(i => i[1]));
            Assert.Equal(100m, p.Destinos.GetByDescription("102 - COMERCIO")[1]);
            Assert.Equal(1995m, p.Depreciacion[0][1]);
            Assert.Equal(new[] { 0m, 1m, 0m, 0m }, p.EstadoFisico.Cast<ItemBloques>().Select(i => i[1]));
            Assert.Equal(-1.5m, p.NivelBaseBloques[0][1]);
            var tablas = materiales.Cast<ItemsCollection>().Concat(new[] { p.Usos, p.Destinos, p.Depreciacion, p.EstadoFisico, p.NivelBaseBloques });
            // Index 0 belongs to block 1, so every table must still hold 0 there after block 2 was
            // saved.
            Assert.All(tablas.SelectMany(t => t.Cast<ItemBloques>()), i => Assert.Equal(0m, i[0]));
        }

        [Fact]
        public void BloqueDeUnidadPHGuardaSinNivelBase()
        {
            string archivo = RegistroTests.Temp(".fdrx");
            PredioCatastro.ExportToFile(new PredioCatastro(TipoRegistroPredio.PropiedadHorizontal, 1), archivo);
            var p = Bloque(archivo, "1", f => Elegir(f, "ctlUso", "101 - VIVIENDA", "100"));
            // A propiedad horizontal unit's record keeps no base-level table at all.
            Assert.Null(p.NivelBaseBloques);
            Assert.Equal(100m, p.Usos.GetByDescription("101 - VIVIENDA")[0]);
        }

        [Theory]
        [InlineData("material>100", "la suma es mayor al 100% (110%)")]
        [InlineData("material<100", "la suma es menor al 100%. (60%)")]
        [InlineData("uso", "En 'USO' el porcentaje debe sumar 100% (40%)")]
        [InlineData("destino", "En 'DESTINO' el porcentaje es mayor al 100% (150%)")]
        [InlineData("año", "el año de construcción no es valido")]
        [InlineData("refaccion", "mayor al 90%, deberia considerarse como nuevo")]
        [InlineData("sin estado", "no se ha espcificado el estado físico")]
        [InlineData("dos estados", "solo es posible un valor para el estado físico")]
        public void ValidarSenalaLoQueQuedoMal(string caso, string mensaje)
        {
            // Each case takes Llenar's valid block and breaks exactly one rule, so the report must
            // say one error was found.
            var frm = Abrir();
            var m = Materiales(frm)[0].dgvBloque;
            var dep = Hijo<CtlDepreciacion>(frm, "ctlDepreciacion1").dgvBloque;
            var ef = Hijo<CtlEstadoFisico>(frm, "ctlEstadoFisico1").dgvBloque;
            switch (caso)
            {
                // Row 1 gets 10 on top of row 0's 100, which gives 110 %.
                case "material>100": m[1, 1].Value = "10"; break;
                case "material<100": m[1, 0].Value = "60"; break;
                // Clearing VIVIENDA's 60 leaves only GARAJE's 40 in uso.
                case "uso": Hijo<CtlDestinoUso>(frm, "ctlUso").dgvBloque[1, 1].Value = ""; break;
                // Adding VIVIENDA 50 to COMERCIO 100 gives 150 % in destino.
                case "destino": Elegir(frm, "ctlDestino", "101 - VIVIENDA", "50"); break;
                case "año": dep[1, 0].Value = "1400"; break;
                // A refurbishment percentage of 95 goes past the 90 % limit named in the message.
                case "refaccion": dep[1, 1].Value = "2000"; dep[1, 2].Value = "95"; break;
                case "sin estado": ef[1, 1].Value = ""; break;
                case "dos estados": ef[1, 2].Value = "X"; break;
            }
            // The result opens modally; a timer of that dialog's loop reads and closes it.
            string resultado = null;
            // A Windows Forms timer ticks on the UI message loop. The modal dialog's own loop
            // keeps dispatching it while PerformClick is blocked.
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // Any open form other than the block editor is taken to be the result dialog. The
                // timer keeps polling until that dialog appears.
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x != frm);
                if (d == null) return;
                t.Stop();
                // The texts of the dialog's top-level controls are joined so the asserts can
                // search for substrings.
                resultado = string.Join("\n", d.Controls.Cast<Control>().Select(c => c.Text));
                d.Close();
            };
            t.Start();
            Hijo<Button>(frm, "btnValidar").PerformClick();
            frm.Dispose();
            Assert.Contains("Errores encontrados: 1", resultado);
            Assert.Contains(mensaje, resultado);
        }

        [Theory]
        [InlineData("106 - GARAJE", 60)]
        [InlineData("112 - CARPORT", 60)]
        [InlineData("103 - OFICINA", 0)]
        public void CarportDelUsoSaleDeLaSuperficieUtil(string uso, double carport)
        {
            var frm = Abrir();
            // Every case except GARAJE clears GARAJE's row 0 and picks the other uso at 40 %,
            // leaving VIVIENDA at 60.
            if (uso != "106 - GARAJE")
            {
                Hijo<CtlDestinoUso>(frm, "ctlUso").dgvBloque[1, 0].Value = "";
                Elegir(frm, "ctlUso", uso, "40");
            }
            var sup = Hijo<CtlBloqueSuperficies>(frm, "ctlBloqueSuperficies1").dgvBloque;
            // The two surfaces total 150, so a carport uso at 40 % moves 150 × 0.4 = 60 out of the
            // useful area, leaving 90. OFICINA moves 0 and leaves 150.
            sup[1, 0].Value = "100";
            sup[1, 1].Value = "50";
            var link = Hijo<LinkLabel>(frm, "linkLabel1");
            // LinkLabel has no public way to raise a click, so its protected OnLinkClicked is
            // invoked through reflection with the first link.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            Assert.Equal(carport.ToString(frm.FormatoNro), Hijo<TextBox>(frm, "txtSupCarport").Text);
            Assert.Equal((150 - carport).ToString(frm.FormatoNro), Hijo<TextBox>(frm, "txtSupEdifUtil").Text);
            frm.Dispose();
        }
    }
}
