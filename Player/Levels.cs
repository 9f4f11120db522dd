using System.Reflection;
using UnityEngine;

/// <summary>
/// The three levels, built in code from the game's own classes with their fields set the way a level
/// would set them: prefabs, and blank placeholder textures, clips, styles and skins named after their fields.
/// </summary>
public static class Levels
{
	public static void Register()
	{
		Engine.Register("menu", MainMenuLevel);
		Engine.Register("Menu", StartMenuLevel);
		Engine.Register("zombie_city", ZombieCity);
	}

	static void MainMenuLevel()
	{
		GameObject camera = Make("Main Camera", 0, 0, 0, "MainCamera");
		Add<MainMenu>(camera);
		camera.AddComponent<AudioListener>();
	}

	static void StartMenuLevel()
	{
		Add<MenuStart>(Make("Main Camera", 0, 0, 0, "MainCamera"));
		Picture(Make("title", 0, 0, 0), new Rect(0, 330, 256, 128));
	}

	static void ZombieCity()
	{
		// The gun turns about its pivot. The barrel's collider, ahead of the pivot, meets the side walls; the
		// pivot's meets the monsters that reach the gun, whichever way it points.
		GameObject gun = Make("control_gun", 0, 0, 0);
		Box(gun, 0.5f).center = new Vector3(0, 0, 3);
		Box(gun, 1);
		Add<RotateGun>(gun);
		Add<Reload>(gun);
		Bullet ammo = Add<Bullet>(gun);
		ammo.pre_Gui_Bullet = Engine.Prefab("gui_Bullet");
		ammo.pre_Gui_Bullet.transform.position = new Vector3(0.9f, 0.9f, 0);
		Picture(ammo.pre_Gui_Bullet, new Rect(0, 0, 10, 30));

		// DanMove flies along local down, so the bullet is turned to point it ahead.
		GameObject bullet = Engine.Prefab("bullet");
		bullet.transform.rotation = Quaternion.Euler(-90, 0, 0);
		Box(bullet, 0.5f);
		DanMove flight = Add<DanMove>(bullet);
		flight.particle_metal = Engine.Prefab("particle_metal");
		flight.particle_dirt = Engine.Prefab("particle_dirt");
		flight.bloodSplash = Engine.Prefab("bloodSplash");
		flight.gun = gun;
		ammo.pre_Bullet = bullet;

		GameObject camera = Make("Main Camera", 0, 1, -2, "MainCamera");
		Add<Health>(camera);
		Add<NextWave>(camera).particle = Engine.Prefab("wave_particle");
		Main_Control control = Add<Main_Control>(camera);
		control.pre_Pause_text = Engine.Prefab("Pause_text");
		Picture(control.pre_Pause_text, new Rect(0, 340, 256, 64));
		control.pre_Resume = Engine.Prefab("Resume");
		Add<Resume>(control.pre_Resume);
		control.pre_Restart = Engine.Prefab("Restart");
		Add<Restart>(control.pre_Restart);
		control.pre_Quit = Engine.Prefab("Quit");
		Add<Quit>(control.pre_Quit);
		CreateMonster spawner = Add<CreateMonster>(camera);
		spawner.zombie_big = Monster("zombie_big", 0);
		spawner.zombie_small = Monster("zombie_small", 0);
		spawner.zombie_bird = Monster("zombie_bird", 3);
		Add<MonsterMove>(camera);
		Add<Shoot>(camera).bullet = bullet;
		Add<MenuInGame>(camera);
		Add<GUIManager>(camera);
		Add<MenuEnd>(camera);
		camera.AddComponent<AudioListener>();
		camera.AddComponent<Animator>();

		Make("text-grenades", 0, 0, 0).AddComponent<GUIText>().text = "3";
		Make("wave", 0, 0, 0).AddComponent<GUIText>();
		Picture(Make("title", 0, 0, 0), new Rect(272, 330, 256, 128));
		Picture(Make("delivery", 0, 0, 0), new Rect(272, 100, 256, 256)).enabled = false;
		GameObject crosshair = Make("crosshair", 0, 0, 0);
		Picture(crosshair, new Rect(0, 0, 64, 64));
		CrosshairController aim = Add<CrosshairController>(crosshair);
		aim.varrealx = 32;
		aim.varrealy = 32;
		crosshair.GetComponent<GUITexture>().texture = aim.AimNot;

		Box(Make("walleft", -3, 0, 1.5f), 1, 2, 3).isTrigger = true;
		Box(Make("wallright", 3, 0, 1.5f), 1, 2, 3).isTrigger = true;
		for (int i = 0; i < 9; i++) Make("position" + i, -8 + 2 * i, 0, 20, "position");
		Make("Posision_bird1", 0, 3, 22, "position");
		// The wave's reset reaches every monster up to the spawn points; the grenade's blast, those on the way.
		GameObject reset = Make("reset", 0, 0, 12), blast = Make("bom", 0, 0, 9);
		Add<Reset>(reset);
		Box(reset, 40, 20, 32).enabled = false;
		Add<Boom>(blast);
		Box(blast, 24, 12, 12).enabled = false;
		Add<Grenades>(Make("grenades", 0, 0, 0)).bigbang = Engine.Prefab("bigbang");
		GiftBox(Make("giftbox1", 0, 0, 12));
		GiftBox(Make("giftbox2", -4, 0, 14));
		Box(Make("behind_wall", 0, 0, -4), 20, 4, 1);
		Box(Make("ground", 0, -3, 20, "dirt"), 100, 1, 100);
		Box(Make("far_wall", 0, 0, 45, "metal"), 200, 40, 1);
		// A bank of dirt before the right half of the far wall takes the bullets fired well to the right.
		Box(Make("bank", 30, 0, 44, "dirt"), 40, 40, 1);
		Add<Pause>(Make("Pause", 0, 0, 0));
	}

