using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.ComponentModel;

namespace BRIVINO.Catastro.Datos
{
    /// <summary>Describe el estado de los datos en la base de datos.</summary>
    [Flags]
    public enum DatosGuardadosEnBD
    {
        /// <summary>Los datos no están guardados en la BD o se han modificado.</summary>
        [DescriptionAttribute("Ninguno")]
        Ninguno = 0,
        /// <summary>Los datos de codificación están en la BD.</summary>
        [DescriptionAttribute("Codificación")]
        DatosCodificacion = 1,
        /// <summary>Los datos del predio están en la BD.</summary>
        [DescriptionAttribute("Predio")]
        DatosPredio = 2,
        /// <summary>Los datos del propietario están en la BD.</summary>
        [DescriptionAttribute("Propietarios")]
        DatosPropietario = 4,
        /// <summary>Los datos de los bloques están en la BD.</summary>
        [DescriptionAttribute("Bloques")]
        DatosBloques = 8,
        /// <summary>Los datos de la fotografía están en la BD.</summary>
        [DescriptionAttribute("Fotografia")]
        Datosfotografia = 16,
        /// <summary>Los datos de la matriz están en la BD.</summary>
        [DescriptionAttribute("Matriz")]
        DatosMatriz = 32,
        /// <summary>Los datos de la unidad PH están en la BD.</summary>
        [DescriptionAttribute("Unidad PH")]
        DatosUnidadPH = 64,
        /// <summary>Todos los datos están guardados en la BD.</summary>
        [DescriptionAttribute("Todo")]
        Todo = 127,
    }

    /// <summary>Servicios públicos disponibles en el predio.</summary>
    [Flags]
    public enum DispServicios
    {
        /// <summary>No hay servicios disponibles.</summary>
        [DescriptionAttribute("Ninguno")]
        Ninguno = 0,
        /// <summary>Disp. de red de energía eléctrica.</summary>
        [DescriptionAttribute("Energía Eléctrica")]
        Electricidad = 1,
        /// <summary>Disponibilidad de red de agua.</summary>
        [DescriptionAttribute("Agua Potable")]
        Agua = 2,
        /// <summary>Disponibilidad de red alcantarillado.</summary>
        [DescriptionAttribute("Alcantarillado")]
        Alcantarillado = 4,
        /// <summary>Disponibilidad de red telefónica.</summary>
        [DescriptionAttribute("Teléfono")]
        Telefono = 8,
        /// <summary>Disp. de alumbrado público</summary>
        [DescriptionAttribute("Alumbrado Público")]
        Alumbrado = 16,
        /// <summary>Disp. de gas domiciliario.</summary>
        [DescriptionAttribute("Gas Domiciliario")]
        Gas = 32,
        /// <summary>Disp. de red de TV Cable</summary>
        [DescriptionAttribute("TV Cable")]
        TVCable = 64,
        /// <summary>Disp. de acceso a Internet.</summary>
        [DescriptionAttribute("Internet")]
        Internet = 128,
        /// <summary>Todos los servicios disponibles en el predio</summary>
        Todo = 255,
    }

    /// <summary>Acera del terreno</summary>
    public enum AceraTerreno
    {
        /// <summary>Sin Especificar</summary>
        SE,
        /// <summary>Con Acera</summary>
        [DescriptionAttribute("Con Acera")]
        ConAcera,
        /// <summary>Con Cordón de Acera</summary>
        [DescriptionAttribute("Cordón de Acera")]
        ConCordonDeAcera,
        /// <summary>Sin Acera</summary>
        [DescriptionAttribute("Sin Acera")]
        SinAcera,
    }

    /// <summary>Forma del Terreno</summary>
    public enum FormaTerreno
    {
        /// <summary>Sin Especificar</summary>
        SE,
        /// <summary>Terreno Regular</summary>
        Regular,
        /// <summary>Terreno Irregular</summary>
        Irregular,
        /// <summary>Terreno Muy Irregular</summary>
        [DescriptionAttribute("Muy Irregular")]
        MuyIrregular,
    }

    /// <summary>Nivel del terreno</summary>
    public enum NivelTerreno
    {
        /// <summary>Sin Specificar</summary>
        SE,
        /// <summary>A Nivel</summary>
        [DescriptionAttribute("A Nivel")]
        ANivel,
        /// <summary>Sobre Nivel</summary>
        [DescriptionAttribute("Sobre Nivel")]
        SobreNivel,
        /// <summary>Bajo Nivel</summary>
        [DescriptionAttribute("Bajo Nivel")]
        BajoNivel,
    }

