using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIVINO.Catastro.Datos;

namespace BRIVINO.Catastro.Controles
{
    public class FrmMetadatos : Form
    {

        protected List<string> lstExcluir = new List<string>{"NUMERO_PISOS", "NUMERO_SOTANOS", "NUMERO_BLOQUES",
        "PROFESIONAL_1","NUMERO_REGISTRO_1", "TELEFONO", "E_MAIL", "NOMBRE_SOLICITANTE", "CATASTRO_TIMESTAMP", 
        "ArchivoFuente", "FECHA_REGISTRO", "FactorEscalaDibujo", "ErroresFormulario", 
        "VISTA_IMPRESION", "CAPAS_ADICIONALES", "FECHA_CONTROL","DWGPREFIX" };

        protected List<string> lstIncluir = new List<string>{
            "PLANO_CONSTRUC_NUMERO","PLANO_CONSTRUC_FECHA","NOMBRE_SUPERVISOR","NUMERO_SITRAM",
            "ID_LEVANTAMIENTO","NOMBRE_PLANIMETRIA","ZONA_REFERENCIAL",
            "DIRECCION_REFERENCIAL","DESCRIPCION_AREA_OTRA",
            "PATRON_ASENTAMIENTO","ANCHO_VIA_CATASTRO","NUMERO_TRAMITE",
            "ESCALA_UBICACION"
        };

        protected List<string> lstNuevos = new List<string>();

        private DataGridView dgvAtts;
        private Button btnCancelar;
        private Button btnAceptar;
        private DataGridViewTextBoxColumn AttKey;
        private DataGridViewTextBoxColumn AttValue;

        public FrmMetadatos()
        {
            InitializeComponent();
        }

        protected List<string> clonarLista(List<string> lista)
        {
            List<string> r = new List<string>();

            foreach (var elem in lista) r.Add(elem);
            return r;
        }

        public void SetValues(Dictionary<string, string> atts)
        {

            lstNuevos.Clear();

            //Clonar la lista predeterminada
            var lstAttTemp = clonarLista(lstIncluir);

            dgvAtts.Rows.Clear();
            foreach (var par in atts)
            {
                int indexRow = dgvAtts.Rows.Add(par.Key, par.Value);
                if (lstExcluir.Contains(par.Key))
                {
                    dgvAtts.Rows[indexRow].Visible = false;//no mostrar
                    dgvAtts.Rows[indexRow].Tag = "NoBorrar";
                    dgvAtts.Rows[indexRow].ReadOnly = true;

                }
                else
                    if (lstAttTemp.Contains(par.Key))
                    {
                        dgvAtts.Rows[indexRow].Tag = "NoBorrar";
                        dgvAtts.Rows[indexRow].Cells[0].ReadOnly = true;
                        lstAttTemp.Remove(par.Key);
                    }
                    else
                    {
                        dgvAtts.Rows[indexRow].Tag = "Borrar";
                        lstNuevos.Add(par.Key);
                    }
            }
            //Agregar claves que se requieren y que faltan
            foreach (var key in lstAttTemp)
            {
                int fila = dgvAtts.Rows.Add(key, "");
                dgvAtts.Rows[fila].Tag = "NoBorrar";
                dgvAtts.Rows[fila].Cells[0].ReadOnly = true;
            }
        }

        public Dictionary<string, string> GetValues()
        {
            Dictionary<string, string> attRet = new Dictionary<string, string>();
            foreach (DataGridViewRow fila in dgvAtts.Rows)
            {
                string key = fila.Cells[0].Value as string;
                string value = fila.Cells[1].Value as string;

                if (!string.IsNullOrWhiteSpace(key))
                    if (!attRet.ContainsKey(key)) //Para evitar que se dupliquen los elementos
                        attRet.Add(key, value);
            }

            return attRet;
        }

        public void SaveTo(Dictionary<string, string> atts)
        {
            if (atts == null) return;
            var tmp = GetValues();
            foreach (var key in lstNuevos)
                if (!tmp.ContainsKey(key)) atts.Remove(key); //claves propias borradas en la grilla
            foreach (var par in tmp)
            {
                string key = par.Key;
                string v = par.Value;
                if (atts.ContainsKey(key))
                    atts[key] = v;
                else
                    atts.Add(key, v);
            }
        }

        private void dgvAtts_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            var row = e.Row;
            var tag = row.Tag as string;
            if (tag == "NoBorrar")
            {
                e.Cancel = true; return;
            }

            DialogResult ret = MessageBox.Show("Esta seguro que desea eliminar las filas seleccionadas?\r\n"
                + dgvAtts.SelectedRows.Count + " claves serán borradas!", "Claves", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (ret == DialogResult.Cancel)
                e.Cancel = true;
        }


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
            this.dgvAtts = new System.Windows.Forms.DataGridView();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.AttKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AttValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtts)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvAtts
            // 
            this.dgvAtts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvAtts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAtts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AttKey,
            this.AttValue});
            this.dgvAtts.Location = new System.Drawing.Point(17, 16);
            this.dgvAtts.Margin = new System.Windows.Forms.Padding(4);
            this.dgvAtts.Name = "dgvAtts";
            this.dgvAtts.Size = new System.Drawing.Size(593, 480);
            this.dgvAtts.TabIndex = 0;
            this.dgvAtts.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvAtts_UserDeletingRow);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelar.Location = new System.Drawing.Point(509, 503);
            this.btnCancelar.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(100, 28);
            this.btnCancelar.TabIndex = 1;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAceptar.Location = new System.Drawing.Point(401, 504);
            this.btnAceptar.Margin = new System.Windows.Forms.Padding(4);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(100, 28);
            this.btnAceptar.TabIndex = 2;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            // 
            // AttKey
            // 
            this.AttKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AttKey.FillWeight = 40F;
            this.AttKey.HeaderText = "Clave";
            this.AttKey.Name = "AttKey";
            this.AttKey.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AttValue
            // 
            this.AttValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AttValue.FillWeight = 60F;
            this.AttValue.HeaderText = "Valor";
            this.AttValue.Name = "AttValue";
            this.AttValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FrmMetadatos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 546);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.dgvAtts);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.Name = "FrmMetadatos";
            this.Text = "Metadatos Predio";
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtts)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion

    }
}
