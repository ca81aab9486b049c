using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts on the Profile screen and runs frames for the commands on
/// standard input, one a line, until quit, Application.Quit or the end of input.
/// </summary>
public static class Program {

	public static void Main(){
		Start();
		string line;
		// Ends at the end of input or once Run returns false.
		while((line = Console.ReadLine()) != null && Run(line)){
		}
	}

	public static void Start(){
		Engine.Reset();
		Scenes.Register();
		Engine.Load("Profile", false);
		Engine.Frame(null);
	}

	/// <summary>Runs one command and a frame after it; false once the program is to end.</summary>
	public static bool Run(string line){
		// An empty line leaves words[0] empty, which falls through to the help text.
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float x, y;
		switch(words[0]){
		case "click":
			// Exactly two invariant-culture numbers make a point, so "click 0.5 10" parses the
			// same under any locale; anything else is taken as a control's text.
			if(words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)){
				Engine.mouse = new Vector2(x, y);
			}else{
				// The first control whose text or tooltip equals the whole rest of the line wins;
				// a miss runs no frame.
				DrawnControl c = Engine.controls.Find(d => d.text == rest || d.tooltip == rest);
				if(c == null){
					Console.WriteLine("no control \"" + rest + "\" on this screen");
					return true;
				}
				// Clicks the centre: a rect at (100, 200) sized 80 by 20 gives (140, 210).
				Engine.mouse = new Vector2(c.rect.x + c.rect.width / 2, c.rect.y + c.rect.height / 2);
			}
			Engine.Frame(new Event { type = EventType.MouseDown });
			break;
		case "move":
			Engine.mouse = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
			Engine.Frame(null);
			break;
		case "type":
			foreach(char ch in rest) Engine.Frame(new Event { type = EventType.KeyDown, character = ch });
			break;
		case "key":
			KeyCode key;
			if(!Enum.TryParse(rest, out key)){
				Console.WriteLine("no key " + rest);
				return true;
			}
			Engine.keysDown.Add(key);
			Engine.Frame(new Event { type = EventType.KeyDown });
			break;
		case "axis":
			Engine.axes[words[1]] = float.Parse(words[2], CultureInfo.InvariantCulture);
			Engine.Frame(null);
			break;
		case "wait":
			// Runs N - 1 frames here and one more below, so "wait 3" is three frames and an N of 1
			// or less is one.
			for(int i = int.Parse(words[1]); i > 1; i--) Engine.Frame(null);
			break;
		case "show":
			Show();
			return true;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: click TEXT, click X Y, move X Y, type TEXT, key NAME, axis NAME VALUE, wait N, show, quit");
			return true;
		}
		Engine.Frame(null);
		return !Engine.quit;
	}

	static void Show(){
		Console.WriteLine("scene: " + Engine.loadedLevelName + ", quality: " + QualitySettings.currentLevel);
		foreach(DrawnControl c in Engine.controls){
			if(c.image != null) Console.WriteLine("  image " + c.image + " at " + c.rect);
			else Console.WriteLine("  control \"" + c.text + "\"" + (string.IsNullOrEmpty(c.tooltip) ? "" : " (" + c.tooltip + ")") + " at " + c.rect);
		}
		foreach(GameObject g in Engine.objects){
			// Only root objects are listed.
			if(g.transform.parent != null) continue;
			Console.WriteLine("  object " + g.name + " at " + g.transform.position + (g.rigidbody ? ", velocity " + g.rigidbody.velocity : ""));
		}
	}
}
