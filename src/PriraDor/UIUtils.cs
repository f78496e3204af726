using UnityEngine;

namespace PriraDor
{
	public static class UIUtils {
		/// <summary>
		/// Instantiates the prefab at a Resources path and hands back its T component.
		/// </summary>
		public static void LoadPrefab<T>(ref T instance, string path, bool dontDestroyOnLoad, bool active) where T : Component
		{
			GameObject obj = (GameObject)Object.Instantiate (Resources.Load (path), Vector3.zero, Quaternion.identity);
			instance = obj.GetComponent<T> ();
			if (dontDestroyOnLoad)
			{
				Object.DontDestroyOnLoad (obj);
			}
			obj.SetActive (active);
		}
	}
}
