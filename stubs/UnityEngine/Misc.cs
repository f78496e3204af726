// Stand-in for Unity's Time, Input, Application, PlayerPrefs, Debug, WaitForSeconds, AudioSource,
// Resources and UnityEvent: only the members the game's scripts call. Sound is not played: an
// AudioSource records whether it is playing and writes `play NAME` when played and `stop NAME` when
// a playing source is stopped, NAME being its object's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.Step * timeScale; } }
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.Load(name); }
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(Convert.ToString(message)); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; Engine.Print("play " + name); }
		public void Stop()
		{
			if (isPlaying) Engine.Print("stop " + name);
			isPlaying = false;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object found) ? found : null; }
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
	}
}