	/// <summary>A monster prefab; monsters come from the spawn points at +z and walk at the gun.</summary>
	static GameObject Monster(string name, float height)
	{
		GameObject monster = Engine.Prefab(name);
		monster.tag = "monster";
		monster.transform.position = new Vector3(0, height, 0);
		Box(monster, 2);
		monster.AddComponent<Animation>();
		PrileviaDietMucTieu life = Add<PrileviaDietMucTieu>(monster);
		life.audioZombie = Sound("audio_zombie");
		life.audioBird = Sound("audio_bird");
		life.bum = Engine.Prefab("bum");
		life.bum1 = Engine.Prefab("bum1");
		life.healthDrop = Engine.Prefab("healthDrop");
		life.healthDrop.transform.position = new Vector3(0, 0, 1);
		life.healthDrop_bird = Engine.Prefab("healthDrop_bird");
		return monster;
	}

	static GameObject Sound(string name)
	{
		GameObject sound = Engine.Prefab(name);
		sound.AddComponent<AudioSource>();
		Add<AutoDestroyAudio>(sound);
		return sound;
	}

	static void GiftBox(GameObject box)
	{
		Add<GiftBox>(box);
		box.AddComponent<Renderer>().enabled = false;
		Box(box, 1).enabled = false;
	}

	static GameObject Make(string name, float x, float y, float z, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static BoxCollider Box(GameObject o, float side) => Box(o, side, side, side);

	static BoxCollider Box(GameObject o, float x, float y, float z)
	{
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	static GUITexture Picture(GameObject o, Rect inset)
	{
		GUITexture picture = o.AddComponent<GUITexture>();
		picture.pixelInset = inset;
		picture.texture = new Texture2D { name = o.name };
		return picture;
	}

	/// <summary>Adds a component and gives its empty texture, clip, style and skin fields blank placeholders named after them.</summary>
	static T Add<T>(GameObject o) where T : Component, new()
	{
		T component = o.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			System.Type type = field.FieldType;
			if (field.GetValue(component) != null || !(typeof(Texture).IsAssignableFrom(type) || type == typeof(AudioClip) || type == typeof(GUISkin) || type == typeof(GUIStyle))) continue;
			object blank = System.Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
			type.GetProperty("name").SetValue(blank, field.Name);
			field.SetValue(component, blank);
		}
		return component;
	}
}
