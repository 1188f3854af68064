using System;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Uso or destino grid. The record's tables start with no rows, so the user adds a row by
    /// picking it from the catalog below the grid: the record's USO table takes ListaUsos, its
    /// DESTINO table ListaUsoDestino. Each catalog line, "CODIGO - DESCRIPCION", becomes the row's
    /// description, so it starts with the code that PredioCatastro.CalcularSupUtilConstruida reads
    /// for carports (106, 112).
    /// </summary>
    public partial class CtlDestinoUso : CtlBloqueDatos
    {
        public CtlDestinoUso()
        {
            InitializeComponent();
        }

        public override void SetItemsCollection(ItemsCollection itemscol)
        {
            base.SetItemsCollection(itemscol);
            string lista = itemscol.Descripcion == "DESTINO" ? global::BRIVINO.Catastro.Properties.Resources.ListaUsoDestino
                : global::BRIVINO.Catastro.Properties.Resources.ListaUsos;
            cbxCatalogo.Items.Clear();
            foreach (string linea in lista.Split("\n".ToCharArray()))
            {
                if (linea.Trim() != string.Empty)
                    cbxCatalogo.Items.Add(linea.Trim());
            }
        }

        protected override void updateControls()
        {
            base.updateControls();
            // The base constructor calls this before the catalog exists.
            if (cbxCatalogo != null) cbxCatalogo.Enabled = !SoloLectura;
        }

        private void cbxCatalogo_SelectedIndexChanged(object sender, EventArgs e)
        {
            string desc = cbxCatalogo.SelectedItem as string;
            if (desc == null) return;
            // A row already in the grid is not added again; its value cell is selected instead.
            int fila = -1;
            for (int irow = 0; irow < Count; irow++)
            {
                if (Convert.ToString(dgvBloque[0, irow].Value) == desc) fila = irow;
            }
            if (fila < 0)
            {
                object[] valores = new object[dgvBloque.Columns.Count];
                valores[0] = desc;
                for (int ic = 1; ic < valores.Length; ic++)
                    valores[ic] = decimal.Zero;
                fila = dgvBloque.Rows.Add(valores);
            }
            cbxCatalogo.SelectedIndex = -1;
            dgvBloque.CurrentCell = dgvBloque[1, fila];
            dgvBloque.Focus();
        }
    }
}
