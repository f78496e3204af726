using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh from Home and plays host commands, as the player does.
/// </summary>
public static class Play
{
	public static void Start()
	{
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
		GameContex.numScore = GameContex.numCoin = 0;
		GameContex.numLifes = 6;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.admobShowReadyScene = true;
		Scenes.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	/// <summary>From Home through Ready into the level, with the level's first frame run.</summary>
	public static void ToMain()
	{
		Start();
		Do("click HomeButton.ButtonPlay", "wait 0.05", "click ReadyScene.ButtonPlay", "wait 0.05");
	}

	public static string D(string encoded) { return Scenes.D(encoded); }

	public static string Scene { get { return Scenes.names[Engine.sceneName]; } }

	public static int Count(string line) { return Engine.log.FindAll(l => l == line).Count; }

	public static int Count<T>() where T : Component
	{
		return Engine.objects.FindAll(go => go.activeInHierarchy && go.GetComponent<T>() != null).Count;
	}

	public static PlayerController Hero { get { return Object.FindObjectOfType<PlayerController>(); } }

	public static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>Moves a level object to a spot, as the level's layout might have placed it.</summary>
	public static void Place(GameObject go, float x, float y) { go.transform.localPosition = new Vector3(x, y); }

	/// <summary>Sets the hero down at a spot of the level, standing on what is below it.</summary>
	public static void Put(float x, float y)
	{
		Place(Hero.gameObject, x, y);
		Do("wait 0.1");
	}
}
