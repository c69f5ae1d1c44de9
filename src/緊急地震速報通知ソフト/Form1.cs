/*
 * Polls the feed URL named by the EEW_URL app setting on each timer tick and parses the body with
 * Json.FromJson. The report box is rewritten only when the event id or serial differs from the
 * last report shown. Any failure changes only the status label, so the last good report stays on
 * screen.
 */
using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Windows.Forms;
using EEW;

namespace 緊急地震速報通知ソフト {
	public partial class Form1 : Form {
		/// <summary>
		/// Last report written to the box, null until the first one. It is used only to skip
		/// repeats.
		/// </summary>
		Json shown;

		public Form1() {
			InitializeComponent();
		}

		private async void timer1_Tick(object sender, EventArgs e) {
			// Stopping the timer during the await keeps a slow download from overlapping the next
			// tick. The finally block restarts it on every path, including the early returns.
			timer1.Stop();
			try {
				Json data;
				using (var wc = new WebClient()) {
					wc.Encoding = Encoding.UTF8;
					data = Json.FromJson(await wc.DownloadStringTaskAsync(ConfigurationManager.AppSettings["EEW_URL"]));
				}
				if (data.ParseStatus != "Success") {
					statusLabel.Text = "速報を解析できませんでした。(ParseStatus: " + data.ParseStatus + ")";
					return;
				}
				statusLabel.Text = "受信中";
				// A repeat of the same event and serial returns before redrawing, so Activate does
				// not pull the window forward every second.
				if (shown != null && data.EventId == shown.EventId && data.Serial == shown.Serial) {
					return;
				}
				var text = new StringBuilder();
				text.AppendLine(data.Title.String + " " + data.Status.String + " " + data.Type.String + " 第" + data.Serial + "報");
				text.AppendLine("発表時刻: " + data.AnnouncedTime.String + "  発生時刻: " + data.OriginTime.String);
				text.AppendLine("震源: " + data.Hypocenter.Name + "  マグニチュード: " + data.Hypocenter.Magnitude.String + "  深さ: " + data.Hypocenter.Location.Depth.String);
				text.AppendLine("最大震度: " + data.MaxIntensity.String);
				if (data.Warn) {
					text.AppendLine("警報地域: " + string.Join("、", data.WarnForecast.Regions));
				}
				foreach (var forecast in data.Forecast) {
					// A null arrival time prints just the condition, as for a region the main
					// shock has already reached.
					text.AppendLine(forecast.Intensity.Name + "  " + forecast.Intensity.Description + "  " + forecast.Arrival.Condition + " " + forecast.Arrival.Time?.ToString("HH:mm:ss"));
				}
				reportTextBox.Text = text.ToString();
				shown = data;
				Activate();
			}
			catch (WebException) {
				statusLabel.Text = "緊急地震速報サーバーに接続できません。";
			}
			catch (Exception) {
				statusLabel.Text = "受信したデータは緊急地震速報ではありません。";
			}
			finally {
				timer1.Start();
			}
		}
	}
}
