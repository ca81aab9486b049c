using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and Globals are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test in a fresh working directory (holding the track screen's placeholder image)
/// with fresh Globals, and drives the example as its standard input would.
/// </summary>
public static class Play {
	static StringWriter output;

	public static void Fresh(){
		string repo = AppContext.BaseDirectory;
		while(!File.Exists(Path.Combine(repo, "Game.csproj"))) repo = Path.GetDirectoryName(repo);
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(dir, "Assets/Resources/Trackimages"));
		File.Copy(Path.Combine(repo, "Assets/Resources/Trackimages/0.png"), Path.Combine(dir, "Assets/Resources/Trackimages/0.png"));
		Directory.SetCurrentDirectory(dir);
		Globals.playerName = "";
		Globals.profileID = Globals.QualityLevelNbr = -1;
		Globals.medals = null;
		Globals.CurrentLevel = Globals.SelectedShip = Globals.RacingVsMedal = 0;
		Globals.CurrentReplayInfo = null;
		Globals.CurrentReplayText = null;
		Globals.dailyTrack = Globals.extraSongsLoaded = false;
		Globals.SoundOn = true;
		Engine.Reset();
		output = new StringWriter();
		Console.SetOut(output);
	}

	/// <summary>The game from its Profile screen, then the commands.</summary>
	public static void Start(params string[] commands){
		Fresh();
		Program.Start();
		Run(commands);
	}

	public static void Run(params string[] commands){
		foreach(string c in commands) Program.Run(c);
	}

	/// <summary>What was printed since the last call.</summary>
	public static string Printed(){
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	public static GameObject Find(string name){ return GameObject.Find(name); }
}
