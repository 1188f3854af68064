using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;

namespace RenlaRio
{
    /// <summary>
    /// PDFsharp 6 (core) no encuentra fuentes por sí solo fuera de Windows. Este resolvedor sirve
    /// las TrueType instaladas (fonts-liberation2, fonts-dejavu-core): la familia pedida si está
    /// instalada con ese nombre (p. ej. "DejaVu Sans"), si no su equivalente sans, serif o mono
    /// (Arial y Microsoft Sans Serif se sirven con Liberation Sans, de las mismas medidas).
    /// RenlaRio lo registra antes de crear su primera XFont (XFichaBase, XDrawUtil).
    /// </summary>
    public class ResolvedorFuentes : IFontResolver
    {
        static readonly object bloqueo = new object();
        static Dictionary<string, string> archivos;

        /// <summary>Registra el resolvedor, salvo que la aplicación ya haya puesto otro.</summary>
        public static void Registrar()
        {
            lock (bloqueo)
            {
                if (GlobalFontSettings.FontResolver != null) return;
                // Sin la fuente pedida en las carpetas, en Windows resuelve PDFsharp con las de Windows.
                GlobalFontSettings.UseWindowsFontsUnderWindows = true;
                GlobalFontSettings.FontResolver = new ResolvedorFuentes();
            }
        }

        /// <summary>Archivos .ttf de las carpetas de fuentes: nombre sin extensión -> ruta.</summary>
        static Dictionary<string, string> Archivos()
        {
            lock (bloqueo)
            {
                if (archivos != null) return archivos;
                archivos = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string[] carpetas = { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };
                foreach (string carpeta in carpetas)
                {
                    if (string.IsNullOrEmpty(carpeta) || !Directory.Exists(carpeta)) continue;
                    foreach (string ruta in Directory.GetFiles(carpeta, "*.ttf", SearchOption.AllDirectories))
                    {
                        string nombre = Path.GetFileNameWithoutExtension(ruta);
                        if (!archivos.ContainsKey(nombre)) archivos.Add(nombre, ruta);
                    }
                }
                return archivos;
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string f = familyName.ToLowerInvariant();
            string[] familias;
            if (f.Contains("mono") || f.Contains("courier"))
                familias = new[] { "LiberationMono", "DejaVuSansMono" };
            else if ((f.Contains("serif") && !f.Contains("sans")) || f.Contains("times"))
                familias = new[] { "LiberationSerif", "DejaVuSerif" };
            else
                familias = new[] { "LiberationSans", "DejaVuSans" };
            var candidatas = new List<string> { familyName.Replace(" ", "") };
            candidatas.AddRange(familias);

            string[] estilos = bold && italic ? new[] { "-BoldItalic", "-BoldOblique" }
                : bold ? new[] { "-Bold" }
                : italic ? new[] { "-Italic", "-Oblique" }
                : new[] { "-Regular", "" };
            var instaladas = Archivos();
            foreach (string familia in candidatas)
                foreach (string estilo in estilos)
                    if (instaladas.ContainsKey(familia + estilo))
                        return new FontResolverInfo(familia + estilo);
            // Sin esa variante instalada: la regular, con negrita/cursiva simuladas.
            foreach (string familia in candidatas)
                foreach (string estilo in new[] { "-Regular", "" })
                    if (instaladas.ContainsKey(familia + estilo))
                        return new FontResolverInfo(familia + estilo, bold, italic);
            return null;
        }

        public byte[] GetFont(string faceName)
        {
            string ruta;
            return Archivos().TryGetValue(faceName, out ruta) ? File.ReadAllBytes(ruta) : null;
        }
    }
}
