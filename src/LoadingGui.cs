/*
 * Shows a loading screen in the right body area: a centred caption from mainGui.loadingText and an
 * icon spun about its own centre. Start caches both layout rects and their resting positions. The
 * in/out coroutines use those positions as endpoints, sliding the text in from the right screen
 * edge and the wheel up from the bottom. Start must therefore run before ShowGui or any animation.
 */
using UnityEngine;
using System.Collections;
using EvbetroStudios.GuiTools;
using System.Collections.Generic;

public class LoadingGui : MainGuiBase {
	public Texture2D loadingIcon;
	private BRect loadingWheelArea;
	private float loadingWheelOriginalY;
	private BRect loadingTextArea;
	private float loadingTextOriginalX;
	private float rotationAngle;
	/// <summary>
	/// Degrees per second, since RotateAroundPivot takes degrees; at 20 one full turn takes 18
	/// seconds.
	/// </summary>
	private float rotationSpeed = 20;
	private Vector2 pivot;

	protected override void Start() {
		base.Start();

		loadingTextArea = new BRect(GuiHelper.GetAlignedArea(300, 80, ScreenAlignment.MIDDLE_CENTER, mainGui.rightBodyArea.rect, true));
		loadingTextOriginalX = loadingTextArea.x;

		loadingWheelArea = new BRect(GuiHelper.GetAlignedArea(300, 300, ScreenAlignment.UPPER_CENTER, mainGui.rightBodyArea.rect, true));
		loadingWheelOriginalY = loadingWheelArea.y;
	}

	public override void ShowGui() {
		// This edits the shared skin's Label style, so later labels drawn with it stay centred
		// too.
		GUI.skin.GetStyle("Label").alignment = TextAnchor.MiddleCenter;
		mainGui.ShowLogo();
		mainGui.ShowButifarrin();
		GUI.Label(loadingTextArea.rect, mainGui.loadingText);

		// The matrix is saved and restored so the rotation applies only to the icon.
		Matrix4x4 svMat = GUI.matrix;
		pivot = new Vector2(loadingWheelArea.x + loadingWheelArea.width * 0.5f, loadingWheelArea.y + loadingWheelArea.height * 0.5f);
		GUIUtility.RotateAroundPivot(rotationAngle, pivot);
		// The angle grows without wrapping, and the new value is only used on the next frame.
		rotationAngle += rotationSpeed * Time.deltaTime;
		GUI.DrawTexture(loadingWheelArea.rect, loadingIcon);
		GUI.matrix = svMat;
	}

	public IEnumerator LoadingTextInAnimation() {
		yield return StartCoroutine(mainGui.AnimateArea(loadingTextArea, new Vector2(Screen.width, loadingTextArea.y), new Vector2(loadingTextOriginalX, loadingTextArea.y)));
	}

	public IEnumerator LoadingTextOutAnimation() {
		yield return StartCoroutine(mainGui.AnimateArea(loadingTextArea, new Vector2(loadingTextOriginalX, loadingTextArea.y), new Vector2(Screen.width, loadingTextArea.y)));
	}

	public IEnumerator LoadingWheelInAnimation() {
		yield return StartCoroutine(mainGui.AnimateArea(loadingWheelArea, new Vector2(loadingWheelArea.x, Screen.height), new Vector2(loadingWheelArea.x, loadingWheelOriginalY)));
	}

	public IEnumerator LoadingWheelOutAnimation() {
		yield return StartCoroutine(mainGui.AnimateArea(loadingWheelArea, new Vector2(loadingWheelArea.x, loadingWheelOriginalY), new Vector2(loadingWheelArea.x, Screen.height)));
	}

	public IEnumerator EnterLoadingScreen() {
		Main.currentGuiPage = GuiPage.Loading;
		yield return null;
	}

	public IEnumerator ExitLoadingScreen() {
		yield return null;
	}
}
