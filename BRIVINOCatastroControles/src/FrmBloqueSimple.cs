/*
 * Shows and edits the data of one block (a column) of a PredioCatastro in a dialog.
 * SetDatosConstruccion must be called first: it keeps references to the predio's collections,
 * slices the chosen block out of each one, and fills the grid controls with it. The material grids
 * are built at run time and stacked in the two scrolling panels, while the use, destination,
 * depreciation and physical-state grids are sized to share the right-hand panel. GuardarDatos
 * copies grid column 0 back into the chosen block of the predio, and validarDatos checks the
 * entered values and only reports the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;
using RenlaRio;

namespace BRIVINO.Catastro.Controles
{
    public partial class FrmBloqueSimple : Form
    {
        /// <summary>
        /// Predio passed to SetDatosConstruccion; SetSuperficies reads its final block table.
        /// </summary>
        private PredioCatastro _predio;
        /// <summary>
        /// Lists of material groups taken from the predio; one grid is built per group that yields
        /// a slice.
        /// </summary>
        private List<MaterialCollection> _obraGruesa,
            _acabados;
        /// <summary>
        /// Collections taken from the predio. _nivelBaseBloque may instead be a default table built
        /// for the block count.
        /// </summary>
        private BloqueCollection _usos,
            _destinos,
            _depreciacion,
            _estadofisico,
            _nivelBaseBloque;
        private bool _soloLectura = false;
        /// <summary>
        /// Block (column) index being edited. It stays -1 until SetDatosConstruccion runs, and
        /// GuardarDatos writes into this column.
        /// </summary>
        private int _bloindex = -1;

        /// <summary>
        /// Format for the computed surface totals; for example 1234.5 shows as "1,234.50", with
        /// separators taken from the current culture.
        /// </summary>
        public string FormatoNro = "#,##0.00";

        public FrmBloqueSimple()
        {
            InitializeComponent();
        }

        private void FrmBloqueSimple_Load(object sender, EventArgs e)
        {
        }

        #region PROPIEDADES
        /// <summary>
        /// Setting this applies the flag at once to the controls that already exist, through
        /// updateControls. Material grids added later by SetDatosConstruccion are not touched by
        /// the setter, so set this after loading the data.
        /// </summary>
        public bool SoloLectura
        {
            set
            {
                _soloLectura = value;
                updateControls();
            }
            get
            {
                return _soloLectura;
            }
        }

        // INDICE DEL BLOQUE
        public int IndiceBloque
        {
            get { return _bloindex; }
        }

        /// <summary>
        /// Display name of the current block, looked up from _bloindex. It is used in the window
        /// title, the surface column header and the validation message caption.
        /// </summary>
        public string Bloque
        {
            get {
                return ItemsCollection.GetNombreBloque(_bloindex);
            }
        }
        #endregion

        #region METODOS

        /// <summary>
        /// _bloindex must be assigned before the title line, because Bloque reads it. Layout is
        /// suspended while the material grids are created and the panels are resized.
        /// </summary>
        public void SetDatosConstruccion(PredioCatastro predio, int indice_bloque)
        {
            _bloindex = indice_bloque;
            _predio = predio;
            _obraGruesa = predio.ObraGruesa;
            _acabados = predio.Acabados;
            _usos = predio.Usos;
            _destinos = predio.Destinos;
            _depreciacion = predio.Depreciacion;
            _estadofisico = predio.EstadoFisico;
            
            // A predio without base levels gets a generated table sized to NumeroBloques, so the
            // levels grid always has data to show.
            if (predio.NivelBaseBloques != null)
            {
                _nivelBaseBloque = predio.NivelBaseBloques;
            }
            else
            {
                _nivelBaseBloque = BloqueCollection.BuildNivelesBase(predio.NumeroBloques);
            }

            this.SuspendLayout();
            this.Text = "DATOS BLOQUE EDIFICADO \"" + Bloque + "\"";
            
            // MATERIALES OBRA GRUESA
            if (_obraGruesa != null && _obraGruesa.Count > 0)
            {
                // Each group becomes one grid under the previous ones, starting 2 px from the top
                // of the obra gruesa panel.
                foreach (MaterialCollection mc in _obraGruesa)
                {
                    AddMatCollection(mc, indice_bloque, 2, pnlObraGruesa);
                }
            }
            // MATERIALES DE ACABADOS
            if (_acabados != null && _acabados.Count > 0)
            {
                foreach (MaterialCollection mc in _acabados)
                {
                    // Acabados grids start at y = 6 in their own panel rather than 2.
                    AddMatCollection(mc, indice_bloque, 6, pnlAcababos);
                }
            }

            // USOS Y DESTINOS
            ctlEstadoFisico1.Width = pnlUDDEF.Width - 4;
            // The physical-state grid is sized to its header plus four rows and pinned to the
            // bottom of the panel. Example: panel height 484 and grid height 100 place it at y =
            // 382.
            ctlEstadoFisico1.Height = ctlEstadoFisico1.GetDGVColumnHeight()+
                ctlEstadoFisico1.GetDGVRowHeight() * 4;
            ctlEstadoFisico1.Location = new Point(2, pnlUDDEF.Height - (ctlEstadoFisico1.Height + 2));

            ctlDepreciacion1.Width = pnlUDDEF.Width - 4;
            ctlDepreciacion1.Height = ctlDepreciacion1.GetDGVColumnHeight()+
                ctlDepreciacion1.GetDGVRowHeight() * 3;
            // Depreciation (header plus three rows) sits 2 px above it. With a height of 80 in the
            // example it goes to y = 300, so yinit = 150.
            ctlDepreciacion1.Location = new Point(2, ctlEstadoFisico1.Location.Y - (ctlDepreciacion1.Height + 2));
            int yinit = ctlDepreciacion1.Location.Y / 2;

            ctlDestino.Width = pnlUDDEF.Width - 4;
            // The remaining top space is split in two. Destination starts at yinit and use starts
            // at 2, each yinit - 4 tall (146 in the example).
            ctlDestino.Height = yinit - 4;
            ctlDestino.Location = new Point(2, yinit);

            ctlUso.Width = pnlUDDEF.Width - 4;
            ctlUso.Height = yinit  - 4;
            ctlUso.Location = new Point(2, 2);

            // Uses must be loaded before SetSuperficies, because it reads the current ctlUso
            // values to compute the useful surface.
            SetUsosDestinos(_usos, ctlUso, indice_bloque);
            SetUsosDestinos(_destinos, ctlDestino, indice_bloque);
            SetDepreciacion(_depreciacion, indice_bloque);
            SetEstadoFisico(_estadofisico, indice_bloque);

            // SUPERFICIES
            BloqueCollection sup_bloques = _predio.GetTablaBloquesFinal();
            // When the predio gives no final block table, the surface grid and the totals stay
            // empty.
            if (sup_bloques != null)
                SetSuperficies(sup_bloques, indice_bloque);

            linkLabel1.Enabled = !_soloLectura;

            // This overrides the read-only state that SetSuperficies forces on the surface grid,
            // so that it follows the form's flag.
            ctlBloqueSuperficies1.SoloLectura = _soloLectura;
            // NIVELES BASE
            SetNivelBaseBloques(_nivelBaseBloque, indice_bloque);
            ctlBloqueNiveles.SoloLectura = _soloLectura;

            this.ResumeLayout();
        }


        /// <summary>
        /// Adds the height of every child already in the container, plus the separator, to the
        /// start value. Child positions are ignored. Example: start 2, children of 100 and 60,
        /// separator 2 → 2 + 102 + 62 = 166.
        /// </summary>
        private int getNextYPosition(Control contenededor, int yinicial, int separador)
        {
            int resp = yinicial;
            foreach (Control cntrl in contenededor.Controls)
            {
                resp = resp + cntrl.Height + separador;
            }
            return resp;
        }

        private void setColumnLabel(DataGridView dgv , string colheader, string sufijo)
        {
            // A null header is treated as empty. A non-empty header gets the suffix, for example
            // "Bloque A" + "%" → "Bloque A%". An empty header stays empty and never shows a lone
            // suffix.
            string newcolheader = colheader ?? string.Empty;
            newcolheader = newcolheader != string.Empty ? newcolheader + (sufijo ?? string.Empty) : newcolheader;
            // Writes to column index 1, so the grid must already have at least two columns.
            dgv.Columns[1].HeaderText = newcolheader;
        }

        /// <summary>
        /// Adds a read-only, centred title below the container's existing children. Its width
        /// leaves room for a vertical scroll bar.
        /// </summary>
        private void AddTitleBox(string titulo, Control container, int init_y)
        {
            int next_y = getNextYPosition(container, init_y, 2);
            Point pt = new Point(2, next_y);
            TextBox tb_large = new TextBox();
            tb_large.ReadOnly = true;
            tb_large.Location = pt;
            tb_large.Text = titulo;
            tb_large.BorderStyle = BorderStyle.FixedSingle;
            tb_large.Width = container.Width - (SystemInformation.VerticalScrollBarWidth + 4);
            tb_large.TextAlign = HorizontalAlignment.Center;
            container.Controls.Add(tb_large);
        }

        private void AddMatCollection(MaterialCollection matcoll, int nro_bloque, int init_y, Control panelcont)
        {
            int next_y = getNextYPosition(panelcont, init_y, 2);
            Point pt = new Point(2, next_y);

            // A group whose slice for this block is not a MaterialCollection gets no grid and adds
            // no height.
            MaterialCollection primera_columna = matcoll.Slice(nro_bloque) as MaterialCollection;
            if (primera_columna == null) return;
            CtlBloqueDatos ctlb = new CtlBloqueDatos();
            // The grid's DescBloque is later matched against the collection Descripcion by
            // buscarCtlMaterial when saving.
            ctlb.DescBloque = Utility.GetEnumDescription(primera_columna.Grupo);
            ctlb.SetItemsCollection(primera_columna);
            setColumnLabel(ctlb.dgvBloque, primera_columna.GetAttribute("BLOQUE_UNICO_DESCRIPCION"), ctlb.Sufijo);
            ctlb.Location = pt;
            // The grid is made tall enough for all its rows plus the header. Scrolling is then
            // done by the panel, not by the grid. Example: header 20, five rows of 22 → 130.
            ctlb.Height = ctlb.GetDGVColumnHeight() + primera_columna.Count * ctlb.GetDGVRowHeight();
            // The width leaves room for the panel's vertical scroll bar.
            ctlb.Width = panelcont.Width - (SystemInformation.VerticalScrollBarWidth + 4);
            ctlb.BorderStyle = BorderStyle.None;
            panelcont.Controls.Add(ctlb);

        }

        private void SetUsosDestinos(BloqueCollection blocol, CtlDestinoUso ctl, int nro_bloque)
        {
            BloqueCollection primera_columna = blocol.Slice(nro_bloque) as BloqueCollection;
            // The leading spaces are only for display. validarDatos trims them before using the
            // description in messages.
            ctl.DescBloque = "         " + blocol.Descripcion;
            ctl.SetItemsCollection(primera_columna);
            setColumnLabel(ctl.dgvBloque, primera_columna.GetAttribute("BLOQUE_UNICO_DESCRIPCION"), ctl.Sufijo);
            
        }

        private void SetDepreciacion(BloqueCollection blodepre, int nro_bloque)
        {
            BloqueCollection primera_columna = blodepre.Slice(nro_bloque) as BloqueCollection;
            // The designer sets the suffix to "%"; clearing it keeps the column header free of a
            // suffix.
            this.ctlDepreciacion1.Sufijo = "";
            this.ctlDepreciacion1.DescBloque = blodepre.Descripcion;
            this.ctlDepreciacion1.SetItemsCollection(primera_columna);
            setColumnLabel(ctlDepreciacion1.dgvBloque, primera_columna.GetAttribute("BLOQUE_UNICO_DESCRIPCION"), ctlDepreciacion1.Sufijo);
        }
        private void SetEstadoFisico(BloqueCollection bloedofisico, int nro_bloque)
        {
            BloqueCollection primera_columna = bloedofisico.Slice(nro_bloque) as BloqueCollection;
            this.ctlEstadoFisico1.Sufijo = "";
            this.ctlEstadoFisico1.DescBloque = bloedofisico.Descripcion;
            this.ctlEstadoFisico1.SetItemsCollection(primera_columna);
            setColumnLabel(ctlEstadoFisico1.dgvBloque, primera_columna.GetAttribute("BLOQUE_UNICO_DESCRIPCION"), ctlEstadoFisico1.Sufijo);
        }

        private void SetNivelBaseBloques(BloqueCollection blonivelbase, int nro_bloque)
        {
            BloqueCollection primera_columna = blonivelbase.Slice(nro_bloque) as BloqueCollection;
            this.ctlBloqueNiveles.Sufijo = "";
            this.ctlBloqueNiveles.DescBloque = blonivelbase.Descripcion;
            // The range is set to -100..100 and zeros are shown, so that negative and zero levels
            // can be entered and seen. These settings are made before SetItemsCollection loads the
            // values.
            this.ctlBloqueNiveles.FormatoNro = "0.00"; //propiedad necesaria para admitir decimales
            this.ctlBloqueNiveles.MaximumValue = 100;
            this.ctlBloqueNiveles.MinimumValue = -100;
            this.ctlBloqueNiveles.ShowZeroValues = true;
            this.ctlBloqueNiveles.SetItemsCollection(primera_columna);
            setColumnLabel(ctlBloqueNiveles.dgvBloque, primera_columna.GetAttribute("BLOQUE_UNICO_DESCRIPCION"), ctlBloqueNiveles.Sufijo);
        }

        private void SetSuperficies(BloqueCollection bloareas, int nro_bloque)
        {
            // The surface grid is always filled read-only here. SetDatosConstruccion later applies
            // the form's flag to it.
            BloqueCollection firstcol = bloareas.Slice(nro_bloque) as BloqueCollection;
            this.ctlBloqueSuperficies1.DescBloque = bloareas.Descripcion;
            this.ctlBloqueSuperficies1.SoloLectura = true;
            this.ctlBloqueSuperficies1.SetItemsCollection(firstcol);
            // Column "B1" is renamed to the current block's name.
            ctlBloqueSuperficies1.dgvBloque.Columns["B1"].HeaderText = Bloque;

            // The use percentages are read from the grid into a one-block temporary table, so the
            // calculation uses what is on screen.
            BloqueCollection tablausos = new BloqueCollection("usos_temp", 1);
            ctlUso.SaveToItemsCollection(tablausos, true);

            BloqueCollection bc = PredioCatastro.CalcularSupUtilConstruida(firstcol, tablausos);
            if (bc != null)
            {
                // The result rows are, in order, the total, terrace+balcony, carport+grill and
                // useful built surface. Each row is summed and formatted. A null result leaves the
                // boxes unchanged.
                txtSupTotal.Text = bc[0].SumarValores().ToString(FormatoNro);
                txtSupTerraza.Text = bc[1].SumarValores().ToString(FormatoNro);
                txtSupCarport.Text = bc[2].SumarValores().ToString(FormatoNro);
                txtSupEdifUtil.Text = bc[3].SumarValores().ToString(FormatoNro);
            }
        }

        /// <summary>
        /// Repeats the SetSuperficies calculation with the surfaces and uses currently typed in the
        /// grids, not the ones stored in the predio.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BloqueCollection bloareas = new BloqueCollection("sup_temp", 1);
            ctlBloqueSuperficies1.SaveToItemsCollection(bloareas, true);
            BloqueCollection tablausos = new BloqueCollection("usos_temp", 1);
            ctlUso.SaveToItemsCollection(tablausos, true);

            BloqueCollection bc = PredioCatastro.CalcularSupUtilConstruida(bloareas, tablausos);
            if (bc != null)
            {
                txtSupTotal.Text = bc[0].SumarValores().ToString(FormatoNro);
                txtSupTerraza.Text = bc[1].SumarValores().ToString(FormatoNro);
                txtSupCarport.Text = bc[2].SumarValores().ToString(FormatoNro);
                txtSupEdifUtil.Text = bc[3].SumarValores().ToString(FormatoNro);
            }
        }

        /// <summary>
        /// Returns the first CtlBloqueDatos in the panel whose DescBloque equals the text, or null
        /// if there is none.
        /// </summary>
        private CtlBloqueDatos buscarCtlMaterial(string descrip, Control panel)
        {
            foreach (Control ctl in panel.Controls)
            {
                CtlBloqueDatos ctlbmat = ctl as CtlBloqueDatos;
                if (ctlbmat != null && ctlbmat.DescBloque == descrip)
                    return ctlbmat;
            }
            return null;
        }

        /// <summary>
        /// Requires a previous SetDatosConstruccion, so that _bloindex and the grids exist. Values
        /// are written into column _bloindex of the given predio.
        /// </summary>
        public void GuardarDatos(PredioCatastro predio)
        {
            // MATERIALES OBRA GRUESA
            foreach (MaterialCollection mc in predio.ObraGruesa)
            {
                // A group with no matching grid keeps its stored values. For a match, row i of the
                // grid's column 0 goes to row i of the block column.
                CtlBloqueDatos ctl = buscarCtlMaterial(mc.Descripcion, pnlObraGruesa);
                if (ctl != null)
                {
                    for (int i = 0; i < ctl.Count; i++)
                        mc[i][_bloindex] = ctl.GetValueAsNumber(i, 0);
                }
            }
            // MATERIALES DE ACABADOS
            foreach (MaterialCollection mc in predio.Acabados)
            {
                CtlBloqueDatos ctl = buscarCtlMaterial(mc.Descripcion, pnlAcababos);
                if (ctl != null)
                {
                    for (int i = 0; i < ctl.Count; i++)
                        mc[i][_bloindex] = ctl.GetValueAsNumber(i, 0);
                }
            }

            // This one-block temporary table is reused for uses, destinations and levels. Each
            // time, it is read with ValoresBloque(0) right after being saved.
            BloqueCollection colbloque = new BloqueCollection("", 1);
            ctlUso.SaveToItemsCollection(colbloque, true);
            var valoresBloque = colbloque.ValoresBloque(0);
            // The block column is cleared before the new values are applied.
            predio.Usos.ResetBloque(_bloindex);
            predio.Usos.ActualizarBloque(_bloindex, valoresBloque, true);

            ctlDestino.SaveToItemsCollection(colbloque, true);
            valoresBloque = colbloque.ValoresBloque(0);
            predio.Destinos.ResetBloque(_bloindex);
            predio.Destinos.ActualizarBloque(_bloindex, valoresBloque, true);

            // Depreciation rows are copied by position, so the grid rows and the predio rows must
            // be in the same order.
            for (int i = 0; i < ctlDepreciacion1.Count; i++)
            {
                predio.Depreciacion[i][_bloindex] = ctlDepreciacion1.GetValueAsNumber(i, 0);
            }

            for (int i = 0; i < ctlEstadoFisico1.Count; i++)
            {
                // A row is stored as 1 when its cell holds the marker symbol, and as 0 otherwise.
                predio.EstadoFisico[i][_bloindex] = ctlEstadoFisico1.GetValue(i, 0) == ctlEstadoFisico1.Simbolo ? 1 : 0;
            }

            // A record without base levels (PropiedadHorizontal) was shown a default table and
            // keeps none.
            if (predio.NivelBaseBloques == null) return;
            // Saves the levels grid into the predio's own base-level table.
            ctlBloqueNiveles.SaveToItemsCollection(colbloque, true);
            valoresBloque = colbloque.ValoresBloque(0);
            predio.NivelBaseBloques.ResetBloque(_bloindex);
            predio.NivelBaseBloques.ActualizarBloque(_bloindex, valoresBloque, true);
        }

        /// <summary>
        /// Collects every problem found into one message and a count. The results are only shown:
        /// nothing here stops the dialog from closing with Aceptar.
        /// </summary>
        private void validarDatos()
        {
            // MATERIALES OBRA GRUESA
            int errCount = 0;
            StringBuilder sb = new StringBuilder();
            foreach (Control ctlm in this.pnlObraGruesa.Controls)
            {
                CtlBloqueDatos ctl = ctlm as CtlBloqueDatos;
                if (ctl == null) continue;
                // A material sum of 0 is accepted as "not filled"; only exactly 100 passes when
                // values are present. Example: 60 + 30 = 90 gives the "menor" message.
                double suma = ctl.SumarBloque(0);
                if (suma > 0 && suma < 100)
                {
                    sb.AppendLine("En '" + ctl.DescBloque + "' la suma es menor al 100%. (" + suma.ToString()+ "%).");
                    errCount++;
                }
                    
                if (suma > 100)
                {
                    sb.AppendLine("En '" + ctl.DescBloque + "' la suma es mayor al 100% (" + suma.ToString() + "%).");
                    errCount++;
                }
            }

            CtlDestinoUso[] arrctl = new CtlDestinoUso[] { ctlUso, ctlDestino };
            foreach (CtlDestinoUso ctl in arrctl)
            {
                double suma = ctl.SumarBloque(0);
                // Uses and destinations, unlike materials, must be filled. A sum of 0 is an error,
                // and only exactly 100 passes.
                if(suma == 0)
                {
                    sb.AppendLine("En '" + ctl.DescBloque.Trim() + "' no se ha especificiado el porcentaje.");
                    errCount++;
                }
                else
                {
                    if(suma < 100)
                    {
                        sb.AppendLine("En '" + ctl.DescBloque.Trim() + "' el porcentaje debe sumar 100% (" + suma.ToString() + "%).");
                        errCount++;
                    }
                    else if(suma > 100)
                    {
                        sb.AppendLine("En '" + ctl.DescBloque.Trim() + "' el porcentaje es mayor al 100% (" + suma.ToString() + "%).");
                        errCount++;
                    }
                }
            }

            DateTime now = DateTime.Now;
            // The depreciation rows are read by position: 0 is the construction year, 1 the
            // refurbishment/extension year, and 2 its percentage.
            decimal validyear = ctlDepreciacion1.GetValueAsNumber(0, 0),
                refrshyear = ctlDepreciacion1.GetValueAsNumber(1, 0),
                porcRefrsh = ctlDepreciacion1.GetValueAsNumber(2, 0);
            
            //
            // VALIDAR FECHA DE CONSTRUCCION
            //
            if (!(validyear > 1492 && validyear <= now.Year))
            {
                sb.AppendLine("En '" + ctlDepreciacion1.DescBloque + "' el año de construcción no es valido.");
                errCount++;
            }
            
            
            // A refurbishment year of 0 means none, so the year and percentage checks are skipped.
            if (refrshyear > 0)
            {
                //
                // VALIDAR AMPLIACION / REFACCION
                //
                if (!(refrshyear >= validyear && refrshyear >= 1492 && refrshyear <= now.Year))
                {
                    sb.AppendLine("En '" + ctlDepreciacion1.DescBloque + "' el año de refacción/ampliación no es valido.");
                    errCount++;
                }

                //
                // PORCENTAJE REFACCION
                //
                if (porcRefrsh == 0)
                {
                    sb.AppendLine("En '" + ctlDepreciacion1.DescBloque + "' no se ha especificado el porcentaje de ampliacion/refacción.");
                    errCount++;
                }
                // Example: built 1990, refurbished 2005 at 95% gives this error. The same values
                // at 50% pass.
                if (porcRefrsh >= 90)
                {
                    sb.AppendLine("En '" + ctlDepreciacion1.DescBloque + "' el porcentaje de refacción/ampliación es " +
                        "mayor al 90%, deberia considerarse como nuevo.");
                    errCount++;
                }
            }

            //
            // ESTADO FISICO
            //
            int seleccionados = 0;
            // Counts the rows marked with the symbol; exactly one is required.
            for (int i = 0; i < ctlEstadoFisico1.Count; i++)
            {
                seleccionados += (ctlEstadoFisico1.GetValue(i, 0) == ctlEstadoFisico1.Simbolo ? 1 : 0);
            }
            if (seleccionados == 0)
            {
                //
                // NO SE HA SELECCIONADO NINGUNO
                //
                sb.AppendLine("En '" + ctlEstadoFisico1.DescBloque + "' no se ha espcificado el estado físico del Bloque.");
                errCount++;
            }
            if (seleccionados > 1)
            {
                //
                // SELECCIONARON MAS DE UNO
                //
                sb.AppendLine("En '" + ctlEstadoFisico1.DescBloque + "' solo es posible un valor para el estado físico del Bloque.");
                errCount++;
            }

            // Errors are listed in FrmErrores in info mode; otherwise a confirmation names the
            // block.
            if (errCount > 0)
            {
                FrmErrores frmError = new FrmErrores();
                frmError.SetErrores(sb, errCount);
                frmError.ModoInfo = true;
                frmError.ShowDialog();
            }
            else
            {
                MessageBox.Show("OK!\r\nNO SE DETECTARON ERRORES.", "Validar datos '" + Bloque + "'",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        private void btnValidar_Click(object sender, EventArgs e)
        {
            validarDatos();
        }

        /// <summary>
        /// Applies _soloLectura to the material grids in the obra gruesa panel and to the fixed
        /// grids, the Calcular link and the Aceptar button.
        /// </summary>
        private void updateControls()
        {
            foreach (Control cntrl in this.pnlObraGruesa.Controls)
            {
                if (cntrl is CtlBloqueDatos)
                {
                    (cntrl as CtlBloqueDatos).SoloLectura = _soloLectura;
                }
            }
            ctlUso.SoloLectura = _soloLectura;
            ctlDestino.SoloLectura = _soloLectura;
            ctlDepreciacion1.SoloLectura = _soloLectura;
            ctlEstadoFisico1.SoloLectura = _soloLectura;
            ctlBloqueSuperficies1.SoloLectura = _soloLectura;
            linkLabel1.Enabled = !_soloLectura;
            this.btnAceptar.Enabled = !_soloLectura;
        }

        private void txtNivelBase_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects any key that is neither a control key nor a digit, so letters, signs and
            // separators are not typed into a control wired to this handler.
            if(!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
