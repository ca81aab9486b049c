/*
 * Gathers replay summaries, either from text assets under Resources/replays/<level> or from a
 * packed database string, and returns them sorted fastest first. LoadMetalGhost instead stores one
 * medal replay's text and info in Globals, where RecordRoute.LoadReplayFromString picks up the
 * text.
 */
using UnityEngine;
using System.Collections.Generic;


public class ReplayUtility : MonoBehaviour
{
	public ReplayUtility(){
		
	}

	public static ReplayInfo[] GetReplaysInfoFromFile(string levelname){
		Object[] t = Resources.LoadAll("replays/"+levelname, typeof(TextAsset));

		int length = t.Length;
		ReplayInfo[] ri = new ReplayInfo[length];

		for(int i = 0;i < t.Length;i++){
			TextAsset asset = (TextAsset)t[i];
			ri[i] = ReplayImporter.GetReplayInfo(asset.text);
		}
		List<ReplayInfo> sortedRIList = new List<ReplayInfo>(ri);
		// Ascending laptime puts the quickest lap at index 0.
		sortedRIList.Sort((r1,r2)=>r1.laptime.CompareTo(r2.laptime));

		return sortedRIList.ToArray();
	}

	public static void LoadMetalGhost(int metalLevel){
		//0 = off, etc.
		string nameString = Globals.mapNames[Globals.CurrentLevel].Substring(0,2);
		string filename = string.Empty;
		// Levels 1 to 3 pick bronze, silver or gold; any other value leaves filename empty, so the
		// path is just the folder.
		if(metalLevel == 1) filename = nameString+"/bronze";
		if(metalLevel == 2) filename = nameString+"/silver";
		if(metalLevel == 3) filename = nameString+"/gold";

		TextAsset asset = (TextAsset)Resources.Load("replays/"+filename);
		if(asset == null){
			Debug.Log("warning, no replay data found on: replays/"+filename);
		}else{
			Globals.RacingVsMedal = metalLevel;
			Globals.CurrentReplayText = asset.text;

			ReplayInfo ri = ReplayImporter.GetReplayInfo(Globals.CurrentReplayText);
			Globals.CurrentReplayInfo = ri;
		}
	}

	public static ReplayInfo[] parseReplaysInfoFromDB(string data){
		string[] chunks = data.Split(';');
		// Each entry is "laptime|name|id" closed by ';', so the split leaves one empty chunk at
		// the end, which is skipped. Empty data gives an empty array.
		int length = chunks.Length - 1; // end with one ';'
		ReplayInfo[] replayInfos = new ReplayInfo[length];
		for(int i = 0; i <length; i++ ){
			string[] chunk = chunks[i].Split('|');
			ReplayInfo ri = new ReplayInfo();
			ri.playerName = chunk[1]; 

			if(!float.TryParse(chunk[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ri.laptime))
			{Debug.Log("Parsing error in replayInfo: laptime");}
			System.TimeSpan ts = System.TimeSpan.FromSeconds(ri.laptime);
			// For a laptime of 72.5 the span is 1 minute, 12 seconds and 500 ms, giving
			// "1:12.500".
			ri.time = System.String.Format("{0:D1}:{1:D2}.{2:D3}", ts.Minutes, ts.Seconds, ts.Milliseconds);

			
			if(!int.TryParse(chunk[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ri.replayID))
			{Debug.Log("Parsing error in replayInfo: replayID");}

			replayInfos[i] = ri;
		}
		List<ReplayInfo> sortedRIList = new List<ReplayInfo>(replayInfos);
		if(length > 1){
			sortedRIList.Sort((r1,r2)=>r1.laptime.CompareTo(r2.laptime));
		}

		return sortedRIList.ToArray();

	}
	
}