    /// <summary>Pendiente de la calle</summary>
    public enum PendienteVia
    {
        /// <summary>Sin Especificar</summary>
        SE,
        /// <summary>Plana</summary>
        Plana,
        /// <summary>Inclinado</summary>
        Inclinado,
        /// <summary>Muy Inclinado</summary>
        [DescriptionAttribute("Muy Inclinado")]
        MuyInclinado,
    }

    /// <summary>Pendiente del terreno</summary>
    public enum PendienteTerreno
    {
        /// <summary>Sin Especificar</summary>
        SE,
        /// <summary>Plano</summary>
        Plana,
        /// <summary>Inclinado</summary>
        Inclinado,
        /// <summary>Muy Inclinado</summary>
        [DescriptionAttribute("Muy Inclinado")]
        MuyInclinado,
    }

    /// <summary>Modo de edición de la <see cref="F5_Lote_Bloques"/></summary>
    public enum ModoEdicionSupBloques
    {
        /// <summary>Automáticamente. La <see cref="F5_Lote_Bloques.Forma"/> determina los valores</summary>
        Automatico,
        /// <summary>Forzar ingreso manual de datos.</summary>
        Modificar,
    }

    /// <summary>Modo de revisión realizada</summary>
    public enum ModoRevision : byte
    {
        /// <summary>Inicial</summary>
        Inicial, 
        /// <summary>Segunda Revisión</summary>
        Segunda,
    }

    /// <summary>Tipo de documento de identidad</summary>
    public enum TipoDocumentoIdentidad
    {
        /// <summary>Ninguno.</summary>
        Ninguno,
        /// <summary>Cédula de Identidad.</summary>
        CI,
        /// <summary>R.U.N.</summary>
        RUN,
        /// <summary>Extranjero</summary>
        Extranjero,
        /// <summary>Propiedad anterior. Sin Especificar.</summary>
        [DescriptionAttribute("S/E")]
        SinEspecificar,
        /// <summary>Registro Único del Contribuyente R.U.C.</summary>
        RUC,
        /// <summary>Pasaporte</summary>
        Pasaporte,
        /// <summary>Número de Identificación Tributaria.</summary>
        NIT,
    }

    /// <summary>Tipo de edificación ó urbanización.</summary>
    public enum TipoEdificacion
    {
        /// <summary>Ninguno.</summary>
        Ninguno,
        /// <summary>Edificio</summary>
        Edificio,
        /// <summary>Condominio</summary>
        Condominio,
    }

    /// <summary>Tipo de modo P.H.</summary>
    public enum TipoModoPH
    {
        /// <summary>Propiedad Horizontal Vigente.</summary>
        VIGENTE,
        /// <summary>Propiedad Horizontal Antigua.</summary>
        ANTIGUO,
        /// <summary>Ninguno.</summary>
        NINGUNO,
    }

    /// <summary>Tipo de modo de prorrateo M.P.H.</summary>
    public enum ModoProrrateoMPH
    {
        /// <summary>Prorrateo de Superficies Normal.</summary>
        Normal, 
        /// <summary>Prorrateo de Superficies manual.</summary>
        Manual,
        /// <summary>Prorrateo sobre la superficie cubierta total.</summary>
        TOTAL,
    }

    /// <summary>Tipo de Plantas</summary>
    public enum TipoPlanta
    {
        /// <summary>Planta de tipo "Piso"</summary>
        Piso,
        /// <summary>Planta de Tipo "Mezzanine"</summary>
        Mezzanine,
        /// <summary>Desván ó Altillo</summary>
        [DescriptionAttribute("Desván ó Altillo")]
        DesvanAltillo,
        /// <summary>Terraza</summary>
        Terraza,
        /// <summary>Baulera</summary>
        Baulera,
        /// <summary>Parqueo</summary>
        Parqueo,
        /// <summary>Planta de Sótano.</summary>
        Sotano,
        /// <summary>Planta de Semisótano.</summary>
        Semisotano,
        /// <summary>Pasaje subterráneo</summary>
        [DescriptionAttribute("Pasaje Subterraneo")]
        PasajeSubterraneo,
        /// <summary>Penthouse</summary>
        Penthouse,
        /// <summary>Depósito</summary>
        Deposito,
        /// <summary>Balcón</summary>
        [DescriptionAttribute("Balcón")]
        Balcon,
        /// <summary>Área Verde Losa</summary>
        [DescriptionAttribute("Área Verde Losa")]
        AVLosa = 13,
        /// <summary>Terraza Cubierta</summary>
        [DescriptionAttribute("Terraza Cubierta")]
        TerrazaCubierta,
        /// <summary>Carport</summary>
        [DescriptionAttribute("Carport")]
        Carport,
        /// <summary>Parrillero</summary>
        Parrillero,
    }

