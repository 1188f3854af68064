// Arranque del programa: cada comando hace lo que hacía el comando del programa CAD que alojaba
// estas librerías (el anfitrión no se reconstruye). Uso: Catastro.exe <comando> <archivo> [más argumentos]
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;
using RenlaRio;

namespace Catastro
{
    public static class Program
    {
        const string Uso =
@"Uso: Catastro.exe <comando> <archivo> [más argumentos]
Comandos:
  convertir <entrada> <salida>   guarda el registro en el formato de la extensión de salida (.fdrx, .fdrz, .ixbenor)
  pdf <archivo> <salida.pdf>     ficha PDF del registro, según su tipo (unifamiliar/terreno, matriz PH, unidad PH)
  pdffotos <archivo> <salida.pdf>      ficha PDF de fotografías del registro
  pdfcatastral <archivo> <salida.pdf>  ficha catastral PDF (materiales y mapa del lote)
  ficha <archivo>                ficha de papel del registro, según su tipo, en vista previa (desde allí se imprime)
  fotos <archivo>                páginas de fotografías del registro, en vista previa
  fichamapa <archivo> [salida.png]  mapa del lote en vista previa; con salida, guardado como PNG";

        [STAThread]
        public static int Main(string[] args)
        {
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

        public static int Ejecutar(string[] args)
        {
            if (args.Length < 2) throw new ArgumentException("Faltan argumentos.");
            string comando = args[0], archivo = args[1];
            PredioCatastro predio = null;
            if (comando != "inicial" || File.Exists(archivo))
            {
                if (!File.Exists(archivo)) throw new ArgumentException("No existe el archivo " + archivo);
                predio = PredioCatastro.FromFile(archivo);
                if (predio == null) throw new ArgumentException("Formato de archivo desconocido: " + archivo);
            }
            bool guardar = false;
            switch (comando)
            {
                case "convertir":
                    PredioCatastro.ExportToFile(predio, Arg(args, 2));
                    break;
                case "pdf":
                    XFichaBase ficha = FichaPdf(predio);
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
                case "ficha":
                case "fotos":
                case "fichamapa":
                    FichaBase hoja = Hoja(comando, predio);
                    if (hoja == null) throw new ArgumentException("No hay " + comando + " para el tipo de registro " + predio.TipoRegistro);
                    if (comando == "fichamapa" && args.Length > 2) ((FichaMapa)hoja).PrintToImage().Save(args[2], ImageFormat.Png);
                    else using (PrintPreviewDialog vista = new PrintPreviewDialog { Document = hoja }) vista.ShowDialog();
                    break;
                default:
                    throw new ArgumentException("Comando desconocido: " + comando);
            }
            if (guardar) PredioCatastro.ExportToFile(predio, archivo);
            return 0;
        }

        /// <summary>La ficha PDF del tipo de registro, como FichaBase.InicializarFicha elige la de papel.</summary>
        public static XFichaBase FichaPdf(PredioCatastro predio)
        {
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
            FichaBase hoja = comando == "ficha" ? FichaBase.InicializarFicha(predio) : comando == "fotos" ? FichaBase.InicializarFichaFotos(predio) : new FichaMapa();
            if (hoja is FichaMapa) hoja.SetPredio(predio);
            return hoja != null && hoja.TotalPaginas > 0 ? hoja : null;
        }

        static string Arg(string[] args, int i)
        {
            if (args.Length <= i) throw new ArgumentException("Falta el argumento " + i + " del comando " + args[0]);
            return args[i];
        }
    }
}
