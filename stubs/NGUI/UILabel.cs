// Stand-in for NGUI's UILabel and UISprite: nothing is drawn; the text, colour and sprite name
// are kept as values.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