    /// <summary>Tipo de Planta con su respectiva Clave</summary>
    public enum TipoPlantaClave
    {
        /// <summary>Planta "Piso"</summary>
        P,
        /// <summary>Planta "Mezzanine"</summary>
        M,
        /// <summary>Planta "Desván ó Altillo"</summary>
        A,
        /// <summary>Planta de tipo "Terraza"</summary>
        T,
        /// <summary>Planta de tipo "Baulera"</summary>
        BA,
        /// <summary>Planta de tipo "Parqueo"</summary>
        G,
        /// <summary>Planta de tipo "Sótano"</summary>
        S,
        /// <summary>Planta de tipo "Semisótano"</summary>
        SS,
        /// <summary>Planta de tipo "Pasaje Subterráneo"</summary>
        PS,
        /// <summary>Planta de tipo "Penthouse"</summary>
        H,
        /// <summary>Planta de tipo "Depósito"</summary>
        D,
        /// <summary>Planta de tipo "Balcón"</summary>
        B,
        /// <summary>Planta de tipo "Área Verde Losa"</summary>
        AVL = 13,
        /// <summary>Planta de tipo "Terraza Cubierta"</summary>
        TC,
        /// <summary>Planta de tipo "Carport"</summary>
        C,
        /// <summary>Planta de tipo "Parrillero"</summary>
        PR,
    }

    /// <summary>Tipo de poligono para la Propiedad Horizontal.</summary>
    public enum TipoPoligonoPH
    {
        /// <summary>Área Común Privada.</summary>
        AC_PRIVADA,
        /// <summary>Área Común Comunal-Privada.</summary>
        AC_COMUNPRIVADA,
        /// <summary>Área Común.</summary>
        AC_COMUN,
        /// <summary>Área Diferida a Privada.</summary>
        AD_PRIVADA,
        /// <summary>Área Diferida a Comunal-Privada.</summary>
        AD_COMUNPRIVADA,
        /// <summary>Área Diferida a Común.</summary>
        AD_COMUN,
    }

    /// <summary>Tipos de registros prediales.</summary>
    public enum TipoRegistroPredio
    {
        /// <summary>Ninguno</summary>
        Ninguno, 
        /// <summary>Terreno</summary>
        [DescriptionAttribute("Terreno")]
        Terreno, 
        /// <summary>Unifamiliar</summary>
        [DescriptionAttribute("Propiedad Unifamiliar")]
        PropiedadUnifamiliar, 
        /// <summary>Matriz P.H.</summary>
        [DescriptionAttribute("Matríz PH")]
        MatrizPH, 
        /// <summary>Propiedad Horizontal</summary>
        [DescriptionAttribute("Unidad Propiedad Horizontal")]
        PropiedadHorizontal,
    }

    /// <summary>Tipos de vias</summary>
    public enum TipoVia
    {
        /// <summary>Sin tipo de vía</summary>
        Ninguno,
        /// <summary>Avenida</summary>
        Avenida = 1,
        /// <summary>Calle</summary>
        Calle,
        /// <summary>Pasaje Vehicular</summary>
        [DescriptionAttribute("Pasaje Vehicular")]
        PasajeVehicular,
        /// <summary>Pasaje Peatonal</summary>
        [DescriptionAttribute("Pasaje Peatonal")]
        PasajePeatonal,
        /// <summary>Callejon</summary>
        Callejon,
        /// <summary>Plaza Parque Otras</summary>
        [DescriptionAttribute("Plaza Parque Otras")]
        Otras,
        /// <summary>Pasaje</summary>
        Pasaje,
        /// <summary>Autopista</summary>
        Autopista,
    }

    /// <summary>Material de las calles.</summary>
    public enum TipoMaterialVia
    {
        /// <summary>Sin Identificar.</summary>
        [DescriptionAttribute("s/d")]
        SIN_IDENTIFICAR,
        /// <summary>Asfaltado.</summary>
        [DescriptionAttribute("Asfalto")]
        ASFALTADO,
        /// <summary>Adoquín</summary>
        [DescriptionAttribute("Adoquín")]
        ADOQUIN,
        /// <summary>Cemento</summary>
        [DescriptionAttribute("Cemento")]
        CEMENTO,
        /// <summary>Loseta</summary>
        [DescriptionAttribute("Loseta")]
        LOSETA,
        /// <summary>Piedra</summary>
        [DescriptionAttribute("Piedra")]
        PIEDRA,
        /// <summary>Ripio</summary>
        [DescriptionAttribute("Ripio")]
        RIPIO,
        /// <summary>Tierra</summary>
        [DescriptionAttribute("Tierra")]
        TIERRA,
    }

