/*
 * Shows a print preview of a property's map, lets the user adjust print options, and can print the
 * map, save it as a PNG or attach it to the property's photos. SetPredioCatastro clones the
 * property and calls showFormPrint. showFormPrint builds a PrintMapaIXBENOR document, fills the
 * property grid with a PrintMapaOpts object and docks a new PrintPreviewControl in panelImpresion.
 * Edits in the grid and the printer dialog are written into the document, which is then reset and
 * redrawn from page 0. The buttons end the dialog through DialogResult. SetPredioCatastro must run
 * first, because the handlers use _printDoc, _printPrevCtl and printfdrc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using BRIVINO.Catastro.Controles.Imprimir;
using BRIVINO.Catastro.Datos;
using RenlaRio;

namespace BRIVINO.Catastro.Controles
{
    public partial class FrmMapa2 : Form
    {
        /// <summary>
        /// The copy returned by Clone in SetPredioCatastro; the scale setting and the attached plan
        /// photo are written to this copy.
        /// </summary>
        private PredioCatastro _predio;
        private PrintMapaIXBENOR _printDoc;
        private PrintPreviewControl _printPrevCtl;
        /// <summary>
        /// Stays null until the printer dialog is accepted, and is then applied to each document
        /// that showFormPrint builds.
        /// </summary>
        private PrinterSettings _configImpresora = null;

        /// <summary>
        /// The setter replaces only _printDoc, while printfdrc, which the image export reads, keeps
        /// the document that showFormPrint built.
        /// </summary>
        public PrintMapaIXBENOR PaginasFornulario
        {
            get { return this._printDoc; }
            set { this._printDoc = value; }
        }

        /// <summary>
        /// Forwards to the current document, so it needs _printDoc to be set by SetPredioCatastro
        /// with a non-null property.
        /// </summary>
        public string NombreDocumento
        {
            get { return this._printDoc.DocumentName; }
            set { this._printDoc.DocumentName = value; }
        }

        public FrmMapa2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// inicializar variables necesarias para el formulario
        /// </summary>
        /// <param name="predio"></param>
        public void SetPredioCatastro(PredioCatastro predio)
        {
            // Options and photos are changed on this clone; the plan reaches another property only
            // through SavePlanoTo.
            _predio = predio.Clone();
            showFormPrint();
        }

        //muestra la vista preliminar y las opciones de impresión
        private void showFormPrint()
        {
            // Removes the previous preview control before a new one is added, so repeated calls
            // keep at most one preview in the panel.
            this.panelImpresion.Controls.Clear();

            //Configurar vista Preliminar
            if (this._predio == null)
            {
                // With no property the panel stays empty and the grid is blank, and the button
                // handlers have no document to work on.
                _printDoc = null;
                _printPrevCtl = null;
                this.propGridIxbenor.SelectedObject = null;
                return;
            }

            // printfdrc and _printDoc name the same new document here; image export uses
            // printfdrc, while preview and printing use _printDoc.
            printfdrc = new PrintMapaIXBENOR();
            printfdrc.Predio = _predio;
            this._printDoc = printfdrc;
            _printDoc.AccionImprimir = PrintAction.PrintToPreview;
            // Allows six owners per page when the list is null or has more than four entries, and
            // four otherwise: 5 owners gives 6, 3 owners gives 4.
            if (_predio.Propietarios == null || _predio.Propietarios.Count > 4)
            {
                _printDoc.MAX_PROPIETARIOS_PAGINA = 6;
            }
            else
            {
                _printDoc.MAX_PROPIETARIOS_PAGINA = 4;
            }

            //asignar propiedades adicionales
            PrintMapaOpts prntIxbenorOpts = new PrintMapaOpts();
            // The grid shows the stored scale denominator as is: 500 is 1:500.
            prntIxbenorOpts.EscalaMapa = _predio.GetScalaDibujo();

            // Only the options object goes into the grid; propGridIxbenor_PropertyValueChanged
            // copies each change into the document by property name.
            propGridIxbenor.SelectedObject = prntIxbenorOpts;


            this._printPrevCtl = new System.Windows.Forms.PrintPreviewControl();
            this._printPrevCtl.Dock = System.Windows.Forms.DockStyle.Fill;

            this._printPrevCtl.Document = this._printDoc;
            // Applies the settings from an earlier printer dialog to the rebuilt document, so the
            // user's printer choice survives a new SetPredioCatastro.
            this._printDoc.PrinterSettings = _configImpresora;
            // Wheel zoom is hooked up only while the pointer is over the preview and removed on
            // leave, so each enter is paired with exactly one removal.
            this._printPrevCtl.MouseEnter += pprevctl_MouseEnter;
            this._printPrevCtl.MouseLeave += pprevctl_MouseLeave;
            this.panelImpresion.Controls.Add(this._printPrevCtl);
        }

        private void pprevctl_MouseLeave(object sender, EventArgs e)
        {
            PrintPreviewControl ppc = (PrintPreviewControl)sender;
            ppc.MouseWheel -= pprevctl_MouseWheel;
        }

        private void pprevctl_MouseEnter(object sender, EventArgs e)
        {
            PrintPreviewControl ppc = (PrintPreviewControl)sender;
            if (ppc == null) return;
            // The control is focused because wheel events go to the focused control, so without
            // focus the wheel handler would not fire.
            if (!ppc.Focused){
                ppc.Focus();
            }
            ppc.MouseWheel += pprevctl_MouseWheel;

        }

        private void pprevctl_MouseWheel(object sender,MouseEventArgs e) {
          
            PrintPreviewControl ppc = (PrintPreviewControl)sender;

            // Each notch up multiplies by 1.25 up to a cap of 2, e.g. 1 → 1.25 → 1.5625 → 1.953 →
            // 2. Each notch down multiplies by 0.8 down to a floor of 0.5, e.g. 1 → 0.8 → 0.64 →
            // 0.512 → 0.5.
            if (e.Delta > 0)
            {
                double zoomN = ppc.Zoom * 1.25;
                if (zoomN > 2d) ppc.Zoom = 2d;
                else ppc.Zoom = zoomN;
            }
            else if (e.Delta < 0)
            {
                double zoomN = ppc.Zoom * 0.8;
                if (zoomN < 0.5d) ppc.Zoom = 0.5;
                else ppc.Zoom = zoomN;
            }
        }


        private void pprevctl_MouseClick(object sender, MouseEventArgs e)
        {
            PrintPreviewControl ppc = (PrintPreviewControl)sender;

            // Middle and right buttons both zoom in by 1.25, capped at 2, the same as a wheel step
            // up.
            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                double zoomN = ppc.Zoom * 1.25;
                if (zoomN > 2d) ppc.Zoom = 2d;
                else ppc.Zoom = zoomN;
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                double zoomN = ppc.Zoom * 1.25;
                if (zoomN > 2d) ppc.Zoom = 2d;
                else ppc.Zoom = zoomN;
            }
        }

        //Para las opciones del formulario seleccionadas en el propgrid
        private void propGridIxbenor_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            GridItem gridItem = e.ChangedItem;
            bool cambiado = false;
            PrintMapaIXBENOR prnt = this._printDoc;
            // The grid value is cast to the type of the named option. Any name not listed leaves
            // cambiado false, so the preview is not redrawn.
            switch (gridItem.PropertyDescriptor.Name)
            {
                case "ModoImpresion":
                    PrintDocBase.ModoFormulario modo = (PrintDocBase.ModoFormulario)gridItem.Value;
                    
                    prnt.ModoDeImpresion = modo;
                    cambiado = true;
                    break;
                case "EscalaMapa":
                    double scalde = (double)gridItem.Value;
                    // The scale goes into the property's saved drawing scale, not onto the
                    // document, so it takes effect when the document redraws after Reset.
                    this._predio.SaveScalaDibujo(scalde);
                    cambiado = true;
                    break;
                case "OrigenIzquierdo":
                    float origenIzq = (float)gridItem.Value;
                    prnt.PosicionIzquierda = origenIzq;
                    cambiado = true;
                    break;
                case "OrigenSuperior":
                    float origenAbajo = (float)gridItem.Value;
                    prnt.PosicionSuperior = origenAbajo;

                    cambiado = true;

                    break;
                case "MargenesDuros":
                    prnt.UseHardMargins = (bool)gridItem.Value;
                    cambiado = true;
                    break;
                case "ImprimirEnGrises":
                    prnt.BlancoyNegro = (bool)gridItem.Value;
                    cambiado = true;
                    break;
                case "OmitirGrosorLineas":
                    prnt.OmitirGrosorLinea = (bool)gridItem.Value;
                    cambiado = true;
                    break;
                case "BrilloFotos":
                    prnt.BrilloFotos = (int)gridItem.Value;
                    cambiado = true;
                    break;
                case "OrigenEnMargenes":
                    prnt.OriginAtMargins = (bool)gridItem.Value;
                    cambiado = true;
                    break;
                case "NroFotosPagina":

                    FotosPorPagina num = (FotosPorPagina)gridItem.Value;
                    // EIGHT photos per page gives 4 photo rows and any other choice gives 3.
                    if (num == FotosPorPagina.OCHO)
                    {
                        prnt.FilasFoto = 4;
                    }
                    else prnt.FilasFoto = 3;
                    cambiado = true;
                    break;
                case "ResaltarDesbordeTexto":
                    prnt.ResaltarDesbordeTexto = (bool)gridItem.Value;
                    cambiado = true;
                    break;
                case "TacharFilasVacias":
                    prnt.TacharFilasVacias = (TacharFilas)gridItem.Value;
                    cambiado = true;
                    break;
                case "VisualizarAreaImpresion":
                    prnt.VisualizarAreaImpresion = (bool)gridItem.Value;
                    cambiado = true;
                    break;
            }

            if (cambiado)
            {
                // Reset and UpdateNumPages recompute the layout and page count before the preview
                // is rewound to page 0 and invalidated. Without this the preview keeps showing
                // pages drawn with the old options.
                prnt.Reset();
                prnt.UpdateNumPages();
                PropertyGrid pg = s as PropertyGrid;
                PrintMapaOpts proper = (PrintMapaOpts)pg.SelectedObject;

                _printPrevCtl.StartPage = 0;
                _printPrevCtl.InvalidatePreview();
            }

        }


        private void btnNext_Click(object sender, EventArgs e)
        {
                _printPrevCtl.StartPage++;
        }

        private void btnPrevio_Click_1(object sender, EventArgs e)
        {
            // Stops at page 0 so StartPage never goes negative.
            if (_printPrevCtl.StartPage > 0)
            {
                _printPrevCtl.StartPage--;
            }
        }

        private void btnZoom_Click(object sender, EventArgs e)
        {
            // The limit is tested before multiplying, so one press can go past it: 1.8 becomes
            // 2.7. Zoom out works the same way, so 0.6 becomes 0.45.
            if (_printPrevCtl.Zoom < 2.0)
            {
                _printPrevCtl.Zoom *= 1.5;
            }

        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            if (_printPrevCtl.Zoom > 0.5)
            {
                _printPrevCtl.Zoom *= 0.75;
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown modally. Cancel marks that
            // nothing was asked for.
            this.DialogResult = DialogResult.Cancel;
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            GuardarImgPlano();
        }

        private void GuardarImgPlano()
        {
            try
            {
                Bitmap bitmapImage = printfdrc.PrintToImage();

                // Without a cadastral code the suggested name is just "_PlanoInmueble.png".
                string curName = "";
                if (_predio.CodigoCatastral != null)
                {
                    curName = _predio.CodigoCatastral.CodigoSIFCA();
                }
                string fileName = curName + "_PlanoInmueble.png";

                // A bare file name resolves against the current working directory, which becomes
                // the dialog's starting folder.
                FileInfo ofi = new FileInfo(fileName);

                SaveFileDialog sf = new SaveFileDialog();
                sf.Filter = "PNG Files (*.png)|*.png";
                sf.FileName = Path.ChangeExtension(ofi.Name, ".png");
                sf.InitialDirectory = ofi.DirectoryName;
                sf.Title="Guardar plano inmueble";

                if (sf.ShowDialog() == DialogResult.OK)
                {
                    ofi = new FileInfo(sf.FileName);
                    try
                    {
                        // The bitmap is written as PNG and disposed before Process.Start opens the
                        // saved file.
                        bitmapImage.Save(ofi.FullName, System.Drawing.Imaging.ImageFormat.Png);

                        bitmapImage.Dispose();
                        System.Threading.Thread.Sleep(100);
                        System.Diagnostics.Process.Start(ofi.FullName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message,
                            "Error al guardar plano",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex1)
            {
                // The outer handler catches failures before the save dialog, such as rendering the
                // image; save errors get the titled box above.
                MessageBox.Show(ex1.Message);
            }
        }

        private void btnPrevio_Click(object sender, EventArgs e)
        {

        }

        //para poder cambiar la configuración de la impresión
        private void button1_Click(object sender, EventArgs e)
        {
            // Earlier settings are reused only when they exist; otherwise the dialog starts from
            // its own defaults.
            if(_configImpresora!=null)
            printDialog1.PrinterSettings = this._configImpresora;
            printDialog1.AllowSomePages = false;
            printDialog1.ShowHelp = true;
            printDialog1.UseEXDialog = true;            
            printDialog1.Document = this._printDoc;
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // The accepted settings are stored for later rebuilds and applied now. Then the
                // paper is checked, the document reset and the preview rewound to page 0.
                _configImpresora = printDialog1.PrinterSettings;
                this._printDoc.PrinterSettings = printDialog1.PrinterSettings;
                this.checkPaper();
                this._printDoc.Reset();
                this._printPrevCtl.StartPage = 0;
                this._printPrevCtl.InvalidatePreview();
            }
        }

        private void checkPaper()
        {
            if (this._printDoc == null) return;
            PaperSize pz = this._printDoc.PrinterSettings.DefaultPageSettings.PaperSize;
            // A paper size with zero width or height cannot be laid out. In that case a 215 × 330
            // mm sheet, converted with Utility.MilimeterToCP, replaces it after a warning.
            if (pz.Width == 0 || pz.Height == 0)
            {
                MessageBox.Show("\r\nHay un problema con el Tamaño del Papel elegido,\r\nSe usara un tamaño aproximado para visualizar el\r\nFormulario", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                int w = (int)Utility.MilimeterToCP(215);
                int h = (int)Utility.MilimeterToCP(330);
                PaperSize nps = new PaperSize("Folio(Personal)", w, h);
                this._printDoc.PrinterSettings.DefaultPageSettings.PaperSize = nps;
            }
        }
        //imprimir
        private void btnImprimir_Click(object sender, EventArgs e)
        {
            // Printing always uses hard margins, whatever the grid chose. The layout and page
            // count are rebuilt before the Yes result hands control back to the caller.
            this._printDoc.UseHardMargins = true;
            this._printDoc.Reset();
            this._printDoc.UpdateNumPages();

            this.DialogResult = DialogResult.Yes;
        }

        PrintMapaIXBENOR printfdrc;
        SplitContainer splitContIxbenor;
        PropertyGrid propGridIxbenor;
        TableLayoutPanel tableLayoutPanel1;
        Panel panelImpresion;
        Panel panel1;
        Button btnZoomOut;
        Button btnZoom;
        Button btnVistaPrevia;
        Button btnCancelar;
        PrintDialog printDialog1;
        Button button1;
        Button btnImprimir;
        Button btnConfigurar;

        private void btnVistaPrevia_Click(object sender, EventArgs e)
        {
            // The result tells the caller whether a plan photo was built: OK when itmFotoPlano
            // exists, Abort when rendering failed and only an error box was shown.
            AdjuntarFotoPlano();
            if (this.itmFotoPlano != null)
            {
                this.DialogResult = DialogResult.OK;

            }
            else
            {
                this.DialogResult = DialogResult.Abort;
            }
        }

        /// <summary>
        /// Stays null until AdjuntarFotoPlano succeeds; SavePlanoTo needs it to be set.
        /// </summary>
        ItemFoto itmFotoPlano = null;
        /// <summary>
        /// SavePlanoTo uses this description to find plan photos that already exist in the target
        /// property.
        /// </summary>
        string descFotoPlano = "PLANO INMUEBLE";

        private void AdjuntarFotoPlano()
        {
            try
            {
                Bitmap bitmapImage = printfdrc.PrintToImage();

                // The map is drawn to a bitmap, encoded as PNG bytes in memory and stored in a new
                // photo item with PreservarTamano on. The item is added to the cloned property,
                // whose photo list is created if it is null.
                MemoryStream ms = new MemoryStream();
                bitmapImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                byte[] pn = ms.ToArray();
                ms.Close();
                bitmapImage.Dispose();
                if (this._predio.Fotos == null)
                    this._predio.Fotos = new System.Collections.Generic.List<ItemFoto>();

                itmFotoPlano = new ItemFoto("PlanoInmueble.png", "PLANO INMUEBLE");
                itmFotoPlano.PreservarTamano = true;
                itmFotoPlano.SetDataImage(pn);

                this._predio.Fotos.Add(itmFotoPlano);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// Call only after attaching gave OK and with a non-null photo list. Every photo whose
        /// description matches is overwritten with the new plan's file, data and flags. When none
        /// matches, the new item itself is added once.
        /// </summary>
        public void SavePlanoTo(PredioCatastro predio)
        {
            bool existeFoto = false;
            foreach (ItemFoto item in predio.Fotos)
            {
                if (item.Descripcion == this.descFotoPlano)
                {

                    existeFoto = true;
                    item.Archivo = this.itmFotoPlano.Archivo;
                    item.Data = this.itmFotoPlano.Data;
                    item.Descripcion = this.itmFotoPlano.Descripcion;
                    item.PreservarTamano = this.itmFotoPlano.PreservarTamano;
                }
            }
            if (!existeFoto)
            {
                itmFotoPlano.PreservarTamano = true;
                predio.Fotos.Add(itmFotoPlano);
            }
        }


        #region codigo código de diseño generado

        /// <summary>
        /// InitializeComponent never creates this container, so it stays null and Dispose only
        /// calls the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContIxbenor = new System.Windows.Forms.SplitContainer();
            this.propGridIxbenor = new System.Windows.Forms.PropertyGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelImpresion = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnZoom = new System.Windows.Forms.Button();
            this.btnVistaPrevia = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.btnImprimir = new System.Windows.Forms.Button();
            this.btnConfigurar = new System.Windows.Forms.Button();
            this.splitContIxbenor.Panel1.SuspendLayout();
            this.splitContIxbenor.Panel2.SuspendLayout();
            this.splitContIxbenor.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContIxbenor
            // 
            this.splitContIxbenor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContIxbenor.Location = new System.Drawing.Point(0, 0);
            this.splitContIxbenor.Name = "splitContIxbenor";
            // 
            // splitContIxbenor.Panel1
            // 
            this.splitContIxbenor.Panel1.Controls.Add(this.propGridIxbenor);
            // 
            // splitContIxbenor.Panel2
            // 
            this.splitContIxbenor.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContIxbenor.Size = new System.Drawing.Size(962, 599);
            this.splitContIxbenor.SplitterDistance = 239;
            this.splitContIxbenor.TabIndex = 2;
            // 
            // propGridIxbenor
            // 
            this.propGridIxbenor.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.propGridIxbenor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propGridIxbenor.Location = new System.Drawing.Point(0, 0);
            this.propGridIxbenor.Name = "propGridIxbenor";
            this.propGridIxbenor.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propGridIxbenor.Size = new System.Drawing.Size(239, 599);
            this.propGridIxbenor.TabIndex = 0;
            this.propGridIxbenor.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propGridIxbenor_PropertyValueChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panelImpresion, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(719, 599);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panelImpresion
            // 
            this.panelImpresion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImpresion.Location = new System.Drawing.Point(3, 3);
            this.panelImpresion.Name = "panelImpresion";
            this.panelImpresion.Size = new System.Drawing.Size(713, 553);
            this.panelImpresion.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnConfigurar);
            this.panel1.Controls.Add(this.btnImprimir);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.btnZoomOut);
            this.panel1.Controls.Add(this.btnZoom);
            this.panel1.Controls.Add(this.btnVistaPrevia);
            this.panel1.Controls.Add(this.btnCancelar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 562);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(713, 34);
            this.panel1.TabIndex = 1;
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Location = new System.Drawing.Point(58, 5);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(35, 23);
            this.btnZoomOut.TabIndex = 31;
            this.btnZoomOut.Text = "-";
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoom
            // 
            this.btnZoom.Location = new System.Drawing.Point(16, 5);
            this.btnZoom.Name = "btnZoom";
            this.btnZoom.Size = new System.Drawing.Size(35, 23);
            this.btnZoom.TabIndex = 30;
            this.btnZoom.Text = "+";
            this.btnZoom.UseVisualStyleBackColor = true;
            this.btnZoom.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // btnVistaPrevia
            // 
            this.btnVistaPrevia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVistaPrevia.Location = new System.Drawing.Point(373, 5);
            this.btnVistaPrevia.Name = "btnVistaPrevia";
            this.btnVistaPrevia.Size = new System.Drawing.Size(119, 23);
            this.btnVistaPrevia.TabIndex = 26;
            this.btnVistaPrevia.Text = "Adjuntar a fotos";
            this.btnVistaPrevia.UseVisualStyleBackColor = true;
            this.btnVistaPrevia.Click += new System.EventHandler(this.btnVistaPrevia_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelar.Location = new System.Drawing.Point(607, 5);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(98, 23);
            this.btnCancelar.TabIndex = 25;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(497, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 23);
            this.button1.TabIndex = 32;
            this.button1.Text = "Guardar imagen";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // btnImprimir
            // 
            this.btnImprimir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImprimir.Location = new System.Drawing.Point(268, 5);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(99, 23);
            this.btnImprimir.TabIndex = 33;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = true;
            this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // btnConfigurar
            // 
            this.btnConfigurar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfigurar.Location = new System.Drawing.Point(142, 5);
            this.btnConfigurar.Name = "btnConfigurar";
            this.btnConfigurar.Size = new System.Drawing.Size(120, 23);
            this.btnConfigurar.TabIndex = 34;
            this.btnConfigurar.Text = "Configurar impresora";
            this.btnConfigurar.UseVisualStyleBackColor = true;
            this.btnConfigurar.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmMapa2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(962, 599);
            this.Controls.Add(this.splitContIxbenor);
            this.Name = "FrmMapa2";
            this.Text = "MAPA";
            this.splitContIxbenor.Panel1.ResumeLayout(false);
            this.splitContIxbenor.Panel2.ResumeLayout(false);
            this.splitContIxbenor.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
