// Arranque del programa: cada comando hace lo que hacía el comando del programa CAD que alojaba
// estas librerías (el anfitrión no se reconstruye). Uso: Catastro.exe <comando> <archivo> [más argumentos]
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRIVINO.Catastro.Controles;
using BRIVINO.Catastro.Controles.Imprimir;
using BRIVINO.Catastro.Datos;
using RenlaRio;

namespace Catastro
{
    /// <summary>
    /// Ejecutar loads the record named by the second argument, runs the command's form, preview,
    /// printout or export on it, and writes it back to the same file only when an editing dialog
    /// was accepted. Main turns argument errors into exit code 1 and the usage text. The command
    /// paths share one pattern: fill a form or control from the record, show it through
    /// MostrarDialogo, copy the results back on OK.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed to standard error, after the error message, whenever Main catches an
        /// ArgumentException.
        /// </summary>
        const string Uso =
@"Uso: Catastro.exe <comando> <archivo> [más argumentos]
Comandos:
  convertir <entrada> <salida>   guarda el registro en el formato de la extensión de salida (.fdrx, .fdrz, .ixbenor)
  pdf <archivo> <salida.pdf>     ficha PDF del registro, según su tipo (unifamiliar/terreno, matriz PH, unidad PH)
  pdffotos <archivo> <salida.pdf>      ficha PDF de fotografías del registro
  pdfcatastral <archivo> <salida.pdf>  ficha catastral PDF (materiales y mapa del lote)
  inicial <archivo>              datos iniciales del registro; si el archivo no existe crea un registro nuevo
  metadatos <archivo>            metadatos (atributos) del registro
  propietarios <archivo>         propietarios
  derechos <archivo>             derechos propietarios (testimonios)
  unidadesph <archivo>           unidades PH, antiguas o vigentes según el modo PH del registro
  superficies <archivo>          superficies: levantamiento, corregidas, testimonio y áreas; calcula útil y excedente
  web <archivo> <salida.html>    página 3D del registro (three.js) con sus librerías, en la carpeta de la página
  mapa <archivo>                 mapa del registro (capas y bloques); ""Adjuntar a fotos"" agrega el plano a sus fotos
  ficha <archivo>                ficha de papel del registro, según su tipo, en vista previa (desde allí se imprime)
  fotos <archivo>                páginas de fotografías del registro, en vista previa
  fichamapa <archivo> [salida.png]  mapa del lote en vista previa; con salida, guardado como PNG
  bloque <archivo> <n>           datos del bloque edificado n (1 = B1): materiales, uso, destino, depreciación, estado físico y nivel base
  formulario <archivo>           formulario único de registro catastral (formulario, mapa y fotos) en vista previa
  levantamiento <archivo>        plano del levantamiento topográfico del lote en vista previa
  plano <archivo>                plano del inmueble (hoja 200×200 mm): Adjuntar a fotos lo guarda como foto ""PLANO INMUEBLE"", Imprimir lo envía a la impresora";

        /// <summary>Muestra los diálogos de los comandos; las pruebas lo sustituyen.</summary>
        internal static Func<Form, DialogResult> MostrarDialogo = f => f.ShowDialog();