    /// <summary>Tipos de área de predio</summary>
    public enum TipoAreaPredio
    {
        /// <summary>Otra Área</summary>
        OTRA,
        /// <summary>Área Residual</summary>
        [DescriptionAttribute("ÁREA RESIDUAL")]
        RESIDUAL, 
        /// <summary>Ocupada por Vecino</summary>
        [DescriptionAttribute("OCUPADA POR VECINO")]
        OCUPADA_POR_VECINO, 
        /// <summary>Invasión a Vecino</summary>
        [DescriptionAttribute("INVASIÓN A VECINO")]
        EN_POSESION, 
        /// <summary>Pertenece al Municipio</summary>
        [DescriptionAttribute("PROPIEDAD MUNICIPAL")]
        PROPIEDAD_MUNICIPAL,
        /// <summary>Área afectada por trazo.</summary>
        [DescriptionAttribute("ÁREA AFECTADA POR TRAZO")]
        AREA_AFECTADA_TRAZO,
        /// <summary>Área recuperada por margen admisible.</summary>
        [DescriptionAttribute("ÁREA RECUPERADA POR MARGEN ADMISIBLE")]
        RECUPERADA_MARGENADMISIBLE,
        /// <summary>Área recuperada por diferencia entre levantamiento y testimonio.</summary>
        [DescriptionAttribute("ÁREA RECUPERADA POR DIFERENCIA LEVANTAMIENTO-TESTIMONIO")]
        RECUPERADA_DIFLEVTEST,
    }

    /// <summary>Tipo de área complementaria</summary>
    public enum PCAreaComplementaria
    {
        /// <summary>Planta Comun.</summary>
        COMUN,
        /// <summary>Verde del Terreno.</summary>
        VERDE_TERRENO,
        /// <summary>No Computable.</summary>
        NO_COMPUTABLE,
    }

    /// <summary>Modo de cálculo del área. (Plano de Construcción)</summary>
    public enum PCModoCalculoArea
    {
        /// <summary>Modo de cálculo de área normal.</summary>
        NORMAL,
        /// <summary>Modo de cálculo forzado.</summary>
        FORZAR,
    }

    /// <summary>Tipos de voladizo.</summary>
    public enum PCTipoVoladizo
    {
        /// <summary>Ninguno.</summary>
        [DescriptionAttribute("Ninguno")]
        NINGUNO, 
        /// <summary>Voladizo sobre vía.</summary>
        [DescriptionAttribute("Voladizo Sobre Vía")]
        SOBRE_VIA, 
        /// <summary>Voladizo en retiro.</summary>
        [DescriptionAttribute("Voladizo en Retiro")]
        EN_RETIRO,
    }

    /// <summary>Tipo de excedente constructivo.</summary>
    public enum PCTipoAreaExcedente
    {
        /// <summary>Altura Maxima de Fachada</summary>
        [DescriptionAttribute("Altura Maxima de Fachada")]
        SUP_AMF,
        /// <summary>Retiro Frontal.</summary>
        [DescriptionAttribute("Retiro Frontal")]
        RETIRO_FRONTAL, 
        /// <summary>Retiro de fondo.</summary>
        [DescriptionAttribute("Retiro Fondo")]
        RETIRO_FONDO, 
        /// <summary>Retiro Lateral I.</summary>
        [DescriptionAttribute("Retiro Lateral 1")]
        RETIRO_LATERAL_1, 
        /// <summary>Retiro Lateral II.</summary>
        [DescriptionAttribute("Retiro Lateral 2")]
        RETIRO_LATERAL_2, 
        /// <summary>Voladizo sobre vía.</summary>
        [DescriptionAttribute("Voladizo Sobre Vía")]
        VOLADO_SOBRE_VIA
    }

    /// <summary>Tipos de materiales.</summary>
    public enum GrupoMateriales
    {
        /// <summary>Ninguno</summary>
        NINGUNO = 0,
        /// <summary>Estructura</summary>
        ESTRUCTURA = 1,
        /// <summary>Muros</summary>
        MUROS = 2,
        /// <summary>Cubiertas</summary>
        CUBIERTA = 3,
        /// <summary>Pisos</summary>
        PISOS = 4,
        /// <summary>Cielos</summary>
        CIELOS = 5,
        /// <summary>Muros Interiores</summary>
        [DescriptionAttribute("MUROS INTERIORES")]
        MUROS_INTERIORES = 6,
        /// <summary>Fachadas</summary>
        FACHADAS = 7,
        /// <summary>Puertas</summary>
        PUERTAS = 8,
        /// <summary>Ventanas</summary>
        VENTANAS = 9,
    }

