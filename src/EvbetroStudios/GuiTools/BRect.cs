using UnityEngine;

namespace EvbetroStudios.GuiTools {
	/// <summary>
	/// A Rect held by reference, so a coroutine can move an area that the GUI code keeps drawing.
	/// </summary>
	public class BRect {
		public Rect rect { get; set; }

		public BRect (Rect rect) {
			this.rect = rect;
		}

		public BRect (float x, float y, float width, float height) : this(new Rect(x, y, width, height)) {
		}

		public float x {
			get { return rect.x; }
			set { rect = new Rect(value, rect.y, rect.width, rect.height); }
		}

		public float y {
			get { return rect.y; }
			set { rect = new Rect(rect.x, value, rect.width, rect.height); }
		}

		public float width {
			get { return rect.width; }
		}

		public float height {
			get { return rect.height; }
		}
	}
}
