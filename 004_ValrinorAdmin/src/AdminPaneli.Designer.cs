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
            this.button1 = new System.Windows.Forms.Button();
            this.btnServisDurdur = new System.Windows.Forms.Button();
            this.btnServisBaslat = new System.Windows.Forms.Button();
            this.btnServisKaldir = new System.Windows.Forms.Button();
            this.btnServisKur = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox2.SuspendLayout();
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
            // button1
            // 
            this.button1.Image = global::Valrinor.Admin.Properties.Resources._1489756572_gnome_control_center;
            this.button1.Location = new System.Drawing.Point(608, 27);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(106, 55);
            this.button1.TabIndex = 17;
            this.button1.Text = "Parametreler";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnParametreEkle_Click);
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnServisDurdur);
            this.groupBox2.Controls.Add(this.txtSerStatus);
            this.groupBox2.Controls.Add(this.btnServisBaslat);
            this.groupBox2.Controls.Add(this.btnServisKur);
            this.groupBox2.Controls.Add(this.btnServisKaldir);
            this.groupBox2.Location = new System.Drawing.Point(12, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(568, 91);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Servis Durumu";
            // 
            // AdminPaneli
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(746, 111);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdminPaneli";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AdminPaneli";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnServisDurdur;
        private System.Windows.Forms.Button btnServisBaslat;
        private System.Windows.Forms.Button btnServisKaldir;
        private System.Windows.Forms.Button btnServisKur;
        private System.Windows.Forms.TextBox txtSerStatus;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
