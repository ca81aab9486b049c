/*
 * Turns replay text into data. GetReplayInfo reads the name and time tags and converts the time
 * into seconds for sorting. ParseReplay cuts out the block between the data tags and hands it to
 * ParseData, which makes one RoutePoint per line through ParseLine. All methods are static and
 * share no state, so calls can come in any order.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class ReplayImporter {
	
	public ReplayImporter ()
	{
		
	}
	
	/// <summary>
	/// Reads player name and time from the tag text; it takes the time as mm:ss:fff or as m:ss.fff.
	/// </summary>
	public static ReplayInfo GetReplayInfo(string text){
		ReplayInfo replayInfo = new ReplayInfo();
		//get name from text
		int startIndex = text.IndexOf("<name>") + 6;//ends with //</name>
		int endindex = text.IndexOf("</name>");
		string name = text.Substring(startIndex, endindex - startIndex);
		//get time from text
		//<time> 00:45.43 </time>
		startIndex = text.IndexOf("<time>") + 6;
		endindex = text.IndexOf("</time>");
		string time = text.Substring(startIndex, endindex - startIndex);

		replayInfo.playerName = name;
		replayInfo.time = time;
		//convert time to laptime
		//we have lap 000:00.00, the right float conversion is in seconds, with decimals
		string[] split = time.Split(':');
		//00:12:12
		if(split.Length == 2){
			// m:ss.fff, as ReplayUtility shows a lap time: "1:12.500" gives 72.5 seconds.
			replayInfo.laptime = int.Parse(split[0]) * 60 + float.Parse(split[1], CultureInfo.InvariantCulture);
		}else if(split.Length != 3){
			// Any other part count leaves laptime as the new ReplayInfo set it.
			Debug.Log("invalid time in replay file");
		}else{
			// TimeSpan takes days, hours, minutes, seconds and milliseconds here, so "01:02:500"
			// becomes 1 minute, 2 seconds and 500 ms, which is 62.5 seconds.
			TimeSpan tspan = new TimeSpan(0, 0, int.Parse(split[0]), int.Parse(split[1]), int.Parse(split[2]));

			replayInfo.laptime = (float)tspan.TotalSeconds;
		}
		return replayInfo;
	}

	public static List<RoutePoint> ParseReplay(string text){
		// Only exactly empty text gets null, and RecordRoute then keeps its cleared list.
		if(text == string.Empty){
			return null;
		}
		// The offset of 7 passes the six-character tag plus one following character. The Trim
		// below strips any leftover line-break whitespace at both ends, so ParseData starts on the
		// first point line.
		int startIndex = text.IndexOf("<data>") +7;
		int endindex = text.IndexOf("</data>");

		if(startIndex == -1 || endindex == -1) {
			Debug.Log("error when parsing replay: data tags not found or not in the correct place");
		}

		string TextData = text.Substring(startIndex, endindex - startIndex);
		TextData = TextData.Trim();

		return ParseData(TextData);
	}

	static List<RoutePoint> ParseData(string TextData){
		string line = null;
		List<RoutePoint> NewRoute = new List<RoutePoint>();

		StringReader reader =  new StringReader(TextData);
			while((line = reader.ReadLine()) != null){
				NewRoute.Add (ParseLine(line));
			}

		return NewRoute;
	}

	static RoutePoint ParseLine(string line){
		RoutePoint NewRoutePoint = new RoutePoint();
		Vector3 pos = new Vector3();
		Quaternion rot = new Quaternion();
		Vector3 vel = new Vector3();
		float accel = 0;
		float steer = 0;

		// A line holds five semicolon-separated groups (position, rotation, velocity, accel and
		// steer), with spaces between vector parts, for example "1 2 3;0 0 0 1;0 0 5;1;-0.5".
		string[] chunks = line.Split(';');

		string[] tempSplit = chunks[0].Split(' ');
		// Invariant culture makes "." the decimal point on every device. A failed parse logs and
		// leaves that component at 0, so the line still yields a point.
		if(!float.TryParse(tempSplit[0], NumberStyles.Any, CultureInfo.InvariantCulture, out pos.x))
		{Debug.Log("Parsing error in replay: positionline: " + line);}
		if(!float.TryParse(tempSplit[1], NumberStyles.Any, CultureInfo.InvariantCulture, out pos.y))
		{Debug.Log("Parsing error in replay: positionline: " + line);}
		if(!float.TryParse(tempSplit[2], NumberStyles.Any, CultureInfo.InvariantCulture, out pos.z))
		{Debug.Log("Parsing error in replay: position");}
		
		tempSplit = chunks[1].Split(' ');
		if(!float.TryParse(tempSplit[0], NumberStyles.Any, CultureInfo.InvariantCulture, out rot.x))
		{Debug.Log("Parsing error in replay: Rotation");}
		if(!float.TryParse(tempSplit[1], NumberStyles.Any, CultureInfo.InvariantCulture, out rot.y))
		{Debug.Log("Parsing error in replay: Rotation");}
		if(!float.TryParse(tempSplit[2], NumberStyles.Any, CultureInfo.InvariantCulture, out rot.z))
		{Debug.Log("Parsing error in replay: Rotation");}
		if(!float.TryParse(tempSplit[3], NumberStyles.Any, CultureInfo.InvariantCulture, out rot.w))
		{Debug.Log("Parsing error in replay: Rotation");}

		tempSplit = chunks[2].Split(' ');
		if(!float.TryParse(tempSplit[0], NumberStyles.Any, CultureInfo.InvariantCulture, out vel.x))
		{Debug.Log("Parsing error in replay: Velocity");}
		if(!float.TryParse(tempSplit[1], NumberStyles.Any, CultureInfo.InvariantCulture, out vel.y))
		{Debug.Log("Parsing error in replay: Velocity");}
		if(!float.TryParse(tempSplit[2], NumberStyles.Any, CultureInfo.InvariantCulture, out vel.z))
		{Debug.Log("Parsing error in replay: Velocity");}
		
		if(!float.TryParse(chunks[3], NumberStyles.Any, CultureInfo.InvariantCulture, out accel))
		{Debug.Log("Parsing error in replay: accel");}
		if(!float.TryParse(chunks[4], NumberStyles.Any, CultureInfo.InvariantCulture, out steer))
		{Debug.Log("Parsing error in replay: steer");}

		// recTime is not read from the text, so imported points keep the RoutePoint default for
		// it.
		NewRoutePoint.pos =pos;
		NewRoutePoint.rot = rot;
		NewRoutePoint.vel = vel;
		NewRoutePoint.accel = accel;
		NewRoutePoint.steer = steer;

		return NewRoutePoint;
	}

}
