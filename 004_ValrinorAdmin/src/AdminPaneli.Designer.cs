namespace Valrinor.Admin
{
    partial class AdminPaneli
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
            this.txtSerStatus = new System.Windows.Forms.TextBox();
            this.btnParametreEkle = new System.Windows.Forms.Button();
            this.btnServisDurdur = new System.Windows.Forms.Button();
            this.btnServisBaslat = new System.Windows.Forms.Button();
            this.btnServisKaldir = new System.Windows.Forms.Button();
            this.btnServisKur = new System.Windows.Forms.Button();
            this.grpServisDurumu = new System.Windows.Forms.GroupBox();
            this.grpServisDurumu.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSerStatus
            // 
            this.txtSerStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSerStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.txtSerStatus.Location = new System.Drawing.Point(214, 19);
            this.txtSerStatus.Name = "txtSerStatus";
            this.txtSerStatus.ReadOnly = true;
            this.txtSerStatus.Size = new System.Drawing.Size(155, 19);
            this.txtSerStatus.TabIndex = 1;
            // 
            // btnParametreEkle
            // 
            this.btnParametreEkle.Image = global::Valrinor.Admin.Properties.Resources._1489756572_gnome_control_center;
            this.btnParametreEkle.Location = new System.Drawing.Point(608, 27);
            this.btnParametreEkle.Name = "btnParametreEkle";
            this.btnParametreEkle.Size = new System.Drawing.Size(106, 55);
            this.btnParametreEkle.TabIndex = 17;
            this.btnParametreEkle.Text = "Parametreler";
            this.btnParametreEkle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnParametreEkle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnParametreEkle.UseVisualStyleBackColor = true;
            this.btnParametreEkle.Click += new System.EventHandler(this.btnParametreEkle_Click);
            // 
            // btnServisDurdur
            // 
            this.btnServisDurdur.Image = global::Valrinor.Admin.Properties.Resources._1489756450_PauseNormalRed;
            this.btnServisDurdur.Location = new System.Drawing.Point(162, 48);
            this.btnServisDurdur.Name = "btnServisDurdur";
            this.btnServisDurdur.Size = new System.Drawing.Size(106, 31);
            this.btnServisDurdur.TabIndex = 5;
            this.btnServisDurdur.Text = "Durdur";
            this.btnServisDurdur.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnServisDurdur.UseVisualStyleBackColor = true;
            this.btnServisDurdur.Click += new System.EventHandler(this.btnServisDurdur_Click);
            // 
            // btnServisBaslat
            // 
            this.btnServisBaslat.Image = global::Valrinor.Admin.Properties.Resources._1489756321_adept_install;
            this.btnServisBaslat.Location = new System.Drawing.Point(18, 48);
            this.btnServisBaslat.Name = "btnServisBaslat";
            this.btnServisBaslat.Size = new System.Drawing.Size(116, 31);
            this.btnServisBaslat.TabIndex = 4;
            this.btnServisBaslat.Text = "Başlat";
            this.btnServisBaslat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnServisBaslat.UseVisualStyleBackColor = true;
            this.btnServisBaslat.Click += new System.EventHandler(this.btnServisBaslat_Click);
            // 
            // btnServisKaldir
            // 
            this.btnServisKaldir.Image = global::Valrinor.Admin.Properties.Resources._1489756380_trashcan_full;
            this.btnServisKaldir.Location = new System.Drawing.Point(455, 48);
            this.btnServisKaldir.Name = "btnServisKaldir";
            this.btnServisKaldir.Size = new System.Drawing.Size(106, 31);
            this.btnServisKaldir.TabIndex = 3;
            this.btnServisKaldir.Text = "Kaldır";
            this.btnServisKaldir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnServisKaldir.UseVisualStyleBackColor = true;
            this.btnServisKaldir.Click += new System.EventHandler(this.btnServisKaldir_Click);
            // 
            // btnServisKur
            // 
            this.btnServisKur.Image = global::Valrinor.Admin.Properties.Resources._1489756572_gnome_control_center;
            this.btnServisKur.Location = new System.Drawing.Point(299, 48);
            this.btnServisKur.Name = "btnServisKur";
            this.btnServisKur.Size = new System.Drawing.Size(116, 31);
            this.btnServisKur.TabIndex = 2;
            this.btnServisKur.Text = " Kur";
            this.btnServisKur.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnServisKur.UseVisualStyleBackColor = true;
            this.btnServisKur.Click += new System.EventHandler(this.btnServisKur_Click);
            // 
            // grpServisDurumu
            // 
            this.grpServisDurumu.Controls.Add(this.btnServisDurdur);
            this.grpServisDurumu.Controls.Add(this.txtSerStatus);
            this.grpServisDurumu.Controls.Add(this.btnServisBaslat);
            this.grpServisDurumu.Controls.Add(this.btnServisKur);
            this.grpServisDurumu.Controls.Add(this.btnServisKaldir);
            this.grpServisDurumu.Location = new System.Drawing.Point(12, 8);
            this.grpServisDurumu.Name = "grpServisDurumu";
            this.grpServisDurumu.Size = new System.Drawing.Size(568, 91);
            this.grpServisDurumu.TabIndex = 16;
            this.grpServisDurumu.TabStop = false;
            this.grpServisDurumu.Text = "Servis Durumu";
            // 
            // AdminPaneli
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(746, 111);
            this.Controls.Add(this.btnParametreEkle);
            this.Controls.Add(this.grpServisDurumu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdminPaneli";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AdminPaneli";
            this.grpServisDurumu.ResumeLayout(false);
            this.grpServisDurumu.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnServisDurdur;
        private System.Windows.Forms.Button btnServisBaslat;
        private System.Windows.Forms.Button btnServisKaldir;
        private System.Windows.Forms.Button btnServisKur;
        private System.Windows.Forms.TextBox txtSerStatus;
        private System.Windows.Forms.Button btnParametreEkle;
        private System.Windows.Forms.GroupBox grpServisDurumu;
    }
}
