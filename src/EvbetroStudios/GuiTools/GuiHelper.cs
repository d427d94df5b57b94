/*
 * Turns sizes designed for a 1280×800 screen into screen pixels, and places rectangles at one of
 * nine spots in the screen or in a parent rect. Every GetAlignedArea overload ends in the one
 * taking a parent and a scale flag. Overloads without a parent use the whole screen, and those
 * without a flag scale.
 */
using UnityEngine;

namespace EvbetroStudios.GuiTools {
	/// <summary>
	/// Sizes are given for the native resolution and scaled to the screen; areas are aligned in the
	/// screen or in a parent area. Offsets are added as they are, already scaled.
	/// </summary>
	public static class GuiHelper {
		public const float nativeWidth = 1280;
		public const float nativeHeight = 800;

		public static AspectRatio nativeAspectRatio {
			get {
				float ratio = (float) Screen.width / Screen.height;
				// Ratios below 1.47 count as 4:3 (1.333), those below 1.69 as 16:10 (1.6), and the
				// rest as 16:9 (1.778).
				return ratio < 1.47f ? AspectRatio.fourThree : ratio < 1.69f ? AspectRatio.sixteenTen : AspectRatio.sixteenNine;
			}
		}

		public static float GetScaledWidth (float width) {
			// Example: on a 1920-wide screen, 640 becomes 640 × 1920 / 1280 = 960.
			return width * Screen.width / nativeWidth;
		}

		public static float GetScaledHeight (float height) {
			return height * Screen.height / nativeHeight;
		}

		public static int GetScaledFontSize (int fontSize) {
			return (int) GetScaledHeight(fontSize);
		}

		public static Rect GetAlignedArea (float width, float height, ScreenAlignment alignment) {
			return GetAlignedArea(width, height, alignment, 0, 0);
		}

		public static Rect GetAlignedArea (float width, float height, ScreenAlignment alignment, bool scale) {
			return GetAlignedArea(width, height, alignment, new Rect(0, 0, Screen.width, Screen.height), scale);
		}

		public static Rect GetAlignedArea (float width, float height, ScreenAlignment alignment, float offsetX, float offsetY) {
			Rect area = GetAlignedArea(width, height, alignment, true);
			area.x += offsetX;
			area.y += offsetY;
			return area;
		}

		public static Rect GetAlignedArea (float width, float height, ScreenAlignment alignment, Rect parent) {
			return GetAlignedArea(width, height, alignment, parent, true);
		}

		public static Rect GetAlignedArea (float width, float height, ScreenAlignment alignment, Rect parent, bool scale) {
			if (scale) {
				width = GetScaledWidth(width);
				height = GetScaledHeight(height);
			}
			int column = (int) alignment % 3;
			int row = (int) alignment / 3;
			// Column and row each step half the spare space. For Bottom (7), column 1 and row 2
			// give x = parent.x + half the spare width, and y = parent.y + all the spare height.
			return new Rect(parent.x + (parent.width - width) * column * 0.5f, parent.y + (parent.height - height) * row * 0.5f, width, height);
		}
	}
}
