namespace EvernoteUploader
{
    partial class SelectHagaki
    {
        /// <summary>
        /// 必要なデザイナ変数です。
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectHagaki));
            this.HagakiList = new System.Windows.Forms.ListView();
            this.comboAlbum = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.photoPreview = new System.Windows.Forms.PictureBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnUpload = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.textLog = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.photoPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // HagakiList
            // 
            this.HagakiList.CheckBoxes = true;
            this.HagakiList.GridLines = true;
            this.HagakiList.Location = new System.Drawing.Point(12, 12);
            this.HagakiList.Name = "HagakiList";
            this.HagakiList.Size = new System.Drawing.Size(338, 232);
            this.HagakiList.TabIndex = 0;
            this.HagakiList.UseCompatibleStateImageBehavior = false;
            this.HagakiList.View = System.Windows.Forms.View.List;
            this.HagakiList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.HagakiList_ItemChecked);
            this.HagakiList.SelectedIndexChanged += new System.EventHandler(this.HagakiList_SelectedIndexChanged);
            // 
            // comboAlbum
            // 
            this.comboAlbum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAlbum.FormattingEnabled = true;
            this.comboAlbum.Location = new System.Drawing.Point(358, 224);
            this.comboAlbum.Name = "comboAlbum";
            this.comboAlbum.Size = new System.Drawing.Size(165, 20);
            this.comboAlbum.TabIndex = 1;
            this.comboAlbum.SelectedIndexChanged += new System.EventHandler(this.comboAlbum_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(356, 209);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "アルバム";
            // 
            // photoPreview
            // 
            this.photoPreview.BackColor = System.Drawing.SystemColors.Window;
            this.photoPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.photoPreview.Location = new System.Drawing.Point(358, 12);
            this.photoPreview.Name = "photoPreview";
            this.photoPreview.Size = new System.Drawing.Size(165, 165);
            this.photoPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.photoPreview.TabIndex = 4;
            this.photoPreview.TabStop = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 323);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(511, 23);
            this.progressBar.TabIndex = 8;
            // 
            // btnUpload
            // 
            this.btnUpload.Enabled = false;
            this.btnUpload.Location = new System.Drawing.Point(367, 352);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 7;
            this.btnUpload.Text = "アップロード";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(12, 352);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(0, 12);
            this.labelStatus.TabIndex = 9;
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(448, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // textLog
            // 
            this.textLog.AcceptsReturn = true;
            this.textLog.AcceptsTab = true;
            this.textLog.Location = new System.Drawing.Point(12, 250);
            this.textLog.MaxLength = 0;
            this.textLog.Multiline = true;
            this.textLog.Name = "textLog";
            this.textLog.ReadOnly = true;
            this.textLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textLog.Size = new System.Drawing.Size(511, 67);
            this.textLog.TabIndex = 11;
            // 
            // SelectHagaki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 387);
            this.Controls.Add(this.textLog);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.photoPreview);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboAlbum);
            this.Controls.Add(this.HagakiList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SelectHagaki";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "筆ぐるめ - はがきアップロード";
            this.Load += new System.EventHandler(this.SelectHagaki_Load);
            this.Shown += new System.EventHandler(this.SelectHagaki_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectHagaki_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.photoPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView HagakiList;
        private System.Windows.Forms.ComboBox comboAlbum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox photoPreview;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox textLog;
    }
}
