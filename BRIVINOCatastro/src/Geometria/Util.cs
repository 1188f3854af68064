/*
 * Converts between geometry values and text. Points and bulged vertices become space-separated
 * numbers in comma lists, and WKT-like strings are split into balanced parenthesized parts whose
 * coordinates become Vertice lists. Input is first normalized by LimpiarSpacios; numbers are
 * written in the invariant format and parsed through Util2.GetDoble. Parsers return false or null
 * when the text does not fit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Geometria
{
    internal sealed class Util
    {
        /// <summary>
        /// Invariant culture format, so a decimal point is written whatever the machine's locale.
        /// </summary>
        public static NumberFormatInfo NFI
            = CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// Matches runs of two or more whitespace characters. A single tab or newline between
        /// values is not matched.
        /// </summary>
        public static Regex SCleaner
            = new Regex("\\s\\s+", RegexOptions.Compiled);

        public static string IPuntoToString(IPunto pt)
        {
            return pt.X.ToString(Util.NFI) + " " + pt.Y.ToString(Util.NFI);
        }

        /// <summary>
        /// Trims and collapses runs: "  1.5 \t 2 " becomes "1.5 2". Null comes back as null.
        /// </summary>
        public static string LimpiarSpacios(string s)
        {
            if (s == null) return s;
            string st = s.Trim();
            return Util.SCleaner.Replace(st, " ");
        }

        /// <summary>
        /// Returns true only for exactly two numeric tokens. On any failure, pt is left as a
        /// default Punto.
        /// </summary>
        public static bool PuntoFromString(string s, out Punto pt)
        {
            pt = new Punto();
            if (s == null) return false;

            //limpia espacios y separa por " "
            string st = LimpiarSpacios(s);
            // Only spaces split here, so text like "1\t2" leaves one token and the parse fails.
            string[] v = st.Split(" ".ToCharArray());
            if (v.Length == 2)
            {
                double x, y;
                if (Util2.GetDoble(v[0], out x) && Util2.GetDoble(v[1], out y))
                {
                    pt = new Punto(x, y);
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes "x y" per vertex, plus the bulge only when it is non-zero, and joins the vertices
        /// with commas. (0,0) and (10,5) with bulge 0.5 give "0 0,10 5 0.5", which
        /// VerticesFromString reads back.
        /// </summary>
        public static string VeticesToString(List<Vertice> vertices)
        {
            List<string> nvert = new List<string>();

            foreach (Vertice v in vertices)
            {
                string s = Util.IPuntoToString(v);
                if (v.Bulge != 0d)
                    s += " " + v.Bulge.ToString(Util.NFI);
                nvert.Add(s);
            }
            return String.Join(",", nvert.ToArray());
        }        

        public static bool VertFromString(string s, out Vertice vert)
        {
            vert = new Vertice();
            if (s == null)
                return false;

            string st = LimpiarSpacios(s);
            string[] v = st.Split(" ".ToCharArray());

            double x, y, b;

            // Two tokens give a vertex with bulge 0, three give one with that bulge, and any other
            // count fails.
            switch (v.Length)
            {
                case 2:
                    if (Util2.GetDoble(v[0], out x) && Util2.GetDoble(v[1], out y))
                    {
                        vert = new Vertice(x, y);
                        return true;
                    }
                    else
                        return false;
                case 3:
                    if (Util2.GetDoble(v[0], out x) && Util2.GetDoble(v[1], out y)
                        && Util2.GetDoble(v[2], out b))
                    {
                        vert = new Vertice(x, y, b);
                        return true;
                    }
                    else
                        return false;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Null or empty text gives null. Segments that do not parse are skipped, so malformed text
        /// can yield an empty list rather than null.
        /// </summary>
        public static List<Vertice> VerticesFromString(string sval)
        {
            if (String.IsNullOrEmpty(sval))
                return null;

            List<Vertice> vertices = new List<Vertice>();
            if (sval != null)
            {                
                Vertice v;
                string[] split = sval.Split(",".ToCharArray());
                foreach (string s in split)
                    if (VertFromString(s, out v))
                        vertices.Add(v);
            }
            return vertices;
        }

        /// <summary>
        /// Collects each top-level balanced group, from a "(" to its matching ")", keeping nested
        /// groups inside. "(0 0,1 1)(2 2,3 3)" gives two parts, and "((a),(b))" gives one. An
        /// unbalanced group ends the scan without being added, and text with no group returns null.
        /// </summary>
        public static List<string> ExtraerPartes(string wkt)
        {
            if (String.IsNullOrEmpty(wkt))
                return null;

            List<string> partes = new List<string>();

            int p = 0;
            while (p < wkt.Length)
            {
                int p1 = wkt.IndexOf("(", p);
                if (p1 != -1)
                {
                    p = p1;
                    int cont = 1;
                    for (int i = p1 + 1; i < wkt.Length; i++)
                    {
                        // p tracks i, so at the match p equals i. The increment below resumes the
                        // search just past the closing parenthesis.
                        p++;
                        string c = wkt.Substring(i, 1);
                        if (c == "(") cont++;
                        if (c == ")") cont--;
                        if (cont == 0)
                        {
                            partes.Add(wkt.Substring(p1, i - p1 + 1));
                            p++;
                            break;
                        }
                    }
                    if (cont != 0)
                        p = wkt.Length;
                }
                else
                    break;
            }
            if (partes.Count > 0)
                return partes;
            else
                return null;
        }

        /// <summary>
        /// Quita el parentesis de una linea.
        /// </summary>
        /// <param name="shape">Una cadena wkt</param>
        /// <returns>Devuelve null si no puede remover el parentesis</returns>
        public static string RemoverParentesis(string shape)
        {
            if (String.IsNullOrEmpty(shape))
                return null;
            string st = shape.Trim();

            // Strips only one outer pair, so "((0 0))" becomes "(0 0)".
            if (st.StartsWith("(") && st.EndsWith(")"))
                return st.Substring(1,st.Length-2);

            return null;
        }

        /// <summary>
        /// Each comma-separated piece needs at least two numeric tokens; extra tokens are ignored,
        /// and every vertex gets bulge 0. "(0 0, 10 0, 10 5)" gives three vertices. One bad piece
        /// makes the whole result null, as does text not wrapped in parentheses.
        /// </summary>
        public static List<Vertice> VerticesFromWKTPart(string wktparte)
        {
            List<Vertice> verts = new List<Vertice>();
            string st = RemoverParentesis(wktparte);
            if (st != null)
            {
                double x, y;
                string[] v = st.Split(",".ToCharArray());
                foreach (string a in v)
                {
                    string[] split = LimpiarSpacios(a).Split(" ".ToCharArray());
                    if (split.Length > 1 
                        && Util2.GetDoble(split[0], out x) 
                        && Util2.GetDoble(split[1], out y) )
                    {
                        verts.Add(new Vertice(x, y));
                    }
                    else
                        return null;                    
                }
            }
            if (verts.Count > 0)
                return verts;
            else
                return null;
        }
    }
}
