// Stand-in for 2D Toolkit's sprite, text mesh, sprite animator and button: nothing is drawn or
// animated; the sorting order, text and the last clip asked for are kept as values.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;
}

public class tk2dTextMesh : MonoBehaviour
{
	public int SortingOrder;
	public string text;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;
	public void Play(string name) { clipName = name; }
}

public class tk2dButton : MonoBehaviour
{
}
