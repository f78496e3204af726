// Stand-in for Easy Touch's ETCButton: the host presses and releases it through Engine.Hold;
// onDown and onUp fire then, and onPressed fires on every frame the button is held while it is active.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent();
	public UnityEvent onUp = new UnityEvent();
	public UnityEvent onPressed = new UnityEvent();
	internal bool isPressed;

	void Update()
	{
		if (isPressed) onPressed.Invoke();
	}
}
