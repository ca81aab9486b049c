/// <summary>
/// A replay's player name, its lap time as shown (time) and in seconds (laptime), and its id in a
/// highscore list.
/// </summary>
public class ReplayInfo {
	public string playerName;
	public string time;
	public float laptime;
	public int replayID;
}
