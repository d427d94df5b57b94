/*
 * Three screen shapes, picked by GuiHelper.nativeAspectRatio from width over height.
 */
namespace EvbetroStudios.GuiTools {
	public enum AspectRatio {
		fourThree,
		sixteenTen,
		sixteenNine
	}
}
