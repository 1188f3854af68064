/*
 * Represents one drawing layer: its name, color index, line type, print flags and a list of
 * Entidad shapes. It also holds the static naming rules that tie layer names to building levels.
 * Instance methods search and total the shapes, and write the layer to XML or a JSON-style
 * dictionary; FromXmlNode reads that XML back and builds a CapaDibujo, CapaPlanta or CapaPH
 * according to the TipoCapa attribute. The static side builds names from a level (NombreCapa),
 * builds regex or AutoCAD wildcard filters per GrupoNiveles (FiltroRE, FiltroCAD), and parses
 * names back to a level and group (NivelCapa, GetGrupoYNivelCapa). Lookup tables map area, floor
 * and overhang kinds to color indexes or line types, and back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using BRIVINO.Catastro.Geometria;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace BRIVINO.Catastro.Datos
{   
    /// <summary>
    /// Capa para lote (nivel 0), plantas (nivel positivo) o sotanos (nivel negativo)
    /// </summary>
    [Serializable]
    public class CapaDibujo : IJson
    {

        #region filtros CAPAS

        /// <summary>
        /// Width of the numeric level part of layer names: it sets the \d{3} group in FiltroRE and
        /// the three # wildcards in FiltroCAD, and it is the width passed when NombreCapa builds a
        /// name. Changing it alters which existing layer names are recognized.
        /// </summary>
        public const int DIGITOS = 3;
        public const string LOTE = "LOTE_";
        public const int LOTE_COLOR = 150;
        /// <summary>
        /// Capa o polilineas para subparcelas de propiedad horizontal
        /// </summary>
        const string PH = "PH_";
        const string PHSS = "PHSS_";
        /// <summary>
        /// Colors returned by ColorCapaPH, one per TipoPoligonoPH value. PH_AD_PRIVADA_COLOR (30)
        /// equals SOTANOS_COLOR, so the color alone does not tell those layers apart.
        /// </summary>
        public const int PH_AC_COMUN_COLOR = 130;
        public const int PH_AC_PRIVADA_COLOR = 10;
        public const int PH_AC_COMUNPRIV_COLOR = 221;
        public const int PH_AD_COMUN_COLOR = 140;
        public const int PH_AD_PRIVADA_COLOR = 30;
        public const int PH_AD_COMUNPRIV_COLOR = 241;

        /// <summary>
        /// A recognized name is the prefix plus exactly DIGITOS digits, as FiltroRE requires, e.g.
        /// PLANTA_005 or SUBSUELO_002. The sign of the level comes from the prefix, not from the
        /// digits.
        /// </summary>
        public const string PISOS = "PLANTA_";
        public const int PISOS_COLOR = 20;
        public const string SOTANOS = "SUBSUELO_";
        public const int SOTANOS_COLOR = 30;

        /// <summary>
        /// The AMC prefixes are only checked by EsCapaIXBENOR; they take no part in FiltroRE,
        /// FiltroCAD or NivelCapa.
        /// </summary>
        public const string AMC_TORRE = "AMC_TORRE";
        public const string AMC_ZOCALO = "AMC_ZOCALO";
        public const string AMC_SEMISOTANO = "AMC_SEMISOTANO";
        public const string AMC_SOTANO = "AMC_SOTANO";

        public const int AMC_TORRE_COLOR = 124;
        public const int AMC_ZOCALO_COLOR = 122;
        public const int AMC_SEMISOTANO_COLOR = 113;
        public const int AMC_SOTANO_COLOR = 111;

        /// <summary>
        /// Suffix placed after the digits, e.g. PLANTA_005_AC. The anchored FiltroRE patterns keep
        /// PLANTA_005_AC from matching the plain PISOS group.
        /// </summary>
        public const string AC_SUFIJO = "_AC";
        public const int AC_COLOR = 61;

        /// <summary>
        /// EsCapaIXBENOR matches the REF_ names below exactly, after upper-casing. The REFERENCIAS
        /// filters use only the first five characters, C_REF, so they cover every name starting
        /// that way.
        /// </summary>
        public const string REFERENCIAS = "C_REFERENCIAS";
        public const int REF_COLOR = 7;

        public const string REF_PISOS = "C_REFPISOS";
        public const int REF_PISOS_COLOR = 32;

        public const string REF_COTAS = "C_REFCOTAS";
        public const int REF_COTAS_COLOR = 8;

        public const string REF_VIAS = "C_REFVIAS";
        public const int REF_VIAS_COLOR = 200;

        public const string REF_AREAS = "C_REFAREAS";
        public const int REF_AREAS_COLOR = 100;

        /// <summary>
        /// The filters use only the first six characters of TEMPORAL, i.e. TEMPOR. Only names
        /// beginning with TEMPOR fall in the TEMPORALES group; the TEMP_ names below do not start
        /// that way.
        /// </summary>
        public const string TEMPORAL = "TEMPORAL";
        public const string TEMP_GOOGLE_PLG = "TEMP_GOOGLE_PLG";
        public const string TEMP_GOOGLE_LIN = "TEMP_GOOGLE_ARC"; //Enviado al Google Earth
        public const string TEMP_GOOGLE_PNT = "TEMP_GOOGLE_PNT";
        public const string TEMP_CATASTRO_XML = "TEMP_CATASTROXML";
        public const int TEMP_COLOR = 8;
        public const string CAPA_OBSERVACIONES = "TEMP_OBSERVACIONES";
        public const int CAPA_OBSERVACIONES_COLOR = 241;
        public const string CAPA_TERRENO_3D = "TERRENO_3D";
        public const int CAPA_TERRENO_3D_COLOR = 0x2B; //43

        #endregion


        public const string ATTKEY_CAPAS_EXTRAS  = "CAPAS_ADICIONALES";

        /// <summary>
        /// Descripcion capa
        /// </summary>
        string _descripcion;
        /// <summary>
        /// Nombre de la capa
        /// </summary>
        string _layerName;
        /// <summary>
        /// Indice del color de la capa
        /// </summary>
        int _colorindex;
        /// <summary>
        /// Lista de poligonos de la capa
        /// </summary>
        List<Entidad> _entidades;

        #region Version 2.0.4

        /// <summary>
        /// Tipo de linea para modificar el AutoCad
        /// </summary>
        [OptionalField]
        string _tipoLinea;
        /// <summary>
        /// Color RGB para modificar al AutoCad
        /// </summary>
        [OptionalField]
        string _rgbColor;
        /// <summary>
        /// Si es capa impresible en otros sistemas
        /// </summary>
        [OptionalField]
        bool _noImprimible;
        /// <summary>
        /// Grosor de linea para imprimir en otros sistemas
        /// </summary>
        [OptionalField]
        int _grosorLinea;

        #endregion

        #region constructores
        
        /// <summary>
        /// Gives layer 0 with color index 256, which AutoCAD's color index reads as ByLayer. Every
        /// constructor chains to the two-argument one, so the entity list is never null after
        /// construction.
        /// </summary>
        public CapaDibujo() : this("0", 256) { }

        public CapaDibujo(string layername) : this(layername, 256) { }

        /// <summary>
        /// Starts true and is not set by any constructor. FromXmlNode and Clone copy it explicitly,
        /// and it is written to XML and JSON as 1 or 0.
        /// </summary>
        bool _visible = true;
        /// <summary>
        /// Sets only the name, the color and a fresh empty list. Description, line type and RGB
        /// color stay null, NoImprimible stays false and GrosorLinea stays 0.
        /// </summary>
        public CapaDibujo(string layername, int colorindex)
        {
            _layerName = layername;
            _colorindex = colorindex;
            _entidades = new List<Entidad>();
        }
        
        #endregion

        #region Propiedades

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public string LayerName
        {
            get { return _layerName; }
            set { _layerName = value; }
        }

        //2.1.36
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public int ColorIndex
        {
            get { return _colorindex; }
            set { _colorindex = value; }
        }

        /// <summary>
        /// Exposes the live list with no setter: callers add or remove shapes on it directly, and
        /// the BuscarPor methods and SumarSuperficies read that same list.
        /// </summary>
        public List<Entidad> Entidades
        {
            get { return _entidades; }
        }

        public string TipoLinea
        {
            get { return _tipoLinea; }
            set { _tipoLinea = value; }
        }

        public string RgbColor
        {
            get { return _rgbColor; }
            set { _rgbColor = value; }
        }

        public bool NoImprimible
        {
            get { return _noImprimible; }
            set { _noImprimible = value; }
        }

        public int GrosorLinea
        {
            get { return _grosorLinea; }
            set { _grosorLinea = value; }
        }

        #endregion

        #region Funciones Auxiliares

        /// <summary>
        /// Linear scan that returns a new list, in list order, of the shapes whose attribute under
        /// clave equals valor by string equality. The layer's own list is not changed, and an empty
        /// result means no match.
        /// </summary>
        public List<Entidad> BuscarPorAtributo(string clave, string valor)
        {
            List<Entidad> resultado = new List<Entidad>();
            foreach (Entidad ent in _entidades)
            {
                if (ent.GetAttribute(clave) == valor)
                {
                    resultado.Add(ent);
                }
            }
            return resultado;
        }

        /// <summary>
        /// Same scan as BuscarPorAtributo, but it compares each shape's Nivel with the given level.
        /// </summary>
        public List<Entidad> BuscarPorNivel(int nivel)
        {
            List<Entidad> resultado = new List<Entidad>();
            foreach (Entidad ent in _entidades)
            {
                if (ent.Nivel == nivel)
                {
                    resultado.Add(ent);
                }
            }
            return resultado;
        }

        /// <summary>
        /// Adds Superficie() of each shape in list order; an empty layer gives 0.
        /// </summary>
        public double SumarSuperficies()
        {
            double sup = 0;
            foreach (Entidad ent in _entidades) sup += ent.Superficie();
            return sup;
        }

        #endregion

        #region BuscarCapaIXBENOR

        /// <summary>
        /// Generar una expresion regular para reconocer una capa de la IXBENOR
        /// </summary>
        public static string FiltroRE(GrupoNiveles gnivel)
        {
            // Anchored form: the pattern must match the whole layer name, so a suffixed name such
            // as PLANTA_005_AC is rejected by PISOS.
            return FiltroRE(gnivel, false);
        }

        /// <summary>
        /// Generar una expresion regular para coincidir una coleccion de capas de la IXBENOR
        /// </summary>
        /// <param name="gnivel">Grupo de AreaNiveles</param>
        /// <param name="parcial">Exige que sea encaso contrario al inicio y final de nombre de capa, util para contener nombres validos y no adicionar a AcDbLayoutManager con Limits</param>
        public static string FiltroRE(GrupoNiveles gnivel, bool parcial)
        {
            // Capture group 1 holds exactly DIGITOS digits, and callers read the level from
            // m.Groups[1]. Example for PISOS, not partial: ^PLANTA_(\d{3})$, which matches
            // PLANTA_005 with group 1 = 005, but not PLANTA_05 or PLANTA_005_AC.
            string caraniveles = "(\\d{" + DIGITOS.ToString() + "})";
            // With parcial the $ is dropped, so the pattern only has to match the start of the
            // name and any trailing text is allowed.
            string add_final = parcial ? String.Empty : "$";
            switch (gnivel)
            {
                case GrupoNiveles.LOTE:
                    return "^" + LOTE + caraniveles + add_final;
                case GrupoNiveles.PISOS:
                    return "^" + PISOS + caraniveles + add_final;
                case GrupoNiveles.SUBSUELOS:
                    return "^" + SOTANOS + caraniveles + add_final;
                case GrupoNiveles.LOTE_AC:
                    return "^" + LOTE + caraniveles + AC_SUFIJO + add_final;
                case GrupoNiveles.PISOS_AC:
                    return "^" + PISOS + caraniveles + AC_SUFIJO + add_final;
                case GrupoNiveles.SUBSUELOS_AC:
                    return "^" + SOTANOS + caraniveles + AC_SUFIJO + add_final;
                // The PH and PHSS patterns never get the end anchor, whether parcial is set or
                // not, so PH_012_X matches whatever follows the digits.
                case GrupoNiveles.PH:
                    return "^" + PH + caraniveles;
                case GrupoNiveles.PHSS:
                    return "^" + PHSS + caraniveles;
                // These two patterns have no capture group and only test a prefix, C_REF or
                // TEMPOR, so a level read from a match is an empty string.
                case GrupoNiveles.REFERENCIAS:
                    return "^" + REFERENCIAS.Substring(0, 5);
                case GrupoNiveles.TEMPORALES:
                    return "^" + TEMPORAL.Substring(0, 6);
            }
            // Groups without a case here, such as CONSTRUCCIONES and PROPHORIZ, yield null, and
            // GetGrupoYNivelCapa skips them.
            return null;
        }

        /// <summary>
        /// Tries each GrupoNiveles value in the order Util2.EnumToList returns them, and stops at
        /// the first whose anchored, case-insensitive pattern matches. When nothing matches it
        /// returns false, with grupo PISOS and nivel 0.
        /// </summary>
        public static bool GetGrupoYNivelCapa(string nombrecapa, out int nivel, out GrupoNiveles grupo)
        {
            string sfiltro = null;
            grupo = GrupoNiveles.PISOS;
            nivel = 0;
            var lgruponiveles = Util2.EnumToList<GrupoNiveles>() as List<GrupoNiveles>;
            foreach (GrupoNiveles g in lgruponiveles)
            {
                sfiltro = FiltroRE(g);
                if (sfiltro != null)
                {
                    Regex r = new Regex(FiltroRE(g), RegexOptions.IgnoreCase);
                    Match m = r.Match(nombrecapa);
                    if (m.Success)
                    {
                        grupo = g;
                        // TryParse leaves nivel 0 for REFERENCIAS and TEMPORALES matches, whose
                        // group 1 is empty. Basement groups are then forced negative: SUBSUELO_002
                        // parses to 2, which becomes -2.
                        int.TryParse(m.Groups[1].Value, out nivel);
                        nivel =  ( grupo == GrupoNiveles.SUBSUELOS || grupo == GrupoNiveles.SUBSUELOS_AC ) ? Math.Abs(nivel) * -1 : nivel;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Genera filtro compatible con los digitos codares en AutoCad ( el asterisco al final es capturado en algunas consultas para salvar
        /// aqueladas expresiones del cual solo la primera parte existen, resultando en falso negativo) 
        /// </summary>
        public static string FiltroCAD(GrupoNiveles gnivel)
        {
            // Builds AutoCAD wildcard patterns: # stands for one digit, @ for one letter, * for
            // any run of characters, and a comma separates alternatives. Example: PISOS gives
            // PLANTA_###, which matches PLANTA_005 but not PLANTA_005_AC.
            switch (gnivel)
            {
                case GrupoNiveles.LOTE:
                    return LOTE + Util2.RepeatText("#", DIGITOS);
                case GrupoNiveles.PISOS:
                    return PISOS + Util2.RepeatText("#", DIGITOS);
                case GrupoNiveles.SUBSUELOS:
                    return SOTANOS + Util2.RepeatText("#", DIGITOS);
                // Combined group: recurses into PISOS and SUBSUELOS and joins the results with a
                // comma, giving PLANTA_###,SUBSUELO_###.
                case GrupoNiveles.CONSTRUCCIONES:
                    List<String> lcons = new List<string>();
                    lcons.Add(FiltroCAD(GrupoNiveles.PISOS));
                    lcons.Add(FiltroCAD(GrupoNiveles.SUBSUELOS));
                    return String.Join(",", lcons.ToArray()); ;
                case GrupoNiveles.LOTE_AC:
                    return LOTE + Util2.RepeatText("#", DIGITOS) + AC_SUFIJO;
                case GrupoNiveles.PISOS_AC:
                    return PISOS + Util2.RepeatText("#", DIGITOS) + AC_SUFIJO;
                case GrupoNiveles.SUBSUELOS_AC:
                    return SOTANOS + Util2.RepeatText("#", DIGITOS) + AC_SUFIJO;
                case GrupoNiveles.PH:
                    return PH + Util2.RepeatText("#", DIGITOS) + "_*";
                case GrupoNiveles.PHSS:
                    return PHSS + Util2.RepeatText("#", DIGITOS) + "_*";
                // PH_A@_* catches names built by NombreCapaPH, such as PH_AC_PRIVADA, where a
                // letter follows PH_A. The numbered forms PH_###_* and PHSS_###_* are added by
                // recursion.
                case GrupoNiveles.PROPHORIZ:
                    List<String> lpro = new List<string>();
                    lpro.Add("PH_A@_*");
                    lpro.Add("PHSS_A@_*");
                    lpro.Add(FiltroCAD(GrupoNiveles.PH));
                    lpro.Add(FiltroCAD(GrupoNiveles.PHSS));
                    return String.Join(",", lpro.ToArray()); ;
                case GrupoNiveles.REFERENCIAS:
                    return REFERENCIAS.Substring(0, 5) + "*";
                case GrupoNiveles.TEMPORALES:
                    return TEMPORAL.Substring(0, 6) + "*";
            }
            // Groups without a case return null, so callers must handle a missing filter.
            return null;
        }

        /// <summary>
        /// Level 0 maps to the lot layer, 1..998 to the PLANTA_ prefix, and -1..-998 to SUBSUELO_
        /// built from the absolute value. Levels of 999 or more, or -999 or less, give null.
        /// Example: -2 gives SUBSUELO_ plus Util2.FillCeros(2, DIGITOS).
        /// </summary>
        public static string NombreCapa(int nivel)
        {
            if (nivel == 0)
            {
                return LOTE + Util2.FillCeros(0,DIGITOS);
            }
            else if ( nivel > 0 && nivel < 999 )
            {
                return PISOS + Util2.FillCeros(nivel, DIGITOS);
            }
            else if (nivel < 0 && nivel > -999)
            {
                return SOTANOS + Util2.FillCeros(Math.Abs(nivel), DIGITOS);
            }
            return null;
        }

        /// <summary>
        /// Appends _AC to the result of NombreCapa. For an out-of-range level NombreCapa returns
        /// null, and the concatenation then yields just _AC.
        /// </summary>
        public static string NombreCapaPC(int nivel)
        {
            return NombreCapa(nivel) + AC_SUFIJO;
        }

        public static string NombreCapaLote()
        {
            return NombreCapa(0);
        }

        /// <summary>
        /// The name is PH_ plus the enum member name, e.g. PH_AC_PRIVADA. It has no digits, so
        /// FiltroRE(PH) does not match it, but FiltroCAD(PROPHORIZ) does through PH_A@_*.
        /// </summary>
        public static string NombreCapaPH(TipoPoligonoPH tipopoligono)
        {
            return PH + tipopoligono.ToString();
        }

        /// <summary>
        /// Values without a case give 0, not the 256 fallback that the other color lookups use.
        /// </summary>
        public static int ColorCapaPH(TipoPoligonoPH tpoligonoph)
        {
            switch (tpoligonoph)
            {
                case TipoPoligonoPH.AC_PRIVADA: return PH_AC_PRIVADA_COLOR;
                case TipoPoligonoPH.AC_COMUNPRIVADA: return PH_AC_COMUNPRIV_COLOR;
                case TipoPoligonoPH.AC_COMUN: return PH_AC_COMUN_COLOR;
                case TipoPoligonoPH.AD_PRIVADA: return PH_AD_PRIVADA_COLOR;
                case TipoPoligonoPH.AD_COMUNPRIVADA: return PH_AD_COMUNPRIV_COLOR;
                case TipoPoligonoPH.AD_COMUN: return PH_AD_COMUN_COLOR;
                default: return 0;
            }

        }

        /// <summary>
        /// Inverts NombreCapaPH by returning the first enum member, in Util2.EnumToList order,
        /// whose name ends the layer name, ignoring case. When none matches it returns AC_PRIVADA,
        /// so an unrelated name looks the same as a real AC_PRIVADA layer.
        /// </summary>
        public static TipoPoligonoPH GetTipoPoligonoPH(string layname)
        {
            List<TipoPoligonoPH> ltipos = (List<TipoPoligonoPH>)Util2.EnumToList<TipoPoligonoPH>();
            foreach (TipoPoligonoPH tipo in ltipos)
            {
                if (layname.EndsWith(tipo.ToString(),StringComparison.CurrentCultureIgnoreCase)) return tipo;
            }
            return TipoPoligonoPH.AC_PRIVADA;        
        }

        /// <summary>
        /// Evaluar el layer name y decir de que nivel es
        /// </summary>
        /// <param name="capacatastro"></param>
        /// <returns>valor del nivel</returns>
        public static int NivelCapa(string capacatastro)
        {
            // Patterns are tried in a fixed order and the first match wins. The plain and _AC
            // patterns are both anchored, so SUBSUELO_003_AC fails SUBSUELOS, is caught by
            // SUBSUELOS_AC and gives -3.
            Regex regex ;
            Match m;

            //LOTE
            regex = new Regex(FiltroRE(GrupoNiveles.LOTE), RegexOptions.IgnoreCase);
            m = regex.Match(capacatastro);
            if (m.Success) return 0;

            //PLANTA
            regex = new Regex(FiltroRE(GrupoNiveles.PISOS), RegexOptions.IgnoreCase);
            m = regex.Match(capacatastro);
            // Group 1 is always three digits here, so Parse cannot fail; for example, PLANTA_012
            // gives 12.
            if (m.Success) return Int32.Parse(m.Groups[1].Value);

            //SUBSUELO
            regex = new Regex(FiltroRE(GrupoNiveles.SUBSUELOS), RegexOptions.IgnoreCase);
            m = regex.Match(capacatastro);
            if (m.Success) return Int32.Parse(m.Groups[1].Value) * -1;

            //ARRIENDO
            regex = new Regex(FiltroRE(GrupoNiveles.LOTE_AC), RegexOptions.IgnoreCase);
            m = regex.Match(capacatastro);
            if (m.Success) return 0;

            regex = new Regex(FiltroRE(GrupoNiveles.PISOS_AC), RegexOptions.IgnoreCase);
            m = regex.Match(capacatastro);
            if (m.Success) return Int32.Parse(m.Groups[1].Value);

            regex = new Regex(FiltroRE(GrupoNiveles.SUBSUELOS_AC), RegexOptions.IgnoreCase);
            m = regex.Match(capacatastro);
            if (m.Success) return Int32.Parse(m.Groups[1].Value) * -1; 

            //PH
            regex = new Regex(FiltroRE(GrupoNiveles.PH), RegexOptions.IgnoreCase);
            // PH names give a positive level and PHSS names a negative one. These patterns have no
            // end anchor, so PH_004_X gives 4 and PHSS_004_X gives -4.
            m = regex.Match(capacatastro);
            if (m.Success) return Int32.Parse(m.Groups[1].Value); 

            regex = new Regex(FiltroRE(GrupoNiveles.PHSS), RegexOptions.IgnoreCase);
            m = regex.Match(capacatastro);
            if (m.Success) return Int32.Parse(m.Groups[1].Value) * -1; 

            // Any other name, including C_REF and TEMPOR layers, returns 0, the same value as the
            // lot. This result alone cannot tell an unknown layer from LOTE_000.
            return 0;
        }

        

        #endregion

        #region IgetXml
        /// <summary>
        /// Accepts only an element named CapaDibujo with a non-empty TipoCapa attribute. Anything
        /// else, or an unknown TipoCapa value, returns null, and any parsed entities are dropped.
        /// </summary>
        public static CapaDibujo FromXmlNode(XmlNode node)
        {
            CapaDibujo capa = null;
            XmlElement capaelem = node as XmlElement;
            string tipocapa = null;
            if (capaelem != null && capaelem.LocalName == "CapaDibujo" && (tipocapa = capaelem.GetAttribute("TipoCapa")) != String.Empty)
            {
                List<Entidad> lentidades = new List<Entidad>();
                // XmlElement.GetAttribute returns an empty string for a missing attribute.
                // Descripcion, TipoLinea and RgbColor therefore come back as empty strings rather
                // than null, even where ToXmlNode left them out.
                string desc = capaelem.GetAttribute("Descripcion");
                string layname = capaelem.GetAttribute("Nombre");
                string tipolinea = capaelem.GetAttribute("TipoLinea");
                string colorrgb = capaelem.GetAttribute("RgbColor");
                // NoImprimible is true only for the value 1, and Visible is false only for 0, so
                // an absent Visible reads as visible. An unparsable ColorIndice falls back to 256
                // and GrosorLinea to 0.
                bool noimprimible = capaelem.GetAttribute("NoImprimible") == "1" ? true : false;
                bool visible = capaelem.GetAttribute("Visible") == "0" ? false : true;
                int colorIndex;
                if (!Util2.GetEntero(capaelem.GetAttribute("ColorIndice"), out colorIndex)) colorIndex = 256;
                int grosorlinea;
                if (!Util2.GetEntero(capaelem.GetAttribute("GrosorLinea"), out grosorlinea)) grosorlinea = 0;
                
                //entidades poligonos
                foreach (XmlNode n in capaelem.ChildNodes)
                {
                    // Every child element is passed to Entidad.FromXmlNode before the layer type
                    // is known. Children it rejects with null are skipped, and text or comment
                    // nodes never reach it.
                    XmlElement ex = n as XmlElement;
                    
                    if (ex != null)
                    {
                        Entidad ent = Entidad.FromXmlNode(n);
                        if (ent != null) lentidades.Add(ent);
                    }
                }

                switch (tipocapa)
                {
                    // A plain layer gets only Nombre and ColorIndice through the constructor; the
                    // settings applied after the switch are shared by all three types.
                    case "CapaDibujo":
                        capa = new CapaDibujo(layname, colorIndex);
                        break;
                    // CapaPlanta is built from Nivel and NumeroBloque, each 0 if unparsable. The
                    // Nombre and ColorIndice read above are not passed to it; only the description
                    // is copied.
                    case "CapaPlanta":
                        int nivel, numbloque;
                        if (!Util2.GetEntero(capaelem.GetAttribute("Nivel"), out nivel)) nivel = 0;
                        if (!Util2.GetEntero(capaelem.GetAttribute("NumeroBloque"), out numbloque)) numbloque = 0;
                        CapaPlanta cpl = new CapaPlanta(nivel, numbloque);
                        cpl._descripcion = desc;
                        capa = cpl;
                        break;
                    // Takes the polygon kind from the integer TipoPoligonoPH attribute cast to the
                    // enum, 0 when unparsable, plus the description and Ubicacion. Nivel is stored
                    // in IDNivel.
                    case "CapaPH":
                        int nivelph;
                        if (!Util2.GetEntero(capaelem.GetAttribute("Nivel"), out nivelph)) nivelph = 0;
                        string ubicph = capaelem.GetAttribute("Ubicacion");
                        int iTipoPolPH;
                        if (!Util2.GetEntero(capaelem.GetAttribute("TipoPoligonoPH"), out iTipoPolPH))
                            iTipoPolPH = 0;

                        CapaPH cph = new CapaPH((TipoPoligonoPH)iTipoPolPH, desc, ubicph);
                        cph.IDNivel = nivelph;
                        capa = cph;
                        break;
                }
                // Applied after construction so every layer type gets the same visibility, style
                // and print settings. Entities are appended to the list the constructor created.
                if (capa != null)
                {
                    capa._visible = visible;
                    capa._tipoLinea = tipolinea;
                    capa._rgbColor = colorrgb;
                    capa._noImprimible = noimprimible;
                    capa._grosorLinea = grosorlinea;
                    foreach (Entidad e in lentidades) capa._entidades.Add(e);
                }
            }
            return capa;
        }
        #endregion

        /*: CapasExtra :*/

        #region Capas extra, se implementan a partir de la 2.0.23

        public virtual CapaDibujo Clone()
        {
            // Shallow copy: a new layer and a new list, but the same Entidad objects, so editing a
            // shape in the clone changes the source too. The result is a plain CapaDibujo unless a
            // subclass overrides this method.
            CapaDibujo cap = new CapaDibujo();
            cap._layerName = this._layerName;
            cap._colorindex = this._colorindex;
            cap._descripcion = this._descripcion;
            cap._visible = this._visible;
            cap._tipoLinea = this._tipoLinea;
            cap._rgbColor = this._rgbColor;
            cap._noImprimible = this._noImprimible;
            cap._grosorLinea = this._grosorLinea;
            cap._entidades.Clear();
            foreach (Entidad e in _entidades)
            {
                cap._entidades.Add(e);
            }
            return cap;
        }

        #endregion

        #region IGetXml para version 2.0.9

        /// <summary>
        /// TipoCapa is written as CapaDibujo from typeof, not GetType, so a subclass must override
        /// this method for FromXmlNode to rebuild it as its own type. Optional attributes are left
        /// out at their defaults (null, false or 0), and FromXmlNode reads back those same
        /// defaults, except that missing strings become empty.
        /// </summary>
        public virtual XmlElement ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement root = xdoc.CreateElement(nameof(CapaDibujo), ns);
            root.SetAttribute("TipoCapa", typeof(CapaDibujo).Name);
            root.SetAttribute("Descripcion", _descripcion);
            root.SetAttribute("Nombre", _layerName);
            root.SetAttribute("Visible", _visible ? "1" : "0");
            root.SetAttribute("ColorIndice", _colorindex.ToString());
            if (_tipoLinea != null) root.SetAttribute("TipoLinea", _tipoLinea);
            if (_rgbColor != null) root.SetAttribute("RgbColor", _rgbColor);
            if (_noImprimible) root.SetAttribute("NoImprimible", "1");
            if (_grosorLinea != 0) root.SetAttribute("GrosorLinea", _grosorLinea.ToString());
            // Each shape becomes a child element; these are the children that FromXmlNode hands to
            // Entidad.FromXmlNode.
            foreach (Entidad ent in _entidades)
            {
                root.AppendChild(ent.ToXmlNode(xdoc, ns));
            }
            return root;
        }


        #endregion

        #region IGetJason
        /// <summary>
        /// Each key is a fixed string added once, so Dictionary.Add never meets a duplicate.
        /// Optional keys follow the same omission rules as ToXmlNode.
        /// </summary>
        public virtual Dictionary<string, string> ToJSONDictionary()
        {
            Dictionary<string, string> jcapa = new Dictionary<string, string>();
            jcapa.Add("$Name", nameof(CapaDibujo));
            jcapa.Add("TipoCapa", typeof(CapaDibujo).Name);
            jcapa.Add("Descripcion", _descripcion);
            jcapa.Add("Nombre", _layerName);
            jcapa.Add("Visible", _visible ? "1" : "0");
            jcapa.Add("ColorIndice", _colorindex.ToString());
            if (_tipoLinea != null) jcapa.Add("TipoLinea", _tipoLinea);
            if (_rgbColor != null) jcapa.Add("RgbColor", _rgbColor);
            if (_noImprimible) jcapa.Add("NoImprimible", "1");
            if (_grosorLinea != 0) jcapa.Add("GrosorLinea", _grosorLinea.ToString());

            // The entity array is built by hand as text. A comma goes before every element except
            // the first, so three shapes give [a,b,c] and an empty layer gives []. The whole array
            // is stored as one string value under the object:Entidades key.
            StringBuilder SBEnt = new StringBuilder();
            SBEnt.Append("[");
            if (_entidades != null)
            {
                int count = 0;
                foreach (Entidad e in _entidades)
                {
                    if (count > 0) SBEnt.Append(",");
                    string val = e.ToJSONString();
                    SBEnt.Append(val);
                    count++;
                }
            }
            SBEnt.Append("]");
            jcapa.Add("object:Entidades", SBEnt.ToString());
            return jcapa;
        }
        /// <summary>
        /// ToJSONDictionary is virtual, so a subclass override of it also changes this output.
        /// </summary>
        public virtual string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }
        #endregion


        #region Uso general en el proyecto
        /// <summary>
        /// Public, static and mutable. The reverse lookup scans the values, so the colors must stay
        /// distinct for it to be unambiguous. NO_COMPUTABLE's 8 is also the value of
        /// REF_COTAS_COLOR and TEMP_COLOR.
        /// </summary>
        public static Dictionary<PCAreaComplementaria, int> D_AREACOMPLEM_COLOR = new Dictionary<PCAreaComplementaria, int>
        {
            { PCAreaComplementaria.COMUN, AC_COLOR},
            { PCAreaComplementaria.VERDE_TERRENO, 69},
            { PCAreaComplementaria.NO_COMPUTABLE, 8 }
        };

        public static int GetColorAreaComplementaria(PCAreaComplementaria eACPC)
        {
            Dictionary<PCAreaComplementaria, int> dcol = D_AREACOMPLEM_COLOR;
            // Kinds missing from the table give 256.
            return dcol.ContainsKey(eACPC) ? dcol[eACPC] : 256;
        }

        /// <summary>
        /// Returns the first key whose color equals colorindex; for example, 69 gives
        /// VERDE_TERRENO. With no match it returns false and leaves tipoac as COMUN, so check the
        /// result before using tipoac.
        /// </summary>
        public static bool GetAreaComplementariaPorColor(int colorindex, out PCAreaComplementaria tipoac)
        {
            Dictionary<PCAreaComplementaria, int> dcol = D_AREACOMPLEM_COLOR;
            tipoac = PCAreaComplementaria.COMUN;
            bool res = false;
            foreach (KeyValuePair<PCAreaComplementaria, int> kp in dcol)
            {
                if (kp.Value == colorindex)
                {
                    tipoac = kp.Key;
                    res = true;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// All eight colors differ, so GetTipoPisoPorColor can invert this table. Piso and Sotano
        /// reuse PISOS_COLOR and SOTANOS_COLOR.
        /// </summary>
        public static Dictionary<TipoPlanta, int> D_TIPOPISO_COLOR = new Dictionary<TipoPlanta, int>
        {
            { TipoPlanta.Piso, PISOS_COLOR},
            { TipoPlanta.Mezzanine, 24},
            { TipoPlanta.DesvanAltillo, 28},
            { TipoPlanta.Terraza, 21},
            { TipoPlanta.Balcon, 25},
            { TipoPlanta.Sotano, SOTANOS_COLOR},
            { TipoPlanta.Semisotano, 34},
            { TipoPlanta.AVLosa, 65}
        };

        /// <summary>
        /// Maps each overhang kind to an AutoCAD line type name; NINGUNO maps to ByLayer.
        /// </summary>
        public static Dictionary<PCTipoVoladizo, string> D_VOLADIZO_TIPOLINEA = new Dictionary<PCTipoVoladizo, string>
        {
            { PCTipoVoladizo.NINGUNO, "ByLayer"},
            { PCTipoVoladizo.SOBRE_VIA, "CENTER2"},
            { PCTipoVoladizo.EN_RETIRO, "PHANTOM2"}
        };

        public static int GetColorTipoPiso(TipoPlanta tpl)
        {
            return D_TIPOPISO_COLOR.ContainsKey(tpl) ? D_TIPOPISO_COLOR[tpl] : 256;
        }

        /// <summary>
        /// Same inverse scan as GetAreaComplementariaPorColor. With no match it returns false and
        /// sets tpl to Piso.
        /// </summary>
        public static bool GetTipoPisoPorColor(int indexcolor, out TipoPlanta tpl)
        {
            tpl = TipoPlanta.Piso;
            foreach(KeyValuePair<TipoPlanta,int> kv in D_TIPOPISO_COLOR)
            {
                if(kv.Value == indexcolor)
                {
                    tpl = kv.Key;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlisted kinds give null, unlike the color lookups, which fall back to 256.
        /// </summary>
        public static string GetTipoLineaVoladizo(PCTipoVoladizo tpvol)
        {
            return D_VOLADIZO_TIPOLINEA.ContainsKey(tpvol) ? D_VOLADIZO_TIPOLINEA[tpvol] : null;
        }

        /// <summary>
        /// Upper-cases both sides, so bylayer or center2 still match. tlinea must not be null,
        /// because ToUpper is called on it. With no match it returns false and sets NINGUNO.
        /// </summary>
        public static bool GetVoladizoPorTipoLinea(string tlinea, out PCTipoVoladizo tvol)
        {
            tvol = PCTipoVoladizo.NINGUNO;
            foreach (KeyValuePair<PCTipoVoladizo, string> kv in D_VOLADIZO_TIPOLINEA)
            {
                if (kv.Value.ToUpper() == tlinea.ToUpper())
                {
                    tvol = kv.Key;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Lists basement layers from deepest to shallowest, then floors from 1 upward, each with
        /// the suffix appended (null counts as empty). Example: sotanos 2, pisos 3, sufix _AC gives
        /// NombreCapa(-2)+_AC, NombreCapa(-1)+_AC, then levels 1, 2 and 3. A zero or negative count
        /// adds nothing for that part, and the lot layer is never included.
        /// </summary>
        public static List<string> ListarCapasConstruccion(int sotanos, int pisos, string sufix)
        {
            //construir el filtrio de capas
            string cpf = sufix ?? String.Empty;
            List<string> lCapas = new List<string>();
            List<ItemAreaEx> listaa = new List<ItemAreaEx>() ;
            int incsot = sotanos * -1;
            for (int s = incsot; s < 0; s++) lCapas.Add(NombreCapa(s) + cpf);
            for (int p = 1; p <= pisos; p++) lCapas.Add(NombreCapa(p) + cpf);
            return lCapas;
        }

        /// <summary>
        /// Upper-cases the name first, so the test ignores case. Prefix checks accept lot, PH,
        /// PHSS, floor, basement and AMC layers with any suffix, including _AC, while the C_REF
        /// names must match exactly. Null, TEMPORAL and TEMP_ layers return false.
        /// </summary>
        public static bool EsCapaIXBENOR(string layername)
        {
            if (layername == null) return false;
            string sl = layername.ToUpper();
            if (sl.StartsWith(LOTE)) return true;
            if (sl.StartsWith(PH)) return true;
            if (sl.StartsWith(PHSS)) return true;
            if (sl.StartsWith(PISOS)) return true;
            if (sl.StartsWith(SOTANOS)) return true;
            if (sl.StartsWith(AMC_TORRE)) return true;
            if (sl.StartsWith(AMC_ZOCALO)) return true;
            if (sl.StartsWith(AMC_SEMISOTANO)) return true;
            if (sl.StartsWith(AMC_SOTANO)) return true;
            if (sl.Equals(REFERENCIAS)) return true;
            if (sl.Equals(REF_PISOS)) return true;
            if (sl.Equals(REF_COTAS)) return true;
            if (sl.Equals(REF_VIAS)) return true;
            if (sl.Equals(REF_AREAS)) return true;
            return false;
        }

        #endregion 

        #region Implementations IJson

        /// <summary>
        /// Explicit interface member that forwards to the virtual ToXmlNode, so a call made through
        /// IJson still reaches a subclass override.
        /// </summary>
        XmlNode IJson.ToXmlNode(XmlDocument xdoc, string ns)
        {
            return ToXmlNode(xdoc,ns);
        }
        #endregion

        /*: OPTIONALS :*/
        #region Setear default para campos opcionales
        public void SetOptionalFieldDefaults(StreamingContext sc)
        {
            // Resets the four [OptionalField] members to their defaults: no line type, no RGB
            // color, printable, and zero line weight.
            _tipoLinea = null;
            RgbColor = null;
            _noImprimible = false;
            _grosorLinea = 0;
        }

        #endregion


    }
}
