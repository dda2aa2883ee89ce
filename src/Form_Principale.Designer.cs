namespace BrameTix
{
    partial class Form_Principale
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

        private void InitializeComponent()
        {
            this.btn_Sauvegarder = new System.Windows.Forms.Button();
            this.btn_Restaurer = new System.Windows.Forms.Button();
            this.chkSQL = new System.Windows.Forms.CheckBox();
            this.chkApache = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Sauvegarder
            // 
            this.btn_Sauvegarder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(195)))), ((int)(((byte)(136)))));
            this.btn_Sauvegarder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Sauvegarder.Location = new System.Drawing.Point(12, 63);
            this.btn_Sauvegarder.Name = "btn_Sauvegarder";
            this.btn_Sauvegarder.Size = new System.Drawing.Size(233, 48);
            this.btn_Sauvegarder.TabIndex = 0;
            this.btn_Sauvegarder.Text = "Sauvegarder";
            this.btn_Sauvegarder.UseVisualStyleBackColor = false;
            this.btn_Sauvegarder.Visible = false;
            this.btn_Sauvegarder.Click += new System.EventHandler(this.btn_Sauvegarder_Click);
            // 
            // btn_Restaurer
            // 
            this.btn_Restaurer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(195)))), ((int)(((byte)(136)))));
            this.btn_Restaurer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Restaurer.Location = new System.Drawing.Point(267, 63);
            this.btn_Restaurer.Name = "btn_Restaurer";
            this.btn_Restaurer.Size = new System.Drawing.Size(233, 48);
            this.btn_Restaurer.TabIndex = 1;
            this.btn_Restaurer.Text = "Restaurer";
            this.btn_Restaurer.UseVisualStyleBackColor = false;
            this.btn_Restaurer.Visible = false;
            this.btn_Restaurer.Click += new System.EventHandler(this.btn_Restaurer_Click);
            // 
            // chkSQL
            // 
            this.chkSQL.AutoSize = true;
            this.chkSQL.ForeColor = System.Drawing.Color.White;
            this.chkSQL.Location = new System.Drawing.Point(12, 40);
            this.chkSQL.Name = "chkSQL";
            this.chkSQL.Size = new System.Drawing.Size(109, 17);
            this.chkSQL.TabIndex = 4;
            this.chkSQL.Text = "Base de données";
            this.chkSQL.UseVisualStyleBackColor = true;
            this.chkSQL.CheckedChanged += new System.EventHandler(this.chkSQL_CheckedChanged);
            // 
            // chkApache
            // 
            this.chkApache.AutoSize = true;
            this.chkApache.ForeColor = System.Drawing.Color.White;
            this.chkApache.Location = new System.Drawing.Point(268, 40);
            this.chkApache.Name = "chkApache";
            this.chkApache.Size = new System.Drawing.Size(117, 17);
            this.chkApache.TabIndex = 5;
            this.chkApache.Text = "Fichiers programme";
            this.chkApache.UseVisualStyleBackColor = true;
            this.chkApache.CheckedChanged += new System.EventHandler(this.chkApache_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(195)))), ((int)(((byte)(136)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(12, 63);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(233, 49);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(195)))), ((int)(((byte)(136)))));
            this.btnAnnuler.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnnuler.Location = new System.Drawing.Point(268, 63);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(236, 49);
            this.btnAnnuler.TabIndex = 7;
            this.btnAnnuler.Text = "Annuler";
            this.btnAnnuler.UseVisualStyleBackColor = false;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.ForeColor = System.Drawing.Color.White;
            this.lblInstructions.Location = new System.Drawing.Point(10, 5);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(57, 20);
            this.lblInstructions.TabIndex = 8;
            this.lblInstructions.Text = "label1";
            // 
            // Form_Principale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(127)))), ((int)(((byte)(1)))));
            this.ClientSize = new System.Drawing.Size(512, 124);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkApache);
            this.Controls.Add(this.chkSQL);
            this.Controls.Add(this.btn_Restaurer);
            this.Controls.Add(this.btn_Sauvegarder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form_Principale";
            this.Text = "TORBETEC - Sauvegarde et restauration";
            this.Load += new System.EventHandler(this.Form_Principale_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btn_Sauvegarder;
        private System.Windows.Forms.Button btn_Restaurer;
        private System.Windows.Forms.CheckBox chkSQL;
        private System.Windows.Forms.CheckBox chkApache;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Label lblInstructions;
    }
}