    /// <summary>Grupos de niveles.</summary>
    [Flags]
    public enum GrupoNiveles
    {
        /// <summary>Nivel del Lote.</summary>
        LOTE = 1,
        /// <summary>Nivel de Pisos.</summary>
        PISOS = 2,
        /// <summary>Nivel de Subsuelos.</summary>
        SUBSUELOS = 4,
        /// <summary>Propiedad Horizontal.</summary>
        PH = 8,
        /// <summary>P.H. SUBSUELO.</summary>
        PHSS = 16,
        /// <summary>Nivel de referencias.</summary>
        REFERENCIAS = 32,
        /// <summary>Información Temporales.</summary>
        TEMPORALES = 64,
        /// <summary>Acuracicad del Lote.</summary>
        LOTE_AC = 128,
        /// <summary>Acuracicad de Pisos.</summary>
        PISOS_AC = 256,
        /// <summary>Acuracicad de Subsuelos.</summary>
        SUBSUELOS_AC = 512,
        /// <summary>Construcciones.</summary>
        CONSTRUCCIONES = 6,
        /// <summary>Propiedad Horizontal.</summary>
        PROPHORIZ = 24,
    }
    /// <summary>Tipo de Levantamiento Predial.</summary>
    public enum TipoLevantamientoPredio
    {
        /// <summary>Ninguno.</summary>
        NINGUNO,
        /// <summary>Base Catastro.</summary>
        [DescriptionAttribute("BASE CATASTRO")]
        CATASTRO, 
        /// <summary>Google Earth.</summary>
        [DescriptionAttribute("GOOGLE EARTH")]
        GOOGLE,
        /// <summary>GPS.</summary>
        [DescriptionAttribute("G.P.S. NAVEGADOR")]
        GPS, 
        /// <summary>Levantamiento Topográfico sin georeferenciar.</summary>
        [DescriptionAttribute("LEVANTAMIENTO TOPOGRAFICO SIMPLE")]
        LEV_TOPOGRAFICO, 
        /// <summary>Levantamiento Topográfico.</summary>
        [DescriptionAttribute("LEV. TOPOGRAFICO GEORREFERENCIADO")]
        LEV_GEOREFERENCIADO, 
        /// <summary>Restitución AeroFotogramétrica.</summary>
        [DescriptionAttribute("RESTITUCIÓN AEROFOTOGRAMÉTRICA")]
        RESTITUCION, 
        /// <summary>Según Planimetría.</summary>
        [DescriptionAttribute("SEGÚN PLANIMETRIA")]
        SEG_PLANIMETRIA
    }

    /// <summary>Lista de servicios disponibles.</summary>
    public enum ListaServicios
    {
        /// <summary>Disp. de red de energía eléctrica.</summary>
        [DescriptionAttribute("Energía Eléctrica")]
        EnergiaElectrica = 1,
        /// <summary>Disponibilidad de red de agua.</summary>
        [DescriptionAttribute("Agua Potable")]
        AguaPotable,
        /// <summary>Disponibilidad de alcantarillado.</summary>
        Alcantarillado,
        /// <summary>Disponibilidad de red telefónica.</summary>
        [DescriptionAttribute("Teléfono")]
        Telefono,
        /// <summary>Disp. de alumbrado público.</summary>
        [DescriptionAttribute("Alumbrado Público")]
        AlumbradoPublico,
        /// <summary>Disp. de gas domiciliario.</summary>
        [DescriptionAttribute("Gas Domiciliario")]
        GasDomiciliario,
        /// <summary>DIsp. de TV Cable.</summary>
        [DescriptionAttribute("TV Cable")]
        TVCable,
        /// <summary>Servicio de acceso a Internet.</summary>
        [DescriptionAttribute("Internet")]
        Internet,
    }

    /// <summary>
    /// Common contract for entities that can be exported. Both JSON methods are expected to agree:
    /// ToJSONString serializes the dictionary from ToJSONDictionary.
    /// </summary>
    public interface IJson
    {
        Dictionary<string, string> ToJSONDictionary();
        string ToJSONString();
        System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument xdoc, string ns);
    }
}
