/*
 * The levels, built in code as Unity would load them from the scenes: 0 the splash screen, 1 the
 * game, 2 the network lobby. Art and sound are blank placeholders named after their fields.
 */
using System;
using System.Reflection;
using UnityEngine;

public static class Levels {
	static readonly string[] faceNames = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
		"Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen", "Twenty" };

	public static void Register() {
		Host.RegisterLevel(0, Splash);
		Host.RegisterLevel(1, Game);
		Host.RegisterLevel(2, Lobby);
	}

	static void Splash() {
		var splash = new GameObject("Splash Screen").AddComponent<SplashScreen>();
		Set(splash, "splashName", Blank("splashName", 512, 256));
		FillTextures(splash);
	}

	static void Lobby() {
		new GameObject("Client").AddComponent<Client>();
	}

	// Created in this order, which is also the order of Awake, Start and Update.
	static void Game() {
		var cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 40, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>();
		var input = cam.AddComponent<InputController>();
		cam.AddComponent<AddDiceController>();
		cam.AddComponent<MenuLoadDice>();
		cam.AddComponent<Tutorial>();
		var orbit = cam.AddComponent<MouseOrbit>();
		var room = new GameObject("Room").AddComponent<RoomController>();
		FillTextures(new GameObject("TextureController").AddComponent<MenuTextureController>());
		new GameObject("Exterior Room").AddComponent<LightController>();
		new GameObject("Floor Light").AddComponent<Light>();
		Box(new GameObject("Ground"), new Vector3(1000, 1, 1000)).AddComponent<Renderer>();
		var table = new GameObject("Table");
		table.tag = "table";
		Box(table, new Vector3(24, 1, 30)).AddComponent<Renderer>();
		var hand = new GameObject("Hand");
		Box(Child(hand, "Hand Area", new Vector3(0, 5, 0)), new Vector3(24, 1, 30));
		orbit.target = table.transform;
		orbit.distance = 40;

		Set(input, "backGrounds", new Texture[] { Blank("backGrounds0"), Blank("backGrounds1"), Blank("backGrounds2") });
		Set(input, "boards", new Texture[] { Blank("boards0"), Blank("boards1"), Blank("boards2") });
		Set(input, "mySkin", new GUISkin());
		Set(input, "smallExplosion", Effect("Small Explosion"));
		Set(input, "sparks", Effect("Sparks"));
		var symbol = new GameObject("Symbol");
		symbol.AddComponent<Renderer>().material.mainTexture = Blank("symbol");
		Host.MakePrefab(symbol);
		input.symbolPrefab = symbol;
		FillTextures(input);

		room.dieFourSided = Die<FourSidedDieController>("Four Sided Die", 4);
		room.dieSixSided = Die<SixSidedDieController>("Six Sided Die", 6);
		room.dieEightSided = Die<EightSidedDieController>("Eight Sided Die", 8);
		room.dieTenSided = Die<TenSidedDieController>("Ten Sided Die", 10);
		room.dieTwelveSided = Die<TwelveSidedDieController>("Twelve Sided Die", 12);
		room.dieTwentySided = Die<TwentySidedDieController>("Twenty Sided Die", 20);
		room.bombPrefab = Bomb();
	}

	// A die: the body, a model with the skin and numbers materials and a unit box, and a marker
	// half a unit from the centre for each side.
	static GameObject Die<T>(string name, int sides) where T : DieController, new() {
		var die = new GameObject(name);
		die.tag = "die";
		die.AddComponent<Rigidbody>();
		die.AddComponent<AudioSource>();
		die.AddComponent<T>().dieOnDie = new[] { Clip("dieOnDie0"), Clip("dieOnDie1"), Clip("dieOnDie2") };
		var model = Child(die, "Model", Vector3.zero);
		model.AddComponent<Renderer>().materials = new[] { new Material { name = "skin" }, new Material { name = "numbers" } };
		model.AddComponent<BoxCollider>();
		for (int i = 0; i < sides; i++) {
			// Points spread evenly over the sphere.
			float y = 1 - (2 * i + 1f) / sides, r = Mathf.Sqrt(1 - y * y), a = i * 2.39996f;
			Child(die, faceNames[i], new Vector3(r * (float)Math.Cos(a), y, r * (float)Math.Sin(a)) * 0.5f);
		}
		Host.MakePrefab(die);
		return die;
	}

	static GameObject Bomb() {
		var bomb = new GameObject("Bomb");
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<AudioSource>();
		var controller = bomb.AddComponent<BombController>();
		bomb.AddComponent<BoxCollider>();
		Set(controller, "explosion", Effect("Explosion"));
		Set(controller, "readyBlast", Child(bomb, "Ready Blast", Vector3.zero).AddComponent<ParticleSystem>());
		Set(controller, "boom", Clip("boom"));
		Set(controller, "hiss", Clip("hiss"));
		Host.MakePrefab(bomb);
		return bomb;
	}

	// An effect plays its particles from the start.
	static GameObject Effect(string name) {
		var effect = new GameObject(name);
		effect.AddComponent<ParticleSystem>().Play();
		Host.MakePrefab(effect);
		return effect;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
		var child = new GameObject(name);
		child.transform.position = parent.transform.position + localPosition;
		child.transform.parent = parent.transform;
		return child;
	}

	// A box whose top is level with the object's position.
	static GameObject Box(GameObject go, Vector3 size) {
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0, -size.y / 2, 0);
		return go;
	}

	static Texture2D Blank(string name) { return Blank(name, 64, 64); }
	static Texture2D Blank(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// Every serialized texture field still empty gets a blank texture named after it.
	static void FillTextures(object target) {
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
			bool texture = f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D);
			if (serialized && texture && f.GetValue(target) == null) f.SetValue(target, Blank(f.Name));
		}
	}
}
