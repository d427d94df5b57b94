/*
 * Animates a playing card. Its scale eases toward a target set by Growth or Decrease, and
 * coroutines slide it down to GameManager.minCardY, back up to maxCardY, or to a given position.
 * FadeOut disables the 2D collider so the card cannot be touched, and FadeIn turns it back on only
 * after the slide ends.
 */
using System.Collections;
using UnityEngine;

public class Card : MonoBehaviour {
	private Transform _cachedTransform;
	private Renderer _cachedRenderer;
	private Vector3 targetScale;
	private float animationSpeed = 5f;
	private float resizeAnimationSpeed = 6f;

	void Start () {
		targetScale = cachedTransform.localScale;
	}

	public Transform cachedTransform {
		get {
			if (_cachedTransform == null) {
				_cachedTransform = transform;
			}
			return _cachedTransform;
		}
	}

	public Renderer cachedRenderer {
		get {
			if (_cachedRenderer == null) {
				_cachedRenderer = renderer;
			}
			return _cachedRenderer;
		}
	}

	public void Growth () {
		targetScale = new Vector3(1.2f, 1.2f, 0);
	}

	public void Decrease () {
		targetScale = new Vector3(1f, 1f, 0);
	}

	void Update () {
		if (targetScale != cachedTransform.localScale) {
			// Moves the scale by at most 6 units per second, so it reaches the target without
			// overshooting.
			cachedTransform.localScale = Vector3.MoveTowards(cachedTransform.localScale, targetScale, resizeAnimationSpeed * Time.deltaTime);
		}
	}

	public IEnumerator FadeOut () {
		collider2D.enabled = false;
		float i = 0;
		Vector2 startPosition = cachedTransform.position;
		Vector2 endPosition = new Vector2(cachedTransform.position.x, GameManager.minCardY);
		while (i < 1) {
			// With a speed of 5, i passes 1 after about 0.2 seconds, whatever the frame rate.
			i += Time.deltaTime * animationSpeed;
			cachedTransform.position = Vector2.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}

	public IEnumerator FadeIn () {
		Vector2 startPosition = cachedTransform.position;
		Vector2 endPosition = new Vector2(cachedTransform.position.x, GameManager.maxCardY);
		// A card already at maxCardY returns here without re-enabling its collider.
		if (startPosition == endPosition)
			yield break;

		float i = 0;
		while (i < 1) {
			i += Time.deltaTime * animationSpeed;
			cachedTransform.position = Vector2.Lerp(startPosition, endPosition, i);
			yield return null;
		}
		collider2D.enabled = true;
	}

	public IEnumerator Arrange (Vector2 position) {
		Vector2 startPosition = cachedTransform.position;
		float i = 0;
		while (i < 1) {
			i += Time.deltaTime * animationSpeed;
			cachedTransform.position = Vector2.Lerp(startPosition, position, i);
			yield return null;
		}
	}

	public bool isNearDropArea {
		get;
		set;
	}

	public string id {
		get;
		set;
	}
}
