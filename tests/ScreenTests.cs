/*
 * Screen tests drive the menus by clicking a control's text or a screen coordinate, then check the
 * loaded level, Globals and PlayerPrefs. Shows searches the current controls by text, tooltip or
 * image. NewProfile creates a profile, overwrites its stored medals and selects it again, so the
 * new medals load into Globals.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenTests {

	static bool Shows(string textOrImage){
		return Engine.controls.Exists(c => c.text == textOrImage || c.tooltip == textOrImage || c.image == textOrImage);
	}

	/// <summary>
	/// Splitting yields one more piece than there are matches: "x sound: hover y sound: hover"
	/// splits into 3 pieces, so the count is 2.
	/// </summary>
	static int Count(string text, string part){ return text.Split(part).Length - 1; }

	static void NewProfile(string medals){
		Play.Start("click - Create New -", "type Ann", "key Return");
		PlayerPrefs.SetString("p0medals", medals);
		Play.Run("click Select Profile", "click Ann");
	}

	[Fact]
	public void ProfileIsCreatedPickedAndDeleted(){
		Play.Start("click - Create New -", "type Ann", "key Return");
		Assert.Equal("Menu_Free", Engine.loadedLevelName);
		Assert.Equal("Ann", PlayerPrefs.GetString("profile0"));

		// The profile lasts to the next run, and picking it loads its medals and quality.
		PlayerPrefs.SetString("p0medals", "3,2,1");
		PlayerPrefs.SetInt("p0quality", 3);
		// A second Start acts as the next run. PlayerPrefs is not reset here, so the stored
		// profile is still there.
		Program.Start();
		Play.Run("click Ann");
		Assert.Equal("Menu_Free", Engine.loadedLevelName);
		Assert.Equal(3, Globals.QLevel);
		// The three stored medals are padded with zeros to 16 entries.
		Assert.Equal(new[] { 3, 2, 1, 0 }, Globals.medals[0..4]);
		Assert.Equal(16, Globals.medals.Length);

		Play.Run("click Select Profile", "click newprfl1", "type Bo", "click oki");
		Assert.Equal("Bo", PlayerPrefs.GetString("profile1"));
		Assert.Equal(1, Globals.profileID);

		// Cancelling leaves the profile, while "Yes" deletes its name and medals, and the slot
		// shows newprfl0 again.
		Play.Run("click Select Profile", "click del", "click No, Cancel");
		Assert.True(PlayerPrefs.HasKey("profile0"));
		Play.Run("click del", "click Yes");
		Assert.False(PlayerPrefs.HasKey("profile0"));
		Assert.False(PlayerPrefs.HasKey("p0medals"));
		Assert.True(Shows("newprfl0"));
		Assert.True(Shows("Bo"));
	}

	[Fact]
	public void MainMenuButtonsLeadWhereTheySayAndHoverPlaysOncePerChange(){
		NewProfile("0");
		Play.Run("click Start Racing");
		Assert.Equal("SelectCar", Engine.loadedLevelName);
		Play.Run("click back", "click Options");
		Assert.Equal("Options", Engine.loadedLevelName);
		Play.Run("click OK", "click Select Profile");
		Assert.Equal("Profile", Engine.loadedLevelName);
		Play.Run("click Ann", "click Instructions");
		Assert.Equal("Instructions", Engine.loadedLevelName);

		Application.LoadLevel("Menu_Free");
		// Moving away first and clearing the output means only the three moves below are counted.
		// Two of them land on the same button and one on another, which gives two hover sounds.
		Play.Run("move 0 0");
		Play.Printed();
		Play.Run("move 500 270", "move 510 280", "move 500 310");
		Assert.Equal(2, Count(Play.Printed(), "sound: hover"));
		// DayOfWeek counts Sunday as 0, so +6 mod 7 makes Monday 0. Adding 9 picks entries 9..15;
		// Wednesday gives (3+6)%7+9 = 11. Substring(5) drops the first five characters of the map
		// name.
		string today = Globals.mapNames[((int)DateTime.Now.DayOfWeek + 6) % 7 + 9];
		Assert.True(Shows("today's track: " + today.Substring(5)));

		// Program.Run returns false once Quit is clicked.
		Assert.False(Program.Run("click Quit"));
	}

	[Fact]
	public void TrackOfTheDayLoadsTheNextMedalsGhostAndTheTrackAfterSelectShip(){
		int today = ((int)DateTime.Now.DayOfWeek + 6) % 7 + 9;
		NewProfile("1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1");
		// The first two characters of the map name give the replay folder.
		Directory.CreateDirectory("Assets/Resources/replays/" + Globals.mapNames[today].Substring(0, 2));
		// With bronze on every track, the next medal is silver (RacingVsMedal 2), so the one-point
		// silver.txt replay becomes the ghost.
		File.WriteAllText("Assets/Resources/replays/" + Globals.mapNames[today].Substring(0, 2) + "/silver.txt", "<replay>\n<name>Silver</name>\n<time>01:02:300</time>\n<data>\n0 0 0;0 0 0 1;0 0 0;0;0\n</data>\n</replay>\n");
		Play.Run("click Track of the day");
		Assert.Equal(today, Globals.CurrentLevel);
		Assert.Equal(2, Globals.RacingVsMedal);
		Assert.Equal("Silver", Globals.CurrentReplayInfo.playerName);
		Assert.Equal("SelectCar", Engine.loadedLevelName);

		Play.Run("click Select Ship");
		Assert.Equal(Globals.mapNames[today], Engine.loadedLevelName);
	}

	[Fact]
	public void OptionsKeepQualityPerProfileAndMuteSound(){
		NewProfile("0");
		// This click picks quality level 2, which is stored for this profile under p0quality.
		Play.Run("click Options", "click 320 354");
		Assert.Equal(2, Globals.QLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("p0quality", -1));

		// 540 332 mutes, setting both audio sources to volume 0, and 540 310 restores both to 1.
		Play.Run("click 540 332");
		Assert.False(Globals.SoundOn);
		Assert.Equal(0, MusicManager.instance.audio.volume);
		Assert.Equal(0, SoundManager.instance.audio.volume);
		Play.Run("click 540 310");
		Assert.Equal(1, MusicManager.instance.audio.volume);
		Assert.Equal(1, SoundManager.instance.audio.volume);

		Play.Run("click OK", "click Start Racing", "click Select Ship", "click 426 311");
		// The chosen level 2 is applied as QualityLevel.Good once the race loads.
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
	}

	[Fact]
	public void ShipSelectBrowsesSlidesAndLocksUntilSilverAndGold(){
		NewProfile("2");
		Play.Run("click Start Racing");
		Assert.True(Shows("Arrow"));
		Assert.True(Shows("bar 4"));
		// The first ship has no "<" arrow.
		Assert.False(Shows("<"));

		Play.Run("click >", "wait 60");
		Assert.Equal(1, Globals.SelectedShip);
		// After the slide the ship row has moved left to x = -1.8.
		Assert.Equal(-1.8f, Play.Find("Ships").transform.position.x, 1);
		Assert.True(Shows("Select Ship"));
		Play.Run("click >", "wait 60");
		Assert.True(Shows("Get a Gold Medal to unlock"));
		// Clicking a locked ship stays on this screen, and the last ship shows no ">".
		Play.Run("click LOCKED");
		Assert.Equal("SelectCar", Engine.loadedLevelName);
		Assert.False(Shows(">"));

		Play.Run("click <", "wait 60", "click Select Ship");
		Assert.Equal("SelectTrack_Free", Engine.loadedLevelName);
	}

	[Fact]
	public void TrackSelectShowsImageMedalsAndLocksAndLoadsTheRace(){
		NewProfile("2,0,0,0");
		// Copies the placeholder as E1.png so the hovered track has an image to show.
		File.Copy("Assets/Resources/Trackimages/0.png", "Assets/Resources/Trackimages/E1.png");
		Play.Run("click Start Racing", "click Select Ship", "move 426 311");
		Assert.True(Shows("E1"));
		Assert.True(Shows("silver"));
		Assert.False(Shows("locked bronze"));

		Play.Run("move 485 311");
		Assert.True(Shows("locked bronze"));
		// Clicking a locked track leaves the track screen loaded.
		Play.Run("click 485 311");
		Assert.Equal("SelectTrack_Free", Engine.loadedLevelName);

		Play.Run("click back");
		Assert.Equal("SelectCar", Engine.loadedLevelName);
		// 456 311 is the second track, E2, so CurrentLevel becomes 1.
		Play.Run("click Select Ship", "click 456 311");
		Assert.Equal(1, Globals.CurrentLevel);
		Assert.Equal("E2 - NaeZ", Engine.loadedLevelName);
		// A quality never chosen acts as the Options screen shows it: the first, best level.
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
	}

	[Fact]
	public void HardTracksNeedTheirMedalOnEveryTrackBefore(){
		NewProfile("1,1,0,1,1,1,3,3,3");
		// Hovering 426 454 and then 456 454 shows that the two tracks there need bronze and silver
		// respectively, given the medals stored above.
		Play.Run("click Start Racing", "click Select Ship", "move 426 454");
		Assert.True(Shows("locked bronze"));
		Play.Run("move 456 454");
		Assert.True(Shows("locked silver"));
	}
}
