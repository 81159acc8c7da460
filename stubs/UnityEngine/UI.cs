// Stand-in for Unity's UI components, not the engine itself: the states the scripts set, and the
// click that a touch on a button would give.
namespace UnityEngine.UI {
	public class Button : Behaviour {
		/// <summary>
		/// The script method that the scene wires to this button.
		/// </summary>
		public System.Action onClick;
	}

	public class Text : Behaviour {
		public string text;

		public override string ToString () {
			return base.ToString () + " \"" + text + "\"";
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;

		public override string ToString () {
			return base.ToString () + " " + sprite?.name;
		}
	}
}
