/*
 * Gathers the settings and contact data used to start a property survey record: register type,
 * block, floor and basement counts, the horizontal-property mode, surface-editing and proration
 * modes, and text fields for the professional, applicant, survey and supervisor. Its static
 * methods copy values between an InitParams and a PredioCatastro, whose named attributes store
 * most fields as strings, or from a plain string dictionary. UpdateInitParamsFromPredio reads the
 * predio, and UpdatePredioWithInitParams writes a subset back.
 */
using System;
using System.Collections.Generic;

namespace BRIVINO.Catastro.Datos
{
    public sealed class InitParams
    {
        public TipoRegistroPredio TipoRegistro;
        public int NumeroBloques;
        public int NumeroPisos;
        public int NumeroSotanos;
        public TipoModoPH ModoPH;
        /// <summary>
        /// These defaults apply to a fresh instance until UpdateInitParamsFromPredio copies the
        /// predio's values over them.
        /// </summary>
        public ModoEdicionSupBloques EditarSupBloques = ModoEdicionSupBloques.Automatico;
        public ModoProrrateoMPH Prorrateo = ModoProrrateoMPH.Normal;
        public string ProfesionalResponsable;
        public string NroRegistroProfesional;
        public DateTime FechaDeRegistro;
        public string Telefono;
        public string EMail;
        public string Solicitante;
        public string NumeroSitram;
        public string IdLevantamiento;
        public string Supervisor;

        /// <summary>
        /// Copies from predio into an existing iniparams. The two counts change only when their
        /// attribute parses as an int, so a missing or non-numeric attribute keeps the previous
        /// value.
        /// </summary>
        public static void UpdateInitParamsFromPredio(InitParams iniparams, PredioCatastro predio)
        {
            iniparams.TipoRegistro = predio.TipoRegistro;
            iniparams.NumeroBloques = predio.NumeroBloques;
            int v;
            // int.TryParse returns false for null, so an absent attribute leaves NumeroPisos
            // untouched. The same v is reused for the basement count.
            if (int.TryParse(predio.GetAttribute("NUMERO_PISOS"), out v)) iniparams.NumeroPisos = v;
            if (int.TryParse(predio.GetAttribute("NUMERO_SOTANOS"), out v)) iniparams.NumeroSotanos = v;
            iniparams.ModoPH = predio.ModoPH;
            // The professional name and registration number get no empty-string fallback and can
            // stay null. The later text fields are coalesced to empty.
            iniparams.ProfesionalResponsable = predio.GetAttribute("PROFESIONAL_1");
            iniparams.NroRegistroProfesional = predio.GetAttribute("NUMERO_REGISTRO_1");
            iniparams.FechaDeRegistro = predio.FechaRegistro;
            iniparams.EditarSupBloques = predio.EditarSupBloques;
            iniparams.Telefono = predio.GetAttribute("TELEFONO") ?? string.Empty;
            iniparams.EMail = predio.GetAttribute("E_MAIL") ?? string.Empty;
            iniparams.Solicitante = predio.GetAttribute("NOMBRE_SOLICITANTE") ?? string.Empty;
            iniparams.NumeroSitram = predio.GetAttribute("NUMERO_SITRAM") ?? string.Empty;
            iniparams.IdLevantamiento = predio.GetAttribute("ID_LEVANTAMIENTO") ?? string.Empty;
            iniparams.Supervisor = predio.GetAttribute("NOMBRE_SUPERVISOR") ?? string.Empty;
            iniparams.Prorrateo = predio.Prorrateo;
        }

        /// <summary>
        /// Actualiza los parametros iniciales a partir de un diccionario de parametros
        /// </summary>
        public static void UpdateInitParamsFromDictionary(InitParams iparams, Dictionary<string, string> atts)
        {
            // Only keys present in atts change a field; absent keys keep the current value. A null
            // dictionary throws. Counts, modes and the date are never taken from the dictionary.
            if (atts.ContainsKey("PROFESIONAL_1"))
                iparams.ProfesionalResponsable = atts["PROFESIONAL_1"];
            if (atts.ContainsKey("NUMERO_REGISTRO_1"))
                iparams.NroRegistroProfesional = atts["NUMERO_REGISTRO_1"];
            if (atts.ContainsKey("TELEFONO"))
                iparams.Telefono = atts["TELEFONO"];
            if (atts.ContainsKey("E_MAIL"))
                iparams.EMail = atts["E_MAIL"];
            if (atts.ContainsKey("NOMBRE_SOLICITANTE"))
                iparams.Solicitante = atts["NOMBRE_SOLICITANTE"];
            if (atts.ContainsKey("NUMERO_SITRAM"))
                iparams.NumeroSitram = atts["NUMERO_SITRAM"];
            if (atts.ContainsKey("ID_LEVANTAMIENTO"))
                iparams.IdLevantamiento = atts["ID_LEVANTAMIENTO"];
            if (atts.ContainsKey("NOMBRE_SUPERVISOR"))
                iparams.Supervisor = atts["NOMBRE_SUPERVISOR"];
        }

        /// <summary>
        /// Writes back only the text attributes, the floor and basement counts and the registration
        /// date. The block count, ModoPH, EditarSupBloques and Prorrateo are not copied to the predio.
        /// </summary>
        public static void UpdatePredioWithInitParams(PredioCatastro predio, InitParams initparams)
        {
            predio.SetAttribute("PROFESIONAL_1", initparams.ProfesionalResponsable);
            predio.SetAttribute("NUMERO_REGISTRO_1", initparams.NroRegistroProfesional);
            // Writes under PredioCatastro constants, while UpdateInitParamsFromPredio reads the
            // literal "NUMERO_PISOS" and "NUMERO_SOTANOS". The two must match for the counts to
            // round trip.
            predio.SetAttribute(PredioCatastro.ATTKEY_NUMERO_PISOS, initparams.NumeroPisos.ToString());
            predio.SetAttribute(PredioCatastro.ATTKEY_NUMERO_SOTANOS, initparams.NumeroSotanos.ToString());
            // The date is stored as its tick count, so 1 January 2000 at midnight becomes
            // "630822816000000000".
            predio.SetAttribute("FECHA_REGISTRO", initparams.FechaDeRegistro.Ticks.ToString());
            predio.SetAttribute("TELEFONO", initparams.Telefono);
            predio.SetAttribute("E_MAIL", initparams.EMail);
            predio.SetAttribute("NOMBRE_SOLICITANTE", initparams.Solicitante);
            predio.SetAttribute("NUMERO_SITRAM", initparams.NumeroSitram);
            predio.SetAttribute("ID_LEVANTAMIENTO", initparams.IdLevantamiento);
            predio.SetAttribute("NOMBRE_SUPERVISOR", initparams.Supervisor);
            // The property is also set because UpdateInitParamsFromPredio reads the date from
            // predio.FechaRegistro, not from the attribute.
            predio.FechaRegistro = initparams.FechaDeRegistro;
        }

    }
}
