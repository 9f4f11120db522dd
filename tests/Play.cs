using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game from a fresh start, through the Player's levels and commands.</summary>
public abstract class Play
{
	protected Play()
	{
		Engine.Reset();
		Engine.Output = null;
		System.Environment.SetEnvironmentVariable("WWW_PROXY", null);
		Levels.Register();
	}

	protected static string Do(params string[] commands) => string.Join("\n", commands.SelectMany(Commands.Run));
	protected static string Screen => Do("show");
	protected static string Events => string.Join("\n", Engine.Printed);
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static int Count(string text, string part) => text.Split('\n').Count(l => l.Contains(part));

	/// <summary>The level's own prefab, placed the way CreateMonster places it.</summary>
	protected static GameObject Monster(string name, float z)
	{
		CreateMonster spawner = Find("Main Camera").GetComponent<CreateMonster>();
		GameObject prefab = name == "zombie_big" ? spawner.zombie_big : spawner.zombie_bird;
		GameObject monster = (GameObject)Object.Instantiate(prefab, new Vector3(0, 0, z), prefab.transform.rotation);
		monster.name = name;
		return monster;
	}

	/// <summary>Holds fire until the clip has spent that many bullets, then lets them fly.</summary>
	protected static void Fire(int bullets)
	{
		Reload clip = Find("control_gun").GetComponent<Reload>();
		int left = clip.num_Bullet - bullets;
		Do("down 400 240");
		while (clip.num_Bullet > left) Do("frames 1");
		Do("up", "frames 20");
	}

	protected static void LoseTheGame()
	{
		for (int i = 0; i < 4000 && !GUIManager.islosed; i++) Do("frames 1");
		Assert.True(GUIManager.islosed);
	}
}
