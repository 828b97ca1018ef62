namespace PELVIRIX
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.button_update = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxComPort = new System.Windows.Forms.ComboBox();
            this.button_select = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button_close = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar_main = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.label_state = new System.Windows.Forms.Label();
            this.textBox_ver = new System.Windows.Forms.TextBox();
            this.textBox_rev = new System.Windows.Forms.TextBox();
            this.label_ver = new System.Windows.Forms.Label();
            this.label_rev = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_cs = new System.Windows.Forms.Label();
            this.textBox_cs = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button_update
            // 
            this.button_update.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_update.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_update.Location = new System.Drawing.Point(12, 102);
            this.button_update.Name = "button_update";
            this.button_update.Size = new System.Drawing.Size(117, 22);
            this.button_update.TabIndex = 2;
            this.button_update.Text = "Update Start";
            this.button_update.UseVisualStyleBackColor = false;
            this.button_update.Click += new System.EventHandler(this.button_write_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(10, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "COM Port";
            // 
            // cbxComPort
            // 
            this.cbxComPort.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cbxComPort.FormattingEnabled = true;
            this.cbxComPort.Location = new System.Drawing.Point(71, 19);
            this.cbxComPort.Name = "cbxComPort";
            this.cbxComPort.Size = new System.Drawing.Size(104, 20);
            this.cbxComPort.TabIndex = 0;
            this.cbxComPort.DropDown += new System.EventHandler(this.cbxComPort_DropDown);
            this.cbxComPort.TextChanged += new System.EventHandler(this.cbxComPort_TextChanged);
            this.cbxComPort.Click += new System.EventHandler(this.cbxComPort_Click);
            // 
            // button_select
            // 
            this.button_select.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_select.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_select.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_select.Location = new System.Drawing.Point(12, 54);
            this.button_select.Name = "button_select";
            this.button_select.Size = new System.Drawing.Size(117, 22);
            this.button_select.TabIndex = 1;
            this.button_select.Text = "Browse File";
            this.button_select.UseVisualStyleBackColor = false;
            this.button_select.Click += new System.EventHandler(this.button_select_Click);
            // 
            // textBox1
            // 
            this.textBox1.AllowDrop = true;
            this.textBox1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.textBox1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.textBox1.Location = new System.Drawing.Point(135, 56);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(326, 19);
            this.textBox1.TabIndex = 6;
            this.textBox1.TabStop = false;
            this.textBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox1_DragDrop);
            this.textBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox1_DragEnter);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // button_close
            // 
            this.button_close.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_close.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_close.Location = new System.Drawing.Point(344, 159);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(117, 22);
            this.button_close.TabIndex = 3;
            this.button_close.Text = "Close";
            this.button_close.UseVisualStyleBackColor = false;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(439, 190);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "V3R0";
            // 
            // progressBar_main
            // 
            this.progressBar_main.Location = new System.Drawing.Point(12, 130);
            this.progressBar_main.Name = "progressBar_main";
            this.progressBar_main.Size = new System.Drawing.Size(449, 23);
            this.progressBar_main.TabIndex = 10;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            // 
            // label_state
            // 
            this.label_state.AutoSize = true;
            this.label_state.Location = new System.Drawing.Point(137, 108);
            this.label_state.Name = "label_state";
            this.label_state.Size = new System.Drawing.Size(322, 12);
            this.label_state.TabIndex = 11;
            this.label_state.Text = "Connect Checking...  (This process may take several minutes)";
            // 
            // textBox_ver
            // 
            this.textBox_ver.Enabled = false;
            this.textBox_ver.Location = new System.Drawing.Point(199, 81);
            this.textBox_ver.Name = "textBox_ver";
            this.textBox_ver.Size = new System.Drawing.Size(31, 19);
            this.textBox_ver.TabIndex = 12;
            // 
            // textBox_rev
            // 
            this.textBox_rev.Enabled = false;
            this.textBox_rev.Location = new System.Drawing.Point(272, 81);
            this.textBox_rev.Name = "textBox_rev";
            this.textBox_rev.Size = new System.Drawing.Size(31, 19);
            this.textBox_rev.TabIndex = 13;
            // 
            // label_ver
            // 
            this.label_ver.AutoSize = true;
            this.label_ver.Location = new System.Drawing.Point(170, 84);
            this.label_ver.Name = "label_ver";
            this.label_ver.Size = new System.Drawing.Size(23, 12);
            this.label_ver.TabIndex = 14;
            this.label_ver.Text = "Ver";
            // 
            // label_rev
            // 
            this.label_rev.AutoSize = true;
            this.label_rev.Location = new System.Drawing.Point(241, 84);
            this.label_rev.Name = "label_rev";
            this.label_rev.Size = new System.Drawing.Size(25, 12);
            this.label_rev.TabIndex = 15;
            this.label_rev.Text = "Rev";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(414, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(50, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // label_cs
            // 
            this.label_cs.AutoSize = true;
            this.label_cs.Location = new System.Drawing.Point(320, 84);
            this.label_cs.Name = "label_cs";
            this.label_cs.Size = new System.Drawing.Size(59, 12);
            this.label_cs.TabIndex = 17;
            this.label_cs.Text = "CheckSum";
            // 
            // textBox_cs
            // 
            this.textBox_cs.Enabled = false;
            this.textBox_cs.Location = new System.Drawing.Point(385, 81);
            this.textBox_cs.Name = "textBox_cs";
            this.textBox_cs.Size = new System.Drawing.Size(75, 19);
            this.textBox_cs.TabIndex = 18;
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(473, 202);
            this.Controls.Add(this.textBox_cs);
            this.Controls.Add(this.label_cs);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label_rev);
            this.Controls.Add(this.label_ver);
            this.Controls.Add(this.textBox_rev);
            this.Controls.Add(this.textBox_ver);
            this.Controls.Add(this.label_state);
            this.Controls.Add(this.progressBar_main);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button_select);
            this.Controls.Add(this.cbxComPort);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button_update);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "GARDANO-IRDU F/W Update Tool";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button button_update;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbxComPort;
        private System.Windows.Forms.Button button_select;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button_close;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar_main;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label label_state;
        private System.Windows.Forms.TextBox textBox_ver;
        private System.Windows.Forms.TextBox textBox_rev;
        private System.Windows.Forms.Label label_ver;
        private System.Windows.Forms.Label label_rev;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label_cs;
        private System.Windows.Forms.TextBox textBox_cs;
    }
}
