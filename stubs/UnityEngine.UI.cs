// Stand-in for Unity's UI module (UnityEngine.UI): the text, image and button components the scripts
// use. A button's click calls what its onClick was wired to, as the scene's inspector wires it.
namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
	public class Image : Component { public Color color = new Color(1, 1, 1); }

	public class Button : Component
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			MonoBehaviour target;
			string method;
			object[] arguments;
			public void AddListener(MonoBehaviour target, string method, params object[] arguments) { this.target = target; this.method = method; this.arguments = arguments; }
			internal void Invoke() { if (target) Engine.Call(target, method, arguments); }
		}

		// The host's click: it reaches onClick only when the button is interactable.
		public void Click() { if (interactable) onClick.Invoke(); }
	}
}
