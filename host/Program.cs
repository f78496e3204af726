using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: loads the Home scene and plays the commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (line.Trim().Length > 0) Run(line.Trim());
			}
			catch (Exception e)
			{
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine("cannot " + line + ": " + cause.GetType().Name + ": " + cause.Message);
			}
		}
	}

	/// <summary>click Type.Method, open Name, press X, release X, wait S or show.</summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click":
				string[] parts = arg.Split('.');
				Type type = typeof(MainScene).Assembly.GetType(parts[0]);
				MethodInfo find = typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type);
				object target = find.Invoke(null, null);
				if (target == null) { Console.WriteLine("no active " + parts[0]); return; }
				MethodInfo method = type.GetMethod(parts[1]);
				method.Invoke(target, new object[method.GetParameters().Length]);
				break;
			case "open":
				Scenes.buttons[arg].SetActive(true);
				break;
			case "press":
			case "release":
				bool pressed = words[0] == "press";
				if (Enum.TryParse(arg, out KeyCode key))
				{
					if (pressed) Engine.Press(key); else Engine.Release(key);
				}
				else if (MainScene.Instance != null)
				{
					ETCButton button = (ETCButton)typeof(MainScene).GetField("btn_Player" + arg).GetValue(MainScene.Instance);
					if (button.gameObject.activeInHierarchy) Engine.Hold(button, pressed);
				}
				break;
			case "wait":
				Engine.Frames(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Scenes.names[Engine.sceneName]);
		foreach (UILabel label in Scenes.labels)
			if (label && label.gameObject.activeInHierarchy) Console.WriteLine("label " + label.name + ": " + label.text);
		foreach (UISprite sprite in Scenes.sprites)
			if (sprite && sprite.gameObject.activeInHierarchy) Console.WriteLine("sprite " + sprite.transform.parent.name + ": " + sprite.spriteName);
		foreach (GameObject popup in Scenes.popups)
			if (popup && popup.activeSelf) Console.WriteLine("popup: " + popup.name);
		PlayerController hero = UnityEngine.Object.FindObjectOfType<PlayerController>();
		if (hero) Console.WriteLine("hero: " + hero.transform.position + (hero.playerDie ? " dead" : ""));
		Console.WriteLine("lives " + GameContex.numLifes + ", level " + GameContex.curLevel + ", next " + GameContex.nextLevel + ", score " + GameContex.numScore
			+ ", coins " + GameContex.numCoin + ", super " + GameContex.isSupperMario + ", shooting " + GameContex.isShooting + ", shield " + GameContex.isShield);
	}
}
