/*
 * Allows one running instance through a named mutex, then compares a version string downloaded
 * from the UPDATE_URL setting with the product version and reports the result in a message box.
 * After that it runs Form1. Any failure in the update check is caught and shown only as a warning,
 * so startup continues.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;

namespace 緊急地震速報通知ソフト {
	static class Program {
		[STAThread]
		static void Main() {
			// createdNew is false when another process already holds this name, and only the
			// process that creates it owns it.
			using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, "緊急地震速報通知ソフト", out bool createdNew)) {
				if (!createdNew) {
					MessageBox.Show("多重起動はできません。", "緊急地震速報通知ソフト");
					mutex.Close();
				}
				else {
					try {
						string NEW_VERSION;
						var wc = new WebClient();
						try {//アプデチェック
							var stream = wc.OpenRead(System.Configuration.ConfigurationManager.AppSettings["UPDATE_URL"]);
							var sr = new StreamReader(stream, System.Text.Encoding.GetEncoding(51932));
							NEW_VERSION = sr.ReadToEnd();
							stream.Close();
							wc.Dispose();
							var CURRENT_VERSION = System.Windows.Forms.Application.ProductVersion;
							var current = new Version(CURRENT_VERSION);
							// A body that is not a version string throws here and lands in the
							// catch below, so it is reported as a connection failure.
							var newest = new Version(NEW_VERSION);
							if (NEW_VERSION != CURRENT_VERSION) {
								if (newest < current) {
									System.Windows.Forms.MessageBox.Show("アップデートはありません。\n(現在のバージョン:Ver." + CURRENT_VERSION + ")", "緊急地震速報通知ソフト アップデート通知", MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else if (newest > current) {
									System.Windows.Forms.MessageBox.Show("アップデートがあります。更新してください。\n(最新バージョン:Ver." + NEW_VERSION + "、現在のバージョン:Ver." + CURRENT_VERSION + ")", "緊急地震速報通知ソフト アップデート通知", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
							}
							else {
								System.Windows.Forms.MessageBox.Show("アップデートはありません。\n(現在のバージョン:Ver." + CURRENT_VERSION + ")", "緊急地震速報通知ソフト アップデート通知", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						catch (Exception) {
							System.Windows.Forms.MessageBox.Show("アップデート確認サーバーが落ちているかインターネットに接続できません。", "緊急地震速報通知ソフト アップデート通知", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						Application.EnableVisualStyles();
						Application.SetCompatibleTextRenderingDefault(false);
						Application.Run(new Form1());
					}
					finally {
						// This runs only on the branch that created, and so owns, the mutex.
						mutex.ReleaseMutex();
						mutex.Close();
					}
				}
			}
		}
	}
}
