namespace BRIVINO.Catastro.Controles
{
    partial class CtlDestinoUso
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlAgregar = new System.Windows.Forms.Panel();
            this.cbxCatalogo = new System.Windows.Forms.ComboBox();
            this.lblAgregar = new System.Windows.Forms.Label();
            this.pnlAgregar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAgregar
            // 
            this.pnlAgregar.Controls.Add(this.cbxCatalogo);
            this.pnlAgregar.Controls.Add(this.lblAgregar);
            this.pnlAgregar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAgregar.Location = new System.Drawing.Point(0, 129);
            this.pnlAgregar.Name = "pnlAgregar";
            this.pnlAgregar.Size = new System.Drawing.Size(234, 21);
            this.pnlAgregar.TabIndex = 1;
            // 
            // cbxCatalogo
            // 
            this.cbxCatalogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxCatalogo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCatalogo.FormattingEnabled = true;
            this.cbxCatalogo.Location = new System.Drawing.Point(52, 0);
            this.cbxCatalogo.Name = "cbxCatalogo";
            this.cbxCatalogo.Size = new System.Drawing.Size(182, 21);
            this.cbxCatalogo.TabIndex = 1;
            this.cbxCatalogo.SelectedIndexChanged += new System.EventHandler(this.cbxCatalogo_SelectedIndexChanged);
            // 
            // lblAgregar
            // 
            this.lblAgregar.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblAgregar.Location = new System.Drawing.Point(0, 0);
            this.lblAgregar.Name = "lblAgregar";
            this.lblAgregar.Size = new System.Drawing.Size(52, 21);
            this.lblAgregar.TabIndex = 0;
            this.lblAgregar.Text = "Agregar:";
            this.lblAgregar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CtlDestinoUso
            // 
            this.Controls.Add(this.pnlAgregar);
            this.Name = "CtlDestinoUso";
            this.pnlAgregar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlAgregar;
        private System.Windows.Forms.ComboBox cbxCatalogo;
        private System.Windows.Forms.Label lblAgregar;
    }
}
