using UnityEngine;

/// <summary>
/// The scenes by the names that the code loads, each made as its scene file would hold it: the
/// scripts on objects, their public fields filled with plain values and blank placeholders.
/// </summary>
public static class Scenes {

	/// <summary>
	/// One skin object is shared by every screen.
	/// </summary>
	static GUISkin skin = new GUISkin();

	public static void Register(){
		Engine.scenes["Profile"] = Profile;
		Engine.scenes["Menu_Free"] = Menu;
		Engine.scenes["Options"] = OptionsScreen;
		Engine.scenes["SelectCar"] = ShipScreen;
		Engine.scenes["SelectTrack_Free"] = TrackScreen;
		Engine.scenes["Instructions"] = () => { };
		// Every map name loads the same race scene.
		foreach(string map in Globals.mapNames) Engine.scenes[map] = Race;
	}

	static Texture2D Tex(string name, int width, int height){ return new Texture2D(width, height) { name = name }; }

	static AudioClip Clip(string name, float length){ return new AudioClip { name = name, length = length }; }

	static T Add<T>(string name) where T : Component, new(){ return new GameObject(name).AddComponent<T>(); }

	static GameObject Child(GameObject parent, string name, float x){
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, 0, 0);
		return g;
	}

	static void Profile(){
		MusicManager music = Add<MusicManager>("MusicManager");
		music.gameObject.AddComponent<AudioSource>().loop = true;
		music.menuMusic = Clip("menu music", 120);
		music.songs = new AudioClip[] { Clip("song 1", 180), Clip("song 2", 180) };
		SoundManager sound = Add<SoundManager>("SoundManager");
		sound.gameObject.AddComponent<AudioSource>();
		sound.mouseClick = Clip("click", 0.2f);
		sound.speedBoost = Clip("speed boost", 1);
		sound.hover = Clip("hover", 0.2f);
		Profiles p = Add<Profiles>("Profiles");
		p.skin = skin;
		p.DelStyle = new GUIStyle();
		p.MenuTex = Tex("menu", 800, 600);
		p.ProfilesTex = Tex("profiles title", 256, 64);
		p.delTex = Tex("delete", 32, 32);
	}

	static void Menu(){
		Menu_Free m = Add<Menu_Free>("Menu");
		m.skin = skin;
		m.style = new GUIStyle();
		m.MenuTex = Tex("menu", 800, 600);
	}

	static void OptionsScreen(){
		Options o = Add<Options>("Options");
		o.skin = skin;
		o.MenuTex = Tex("menu", 800, 600);
		o.OptionsTex = Tex("options", 400, 260);
	}

	static void ShipScreen(){
		GameObject row = new GameObject("Ships");
		// Models sit 1.8 apart along x, so model 2 is at 3.6.
		for(int i = 0; i < Globals.maxShips; i++) Child(row, "Ship model " + i, i * 1.8f);
		SelectCar s = Add<SelectCar>("SelectCar");
		s.skin = skin;
		s.style = new GUIStyle();
		s.MenuTex = Tex("menu", 800, 600);
		s.CarTex = new RenderTexture(740, 360) { name = "ship view" };
		s.shipSel = row.AddComponent<ShipSelect>();
		s.PropsTex = Tex("stats", 120, 60);
		s.arrowTex = new Texture2D[10];
		// Bar i is 10 * (i + 1) wide: bar 0 is 10 px and bar 9 is 100.
		for(int i = 0; i < 10; i++) s.arrowTex[i] = Tex("bar " + i, 10 * (i + 1), 12);
		s.shipNames = new string[] { "Arrow", "Comet", "Falcon" };
		s.topspeed = new int[] { 4, 6, 9 };
		s.thrust = new int[] { 5, 7, 8 };
		s.steering = new int[] { 6, 5, 9 };
	}

	static void TrackScreen(){
		SelectTrack_Free t = Add<SelectTrack_Free>("SelectTrack");
		t.skin = skin;
		t.style = new GUIStyle();
		t.MenuTex = Tex("menu", 800, 600);
		t.SelectTex = Tex("track select", 800, 600);
		// Both fields start on the same texture.
		t.EmptyTrackImage = t.TrackImage = Tex("no track", 256, 128);
		t.LockedImage = Tex("locked", 256, 128);
		t.gold = Tex("gold", 32, 32);
		t.silver = Tex("silver", 32, 32);
		t.bronze = Tex("bronze", 32, 32);
		t.LockedGold = Tex("locked gold", 256, 128);
		t.LockedSilver = Tex("locked silver", 256, 128);
		t.LockedBronze = Tex("locked bronze", 256, 128);
	}

	static void Race(){
		ShipSpawner spawner = Add<ShipSpawner>("ShipSpawner");
		// Prefab i varies with i: steer angle 60, 70, 80; engine speed 20000, 25000, 30000; top
		// speed 25, 30, 35.
		spawner.ships = new GameObject[] { ShipPrefab(0), ShipPrefab(1), ShipPrefab(2) };
		GameObject models = new GameObject("ShipSelector");
		ShipSelector selector = models.AddComponent<ShipSelector>();
		// All three models sit at their parent's origin.
		selector.ships = new GameObject[] { Child(models, "Model 0", 0), Child(models, "Model 1", 0), Child(models, "Model 2", 0) };
		GameObject cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>();
		cam.AddComponent<EdgeDetectEffect>();
		GameObject pad = Add<SpeedBoost>("SpeedBoost").gameObject;
		pad.transform.position = new Vector3(0, 0, 20);
		// Turned 90 degrees about y, the pad's -X points along world +Z.
		pad.transform.rotation = Quaternion.Euler(0, 90, 0);
		Add<CheckpointSystem>("CheckpointSystem");
	}

	static GameObject ShipPrefab(int i){
		GameObject ship = new GameObject("Ship prefab " + i);
		ship.AddComponent<Rigidbody>().mass = 1000;
		ship.AddComponent<MeshRenderer>();
		Ship s = ship.AddComponent<Ship>();
		s.col = new WheelCollider[4];
		// Wheels 0 and 2 sit at local x -0.5 and wheels 1 and 3 at 0.5.
		for(int w = 0; w < 4; w++) s.col[w] = Child(ship, "WheelColliders", w % 2 - 0.5f).AddComponent<WheelCollider>();
		// Two flames, 0.3 to either side of the centre.
		s.parts = new ParticleEmitter[] { Child(ship, "Flame", -0.3f).AddComponent<ParticleEmitter>(), Child(ship, "Flame", 0.3f).AddComponent<ParticleEmitter>() };
		s.flameLoop = Child(ship, "Flame sound", 0).AddComponent<AudioSource>();
		s.flameLoop.clip = Clip("flame", 2);
		s.flameLoop.loop = true;
		s.hitSound = Child(ship, "Hit sound", 0).AddComponent<AudioSource>();
		s.hitSound.clip = Clip("hit", 0.3f);
		s.TrailMat = new Material();
		Child(ship, "Trail", 0).AddComponent<TrailRenderer>();
		s.steerangle = 60 + 10 * i;
		s.enginespeed = 20000 + 5000 * i;
		s.enginespeedAir = 8000;
		s.brakespeed = 25000;
		s.brakespeedAir = 8000;
		s.maxSpeed = 25 + 5 * i;
		s.ExtraSteerWhenSlipping = 40;
		s.colorStart = new Color(1, 0.6f, 0, 1);
		s.colorEnd = new Color(1, 0, 0, 0);
		GameObject spark = new GameObject("Spark");
		spark.AddComponent<ParticleEmitter>();
		Engine.Prefab(spark);
		ship.AddComponent<Sparks>().sparks = spark;
		ship.AddComponent<ShipWobble>();
		WheelRotation wheel = Child(ship, "Wheel", 0).AddComponent<WheelRotation>();
		wheel.wheels = s.col;
		wheel.SizeDifference = 1;
		Engine.Prefab(ship);
		return ship;
	}
}
