/*
 * Runs the real Form1 against a local HttpListener that serves whatever eew.json currently holds.
 * Each test rewrites or deletes that file and then pumps the form's messages until a control shows
 * the expected text. The file and the static delay are shared by all tests.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using 緊急地震速報通知ソフト;
using Xunit;

// The tests' App.config points the feed at this server, which answers with eew.json in the current folder.
public class Form1Tests {
	/// <summary>
	/// Milliseconds the server sleeps before each answer. Only the slow-feed test sets it, then
	/// puts it back to 0.
	/// </summary>
	static int delay;

	/// <summary>
	/// The static constructor starts the server once. The background thread lets the test process
	/// exit while it is still blocked in GetContext.
	/// </summary>
	static Form1Tests() {
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:8765/");
		listener.Start();
		new Thread(() => {
			while (true) {
				// Requests are answered one at a time, in arrival order.
				var context = listener.GetContext();
				Thread.Sleep(delay);
				if (File.Exists("eew.json")) {
					var body = File.ReadAllBytes("eew.json");
					context.Response.OutputStream.Write(body, 0, body.Length);
				}
				else {
					// A deleted file gives a 404, which the form reports as a failed connection.
					context.Response.StatusCode = 404;
				}
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
	}

	/// <summary>
	/// Polls for up to 10 s. DoEvents lets the form's timer tick and its await continuations run on
	/// this thread. The final Assert turns a timeout into a readable failure.
	/// </summary>
	static void WaitFor(Form1 form, string control, string text) {
		var clock = Stopwatch.StartNew();
		while (!form.Controls[control].Text.Contains(text) && clock.ElapsedMilliseconds < 10000) {
			Application.DoEvents();
			Thread.Sleep(20);
		}
		Assert.Contains(text, form.Controls[control].Text);
	}

	[Fact]
	public void ShowsReportThenLaterSerial() {
		File.WriteAllText("eew.json", JsonTests.Report);
		using (var form = new Form1()) {
			form.Show();
			WaitFor(form, "reportTextBox", "福島県沖");
			var text = form.Controls["reportTextBox"].Text;
			Assert.Contains("第1報", text);
			Assert.Contains("マグニチュード: 6.1", text);
			Assert.Contains("最大震度: 5弱", text);
			Assert.Contains("警報地域: 福島県浜通り、宮城県南部", text);
			Assert.Contains("福島県浜通り  震度5弱  既に主要動到達と推測", text);
			Assert.Contains("宮城県南部  震度4  未到達と推測 12:00:15", text);
			// Only the serial changes, so the form's repeat check lets the new report through.
			File.WriteAllText("eew.json", JsonTests.Report.Replace("\"Serial\": 1", "\"Serial\": 2"));
			WaitFor(form, "reportTextBox", "第2報");
		}
	}

	[Fact]
	public void KeepsReportWhenFeedFails() {
		File.WriteAllText("eew.json", JsonTests.Report);
		using (var form = new Form1()) {
			form.Show();
			WaitFor(form, "reportTextBox", "福島県沖");
			// Feeds a missing file, then non-JSON, then a failed ParseStatus. The first report
			// must survive all three.
			File.Delete("eew.json");
			WaitFor(form, "statusLabel", "接続できません");
			File.WriteAllText("eew.json", "<html>");
			WaitFor(form, "statusLabel", "緊急地震速報ではありません");
			File.WriteAllText("eew.json", JsonTests.Report.Replace("\"Success\"", "\"Error\""));
			WaitFor(form, "statusLabel", "ParseStatus: Error");
			Assert.Contains("福島県沖", form.Controls["reportTextBox"].Text);
		}
	}

	[Fact]
	public void StaysResponsiveWhileFeedIsSlow() {
		File.WriteAllText("eew.json", JsonTests.Report);
		delay = 3000;
		using (var form = new Form1()) {
			form.Show();
			// 4500 ms covers the 3000 ms server delay plus up to one 1000 ms tick. Every DoEvents
			// call must return within 1 s, which shows the download does not block the UI thread.
			var slowAnswer = Task.Delay(4500);
			while (!slowAnswer.IsCompleted) {
				var clock = Stopwatch.StartNew();
				Application.DoEvents();
				Assert.InRange(clock.ElapsedMilliseconds, 0, 1000);
				Thread.Sleep(20);
			}
			WaitFor(form, "reportTextBox", "福島県沖");
		}
		delay = 0;
	}
}
