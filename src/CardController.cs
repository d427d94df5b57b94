/*
 * Turns a single touch into card play. A touch picks the card under it, enlarges it and brings it
 * to the front, and dragging starts only once the finger rises more than one unit above the card's
 * start. On release, a card near the drop area that GameManager accepts is played and dropped, and
 * any other card returns to its saved sorting order and position.
 */
using UnityEngine;

public class CardController : MonoBehaviour {
	public Card selectedCard {
		get;
		set;
	}

	public string trickWinner {
		get;
		set;
	}

	private Camera mainCamera;
	private CardInfo previousCardInfo;
	private bool isMovingCard;
	private GameManager gameManager;
	private DropCardArea dropCardArea;

	void Awake () {
		mainCamera = Camera.main;
		gameManager = GetComponent<GameManager>();
		dropCardArea = GameObject.FindWithTag("DropCardArea").GetComponent<DropCardArea>();
	}

	void Update () {
		if (GameManager.isPaused)
			return;
		
		if (gameManager.canPlay && Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved) {
				Vector2 gamePosition = mainCamera.ScreenToWorldPoint(touch.position);
				MovePhase(gamePosition);
			} else if (touch.phase == TouchPhase.Ended) {
				EndPhase();
			}
		}
	}

	void MovePhase (Vector2 touchPosition) {
		if (!isMovingCard) {
			// Before a drag starts, every Began or Moved event tests the point again, so sliding
			// onto another card swaps the selection.
			Collider2D cardCollider = Physics2D.OverlapPoint(touchPosition);
			if (cardCollider != null) {
				if (selectedCard != null) {
					ResetSelectedCard();
				}

				selectedCard = cardCollider.GetComponent<Card>();
				selectedCard.Growth();

				previousCardInfo = new CardInfo {
					sortingOrder = selectedCard.cachedRenderer.sortingOrder,
					position = selectedCard.cachedTransform.position
				};

				// Order 13 and z of -13 draw the held card in front, and previousCardInfo restores
				// both on reset.
				selectedCard.cachedRenderer.sortingOrder = 13;
				selectedCard.cachedTransform.position = new Vector3(selectedCard.cachedTransform.position.x, selectedCard.cachedTransform.position.y, -13f);
			}
		}

		if (isMovingCard) {
			selectedCard.cachedTransform.position = touchPosition;
		} else if (selectedCard != null) {
			// Example: a card resting at y = -3 starts following the finger once the touch passes
			// y = -2.
			if (touchPosition.y > previousCardInfo.position.y + 1) {
				isMovingCard = true;
			}
		}
	}

	void EndPhase () {
		if (selectedCard != null) {
			if (selectedCard.isNearDropArea) {
				if (gameManager.isValidMove(selectedCard)) {
					StartCoroutine(gameManager.PlayCard(selectedCard));
					selectedCard.Decrease();
					dropCardArea.DropCard(selectedCard, true);
				} else {
					ResetSelectedCard();
				}
			} else {
				ResetSelectedCard();
			}
			selectedCard = null;
			isMovingCard = false;
		}
	}

	void ResetSelectedCard () {
		selectedCard.cachedTransform.position = previousCardInfo.position;
		selectedCard.cachedRenderer.sortingOrder = previousCardInfo.sortingOrder;
		selectedCard.Decrease();
	}
}
