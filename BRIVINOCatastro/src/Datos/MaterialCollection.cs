/*
 * Holds the material values of one material group per block, on top of ItemsCollection; the
 * group's enum description becomes the table description. GetMateriales fills a table with the
 * rows listed for a group in the ListaMateriales resource, and the two Build methods choose which
 * groups a registration type gets. FindErrors checks that each block column totals 0 or 100. Slice
 * and SumarItems work on clones, and the XML and JSON output use the tag "TablaMateriales" plus
 * the group number, which FromXmlNode needs to rebuild the table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using BRIVINO.Catastro.Properties;

namespace BRIVINO.Catastro.Datos
{
    [Serializable]
    public class MaterialCollection : ItemsCollection, IJson
    {
        /// <summary>
        /// Clone and FromXmlNode rebuild tables from this value, and serialization writes it as an
        /// integer.
        /// </summary>
        protected GrupoMateriales _grupo;

        /// <summary>
        /// The description is derived from the group here; setting Grupo later leaves it unchanged.
        /// </summary>
        public MaterialCollection(GrupoMateriales grupo, int nrobloques)
            : base(nrobloques)
        {
            this._grupo = grupo;
            this._descripcion = Util2.GetEnumDescription(_grupo);
        }
        public MaterialCollection(GrupoMateriales grupo, int nrobloques, string[] items)
            : base(nrobloques, items)
        {
            this._grupo = grupo;
            this._descripcion = Util2.GetEnumDescription(_grupo);
        }
        /// <summary>
        /// Builds a new table for the same group and count, then copyDataTo brings over its rows,
        /// description and attributes, so a description changed through Descripcion is kept.
        /// </summary>
        public MaterialCollection Clone()
        {
            MaterialCollection newmat = 
                new MaterialCollection(this._grupo, this._nroBloques);
            copyDataTo(newmat);
            return newmat;
        }

        /// <summary>
        /// A block passes only if its column sums to exactly 0 or exactly 100. Sums 100, 0, 120 and
        /// 60 give two errors: "B3" for more than 100% and "B4" for not reaching 100%. A call with
        /// only a StringBuilder resolves to this overload rather than the base one.
        /// </summary>
        public int FindErrors(StringBuilder mensajes)
        {
            int cnterr = 0;
            for (int ib = 0; ib < NumeroBloques; ib++)
            {
                decimal suma = this.SumarBloque(ib);
                if (!(suma == decimal.Zero) && !(suma == 100))
                {
                    cnterr++;
                    if (suma > 100)
                    {
                        mensajes.AppendLine("En '" + Util2.GetEnumDescription(this._grupo)
                            + "' el bloque '" + ItemsCollection.GetNombreBloque(ib) + "' tiene mas de 100%.");
                    }
                    else
                    {
                        mensajes.AppendLine("En '" + Util2.GetEnumDescription(this._grupo)
                            + "' el bloque '" + ItemsCollection.GetNombreBloque(ib) + "' no suma el 100%.");
                    }
                }
            }
            return cnterr;
        }

        /// <summary>
        /// Works as the block-table slice does. An invalid index gives null; otherwise the result
        /// is a one-column clone holding column indice_bloque, tagged with its block name and
        /// index.
        /// </summary>
        public override ItemsCollection Slice(int indice_bloque)
        {
            if (indice_bloque < 0 || indice_bloque >= _nroBloques)
                return null;
            MaterialCollection bcol = this.Clone();
            bcol.NumeroBloques = 1;
            for (int irow = 0; irow < this.Count; irow++)
            {
                bcol[irow][0] = this[irow][indice_bloque];
            }
            bcol.SetAttribute("BLOQUE_UNICO_DESCRIPCION", ItemsCollection.GetNombreBloque(indice_bloque));
            bcol.SetAttribute("BLOQUE_UNICO_INDICE", indice_bloque.ToString());
            return bcol;
        }
        /// <summary>
        /// A name that does not match RE_BLOCKNAME gives index -1 and therefore null.
        /// </summary>
        public override ItemsCollection Slice(string bloque)
        {
            int index = ItemsCollection.GetIndiceBloque(bloque);
            return this.Slice(index);
        }

        /// <summary>
        /// Returns a one-column clone in which each row holds the total of its values across all
        /// blocks. For example, a row with 30 and 70 gives 100.
        /// </summary>
        public override ItemsCollection SumarItems()
        {
            MaterialCollection bcol = this.Clone();
            bcol.NumeroBloques = 1;
            foreach (ItemBloques ibb in bcol._items)
                ibb[0] = decimal.Zero;
            for (int irow = 0; irow < this.Count; irow++)
            {
                ItemBloques item = this[irow];
                decimal suma = item.SumarValores();
                bcol[irow][0] = suma;
            }
            return bcol;
        }
        
        /// <summary>
        /// The group is written as its integer value, which FromXmlNode parses back with
        /// int.TryParse.
        /// </summary>
        public override XmlNode ToXmlNode(XmlDocument xdoc, string ns)
        {
            XmlElement subelem = this.makeXmlNode(xdoc, ns, "TablaMateriales", false);
            subelem.SetAttribute("GrupoMateriales", ((int)this._grupo).ToString());
            return subelem;
        }
        public override Dictionary<string, string> ToJSONDictionary()
        {
            var sbd = makeDictionaryJson("TablaMateriales", false);
            // Dictionary.Add throws ArgumentException if makeDictionaryJson already produced a
            // "GrupoMateriales" key.
            sbd.Add("GrupoMateriales", ((int)this._grupo).ToString());
            return sbd;
        }

        public override string ToJSONString()
        {
            return Util2.DictToJson(this.ToJSONDictionary());
        }

        // ================================================
        // PROPIEDADES
        // ================================================
        public GrupoMateriales Grupo
        {
            get { return this._grupo; }
            set { this._grupo = value; }
        }

        // ================================================
        // METODOS ESTATICOS
        // ================================================
        internal static List<ItemBloques> _getMateriales(
                        int nro_boques, GrupoMateriales grupomat)
        {
            // Resource lines are split on newline, trimmed and split on '|'. A line is used when
            // it has at least three fields and its first field equals id_grupo, the group number
            // passed through Util2.FillCeros with width 2. If id_grupo is "03", the line "03|07|X"
            // gives a row described "X" with CODIGO "0307"; shorter lines and other groups are
            // skipped.
            string id_grupo = Util2.FillCeros((int)grupomat, 2);

            List<ItemBloques> imats = new List<ItemBloques>();

            string[] materiales = Resources.ListaMateriales.Split("\n".ToCharArray());
            foreach(string mat in materiales)
            {
                string[] fds = mat.Trim().Split("|".ToCharArray());
                if (fds.Length >= 3)
                {
                    if (fds[0] == id_grupo)
                    {
                        string cod = fds[0] + fds[1];
                        string des = fds[2];
                        ItemBloques ib = new ItemBloques(des, nro_boques);
                        ib.Grupo = grupomat;
                        ib.SetAttribute("CODIGO", cod);

                        imats.Add(ib);
                    }
                }
            }
            return imats;
        }

        /// <summary>
        /// Rows go straight into _items rather than through AddItem, since _getMateriales already
        /// built them with numerobloques. A group with no matching lines yields an empty table.
        /// </summary>
        public static MaterialCollection GetMateriales(int numerobloques, GrupoMateriales grupomat)
        {
            MaterialCollection mcol = new MaterialCollection(grupomat, numerobloques);
            List<ItemBloques> imats = _getMateriales(numerobloques, grupomat);

            mcol._items.Clear();
            foreach (ItemBloques ib in imats)
            {
                mcol._items.Add(ib);
            }
            return mcol;
        }

        /// <summary>
        /// PropiedadUnifamiliar and MatrizPH both get ESTRUCTURA, MUROS and CUBIERTA tables, in
        /// that order. Any other registration type gets an empty list.
        /// </summary>
        public static List<MaterialCollection> BuildMaterialesObraGruesa(
            TipoRegistroPredio tipo_registro, int numero_bloques)
        {
            List<MaterialCollection> mcols = new List<MaterialCollection>();
            switch (tipo_registro)
            {
                case TipoRegistroPredio.PropiedadUnifamiliar:
                    mcols.Clear();
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.ESTRUCTURA));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.MUROS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.CUBIERTA));
                    break;
                case TipoRegistroPredio.MatrizPH:
                    mcols.Clear();
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.ESTRUCTURA));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.MUROS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.CUBIERTA));
                    break;
                default:
                    mcols.Clear();
                    break;
            }
            return mcols;
        }

        /// <summary>
        /// PropiedadUnifamiliar gets six groups and MatrizPH gets only FACHADAS.
        /// PropiedadHorizontal gets the same groups as PropiedadUnifamiliar except FACHADAS. Other
        /// types get an empty list.
        /// </summary>
        public static List<MaterialCollection> BuildMaterialesAcabados(
            TipoRegistroPredio tipo_registro, int numero_bloques)
        {
            List<MaterialCollection> mcols = new List<MaterialCollection>();
            switch (tipo_registro)
            {
                case TipoRegistroPredio.PropiedadUnifamiliar:
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.PISOS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.CIELOS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.MUROS_INTERIORES));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.FACHADAS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.PUERTAS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.VENTANAS));
                    break;
                case TipoRegistroPredio.MatrizPH:
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.FACHADAS));
                    break;
                case TipoRegistroPredio.PropiedadHorizontal:
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.PISOS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.CIELOS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.MUROS_INTERIORES));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.PUERTAS));
                    mcols.Add(MaterialCollection.GetMateriales(numero_bloques, GrupoMateriales.VENTANAS));
                    break;
                default:
                    mcols.Clear();
                    break;
            }
            return mcols;
        }

        // ================================================
        // METODOS ESTATICOS
        // ================================================
        public static MaterialCollection FromXmlNode(XmlNode node)
        {
            // Returns null unless the node is a "TablaMateriales" element with a non-empty
            // GrupoMateriales attribute that parses as an integer. The integer is cast directly to
            // GrupoMateriales.
            MaterialCollection mcol = null;
            XmlElement elem = node as XmlElement;

            if (elem != null && elem.LocalName == "TablaMateriales"
                && elem.GetAttribute("GrupoMateriales") != String.Empty)
            {
                GrupoMateriales grupo;
                int gint;
                if (int.TryParse(elem.GetAttribute("GrupoMateriales"), out gint))
                    grupo = (GrupoMateriales)gint;
                else
                    return mcol;

                List<ItemBloques> items = new List<ItemBloques>();
                string sdes = null;
                Dictionary<string, string> atts = null;
                foreach (XmlNode xchild in elem.ChildNodes)
                {
                    XmlElement elemchild = xchild as XmlElement;
                    if (elemchild != null)
                    {
                        switch(elemchild.LocalName)
                        {
                            case "Descripcion":
                                sdes = Util2.GetTextValue(elemchild);
                                break;
                            case "Items":
                                foreach (XmlNode xitm in elemchild.ChildNodes)
                                {
                                    ItemBloques item = ItemBloques.FromXmlNode(xitm);
                                    if (item != null)
                                        items.Add(item);
                                }
                                break;
                            case "Parametros":
                                atts = Util2.GetAttsFromXmlNode(elemchild);
                                break;
                        }

                    }
                }

                // The block count is the largest item count, replaced by a NumeroBloques attribute
                // that Util2.GetEntero accepts. AddItem then assigns that count to every item.
                int n = 0;
                foreach(ItemBloques ib in items)
                    n = Math.Max(n, ib.NumeroBloques);
                int nb2;
                if (Util2.GetEntero( elem.GetAttribute("NumeroBloques"), out nb2))
                    n = nb2;

                // The constructor takes the table description from the group.
                mcol = new MaterialCollection(grupo, n);
                foreach (ItemBloques ib in items)
                    mcol.AddItem(ib);
                // The Parametros map, when present, replaces the empty map made by the
                // constructor.
                if (atts != null) mcol._atts = atts;
            }
            return mcol;
        }
    }
}
