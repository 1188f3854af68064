/*
 * Represents a drawing layer for one level of one building block. The constructor derives the
 * layer name from the level through CapaDibujo.NombreCapa and the color from GetColorIndexByNivel.
 * AddPiso tags each entity with its plant type and the layer's block number before storing it.
 * Clone, the XML element and the JSON dictionary all carry the level and the block number on top
 * of what the base class provides.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public class CapaPlanta : CapaDibujo
    {
        /// <summary>
        /// These are attribute keys written on entities by SetTipoPlanta and AddPiso.
        /// ATTKEY_NUMEROBLOQUE is also the XML attribute and JSON key for the layer's block number.
        /// </summary>
        public const string ATTKEY_TIPOPLANTA = "TipoPlanta";
        public const string ATTKEY_TIPOPLANTA_2 = "TipoPlanta2";
        public const string ATTKEY_NUMEROBLOQUE = "NumeroBloque";

        private int _nivel;
        private int _nrobloque;
        /// <summary>
        /// Name and color are derived only here, so changing IDNivel later does not rename or
        /// recolor the layer.
        /// </summary>
        public CapaPlanta(int nivel, int nrobloque)
        {
            this._nivel = nivel;
            this._nrobloque = nrobloque;
            string nomcapa = CapaDibujo.NombreCapa(nivel);
            this.LayerName = nomcapa;
            this.ColorIndex = GetColorIndexByNivel(nivel);
        }
        public int IDNivel 
        {
            get { return this._nivel; }
            set { this._nivel = value; }
        }
        public int NumeroBloque
        {
            get { return this._nrobloque; }
            set { this._nrobloque = value; }
        }
        /// <summary>
        /// The entity is tagged in place and then added, so the caller's object keeps the tags. The
        /// block number written is the layer's current NumeroBloque.
        /// </summary>
        public void AddPiso(Geometria.Entidad ent, TipoPlanta tplanta)
        {
            CapaPlanta.SetTipoPlanta(ent, tplanta);
            ent.SetAttribute(ATTKEY_NUMEROBLOQUE, _nrobloque.ToString());
            this.Entidades.Add(ent);
        }

        public double SumarAreaUtil()
        {
            throw new Exception("No implementado aun.");
        }
        /// <summary>
        /// The name and color the constructor derived are overwritten with this layer's current
        /// values, so edits to LayerName or ColorIndex survive the copy.
        /// </summary>
        public override CapaDibujo Clone()
        {
            CapaPlanta capaclon = new CapaPlanta(_nivel, _nrobloque);
            capaclon.Descripcion = Descripcion;
            capaclon.LayerName = LayerName;
            capaclon.Visible = Visible;
            capaclon.ColorIndex = ColorIndex;

            // Cleared before copying so the clone holds exactly one Clone() of each entity of this
            // layer, in the same order.
            capaclon.Entidades.Clear();
            foreach (Geometria.Entidad ent in this.Entidades)
            {
                capaclon.Entidades.Add((Geometria.Entidad)ent.Clone());
            }
            return capaclon;
        }
        /// <summary>
        /// Extends the base element with TipoCapa set to "CapaPlanta", plus the level and the block
        /// number.
        /// </summary>
        public override XmlElement ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement subelem = base.ToXmlNode(xdoc, ns);
            subelem.SetAttribute("TipoCapa", "CapaPlanta");
            subelem.SetAttribute("Nivel", this._nivel.ToString());
            subelem.SetAttribute(ATTKEY_NUMEROBLOQUE, this._nrobloque.ToString());
            return subelem;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the base dictionary already holds a "Nivel"
        /// or "NumeroBloque" key.
        /// </summary>
        public override Dictionary<string, string> ToJSONDictionary()
        {
            var sbd = base.ToJSONDictionary();
            sbd.Add("Nivel", this._nivel.ToString());
            sbd.Add(ATTKEY_NUMEROBLOQUE, this._nrobloque.ToString());
            return sbd;
        }
        
        public override string ToJSONString()
        {
            return Util2.DictToJson(this.ToJSONDictionary());
        }

        /// <summary>
        /// Levels 1 to 998 get 20 and levels -998 to -1 get 30. Level 0, or any level at or beyond
        /// 999 or -999, gets 256.
        /// </summary>
        public static int GetColorIndexByNivel(int nivel) 
        {
            if (nivel > 0 && nivel < 999)
                return 20;
            else if (nivel < 0 && nivel > -999)
                return 30;
            else
                return 256; 
        }

        /// <summary>
        /// Stores the enum's integer value under TipoPlanta. For Balcon, AVLosa and
        /// TerrazaCubierta, that value moves to TipoPlanta2 and TipoPlanta gets 3. For Carport and
        /// Parrillero, TipoPlanta2 gets the value and TipoPlanta gets 0.
        /// </summary>
        public static void SetTipoPlanta(Geometria.Entidad ent, TipoPlanta tplanta)
        {
            int r = (int)tplanta;
            int c = -1;
            switch (tplanta)
            { 
                case TipoPlanta.Balcon:
                case TipoPlanta.AVLosa:
                case TipoPlanta.TerrazaCubierta:
                    c = 3;
                    break;
                case TipoPlanta.Carport:
                case TipoPlanta.Parrillero:
                    c = 0;
                    break;
            }
            // c stays -1 for every other plant type, so only the five types listed get the second
            // attribute.
            if (c != -1)
            {
                ent.SetAttribute(ATTKEY_TIPOPLANTA_2, r.ToString());
                ent.SetAttribute(ATTKEY_TIPOPLANTA, c.ToString());
            }
            else
            {
                ent.SetAttribute(ATTKEY_TIPOPLANTA, r.ToString());
            }
        }
        
    }
}
