using System.Drawing;
namespace BRIVINO.Catastro.Controles
{
    partial class CtlSuperficies
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtSupUtilDD = new System.Windows.Forms.TextBox();
            this.textBox11 = new System.Windows.Forms.TextBox();
            this.txtSupActual = new System.Windows.Forms.TextBox();
            this.txtSupExcedente = new System.Windows.Forms.TextBox();
            this.textBox29 = new System.Windows.Forms.TextBox();
            this.txtSupLevantada = new System.Windows.Forms.TextBox();
            this.txtSupConstruida = new System.Windows.Forms.TextBox();
            this.textBox40 = new System.Windows.Forms.TextBox();
            this.textBox41 = new System.Windows.Forms.TextBox();
            this.textBox42 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtSupConsDD = new System.Windows.Forms.TextBox();
            this.txtSupLevDD = new System.Windows.Forms.TextBox();
            this.btnInforExcedente = new System.Windows.Forms.Button();
            this.cbxTipoArea = new System.Windows.Forms.ComboBox();
            this.txtSupTestimonio = new System.Windows.Forms.TextBox();
            this.txtSupUtil0 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtSupUtilDD
            // 
            this.txtSupUtilDD.BackColor = System.Drawing.Color.White;
            this.txtSupUtilDD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupUtilDD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSupUtilDD.Location = new System.Drawing.Point(254, 97);
            this.txtSupUtilDD.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupUtilDD.Name = "txtSupUtilDD";
            this.txtSupUtilDD.Size = new System.Drawing.Size(66, 20);
            this.txtSupUtilDD.TabIndex = 17;
            this.txtSupUtilDD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.txtSupUtilDD, "Superficie util corregida, se\r\nusara para la impresion en\r\nel formulario.");
            this.txtSupUtilDD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumero_KeyPress);
            this.txtSupUtilDD.Leave += new System.EventHandler(this.txtNumero_Leave);
            // 
            // textBox11
            // 
            this.textBox11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox11.Location = new System.Drawing.Point(0, 97);
            this.textBox11.Margin = new System.Windows.Forms.Padding(0);
            this.textBox11.Name = "textBox11";
            this.textBox11.ReadOnly = true;
            this.textBox11.Size = new System.Drawing.Size(186, 20);
            this.textBox11.TabIndex = 15;
            this.textBox11.TabStop = false;
            this.textBox11.Text = "SUPERFICIE TERRENO UTIL";
            // 
            // txtSupActual
            // 
            this.txtSupActual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupActual.Location = new System.Drawing.Point(185, 78);
            this.txtSupActual.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupActual.Name = "txtSupActual";
            this.txtSupActual.ReadOnly = true;
            this.txtSupActual.Size = new System.Drawing.Size(70, 20);
            this.txtSupActual.TabIndex = 12;
            this.txtSupActual.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSupActual.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumero_KeyPress);
            this.txtSupActual.Leave += new System.EventHandler(this.txtNumero_Leave);
            // 
            // txtSupExcedente
            // 
            this.txtSupExcedente.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupExcedente.Location = new System.Drawing.Point(185, 59);
            this.txtSupExcedente.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupExcedente.Name = "txtSupExcedente";
            this.txtSupExcedente.ReadOnly = true;
            this.txtSupExcedente.Size = new System.Drawing.Size(70, 20);
            this.txtSupExcedente.TabIndex = 10;
            this.txtSupExcedente.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox29
            // 
            this.textBox29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox29.Location = new System.Drawing.Point(0, 59);
            this.textBox29.Margin = new System.Windows.Forms.Padding(0);
            this.textBox29.Name = "textBox29";
            this.textBox29.ReadOnly = true;
            this.textBox29.Size = new System.Drawing.Size(186, 20);
            this.textBox29.TabIndex = 8;
            this.textBox29.TabStop = false;
            this.textBox29.Text = "AREA EXCEDENTE";
            // 
            // txtSupLevantada
            // 
            this.txtSupLevantada.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupLevantada.Location = new System.Drawing.Point(185, 21);
            this.txtSupLevantada.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupLevantada.Name = "txtSupLevantada";
            this.txtSupLevantada.ReadOnly = true;
            this.txtSupLevantada.Size = new System.Drawing.Size(70, 20);
            this.txtSupLevantada.TabIndex = 4;
            this.txtSupLevantada.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtSupConstruida
            // 
            this.txtSupConstruida.BackColor = System.Drawing.SystemColors.Control;
            this.txtSupConstruida.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupConstruida.Location = new System.Drawing.Point(185, 0);
            this.txtSupConstruida.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupConstruida.Name = "txtSupConstruida";
            this.txtSupConstruida.ReadOnly = true;
            this.txtSupConstruida.Size = new System.Drawing.Size(70, 20);
            this.txtSupConstruida.TabIndex = 1;
            this.txtSupConstruida.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox40
            // 
            this.textBox40.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox40.Location = new System.Drawing.Point(0, 40);
            this.textBox40.Margin = new System.Windows.Forms.Padding(0);
            this.textBox40.Name = "textBox40";
            this.textBox40.ReadOnly = true;
            this.textBox40.Size = new System.Drawing.Size(186, 20);
            this.textBox40.TabIndex = 6;
            this.textBox40.TabStop = false;
            this.textBox40.Text = "SUP. SEGUN TESTIMONIO";
            // 
            // textBox41
            // 
            this.textBox41.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox41.Location = new System.Drawing.Point(0, 21);
            this.textBox41.Margin = new System.Windows.Forms.Padding(0);
            this.textBox41.Name = "textBox41";
            this.textBox41.ReadOnly = true;
            this.textBox41.Size = new System.Drawing.Size(186, 20);
            this.textBox41.TabIndex = 3;
            this.textBox41.TabStop = false;
            this.textBox41.Text = "SUP. SEGUN LEVANTAMIENTO";
            // 
            // textBox42
            // 
            this.textBox42.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox42.Location = new System.Drawing.Point(0, 0);
            this.textBox42.Margin = new System.Windows.Forms.Padding(0);
            this.textBox42.Name = "textBox42";
            this.textBox42.ReadOnly = true;
            this.textBox42.Size = new System.Drawing.Size(186, 20);
            this.textBox42.TabIndex = 0;
            this.textBox42.TabStop = false;
            this.textBox42.Text = "SUPERFICIE TOTAL CONSTRUIDA";
            // 
            // txtSupConsDD
            // 
            this.txtSupConsDD.BackColor = System.Drawing.Color.White;
            this.txtSupConsDD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupConsDD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSupConsDD.Location = new System.Drawing.Point(254, 0);
            this.txtSupConsDD.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupConsDD.Name = "txtSupConsDD";
            this.txtSupConsDD.Size = new System.Drawing.Size(66, 20);
            this.txtSupConsDD.TabIndex = 2;
            this.txtSupConsDD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.txtSupConsDD, "Sup. construida corregida,\r\nsi se especifica se usara\r\npara la impresion en el\r\nf" +
        "ormulario.");
            this.txtSupConsDD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumero_KeyPress);
            this.txtSupConsDD.Leave += new System.EventHandler(this.txtNumero_Leave);
            // 
            // txtSupLevDD
            // 
            this.txtSupLevDD.BackColor = System.Drawing.Color.White;
            this.txtSupLevDD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupLevDD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSupLevDD.Location = new System.Drawing.Point(254, 21);
            this.txtSupLevDD.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupLevDD.Name = "txtSupLevDD";
            this.txtSupLevDD.Size = new System.Drawing.Size(66, 20);
            this.txtSupLevDD.TabIndex = 5;
            this.txtSupLevDD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.txtSupLevDD, "Sup. levantamiento corregida,\r\nse usara para la impresion en\r\nel formulario.");
            this.txtSupLevDD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumero_KeyPress);
            this.txtSupLevDD.Leave += new System.EventHandler(this.txtNumero_Leave);
            // 
            // btnInforExcedente
            // 
            this.btnInforExcedente.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnInforExcedente.FlatAppearance.BorderSize = 0;
            this.btnInforExcedente.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInforExcedente.Image = global::BRIVINO.Catastro.Controles.Properties.Resources.information;
            this.btnInforExcedente.Location = new System.Drawing.Point(257, 59);
            this.btnInforExcedente.Margin = new System.Windows.Forms.Padding(0);
            this.btnInforExcedente.Name = "btnInforExcedente";
            this.btnInforExcedente.Size = new System.Drawing.Size(18, 18);
            this.btnInforExcedente.TabIndex = 9;
            this.btnInforExcedente.UseVisualStyleBackColor = true;
            this.btnInforExcedente.Visible = false;
            // 
            // cbxTipoArea
            // 
            this.cbxTipoArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTipoArea.FormattingEnabled = true;
            this.cbxTipoArea.Location = new System.Drawing.Point(0, 77);
            this.cbxTipoArea.Margin = new System.Windows.Forms.Padding(0);
            this.cbxTipoArea.Name = "cbxTipoArea";
            this.cbxTipoArea.Size = new System.Drawing.Size(186, 21);
            this.cbxTipoArea.TabIndex = 11;
            this.cbxTipoArea.SelectedIndexChanged += new System.EventHandler(this.cbxTipoVia_SelectedIndexChanged);
            // 
            // txtSupTestimonio
            // 
            this.txtSupTestimonio.BackColor = System.Drawing.Color.White;
            this.txtSupTestimonio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupTestimonio.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSupTestimonio.Location = new System.Drawing.Point(185, 40);
            this.txtSupTestimonio.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupTestimonio.Name = "txtSupTestimonio";
            this.txtSupTestimonio.Size = new System.Drawing.Size(70, 20);
            this.txtSupTestimonio.TabIndex = 7;
            this.txtSupTestimonio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSupTestimonio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumero_KeyPress);
            this.txtSupTestimonio.Leave += new System.EventHandler(this.txtNumero_Leave);
            // 
            // txtSupUtil0
            // 
            this.txtSupUtil0.BackColor = System.Drawing.SystemColors.Control;
            this.txtSupUtil0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupUtil0.Location = new System.Drawing.Point(185, 97);
            this.txtSupUtil0.Margin = new System.Windows.Forms.Padding(0);
            this.txtSupUtil0.Name = "txtSupUtil0";
            this.txtSupUtil0.ReadOnly = true;
            this.txtSupUtil0.Size = new System.Drawing.Size(70, 20);
            this.txtSupUtil0.TabIndex = 16;
            this.txtSupUtil0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox4
            // 
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox4.Location = new System.Drawing.Point(254, 40);
            this.textBox4.Margin = new System.Windows.Forms.Padding(0);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(66, 58);
            this.textBox4.TabIndex = 90;
            this.textBox4.TabStop = false;
            // 
            // CtlSuperficies
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtSupUtil0);
            this.Controls.Add(this.txtSupLevDD);
            this.Controls.Add(this.txtSupConsDD);
            this.Controls.Add(this.txtSupTestimonio);
            this.Controls.Add(this.cbxTipoArea);
            this.Controls.Add(this.btnInforExcedente);
            this.Controls.Add(this.txtSupUtilDD);
            this.Controls.Add(this.textBox11);
            this.Controls.Add(this.txtSupActual);
            this.Controls.Add(this.txtSupExcedente);
            this.Controls.Add(this.textBox29);
            this.Controls.Add(this.txtSupLevantada);
            this.Controls.Add(this.txtSupConstruida);
            this.Controls.Add(this.textBox40);
            this.Controls.Add(this.textBox41);
            this.Controls.Add(this.textBox42);
            this.Controls.Add(this.textBox4);
            this.Name = "CtlSuperficies";
            this.Size = new System.Drawing.Size(320, 119);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox txtSupUtilDD;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.TextBox txtSupActual;
        private System.Windows.Forms.TextBox txtSupExcedente;
        private System.Windows.Forms.TextBox textBox29;
        private System.Windows.Forms.TextBox txtSupLevantada;
        private System.Windows.Forms.TextBox txtSupConstruida;
        private System.Windows.Forms.TextBox textBox40;
        private System.Windows.Forms.TextBox textBox41;
        private System.Windows.Forms.TextBox textBox42;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnInforExcedente;
        private System.Windows.Forms.ComboBox cbxTipoArea;
        private System.Windows.Forms.TextBox txtSupTestimonio;
        private System.Windows.Forms.TextBox txtSupConsDD;
        private System.Windows.Forms.TextBox txtSupLevDD;
        private System.Windows.Forms.TextBox txtSupUtil0;
        private System.Windows.Forms.TextBox textBox4;
    }
}