        /// <summary>
        /// Windows Forms dialogs and print previews are shown from this thread, which must be a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Only ArgumentException becomes exit code 1 with the usage text; any other exception
            // propagates out of Main.
            try
            {
                return Ejecutar(args);
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(Uso);
                return 1;
            }
        }

        /// <summary>
        /// Returns 0 on success and 1 only when the web command fails to write its files; every
        /// argument or format problem is thrown as ArgumentException for Main to report.
        /// </summary>
        public static int Ejecutar(string[] args)
        {
            // Both the command and the file are required, so "Catastro.exe pdf" alone fails here
            // before anything is loaded.
            if (args.Length < 2) throw new ArgumentException("Faltan argumentos.");
            string comando = args[0], archivo = args[1];
            PredioCatastro predio = null;
            // Only "inicial" on a path that does not exist yet continues with predio null; every
            // other command, and "inicial" on an existing file, must load a record, and FromFile
            // returning null is reported as an unknown format.
            if (comando != "inicial" || File.Exists(archivo))
            {
                if (!File.Exists(archivo)) throw new ArgumentException("No existe el archivo " + archivo);
                predio = PredioCatastro.FromFile(archivo);
                if (predio == null) throw new ArgumentException("Formato de archivo desconocido: " + archivo);
            }
            // Set only by the editing commands, through the assignments inside their if
            // conditions; view, export and print commands leave it false, so the input file is not
            // rewritten by them.
            bool guardar = false;
            switch (comando)
            {
                case "convertir":
                    // The output format follows the extension of the second path; guardar stays
                    // false, so the input file is left as it was.
                    PredioCatastro.ExportToFile(predio, Arg(args, 2));
                    break;
                case "inicial":
                    using (FrmInicial frm = new FrmInicial())
                    {
                        // An existing record prefills the form with its current values; a new one
                        // starts from the form's own defaults.
                        if (predio != null) { VerInicial(frm, predio); frm.EnablePartial(); }
                        // GuardarInicial may build a new record, which replaces predio so the
                        // final export creates the file at archivo.
                        if (guardar = MostrarDialogo(frm) == DialogResult.OK) predio = GuardarInicial(frm, predio);
                    }
                    break;
                case "metadatos":
                    using (FrmMetadatos frm = new FrmMetadatos())
                    {
                        // SaveTo writes the accepted values into the same attribute object the
                        // record holds, so the export at the end picks them up.
                        frm.SetValues(predio.Attributos);
                        if (guardar = MostrarDialogo(frm) == DialogResult.OK) frm.SaveTo(predio.Attributos);
                    }
                    break;
                case "propietarios":
                    // Las listas se llenan antes de que el anfitrión enlace la grilla: en Mono una grilla enlazada y vacía
                    // falla con la primera fila agregada por su BindingSource (SetPropietarios, AddUnidadPH...).
                    CtlLstPropietarios ctlProp = new CtlLstPropietarios();
                    ctlProp.ListaPropietarios.AddRange(predio.Propietarios);
                    // On Accept the control's list replaces the record's list; on Cancel the
                    // record keeps its own list.
                    if (guardar = Anfitrion(ctlProp, "Propietarios", () => ctlProp.AddPropietario(new Propietario()))) predio.Propietarios = ctlProp.ListaPropietarios;
                    break;
                case "derechos":
                    CtlLstDerechoProp ctlDer = new CtlLstDerechoProp();
                    ctlDer.ListaDerechosProps.AddRange(predio.ListaDerechoProp);
                    if (guardar = Anfitrion(ctlDer, "Derechos propietarios", () => ctlDer.AddDerechoPropietario(new DerechoPropietario()))) predio.ListaDerechoProp = ctlDer.ListaDerechosProps;
                    break;
                case "unidadesph":
                    // The record's PH mode picks the control; OfType loads only the units of the
                    // matching fraction type, so units of the other type are not shown in it.
                    if (predio.ModoPH == TipoModoPH.ANTIGUO)
                    {
                        CtlListaPHAnt ctlAnt = new CtlListaPHAnt { SoloLectura = false };
                        ctlAnt.UnidadesPH.AddRange(predio.GetUnidadesPH().OfType<FraccAntiguo>());
                        // The control's AddUnidadPH is handed to Anfitrion as the action of its
                        // Agregar button.
                        if (guardar = Anfitrion(ctlAnt, "Unidades PH (antiguas)", ctlAnt.AddUnidadPH)) predio.ActualizarUnidadesPH(ctlAnt.GetUnidadesPH());
                    }
                    else
                    {
                        CtlListaPHVigente ctlVig = new CtlListaPHVigente { SoloLectura = false };
                        ctlVig.UnidadesPH.AddRange(predio.GetUnidadesPH().OfType<FraccVigente>());
                        if (guardar = Anfitrion(ctlVig, "Unidades PH (vigentes)", ctlVig.AddUnidadPH)) predio.ActualizarUnidadesPH(ctlVig.GetUnidadesPH());
                    }
                    break;
                case "superficies":
                    CtlSuperficies ctlSup = new CtlSuperficies();
                    VerSuperficies(ctlSup, predio);
                    // No Agregar action is given, so the host form shows only Aceptar and
                    // Cancelar.
                    if (guardar = Anfitrion(ctlSup, "Superficies")) GuardarSuperficies(ctlSup, predio);
                    break;
                case "mapa":
                    using (FrmMapa frm = new FrmMapa())
                    {
                        frm.SetPredioCatastro(predio);
                        // On OK the form's plan is stored in the record (Uso's "Adjuntar a fotos")
                        // and the record is saved at the end.
                        if (guardar = MostrarDialogo(frm) == DialogResult.OK) frm.SavePlanoTo(predio);
                    }
                    break;
                case "bloque":
                    int n;
                    // n is one-based: with three blocks, "bloque f.fdrx 2" passes index 1 to the
                    // form, while 0, 4 or a non-number are rejected.
                    if (!int.TryParse(Arg(args, 2), out n) || n < 1 || n > predio.NumeroBloques)
                        throw new ArgumentException("No existe el bloque " + args[2] + " (el registro tiene " + predio.NumeroBloques + ").");
                    using (FrmBloqueSimple frm = new FrmBloqueSimple())
                    {
                        frm.SetDatosConstruccion(predio, n - 1);
                        if (guardar = MostrarDialogo(frm) == DialogResult.OK) frm.GuardarDatos(predio);
                    }
                    break;
                case "pdf":
                    XFichaBase ficha = FichaPdf(predio);
                    // Record types outside the four mapped by FichaPdf have no PDF sheet and end
                    // as a usage error.
                    if (ficha == null) throw new ArgumentException("No hay ficha PDF para el tipo de registro " + predio.TipoRegistro);
                    ficha.SetPredio(predio);
                    ficha.PrintToFile(Arg(args, 2), true);
                    break;
                case "pdffotos":
                    XFichaFotos fotos = new XFichaFotos();
                    fotos.SetPredio(predio);
                    fotos.PrintToFile(Arg(args, 2), true);
                    break;
                case "pdfcatastral":
                    FichaCatastral.CrearPDF(predio, Arg(args, 2));
                    break;
                case "plano":
                    using (FrmMapa2 frm = new FrmMapa2())
                    {
                        frm.SetPredioCatastro(predio);
                        // OK stores the plan and saves the record; Yes sends the pages to the
                        // printer without saving; any other result does nothing.
                        DialogResult res = MostrarDialogo(frm);
                        if (guardar = res == DialogResult.OK) frm.SavePlanoTo(predio);
                        else if (res == DialogResult.Yes)
                        {
                            frm.PaginasFornulario.AccionImprimir = PrintAction.PrintToPrinter;
                            Imprimir(frm.PaginasFornulario);
                        }
                    }
                    break;
                case "web":
                    // Las librerías y texturas van junto a la página, que carga todo por nombre de archivo.
                    string pagina = Path.GetFullPath(Arg(args, 2));
                    Directory.CreateDirectory(Path.GetDirectoryName(pagina));
                    // Either writer reporting failure ends the command with exit code 1; the
                    // record is not saved.
                    if (!WrapperThreejs.WriteWebAppFiles(Path.GetDirectoryName(pagina), true) || !WrapperThreejs.WriteMainWebAppFiles(predio, pagina)) return 1;
                    break;
                case "ficha":
                case "fotos":
                case "fichamapa":
                    FichaBase hoja = Hoja(comando, predio);
                    if (hoja == null) throw new ArgumentException("No hay " + comando + " para el tipo de registro " + predio.TipoRegistro);
                    // Hoja builds a FichaMapa for this command, so the cast holds; with an output
                    // path the image is written as PNG and no preview opens.
                    if (comando == "fichamapa" && args.Length > 2) ((FichaMapa)hoja).PrintToImage().Save(args[2], ImageFormat.Png);
                    else VistaPrevia(hoja);
                    break;
                case "formulario":
                case "levantamiento":
                    VistaPrevia(Formulario(comando, predio));
                    break;
                default:
                    throw new ArgumentException("Comando desconocido: " + comando);
            }
            // The record goes back to the path it was read from, in the format that path's
            // extension selects.
            if (guardar) PredioCatastro.ExportToFile(predio, archivo);
            return 0;
        }

        /// <summary>Muestra la hoja en una vista previa, desde donde se imprime en la impresora predeterminada.</summary>
        static void VistaPrevia(PrintDocument hoja)
        {
            using (PrintPreviewDialog vista = new PrintPreviewDialog { Document = hoja })
            {
                // El botón Imprimir de la vista previa de Mono (el primero de su ToolBar) no imprime: lo hace el anfitrión.
                foreach (ToolBar barra in vista.Controls.OfType<ToolBar>())
                    barra.ButtonClick += (s, e) => { if (e.Button == barra.Buttons[0]) Imprimir(hoja); };
                // The document is disposed with neither the dialog nor this method; it stays
                // usable for Imprimir from the toolbar handler while the dialog is open.
                MostrarDialogo(vista);
            }
        }

        /// <summary>Imprime la hoja en la impresora; la vista previa de Mono deja su controlador en el documento.</summary>
        static void Imprimir(PrintDocument hoja)
        {
            // The previous controller is put back after printing, so a preview that set its own
            // controller on the document keeps working with it.
            PrintController vista = hoja.PrintController;
            hoja.PrintController = new StandardPrintController();
            hoja.Print();
            hoja.PrintController = vista;
        }

        /// <summary>Formulario anfitrión de un control, con Aceptar y Cancelar; con <paramref name="agregar"/>, también Agregar,
        /// que agrega una fila a la grilla del control por su propio método y la deja lista para escribir.</summary>
        static bool Anfitrion(Control ctl, string titulo, Action agregar = null)
        {
            // At least 420 wide, and 40 taller than the control to make room for the 36-high
            // button strip.
            using (Form frm = new Form { Text = titulo, ClientSize = new Size(Math.Max(ctl.Width, 420), ctl.Height + 40), StartPosition = FormStartPosition.CenterScreen })
            {
                // Right-to-left flow puts the first button added, Cancelar, at the right edge,
                // then Aceptar, then Agregar leftmost.
                FlowLayoutPanel botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                Button cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
                botones.Controls.Add(cancelar);
                botones.Controls.Add(new Button { Text = "Aceptar", DialogResult = DialogResult.OK });
                // The Agregar path needs the control to hold exactly one DataGridView among its
                // direct children; Single throws otherwise.
                if (agregar != null)
                {
                    // La fila nueva de la grilla no se usa: en Mono, dejar una fila nueva escrita cuelga la grilla.
                    DataGridView dgv = ctl.Controls.OfType<DataGridView>().Single();
                    dgv.AllowUserToAddRows = false;
                    Button btnAgregar = new Button { Text = "Agregar" };
                    btnAgregar.Click += (s, e) =>
                    {
                        agregar();
                        dgv.Focus();
                        // With the user's new-row placeholder turned off, the last row is the row
                        // the control's own method just appended, and editing starts in its first
                        // visible cell.
                        dgv.CurrentCell = dgv.Rows[dgv.Rows.Count - 1].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                    };
                    botones.Controls.Add(btnAgregar);
                }
                // The control is added before the button strip: docking lays out later children
                // first, so the strip takes the bottom edge and the control fills what remains
                // instead of lying under it.
                ctl.Dock = DockStyle.Fill;
                frm.Controls.Add(ctl);
                frm.Controls.Add(botones);
                // Escape closes the form as Cancel; no AcceptButton is set, so Enter does not
                // accept.
                frm.CancelButton = cancelar;
                // True only for Aceptar; closing the window or pressing Cancelar or Escape leaves
                // the record unchanged.
                return MostrarDialogo(frm) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Reads the record through InitParams, the same object GuardarInicial fills on the way
        /// back, so both directions go through one mapping.
        /// </summary>
        static void VerInicial(FrmInicial frm, PredioCatastro predio)
        {
            InitParams ip = new InitParams();
            InitParams.UpdateInitParamsFromPredio(ip, predio);
            frm.TipoRegistro = ip.TipoRegistro;
            frm.NumeroBloques = ip.NumeroBloques;
            frm.Pisos = ip.NumeroPisos;
            frm.Sotanos = ip.NumeroSotanos;
            frm.ModoPH = ip.ModoPH;
            frm.EditarSupBloques = ip.EditarSupBloques;
            frm.Prorrateo = ip.Prorrateo;
            frm.PropesionalResponsable = ip.ProfesionalResponsable;
            frm.NroRegistroProfesional = ip.NroRegistroProfesional;
            // Dates earlier than the DateTimePicker minimum, such as DateTime.MinValue, are
            // skipped and the form keeps its own date.
            if (ip.FechaDeRegistro >= DateTimePicker.MinimumDateTime) frm.FechaDeRegistro = ip.FechaDeRegistro;
            frm.Telefono = ip.Telefono;
            frm.EMail = ip.EMail;
            frm.SetSolcitante(ip.Solicitante);
            frm.NumeroSitram = ip.NumeroSitram;
            frm.IdLevantamiento = ip.IdLevantamiento;
            frm.Supervisor = ip.Supervisor;
        }

        /// <summary>Pasa lo ingresado al registro; sin registro crea uno nuevo del tipo y bloques elegidos.</summary>
        static PredioCatastro GuardarInicial(FrmInicial frm, PredioCatastro predio)
        {
            InitParams ip = new InitParams
            {
                TipoRegistro = frm.TipoRegistro, NumeroBloques = frm.NumeroBloques, NumeroPisos = frm.Pisos, NumeroSotanos = frm.Sotanos,
                ModoPH = frm.ModoPH, EditarSupBloques = frm.EditarSupBloques, Prorrateo = frm.Prorrateo,
                ProfesionalResponsable = frm.PropesionalResponsable, NroRegistroProfesional = frm.NroRegistroProfesional,
                FechaDeRegistro = frm.FechaDeRegistro, Telefono = frm.Telefono, EMail = frm.EMail, Solicitante = frm.GetSolicitanteString(),
                NumeroSitram = frm.NumeroSitram, IdLevantamiento = frm.IdLevantamiento, Supervisor = frm.Supervisor
            };
            // A new record is built from the chosen type and block count, and gets its PH mode,
            // block-surface editing and prorating set before the shared update below.
            if (predio == null)
            {
                predio = new PredioCatastro(ip.TipoRegistro, ip.NumeroBloques);
                predio.ModoPH = ip.ModoPH;
                predio.EditarSupBloques = ip.EditarSupBloques;
                predio.Prorrateo = ip.Prorrateo;
            }
            // Applied to new and existing records alike, after the new-record setup.
            InitParams.UpdatePredioWithInitParams(predio, ip);
            return predio;
        }

        /// <summary>
        /// SupConstruida is computed by GetSupConstruida and shown together with SupLevantamiento;
        /// GuardarSuperficies writes neither of them back.
        /// </summary>
        static void VerSuperficies(CtlSuperficies ctl, PredioCatastro predio)
        {
            if (predio.ListaAreas != null)
                foreach (var area in predio.ListaAreas) ctl.SetArea(area.Key, area.Value);
            ctl.AreaActual = predio.AreaActual;
            ctl.SupConstruida = predio.GetSupConstruida();
            ctl.SupConstruidaCorregida = predio.SuperficieConstruidaCorregida;
            ctl.SupLevCorregido = predio.SuperficieLevCorregida;
            ctl.SupUtilCorregida = predio.SuperficieUtilCorregida;
            ctl.SupTestimonio = predio.SuperficieTestimonio;
            ctl.SupLevantamiento = predio.SuperficieLevantamiento;
        }

        /// <summary>
        /// Copies back only the values the user can change here: the area list, the current area
        /// and the corrected, title-deed surfaces.
        /// </summary>
        static void GuardarSuperficies(CtlSuperficies ctl, PredioCatastro predio)
        {
            predio.ListaAreas = ctl.ListaAreas;
            predio.AreaActual = ctl.AreaActual;
            predio.SuperficieConstruidaCorregida = ctl.SupConstruidaCorregida;
            predio.SuperficieLevCorregida = ctl.SupLevCorregido;
            predio.SuperficieUtilCorregida = ctl.SupUtilCorregida;
            predio.SuperficieTestimonio = ctl.SupTestimonio;
        }

        /// <summary>La ficha PDF del tipo de registro, como FichaBase.InicializarFicha elige la de papel.</summary>
        public static XFichaBase FichaPdf(PredioCatastro predio)
        {
            // Terreno shares the single-family sheet; any other type gives null, which Ejecutar
            // reports as a usage error.
            switch (predio.TipoRegistro)
            {
                case TipoRegistroPredio.Terreno:
                case TipoRegistroPredio.PropiedadUnifamiliar:
                    return new XFichaUnifamiliar();
                case TipoRegistroPredio.MatrizPH:
                    return new XFichaMatrizPH();
                case TipoRegistroPredio.PropiedadHorizontal:
                    return new XFichaPropHoriz();
                default:
                    return null;
            }
        }

        /// <summary>La hoja de papel del comando ficha, fotos o fichamapa; null si el tipo de registro no tiene una.</summary>
        public static FichaBase Hoja(string comando, PredioCatastro predio)
        {
            // Only the map sheet is given its record here; the sheets for ficha and fotos come
            // from InicializarFicha and InicializarFichaFotos, and a null sheet or one with no
            // pages is returned as null.
            FichaBase hoja = comando == "ficha" ? FichaBase.InicializarFicha(predio) : comando == "fotos" ? FichaBase.InicializarFichaFotos(predio) : new FichaMapa();
            if (hoja is FichaMapa) hoja.SetPredio(predio);
            return hoja != null && hoja.TotalPaginas > 0 ? hoja : null;
        }

        /// <summary>La hoja de papel del comando formulario (sus páginas de formulario, mapa y fotos) o levantamiento.</summary>
        public static PrintDocument Formulario(string comando, PredioCatastro predio)
        {
            // "levantamiento" gets the survey-plan sheet; any other command gets the complete
            // FormPrint with form, map and photo pages.
            if (comando == "levantamiento") return new PrintIXBENORLevTop { Predio = predio };
            return new FormPrint { Predio = predio, ModoDeImpresion = FormPrint.ModoFormulario.TODO };
        }

        static string Arg(string[] args, int i)
        {
            // i is the index into args, so "pdf a.fdrx" without an output path reports "Falta el
            // argumento 2 del comando pdf".
            if (args.Length <= i) throw new ArgumentException("Falta el argumento " + i + " del comando " + args[0]);
            return args[i];
        }
    }
}
