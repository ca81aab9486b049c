/*
 * Replay tests record ship states into RecordRoute points, write them out as text or as files, and
 * read them back with ImportFromString, ReplayImporter and ReplayUtility. CheckpointSystem.laptime
 * is static, and its value when a point is added becomes that point's recTime.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ReplayTests {

	[Fact]
	public void RecordedPointsExportAndImportBackAtTwoDecimals(){
		Play.Fresh();
		GameObject ship = new GameObject("Ship");
		ship.AddComponent<Rigidbody>().velocity = new Vector3(10.111f, 0, -5.5f);
		ship.transform.localPosition = new Vector3(1.234f, -2, 3.456f);
		ship.transform.localRotation = Quaternion.Euler(0, 30, 0);
		RecordRoute rec = new RecordRoute();
		rec.route = new List<RoutePoint>();
		// Set before AddPoint because each recorded point takes its recTime from the current lap
		// time.
		CheckpointSystem.laptime = 12.5f;
		rec.AddPoint(ship, 1, -0.25f);
		ship.transform.localPosition = new Vector3(7, 8, 9);
		rec.AddPoint(ship, 0.5f, 0);
		Assert.Equal(12.5f, rec.GetPoint(0).recTime);

		string text = rec.ExportToString(new ReplayInfo { playerName = "Ann", time = "00:45:430" });
		RecordRoute back = new RecordRoute();
		back.ImportFromString(text);

		Assert.Equal(2, back.route.Count);
		// 1.234 is written with two decimals, so it comes back as 1.23.
		Assert.Equal(1.23f, back.route[0].pos.x);
		Assert.Equal(-0.25f, back.route[0].steer);
		// Each point's text form survives the round trip unchanged.
		for(int i = 0; i < 2; i++) Assert.Equal(rec.route[i].ToString(), back.route[i].ToString());
	}

	[Fact]
	public void ReplayInfoReadsNameAndMinutesSecondsMilliseconds(){
		ReplayInfo info = ReplayImporter.GetReplayInfo("<replay>\n<name>Ann</name>\n<time>01:12:500</time>\n<data>\n</data>\n</replay>\n");
		Assert.Equal("Ann", info.playerName);
		Assert.Equal("01:12:500", info.time);
		Assert.Equal(72.5f, info.laptime);

		// A header without newlines and with the m:ss.mmm form gives the same 72.5 seconds.
		Assert.Equal(72.5f, ReplayImporter.GetReplayInfo("<name>Bo</name><time>1:12.500</time>").laptime);
	}

	[Fact]
	public void ExportedReplayFilesListFastestFirst(){
		Play.Fresh();
		Globals.CurrentLevel = 3;
		Directory.CreateDirectory("Assets/Resources/replays/M1");
		RecordRoute rec = new RecordRoute();
		rec.route = new List<RoutePoint> { new RoutePoint() };
		// The file is named after the lap time, as the File.Exists check on 72.5.txt shows.
		rec.ExportToFile(new ReplayInfo { playerName = "Ann", time = "01:12:500", laptime = 72.5f });
		rec.ExportToFile(new ReplayInfo { playerName = "Bo", time = "01:20:000", laptime = 80 });
		rec.ExportToFile(new ReplayInfo { playerName = "Cy", time = "01:05:250", laptime = 65.25f });

		Assert.True(File.Exists("Assets/Resources/replays/M1/72.5.txt"));
		ReplayInfo[] list = ReplayUtility.GetReplaysInfoFromFile("M1");
		// 65.25, 72.5 and 80 seconds sort as Cy, Ann and Bo.
		Assert.Equal(new[] { "Cy", "Ann", "Bo" }, System.Array.ConvertAll(list, r => r.playerName));
		Assert.Equal(72.5f, list[1].laptime);
	}

	[Fact]
	public void HighscoreListParsesSortsAndShowsMinutes(){
		// Entries take the form laptime|name|replayID and end with ';'. They sort by lap time, and
		// 72.5 shows as 1:12.500.
		ReplayInfo[] list = ReplayUtility.parseReplaysInfoFromDB("80|Bo|2;72.5|Ann|1;95|Cy|3;");
		Assert.Equal(new[] { "Ann", "Bo", "Cy" }, System.Array.ConvertAll(list, r => r.playerName));
		Assert.Equal("1:12.500", list[0].time);
		Assert.Equal(1, list[0].replayID);
	}
}
