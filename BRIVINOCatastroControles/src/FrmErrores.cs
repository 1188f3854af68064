/*
 * Dialog that shows how many errors were found and their text in a read-only, scrolling box. The
 * caller fills it with SetErrores before showing it. ModoInfo changes only the title. Aceptar
 * returns DialogResult.OK and is the accept button, so Enter also closes the dialog.
 */
using System.Text;
using System.Windows.Forms;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Lista los errores encontrados con su cantidad.
    /// </summary>
    public class FrmErrores : Form
    {
        private Label lblCantidad;
        private TextBox txtErrores;
        private Button btnAceptar;
        private bool _modoInfo;

        public FrmErrores()
        {
            InitializeComponent();
        }

        public void SetErrores(StringBuilder errores, int cantidad)
        {
            lblCantidad.Text = "Errores encontrados: " + cantidad;
            // A null builder leaves the box empty.
            txtErrores.Text = errores != null ? errores.ToString() : string.Empty;
        }

        /// <summary>
        /// Solo informa: el título lo dice.
        /// </summary>
        public bool ModoInfo
        {
            get { return _modoInfo; }
            set { _modoInfo = value; this.Text = value ? "Información de errores" : "Errores"; }
        }

        private void InitializeComponent()
        {
            this.lblCantidad = new Label();
            this.txtErrores = new TextBox();
            this.btnAceptar = new Button();
            this.SuspendLayout();
            this.lblCantidad.Location = new System.Drawing.Point(12, 9);
            this.lblCantidad.Size = new System.Drawing.Size(460, 20);
            this.txtErrores.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtErrores.Location = new System.Drawing.Point(12, 32);
            this.txtErrores.Multiline = true;
            this.txtErrores.ReadOnly = true;
            this.txtErrores.ScrollBars = ScrollBars.Both;
            this.txtErrores.Size = new System.Drawing.Size(460, 280);
            this.btnAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAceptar.DialogResult = DialogResult.OK;
            this.btnAceptar.Location = new System.Drawing.Point(372, 320);
            this.btnAceptar.Size = new System.Drawing.Size(100, 28);
            this.btnAceptar.Text = "Aceptar";
            this.AcceptButton = this.btnAceptar;
            this.ClientSize = new System.Drawing.Size(484, 360);
            this.Controls.Add(this.lblCantidad);
            this.Controls.Add(this.txtErrores);
            this.Controls.Add(this.btnAceptar);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Errores";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
