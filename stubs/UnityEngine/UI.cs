// Stand-in for Unity 4's UnityEngine.UI: texts, sliders and buttons.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		public float value;
	}

	// A tap calls the handler named like the button on the behaviour that the scene wires to it.
	public class Button : Component {
		public MonoBehaviour target;
	}
}
