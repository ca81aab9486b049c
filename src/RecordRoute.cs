using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Holds a recorded lap as route points and turns it into tagged text or back.
/// </summary>
public class RecordRoute : MonoBehaviour
{
	
	public List<RoutePoint> route;
	
	public RecordRoute(){
		
	}

	// Use this for initialization
	void Start () {
		if(route == null){
			route = new List<RoutePoint>();
		}
	}
	
	// Update is called once per frame
	void Update () {
			
	}

	public void LoadReplayFromString(){
		if(Globals.CurrentReplayText != null){
			ImportFromString(Globals.CurrentReplayText);
		}
	}
	
	public void ClearRoute(){
		route.Clear();
	}
	
	public void AddPoint(GameObject go, float accel, float steer){
		RoutePoint point = new RoutePoint();
		// The time stamp is the current lap time, so points are ordered by lap progress.
		point.recTime = CheckpointSystem.laptime;
		point.pos = go.transform.localPosition;
		point.rot = go.transform.localRotation;
		point.vel = go.rigidbody.velocity;
		point.accel = accel;
		point.steer = steer;
		route.Add(point);
	}

	public RoutePoint GetPoint(int key){
		return route[key];
	}

	public void ExportToFile(ReplayInfo info){

		//create the fileSave
		//nameString contains the folder to put the file in

		try{
			// The folder is the first two characters of the map name; the file name is the lap
			// time.
			string nameString = Globals.mapNames[Globals.CurrentLevel].Substring(0,2);
			StreamWriter sw = new StreamWriter("Assets/Resources/replays/"+nameString+"/"+info.laptime.ToString()+".txt");

			//write metadata	
			sw.WriteLine("<replay>");
			sw.WriteLine("<name>"+info.playerName+"</name>");
			sw.WriteLine("<time>"+info.time+"</time>");
			sw.WriteLine("<data>");

			//write data
			for(int i = 0; i < route.Count ; i++){
				sw.WriteLine(route[i].ToString());
			}
			sw.WriteLine("</data>");
			sw.WriteLine("</replay>");
			sw.Close();
		}catch(Exception e){
			Debug.Log("The fileSave could not be saved: " + e.Message);
		}
	}

	/// <summary>
	/// Gives the same layout as ExportToFile, with one route point per line between the data tags.
	/// </summary>
	public string ExportToString(ReplayInfo info){

		string textdata = string.Empty;
		textdata += "<replay>\n";
			textdata += "<name>"+info.playerName+"</name>\n";
			textdata += "<time>"+info.time+"</time>\n";
			textdata += "<data>\n";

				//write data
				for(int i = 0; i < route.Count ; i++){
					textdata += route[i].ToString() + "\n";
				}
				textdata += "</data>\n";
		textdata += "</replay>\n";

		return textdata;
	}

	public void ImportFromString(string text){
		if(route == null){
			route = new List<RoutePoint>();
		}
		ClearRoute ();
		// The parser returns a new list, and null for empty text, which leaves the route empty.
		route = ReplayImporter.ParseReplay(text) ?? route;
	}


}
