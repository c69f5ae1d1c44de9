namespace 緊急地震速報通知ソフト {
	partial class Form1 {
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.reportTextBox = new System.Windows.Forms.TextBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// reportTextBox
			// 
			this.reportTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportTextBox.Multiline = true;
			this.reportTextBox.Name = "reportTextBox";
			this.reportTextBox.ReadOnly = true;
			this.reportTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.reportTextBox.Text = "緊急地震速報はまだありません。";
			// 
			// statusLabel
			// 
			this.statusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(584, 23);
			this.statusLabel.Text = "受信待ち";
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(584, 361);
			this.Controls.Add(this.reportTextBox);
			this.Controls.Add(this.statusLabel);
			this.Name = "Form1";
			this.Text = "緊急地震速報通知ソフト";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox reportTextBox;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Timer timer1;
	}
}
