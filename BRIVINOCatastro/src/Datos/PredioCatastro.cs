/*
 * Holds one cadastral property record: legal data, per-block building tables, terrain traits,
 * survey areas, drawing layers, photos, notes and PH units. It converts the record to and from
 * XML, JSON, compressed XML and binary files. The record type and block count drive the rest: the
 * constructor and the TipoRegistro setter clamp the count in checkSetNumeroBloques, then
 * actualizarTipoRegistro builds, resizes or clears the tables. Built areas flow from drawn plantas
 * through GetSuperficieBloques and CalcularSupUtilConstruida, and the lot area from
 * GetSupLevantamiento feeds CalcularSuperficieUtil and CalcularAreaExcendente. BuscarErrores runs
 * the static checks, counting errors and appending messages.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;

using BRIVINO.Catastro.Geometria;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>
    /// Marked for binary serialization, which FromFile and ExportToFile reach through SerializeUtil
    /// for .IXBENOR files. Fields tagged [OptionalField] may be absent from a stream; they then
    /// keep the values that SetOptionalFieldDefaults assigns before deserialization fills the
    /// fields that are present.
    /// </summary>
    [Serializable]
    public class PredioCatastro
    {
        #region CONSTANTES PARA LAS CLAVES DE LOS ATRIBUTOS
        /// <summary>
        /// Keys for the free-form _atts dictionary, read and written through SetAttribute and
        /// GetAttribute. Several of them are also used as attribute names on BloqueCollection
        /// tables and as result keys, as the SUPERFICIE keys below show.
        /// </summary>
        public const string ATTKEY_TIMESTAMP = "CATASTRO_TIMESTAMP";
        public const string ATTKEY_PROFESIONAL_1 = "PROFESIONAL_1";
        public const string ATTKEY_NUMERO_REGISTRO_1 = "NUMERO_REGISTRO_1";
        public const string ATTKEY_PROFESIONAL_2 = "PROFESIONAL_2";
        public const string ATTKEY_NUMERO_REGISTRO_2 = "NUMERO_REGISTRO_2";
        public const string ATTKEY_FECHA = "FECHA_REGISTRO";
        public const string ATTKEY_VISTA_IMPRESION = "VISTA_IMPRESION"; //panoramica detalle o panoramica sin detalle
        public const string ATTKEY_ARCHIVO_FUENTE = "ArchivoFuente";
        public const string ATTKEY_TELEFONO = "TELEFONO";
        public const string ATTKEY_EMAIL = "E_MAIL";
        public const string ATTKEY_COD_TIPOAREA = "CodigoTipoArea";
        public const string ATTKEY_DESC_TIPOAREA = "DescripcionTipoArea";
        public const string ATTKEY_NOMBRE_VIA = "NombreVia";
        public const string ATTKEY_COD_TIPOVIA = "CodigoTipoVia";
        public const string ATTKEY_COD_MATERIALVIA = "CodigoMaterialVia";
        /// <summary>
        /// Written by SaveScalaDibujo as a number formatted with Util2.NFI and read back by
        /// GetScalaDibujo, which yields 0 when the attribute is missing or its text does not parse.
        /// </summary>
        public const string ATTKEY_SCALA_DIBUJO = "FactorEscalaDibujo";
        public const string ATTKEY_ERRORES_IXBENOR = "ErroresFormulario";        
        /// <summary>
        /// The TOTAL, UTIL and DESCUBIERTA keys name the totals that GetSuperficieBloques stores as
        /// attributes on its table. CalcularSupEdificadasTotales uses them, plus the VANAL key, as
        /// keys of its result, and it checks for the UTIL attribute on _supBloques to decide
        /// whether that table already holds computed totals.
        /// </summary>
        public const string ATTKEY_SUPERFICIE_CONSTRUIDA_TOTAL = "SUPERFICIE_CONSTRUIDA_TOTAL";
        public const string ATTKEY_SUPERFICIE_CONSTRUIDA_UTIL = "SUPERFICIE_CONSTRUIDA_UTIL";
        public const string ATTKEY_SUPERFICIE_DESCUBIERTA = "SUPERFICIE_DESCUBIERTA";
        public const string ATTKEY_SUPERFICIE_CONSTRUIDA_VANAL = "SUPERFICIE_CONSTRUIDA_VANAL";
        /// <summary>
        /// Row description given to the combined terrace and balcony row of the plantas table.
        /// GetSuperficieBloques skips any existing row with this description when copying row
        /// templates, and appends a fresh one only when its values sum above 0.
        /// </summary>
        public const string DESCRIPCION_TERRAZA = "(TERRAZA+BALCON)";
        public const string ATTKEY_PLANO_CONSTRUC_NUMERO = "PLANO_CONSTRUC_NUMERO";
        public const string ATTKEY_PLANO_CONSTRUC_FECHA = "PLANO_CONSTRUC_FECHA";
        public const string ATTKEY_NUMERO_PISOS = "NUMERO_PISOS";
        public const string ATTKEY_NUMERO_SOTANOS = "NUMERO_SOTANOS";
        public const string ATTKEY_NUMERO_BLOQUES = "NUMERO_BLOQUES";
        /// <summary>
        /// Namespace of the FormularioCatastro document. FormularioXML writes under it, and
        /// FromXmlNode and FromXmlDocument bind the prefix ct to it, so nodes written under any
        /// other namespace are not found when reading.
        /// </summary>
        public const string XML_NS = "urn:lp-catastro-ixbenor";
        /// <summary>
        /// GetDataSolicitante splits this value on '|' and reads up to five parts, so beyond the
        /// three name parts it also yields CI and CONDICION when present.
        /// </summary>
        public const string ATTKEY_SOLICITANTE = "NOMBRE_SOLICITANTE"; //PATERNO|MATERNO|NOMBRES
        public const string ATTKEY_NUMERO_SITRAM = "NUMERO_SITRAM";        
        public const string ATTKEY_ID_LEVANTAMIENTO = "ID_LEVANTAMIENTO";
        public const string ATTKEY_SUPERVISOR = "NOMBRE_SUPERVISOR";
        public const string ATTKEY_ZONA_REF = "ZONA_REFERENCIAL";
        public const string ATTKEY_DIRECCION_REF = "DIRECCION_REFERENCIAL";
        public const string ATTKEY_NOMBRE_PLANIMETRIA = "NOMBRE_PLANIMETRIA"; //NUMERO_LOTE | MANZANO
        public const string ATTKEY_TIPO_VOLADIZO = "TIPO_VOLADIZO"; //NINGUNO | FRONTAL | POSTERIOR
        public const string ATTKEY_MODO_CALCULO_AREA = "MODO_CALCULO_AREA";  // 0: automático, 1: formula manual, 2: por deducción
        public const string ATTKEY_DESCRIPCION_AREA_OTRA = "DESCRIPCION_AREA_OTRA"; // texto que debe acompañar al registro TipoAreaPredio.OTRO        
        #endregion

        /// <summary>
        /// Static, so it is not part of any instance's serialized state; GetColorTipoPlanta fills
        /// it lazily the first time it is called while the table is null.
        /// </summary>
        public static Dictionary<TipoPlanta, short> TipoPlantaColores;
        public static Dictionary<PCAreaComplementaria, string> PoligonoPCEstiloLinea;

        #region CAMPOS DE ESTADO INTERNO

        /// <summary>
        /// Record type. It decides how checkSetNumeroBloques clamps _nroBloques and which tables
        /// actualizarTipoRegistro builds or clears, so change it through the TipoRegistro property,
        /// which runs both steps.
        /// </summary>
        private TipoRegistroPredio _tiporegistro;
        /// <summary>
        /// Number of building blocks, the column count that SetNumeroBloques pushes into every
        /// per-block table. It is always set through checkSetNumeroBloques so it stays within what
        /// the record type allows.
        /// </summary>
        private int _nroBloques;

        #endregion

        #region SECCION 1: DATOS LEGALES
        private string _nroInmueble;
        private string _padronMunicipal;
        /// <summary>
        /// Owner list. ToXmlNode, ToJSON and FromXmlNode iterate it or append to it without a null
        /// check, so it must stay non-null for those calls.
        /// </summary>
        private List<Propietario> _propietarios;
        #endregion

        #region SECCION 3: DATOS LEGALES DERECHOS PROPIETARIO
        /// <summary>
        /// Property-right list; GetSupLegal sums its Superficie values and
        /// ErroresDerechoPropietario checks each entry, both iterating it without a null check.
        /// </summary>
        private List<DerechoPropietario> _derechoProp;
        #endregion

        #region SECCION 5: CODIGO CATASTRAL
        /// <summary>
        /// Identified and assigned cadastral codes. Both are serialized as CodigoCatastral elements
        /// placed directly under Predio and told apart by the id attributes CCIdentificado and
        /// CCAsignado. Only the identified code is validated by BuscarErrores.
        /// </summary>
        private CodigoCatastral _codCatIdentif;
        private CodigoCatastral _codCatAsignado;
        #endregion

        #region SECCION 7: UBICACION
        private DireccionPredio _direccion;
        #endregion

        #region SECCION 9: MATERIALES
        /// <summary>
        /// One MaterialCollection per materials table, built by MaterialCollection for the record
        /// type and block count; both lists are emptied for Terreno and Ninguno records.
        /// </summary>
        private List<MaterialCollection> _obraGruesa;
        private List<MaterialCollection> _acabados;
        #endregion

        #region SECCION 10: USOS, DESTINOS, DEPRECIACION Y ESTADO FISICO DEL BIEN INMUEBLE
        /// <summary>
        /// Per-block tables whose column count follows _nroBloques. The usos table also supplies
        /// the carport percentage in CalcularSupUtilConstruida, and ErroresDepreciacionBloques
        /// reads the depreciation rows as construction year, refaction year and refaction
        /// percentage.
        /// </summary>
        private BloqueCollection _usos;
        private BloqueCollection _destinos;
        private BloqueCollection _depreciacion;
        private BloqueCollection _estadofisico;
        /// <summary>
        /// Base-level table per block; iniciarDatosSuperficies builds it only for
        /// PropiedadUnifamiliar and MatrizPH and sets it to null for the other types.
        /// </summary>
        [OptionalField]
        private BloqueCollection _nivelBaseBloques;
        #endregion

        #region SECCION 8: CARACTERIZACION DEL TERRENO
        /// <summary>
        /// Terrain traits stored as enums and written to XML and JSON as their integer values.
        /// ErroresCaracTerreno treats the SE member of each enum as unspecified and requires frente
        /// and fondo to be above 0.
        /// </summary>
        private UbicacionTerreno _ubicacion;
        private PendienteTerreno _pendiente;
        [OptionalField]
        private PendienteVia _pendientevia;
        private NivelTerreno _nivel;
        private FormaTerreno _forma;
        private AceraTerreno _acera;
        private double _frente;
        private double _fondo;
        private DispServicios _servicios;
        #endregion

        #region SECCION 11: SUPERFICIES CONSTRUIDAS DE LOS BLOQUES

        //Matriz de superficies de las plantas en los bloques edificados
        //Las columnas o ThirdDimension representan las plantas y las
        //filas o SecondDimension representan los bloques
        private BloqueCollection _supBloques; // superficie original        
        /// <summary>
        /// Manually edited copy of the plantas table. GetTablaBloquesFinal prefers it over
        /// _supBloques when EditarSupBloques is not Automatico, and it is dropped whenever surfaces
        /// are reinitialized or Manual proration is chosen. As GetSuperficieBloques uses these
        /// tables, each item is one planta row looked up by its layer description and holding one
        /// value per block column.
        /// </summary>
        [OptionalField]        
        private BloqueCollection _supBloquesCorregida; // superficie corregida (editada manualmente)
        /// <summary>
        /// Two-column plantas table used in place of the block table when a MatrizPH record uses
        /// Manual proration; SetNumeroBloques keeps it at 2 columns whatever _nroBloques is.
        /// </summary>
        [OptionalField]
        private BloqueCollection _supProrrateoManual;
        [OptionalField]
        private BloqueCollection _supBloquesTipoPlanta;
        /// <summary>
        /// Proration mode for MatrizPH. When it is Manual, checkSetNumeroBloques forces one block
        /// and GetTablaBloquesFinal returns _supProrrateoManual instead of a plantas table.
        /// </summary>
        [OptionalField]
        private ModoProrrateoMPH _modoProrrateoMatriz;
        /// <summary>
        /// Automatico makes GetTablaBloquesFinal return the computed _supBloques; any other value
        /// makes it prefer the corrected table when that table exists.
        /// </summary>
        [OptionalField]
        private ModoEdicionSupBloques _modoEditSupBloques;
        #endregion

        #region SECCION 12: SUPERFICIES DEL TERRENO

        /// <summary>
        /// Nullable adjusted figures: null means no manual override, and each one is written to XML
        /// and JSON only when it has a value.
        /// </summary>
        [OptionalField]
        private double? _supConstruidaCorregida;
        [OptionalField]
        private double? _supSegLevCorregida;
        /// <summary>
        /// Stored as given by SetSuperficieLevantamiento or read from XML; nothing here recomputes
        /// it from GetSupLevantamiento. It is the starting value that CalcularSuperficieUtil
        /// reduces.
        /// </summary>
        private double _supSegLevantamiento; //área del poligono principal + poligonos tipo lote
        /// <summary>
        /// Testimonio area that GetSupExcedente compares against the useful surveyed area; a
        /// missing or non-positive value means no excess is reported.
        /// </summary>
        [OptionalField]
        private double? _supTestimonio;
        [OptionalField]
        private double? _supUtilCorregida;
        [Obsolete("No usar esta propiedad, usar propiedad SuperficieUtil")]
        private double _supUtil; //no se usa
        [Obsolete("No usar esta propiedad, usar diccionario _superficies<TipoAreaPredio,double>")]
        private double _supResidual;

        
        /// <summary>
        /// Extra areas keyed by TipoAreaPredio. RESIDUAL and the two RECUPERADA entries are
        /// subtracted from the survey area in CalcularSuperficieUtil, while other types are stored
        /// but not subtracted. The field may be null, which SetSuperficie repairs on its first
        /// write.
        /// </summary>
        [OptionalField]
        private Dictionary<TipoAreaPredio, double> _listaAreas;
        /// <summary>
        /// Area type last selected; saved as the codigoActual attribute of SuperficiesExtras and
        /// defaulted to RESIDUAL.
        /// </summary>
        [OptionalField]
        private TipoAreaPredio _areaActual;
        #endregion

        #region SECCION 13: TIPO DE LEVANTAMIENTO
        //este campo se encuentra en nivel junto condiciones de registro
        #endregion

        #region SECCION 16: SECCION 16: RESUMEN CONSTRUCTIVO Y CROQUIS
        
        List<BloqueEdificado> _bloques;
        /// <summary>
        /// Main lot polygon. GetSupLevantamiento adds its area together with every entity of
        /// _capalote, and FromXmlNode takes the first child of Terreno/Entidad that parses.
        /// </summary>
        Entidad _entidad;
        /// <summary>
        /// Lot layer; FromXmlNode accepts it only when its layer name equals
        /// CapaDibujo.NombreCapa(0).
        /// </summary>
        [OptionalField]
        private CapaDibujo _capalote;  // lote terreno
        
        #endregion

        #region SECCION 17: PLANOS EN PLANTA

        List<CapaDibujo> _capasdibujo;
        #endregion

        #region SECCION 18:FOTOGRAFIAS
        List<ItemFoto> _fotos;
        #endregion

        #region SECCION 19: OBSERVACIONES Y NOTAS
        List<ItemObservacion> _lista_observs;
        #endregion

        #region SECCION 20: FECHA DE REGISTRO
        DateTime _fechaRegistro;
        #endregion

        #region SECCION 21: ATRIBUTOS ESPECIALES
        /// <summary>
        /// Free-form string attributes keyed by the ATTKEY constants. SetAttribute and GetAttribute
        /// require it to be non-null, and FromXmlNode replaces it wholesale with the Parametros
        /// element when that element is present.
        /// </summary>
        protected Dictionary<string, string> _atts;
        #endregion

        #region CAPAS Y MANEJO DE FORMATO PROPIEDAD HORIZONTAL

        CapaDibujo _areasIdentif;
        CapaDibujo _vias;

        /// <summary>
        /// Stored PH mode. NINGUNO here means no explicit choice, in which case the ModoPH getter
        /// infers the mode from the units.
        /// </summary>
        [OptionalField] private TipoModoPH _modoph;
        /// <summary>
        /// Single PH unit. ActualizarUnidadesPH puts a unit here only for a PropiedadHorizontal
        /// record given exactly one unit; _unidadesPH holds the list otherwise.
        /// </summary>
        private Fraccionamiento _unidadPH;
        [OptionalField]
        private List<Fraccionamiento> _unidadesPH;
        private List<CapaPH> _capasPH;
        #endregion

        private TipoLevantamientoPredio _tipolevantamiento;

        [OptionalField]
        private List<MatrizCollection> _listaBloquesMtzPH;

        [OptionalField]
        private List<CapaDibujo> _capasExternas;

        [OptionalField]
        private LUSUParams _parametrosLUSU;

        [OptionalField]
        private LUSUCartilla _cartillaLUSU;

        [OptionalField]
        private AreasExcedentes _areasExedentesPC;

        #region METODOS
        /// <summary>
        /// Default record: type Ninguno with zero blocks, so every per-block table ends up cleared.
        /// </summary>
        public PredioCatastro()
            : this(TipoRegistroPredio.Ninguno, 0)
        {

        }
        /// <summary>
        /// Order matters here: _tiporegistro is set before checkSetNumeroBloques because the clamp
        /// depends on it, and the tables must exist before actualizarTipoRegistro clears or resizes
        /// them. When checkSetNumeroBloques runs, _modoProrrateoMatriz still holds its enum
        /// default, not the Normal value assigned further down.
        /// </summary>
        public PredioCatastro(TipoRegistroPredio tiporeg, int numerobloques)
        {
            _tiporegistro = tiporeg;
            _nroBloques = numerobloques;
            checkSetNumeroBloques(numerobloques);
            
            _propietarios = new List<Propietario>();

            _derechoProp = new List<DerechoPropietario>();

            _codCatIdentif = null;
            _codCatAsignado = null;

            _direccion = new DireccionPredio();

            _entidad = null;

            _obraGruesa = new List<MaterialCollection>();
            _acabados = new List<MaterialCollection>();
            // Tables are sized with the already clamped _nroBloques; for Terreno and Ninguno they
            // are emptied again by actualizarTipoRegistro at the end of the constructor.
            _usos = BloqueCollection.BuildUsos(_nroBloques);
            _destinos = BloqueCollection.BuildDestinos(_nroBloques);
            _depreciacion = BloqueCollection.BuildDepreciacionBloques(_nroBloques);
            _estadofisico = BloqueCollection.BuildEstadoFisicoBloques(_nroBloques);
            _nivelBaseBloques = null;

            //instanciar la matriz de bloque y plantas
            _supBloques = BloqueCollection.BuildPlantas(_nroBloques);
            _supBloquesCorregida = null;
            _supProrrateoManual = null;
            _supBloquesTipoPlanta = null;
            _modoProrrateoMatriz = ModoProrrateoMPH.Normal;
            _modoEditSupBloques = ModoEdicionSupBloques.Automatico;
            
            _bloques = new List<BloqueEdificado>();

            _capasdibujo = new List<CapaDibujo>();

            _fotos = new List<ItemFoto>();

            _lista_observs = new List<ItemObservacion>();

            _atts = new Dictionary<string, string>();

            _areasIdentif = null;
            _vias = null;            

            _capasPH = new List<CapaPH>();
            _unidadPH = null;
            _areaActual = TipoAreaPredio.RESIDUAL;

            _listaBloquesMtzPH = null;

            _capasExternas = null;

            _parametrosLUSU = null;

            _cartillaLUSU = null;

            _areasExedentesPC = null;

            // Rebuilds materials, use tables and surface data for the type; for
            // PropiedadUnifamiliar, MatrizPH and PropiedadHorizontal this refills the material
            // lists with freshly built tables.
            actualizarTipoRegistro();
        }

        /// <summary>
        /// Clamps the requested block count to what the current record type allows and stores it in
        /// _nroBloques; negative input first becomes 0. Terreno with 3 gives 0,
        /// PropiedadUnifamiliar with 0 gives 1 and with 4 gives 4, MatrizPH with 4 gives 4 unless
        /// proration is Manual (then 1), and PropiedadHorizontal always gives 1. It only sets the
        /// count, and callers resize the tables afterwards.
        /// </summary>
        private void checkSetNumeroBloques(int numbloques)
        {
            //comprobar numero de bloques para los tipos de registro  
            numbloques = numbloques < 0 ? 0 : numbloques;
            switch (_tiporegistro)
            {
                case TipoRegistroPredio.Ninguno:
                case TipoRegistroPredio.Terreno:
                    _nroBloques = 0;
                    break;
                case TipoRegistroPredio.PropiedadUnifamiliar:
                    _nroBloques = numbloques > 0 ? numbloques : 1;
                    break;
                case TipoRegistroPredio.MatrizPH:
                    if (_modoProrrateoMatriz == ModoProrrateoMPH.Manual) _nroBloques = 1; //no hay nro bloques solo plantas: se usa tabla slave de prorrateo manual
                    else _nroBloques = numbloques;
                    break;
                case TipoRegistroPredio.PropiedadHorizontal:
                    _nroBloques = 1; //en PH solo hay un bloque, pero puede tener múltiples plantas
                    break;
            }
        }
        
        /// <summary>
        /// Clears both material lists, then for the three building types refills them from the
        /// MaterialCollection builders sized by _nroBloques. The lists are refilled in place rather
        /// than replaced, so references that callers hold see the new content. Both lists must be
        /// non-null.
        /// </summary>
        protected void iniciarTablasMateriales()
        {
            switch (_tiporegistro)
            {
                case TipoRegistroPredio.Ninguno:
                case TipoRegistroPredio.Terreno:
                    _obraGruesa.Clear();
                    _acabados.Clear();
                    break;
                case TipoRegistroPredio.PropiedadUnifamiliar:
                case TipoRegistroPredio.MatrizPH:
                case TipoRegistroPredio.PropiedadHorizontal:
                    _obraGruesa.Clear();
                    List<MaterialCollection> listoGruesa = MaterialCollection.BuildMaterialesObraGruesa(_tiporegistro, _nroBloques);
                    foreach (MaterialCollection mc in listoGruesa)
                    {
                        _obraGruesa.Add(mc);
                    }

                    _acabados.Clear();
                    List<MaterialCollection> listaAcabados = MaterialCollection.BuildMaterialesAcabados(_tiporegistro, _nroBloques);
                    foreach (MaterialCollection mc in listaAcabados)
                    {
                        _acabados.Add(mc);
                    }
                    break;
            }
        }
        /// <summary>
        /// For Terreno and Ninguno it empties usos, destinos, the block list and the plantas table,
        /// while depreciation and physical state are left as they are. For building types it builds
        /// each missing table or sets the column count of an existing one to _nroBloques.
        /// </summary>
        protected void iniciarTablasUsosDestinos()
        {
            switch (_tiporegistro)
            {
                case TipoRegistroPredio.Ninguno:
                case TipoRegistroPredio.Terreno:
                    if (_usos != null) _usos.ClearItems();
                    if (_destinos != null) _destinos.ClearItems();
                    if (_bloques != null) _bloques.Clear();
                    if (_supBloques != null) _supBloques.ClearItems();
                    break;
                case TipoRegistroPredio.PropiedadUnifamiliar:
                case TipoRegistroPredio.MatrizPH:
                case TipoRegistroPredio.PropiedadHorizontal:
                    if (_usos == null) _usos = BloqueCollection.BuildUsos(_nroBloques);
                    else _usos.NumeroBloques = _nroBloques;
                    if (_destinos == null) _destinos = BloqueCollection.BuildDestinos(_nroBloques);
                    else _destinos.NumeroBloques = _nroBloques;
                    if (_depreciacion == null) _depreciacion = BloqueCollection.BuildDepreciacionBloques(_nroBloques);
                    else _depreciacion.NumeroBloques = _nroBloques;
                    if (_estadofisico == null) _estadofisico = BloqueCollection.BuildEstadoFisicoBloques(_nroBloques);
                    else _estadofisico.NumeroBloques = _nroBloques;
                    break;
            }
        }
        /// <summary>
        /// Resets surface data for the current type and, after the switch, always drops the
        /// corrected and planta-type tables. PropiedadUnifamiliar and MatrizPH clear or build the
        /// plantas table, size base levels and drop the PH units. PropiedadHorizontal clears
        /// plantas, units and blocks, drops base levels and zeroes the survey area and the adjusted
        /// built and survey figures, keeping UnidadPH. Terreno and Ninguno clear plantas and units
        /// and drop base levels.
        /// </summary>
        protected void iniciarDatosSuperficies()
        {
            switch (_tiporegistro)
            {
                case TipoRegistroPredio.PropiedadUnifamiliar:
                case TipoRegistroPredio.MatrizPH:
                    if (_supBloques != null) _supBloques.ClearItems();
                    else _supBloques = BloqueCollection.BuildPlantas(_nroBloques);
                    if (_nivelBaseBloques == null) _nivelBaseBloques = BloqueCollection.BuildNivelesBase(_nroBloques);
                    else _nivelBaseBloques.NumeroBloques = _nroBloques;

                    // Cleared first so the Manual branch below always starts from a new empty
                    // 2-column table instead of reusing old values.
                    _supProrrateoManual = null;

                    _unidadPH = null;
                    if (_unidadesPH != null) _unidadesPH.Clear();
                    
                    if (_modoProrrateoMatriz == ModoProrrateoMPH.Manual)
                    {
                        if (_supProrrateoManual == null) _supProrrateoManual = new BloqueCollection("PLANTAS", 2);
                    }
                    break;

                case TipoRegistroPredio.PropiedadHorizontal:
                    if (_supBloques != null) _supBloques.ClearItems();
                    _supProrrateoManual = null;
                    if (_unidadesPH != null) _unidadesPH.Clear();
                    _nivelBaseBloques = null;
                    _supSegLevantamiento = 0;
                    _supConstruidaCorregida = null;
                    _supSegLevCorregida = null;

                    if (_bloques != null) _bloques.Clear();
                    if (_supBloques != null) _supBloques.ClearItems();
                    _supProrrateoManual = null;
                    break;

                case TipoRegistroPredio.Ninguno:
                case TipoRegistroPredio.Terreno:
                    if (_supBloques != null) _supBloques.ClearItems();
                    _supProrrateoManual = null;

                    _unidadPH = null;
                    if (_unidadesPH != null) _unidadesPH.Clear();
                    _nivelBaseBloques = null;
                    break;
            }
            
            _supBloquesCorregida = null;
            _supBloquesTipoPlanta = null;
        }
        /// <summary>
        /// Runs in dependency order, materials, then use tables, then surfaces, and each step reads
        /// the already clamped _nroBloques.
        /// </summary>
        protected void actualizarTipoRegistro()
        {
            iniciarTablasMateriales();
            iniciarTablasUsosDestinos();
            iniciarDatosSuperficies();            
        }
        /// <summary>
        /// Lowest planta level across all blocks, capped at 0 so the result is 0 or negative.
        /// Levels -2, 1 and 3 give -2; GetSuperficieBloques uses it as the start of the basement
        /// rows.
        /// </summary>
        private int getSotanos()
        {
            int sotanos = 0;
            if (_bloques != null)
            {
                foreach (BloqueEdificado be in _bloques)
                {
                    foreach (CapaPlanta cp in be.Plantas)
                    {
                        sotanos = Math.Min(cp.IDNivel, sotanos);
                    }
                }
            }
            return sotanos;
        }
        /// <summary>
        /// Highest planta level across all blocks, floored at 0; levels -2, 1 and 3 give 3.
        /// </summary>
        private int getPisos()
        {
            int pisos = 0;
            if (_bloques != null)
            {
                foreach (BloqueEdificado be in _bloques)
                {
                    foreach (CapaPlanta cp in be.Plantas)
                    {
                        pisos = Math.Max(cp.IDNivel, pisos);
                    }
                }
            }
            return pisos;
        }
        /// <summary>
        /// Backs the ModoPH getter. For PH and MatrizPH an explicitly stored mode wins; with none
        /// stored it takes the single unit's mode, else the first listed unit's, else VIGENTE.
        /// Other record types always report NINGUNO whatever is stored.
        /// </summary>
        protected TipoModoPH verifcarModoPH()
        {
            if (_tiporegistro == TipoRegistroPredio.PropiedadHorizontal ||
                _tiporegistro == TipoRegistroPredio.MatrizPH)
            {
                if (_modoph == TipoModoPH.NINGUNO)
                {
                    TipoModoPH modo = TipoModoPH.VIGENTE;
                    if (UnidadPH != null)
                    {
                        modo = UnidadPH.ModoPH;
                    }
                    else if (_unidadesPH != null && _unidadesPH.Count > 0)
                    {
                        modo = _unidadesPH[0].ModoPH;
                    }
                    return modo;
                }
                else
                {
                    return _modoph;
                }
            }
            else
            {
                return TipoModoPH.NINGUNO;
            }
        }
        /// <summary>
        /// For PH types it stores the mode (NINGUNO becomes VIGENTE), converts the single unit to
        /// the matching Fracc subclass, and filters the unit list to units already in that mode,
        /// dropping the rest. For other types it clears the mode and both unit holders.
        /// </summary>
        protected void setModoPH(TipoModoPH modo)
        {
            if (_tiporegistro == TipoRegistroPredio.PropiedadHorizontal ||
                _tiporegistro == TipoRegistroPredio.MatrizPH)
            {
                _modoph = modo == TipoModoPH.NINGUNO ? TipoModoPH.VIGENTE : modo;
                switch (_modoph)
                {
                    case TipoModoPH.ANTIGUO:
                        // The conversion passes only description, number and location to the new
                        // unit's constructor, so the old unit's other values are not handed over.
                        if (_unidadPH != null && !(_unidadPH is FraccAntiguo))
                        {
                            FraccAntiguo newph = new FraccAntiguo(_unidadPH.Descripcion, _unidadPH.NumeroPH, _unidadPH.Ubicacion);
                            _unidadPH = newph;
                        }
                        break;
                    case TipoModoPH.VIGENTE:
                        if (_unidadPH != null && !(_unidadPH is FraccVigente))
                        {
                            FraccVigente newph = new FraccVigente(_unidadPH.Descripcion, _unidadPH.NumeroPH, _unidadPH.Ubicacion);
                            _unidadPH = newph;
                        }
                        break;
                }

                if (_unidadesPH != null)
                {
                    // The filtered copy is built before Clear, which is why clearing and refilling
                    // the source list in place is possible; callers holding the list see the
                    // filtered content.
                    List<Fraccionamiento> normalizeph = NormalizarUnidadesPH(_modoph, _unidadesPH);
                    _unidadesPH.Clear();
                    foreach (Fraccionamiento f in normalizeph) _unidadesPH.Add(f);
                }
            }
            else
            {
                _modoph = TipoModoPH.NINGUNO;
                _unidadPH = null;
                _unidadesPH = null;
            }
        }

        /// <summary>
        /// Gives every TipoAreaPredio value returned by Util2.EnumToList an entry. With
        /// preservarvalores true, existing values stay and missing ones become 0; otherwise every
        /// entry is set to 0.
        /// </summary>
        public void IniciarSuperficies(bool preservarvalores)
        {
            if (_listaAreas == null) _listaAreas = new Dictionary<TipoAreaPredio, double>();
            
            foreach (TipoAreaPredio ae in Util2.EnumToList<TipoAreaPredio>())
            {                
                double sup = preservarvalores ? GetSuperficie(ae) : 0;
                SetSuperficie(ae, sup);                
            }
        }
        /// <summary>
        /// Inserts or overwrites, creating the dictionary on first use so callers need not check it
        /// for null.
        /// </summary>
        public void SetSuperficie(TipoAreaPredio tarea, double valor)
        {            
            if (_listaAreas == null) _listaAreas = new Dictionary<TipoAreaPredio, double>();
            
            if (_listaAreas.ContainsKey(tarea))
            {
                _listaAreas[tarea] = valor;
            }
            else
            {
                _listaAreas.Add(tarea, valor);
            }
        }
        /// <summary>
        /// Returns 0 for a null dictionary or a missing key, so a stored 0 and an absent entry look
        /// the same to callers.
        /// </summary>
        public double GetSuperficie(TipoAreaPredio tarea)
        {
            return (_listaAreas != null && _listaAreas.ContainsKey(tarea)) ? _listaAreas[tarea] : 0;
        }
        /// <summary>
        /// Throws for record types other than PH and MatrizPH. It adds the unit only when its class
        /// matches ModoPH (FraccVigente for VIGENTE, FraccAntiguo for ANTIGUO) and otherwise
        /// returns false with the list unchanged. ModoPH goes through verifcarModoPH, so with no
        /// stored mode it may be inferred from existing units or default to VIGENTE.
        /// </summary>
        public bool AddUnidadPH(Fraccionamiento uph)
        {
            if (_tiporegistro != TipoRegistroPredio.PropiedadHorizontal && _tiporegistro != TipoRegistroPredio.MatrizPH) throw new Exception("Las unidades PH solo pueden cargarse en tipo de registro PH y MatrizPH");
            if (_unidadesPH == null) _unidadesPH = new List<Fraccionamiento>();
            if (ModoPH == TipoModoPH.VIGENTE && uph is FraccVigente)
            {
                _unidadesPH.Add(uph);
                return true;
            }
            else if (ModoPH == TipoModoPH.ANTIGUO && uph is FraccAntiguo)
            {
                _unidadesPH.Add(uph);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Devuelve el numero maximo de plantas de los bloques edificados
        /// </summary>
        /// <returns></returns>
        public int CountNumeroPlantas()
        {
            // Terreno, a null block list or an empty one all give 0; otherwise the largest Plantas
            // count, so blocks with 2 and 4 plantas give 4.
            int npl = 0;
            if (TipoRegistro == TipoRegistroPredio.Terreno) return npl;//NO ES APLICABLE
            if (_bloques == null) return npl;
            if (_bloques.Count == 0) return npl;
            int nplantas;
            foreach (BloqueEdificado be in _bloques)
            {
                nplantas = be.Plantas.Count;
                npl = Math.Max(npl, nplantas);
            }
            return npl;
        }

        /// <summary>
        /// Clamps the count for the record type, then pushes the result into every per-block table
        /// that exists; tables that are null stay null rather than being built. The manual
        /// proration table stays at 2 columns.
        /// </summary>
        public void SetNumeroBloques(int numBloques)
        {
            checkSetNumeroBloques(numBloques);
            if (_obraGruesa != null) foreach (MaterialCollection mc in _obraGruesa) mc.NumeroBloques = _nroBloques;
            if (_acabados != null) foreach (MaterialCollection mc in _acabados) mc.NumeroBloques = _nroBloques;
            if (_usos != null) _usos.NumeroBloques = _nroBloques;
            if (_destinos != null) _destinos.NumeroBloques = _nroBloques;
            if (_depreciacion != null) _depreciacion.NumeroBloques = _nroBloques;
            if (_estadofisico != null) _estadofisico.NumeroBloques = _nroBloques;
            if (_supBloques != null) _supBloques.NumeroBloques = _nroBloques;
            if (_supBloquesCorregida != null) _supBloquesCorregida.NumeroBloques = _nroBloques;
            if (_supProrrateoManual != null) _supProrrateoManual.NumeroBloques = 2;
            if (_supBloquesTipoPlanta != null) _supBloquesTipoPlanta.NumeroBloques = _nroBloques;
            if (_nivelBaseBloques != null) _nivelBaseBloques.NumeroBloques = _nroBloques;
        }
        /// <summary>
        /// Constructs a record of the same type and block count, which builds default tables, then
        /// lets CopyTo overwrite every field with copies.
        /// </summary>
        public PredioCatastro Clone()
        {
            PredioCatastro other = new PredioCatastro(_tiporegistro, _nroBloques);
            CopyTo(other);
            return other;
        }
        /// <summary>
        /// Copies this record's state into predio. Object members are copied through their own
        /// Clone methods, lists are cleared or created and then refilled with clones, and enums,
        /// numbers and nullable doubles copy by value.
        /// </summary>
        public void CopyTo(PredioCatastro predio)
        {
            predio._tiporegistro = _tiporegistro;
            predio._nroBloques = _nroBloques;

            // A null source list makes the target list null; otherwise the target keeps its own
            // list object, cleared and refilled with cloned owners.
            if (_propietarios != null)
            {
                if (predio._propietarios != null) predio._propietarios.Clear();
                else predio._propietarios = new List<Propietario>();
                foreach (Propietario p in _propietarios) predio._propietarios.Add(p.Clone());
            }
            else
            {
                predio._propietarios = null;
            }
            
            predio._nroInmueble = _nroInmueble;
            predio._padronMunicipal = _padronMunicipal;

            if (_derechoProp != null)
            {
                if (predio._derechoProp != null) predio._derechoProp.Clear();
                else predio._derechoProp= new List<DerechoPropietario>();

                foreach (DerechoPropietario dp in _derechoProp)
                {
                    predio._derechoProp.Add(dp.Clone());
                }
            }
            else
            {
                predio._derechoProp = null;
            }
            predio._codCatIdentif = (_codCatIdentif != null) ? _codCatIdentif.Clone() : null;
            predio._codCatAsignado = (_codCatAsignado != null) ? _codCatAsignado.Clone() : null;

            predio._direccion = (_direccion != null) ? _direccion.Clone() : null;

            if (_obraGruesa != null)
            {
                if (predio._obraGruesa != null) predio._obraGruesa.Clear();
                else predio._obraGruesa = new List<MaterialCollection>();
                foreach (MaterialCollection m in _obraGruesa)
                {
                    predio._obraGruesa.Add(m.Clone());
                }
            }
            else
            {
                predio._obraGruesa = null;
            }
            if (_acabados != null)
            {
                if (predio._acabados != null) predio._acabados.Clear();
                else predio._acabados = new List<MaterialCollection>();                              
                foreach (MaterialCollection m in _acabados) predio._acabados.Add(m.Clone());
            }
            else
            {
                predio._acabados = null;
            }

            predio._usos = (_usos != null) ? _usos.Clone() : null;
            predio._destinos = (_destinos != null) ? _destinos.Clone() : null;
            predio._depreciacion = (_depreciacion != null) ? _depreciacion.Clone() : null;
            predio._estadofisico = (_estadofisico != null) ? _estadofisico.Clone() : null;
            predio._nivelBaseBloques = (_nivelBaseBloques != null) ? _nivelBaseBloques.Clone() : null;            

            predio._ubicacion = _ubicacion;
            predio._pendiente = _pendiente;
            predio._pendientevia = _pendientevia;
            predio._nivel = _nivel;
            predio._forma = _forma;
            predio._acera = _acera;
            predio._frente = _frente;
            predio._fondo = _fondo;
            
            predio._supBloques = (_supBloques != null) ? _supBloques.Clone() : null;
            predio._supBloquesCorregida = (_supBloquesCorregida != null) ? _supBloquesCorregida.Clone() : null;
            predio._supProrrateoManual = (_supProrrateoManual != null) ? _supProrrateoManual.Clone() : null;
            predio._supBloquesTipoPlanta = (_supBloquesTipoPlanta != null) ? _supBloquesTipoPlanta.Clone() : null;
            predio._modoProrrateoMatriz = _modoProrrateoMatriz;
            predio._modoEditSupBloques = _modoEditSupBloques;            
            predio._nivelBaseBloques = (_nivelBaseBloques != null) ? _nivelBaseBloques.Clone() : null;
            
            predio._supSegLevantamiento = _supSegLevantamiento;
            predio._supConstruidaCorregida = _supConstruidaCorregida;
            predio._supSegLevCorregida = _supSegLevCorregida;
            predio._supTestimonio = _supTestimonio;
            predio._supUtilCorregida = _supUtilCorregida;
            predio._supUtil = _supUtil;
            predio._supResidual = _supResidual;

            if (_listaAreas != null)
            {
                if (predio._listaAreas != null) predio._listaAreas.Clear();
                else predio._listaAreas = new Dictionary<TipoAreaPredio, double>();
                // Goes through SetSuperficie so the cleared target dictionary is refilled entry by
                // entry.
                foreach (TipoAreaPredio tp in _listaAreas.Keys) predio.SetSuperficie(tp, _listaAreas[tp]);
            }
            else
            {
                predio._listaAreas = null;
            }
            predio._areaActual = _areaActual;
            predio._servicios = _servicios;

            if (_bloques != null)
            {
                if (predio._bloques != null) predio._bloques.Clear();
                else predio._bloques = new List<BloqueEdificado>();

                foreach (BloqueEdificado be in _bloques)
                {
                    // Null blocks are skipped silently; below, null layers and photos are skipped
                    // with a console message and null observations silently.
                    if (be != null)
                        predio._bloques.Add(be.Clone());
                }
            }
            else
            {
                predio._bloques = null;
            }

            predio._entidad = (_entidad != null) ? _entidad.Clone() as Entidad : null;
            predio._capalote = (_capalote != null) ? _capalote.Clone() : null;

            if (_capasdibujo != null)
            {
                if (predio._capasdibujo != null) predio._capasdibujo.Clear();
                else predio._capasdibujo = new List<CapaDibujo>();

                foreach (CapaDibujo cd in _capasdibujo)
                {
                    if (cd != null) predio._capasdibujo.Add(cd.Clone());
                    else Console.WriteLine("Se encontro una capa null en PredioCatastro->CapasDibujo");
                }
            }
            else
            {
                predio._capasdibujo = null;
            }

            if (_fotos != null)
            {
                if (predio._fotos != null) predio._fotos.Clear();
                else predio._fotos = new List<ItemFoto>();

                foreach (ItemFoto ifo in _fotos)
                {
                    if (ifo != null) predio._fotos.Add(ifo.Clone());
                    else Console.WriteLine("Se encontro una foto ItemFoto null en PredioCatastro->Fotos");
                }
            }
            else
            {
                predio._fotos = null;
            }

            if (_lista_observs != null)
            {
                if (predio._lista_observs != null) predio._lista_observs.Clear();
                else predio._lista_observs = new List<ItemObservacion>();

                foreach (ItemObservacion io in _lista_observs)
                {
                    if (io != null) predio._lista_observs.Add(io.Clone());
                }
            }
            else
            {
                predio._lista_observs = null;
            }

            predio._fechaRegistro = _fechaRegistro;

            if (_atts != null)
            {
                if (predio._atts != null) predio._atts.Clear();
                else predio._atts = new Dictionary<string, string>();                

                // Goes through SetAttribute, so keys are added one by one into the cleared target
                // dictionary.
                foreach (string key in _atts.Keys) predio.SetAttribute(key, _atts[key]);
            }
            else
            {
                _atts = null;
            }

            predio._areasIdentif = (_areasIdentif != null) ? _areasIdentif.Clone() : null;

            predio._vias = (_vias != null) ? _vias.Clone() : null;
            predio._modoph = _modoph;
            predio._unidadPH = (_unidadPH != null) ? (Fraccionamiento)_unidadPH.Clone() : null;

            if (_unidadesPH != null)
            {
                if (predio._unidadesPH != null) predio._unidadesPH.Clear();
                else predio._unidadesPH = new List<Fraccionamiento>();

                // Units are added through AddUnidadPH, so the target's type and mode checks apply.
                // _modoph was copied just above, so the check uses the source's stored mode and
                // units of the other class are not added.
                foreach (Fraccionamiento uph in _unidadesPH) predio.AddUnidadPH(uph.Clone() as Fraccionamiento);
            }
            else
            {
                predio._unidadesPH = null;
            }

            if (_capasPH != null)
            {
                if (predio._capasPH != null) predio._capasPH.Clear();
                else predio._capasPH = new List<CapaPH>();

                foreach (CapaPH cph in _capasPH) predio._capasPH.Add((CapaPH)cph.Clone());
            }
            else
            {
                predio._capasPH = null;
            }

            predio._tipolevantamiento = _tipolevantamiento;

            if (_listaBloquesMtzPH != null)
            {
                if (predio._listaBloquesMtzPH != null) predio._listaBloquesMtzPH.Clear();
                else predio._listaBloquesMtzPH = new List<MatrizCollection>();

                foreach (MatrizCollection bmtzph in _listaBloquesMtzPH)
                {
                    MatrizCollection bloquemtzph = bmtzph.Clone() as MatrizCollection;
                    predio._listaBloquesMtzPH.Add(bloquemtzph);
                }
            }
            else
            {
                predio._listaBloquesMtzPH = null;
            }

            if (_capasExternas != null)
            {
                if (predio._capasExternas != null) predio._capasExternas.Clear();
                else predio._capasExternas = new List<CapaDibujo>();

                foreach (CapaDibujo ops in _capasExternas) predio._capasExternas.Add(ops.Clone());
            }
            else
            {
                predio._capasExternas = null;
            }

            if (_parametrosLUSU != null)
            {
                predio._parametrosLUSU = _parametrosLUSU.Clone() as LUSUParams;
            }
            else
            {
                predio._parametrosLUSU = null;
            }

            if (_cartillaLUSU != null)
            {
                predio._cartillaLUSU = _cartillaLUSU.Clone() as LUSUCartilla;
            }
            else
            {
                predio._cartillaLUSU = null;
            }

            if (_areasExedentesPC != null)
            {
                predio._areasExedentesPC = _areasExedentesPC.Clone() as AreasExcedentes;
            }
            else
            {
                predio._areasExedentesPC = null;
            }
        }
        /// <summary>
        /// Builds a Predio element in namespace ns, with TipoRegistro, NumeroBloques, ModoPH and
        /// TipoLevantamiento as integer attributes and a child element per section. Optional parts
        /// are written only when non-null or non-empty, enums as integers and doubles through
        /// Util2.NFI so FromXmlNode can parse them back. FromXmlNode searches with XML_NS, so pass
        /// that namespace for a round trip.
        /// </summary>
        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement xpred, xsub;
            XmlElement xpredios = xdoc.CreateElement("Predio", ns);
            xpredios.SetAttribute("TipoRegistro", ((int)_tiporegistro).ToString());
            xpredios.SetAttribute("NumeroBloques", _nroBloques.ToString());

            XmlElement xlegales = xdoc.CreateElement("DatosLegales", ns);
            if(_nroInmueble != null) xlegales.AppendChild(Util2.MakeXElement(xdoc, ns, "NumeroInmueble", _nroInmueble));
            if(_padronMunicipal != null) xlegales.AppendChild(Util2.MakeXElement(xdoc, ns, "PMC", _padronMunicipal));

            // Both cadastral codes go directly under Predio, not under DatosLegales, and are told
            // apart by their id attribute.
            if(_codCatIdentif != null)
            {
                XmlElement xcodcat = _codCatIdentif.ToXmlNode(xdoc, ns) as XmlElement;
                xcodcat.SetAttribute("id", "CCIdentificado");
                xpredios.AppendChild(xcodcat);
            }

            if(_codCatAsignado != null)
            {
                XmlElement xcodcat = _codCatAsignado.ToXmlNode(xdoc, ns) as XmlElement;
                xcodcat.SetAttribute("id", "CCAsignado");
                xpredios.AppendChild(xcodcat);
            }

            // Owner and right lists are always written, even when empty, and must be non-null
            // here.
            xsub = xdoc.CreateElement("Propietarios", ns);
            foreach (Propietario p in _propietarios) xsub.AppendChild(p.ToXmlNode(xdoc, ns));
            xlegales.AppendChild(xsub);

            xsub = xdoc.CreateElement("ListaDP", ns);
            foreach (DerechoPropietario dp in _derechoProp) xsub.AppendChild(dp.ToXmlNode(xdoc, ns));
            xlegales.AppendChild(xsub);

            xpredios.AppendChild(xlegales);

            if(_direccion != null) xpredios.AppendChild(_direccion.ToXmlNode(xdoc, ns));

            xsub = xdoc.CreateElement("Tablas", ns);
            if (_obraGruesa != null)
            {
                xpred = xdoc.CreateElement("ObraGruesa", ns);
                foreach (MaterialCollection mc in _obraGruesa) xpred.AppendChild(mc.ToXmlNode(xdoc, ns));
                xsub.AppendChild(xpred);
            }

            if (_acabados != null)
            {
                xpred = xdoc.CreateElement("Acabados", ns);
                foreach (MaterialCollection mc in _acabados) xpred.AppendChild(mc.ToXmlNode(xdoc, ns));
                xsub.AppendChild(xpred);
            }
            
            // Each table is tagged with an id naming its role, which FromXmlNode matches with
            // TablaBloques[@id=...] under Tablas.
            Dictionary<string, BloqueCollection> juegobloques = new Dictionary<string, BloqueCollection>();

            if (_usos != null) juegobloques.Add("TablaUsos", _usos);
            if (_destinos != null) juegobloques.Add("TablaDestinos", _destinos);
            if (_depreciacion != null) juegobloques.Add("TablaDepreciacion", _depreciacion);
            if (_estadofisico != null) juegobloques.Add("TablaEstadoFisico", _estadofisico);
            if (_nivelBaseBloques != null) juegobloques.Add("TablaNivelBaseBloques", _nivelBaseBloques);
            foreach (KeyValuePair<string, BloqueCollection> akp in juegobloques)
            {
                XmlElement xtablas = akp.Value.ToXmlNode(xdoc, ns) as XmlElement;
                xtablas.SetAttribute("id", akp.Key);
                xsub.AppendChild(xtablas);
            }

            xpredios.AppendChild(xsub);

            Dictionary<string, string> stat = new Dictionary<string, string>();
            stat.Add("Ubicacion", ((int)_ubicacion).ToString());
            stat.Add("Pendiente", ((int)_pendiente).ToString());
            stat.Add("PendienteVia", ((int)_pendientevia).ToString());
            stat.Add("Nivel", ((int)_nivel).ToString());
            stat.Add("Forma", ((int)_forma).ToString());
            stat.Add("Acera", ((int)_acera).ToString());
            stat.Add("Frente", _frente.ToString(Util2.NFI));
            stat.Add("Fondo", _fondo.ToString(Util2.NFI));
            stat.Add("Servicios", ((int)_servicios).ToString());
            // Terreno holds the terrain values as child elements; xterreno is kept because the lot
            // entity and lot layer are appended to it further down.
            XmlElement xterreno = Util2.MakeXElements(xdoc, ns, "Terreno", stat);
            xpredios.AppendChild(xterreno);
            
            // xsub still points at the Tablas element already attached to Predio, so the surface
            // tables and the proration and edit-mode attributes land in Tablas, where FromXmlNode
            // reads them.
            juegobloques = new Dictionary<string, BloqueCollection>();
            if (_supBloques != null) juegobloques.Add("TablaSuperficieConstruida", _supBloques);           
            if (_supBloquesCorregida != null) juegobloques.Add("TablaSuperficieConstruidaAjutada", _supBloquesCorregida);
            if (_supProrrateoManual != null) juegobloques.Add("TablaProrrateoManual", _supProrrateoManual);
            if (_supBloquesTipoPlanta != null) juegobloques.Add("TablaSuperficieConstruidaTipoPlanta", _supBloquesTipoPlanta);
            foreach (KeyValuePair<string, BloqueCollection> akp in juegobloques)
            {
                XmlElement xtablas = akp.Value.ToXmlNode(xdoc, ns) as XmlElement;
                xtablas.SetAttribute("id", akp.Key);
                xsub.AppendChild(xtablas);
            }
            
            // Attributes are written only for non-default modes; on reading, a missing attribute
            // leaves the constructor defaults Normal and Automatico.
            if (_modoProrrateoMatriz != ModoProrrateoMPH.Normal) xsub.SetAttribute("ModoProrrateoMPH", ((int)_modoProrrateoMatriz).ToString());
            if (_modoEditSupBloques != ModoEdicionSupBloques.Automatico) xsub.SetAttribute("ModoEdicionTblSupBloques", ((int)_modoEditSupBloques).ToString());

            // Adjusted figures are written only when they have a value, while
            // SuperficieLevantamiento is always written. The stat dictionary is reused after
            // Clear.
            XmlElement xsups = xdoc.CreateElement("Superficies", ns);
            stat.Clear();
            if (_supConstruidaCorregida.HasValue) stat.Add("SuperficieConstruidaAjustada", _supConstruidaCorregida.Value.ToString(Util2.NFI));
            if (_supSegLevCorregida.HasValue) stat.Add("SuperficieLevantamientoAjustado", _supSegLevCorregida.Value.ToString(Util2.NFI));
            stat.Add("SuperficieLevantamiento", _supSegLevantamiento.ToString(Util2.NFI));
            if (_supTestimonio.HasValue) stat.Add("SuperficieTestimonio", _supTestimonio.Value.ToString(Util2.NFI));
            if (_supUtilCorregida.HasValue) stat.Add("SuperficieUtilAjustado", _supUtilCorregida.Value.ToString(Util2.NFI));
            foreach (KeyValuePair<string, string> kp in stat)
            {
                xsups.AppendChild(Util2.MakeXElement(xdoc, ns, kp.Key, kp.Value));
            }

            if (_listaAreas != null)
            {
                // Each extra area is an Item carrying its numeric code and enum name as attributes
                // and the value as text; only codigo and the text are read back.
                XmlElement xareaextra = xdoc.CreateElement("SuperficiesExtras", ns);
                xareaextra.SetAttribute("codigoActual", ((int)_areaActual).ToString());
                foreach (KeyValuePair<TipoAreaPredio, double> kp in _listaAreas)
                {
                    XmlElement xt = xdoc.CreateElement("Item", ns);
                    xt.AppendChild(xdoc.CreateTextNode(kp.Value.ToString(Util2.NFI)));                    
                    xt.SetAttribute("codigo", ((int)kp.Key).ToString());
                    xt.SetAttribute("Key", kp.Key.ToString());
                    xareaextra.AppendChild(xt);
                }
                xsups.AppendChild(xareaextra);
            }

            xpredios.AppendChild(xsups);

            xsub = xdoc.CreateElement("Edificaciones", ns);
            // _bloques is iterated without a null check and must be non-null here.
            foreach (BloqueEdificado bloque in _bloques)
            {
                xsub.AppendChild(bloque.ToXmlNode(xdoc, ns));
            }
            xpredios.AppendChild(xsub);

            if (_entidad != null)
            {
                // The entity is wrapped in an Entidad element under Terreno; FromXmlNode takes the
                // first child of that wrapper that parses.
                XmlElement xent = xdoc.CreateElement("Entidad", ns);
                xent.AppendChild(_entidad.ToXmlNode(xdoc, ns));
                xterreno.AppendChild(xent);
            }


            // The lot layer also goes inside Terreno, where FromXmlNode looks for
            // Terreno/CapaDibujo.
            if (_capalote != null) xterreno.AppendChild(_capalote.ToXmlNode(xdoc, ns));

            if (_capasdibujo != null && _capasdibujo.Count > 0)
            {
                XmlElement xcapas = xdoc.CreateElement("Capas", ns);
                foreach (CapaDibujo cap in _capasdibujo)
                {
                    if (cap != null)
                        xcapas.AppendChild(cap.ToXmlNode(xdoc, ns));
                }
                xpredios.AppendChild(xcapas);
            }

            if (_fotos != null && _fotos.Count > 0)
            {
                XmlElement xfotos = xdoc.CreateElement("Fotos", ns);
                foreach (ItemFoto ifoto in _fotos)
                {
                    xfotos.AppendChild(ifoto.ToXmlNode(xdoc, ns));
                }
                xpredios.AppendChild(xfotos);
            }

            if (_lista_observs != null && _lista_observs.Count > 0)
            {
                XmlElement xobss = xdoc.CreateElement("Observaciones", ns);
                foreach (ItemObservacion io in _lista_observs)
                {
                    xobss.AppendChild(io.ToXmlNode(xdoc, ns));
                }
                xpredios.AppendChild(xobss);
            }

            // Written by Util2.MakeXDateTime and read back by Util2.GetFecha in FromXmlNode.
            xpredios.AppendChild(Util2.MakeXDateTime(xdoc, ns, "FechaRegistro", _fechaRegistro));

            if (_areasIdentif != null)
            {
                XmlElement xar = _areasIdentif.ToXmlNode(xdoc, ns);
                xar.SetAttribute("id", "CapaAreas");
                xpredios.AppendChild(xar);
            }

            if (_vias != null)
            {
                XmlElement xvis = _vias.ToXmlNode(xdoc, ns);
                xvis.SetAttribute("id", "CapaVias");
                xpredios.AppendChild(xvis);
            }

            XmlElement xph = xdoc.CreateElement("DatosPH", ns);
            // ModoPH goes on the Predio element, not on DatosPH, and is written even when NINGUNO.
            xpredios.SetAttribute("ModoPH", ((int)_modoph).ToString());
            
            if(_unidadPH != null)
            {
                // The single unit is tagged with id UnidadPH; listed units go under
                // Fraccionamientos without an id, which is how FromXmlNode tells them apart.
                XmlElement xcph = _unidadPH.ToXmlElement(xdoc, ns);
                xcph.SetAttribute("id", "UnidadPH");
                xph.AppendChild(xcph);
            }

            if (_unidadesPH != null && _unidadesPH.Count > 0)
            {
                XmlElement xcph = xdoc.CreateElement("Fraccionamientos", ns);
                foreach (Fraccionamiento frac in _unidadesPH) xcph.AppendChild(frac.ToXmlElement(xdoc, ns));
                xph.AppendChild(xcph);
            }            

            if (_capasPH != null && _capasPH.Count > 0)
            {
                XmlElement xcapas = xdoc.CreateElement("CapasPH", ns);
                foreach (CapaPH cap in _capasPH)
                {
                    xcapas.AppendChild(cap.ToXmlNode(xdoc, ns));
                }
                xph.AppendChild(xcapas);
            }

            xpredios.SetAttribute("TipoLevantamiento", ((int)_tipolevantamiento).ToString());
            
            if (_listaBloquesMtzPH != null && _listaBloquesMtzPH.Count > 0)
            {
                XmlElement bloquesmph = xdoc.CreateElement("BloquesMPH", ns);
                xph.AppendChild(bloquesmph);
            }

            xpredios.AppendChild(xph);

            // Attributes are serialized by Util2.MakeXDictionary; FromXmlNode restores them from
            // the Parametros element.
            if (_atts != null) xpredios.AppendChild(Util2.MakeXDictionary(xdoc, ns, _atts));

            if (_capasExternas != null && _capasExternas.Count > 0)
            {
                XmlElement capasExtras = xdoc.CreateElement("CapasExternas", ns);
                foreach (CapaDibujo capa in _capasExternas) capasExtras.AppendChild(capa.ToXmlNode(xdoc, ns));
                xpredios.AppendChild(capasExtras);
            }

            if (_parametrosLUSU != null)
            {
                XmlElement xlusu = xdoc.CreateElement("ParametrosLUSU", ns);
                xlusu.AppendChild(_parametrosLUSU.ToXmlNode(xdoc, ns));
                xpredios.AppendChild(xlusu);
            }

            if (_cartillaLUSU != null)
            {
                XmlElement xclusu = xdoc.CreateElement("CartillaLUSU", ns);
                xclusu.AppendChild(_cartillaLUSU.ToXmlNode(xdoc, ns));
                xpredios.AppendChild(xclusu);
            }

            if (_areasExedentesPC != null)
            {
                XmlElement xae = xdoc.CreateElement("AreasExcedentesPC", ns);
                xae.AppendChild(_areasExedentesPC.ToXmlNode(xdoc, ns));
                xpredios.AppendChild(xae);
            }            

            return xpredios;
        }
        /// <summary>
        /// Builds the record as nested string dictionaries turned into JSON text by
        /// Util2.DictToJson. Each object gets a $Name entry, and keys starting with object: hold
        /// JSON text built here for sub-objects and arrays. All block tables, including the surface
        /// tables and the mode entries, sit under Tablas. Owners, rights, obra gruesa and acabados
        /// must be non-null because they are iterated without checks.
        /// </summary>
        public string ToJSON()
        {
            Dictionary<string, string> stable = new Dictionary<string, string>();

            Dictionary<string, BloqueCollection> bcolls;
            
            stable.Add("$Name", "Predio");
            stable.Add("TipoRegistro", ((int)_tiporegistro).ToString());
            stable.Add("NumeroBloques", _nroBloques.ToString());

            Dictionary<string, string> leg = new Dictionary<string, string>();
            leg.Add("$Name", "DatosLegales");
            leg.Add("NumeroInmueble", _nroInmueble);
            leg.Add("PMC", _padronMunicipal);

            StringBuilder sb = new StringBuilder();
            // Arrays are assembled by hand: a comma precedes every element after the first, giving
            // [a,b] for two items or [] for an empty list.
            sb.Append("[");
            int cont = 0;
            foreach (Propietario p in _propietarios) 
            {
                if (cont > 0) sb.Append(",");
                sb.Append(p.ToJSONString());
                cont++;
            }
            sb.Append("]");
            leg.Add("object:Propietarios", sb.ToString()); sb = null; sb = new StringBuilder();
            
            sb.Append("[");
            cont = 0;
            foreach (DerechoPropietario dp in _derechoProp)
            {
                if (cont > 0) sb.Append(",");
                sb.Append(dp.ToJSONString());
                cont++;
            }
            sb.Append("]");
            leg.Add("object:ListaDP", sb.ToString());

            stable.Add("object:DatosLegales", Util2.DictToJson(leg));

            if (_codCatIdentif != null)
            {
                stable.Add("object:CodigoCatastral", _codCatIdentif.ToJSONString());
            }

            if (_codCatAsignado != null)
            {
                stable.Add("object:CodigoCatastralAsignado", _codCatAsignado.ToJSONString());
            }

            if(_direccion != null) stable.Add("object:DireccionPredio", _direccion.ToJSONString());

            Dictionary<string, string> dtabla = new Dictionary<string, string>();
            sb = null; sb = new StringBuilder();
            sb.Append("[");
            cont = 0;
            foreach (MaterialCollection mc in _obraGruesa) 
            {
                if (cont > 0) sb.Append(",");
                sb.Append(mc.ToJSONString());
                cont++;
            }
            sb.Append("]");
            dtabla.Add("object:ObraGruesa", sb.ToString());

            sb = null; sb = new StringBuilder();
            sb.Append("[");
            cont = 0;
            foreach (MaterialCollection mc in _acabados)
            {
                if (cont > 0) sb.Append(",");
                sb.Append(mc.ToJSONString());
                cont++;
            }
            sb.Append("]");
            dtabla.Add("object:Acabados", sb.ToString());

            bcolls = new Dictionary<string, BloqueCollection>();
            if (_usos != null) bcolls.Add("TablaUsos", _usos);
            if (_destinos != null) bcolls.Add("TablaDestinos", _destinos);
            if (_depreciacion != null) bcolls.Add("TablaDepreciacion", _depreciacion);
            if (_estadofisico != null) bcolls.Add("TablaEstadoFisico", _estadofisico);
            if (_nivelBaseBloques != null) bcolls.Add("TablaNivelBaseBloques", _nivelBaseBloques);
            if (_supBloques != null) bcolls.Add("TablaSuperficieConstruida", _supBloques);           
            if (_supBloquesCorregida != null) bcolls.Add("TablaSuperficieConstruidaAjutada", _supBloquesCorregida);
            if (_supProrrateoManual != null) bcolls.Add("TablaProrrateoManual", _supProrrateoManual);
            if (_supBloquesTipoPlanta != null) bcolls.Add("TablaSuperficieConstruidaTipoPlanta", _supBloquesTipoPlanta);
            foreach (KeyValuePair<string, BloqueCollection> aume in bcolls)
            {
                Dictionary<string, string> jsontable = aume.Value.ToJSONDictionary();
                jsontable.Add("id", aume.Key);
                dtabla.Add("object:" + aume.Key, Util2.DictToJson(jsontable));
            }
            if (_modoProrrateoMatriz != ModoProrrateoMPH.Normal) dtabla.Add("ModoProrrateoMPH", ((int)_modoProrrateoMatriz).ToString());
            if (_modoEditSupBloques != ModoEdicionSupBloques.Automatico) dtabla.Add("ModoEdicionTblSupBloques", ((int)_modoEditSupBloques).ToString());

            stable.Add("object:Tablas", Util2.DictToJson(dtabla));

            // Clearing is possible because DictToJson has already produced the Tablas string; the
            // same dictionary is reused for Terreno and then for Superficies.
            dtabla.Clear();
            dtabla.Add("$Name", "Terreno");
            dtabla.Add("Ubicacion", ((int)_ubicacion).ToString());
            dtabla.Add("Pendiente", ((int)_pendiente).ToString());
            dtabla.Add("PendienteVia", ((int)_pendientevia).ToString());
            dtabla.Add("Nivel", ((int)_nivel).ToString());
            dtabla.Add("Forma", ((int)_forma).ToString());
            dtabla.Add("Acera", ((int)_acera).ToString());
            dtabla.Add("Frente", _frente.ToString(Util2.NFI));
            dtabla.Add("Fondo", _fondo.ToString(Util2.NFI));
            dtabla.Add("Servicios", ((int)_servicios).ToString());
            if (_entidad != null)
            {
                dtabla.Add("object:Entidad", _entidad.ToJSONString());
            }
            if (_capalote != null)
            {
                dtabla.Add("object:CapaDibujo", _capalote.ToJSONString());
            }
            stable.Add("object:Terreno", Util2.DictToJson(dtabla));

            dtabla.Clear();
            dtabla.Add("$Name", "Superficies");
            if (_supConstruidaCorregida.HasValue) dtabla.Add("SuperficieConstruidaAjustada", _supConstruidaCorregida.Value.ToString(Util2.NFI));
            if (_supSegLevCorregida.HasValue) dtabla.Add("SuperficieLevantamientoAjustado", _supSegLevCorregida.Value.ToString(Util2.NFI));
            dtabla.Add("SuperficieLevantamiento", _supSegLevantamiento.ToString(Util2.NFI));
            if (_supTestimonio.HasValue) dtabla.Add("SuperficieTestimonio", _supTestimonio.Value.ToString(Util2.NFI));
            if (_supUtilCorregida.HasValue) dtabla.Add("SuperficieUtilAjustado", _supUtilCorregida.Value.ToString(Util2.NFI));
            if (_listaAreas != null)
            {                
                Dictionary<string, string> extras = new Dictionary<string, string>();
                extras.Add("$Name", "SuperficiesExtras");
                extras.Add("codigoActual", ((int)_areaActual).ToString());
                sb = null; sb = new StringBuilder();
                sb.Append("[");
                cont = 0;
                foreach (KeyValuePair<TipoAreaPredio, double> kp in _listaAreas)
                {
                    if (cont > 0) sb.Append(", ");
                    Dictionary<string, string> areax = new Dictionary<string, string>();
                    areax.Add("codigo", ((int)kp.Key).ToString());
                    areax.Add("Key", kp.Key.ToString());
                    areax.Add("Superficie", kp.Value.ToString(Util2.NFI));
                    sb.Append(Util2.DictToJson(areax));
                    cont++;
                }
                sb.Append("]");
                extras.Add("object:Items", sb.ToString());
                dtabla.Add("object:SuperficiesExtras", Util2.DictToJson(extras));
            }
            stable.Add("object:Superficies", Util2.DictToJson(dtabla));

            if (_bloques != null)
            {
                // Edificaciones is added whenever the block list is non-null, even when empty; the
                // other arrays only when they have items.
                stable.Add("object:Edificaciones", Util2.ArrayIJsonToJsonString( _bloques.ToArray()));
            }

            if (_capasdibujo != null && _capasdibujo.Count > 0)
            {
                stable.Add("object:Capas", Util2.ArrayIJsonToJsonString(_capasdibujo.ToArray()));
            }

            if (_fotos != null && _fotos.Count > 0)
            {
                stable.Add("object:Fotos", Util2.ArrayIJsonToJsonString(_fotos.ToArray()));
            }

            if (_lista_observs != null && _lista_observs.Count > 0)
            {
                stable.Add("object:Observaciones", Util2.ArrayIJsonToJsonString(_lista_observs.ToArray()));
            }

            stable.Add("object:FechaRegistro", Util2.DictToJson(Util2.MakeJsonDictDataTime(_fechaRegistro)));

            if (_areasIdentif != null)
            {
                // dtabla is replaced by the layer's own dictionary, which gets an id entry before
                // being serialized.
                dtabla = _areasIdentif.ToJSONDictionary();
                dtabla.Add("id", "CapaAreas");
                stable.Add("object:CapaAreas", Util2.DictToJson(dtabla));
            }
            if (_vias != null)
            {
                dtabla = _vias.ToJSONDictionary();
                dtabla.Add("id", "CapaVias");
                stable.Add("object:CapaVias", Util2.DictToJson(dtabla));
            }

            dtabla = new Dictionary<string, string>();
            // ModoPH sits inside DatosPH in JSON, while XML puts it on the Predio element.
            dtabla.Add("ModoPH", ((int)_modoph).ToString());            
            if (_unidadPH != null)
            {
                Dictionary<string, string> upj = _unidadPH.ToJSONDictionary();
                upj.Add("id", "UnidadPH");
                dtabla.Add("object:UnidadPH", Util2.DictToJson(upj));
            }
            if (_unidadesPH != null && _unidadesPH.Count > 0)
            {
                dtabla.Add("object:Fraccionamientos", Util2.ArrayIJsonToJsonString( _unidadesPH.ToArray()));
            }
            if (_capasPH != null && _capasPH.Count > 0) dtabla.Add("object:CapasPH", Util2.ArrayIJsonToJsonString(_capasPH.ToArray()));
            stable.Add("object:DatosPH", Util2.DictToJson(dtabla));
            stable.Add("TipoLevantamiento", ((int)_tipolevantamiento).ToString());

            if (_atts != null)
            {
                stable.Add("object:Parametros", Util2.DictToJson(_atts));
            }

            if (_capasExternas != null && _capasExternas.Count > 0)
            {
                stable.Add("object:CapasExternas", Util2.ArrayIJsonToJsonString(_capasExternas.ToArray()));
            }

            if (_parametrosLUSU != null)
            {
                stable.Add("object:ParametrosLUSU", _parametrosLUSU.ToJSONString());
            }

            if (_cartillaLUSU != null)
            {

                stable.Add("object:CartillaLUSU", _cartillaLUSU.ToJSONString());
            }

            if (_areasExedentesPC != null)
            {
                stable.Add("object:AreasExcedentesPC", _areasExedentesPC.ToJSONString());
            }

            return Util2.DictToJson(stable);
        }
        /// <summary>
        /// Wraps the ToXmlNode output in a FormularioCatastro root whose default namespace is
        /// XML_NS, the layout FromXmlDocument expects at FormularioCatastro/Predio.
        /// </summary>
        public XmlDocument FormularioXML()
        {
            XmlDocument doc = new XmlDocument();
            string xml = "<?xml version='1.0' encoding='UTF-8' ?>\r\n" +
                "<FormularioCatastro xmlns='" + XML_NS + "'>" +
                "</FormularioCatastro>";

            doc.LoadXml(xml);
            doc.DocumentElement.AppendChild(ToXmlNode(doc, XML_NS));
            
            return doc;
        }
        
        

        /// <summary>
        /// Useful built area (total minus terrace/balcony and carport shares) from
        /// CalcularSupEdificadasTotales using this record's usos table; other record types give 0.
        /// </summary>
        public double GetSupConstruida()
        {
            double supConstruidaAnalitica = 0;
            //calcular supConstruida si es matrizPH o unifamiliar
            if (_tiporegistro == TipoRegistroPredio.PropiedadUnifamiliar || _tiporegistro == TipoRegistroPredio.MatrizPH)
            {
                                
                Dictionary<string, double> sups = CalcularSupEdificadasTotales(this._usos);
                supConstruidaAnalitica = sups[PredioCatastro.ATTKEY_SUPERFICIE_CONSTRUIDA_UTIL];
            }
            return supConstruidaAnalitica;
        }
        /// <summary>
        /// Sum of Superficie over ListaDerechoProp; an empty list gives 0 and a null list throws.
        /// </summary>
        public double GetSupLegal()
        {
            double supleg = 0;
            for (int si = 0; si < this.ListaDerechoProp.Count; si++) { supleg += this.ListaDerechoProp[si].Superficie; }
            return supleg;
        }
        /// <summary>
        /// Compares the testimonio area with the useful survey area (survey minus residual and
        /// recovered areas) and returns the rounded difference only when CalcularAreaExcendente
        /// reports an excess. It returns 0 otherwise, or when either area is 0 or less. The
        /// testimonio area is passed as that method's first argument, its base C, and the useful
        /// area as the second.
        /// </summary>
        public double GetSupExcedente()
        {
            double suptestimonio = this._supTestimonio.GetValueOrDefault();
            double suputil = CalcularSuperficieUtil(_supSegLevantamiento, _listaAreas);
            if (suptestimonio > 0 && suputil > 0)
            {
                string mensajes;
                double excedente, margenadmisible, tolerancia;
                // Example: testimonio 300 and useful area 330. C = 300 falls in the 200 to 1350
                // band, so T is about 8.55 and the margin D = 300 × 8.55 / 100 ≈ 25.64; the
                // difference S is 30, and since 25.64 < 30 the call returns true and 30 is
                // returned.
                if (CalcularAreaExcendente(suptestimonio, suputil, out mensajes, out excedente, out margenadmisible, out tolerancia))
                {
                    return excedente;
                }
            }            
            return 0;
        }
        /// <summary>
        /// Survey area of the main lot entity plus every entity of the lot layer. For each entity a
        /// stored Superficie attribute parsed with Util2.NFI wins, else its absolute geometric area
        /// is used, and entities flagged IsNegative subtract. A lot of 250 with a negative entity
        /// of 20 gives 230. Null entries are skipped.
        /// </summary>
        public double GetSupLevantamiento()
        {
            List<Entidad> entidades = new List<Entidad>();
            if(_entidad != null) entidades.Add(_entidad);
            if (_capalote != null)
            {
                foreach (Entidad ent in _capalote.Entidades) 
                {
                    entidades.Add(ent);
                }
            }
            double supsegmenst = 0;
            foreach (Entidad ent in entidades)
            {
                if (ent != null)
                {
                    string ssegarea = ent.GetAttribute("Superficie");
                    double area;
                    // AllowDecimalPoint permits no sign and no thousands separators, so text such
                    // as -5 fails to parse and the geometry is used instead.
                    if (ssegarea == null || !double.TryParse(ssegarea, System.Globalization.NumberStyles.AllowDecimalPoint, Util2.NFI, out area))
                    {
                        area = Math.Abs(ent.Superficie());
                    }
                    area *= ent.IsNegative ? -1 : 1;
                    supsegmenst += area;
                }
            }
            
            return supsegmenst;            
        }
        /// <summary>
        /// Inserts or overwrites; _atts must be non-null, unlike SetSuperficie, which creates its
        /// dictionary.
        /// </summary>
        public void SetAttribute(string clave, string valor)
        {
            if (_atts.ContainsKey(clave))
            {
                _atts[clave] = valor;
            }
            else
            {
                _atts.Add(clave, valor);
            }
        }
        /// <summary>
        /// Returns null for a missing key, which callers such as GetScalaDibujo and GetSolicitante
        /// replace with a default.
        /// </summary>
        public string GetAttribute(string clave)
        {
            if (_atts.ContainsKey(clave))
            {
                return _atts[clave];
            }
            return null;
        }
        public void SetSuperficieLevantamiento(double suplote)
        {
            _supSegLevantamiento = suplote;
        }
        /// <summary>
        /// A missing attribute becomes "0" and unparseable text also returns 0. NumberStyles.Number
        /// accepts a sign and thousands separators, and parsing uses Util2.NFI to match
        /// SaveScalaDibujo.
        /// </summary>
        public double GetScalaDibujo()
        {
            string s = GetAttribute(ATTKEY_SCALA_DIBUJO) ?? "0";
            double d;
            if (double.TryParse(s, System.Globalization.NumberStyles.Number, Util2.NFI, out d))
            {
                return d;
            }
            return 0;
        }
        public void SaveScalaDibujo(double scala)
        {
            SetAttribute(ATTKEY_SCALA_DIBUJO, scala.ToString(Util2.NFI));
        }        
        /// <summary>
        /// Runs the static checks, appending one line per problem to mensajes, and returns the
        /// total count. Ninguno returns 0 without checking anything. Block tables are checked
        /// except for Terreno, terrain traits except for PropiedadHorizontal, and the additional
        /// photo check runs only for PropiedadUnifamiliar.
        /// </summary>
        public int BuscarErrores(StringBuilder mensajes)
        {
            int errores = 0;

            if (_tiporegistro == TipoRegistroPredio.Ninguno) return 0;

            if(_tiporegistro != TipoRegistroPredio.Terreno)
            {
                // Passes this record so the static check can read every per-block table through
                // the public properties.
                errores += ErroresBloques(this, _tiporegistro, mensajes);
            }

            errores += ErroresDerechoPropietario(_derechoProp, mensajes);
            errores += ErroresCodigoCatastral(_codCatIdentif, mensajes);
            errores += ErroresDireccionPredio(_direccion, _tiporegistro, mensajes);

            if (_tiporegistro != TipoRegistroPredio.PropiedadHorizontal) errores += ErroresCaracTerreno(this, mensajes);
            
            if(_tiporegistro == TipoRegistroPredio.PropiedadUnifamiliar) errores += ErroresFotografias(_fotos, mensajes, true);
            else errores += ErroresFotografias(_fotos, mensajes, false);

            errores += ErroresObservaciones(_lista_observs, mensajes);

            return errores;
        }
        /// <summary>
        /// Builds a new plantas-by-block table from the drawn blocks, leaving _supBloques
        /// unchanged. Rows come from _supBloques when it has rows (minus the terrace row), keeping
        /// their LAYER_NAME and DESCRIPCION; otherwise there is one empty row per level from the
        /// lowest basement to -1 and from 1 to the top floor, skipping level 0. Each planta
        /// entity's area is then added into its row and block column, totals are stored as
        /// attributes and RoundValues(2) is applied.
        /// </summary>
        public BloqueCollection GetSuperficieBloques()
        {
            BloqueCollection bplantas = new BloqueCollection("PLANTAS", _nroBloques);
            ItemBloques tbloq = new ItemBloques(DESCRIPCION_TERRAZA, _nroBloques);
            tbloq.SetAttribute("DESCRIPCION", "(T+B)");
            List<TipoPlanta> excluded = new List<TipoPlanta>();
            excluded.Add(TipoPlanta.Terraza);
            excluded.Add(TipoPlanta.Balcon);

            double totalconstruido = 0;
            double totalutil = 0;
            double totaldescubierto = 0;

            System.Globalization.NumberFormatInfo nfi = Util2.NFI;

            //inicia bplantas con información de las superficiesbloques            
            if (this._supBloques != null && _supBloques.Count > 0)
            {
                foreach (ItemBloques ib in this._supBloques)
                {
                    string layer = ib.Descripcion;

                    if (layer == DESCRIPCION_TERRAZA) continue; //evitar crear columna terraza (T+B)

                    string sattLayerName = ib.GetAttribute("LAYER_NAME");
                    string sattDescr = ib.GetAttribute("DESCRIPCION");
                    ItemBloques newib = new ItemBloques(layer, _nroBloques);
                    if (sattLayerName != null) newib.SetAttribute("LAYER_NAME", sattLayerName);
                    if (sattDescr != null) newib.SetAttribute("DESCRIPCION", sattDescr);
                    bplantas.AddItem(newib);
                }
            }
            else
            {
                //crear filas de plantas vacias
                int sotanos = getSotanos();
                int pisos = getPisos();
                // Example: sotanos -2 and pisos 3 create rows for levels -2, -1, 1, 2 and 3.
                for (int i = sotanos; i < 0; i++)//sotanos
                {
                    string layer = CapaDibujo.NombreCapa(i);
                    ItemBloques newib = new ItemBloques(layer, _nroBloques);
                    bplantas.AddItem(newib);
                }

                for (int i = 1; i <= pisos; i++) //pisos
                {
                    string layer = CapaDibujo.NombreCapa(i);
                    ItemBloques newib = new ItemBloques(layer, _nroBloques);
                    bplantas.AddItem(newib);
                }
            }

            //recorrer los bloques llenar de valores la tabla superficie bloques            
            foreach (BloqueEdificado be in this._bloques)
            {
                int idbloque = be.Idbloque;
                foreach (CapaPlanta cp in be.Plantas)
                {
                    string layername = cp.LayerName;                    
                    // Plantas whose layer has no row in the table are skipped, so their areas
                    // count toward no total.
                    ItemBloques rowplanta = bplantas.GetByDescription(layername);
                    if (rowplanta == null)
                    {
                        continue;
                    }
                    // The row's DESCRIPCION is refreshed from the stored _supBloques row when one
                    // exists for the same layer name.
                    rowplanta.SetAttribute("LAYER_NAME", layername);
                    if (this._supBloques != null)
                    {
                        ItemBloques row = this._supBloques.GetByDescription(layername);
                        if (row != null)
                        {
                            string satt = row.GetAttribute("DESCRIPCION");
                            if (satt != null)
                            {
                                rowplanta.SetAttribute("DESCRIPCION", satt);
                            }
                        }
                    }
                    // The block column is named B plus the block's Idbloque, so that id picks the
                    // column each entity's area is added to.
                    string colname = "B" + idbloque.ToString();
                    foreach (Entidad ent in cp.Entidades)
                    {
                        // Entities must carry integer NumeroBloque and TipoPlanta attributes,
                        // because int.Parse throws when either is missing or not a number.
                        int idb = int.Parse(ent.GetAttribute("NumeroBloque"));
                        TipoPlanta tpl = (TipoPlanta)int.Parse(ent.GetAttribute("TipoPlanta"));
                        string sarea = ent.GetAttribute("Superficie");
                        double superficieplanta = 0;
                        double area;
                        // Same area source as GetSupLevantamiento: the stored Superficie attribute
                        // when it parses, else the absolute geometric area, with the sign flipped
                        // for negative entities.
                        if (sarea != null && double.TryParse(sarea, System.Globalization.NumberStyles.AllowDecimalPoint, nfi, out area))
                        {
                            superficieplanta = area;
                        }
                        else
                        {
                            superficieplanta = Math.Abs(ent.Superficie());
                        }
                       
                        if (ent.IsNegative) superficieplanta *= -1;

                        // Terraza and Balcon areas go to the shared T+B row and the uncovered
                        // total, other planta types go to their own row and the useful total, and
                        // every area counts in the built total. In B1, 120 of a non-terrace type
                        // plus 15 of terrace give row 120, T+B 15, and totals 135, 120 and 15.
                        if (!excluded.Contains(tpl))
                        {
                            rowplanta[colname] += (decimal)superficieplanta;
                            totalutil += superficieplanta;
                        }
                        else
                        {
                            tbloq[colname] += (decimal)superficieplanta;
                            totaldescubierto += superficieplanta;
                        }
                        totalconstruido += superficieplanta;
                    }
                }
            }

            // The T+B row is added only when its values sum above 0, so a table without terraces
            // or balconies has no such row.
            if (tbloq.SumarValores() > 0)
            {
                bplantas.AddItem(tbloq);
            }
            bplantas.SetAttribute(ATTKEY_SUPERFICIE_CONSTRUIDA_TOTAL, totalconstruido.ToString(nfi));
            bplantas.SetAttribute(ATTKEY_SUPERFICIE_CONSTRUIDA_UTIL, totalutil.ToString(nfi));
            bplantas.SetAttribute(ATTKEY_SUPERFICIE_DESCUBIERTA, totaldescubierto.ToString(nfi));
            bplantas.RoundValues(2);
            return bplantas;
        }
        /// <summary>
        /// Calcula (devuelve) las superficies totales incluyendo plantas interiores + exteriores descontando por usos
        /// </summary>
        /// <param name="usosBloque"></param>
        /// <returns></returns>
        public Dictionary<string, double> CalcularSupEdificadasTotales(BloqueCollection usosBloque)
        {
            //crear un diccionario con los tipos siguiente
            Dictionary<string, double> ret = new Dictionary<string,double>()
            {
                {ATTKEY_SUPERFICIE_CONSTRUIDA_TOTAL,     0 },
                {ATTKEY_SUPERFICIE_DESCUBIERTA,          0 },
                {ATTKEY_SUPERFICIE_CONSTRUIDA_VANAL,     0 },
                {ATTKEY_SUPERFICIE_CONSTRUIDA_UTIL,      0 }
            };

            //crear o utilizar la tabla de superficie bloques
            BloqueCollection supbloques = (this._supBloques != null && this._supBloques.GetAttribute(ATTKEY_SUPERFICIE_CONSTRUIDA_UTIL) != null) ? this._supBloques : GetSuperficieBloques();

            

            //Llamar metodo que retorna superficies útiles según Superficie bloques y usos propiedad           
            BloqueCollection bsup = CalcularSupUtilConstruida(supbloques, usosBloque);
            // bsup comes from CalcularSupUtilConstruida with rows in the fixed order TOTAL,
            // TERRAZA, CARPORT and UTIL, so indexes 0 to 3 map to the four result keys, each
            // summed over all blocks. _supBloques is used as input only when it carries the UTIL
            // attribute that GetSuperficieBloques writes; otherwise a fresh table is computed. A
            // null result leaves all four values at 0.
            if (bsup != null)
            {
                ret[ATTKEY_SUPERFICIE_CONSTRUIDA_TOTAL] = (double)bsup[0].SumarValores();
                ret[ATTKEY_SUPERFICIE_DESCUBIERTA] = (double)bsup[1].SumarValores();
                ret[ATTKEY_SUPERFICIE_CONSTRUIDA_VANAL] = (double)bsup[2].SumarValores();
                ret[ATTKEY_SUPERFICIE_CONSTRUIDA_UTIL] = (double)bsup[3].SumarValores();
            }

               
            return ret;
        }
        /// <summary>
        /// Picks the plantas table to treat as final. For PropiedadUnifamiliar and non-Manual
        /// MatrizPH it is the computed table in Automatico mode, otherwise the corrected table,
        /// falling back to the computed one when that is null. For Manual MatrizPH it is the
        /// 2-column manual table, and other types get null.
        /// </summary>
        public BloqueCollection GetTablaBloquesFinal()
        {
            BloqueCollection ret = null;
            if (TipoRegistro == TipoRegistroPredio.PropiedadUnifamiliar || ((TipoRegistro == TipoRegistroPredio.MatrizPH) && (Prorrateo != ModoProrrateoMPH.Manual)))
            {
                if (EditarSupBloques == ModoEdicionSupBloques.Automatico) ret = SuperficieBloques;
                else ret = SuperficieBloquesCorregida ?? SuperficieBloques;
            }
            else if (TipoRegistro == TipoRegistroPredio.MatrizPH && Prorrateo == ModoProrrateoMPH.Manual)
            {
                ret = SuperficieProrrateoManual;
            }
            return ret;
        }
        /// <summary>
        /// Single unit first, then the listed ones; it always returns a new list, empty when
        /// neither holder is set.
        /// </summary>
        public List<Fraccionamiento> GetUnidadesPH()
        {
            List<Fraccionamiento> list = new List<Fraccionamiento>();
            if (UnidadPH != null) list.Add(UnidadPH);
            if (UnidadesPH != null)
            {
                foreach (Fraccionamiento f in UnidadesPH)
                {
                    list.Add(f);
                }
            }
            return list;
        }
        /// <summary>
        /// Replaces the PH units. Null clears both holders. For PropiedadHorizontal, exactly one
        /// unit becomes UnidadPH with an empty list, while zero or several go into the list with
        /// UnidadPH null. MatrizPH puts every unit into the list and leaves UnidadPH as it is.
        /// Units are added directly, not through AddUnidadPH, so no mode filtering happens; other
        /// record types only get an empty list when none existed.
        /// </summary>
        public void ActualizarUnidadesPH(List<Fraccionamiento> unidadesph)
        {
            if (unidadesph == null)
            {
                _unidadPH = null;
                _unidadesPH = null;
            }
            else
            {
                if (_unidadesPH == null) _unidadesPH = new List<Fraccionamiento>();
                if (_tiporegistro == TipoRegistroPredio.PropiedadHorizontal)
                {
                    if (unidadesph.Count == 1)
                    {
                        _unidadPH = unidadesph[0];
                        _unidadesPH.Clear();
                    }
                    else
                    {
                        _unidadPH = null; _unidadesPH.Clear();
                        foreach (Fraccionamiento f in unidadesph) _unidadesPH.Add(f);
                    }
                }
                else if (_tiporegistro == TipoRegistroPredio.MatrizPH)
                {
                    _unidadesPH.Clear();
                    foreach (Fraccionamiento f in unidadesph) _unidadesPH.Add(f);
                }
            }
        }

        #region PROPIEDADES
        /// <summary>
        /// Changing the type re-clamps the current block count and rebuilds the tables, which can
        /// clear use tables, blocks and PH units; setting the same value does nothing further.
        /// </summary>
        public TipoRegistroPredio TipoRegistro
        {
            get { return _tiporegistro; }
            set
            {
                if (_tiporegistro != value)
                {
                    _tiporegistro = value;
                    checkSetNumeroBloques(_nroBloques);
                    actualizarTipoRegistro();
                }
                else
                {
                    _tiporegistro = value;
                }
            }
        }
        public List<Propietario> Propietarios
        {
            get { return _propietarios; }
            set { _propietarios = value; }
        }
        public string NumeroInmueble
        {
            get { return _nroInmueble; }
            set { _nroInmueble = value; }
        }
        public string PMC
        {
            get { return _padronMunicipal; }
            set { _padronMunicipal = value; }
        }

        public List<DerechoPropietario> ListaDerechoProp
        {
            get { return _derechoProp; }
            set { _derechoProp = value; }
        }
        
        public CodigoCatastral CodigoCatastral
        {
            get { return _codCatIdentif; }
            set { _codCatIdentif = value; }
        }
        public CodigoCatastral CodigoCatastralAsignado
        {
            get { return _codCatAsignado; }
            set { _codCatAsignado = value; }
        }
        public DireccionPredio Direccion
        {
            get { return _direccion; }
            set { _direccion = value; }
        }
        public List<MaterialCollection> ObraGruesa
        {
            get { return _obraGruesa; }
            set { _obraGruesa = value; }
        }
        public List<MaterialCollection> Acabados
        {
            get { return _acabados; }
            set { _acabados = value; }
        }
        public BloqueCollection Usos
        {
            get { return _usos; }
            set { _usos = value; }
        }
        public BloqueCollection Destinos
        {
            get { return _destinos; }
            set { _destinos = value; }
        }
        public BloqueCollection Depreciacion
        {
            get { return _depreciacion; }
            set { _depreciacion = value; }
        }
        public BloqueCollection EstadoFisico
        {
            get { return _estadofisico; }
            set { _estadofisico = value; }
        }
        public BloqueCollection SuperficieBloques
        {
            get { return _supBloques; }
            set { _supBloques = value; }
        }        
        public BloqueCollection SuperficieBloquesCorregida
        {
            get { return _supBloquesCorregida; }
            set { _supBloquesCorregida = value; }
        }        
        public BloqueCollection SuperficieProrrateoManual
        {
            get { return _supProrrateoManual; }
            set { _supProrrateoManual = value; }
        }
        public BloqueCollection SuperficieBloquesTipoPlanta
        {
            get { return _supBloquesTipoPlanta; }
            set { _supBloquesTipoPlanta = value; }
        }
        public BloqueCollection NivelBaseBloques
        {
            get { return _nivelBaseBloques; }
            set { _nivelBaseBloques = value; }
        }        
        /// <summary>
        /// Ignored unless the record is MatrizPH. The mode is stored before SetNumeroBloques(1) so
        /// the clamp sees Manual and yields one block; Manual also ensures the 2-column manual
        /// table and drops the corrected table. Switching back to Normal does not restore the
        /// earlier block count.
        /// </summary>
        public ModoProrrateoMPH Prorrateo
        {
            get { return _modoProrrateoMatriz; }
            set
            {
                if (_tiporegistro == TipoRegistroPredio.MatrizPH)
                {
                    _modoProrrateoMatriz = value;
                    if (_modoProrrateoMatriz == ModoProrrateoMPH.Manual)
                    {
                        SetNumeroBloques(1);
                        if (_supProrrateoManual == null) _supProrrateoManual = new BloqueCollection("PLANTAS", 2);
                        _supBloquesCorregida = null;
                    }
                }
            }
        }
        public ModoEdicionSupBloques EditarSupBloques
        {
            get { return _modoEditSupBloques; }
            set { _modoEditSupBloques = value; }
        }
        /// <summary>
        /// Read-only; set it through SetSuperficieLevantamiento.
        /// </summary>
        public double SuperficieLevantamiento
        {
            get { return _supSegLevantamiento; }            
        }
        public double? SuperficieConstruidaCorregida
        {
            get { return _supConstruidaCorregida; }
            set { _supConstruidaCorregida = value; }
        }
        public double? SuperficieLevCorregida
        {
            get { return _supSegLevCorregida; }
            set { _supSegLevCorregida = value; }            
        }
        public double? SuperficieTestimonio
        {
            get { return _supTestimonio; }
            set { _supTestimonio = value; }
        }        
        /// <summary>
        /// Computed on each read as the survey area minus the residual and recovered areas in
        /// ListaAreas.
        /// </summary>
        public double SuperficieUtil
        {
            get { return CalcularSuperficieUtil(_supSegLevantamiento, _listaAreas); }            
        }
        public double? SuperficieUtilCorregida
        {
            get { return _supUtilCorregida; }
            set { _supUtilCorregida = value; }
        }

        public double SuperficieResidual
        {
            // Value of the RESIDUAL entry, or 0 when the dictionary is null or has no such entry.
            get { return (_listaAreas != null && _listaAreas.ContainsKey(TipoAreaPredio.RESIDUAL)) ? _listaAreas[TipoAreaPredio.RESIDUAL] : 0; }            
        }
        public Dictionary<TipoAreaPredio, double> ListaAreas
        {
            get { return _listaAreas; }
            set { _listaAreas = value; }
        }
        public TipoAreaPredio AreaActual
        {
            get { return _areaActual; }
            set { _areaActual = value; }
        }
        public DispServicios Servicios
        {
            get { return _servicios; }
            set { _servicios = value; }
        }

        public UbicacionTerreno Ubicacion
        {
            get { return _ubicacion; }
            set { _ubicacion = value; }
        }
        public PendienteTerreno Pendiente
        {
            get { return _pendiente; }
            set { _pendiente = value; }
        }
        public PendienteVia PendienteDeVia
        {
            get { return _pendientevia; }
            set { _pendientevia = value; }
        }
        public NivelTerreno Nivel
        {
            get { return _nivel; }
            set { _nivel = value; }
        }
        public FormaTerreno Forma
        {
            get { return _forma; }
            set { _forma = value; }
        }
        public AceraTerreno Acera
        {
            get { return _acera; }
            set { _acera = value; }
        }
        public double Frente
        {
            get { return _frente; }
            set { _frente = value; }
        }
        public double Fondo
        {
            get { return _fondo; }
            set { _fondo = value; }
        }
        public List<BloqueEdificado> Bloques
        {
            get { return _bloques; }
            set { _bloques = value; }
        }
        /// <summary>
        /// Read-only; it changes through SetNumeroBloques, TipoRegistro or Prorrateo so the tables
        /// are resized along with it.
        /// </summary>
        public int NumeroBloques
        {
            get { return _nroBloques; }
        }
        public Entidad PoligonoLote
        {
            get { return _entidad; }
            set { _entidad = value; }
        }
        public CapaDibujo CapaLote
        {
            get { return _capalote; }
            set { _capalote = value; }
        }
        public List<CapaDibujo> CapasDibujo
        {
            get { return _capasdibujo; }
            set { _capasdibujo = value; }
        }
        public List<ItemFoto> Fotos
        {
            get { return _fotos; }
            set { _fotos = value; }
        }
        public List<ItemObservacion> ListaObservaciones
        {
            get { return _lista_observs; }
            set { _lista_observs = value; }
        }
        public DateTime FechaRegistro
        {
            get { return _fechaRegistro; }
            set { _fechaRegistro = value; }
        }
        /// <summary>
        /// Exposes the live dictionary, so changes made through it alter the record directly.
        /// </summary>
        public Dictionary<string, string> Attributos
        {
            get { return _atts; }
        }
        public CapaDibujo CapaVias
        {
            get { return _vias; }
            set { _vias = value; }
        }
        public CapaDibujo CapaAreas
        {
            get { return _areasIdentif; }
            set { _areasIdentif = value; }
        }
        public List<CapaPH> CapasPH
        {
            get { return _capasPH; }
            set { _capasPH = value; }
        }
        /// <summary>
        /// The getter infers a mode when none is stored, and the setter converts and filters the PH
        /// units through setModoPH.
        /// </summary>
        public TipoModoPH ModoPH
        {
            get { return verifcarModoPH(); }
            set { setModoPH(value); }
        }
        public Fraccionamiento UnidadPH
        {
            get { return _unidadPH; }
            set { _unidadPH = value; }
        }
        public List<Fraccionamiento> UnidadesPH
        {
            get { return _unidadesPH; }
            set { _unidadesPH = value; }
        }
        public TipoLevantamientoPredio TipoLevantamiento
        {
            get { return _tipolevantamiento; }
            set { _tipolevantamiento = value; }
        }

        public List<CapaDibujo> CapasExternas
        {
            get { return _capasExternas; }
            set { _capasExternas = value; }
        }

        public LUSUParams ParametrosLUSU
        {
            get { return _parametrosLUSU; }
            set { _parametrosLUSU = value; }
        }

        public LUSUCartilla CartillaLUSU
        {
            get { return _cartillaLUSU; }
            set { _cartillaLUSU = value; }
        }

        public AreasExcedentes AreasExedentesPC
        {
            get { return _areasExedentesPC; }
            set { _areasExedentesPC = value; }
        }

        /// <summary>
        /// Devuelve True para los tipos de registro que requieren niveles (bloques edificados y plantas).
        /// </summary>
        public bool TieneNiveles
        {
            get {return RequiereNiveles(_tiporegistro);}
        }
        /// <summary>
        /// A missing attribute becomes an empty string, so the result is never null:
        /// GetDataSolicitante then returns all five keys with empty values.
        /// </summary>
        public Dictionary<string, string> GetSolicitante()
        {
            string ssolic = GetAttribute(ATTKEY_SOLICITANTE) ?? string.Empty;
            return GetDataSolicitante(ssolic);
        }
        /// <summary>
        /// Devuelve true si la lista de áreas del predio contiene registros
        /// </summary>
        public bool TieneRellenos
        {
            get
            {
                return (_listaAreas != null && _listaAreas.Count > 0);
            }
        }

        #endregion

        #region METODOS ESTATICOS

        /// <summary>
        /// Calcula en base a superficies bloques y a la lista de usos las superficies construidas diferenciadas por terazas + balcones y por carport
        /// </summary>
        /// <param name="tablaSuperficies">Tabla matriz de plantas</param>
        /// <param name="tablaUsos">Tabla matriz de usos</param>
        /// <returns></returns>
        public static BloqueCollection CalcularSupUtilConstruida(BloqueCollection tablaSuperficies, BloqueCollection tablaUsos)
        {
            // A null plantas table gives null, which CalcularSupEdificadasTotales treats as all
            // zeros. The result has rows 0 to 3, TOTAL, TERRAZA, CARPORT and UTIL, with one column
            // per block.
            if (tablaSuperficies == null) return null;
            BloqueCollection bret = new BloqueCollection("SUPERFICIES", tablaSuperficies.NumeroBloques);
            bret.AddItem("TOTAL");
            bret.AddItem("TERRAZA");
            bret.AddItem("CARPORT");
            bret.AddItem("UTIL");
            for (int i = 0; i < tablaSuperficies.NumeroBloques; i++)
            {
                //calcular para cada colJ (bloque) > superficieTotal  y superficieTerraza                
                decimal supTotalBloque = tablaSuperficies.SumarBloque(i);
                // Terrace area is the block sum SumarBloque gives for this pattern, which matches
                // texts containing TERRAZA, BALCON or T+B (spaces allowed around the plus) and the
                // exact texts T and B.
                decimal supTerrazaBloque = tablaSuperficies.SumarBloque(i, "TERRAZA|BALCON|T\\s*\\+\\s*B|^T$|^B$");
                bret[0][i] = supTotalBloque;
                bret[1][i] = supTerrazaBloque;
            }

            //calcular para cada colJ (bloque) > superficieCarport         
            if (tablaUsos != null)
            {
                // The carport share is computed only for blocks present in both tables; the
                // remaining blocks keep 0.
                int numf = Math.Min(tablaSuperficies.NumeroBloques, tablaUsos.NumeroBloques);
                for (int i = 0; i < numf; i++)
                {
                    // The use percentages selected by this pattern are summed and capped at 100,
                    // then applied to the covered area, total minus terrace. Example: total 200,
                    // terrace 20 and 25 give carport 45 and useful area 200 − (20 + 45) = 135.
                    decimal porcCarport = tablaUsos.SumarBloque(i, "^106|^112");
                    if (porcCarport > 0)
                    {
                        porcCarport = porcCarport > 100 ? 100 : porcCarport;
                        decimal acubiertoBloque = bret[0][i] - bret[1][i];
                        bret[2][i] = (acubiertoBloque) * (porcCarport / 100);
                    }
                }
            }

            //calcular para cada colJ (bloque) > superficieUtil     : superficieTotal - superficieTerraza - superficieCarport
            for (int i = 0; i < tablaSuperficies.NumeroBloques; i++)
            {
                bret[3][i] = bret[0][i] - (bret[1][i] + bret[2][i]);
            }

            return bret;
        }
        /// <summary>
        /// Devuelve el area util del predio en base a areas y superficie de levantamiento
        /// </summary>
        /// <param name="supLevantamiento"></param>
        /// <param name="listaareas"></param>
        /// <returns></returns>
        public static double CalcularSuperficieUtil(double supLevantamiento, Dictionary<TipoAreaPredio, double> listaareas)
        {
            // Starts from the survey area and subtracts only RESIDUAL, RECUPERADA_MARGENADMISIBLE
            // and RECUPERADA_DIFLEVTEST, ignoring other area types. A null list returns the survey
            // area unchanged. Example: 500 with residual 30 and a recovered 10 gives 460.
            double supUtil = supLevantamiento;
            if (listaareas == null) return supUtil;

            foreach (TipoAreaPredio index in listaareas.Keys)
            {
                double supvalor = listaareas[index];
                switch (index)
                {
                    case TipoAreaPredio.RESIDUAL:
                    case TipoAreaPredio.RECUPERADA_MARGENADMISIBLE:
                    case TipoAreaPredio.RECUPERADA_DIFLEVTEST:
                        supUtil -= supvalor;
                        break;
                    default:
                        break;
                }
            }
            return supUtil;
        }
        /// <summary>
        /// Del listado de unidades PH filtra los tipos vigentes vs antiguos en base al parametro modoph
        /// </summary>
        /// <param name="modoph"></param>
        /// <param name="unidadesph"></param>
        /// <returns></returns>
        public static List<Fraccionamiento> NormalizarUnidadesPH(TipoModoPH modoph, List<Fraccionamiento> unidadesph)
        {
            // Returns a new list, in the original order, of the units whose ModoPH equals modoph;
            // the input list is not changed and must be non-null.
            List<Fraccionamiento> unidades = new List<Fraccionamiento>();
            foreach(Fraccionamiento uph in unidadesph)
            {
                if (uph.ModoPH == modoph) unidades.Add(uph);
            }
            return unidades;
        }
        /// <summary>
        /// Calcula el excedente en base a la sup. util testimonio vs sup util levantamiento de acuerdo a la formula Maximum Law 2004
        /// </summary>
        /// <param name="suputil"></param>
        /// <param name="suplevantamiento"></param>
        /// <param name="mensajes"></param>
        /// <param name="excedente"></param>
        /// <param name="margenadmisible"></param>
        /// <param name="tolerancia"></param>
        /// <returns></returns>
        public static bool CalcularAreaExcendente(double suputil, double suplevantamiento, out string mensajes, out double excedente, out double margenadmisible, out double tolerancia)
        {
            // C is the base area from the first argument and SS the compared area from the second.
            // T is a tolerance percentage chosen by the size of C, D = C × T / 100 is the
            // admissible margin and S = SS − C the difference. The result is true, with mensajes
            // ending in EXCEDENTE, only when S exceeds D; the outputs are rounded to 2 decimals.
            mensajes = string.Empty;
            excedente = 0;
            margenadmisible = 0;
            tolerancia = 0;

            double C = 0;
            double T = 0;
            double f = 0;
            C = suputil;
            // Each comparison converts to 1 or 0, and the four ranges do not overlap, so res is
            // the code of the one range holding C: 1 for C ≤ 200, 2 for C ≥ 2000, 3 for 200 < C ≤
            // 1350 and 4 for 1350 < C < 2000. NaN matches none, gives 0 and takes the default
            // branch.
            int res = Convert.ToInt16(C <= 200) + Convert.ToInt16(C >= 2000) * 2 + Convert.ToInt16(C > 200 && C <= 1350) * 3 + Convert.ToInt16(C > 1350 && C < 2000) * 4;
            switch (res)
            {
                case 1: //C <= 200
                    T = 10;
                    break;
                case 2: //C>=2000
                    T = 2;
                    break;
                case 3: //C > 200 && C <= 1350
                    // f equals e to the digits shown, so ln f is 1 within rounding and T = ln(C /
                    // C0) / m. At C = 200 this gives about 10.05 and at 1350 about 2.98, close to
                    // the fixed T of 10 below 200.
                    f = 2.71828182845905; double C0 = 3015; double m = -0.27;
                    T = (Math.Log(C) - Math.Log(C0)) / (m * Math.Log(f));
                    break;
                case 4: //C > 1350 && C < 2000
                    // Power curve: at C = 1350 T is about 2.93 and at C = 2000 about 1.99, near
                    // the fixed T of 2 from 2000 up.
                    C0 = 4046; m = -0.9803921568627451;
                    T = Math.Pow(C / C0, m);
                    break;
                default:
                    // Out-of-range input keeps T = 0, so the margin is 0 and any positive
                    // difference counts as an excess; the message gets a prefix.
                    mensajes = "Fuera de rango, ";
                    break;
            }

            double D = 0;

            D = (C * T) / 100;
            double S = 0;
            double SS = 0;

            SS = suplevantamiento;
            S = System.Math.Round((SS - C), 2);
            int viz = 0;

            // The comparison is strict, so a difference exactly equal to the margin is not an
            // excess; S is rounded before comparing, D is not.
            if (D < S)
            {
                mensajes += "EXCEDENTE";
                viz = 1;
            }
            else
            {
                mensajes += "NO EXCEDENTE";
                viz = 2;
            }

            tolerancia = Math.Round(T, 2);
            margenadmisible = Math.Round(D, 2);
            excedente = Math.Round(S, 2);
            return (viz == 1);
        }
        /// <summary>
        /// Comprueba los errores de valores de los campos del bloque y sus adyacentes
        /// </summary>
        /// <param name="predio"></param>
        /// <param name="tiporeg"></param>
        /// <param name="mensajes"></param>
        /// <returns></returns>
        public static int ErroresBloques(PredioCatastro predio, TipoRegistroPredio tiporeg, StringBuilder mensajes)
        {
            // Sums errors over predio's per-block tables. MatrizPH skips the obra gruesa check,
            // and the plantas table is checked only for MatrizPH and PropiedadUnifamiliar. Every
            // table it reads must be non-null.
            int errores = 0;//si no el error
            if (tiporeg != TipoRegistroPredio.MatrizPH) errores += ErroresMateriales(predio.ObraGruesa, mensajes);
            errores += ErroresMateriales(predio.Acabados, mensajes);
            errores += ErroresUsosDestinos(predio.Usos, mensajes);
            errores += ErroresUsosDestinos(predio.Destinos, mensajes);
            errores += ErroresDepreciacionBloques(predio.Depreciacion, mensajes);
            errores += ErroresEstadoFisicoBloques(predio.EstadoFisico, mensajes);
            if(tiporeg == TipoRegistroPredio.MatrizPH || tiporeg == TipoRegistroPredio.PropiedadUnifamiliar) errores += ErroresSuperficiesBloques(predio.SuperficieBloques, mensajes);
            return errores;
        }
        /// <summary>
        /// Comprueba los errores de llenado de los materiales y calidad
        /// </summary>
        /// <param name="materiales"></param>
        /// <param name="mensajes"></param>
        /// <returns></returns>
        public static int ErroresMateriales(List<MaterialCollection> materiales, StringBuilder mensajes)
        {
            // Sum of each table's FindErrors count; an empty list gives 0.
            int errores = 0;
            foreach (MaterialCollection mc in materiales)
            {
                errores += mc.FindErrors(mensajes);
            }
            return errores;
        }
        /// <summary>
        /// Comprueba los errores de la tabla de usos y destinos según reglas internas
        /// </summary>
        /// <param name="usosdestinos"></param>
        /// <param name="mensajes"></param>
        /// <returns></returns>
        public static int ErroresUsosDestinos(BloqueCollection usosdestinos, StringBuilder mensajes)
        {
            int errores = 0;
            // An empty table counts one error and still goes through FindErrors and FindHErrors.
            if (usosdestinos.Count == 0)
            {
                errores++;
                mensajes.AppendLine("No existen datos en  '" + usosdestinos.Descripcion + "'");
            }

            errores += usosdestinos.FindErrors(mensajes, new decimal[]{100});
            errores += usosdestinos.FindHErrors(mensajes);            

            return errores;
        }
        /// <summary>
        /// Comprueba los errores de la tabla depreciación según reglas internas
        /// </summary>
        /// <param name="depreciacion"></param>
        /// <param name="mensajes"></param>
        /// <returns></returns>
        public static int ErroresDepreciacionBloques(BloqueCollection depreciacion, StringBuilder mensajes)
        {
            // Rows 0, 1 and 2 are read as construction year, refaction year and refaction
            // percentage per block, so the table needs at least three rows. The construction year
            // must be above 1492 and not after the current year. A refaction year, when set, must
            // not precede it, must be at least 1492 and not in the future, and needs a nonzero
            // percentage below 90; a percentage without a refaction year is also an error.
            // DateTime.Now is used, so results follow the clock.
            int errores = 0;
            DateTime hoy = DateTime.Now;
            ItemBloques toY = depreciacion[0];
            ItemBloques toREF = depreciacion[1];
            ItemBloques toPREF = depreciacion[2];
            for (int i = 0; i < depreciacion.NumeroBloques; i++)
            {
                string sbloque = "'B" + (i + 1).ToString() + "'";
                // Example: a block built in 1990 with refaction year 1985 fails the refaction-year
                // check; with refaction 2005 and 95 it fails the 90 limit instead.
                if (toY[i] <= 1492 || toY[i] > hoy.Year)
                {
                    errores++;
                    mensajes.AppendLine("El año de construcción del bloque " + sbloque + " no es valido.");
                }
                if (toREF[i] > 0)
                {
                    if (toREF[i] < toY[i] || toREF[i] < 1492 || toREF[i] > hoy.Year)
                    {
                        errores++;
                        mensajes.AppendLine("El año de refacción/ampliación del bloque " + sbloque + " no es valido.");
                    }
                    if (toPREF[i] == 0)
                    {
                        errores++;
                        mensajes.AppendLine("Debe especificar el porcentaje de refacción/ampliación del bloque " + sbloque + ".");
                    }
                    if (toPREF[i] >= 90)
                    {
                        errores++;
                        mensajes.AppendLine("El porcentaje de refacción/ampliación es mayor al 90%, deberia considerarse como nuevo " + sbloque + ".");
                    }
                }
                if (toPREF[i] > 0 && toREF[i] == 0)
                {
                    errores++;
                    mensajes.AppendLine("Debe especificar el año de refaccion/ampliación si especifico el porcentaje" + sbloque + ".");
                }
            }
            return errores;
        }
        /// <summary>
        /// Comprueba los errores de la tabla estado físico según reglas internas
        /// </summary>
        /// <param name="estadoFisico"></param>
        /// <param name="mensajes"></param>
        /// <returns></returns>
        public static int ErroresEstadoFisicoBloques(BloqueCollection estadoFisico, StringBuilder mensajes)
        {
            // A block whose column sums to 0 has no physical state marked and counts one error.
            int errores = 0;
            for (int i = 0; i < estadoFisico.NumeroBloques; i++)
            {
                if (estadoFisico.SumarBloque(i) == 0)
                {
                    mensajes.AppendLine("El bloque 'B" + (i + 1).ToString() + "' no tiene definido el estado de construcción.");
                    errores++;
                }
            }
            return errores;
        }
        /// <summary>
        /// Comprueba los errores de la tabla supbloques2 según reglas internas
        /// </summary>
        /// <param name="supBloques2"></param>
        /// <param name="mensajes"></param>
        /// <returns></returns>
        public static int ErroresSuperficiesBloques(BloqueCollection supBloques, StringBuilder mensajes)
        {
            // Each block whose column sums to 0 adds one error, then FindHErrors adds its own
            // count.
            int errores = 0;
            for (int i = 0; i < supBloques.NumeroBloques; i++)
            {
                if (supBloques.SumarBloque(i) == 0)
                {
                    mensajes.AppendLine("No se pudo determinar la superficie de bloque 'B" + (i + 1).ToString() + "'.");
                    errores++;
                }
            }
            errores += supBloques.FindHErrors(mensajes);
            return errores;
        }
        /// <summary>
        /// Adds each owner's errors and requires the shares to total exactly 100. The comparison is
        /// exact on doubles, so 40 + 60 passes and an empty list fails with a total of 0.
        /// </summary>
        public static int ErroresPropietarios(List<Propietario> listapropietarios, StringBuilder mensajes)
        {
            int errores = 0;
            double porchaber= 0;
            foreach (Propietario p in listapropietarios)
            {
                errores += p.BuscarErrores(mensajes);
                porchaber += p.Porcentaje;
            }
            if (porchaber != 100)
            {
                errores++;
                mensajes.AppendLine("Secc 1: El porcentaje de participación propietaria debe ser 100% (" + porchaber.ToString() + ").");
            }
            return errores;
        }
        /// <summary>
        /// Only the per-right checks run, and no total is enforced; a null list throws.
        /// </summary>
        public static int ErroresDerechoPropietario(List<DerechoPropietario> listaderechoprop, StringBuilder mensajes)
        {
            int errores = 0;
            foreach (DerechoPropietario dp in listaderechoprop)
            {
                errores += dp.BuscarErrores(mensajes);
            }
            return errores;
        }
        public static int ErroresDireccionPredio(DireccionPredio direccion, TipoRegistroPredio tiporeg, StringBuilder mensajes)
        {
            // A null address is not counted as an error.
            if (direccion == null) return 0;
            return direccion.BuscarErrores(mensajes, tiporeg);
        }
        public static int ErroresCaracTerreno(PredioCatastro predio, StringBuilder mensajes)
        {
            return ErroresCaracTerreno(predio.Ubicacion, predio.Pendiente, predio.PendienteDeVia, predio.Nivel, predio.Forma, predio.Acera, predio.Frente, predio.Fondo, mensajes);
        }
        /// <summary>
        /// One error per unspecified trait (its SE member) and per non-positive frente or fondo, so
        /// at most eight.
        /// </summary>
        public static int ErroresCaracTerreno(UbicacionTerreno ubicacion, PendienteTerreno pendiente, PendienteVia pendientevia, NivelTerreno nivel, FormaTerreno forma, AceraTerreno acera, double frente, double fondo, StringBuilder mensajes)
        {
            int errores = 0;
            if (ubicacion == UbicacionTerreno.SE)
            {
                errores++;
                mensajes.AppendLine("Secc 8: No se ha especificado la 'Ubicación' del predio");
            }
            if (pendiente == PendienteTerreno.SE)
            {
                errores++;
                mensajes.AppendLine("Secc 8: No se ha especificado la 'Pendiente' del predio");
            }
            if (pendientevia == PendienteVia.SE)
            {
                errores++;
                mensajes.AppendLine("Secc 8: No se ha especificado la 'Pendiente de vía' del predio");
            }
            if (nivel == NivelTerreno.SE)
            {
                errores++;
                mensajes.AppendLine("Secc 8: No se ha especificado el 'Nivel' del predio");
            }
            if (forma == FormaTerreno.SE)
            {
                errores++;
                mensajes.AppendLine("Secc 8: No se ha especificado la 'Forma' del predio");
            }
            if (acera == AceraTerreno.SE)
            {
                errores++;
                mensajes.AppendLine("Secc 8: No se ha especificado la 'Acera' del predio");
            }
            if (frente <= 0)
            {
                errores++;
                mensajes.AppendLine("Secc 8: El valor 'Frente' del predio debe ser mayor a '0'.");
            }
            if (fondo <= 0)
            {
                errores++;
                mensajes.AppendLine("Secc 8: El valor 'Fondo' del predio debe ser mayor a '0'.");
            }
            return errores;
        }
        public static int ErroresUnidadPH(Fraccionamiento fraccionamiento, StringBuilder mensajes)
        {
            // A null unit gives 0. A blank or whitespace-only description and location each add
            // one error, a VIGENTE unit also needs a nonzero covered private area and an ANTIGUO
            // unit a nonzero built private area. The cast follows ModoPH, so a unit reporting
            // VIGENTE is expected to be a FraccVigente.
            if (fraccionamiento == null) return 0;
            int errores = 0;

            string dato = fraccionamiento.Descripcion ?? string.Empty;
            if (dato.Trim() == string.Empty)
            {
                errores++;
                mensajes.AppendLine("Secc 12: No se ha especificado la descripción de la unidad PH.");
            }
            dato = fraccionamiento.Ubicacion ?? string.Empty;
            if (dato.Trim() == string.Empty)
            {
                errores++;
                mensajes.AppendLine("Secc 12: No se ha especificado la Ubicación de la unidad PH.");
            }

            if (fraccionamiento.ModoPH == TipoModoPH.VIGENTE)
            {
                FraccVigente fph = fraccionamiento as FraccVigente;
                if (fph.ACubiertaPrivada == 0)
                {
                    errores++;
                    mensajes.AppendLine("Secc 12: No se ha especificado la 'Superficie' del Area Cubierta Privada.");
                }
            }
            else if (fraccionamiento.ModoPH == TipoModoPH.ANTIGUO)
            {
                FraccAntiguo fph = fraccionamiento as FraccAntiguo;
                if (fph.AConstruidaPrivada == 0)
                {
                    errores++;
                    mensajes.AppendLine("Secc 12: No se ha especificado la 'Superficie' del Area Construida Privada.");
                }
            }

            return errores;
        }
        /// <summary>
        /// Comprueba errores en las vistas panoramicas
        /// </summary>
        /// <param name="fotos"></param>
        /// <param name="mensajes"></param>
        /// <returns></returns>
        public static int ErroresFotografias(List<ItemFoto> fotos, StringBuilder mensajes, bool adicionales)
        {
            // Runs every photo's own check; with adicionales true, which BuscarErrores passes for
            // PropiedadUnifamiliar, ItemFoto.VerificarFotosAdicionales adds its count as well.
            int errores = 0;            
            foreach (ItemFoto ifoto in fotos)
            {
                errores += ifoto.BuscarErrores(mensajes);
            }
            if(adicionales) errores += ItemFoto.VerificarFotosAdicionales(fotos, mensajes);            
            return errores;
        }
        /// <summary>
        /// Same as ErroresFotografias with adicionales false.
        /// </summary>
        [Obsolete]
        public static int ErroresFotosgrafias(List<ItemFoto> fotos, StringBuilder mensajes)
        {
            int errores = 0;
            foreach (ItemFoto ifoto in fotos)
            {
                errores += ifoto.BuscarErrores(mensajes);
            }
            return errores;
        }
        public static int ErroresObservaciones(List<ItemObservacion> observaciones, StringBuilder mensajes)
        {
            int errores = 0;
            foreach (ItemObservacion iobs in observaciones)
            {
                errores += iobs.BuscarErrores(mensajes);
            }
            return errores;
        }
        /// <summary>
        /// A null code is not an error. The district must be 1 to 47 and the manzana 1 to 9999
        /// inclusive, and each value out of range adds one error.
        /// </summary>
        public static int ErroresCodigoCatastral(CodigoCatastral codcat, StringBuilder mensajes)
        {
            int errores = 0;
            if (codcat == null) return errores;
            if (codcat.Distrito < 1 || codcat.Distrito > 47)
            {
                mensajes.AppendLine("Secc 5. El Número de Distrito Catastral NO ES VALIDO!");
                errores++;
            }
            if (codcat.Manzana < 1 || codcat.Manzana > 9999)
            {
                mensajes.AppendLine("Secc 5. El Número de Manzana NO ES VALIDO!");
                errores++;
            }
            return errores;
        }
                

        #region METODOS ESTATICOS  CONVERSIÓN/RESTAURACIÓN DESDE XML
        
        /// <summary>
        /// Rebuilds a record from a Predio element and returns null for any other node. It
        /// constructs the record with the stored type and block count, so parts that are missing
        /// keep the constructor defaults, then overwrites each field whose element is found and
        /// parses. Lookups use the ct prefix bound to XML_NS. When Util2.GetEntero cannot read
        /// TipoRegistro, Ninguno is used, and the block count defaults to 0 before clamping.
        /// </summary>
        public static PredioCatastro FromXmlNode(XmlNode node)
        {
            PredioCatastro p = null;
            // node must be non-null, since its NodeType is read without a check.
            if (node.NodeType == XmlNodeType.Element && node.LocalName == "Predio")
            {
                XmlElement xpred = node as XmlElement;

                TipoRegistroPredio toreg = TipoRegistroPredio.Ninguno;
                int nbloques = 0;
                int auxint;
                if (Util2.GetEntero(xpred.GetAttribute("TipoRegistro"), out auxint)) toreg = (TipoRegistroPredio)auxint;
                if (Util2.GetEntero(xpred.GetAttribute("NumeroBloques"), out auxint)) nbloques = auxint;
                p = new PredioCatastro(toreg, nbloques);
				
                XmlNamespaceManager xnsmgr = new XmlNamespaceManager(xpred.OwnerDocument.NameTable);
                xnsmgr.AddNamespace("ct", XML_NS);
                XmlNode xn;
                xn = xpred.SelectSingleNode("ct:DatosLegales/ct:NumeroInmueble", xnsmgr); if (xn != null) p._nroInmueble = Util2.GetTextValue(xn);
                xn = xpred.SelectSingleNode("ct:DatosLegales/ct:PMC", xnsmgr); if (xn != null) p._padronMunicipal = Util2.GetTextValue(xn);
                
                xn = xpred.SelectSingleNode("ct:CodigoCatastral[@id='CCIdentificado']", xnsmgr);
                if (xn != null)
                {
                    CodigoCatastral cc = CodigoCatastral.FromXmlNode(xn);
                    if (cc != null) p._codCatIdentif = cc;
                }

                xn = xpred.SelectSingleNode("ct:CodigoCatastral[@id='CCAsignado']", xnsmgr);
                if (xn != null)
                {
                    CodigoCatastral cc = CodigoCatastral.FromXmlNode(xn);
                    if (cc != null) p._codCatAsignado = cc;
                }
                
                XmlNodeList xnl;
                // Owners and rights are appended to the lists the constructor created, and entries
                // that fail to parse are skipped.
                xnl = xpred.SelectNodes("ct:DatosLegales/ct:Propietarios/ct:Propietario", xnsmgr);
                foreach (XmlNode xl in xnl)
                {
                    Propietario prop = Propietario.FromXmlNode(xl);
                    if (prop != null) p.Propietarios.Add(prop);
                }

                xnl = xpred.SelectNodes("ct:DatosLegales/ct:ListaDP/ct:DerechoPropietario", xnsmgr);
                foreach (XmlNode xl in xnl)
                {
                    DerechoPropietario prop = DerechoPropietario.FromXmlNode(xl);
                    if (prop != null) p.ListaDerechoProp.Add(prop);
                }

                xn = xpred.SelectSingleNode("ct:DireccionPredio", xnsmgr);
                if (xn != null)
                {
                    DireccionPredio dp = DireccionPredio.FromXmlNode(xn);
                    if (dp != null) p._direccion = dp;            
                }
                
                xnl = xpred.SelectNodes("ct:Tablas/ct:ObraGruesa/ct:TablaMateriales", xnsmgr);
                // Material lists are replaced, not appended to, so the tables the constructor
                // built are discarded and a file without these elements yields empty lists.
                p._obraGruesa = new List<MaterialCollection>();
                foreach (XmlNode xt in xnl)
                {
                    MaterialCollection bloquemateriales = MaterialCollection.FromXmlNode(xt);
                    if (bloquemateriales != null) p._obraGruesa.Add(bloquemateriales);
                }
                xnl = xpred.SelectNodes("ct:Tablas/ct:Acabados/ct:TablaMateriales", xnsmgr);
                p._acabados = new List<MaterialCollection>();
                foreach (XmlNode xt in xnl)
                {
                    MaterialCollection bloquemateriales = MaterialCollection.FromXmlNode(xt);
                    if (bloquemateriales != null) p._acabados.Add(bloquemateriales);
                }

                BloqueCollection bloquesCol;
                // Each table replaces the constructor's default only when its element exists and
                // parses; the assignment inside the condition keeps the parsed value.
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaUsos']", xnsmgr); if(xn!=null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null)p._usos = bloquesCol;
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaDestinos']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._destinos = bloquesCol;
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaDepreciacion']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._depreciacion = bloquesCol;
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaNivelBaseBloques']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._nivelBaseBloques = bloquesCol;
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaEstadoFisico']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._estadofisico = bloquesCol;

                // Terrain enums are restored from integer text, and values that fail to parse
                // leave the enum defaults in place.
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Ubicacion", xnsmgr); if (xn != null && Util2.GetEntero(Util2.GetTextValue(xn), out auxint)) p._ubicacion = (UbicacionTerreno)auxint;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Pendiente", xnsmgr); if (xn != null && Util2.GetEntero(Util2.GetTextValue(xn), out auxint)) p._pendiente = (PendienteTerreno)auxint;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:PendienteVia", xnsmgr); if (xn != null && Util2.GetEntero(Util2.GetTextValue(xn), out auxint)) p._pendientevia = (PendienteVia)auxint;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Nivel", xnsmgr); if (xn != null && Util2.GetEntero(Util2.GetTextValue(xn), out auxint)) p._nivel = (NivelTerreno)auxint;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Forma", xnsmgr); if (xn != null && Util2.GetEntero(Util2.GetTextValue(xn), out auxint)) p._forma = (FormaTerreno)auxint;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Acera", xnsmgr); if (xn != null && Util2.GetEntero(Util2.GetTextValue(xn), out auxint)) p._acera = (AceraTerreno)auxint;
                double auxdbl;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Frente", xnsmgr); if (xn != null && Util2.GetDoble(Util2.GetTextValue(xn), out auxdbl)) p._frente = auxdbl;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Fondo", xnsmgr); if (xn != null && Util2.GetDoble(Util2.GetTextValue(xn), out auxdbl)) p._fondo = auxdbl;
                xn = xpred.SelectSingleNode("ct:Terreno/ct:Servicios", xnsmgr); if (xn != null && Util2.GetEntero(Util2.GetTextValue(xn), out auxint)) p._servicios = (DispServicios)auxint;

                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaSuperficieConstruida']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._supBloques = bloquesCol;
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaSuperficieConstruidaAjutada']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._supBloquesCorregida = bloquesCol;
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaProrrateoManual']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._supProrrateoManual = bloquesCol;
                xn = xpred.SelectSingleNode("ct:Tablas/ct:TablaBloques[@id='TablaSuperficieConstruidaTipoPlanta']", xnsmgr); if (xn != null && (bloquesCol = BloqueCollection.FromXmlNode(xn)) != null) p._supBloquesTipoPlanta = bloquesCol;

                xn = xpred.SelectSingleNode("ct:Tablas", xnsmgr); XmlElement xel;
                // The modes are read as attributes of Tablas, matching where ToXmlNode writes
                // them.
                if (xn != null && (xel = xn as XmlElement) != null && Util2.GetEntero(xel.GetAttribute("ModoProrrateoMPH"), out auxint))  p._modoProrrateoMatriz = (ModoProrrateoMPH)auxint;
                if (xn != null && (xel = xn as XmlElement) != null && Util2.GetEntero(xel.GetAttribute("ModoEdicionTblSupBloques"), out auxint))  p._modoEditSupBloques = (ModoEdicionSupBloques)auxint;

                double dbl;
                // Nullable areas stay null when their element is absent, matching ToXmlNode, which
                // omits them when null.
                xn = xpred.SelectSingleNode("ct:Superficies/ct:SuperficieConstruidaAjustada", xnsmgr); if(xn != null && Util2.GetDoble(Util2.GetTextValue(xn), out dbl))p._supConstruidaCorregida = dbl;
                xn = xpred.SelectSingleNode("ct:Superficies/ct:SuperficieLevantamientoAjustado", xnsmgr); if(xn != null && Util2.GetDoble(Util2.GetTextValue(xn), out dbl))p._supSegLevCorregida = dbl;                    
                xn = xpred.SelectSingleNode("ct:Superficies/ct:SuperficieLevantamiento", xnsmgr); if(xn != null && Util2.GetDoble(Util2.GetTextValue(xn), out dbl))p._supSegLevantamiento = dbl;
                xn = xpred.SelectSingleNode("ct:Superficies/ct:SuperficieTestimonio", xnsmgr); if(xn != null && Util2.GetDoble(Util2.GetTextValue(xn), out dbl))p._supTestimonio = dbl;
                xn = xpred.SelectSingleNode("ct:Superficies/ct:SuperficieUtilAjustado", xnsmgr); if(xn != null && Util2.GetDoble(Util2.GetTextValue(xn), out dbl))p._supUtilCorregida = dbl;

                xn = xpred.SelectSingleNode("ct:Superficies/ct:SuperficiesExtras", xnsmgr);
                if (xn != null && (xel = xn as XmlElement) != null)
                {
                    if (Util2.GetEntero(xel.GetAttribute("codigoActual"), out auxint)) p._areaActual = (TipoAreaPredio)auxint;
                    if (xel.HasChildNodes)
                    {
                        foreach (XmlNode xniarr in xel.SelectNodes("ct:Item", xnsmgr))
                        {
                            XmlElement xeliarr = xniarr as XmlElement;
                            // An Item is restored only when both its codigo attribute and its text
                            // parse; the Key attribute is ignored.
                            if (Util2.GetEntero(xeliarr.GetAttribute("codigo"), out auxint) && Util2.GetDoble(Util2.GetTextValue(xeliarr), out auxdbl))
                            {
                                p.SetSuperficie((TipoAreaPredio)auxint, auxdbl);
                            }
                        }
                    }
                }

                // Blocks are appended to the empty list the constructor created.
                xnl = xpred.SelectNodes("ct:Edificaciones/ct:BloqueEdificado", xnsmgr);
                foreach (XmlNode xl in xnl)
                {
                    BloqueEdificado bloque = BloqueEdificado.FromXmlNode(xl);
                    if (bloque != null) p._bloques.Add(bloque);
                }

                xn = xpred.SelectSingleNode("ct:Terreno/ct:Entidad", xnsmgr);
                if (xn != null && xn.HasChildNodes)
                {
                    // The first child that parses as an Entidad becomes the lot polygon, and later
                    // children are ignored.
                    foreach (XmlNode xch in xn.ChildNodes)
                    {                        
                        Entidad e = Entidad.FromXmlNode(xch);
                        if (e != null)
                        {
                            p._entidad = e;
                            break;
                        }
                    }
                }

                xn = xpred.SelectSingleNode("ct:Terreno/ct:CapaDibujo", xnsmgr);
                if (xn != null)
                {
                    CapaDibujo cd = CapaDibujo.FromXmlNode(xn);
                    // The lot layer is kept only when its name equals the level-0 layer name from
                    // CapaDibujo.NombreCapa(0).
                    if (cd != null && cd.LayerName == CapaDibujo.NombreCapa(0)) p._capalote = cd;
                }

                xnl = xpred.SelectNodes("ct:Capas/ct:CapaDibujo", xnsmgr);
                foreach (XmlNode xl in xnl)
                {
                    CapaDibujo cd = CapaDibujo.FromXmlNode(xl);
                    if (cd != null) p._capasdibujo.Add(cd);
                }

                xnl = xpred.SelectNodes("ct:Fotos/ct:Foto", xnsmgr);
                foreach (XmlNode xl in xnl)
                {
                    ItemFoto foto = ItemFoto.FromXmlNode(xl);
                    if (foto != null) p._fotos.Add(foto);
                }

                xnl = xpred.SelectNodes("ct:Observaciones/ct:Observacion", xnsmgr);
                foreach (XmlNode xl in xnl)
                {
                    ItemObservacion obs = ItemObservacion.FromXmlNode(xl);
                    if (obs != null) p._lista_observs.Add(obs);
                }

                xn = xpred.SelectSingleNode("ct:FechaRegistro", xnsmgr);
                if (xn != null)
                {
                    DateTime fecha;
                    if (Util2.GetFecha(xn, out fecha)) p._fechaRegistro = fecha;
                }

                xn = xpred.SelectSingleNode("ct:CapaDibujo[@id='CapaAreas']", xnsmgr);
                if (xn != null)
                {
                    CapaDibujo cd = CapaDibujo.FromXmlNode(xn);
                    if (cd != null) p._areasIdentif = cd;
                }

                xn = xpred.SelectSingleNode("ct:CapaDibujo[@id='CapaVias']", xnsmgr);
                if (xn != null)
                {
                    CapaDibujo cd = CapaDibujo.FromXmlNode(xn);
                    if (cd != null) p._vias = cd;
                }
                
                // ModoPH is read before the units so AddUnidadPH below checks against it; a
                // missing attribute leaves NINGUNO.
                if (Util2.GetEntero(xpred.GetAttribute("ModoPH"), out auxint)) p._modoph = (TipoModoPH)auxint;
                else p._modoph = TipoModoPH.NINGUNO;
                XmlNode xunph = xpred.SelectSingleNode("ct:DatosPH/ct:Fraccionamiento[@id='UnidadPH']", xnsmgr);
                if (xunph != null)
                {
                    Fraccionamiento ufph = Fraccionamiento.FromXmlNode(xunph);
                    if (ufph != null)
                    {
                        p._unidadPH = ufph;
                        // For a PropiedadHorizontal record with no stored mode, the single unit's
                        // class sets the mode.
                        if (p._tiporegistro == TipoRegistroPredio.PropiedadHorizontal && (p._modoph == TipoModoPH.NINGUNO))
                        {
                            p._modoph = ufph is FraccVigente ? TipoModoPH.VIGENTE : TipoModoPH.ANTIGUO;
                        }
                    }
                }

                xnl = xpred.SelectNodes("ct:DatosPH/ct:Fraccionamientos/ct:Fraccionamiento", xnsmgr);
                foreach (XmlNode xxnph in xnl)
                {
                    Fraccionamiento fph = Fraccionamiento.FromXmlNode(xxnph);
                    if (fph != null)
                    {
                        // With no mode yet, the first listed unit's class fixes the mode before
                        // AddUnidadPH, so that unit is accepted and later units of the other class
                        // are rejected. In a record of another type AddUnidadPH throws.
                        if ((p._tiporegistro == TipoRegistroPredio.PropiedadHorizontal || p._tiporegistro == TipoRegistroPredio.MatrizPH) && (p._modoph == TipoModoPH.NINGUNO))
                        {
                            p._modoph = fph is FraccVigente ? TipoModoPH.VIGENTE : TipoModoPH.ANTIGUO;
                        }
                        p.AddUnidadPH(fph);
                    }
                }

                xnl = xpred.SelectNodes("ct:DatosPH/ct:CapasPH/ct:CapaDibujo", xnsmgr);
                if (xnl.Count > 0)
                {
                    if(p._capasPH == null) p._capasPH = new List<CapaPH>();
                    foreach (XmlNode xl in xnl)
                    {
                        CapaDibujo cd = CapaDibujo.FromXmlNode(xl);
                        // Only layers that deserialize as CapaPH are kept; other CapaDibujo
                        // entries are dropped.
                        if (cd is CapaPH) p._capasPH.Add(cd as CapaPH);
                    }
                }

                if (Util2.GetEntero(xpred.GetAttribute("TipoLevantamiento"), out auxint)) p._tipolevantamiento = (TipoLevantamientoPredio)auxint;

                Dictionary<string, string> atts;
                xn = xpred.SelectSingleNode("ct:Parametros", xnsmgr);
                if (xn != null)
                {
                    atts = Util2.GetAttsFromXmlNode(xn);
                    // The Parametros dictionary replaces the constructor's empty one wholesale.
                    if (atts != null) p._atts = atts;
                }

                xnl = xpred.SelectNodes("ct:CapasExternas/ct:CapaDibujo", xnsmgr);
                if (xnl.Count > 0)
                {
                    if(p._capasExternas == null) p._capasExternas = new List<CapaDibujo>();
                    foreach (XmlNode xn1 in xnl)
                    {
                        CapaDibujo cd = CapaDibujo.FromXmlNode(xn1);
                        if (cd != null) p._capasExternas.Add(cd);
                    }
                }

                // LUSU parameters are looked for first under a ParametrosLUSU wrapper, as
                // ToXmlNode writes them, then directly under Predio.
                xn = xpred.SelectSingleNode("ct:ParametrosLUSU/ct:LUSUParams", xnsmgr);
                if (xn != null)
                {
                    p._parametrosLUSU = LUSUParams.FromXmlNode(xn);
                }
                else
                {
                    xn = xpred.SelectSingleNode("ct:LUSUParams", xnsmgr);
                    if (xn != null)
                    {
                        p._parametrosLUSU = LUSUParams.FromXmlNode(xn);
                    }
                }

                xn = xpred.SelectSingleNode("ct:CartillaLUSU/ct:LUSUCartilla", xnsmgr);
                if (xn != null)
                {
                    p._cartillaLUSU = LUSUCartilla.FromXmlNode(xn);
                }

                // Same two-step lookup for excess areas; the fallback parses the wrapper element
                // itself, passing its element name.
                xn = xpred.SelectSingleNode("ct:AreasExcedentesPC/ct:AreasExcedentes", xnsmgr);
                if (xn != null)
                {
                    p._areasExedentesPC = AreasExcedentes.FromXmlNode(xn);
                }
                else
                {
                    xn = xpred.SelectSingleNode("ct:AreasExcedentesPC", xnsmgr);
                    if (xn != null)
                    {
                        p._areasExedentesPC = AreasExcedentes.FromXmlNode(xn, "AreasExcedentesPC");
                    }
                }
            }

            return p;
        }
        /// <summary>
        /// Loads with XmlResolver set to null so external resources referenced by the document are
        /// not resolved, then reads the Predio element.
        /// </summary>
        public static PredioCatastro FromXmlFile(string archivo)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(archivo);
            return FromXmlDocument(doc);
        }
        /// <summary>
        /// The document must contain FormularioCatastro/Predio in XML_NS; otherwise FromXmlNode
        /// receives null.
        /// </summary>
        public static PredioCatastro FromXmlDocument(XmlDocument xdoc)
        {
            XmlNamespaceManager nsm = new XmlNamespaceManager(xdoc.NameTable);
            nsm.AddNamespace("ct", XML_NS);
            XmlNode ploteE = xdoc.SelectSingleNode("ct:FormularioCatastro/ct:Predio", nsm);
            return FromXmlNode(ploteE);                         
        }
        
        #endregion

        #region METODOS ESTÁTICOS DE CONVERSION ENTRE FORMATOS DE ARCHIVO

        /// <summary>
        /// Chooses the format from the extension, compared in upper case so .fdrx and .FDRX match:
        /// .IXBENOR is binary, .FDRX plain XML from FormularioXML and .FDRZ the same XML compressed
        /// by SerializeUtil. Any other extension writes nothing.
        /// </summary>
        public static void ExportToFile(PredioCatastro pred, string outfile)
        {
            FileInfo fi = new FileInfo(outfile);
            switch (fi.Extension.ToUpper())
            {
                case ".IXBENOR":
                    SerializeUtil.PredioToBinaryFile(fi.FullName, pred);
                    break;
                case ".FDRX":
                    pred.FormularioXML().Save(fi.FullName);
                    break;
                case ".FDRZ":
                    SerializeUtil.CompressXmlFile(fi.FullName, pred.FormularioXML());
                    break;
            }
        }
        /// <summary>
        /// Mirror of ExportToFile, with the same extension dispatch; any other extension returns
        /// null.
        /// </summary>
        public static PredioCatastro FromFile(string infile)
        {
            PredioCatastro pred = null;
            FileInfo fi = new FileInfo(infile);
            switch (fi.Extension.ToUpper())
            {
                case ".IXBENOR":
                    pred = SerializeUtil.FromBinaryFile(fi.FullName);
                    break;
                case ".FDRX":
                    pred = PredioCatastro.FromXmlFile(fi.FullName);
                    break;
                case ".FDRZ":
                    XmlDocument xdoc = SerializeUtil.DecompressXmlFile(fi.FullName);
                    pred = FromXmlDocument(xdoc);
                    break;
            }
            return pred;
        }
        
        #endregion



        public static  bool RequiereNiveles(TipoRegistroPredio treg)
        {
            return (treg == TipoRegistroPredio.PropiedadUnifamiliar || treg == TipoRegistroPredio.MatrizPH);
        }

        public static bool RequiereLote(TipoRegistroPredio treg)
        {
            return (treg == TipoRegistroPredio.Terreno || treg == TipoRegistroPredio.PropiedadUnifamiliar || treg == TipoRegistroPredio.MatrizPH);
        }

        /// <summary>
        /// Builds the static colour table on the first call; planta types not listed get 256.
        /// </summary>
        public static short GetColorTipoPlanta(TipoPlanta tpl)
        {
            if (TipoPlantaColores == null) TipoPlantaColores = new Dictionary<TipoPlanta, short>()
            {
                {TipoPlanta.Mezzanine, (short)21},
                {TipoPlanta.DesvanAltillo, (short)23},
                {TipoPlanta.Terraza, (short)101},
                {TipoPlanta.Balcon, (short)103},
                {TipoPlanta.Semisotano, (short)31}
            };
            if (TipoPlantaColores.ContainsKey(tpl)) return TipoPlantaColores[tpl];
            return 256;
        }

        public static string GetTipoLineaPoligonoPC(PCAreaComplementaria poligonoPC)
        {
            return "ByLayer";
        }

        /// <summary>
        /// Readable label for the record type, including the block count for building types and a
        /// Manual proration note for MatrizPH; a null record gives an empty string.
        /// </summary>
        public static string GetDescripcionTipoRegistro(PredioCatastro pred)
        {
            if (pred != null)
            {
                String stipo = "";
                switch (pred.TipoRegistro)
                {
                    case TipoRegistroPredio.Ninguno:
                        stipo = "TIPO DE REGISTRO DESCONOCIDO!";
                        break;
                    case TipoRegistroPredio.Terreno:
                        stipo = "Tipo de Registro: TERRENO ó LOTE";
                        break;
                    case TipoRegistroPredio.PropiedadUnifamiliar:
                        stipo = "Tipo de Registro: PROPIEDAD UNIFAMILIAR; Nro. de Bloques: " + pred.NumeroBloques.ToString();
                        break;
                    case TipoRegistroPredio.MatrizPH:
                        stipo = "Tipo de Registro: MATRIZ PARA REGISTRO DE P.H. " + ((pred.Prorrateo == ModoProrrateoMPH.Manual) ? "(PRORRATEO MANUAL)" : string.Empty) + "; Número de Bloques: " + pred.NumeroBloques.ToString();
                        break;
                    case TipoRegistroPredio.PropiedadHorizontal:
                        stipo = "Tipo de Registro: REGISTRO DE PROPIEDAD HORIZONTAL (PH); Número de Bloques: " + pred.NumeroBloques.ToString();
                        break;
                }
                return stipo;
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits on '|' into PATERNO, MATERNO, NOMBRE, CI and CONDICION; missing parts become
        /// empty strings and extra parts are ignored. Example: "A|B|C" gives CI and CONDICION
        /// empty. Null input returns null.
        /// </summary>
        public static Dictionary<string, string> GetDataSolicitante(string s)
        {
            if (s == null) return null;
            Dictionary<string, string> dret = new Dictionary<string, string>();
            string[] parts = s.Split("|".ToCharArray());
            dret.Add("PATERNO", parts.Length > 0 ? parts[0] : string.Empty);
            dret.Add("MATERNO", parts.Length > 1 ? parts[1] : string.Empty);
            dret.Add("NOMBRE", parts.Length > 2 ? parts[2] : string.Empty);
            dret.Add("CI", parts.Length > 3 ? parts[3] : string.Empty);
            dret.Add("CONDICION", parts.Length > 4 ? parts[4] : string.Empty);
            return dret;
        }
        #endregion

        #endregion

        #region PATRON SINGLETON DE INSTANCIA DE PREDIO CATASTRO
        /// <summary>
        /// Process-wide shared record, static and therefore not serialized with instances.
        /// </summary>
        static PredioCatastro _instancePredio;
        public static PredioCatastro InstancePredio
        {
            get { return _instancePredio; }
            set { _instancePredio = value; }
        }

        /// <summary>
        /// Creates a default record (type Ninguno, no blocks) only when none is held, then returns
        /// the shared one.
        /// </summary>
        public static PredioCatastro SincronizacionIniciarInstanciaPredio()
        {
            if (_instancePredio == null)
            {
                _instancePredio = new PredioCatastro();
            }

            return _instancePredio;
        }

        /// <summary>
        /// Drops the shared record so the next SincronizacionIniciarInstanciaPredio call creates a
        /// new one.
        /// </summary>
        public static void SincronizacionDestruirSingletonPredioCatastro()
        {
            _instancePredio = null;
        }
        #endregion

        #region PROPIEDADES DE SINCRONIZACION API DE SINCRONIZACION DE FORMULARIO A OFICINA VIRTUAL
        /// <summary>
        /// CopyTo, ToXmlNode, ToJSON and FromXmlNode do not handle these four sync fields, so
        /// clones and XML or JSON round trips lose them.
        /// </summary>
        [OptionalField]
        private DatosGuardadosEnBD _datosGuardadosEnBD;
        public DatosGuardadosEnBD SincronizacionDatosGuardadosenBD
        {
            get { return _datosGuardadosEnBD; }
            set 
            { 
                _datosGuardadosEnBD = value; 
            }
        }

        [OptionalField]
        private string _nombreArchivo;
        public string FileName
        {
            get { return _nombreArchivo; }
            set { _nombreArchivo = value; }
        }

        [OptionalField]
        private Dictionary<int, bool> _bloquesGuardados;
        public Dictionary<int, bool> SincronizacionBloquesGuardados
        {
            get { return _bloquesGuardados; }
            set { _bloquesGuardados = value; }
        }
        [OptionalField]
        private Dictionary<string, string> _ControlPredio;

        public Dictionary<string, string> SincronizacionPredioNuevo
        {
            get { return _ControlPredio; }
            set { _ControlPredio = value; }
        }
        #endregion

        /// <summary>
        /// Runs before the formatter assigns stored fields, so optional fields absent from the
        /// stream keep these defaults while present ones are overwritten. _modoph set to NINGUNO
        /// lets the ModoPH getter infer the mode from the units, and _pendientevia defaults to SE,
        /// which ErroresCaracTerreno reports as unspecified.
        /// </summary>
        [OnDeserializing]
        public void SetOptionalFieldDefaults(StreamingContext sc)
        {
            _modoph = TipoModoPH.NINGUNO;
            _listaAreas = null;
            _unidadesPH = null;
            _supBloquesCorregida = null;
            _supProrrateoManual = null;
            _supBloquesTipoPlanta = null;
            _modoProrrateoMatriz = ModoProrrateoMPH.Normal;
            _modoEditSupBloques = ModoEdicionSupBloques.Automatico;
            _supConstruidaCorregida = null;
            _supSegLevCorregida = null;
            _supTestimonio = null;
            _supUtilCorregida = null;
            _areaActual = TipoAreaPredio.RESIDUAL;
            _capalote = null;
            _listaBloquesMtzPH = null;
            _datosGuardadosEnBD = DatosGuardadosEnBD.Ninguno;
            _nombreArchivo = null;
            _bloquesGuardados = null;
            _ControlPredio = null;
            _nivelBaseBloques = null;
            _capasExternas = null;
            _parametrosLUSU = null;
            _cartillaLUSU = null;
            _areasExedentesPC = null;
            _pendientevia = PendienteVia.SE;
        }
    }
}
