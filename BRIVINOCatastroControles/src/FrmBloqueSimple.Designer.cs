namespace BRIVINO.Catastro.Controles
{
    partial class FrmBloqueSimple
    {
        /// <summary>
        /// Required designer variable.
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
            this.btnValidar = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pnlAcababos = new System.Windows.Forms.Panel();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.pnlUDDEF = new System.Windows.Forms.Panel();
            this.pnlObraGruesa = new System.Windows.Forms.Panel();
            this.textBox36 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.txtSupEdifUtil = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.lblSupEdifUtil = new System.Windows.Forms.Label();
            this.pnlSuperficies = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSupCarport = new System.Windows.Forms.TextBox();
            this.txtSupTerraza = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.txtSupTotal = new System.Windows.Forms.TextBox();
            this.lblMensajeUsos = new System.Windows.Forms.Label();
            this.ctlUso = new BRIVINO.Catastro.Controles.CtlDestinoUso();
            this.ctlDestino = new BRIVINO.Catastro.Controles.CtlDestinoUso();
            this.ctlDepreciacion1 = new BRIVINO.Catastro.Controles.CtlDepreciacion();
            this.ctlEstadoFisico1 = new BRIVINO.Catastro.Controles.CtlEstadoFisico();
            this.ctlBloqueSuperficies1 = new BRIVINO.Catastro.Controles.CtlBloqueSuperficies();
            this.ctlBloqueNiveles = new BRIVINO.Catastro.Controles.CtlBloqueDatos2();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlUDDEF.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pnlSuperficies.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnValidar
            // 
            this.btnValidar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValidar.Image = global::BRIVINO.Catastro.Controles.Properties.Resources.accept;
            this.btnValidar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnValidar.Location = new System.Drawing.Point(497, 564);
            this.btnValidar.Name = "btnValidar";
            this.btnValidar.Size = new System.Drawing.Size(85, 23);
            this.btnValidar.TabIndex = 14;
            this.btnValidar.Text = "Validar";
            this.btnValidar.UseVisualStyleBackColor = true;
            this.btnValidar.Click += new System.EventHandler(this.btnValidar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelar.Location = new System.Drawing.Point(679, 564);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(85, 23);
            this.btnCancelar.TabIndex = 13;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAceptar.Location = new System.Drawing.Point(588, 564);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(85, 23);
            this.btnAceptar.TabIndex = 12;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(9, 9);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(756, 541);
            this.tabControl1.TabIndex = 93;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pnlAcababos);
            this.tabPage1.Controls.Add(this.textBox4);
            this.tabPage1.Controls.Add(this.pnlUDDEF);
            this.tabPage1.Controls.Add(this.pnlObraGruesa);
            this.tabPage1.Controls.Add(this.textBox36);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage1.Size = new System.Drawing.Size(748, 515);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Características";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pnlAcababos
            // 
            this.pnlAcababos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlAcababos.AutoScroll = true;
            this.pnlAcababos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAcababos.Location = new System.Drawing.Point(251, 25);
            this.pnlAcababos.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlAcababos.Name = "pnlAcababos";
            this.pnlAcababos.Size = new System.Drawing.Size(240, 485);
            this.pnlAcababos.TabIndex = 87;
            // 
            // textBox4
            // 
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox4.Location = new System.Drawing.Point(251, 6);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(240, 20);
            this.textBox4.TabIndex = 86;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "Materiales Acabados";
            this.textBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pnlUDDEF
            // 
            this.pnlUDDEF.Controls.Add(this.ctlUso);
            this.pnlUDDEF.Controls.Add(this.ctlDestino);
            this.pnlUDDEF.Controls.Add(this.ctlDepreciacion1);
            this.pnlUDDEF.Controls.Add(this.ctlEstadoFisico1);
            this.pnlUDDEF.Location = new System.Drawing.Point(496, 26);
            this.pnlUDDEF.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlUDDEF.Name = "pnlUDDEF";
            this.pnlUDDEF.Size = new System.Drawing.Size(240, 484);
            this.pnlUDDEF.TabIndex = 0;
            // 
            // pnlObraGruesa
            // 
            this.pnlObraGruesa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlObraGruesa.AutoScroll = true;
            this.pnlObraGruesa.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlObraGruesa.Location = new System.Drawing.Point(5, 25);
            this.pnlObraGruesa.Name = "pnlObraGruesa";
            this.pnlObraGruesa.Size = new System.Drawing.Size(240, 485);
            this.pnlObraGruesa.TabIndex = 15;
            // 
            // textBox36
            // 
            this.textBox36.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox36.Location = new System.Drawing.Point(5, 6);
            this.textBox36.Name = "textBox36";
            this.textBox36.ReadOnly = true;
            this.textBox36.Size = new System.Drawing.Size(240, 20);
            this.textBox36.TabIndex = 84;
            this.textBox36.TabStop = false;
            this.textBox36.Text = "Materiales Obra Gruesa";
            this.textBox36.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(496, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(240, 20);
            this.textBox1.TabIndex = 85;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Uso, Destino, Depreciación y Estado Físico";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.textBox3);
            this.tabPage2.Controls.Add(this.txtSupEdifUtil);
            this.tabPage2.Controls.Add(this.textBox2);
            this.tabPage2.Controls.Add(this.lblSupEdifUtil);
            this.tabPage2.Controls.Add(this.pnlSuperficies);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.txtSupCarport);
            this.tabPage2.Controls.Add(this.txtSupTerraza);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.linkLabel1);
            this.tabPage2.Controls.Add(this.txtSupTotal);
            this.tabPage2.Controls.Add(this.lblMensajeUsos);
            this.tabPage2.Controls.Add(this.ctlBloqueNiveles);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage2.Size = new System.Drawing.Size(747, 515);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Datos 3D";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox3.BackColor = System.Drawing.SystemColors.Window;
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox3.Location = new System.Drawing.Point(260, 364);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(242, 61);
            this.textBox3.TabIndex = 92;
            this.textBox3.Text = "El nivel base de bloques es utilizado para visualizar el Modelo 3D.\r\nLa altura de" +
    " referencia es 2.70 mts, por nivel.\r\nSi la altura de la planta es 0, se utilizará" +
    " la altura de referencia 2.70";
            // 
            // txtSupEdifUtil
            // 
            this.txtSupEdifUtil.BackColor = System.Drawing.SystemColors.Window;
            this.txtSupEdifUtil.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupEdifUtil.Location = new System.Drawing.Point(152, 418);
            this.txtSupEdifUtil.Name = "txtSupEdifUtil";
            this.txtSupEdifUtil.ReadOnly = true;
            this.txtSupEdifUtil.Size = new System.Drawing.Size(84, 20);
            this.txtSupEdifUtil.TabIndex = 23;
            this.txtSupEdifUtil.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox2.Location = new System.Drawing.Point(5, 12);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(240, 20);
            this.textBox2.TabIndex = 86;
            this.textBox2.TabStop = false;
            this.textBox2.Text = "Superficie Edificada (m2)";
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSupEdifUtil
            // 
            this.lblSupEdifUtil.AutoSize = true;
            this.lblSupEdifUtil.Location = new System.Drawing.Point(5, 421);
            this.lblSupEdifUtil.Name = "lblSupEdifUtil";
            this.lblSupEdifUtil.Size = new System.Drawing.Size(128, 13);
            this.lblSupEdifUtil.TabIndex = 22;
            this.lblSupEdifUtil.Text = "Superficie Construida Util:";
            // 
            // pnlSuperficies
            // 
            this.pnlSuperficies.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSuperficies.Controls.Add(this.ctlBloqueSuperficies1);
            this.pnlSuperficies.Location = new System.Drawing.Point(5, 37);
            this.pnlSuperficies.Name = "pnlSuperficies";
            this.pnlSuperficies.Size = new System.Drawing.Size(240, 321);
            this.pnlSuperficies.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 364);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 90;
            this.label2.Text = "Superficie Total:";
            // 
            // txtSupCarport
            // 
            this.txtSupCarport.BackColor = System.Drawing.SystemColors.Window;
            this.txtSupCarport.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupCarport.Location = new System.Drawing.Point(152, 400);
            this.txtSupCarport.Name = "txtSupCarport";
            this.txtSupCarport.ReadOnly = true;
            this.txtSupCarport.Size = new System.Drawing.Size(84, 20);
            this.txtSupCarport.TabIndex = 20;
            this.txtSupCarport.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtSupTerraza
            // 
            this.txtSupTerraza.BackColor = System.Drawing.SystemColors.Window;
            this.txtSupTerraza.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupTerraza.Location = new System.Drawing.Point(152, 381);
            this.txtSupTerraza.Name = "txtSupTerraza";
            this.txtSupTerraza.ReadOnly = true;
            this.txtSupTerraza.Size = new System.Drawing.Size(84, 20);
            this.txtSupTerraza.TabIndex = 88;
            this.txtSupTerraza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 383);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 87;
            this.label1.Text = "Terraza+Balcon:";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(188, 443);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(45, 13);
            this.linkLabel1.TabIndex = 19;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Calcular";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // txtSupTotal
            // 
            this.txtSupTotal.BackColor = System.Drawing.SystemColors.Window;
            this.txtSupTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupTotal.Location = new System.Drawing.Point(152, 362);
            this.txtSupTotal.Name = "txtSupTotal";
            this.txtSupTotal.ReadOnly = true;
            this.txtSupTotal.Size = new System.Drawing.Size(84, 20);
            this.txtSupTotal.TabIndex = 89;
            this.txtSupTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblMensajeUsos
            // 
            this.lblMensajeUsos.AutoSize = true;
            this.lblMensajeUsos.Location = new System.Drawing.Point(5, 401);
            this.lblMensajeUsos.Name = "lblMensajeUsos";
            this.lblMensajeUsos.Size = new System.Drawing.Size(131, 13);
            this.lblMensajeUsos.TabIndex = 18;
            this.lblMensajeUsos.Text = "Carport+Parrillero u Horno:";
            // 
            // ctlUso
            // 
            this.ctlUso.BloqueActual = -1;
            this.ctlUso.DescBloque = null;
            this.ctlUso.Location = new System.Drawing.Point(4, 4);
            this.ctlUso.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ctlUso.MaximumValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ctlUso.MinimumValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ctlUso.Name = "ctlUso";
            this.ctlUso.NumeroBloques = 1;
            this.ctlUso.ShowZeroValues = false;
            this.ctlUso.Size = new System.Drawing.Size(234, 89);
            this.ctlUso.SoloLectura = false;
            this.ctlUso.Sufijo = "%";
            this.ctlUso.TabIndex = 0;
            // 
            // ctlDestino
            // 
            this.ctlDestino.BloqueActual = -1;
            this.ctlDestino.DescBloque = null;
            this.ctlDestino.Location = new System.Drawing.Point(4, 122);
            this.ctlDestino.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ctlDestino.MaximumValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ctlDestino.MinimumValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ctlDestino.Name = "ctlDestino";
            this.ctlDestino.NumeroBloques = 1;
            this.ctlDestino.ShowZeroValues = false;
            this.ctlDestino.Size = new System.Drawing.Size(234, 97);
            this.ctlDestino.SoloLectura = false;
            this.ctlDestino.Sufijo = "%";
            this.ctlDestino.TabIndex = 0;
            // 
            // ctlDepreciacion1
            // 
            this.ctlDepreciacion1.BloqueActual = -1;
            this.ctlDepreciacion1.DescBloque = null;
            this.ctlDepreciacion1.Location = new System.Drawing.Point(4, 241);
            this.ctlDepreciacion1.MaximumValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ctlDepreciacion1.MinimumValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ctlDepreciacion1.Name = "ctlDepreciacion1";
            this.ctlDepreciacion1.NumeroBloques = 1;
            this.ctlDepreciacion1.ShowZeroValues = false;
            this.ctlDepreciacion1.Size = new System.Drawing.Size(234, 99);
            this.ctlDepreciacion1.SoloLectura = false;
            this.ctlDepreciacion1.Sufijo = "%";
            this.ctlDepreciacion1.TabIndex = 0;
            // 
            // ctlEstadoFisico1
            // 
            this.ctlEstadoFisico1.BloqueActual = -1;
            this.ctlEstadoFisico1.DescBloque = null;
            this.ctlEstadoFisico1.Location = new System.Drawing.Point(4, 355);
            this.ctlEstadoFisico1.MaximumValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ctlEstadoFisico1.MinimumValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ctlEstadoFisico1.Name = "ctlEstadoFisico1";
            this.ctlEstadoFisico1.NumeroBloques = 1;
            this.ctlEstadoFisico1.ShowZeroValues = false;
            this.ctlEstadoFisico1.Simbolo = "X";
            this.ctlEstadoFisico1.Size = new System.Drawing.Size(234, 126);
            this.ctlEstadoFisico1.SoloLectura = false;
            this.ctlEstadoFisico1.Sufijo = "%";
            this.ctlEstadoFisico1.TabIndex = 0;
            // 
            // ctlBloqueSuperficies1
            // 
            this.ctlBloqueSuperficies1.BloqueActual = -1;
            this.ctlBloqueSuperficies1.ColumnWidth = 46;
            this.ctlBloqueSuperficies1.DescBloque = null;
            this.ctlBloqueSuperficies1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlBloqueSuperficies1.Location = new System.Drawing.Point(0, 0);
            this.ctlBloqueSuperficies1.Name = "ctlBloqueSuperficies1";
            this.ctlBloqueSuperficies1.NumeroBloques = 1;
            this.ctlBloqueSuperficies1.Size = new System.Drawing.Size(238, 319);
            this.ctlBloqueSuperficies1.SoloLectura = false;
            this.ctlBloqueSuperficies1.TabIndex = 0;
            // 
            // ctlBloqueNiveles
            // 
            this.ctlBloqueNiveles.BloqueActual = -1;
            this.ctlBloqueNiveles.DescBloque = null;
            this.ctlBloqueNiveles.EnableAlerts = false;
            this.ctlBloqueNiveles.Location = new System.Drawing.Point(260, 12);
            this.ctlBloqueNiveles.MaximumValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ctlBloqueNiveles.MinimumValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ctlBloqueNiveles.Name = "ctlBloqueNiveles";
            this.ctlBloqueNiveles.NumeroBloques = 1;
            this.ctlBloqueNiveles.ShowZeroValues = false;
            this.ctlBloqueNiveles.Size = new System.Drawing.Size(248, 345);
            this.ctlBloqueNiveles.SoloLectura = false;
            this.ctlBloqueNiveles.Sufijo = "%";
            this.ctlBloqueNiveles.TabIndex = 93;
            // 
            // FrmBloqueSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnValidar);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnAceptar);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(792, 609);
            this.Name = "FrmBloqueSimple";
            this.Text = "Características Bloque";
            this.Load += new System.EventHandler(this.FrmBloqueSimple_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.pnlUDDEF.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.pnlSuperficies.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnValidar;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.Button btnAceptar;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private CtlBloqueDatos2 ctlBloqueNiveles;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Panel pnlUDDEF;
        private CtlDestinoUso ctlUso;
        private CtlDestinoUso ctlDestino;
        private CtlDepreciacion ctlDepreciacion1;
        private CtlEstadoFisico ctlEstadoFisico1;
        private System.Windows.Forms.Panel pnlObraGruesa;
        private System.Windows.Forms.TextBox textBox36;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox txtSupEdifUtil;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label lblSupEdifUtil;
        private System.Windows.Forms.Panel pnlSuperficies;
        private CtlBloqueSuperficies ctlBloqueSuperficies1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSupCarport;
        private System.Windows.Forms.TextBox txtSupTerraza;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.TextBox txtSupTotal;
        private System.Windows.Forms.Label lblMensajeUsos;
        private System.Windows.Forms.Panel pnlAcababos;
        private System.Windows.Forms.TextBox textBox4;
    }
}
