// Stand-in for Unity's UI module (not Unity's code): the parts of Text, Slider and Button that the
// scripts read and write. Nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Slider : Component {
		public float value;
	}

	public class Image : Component {
		public Sprite overrideSprite;
	}

	public class Button : Component {
		public Image image;
	}
}
