/*
 * Checks the values Json.FromJson reads from report.json, and that ToJson output parses back to
 * the same values.
 */
using System;
using System.IO;
using EEW;
using Xunit;

public class JsonTests {
	/// <summary>
	/// Loaded once from the build output folder and also used by Form1Tests.
	/// </summary>
	public static readonly string Report = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "report.json"));

	[Fact]
	public void ReadsReportAndWritesItBack() {
		// The same assertions run on the direct parse and on the round trip.
		foreach (var data in new[] { Json.FromJson(Report), Json.FromJson(Json.FromJson(Report).ToJson()) }) {
			Assert.Equal("Success", data.ParseStatus);
			Assert.Equal("20261210120000", data.EventId);
			Assert.Equal(1, data.Serial);
			Assert.Equal("福島県沖", data.Hypocenter.Name);
			Assert.Equal(50, data.Hypocenter.Location.Depth.Int);
			Assert.Equal(6.1, data.Hypocenter.Magnitude.Float);
			Assert.True(data.Hypocenter.IsSea);
			Assert.Equal("5弱", data.MaxIntensity.String);
			Assert.Equal(new[] { "福島県浜通り", "宮城県南部" }, data.WarnForecast.Regions);
			Assert.Equal(Condition.既に主要動到達と推測, data.Forecast[0].Arrival.Condition);
			Assert.Null(data.Forecast[0].Arrival.Time);
			Assert.Equal(Condition.未到達と推測, data.Forecast[1].Arrival.Condition);
			// The expected time carries a +9 hour offset.
			Assert.Equal(new DateTimeOffset(2026, 12, 10, 12, 0, 15, TimeSpan.FromHours(9)), data.Forecast[1].Arrival.Time);
		}
	}

	[Fact]
	public void RefusesUnknownCondition() {
		// An arrival condition outside the Condition enum must make parsing throw, and the message
		// must name Condition.
		var e = Assert.ThrowsAny<Exception>(() => Json.FromJson(Report.Replace("未到達と推測", "不明")));
		Assert.Contains("Condition", e.Message);
	}
}
