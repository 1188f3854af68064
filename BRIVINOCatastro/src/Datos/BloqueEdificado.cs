/*
 * Represents one building block with an integer id, a decimal base level and a list of CapaPlanta
 * floor layers. It offers lookups by level id or layer name, a total of the layers' areas, deep
 * copying, and XML and JSON output. FromXmlNode reads back what ToXmlNode writes: the id and base
 * level as attributes and each plant as a child element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public class BloqueEdificado : IJson
    {
        private int _idbloque;        
        /// <summary>
        /// Plantas can be replaced through its setter. Every method here enumerates the list, so a
        /// null value makes them throw NullReferenceException.
        /// </summary>
        private List<CapaPlanta> _plantas;

        /// <summary>
        /// Al agregar campos, no olvidar OptionalFieldAttribute
        /// </summary>
        [OptionalField]
        private decimal _nivelBase;

        #region "Constructor"

        public BloqueEdificado(int idbloque)
        {
            _idbloque = idbloque;
            _plantas = new List<CapaPlanta>();
        }

        #endregion

        #region "Propiedades"

        public int Idbloque
        {
            get { return _idbloque; }
            set { _idbloque = value; }
        }

        public List<CapaPlanta> Plantas
        {
            get { return _plantas; }
            set { _plantas = value; }
        }

        public decimal NivelBase
        {
            get { return _nivelBase; }
            set { _nivelBase = value; }
        }

        #endregion

        #region "Busquedas"

        /// <summary>
        /// Linear scan that returns the first plant whose IDNivel matches, or null when none does.
        /// When levels repeat, only the first match is ever returned.
        /// </summary>
        public CapaPlanta BuscarPorNivel(int idnivel)
        {
            CapaPlanta plt = null;
            foreach (CapaPlanta p in _plantas)
            {
                if (p.IDNivel == idnivel)
                {
                    plt = p;
                    break;
                }
            }
            return plt;
        }

        /// <summary>
        /// Busca en el bloqueEdificado una capa de planta dada.
        /// </summary>
        /// <param name="layname">Nombre del layer de la planta</param>
        /// <returns>La capaplanta en caso de encontrarlo, o null en caso
        /// contrario.</returns>
        public CapaPlanta BuscarPorNombre(string layname)
        {
            CapaPlanta plt = null;
            foreach (CapaPlanta p in _plantas)
            {
                // The string comparison is ordinal and case-sensitive, so "Planta1" does not find
                // "PLANTA1".
                if (p.LayerName == layname)
                {
                    plt = p;
                    break;
                }
            }
            return plt;
        }    

        #endregion

        /// <summary>
        /// Adds SumarSuperficies of every plant. Plants giving 120.5 and 80 yield 200.5, and an
        /// empty list yields 0.
        /// </summary>
        public double SuperficieTotal()
        {
            double s = 0d;

            foreach (CapaPlanta p in _plantas)
            {
                s += p.SumarSuperficies();
            }

            return s;
        }

        public double SumarPlantasUtil()
        {
            throw new Exception("Aun no implementado");
            
        }

        /// <summary>
        /// Copia del objeto
        /// </summary>
        public BloqueEdificado Clone()
        {
            // Each plant is cloned and cast back to CapaPlanta, so the copy shares no plant
            // objects with the original. A null entry in _plantas would throw here.
            BloqueEdificado c = new BloqueEdificado(_idbloque);

            c._plantas.Clear();
            foreach (CapaPlanta p in _plantas)
            {
                CapaPlanta p1 = (CapaPlanta)p.Clone();
                c._plantas.Add(p1);
            }        

            c._nivelBase = _nivelBase;
            
            return c;
        } 

        public XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement root =
                xdoc.CreateElement("BloqueEdificado", ns);

            // IdBloque is written with the current culture's integer format and NivelBase through
            // Util2.NFI. FromXmlNode parses both through Util2.
            root.SetAttribute("IdBloque", _idbloque.ToString());
            root.SetAttribute("NivelBase", _nivelBase.ToString(Util2.NFI));

            foreach (CapaPlanta p in _plantas)
            {
                root.AppendChild(p.ToXmlNode(xdoc, ns));
            }

            return root;
        }

        public Dictionary<string,string> ToJSONDictionary()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("$Name", "BloqueEdificado");
            dic.Add("IdBloque", _idbloque.ToString());
            dic.Add("NivelBase", _nivelBase.ToString(Util2.NFI));
            // JSON nests the plants under "object:Capas", while the XML places them directly under
            // the root with no wrapper element.
            dic.Add("object:Capas", Util2.ArrayIJsonToJsonString(_plantas.ToArray())); ;

            return dic;
        }

        public string ToJSONString()
        {
            return Util2.DictToJson(ToJSONDictionary());
        }

        public static BloqueEdificado FromXmlNode(XmlNode node)
        {
            BloqueEdificado be = null;
            XmlElement xe = node as XmlElement;
            if (xe != null && xe.LocalName == "BloqueEdificado")
            {
                List<CapaPlanta> listaPlt 
                    = new List<CapaPlanta>();

                int idblq;
                // A missing or unparseable attribute falls back to 0, for the id and for the base
                // level alike.
                if (!Util2.GetEntero(xe.GetAttribute("IdBloque"), out idblq))
                    idblq = 0;

                decimal nvlBase;
                if (!Util2.GetDecimal(xe.GetAttribute("NivelBase"), out nvlBase))
                    nvlBase = 0m;

                foreach (XmlNode n in xe.ChildNodes)
                {
                    // Every child node goes through CapaDibujo.FromXmlNode, and only results that
                    // are CapaPlanta are kept. Other layer kinds are dropped from the block.
                    CapaPlanta cplt 
                        = CapaDibujo.FromXmlNode(n) as CapaPlanta;
                    if (cplt != null)
                        listaPlt.Add(cplt);
                }
                be = new BloqueEdificado(idblq);
                be._nivelBase = nvlBase; 
                be._plantas = listaPlt;
            }

            return be;    
        }

        /// <summary>
        /// Runs before serialized fields are assigned. When a stream lacks _nivelBase, as
        /// OptionalField allows, the block ends up with NivelBase 0.
        /// </summary>
        [OnDeserializing()]
        public void SetOptionalFieldDefaults(
            System.Runtime.Serialization.StreamingContext sc)
        {
            _nivelBase = 0.0m;
        }
    }
}
