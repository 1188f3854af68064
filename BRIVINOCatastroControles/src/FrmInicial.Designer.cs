namespace BRIVINO.Catastro.Controles
{
    partial class FrmInicial
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cboTipoRegistro = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudNiveles = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudSotanos = new System.Windows.Forms.NumericUpDown();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.nudNrobloques = new System.Windows.Forms.NumericUpDown();
            this.grpEdificaciones = new System.Windows.Forms.GroupBox();
            this.chkEdicionTablaSup = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grpPH = new System.Windows.Forms.GroupBox();
            this.chbProrrateoManual = new System.Windows.Forms.CheckBox();
            this.chbFraccionamientoAntiguo = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtNombreProfesional = new System.Windows.Forms.TextBox();
            this.txtNroRegistro = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.dtpFechaRegistro = new System.Windows.Forms.DateTimePicker();
            this.grpProfesional = new System.Windows.Forms.GroupBox();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.txtTelefono = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.chkCapas = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabResponsable = new System.Windows.Forms.TabPage();
            this.tabSolicitante = new System.Windows.Forms.TabPage();
            this.grpSolicitante = new System.Windows.Forms.GroupBox();
            this.txtSoliciNombres = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtSoliciMaterno = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cboEsApoderado = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtCISolicitante = new System.Windows.Forms.TextBox();
            this.txtSoliciPaterno = new System.Windows.Forms.TextBox();
            this.lblSolicitante = new System.Windows.Forms.Label();
            this.tabOtros = new System.Windows.Forms.TabPage();
            this.grpOtros = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtSupervisor = new System.Windows.Forms.TextBox();
            this.txtLevantamiento = new System.Windows.Forms.TextBox();
            this.txtSitram = new System.Windows.Forms.TextBox();
            this.lblSupervisor = new System.Windows.Forms.Label();
            this.lblSitram = new System.Windows.Forms.Label();
            this.lblLevantamiento = new System.Windows.Forms.Label();
            this.lnkActualizar = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.nudNiveles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSotanos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNrobloques)).BeginInit();
            this.grpEdificaciones.SuspendLayout();
            this.grpPH.SuspendLayout();
            this.grpProfesional.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabResponsable.SuspendLayout();
            this.tabSolicitante.SuspendLayout();
            this.grpSolicitante.SuspendLayout();
            this.tabOtros.SuspendLayout();
            this.grpOtros.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(23, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tipo de Registro:";
            // 
            // cboTipoRegistro
            // 
            this.cboTipoRegistro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTipoRegistro.FormattingEnabled = true;
            this.cboTipoRegistro.Location = new System.Drawing.Point(115, 16);
            this.cboTipoRegistro.Name = "cboTipoRegistro";
            this.cboTipoRegistro.Size = new System.Drawing.Size(250, 23);
            this.cboTipoRegistro.TabIndex = 1;
            this.cboTipoRegistro.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(22, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Número Máximo de Pisos:";
            // 
            // nudNiveles
            // 
            this.nudNiveles.Location = new System.Drawing.Point(180, 68);
            this.nudNiveles.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudNiveles.Name = "nudNiveles";
            this.nudNiveles.Size = new System.Drawing.Size(60, 20);
            this.nudNiveles.TabIndex = 4;
            this.nudNiveles.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(22, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(153, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Número Máximo de Subsuelos:";
            // 
            // nudSotanos
            // 
            this.nudSotanos.Location = new System.Drawing.Point(180, 94);
            this.nudSotanos.Name = "nudSotanos";
            this.nudSotanos.Size = new System.Drawing.Size(60, 20);
            this.nudSotanos.TabIndex = 6;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(290, 470);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(75, 23);
            this.btnAceptar.TabIndex = 7;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(371, 470);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 23);
            this.btnCancelar.TabIndex = 8;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.button2_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(22, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(155, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Número de Bloques Edificados:";
            // 
            // nudNrobloques
            // 
            this.nudNrobloques.Location = new System.Drawing.Point(180, 23);
            this.nudNrobloques.Name = "nudNrobloques";
            this.nudNrobloques.Size = new System.Drawing.Size(60, 20);
            this.nudNrobloques.TabIndex = 2;
            this.nudNrobloques.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // grpEdificaciones
            // 
            this.grpEdificaciones.Controls.Add(this.chkEdicionTablaSup);
            this.grpEdificaciones.Controls.Add(this.nudNrobloques);
            this.grpEdificaciones.Controls.Add(this.nudNiveles);
            this.grpEdificaciones.Controls.Add(this.nudSotanos);
            this.grpEdificaciones.Controls.Add(this.label3);
            this.grpEdificaciones.Controls.Add(this.label6);
            this.grpEdificaciones.Controls.Add(this.label2);
            this.grpEdificaciones.Controls.Add(this.label5);
            this.grpEdificaciones.Location = new System.Drawing.Point(10, 43);
            this.grpEdificaciones.Name = "grpEdificaciones";
            this.grpEdificaciones.Size = new System.Drawing.Size(466, 131);
            this.grpEdificaciones.TabIndex = 2;
            this.grpEdificaciones.TabStop = false;
            this.grpEdificaciones.Text = "EDIFICACIONES";
            // 
            // chkEdicionTablaSup
            // 
            this.chkEdicionTablaSup.AutoSize = true;
            this.chkEdicionTablaSup.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkEdicionTablaSup.Location = new System.Drawing.Point(259, 68);
            this.chkEdicionTablaSup.Name = "chkEdicionTablaSup";
            this.chkEdicionTablaSup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkEdicionTablaSup.Size = new System.Drawing.Size(179, 30);
            this.chkEdicionTablaSup.TabIndex = 7;
            this.chkEdicionTablaSup.Text = "Permitir la edición manual de\r\nla tabla de superficies edificadas";
            this.chkEdicionTablaSup.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "NIVELES Ó PISOS";
            // 
            // grpPH
            // 
            this.grpPH.Controls.Add(this.chbProrrateoManual);
            this.grpPH.Controls.Add(this.chbFraccionamientoAntiguo);
            this.grpPH.Location = new System.Drawing.Point(10, 184);
            this.grpPH.Name = "grpPH";
            this.grpPH.Size = new System.Drawing.Size(466, 71);
            this.grpPH.TabIndex = 3;
            this.grpPH.TabStop = false;
            this.grpPH.Text = "MATRIZ Y UNIDAD PH";
            // 
            // chbProrrateoManual
            // 
            this.chbProrrateoManual.AutoSize = true;
            this.chbProrrateoManual.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chbProrrateoManual.Location = new System.Drawing.Point(9, 23);
            this.chbProrrateoManual.Name = "chbProrrateoManual";
            this.chbProrrateoManual.Size = new System.Drawing.Size(172, 30);
            this.chbProrrateoManual.TabIndex = 0;
            this.chbProrrateoManual.Text = "Prorrateo Manual de Superficie\r\nEdificada.";
            this.chbProrrateoManual.UseVisualStyleBackColor = true;
            this.chbProrrateoManual.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // chbFraccionamientoAntiguo
            // 
            this.chbFraccionamientoAntiguo.AutoSize = true;
            this.chbFraccionamientoAntiguo.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chbFraccionamientoAntiguo.Location = new System.Drawing.Point(201, 23);
            this.chbFraccionamientoAntiguo.Name = "chbFraccionamientoAntiguo";
            this.chbFraccionamientoAntiguo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chbFraccionamientoAntiguo.Size = new System.Drawing.Size(185, 30);
            this.chbFraccionamientoAntiguo.TabIndex = 2;
            this.chbFraccionamientoAntiguo.Text = "Usar la Tabla de Fraccionamiento\r\nAntiguo";
            this.chbFraccionamientoAntiguo.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Nombres y Apellidos:";
            // 
            // txtNombreProfesional
            // 
            this.txtNombreProfesional.Location = new System.Drawing.Point(150, 18);
            this.txtNombreProfesional.Name = "txtNombreProfesional";
            this.txtNombreProfesional.Size = new System.Drawing.Size(286, 20);
            this.txtNombreProfesional.TabIndex = 1;
            // 
            // txtNroRegistro
            // 
            this.txtNroRegistro.Location = new System.Drawing.Point(150, 44);
            this.txtNroRegistro.Name = "txtNroRegistro";
            this.txtNroRegistro.Size = new System.Drawing.Size(74, 20);
            this.txtNroRegistro.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(142, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Nro. de Registro Profesional:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 437);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(114, 13);
            this.label9.TabIndex = 22;
            this.label9.Text = "Fecha de Elaboración:";
            // 
            // dtpFechaRegistro
            // 
            this.dtpFechaRegistro.Location = new System.Drawing.Point(131, 432);
            this.dtpFechaRegistro.Name = "dtpFechaRegistro";
            this.dtpFechaRegistro.Size = new System.Drawing.Size(200, 20);
            this.dtpFechaRegistro.TabIndex = 5;
            // 
            // grpProfesional
            // 
            this.grpProfesional.Controls.Add(this.txtEMail);
            this.grpProfesional.Controls.Add(this.txtTelefono);
            this.grpProfesional.Controls.Add(this.txtNroRegistro);
            this.grpProfesional.Controls.Add(this.txtNombreProfesional);
            this.grpProfesional.Controls.Add(this.label11);
            this.grpProfesional.Controls.Add(this.label4);
            this.grpProfesional.Controls.Add(this.label7);
            this.grpProfesional.Controls.Add(this.label10);
            this.grpProfesional.Location = new System.Drawing.Point(10, 10);
            this.grpProfesional.Name = "grpProfesional";
            this.grpProfesional.Size = new System.Drawing.Size(442, 100);
            this.grpProfesional.TabIndex = 4;
            this.grpProfesional.TabStop = false;
            this.grpProfesional.Text = "PROFESIONAL RESPONSABLE";
            // 
            // txtEMail
            // 
            this.txtEMail.Location = new System.Drawing.Point(150, 71);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(286, 20);
            this.txtEMail.TabIndex = 7;
            // 
            // txtTelefono
            // 
            this.txtTelefono.Location = new System.Drawing.Point(288, 45);
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new System.Drawing.Size(148, 20);
            this.txtTelefono.TabIndex = 5;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 74);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(133, 13);
            this.label11.TabIndex = 6;
            this.label11.Text = "Correo Electrónico (e-mail):";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(230, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Teléfono:";
            // 
            // chkCapas
            // 
            this.chkCapas.AutoSize = true;
            this.chkCapas.Checked = true;
            this.chkCapas.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCapas.Location = new System.Drawing.Point(341, 433);
            this.chkCapas.Name = "chkCapas";
            this.chkCapas.Size = new System.Drawing.Size(135, 17);
            this.chkCapas.TabIndex = 6;
            this.chkCapas.Text = "Crear/Actualizar Capas";
            this.chkCapas.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabResponsable);
            this.tabControl1.Controls.Add(this.tabSolicitante);
            this.tabControl1.Controls.Add(this.tabOtros);
            this.tabControl1.Location = new System.Drawing.Point(10, 261);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(466, 165);
            this.tabControl1.TabIndex = 23;
            // 
            // tabResponsable
            // 
            this.tabResponsable.Controls.Add(this.grpProfesional);
            this.tabResponsable.Location = new System.Drawing.Point(4, 22);
            this.tabResponsable.Name = "tabResponsable";
            this.tabResponsable.Padding = new System.Windows.Forms.Padding(3);
            this.tabResponsable.Size = new System.Drawing.Size(458, 139);
            this.tabResponsable.TabIndex = 0;
            this.tabResponsable.Text = "Responsable";
            this.tabResponsable.UseVisualStyleBackColor = true;
            // 
            // tabSolicitante
            // 
            this.tabSolicitante.Controls.Add(this.grpSolicitante);
            this.tabSolicitante.Location = new System.Drawing.Point(4, 22);
            this.tabSolicitante.Name = "tabSolicitante";
            this.tabSolicitante.Padding = new System.Windows.Forms.Padding(3);
            this.tabSolicitante.Size = new System.Drawing.Size(458, 139);
            this.tabSolicitante.TabIndex = 2;
            this.tabSolicitante.Text = "Solicitante";
            this.tabSolicitante.UseVisualStyleBackColor = true;
            // 
            // grpSolicitante
            // 
            this.grpSolicitante.Controls.Add(this.txtSoliciNombres);
            this.grpSolicitante.Controls.Add(this.label14);
            this.grpSolicitante.Controls.Add(this.txtSoliciMaterno);
            this.grpSolicitante.Controls.Add(this.label13);
            this.grpSolicitante.Controls.Add(this.cboEsApoderado);
            this.grpSolicitante.Controls.Add(this.label12);
            this.grpSolicitante.Controls.Add(this.label8);
            this.grpSolicitante.Controls.Add(this.txtCISolicitante);
            this.grpSolicitante.Controls.Add(this.txtSoliciPaterno);
            this.grpSolicitante.Controls.Add(this.lblSolicitante);
            this.grpSolicitante.Location = new System.Drawing.Point(6, 6);
            this.grpSolicitante.Name = "grpSolicitante";
            this.grpSolicitante.Size = new System.Drawing.Size(446, 127);
            this.grpSolicitante.TabIndex = 0;
            this.grpSolicitante.TabStop = false;
            this.grpSolicitante.Text = "DATOS DEL SOLICITANTE";
            // 
            // txtSoliciNombres
            // 
            this.txtSoliciNombres.Location = new System.Drawing.Point(100, 71);
            this.txtSoliciNombres.Name = "txtSoliciNombres";
            this.txtSoliciNombres.Size = new System.Drawing.Size(268, 20);
            this.txtSoliciNombres.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 74);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 13);
            this.label14.TabIndex = 20;
            this.label14.Text = "Nombre(s):";
            // 
            // txtSoliciMaterno
            // 
            this.txtSoliciMaterno.Location = new System.Drawing.Point(100, 45);
            this.txtSoliciMaterno.Name = "txtSoliciMaterno";
            this.txtSoliciMaterno.Size = new System.Drawing.Size(268, 20);
            this.txtSoliciMaterno.TabIndex = 2;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 48);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(89, 13);
            this.label13.TabIndex = 18;
            this.label13.Text = "Apellido Materno:";
            // 
            // cboEsApoderado
            // 
            this.cboEsApoderado.FormattingEnabled = true;
            this.cboEsApoderado.Items.AddRange(new object[] {
            "",
            "PROPIETARIO",
            "APODERADO"});
            this.cboEsApoderado.Location = new System.Drawing.Point(321, 100);
            this.cboEsApoderado.Name = "cboEsApoderado";
            this.cboEsApoderado.Size = new System.Drawing.Size(119, 21);
            this.cboEsApoderado.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(223, 103);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(57, 13);
            this.label12.TabIndex = 16;
            this.label12.Text = "Condicion:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 104);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "C.I. Solicitante:";
            // 
            // txtCISolicitante
            // 
            this.txtCISolicitante.Location = new System.Drawing.Point(100, 101);
            this.txtCISolicitante.Name = "txtCISolicitante";
            this.txtCISolicitante.Size = new System.Drawing.Size(106, 20);
            this.txtCISolicitante.TabIndex = 4;
            // 
            // txtSoliciPaterno
            // 
            this.txtSoliciPaterno.Location = new System.Drawing.Point(100, 19);
            this.txtSoliciPaterno.Name = "txtSoliciPaterno";
            this.txtSoliciPaterno.Size = new System.Drawing.Size(268, 20);
            this.txtSoliciPaterno.TabIndex = 1;
            // 
            // lblSolicitante
            // 
            this.lblSolicitante.AutoSize = true;
            this.lblSolicitante.Location = new System.Drawing.Point(10, 22);
            this.lblSolicitante.Name = "lblSolicitante";
            this.lblSolicitante.Size = new System.Drawing.Size(87, 13);
            this.lblSolicitante.TabIndex = 12;
            this.lblSolicitante.Text = "Apellido Paterno:";
            // 
            // tabOtros
            // 
            this.tabOtros.Controls.Add(this.grpOtros);
            this.tabOtros.Location = new System.Drawing.Point(4, 22);
            this.tabOtros.Name = "tabOtros";
            this.tabOtros.Padding = new System.Windows.Forms.Padding(3);
            this.tabOtros.Size = new System.Drawing.Size(458, 139);
            this.tabOtros.TabIndex = 1;
            this.tabOtros.Text = "Otros";
            this.tabOtros.UseVisualStyleBackColor = true;
            // 
            // grpOtros
            // 
            this.grpOtros.Controls.Add(this.label15);
            this.grpOtros.Controls.Add(this.txtSupervisor);
            this.grpOtros.Controls.Add(this.txtLevantamiento);
            this.grpOtros.Controls.Add(this.txtSitram);
            this.grpOtros.Controls.Add(this.lblSupervisor);
            this.grpOtros.Controls.Add(this.lblSitram);
            this.grpOtros.Controls.Add(this.lblLevantamiento);
            this.grpOtros.Location = new System.Drawing.Point(8, 9);
            this.grpOtros.Name = "grpOtros";
            this.grpOtros.Size = new System.Drawing.Size(444, 127);
            this.grpOtros.TabIndex = 5;
            this.grpOtros.TabStop = false;
            this.grpOtros.Text = "DATOS VARIOS";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 98);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(187, 13);
            this.label15.TabIndex = 8;
            this.label15.Text = "(*) Datos de uso exclusivo del BRIVINO";
            // 
            // txtSupervisor
            // 
            this.txtSupervisor.Location = new System.Drawing.Point(150, 68);
            this.txtSupervisor.Name = "txtSupervisor";
            this.txtSupervisor.Size = new System.Drawing.Size(268, 20);
            this.txtSupervisor.TabIndex = 3;
            // 
            // txtLevantamiento
            // 
            this.txtLevantamiento.Location = new System.Drawing.Point(150, 42);
            this.txtLevantamiento.Name = "txtLevantamiento";
            this.txtLevantamiento.Size = new System.Drawing.Size(94, 20);
            this.txtLevantamiento.TabIndex = 2;
            // 
            // txtSitram
            // 
            this.txtSitram.Location = new System.Drawing.Point(150, 16);
            this.txtSitram.Name = "txtSitram";
            this.txtSitram.Size = new System.Drawing.Size(94, 20);
            this.txtSitram.TabIndex = 1;
            // 
            // lblSupervisor
            // 
            this.lblSupervisor.AutoSize = true;
            this.lblSupervisor.Location = new System.Drawing.Point(6, 71);
            this.lblSupervisor.Name = "lblSupervisor";
            this.lblSupervisor.Size = new System.Drawing.Size(60, 13);
            this.lblSupervisor.TabIndex = 6;
            this.lblSupervisor.Text = "Supervisor:";
            // 
            // lblSitram
            // 
            this.lblSitram.AutoSize = true;
            this.lblSitram.Location = new System.Drawing.Point(6, 20);
            this.lblSitram.Name = "lblSitram";
            this.lblSitram.Size = new System.Drawing.Size(82, 13);
            this.lblSitram.TabIndex = 2;
            this.lblSitram.Text = "Nro. de Sitr@m:";
            // 
            // lblLevantamiento
            // 
            this.lblLevantamiento.AutoSize = true;
            this.lblLevantamiento.Location = new System.Drawing.Point(6, 45);
            this.lblLevantamiento.Name = "lblLevantamiento";
            this.lblLevantamiento.Size = new System.Drawing.Size(85, 13);
            this.lblLevantamiento.TabIndex = 4;
            this.lblLevantamiento.Text = "ID Levatamiento";
            // 
            // lnkActualizar
            // 
            this.lnkActualizar.AutoSize = true;
            this.lnkActualizar.Location = new System.Drawing.Point(11, 470);
            this.lnkActualizar.Name = "lnkActualizar";
            this.lnkActualizar.Size = new System.Drawing.Size(140, 13);
            this.lnkActualizar.TabIndex = 25;
            this.lnkActualizar.TabStop = true;
            this.lnkActualizar.Text = "Actualizar datos generales...";
            this.lnkActualizar.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkActualizar_LinkClicked);
            // 
            // FrmInicial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 511);
            this.Controls.Add(this.lnkActualizar);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.grpPH);
            this.Controls.Add(this.grpEdificaciones);
            this.Controls.Add(this.dtpFechaRegistro);
            this.Controls.Add(this.chkCapas);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.cboTipoRegistro);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 550);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 550);
            this.Name = "FrmInicial";
            this.Text = "PARAMETROS INICIALES";
            this.Load += new System.EventHandler(this.FrmInicial_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudNiveles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSotanos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNrobloques)).EndInit();
            this.grpEdificaciones.ResumeLayout(false);
            this.grpEdificaciones.PerformLayout();
            this.grpPH.ResumeLayout(false);
            this.grpPH.PerformLayout();
            this.grpProfesional.ResumeLayout(false);
            this.grpProfesional.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabResponsable.ResumeLayout(false);
            this.tabSolicitante.ResumeLayout(false);
            this.grpSolicitante.ResumeLayout(false);
            this.grpSolicitante.PerformLayout();
            this.tabOtros.ResumeLayout(false);
            this.grpOtros.ResumeLayout(false);
            this.grpOtros.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboTipoRegistro;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudNiveles;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudSotanos;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudNrobloques;
        private System.Windows.Forms.GroupBox grpEdificaciones;
        private System.Windows.Forms.GroupBox grpPH;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chbFraccionamientoAntiguo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtNombreProfesional;
        private System.Windows.Forms.TextBox txtNroRegistro;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DateTimePicker dtpFechaRegistro;
        private System.Windows.Forms.GroupBox grpProfesional;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.TextBox txtTelefono;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox chkEdicionTablaSup;
        private System.Windows.Forms.CheckBox chbProrrateoManual;
        public System.Windows.Forms.Button btnAceptar;
        public System.Windows.Forms.CheckBox chkCapas;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabResponsable;
        private System.Windows.Forms.TabPage tabOtros;
        private System.Windows.Forms.GroupBox grpOtros;
        private System.Windows.Forms.TextBox txtSupervisor;
        private System.Windows.Forms.TextBox txtLevantamiento;
        private System.Windows.Forms.TextBox txtSitram;
        private System.Windows.Forms.Label lblSupervisor;
        private System.Windows.Forms.Label lblSitram;
        private System.Windows.Forms.Label lblLevantamiento;
        private System.Windows.Forms.LinkLabel lnkActualizar;
        private System.Windows.Forms.TabPage tabSolicitante;
        private System.Windows.Forms.GroupBox grpSolicitante;
        private System.Windows.Forms.TextBox txtSoliciNombres;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtSoliciMaterno;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cboEsApoderado;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtCISolicitante;
        private System.Windows.Forms.TextBox txtSoliciPaterno;
        private System.Windows.Forms.Label lblSolicitante;
        private System.Windows.Forms.Label label15;
    }
}
