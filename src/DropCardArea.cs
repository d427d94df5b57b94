/*
 * Runs the table where the four players drop cards during a trick. SetAreas maps each participant
 * name to one of four seat transforms, and it must run before anything reads positions.
 * HighlightPlayer sets currentPlayerName, which drops and the drop-area check use as the seat of
 * the card being played. activeCards is the shared table state: DropCard and PlaceCardInPosition
 * add to it, AnimateEndOfTrick moves its cards to the center and then off-screen toward the
 * winner, and Clear destroys and empties it. Each seat's suit image and score text fade in and out
 * through coroutines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DropCardArea : MonoBehaviour {

	//-- public

	public Sprite activeDropCardAreaSprite;
	public AudioClip dropCardOthersSound;
	public AudioClip youDropCardSound;
	public AudioClip trickSound;
	public AudioClip trickCardsGoToPlayerSound;
	/// <summary>
	/// Seat order follows SetFarPositions: 0 bottom, 1 right, 2 top, 3 left. At least four entries
	/// are needed.
	/// </summary>
	public Transform[] playersTransforms;

	[HideInInspector]
	public List<Card> activeCards = new List<Card>();

	//-- private

	private float suitOrScoreHorizontalDisplacement = 40;
	private float cardSpeed = 3;
	private float centerCardSpeed = 2.5f;
	private float colorAnimationSpeed = 6;
	private float growthAnimationSpeed = 4;

	private Color highlightedLabelColor = new Color(0.95f, 0.48f, 0.35f, 1);

	/// <summary>
	/// The drop area's sprite as set in the scene, saved in Start so Update can restore it.
	/// </summary>
	private Sprite unactiveDropCardSprite;

	private CardController cardController;
	private SpriteRenderer playerDropAreaSpriteRenderer;
	private Dictionary<string, Transform> positions;
	/// <summary>
	/// Off-screen points one card beyond each screen edge, where other players' cards start and
	/// where won tricks end.
	/// </summary>
	private Dictionary<Transform, Vector2> farPositions;
	private string currentPlayerName;

	#region Initializaion

	void Start () {
		cardController = GameObject.FindWithTag("GameController").GetComponent<CardController>();
		playerDropAreaSpriteRenderer = transform.Find("PlayerBottom/DropArea").GetComponent<SpriteRenderer>();
		// Must be read before Update first swaps the sprite.
		unactiveDropCardSprite = playerDropAreaSpriteRenderer.sprite;

		// Clearing also nulls the suit sprites once they fade, which SetScoreModifier reads as "no
		// suit shown".
		ClearSuitImagesAndScoreText();
		SetFarPositions();
	}

	void SetFarPositions()
	{
		farPositions = new Dictionary<Transform, Vector2>();

		// For example, seat 0 sits at y = -(half screen height + card height), fully below the
		// bottom edge; the side seats keep this object's y.
		farPositions.Add(playersTransforms[0], new Vector2(0, -GameManager.screenWorldHeight * 0.5f - GameManager.cardHeight));
		farPositions.Add(playersTransforms[1], new Vector2(GameManager.screenWorldWidth * 0.5f + GameManager.cardWidth, transform.position.y));
		farPositions.Add(playersTransforms[2], new Vector2(0, GameManager.screenWorldHeight * 0.5f + GameManager.cardHeight));
		farPositions.Add(playersTransforms[3], new Vector2(-GameManager.screenWorldWidth * 0.5f - GameManager.cardWidth, transform.position.y));
	}

	public void SetAreas(Participant localParticipant, List<Participant> participants)
	{
		positions = new Dictionary<string, Transform>();

		// Starting at the local participant always puts them at seat 0. For example, with local at
		// index 2, seats 0–3 get participants 2, 3, 0, 1. The wrap at 4 assumes four participants.
		int i = participants.IndexOf(localParticipant);

		for(int j = 0; j < 4; j++)
		{
			// Dictionary.Add throws on a repeated key, so participant names must be unique.
			positions.Add(participants[i].name, playersTransforms[j]);
			Text playerNameText = playersTransforms[j].Find("Canvas/TextLabel/PlayerName").GetComponent<Text>();
			playerNameText.text = participants[i].name;
			StartCoroutine(FadeInText(playerNameText));
			if(i+1 == 4) i = 0;
			else i++;
		}
	}

	private IEnumerator FadeInText(Text textComponent)
	{
		Color textColor = textComponent.color;
		// Alpha restarts at 0 and rises by deltaTime*6 per frame, reaching full in about a sixth
		// of a second.
		textColor.a = 0;

		while(textColor.a < 1)
		{
			textColor.a += Time.deltaTime * colorAnimationSpeed;
			textComponent.color = textColor;
			yield return null;
		}
	}

	#endregion
	
	void Update () {
		if(cardController.selectedCard != null)
		{
			// The drop area lights up while the held card is within 1 world unit of the current
			// player's seat, and the card's flag records it for whoever handles the release.
			if(Vector2.Distance(cardController.selectedCard.cachedTransform.position, GetCurrentPlayerPosition()) < 1f)
			{
				playerDropAreaSpriteRenderer.sprite = activeDropCardAreaSprite;
				cardController.selectedCard.isNearDropArea = true;
			}
			else
			{
				playerDropAreaSpriteRenderer.sprite = unactiveDropCardSprite;
				cardController.selectedCard.isNearDropArea = false;
			}
		}
		else
		{
			// With no card held the area always shows its normal sprite.
			playerDropAreaSpriteRenderer.sprite = unactiveDropCardSprite;
		}
	}

	public void HighlightPlayer(string playerName)
	{
		// This is the seat that DropCard and the Update proximity check use, so it must be set
		// before a card is dropped.
		currentPlayerName = playerName;
		StartCoroutine(AnimateTextLabelColor(playerName, highlightedLabelColor));

		// Every other seat fades back to white.
		positions.Where(p => !p.Key.Equals(playerName)).ToList().ForEach(p => {
			StartCoroutine(AnimateTextLabelColor(p.Key, Color.white));
		});
	}

	public void ClearPlayerLabels()
	{
		positions.Keys.ToList().ForEach(p => {
			StartCoroutine(AnimateTextLabelColor(p, Color.white));
		});
	}

	private IEnumerator AnimateTextLabelColor(string playerName, Color color)
	{
		Image imageComponent = positions[playerName].Find("Canvas/TextLabel").GetComponent<Image>();
		// Lerping from the current colour lets a new animation take over smoothly from one still
		// running.
		Color startColor = imageComponent.color;
		
		float t = 0;
		while(t < 1) {
			t += Time.deltaTime * colorAnimationSpeed;
			imageComponent.color = Color.Lerp(startColor, color, t);
			yield return null;
		}
	}

	#region Card Drop

	public void DropCard(Card card, bool isLocalPlayer)
	{
		// The card joins the list before it animates, so the end-of-trick animation sees it even
		// if the card is still moving.
		activeCards.Add(card);
		
		// The local player's card moves through its own Arrange toward the seat; other cards fly
		// in from the seat's far point.
		if(isLocalPlayer) StartCoroutine(AnimatePlayerCard(card));
		else StartCoroutine(AnimateCard(card));
	}

	private IEnumerator AnimatePlayerCard(Card card)
	{
		audio.PlayOneShot(youDropCardSound);
		yield return StartCoroutine(card.Arrange(GetCurrentPlayerPosition()));
	}

	private IEnumerator AnimateCard(Card card)
	{
		audio.PlayOneShot(dropCardOthersSound);
		// The random tilt is lerped back to identity, so the card settles straight on the seat.
		card.cachedTransform.Rotate(0, 0, Random.Range(-40f, 40f));
		
		Quaternion startRotation = card.cachedTransform.rotation;
		// For example, for the right seat the card starts at x = half screen width + card width.
		Vector2 startPosition = farPositions[positions[currentPlayerName]];
		Vector2 endPosition = GetCurrentPlayerPosition();
		
		float t = 0;
		while(t < 1) {
			// At speed 3 the flight lasts about a third of a second. Vector2.Lerp clamps t, so the
			// last frame lands exactly on the seat.
			t += Time.deltaTime * cardSpeed;
			
			card.cachedTransform.position = Vector2.Lerp(startPosition, endPosition, t);
			card.cachedTransform.rotation = Quaternion.Lerp(startRotation, Quaternion.identity, t);
			
			yield return null;
		}
    }

	private Vector2 GetCurrentPlayerPosition()
	{
		return positions[currentPlayerName].position;
	}

	public void Clear()
	{
		// Destroys the card objects first, then empties the list.
		activeCards.ForEach(c => { Destroy(c.gameObject); });
		activeCards.Clear();
	}

	#endregion
	
	#region Score Indicators

	public void SetTriumphImageOnPlayer(string player, Sprite selectedSuitSprite)
	{
		Image suitImage = positions[player].Find("Canvas/SuitImage").GetComponent<Image>();
		suitImage.sprite = selectedSuitSprite;
		// Centres the suit image; SetScoreModifier shifts it aside if a score label appears later.
		suitImage.rectTransform.localPosition = new Vector2(0, suitImage.rectTransform.localPosition.y);

		StartCoroutine(FadeInTriumphOnPlayer(suitImage));
	}

	private IEnumerator FadeInTriumphOnPlayer(Image suitImage)
	{
		Color originalColor = suitImage.color;
		originalColor.a = 0;
		
		while(originalColor.a < 1)
		{
			originalColor.a += Time.deltaTime * colorAnimationSpeed;
			suitImage.color = originalColor;
			yield return null;
		}
	}

	public void SetScoreModifier(string player, ScoreModifier scoreModifier)
	{
		Image suitImage = positions[player].Find("Canvas/SuitImage").GetComponent<Image>();
		Text scoreText = positions[player].Find("Canvas/ScoreText").GetComponent<Text>();

		// A non-null sprite means a suit is showing, so the suit moves 40 left and the score 40
		// right; otherwise the score is centred alone.
		if(suitImage.sprite != null)
		{
			suitImage.rectTransform.localPosition = new Vector2(-suitOrScoreHorizontalDisplacement, suitImage.rectTransform.localPosition.y);
			scoreText.rectTransform.localPosition = new Vector2(suitOrScoreHorizontalDisplacement, scoreText.rectTransform.localPosition.y);
		}
		else
		{
			scoreText.rectTransform.localPosition = new Vector2(0, scoreText.rectTransform.localPosition.y);
		}

		string labelText;
		switch (scoreModifier) {
		case ScoreModifier.Double: labelText = "x2"; break;
		case ScoreModifier.ReDouble: labelText = "x4"; break;
		case ScoreModifier.SaintVincent: labelText = "x8"; break;
		// Any other value gets the same label as SaintVincent.
		default: labelText = "x8"; break;
		}
		scoreText.text = labelText;

		StartCoroutine(FadeInText(scoreText));
	}

	public void ClearSuitImagesAndScoreText()
	{
		foreach(Transform playerTransform in playersTransforms)
		{
			// Fades all four seats, whether or not they show anything.
			StartCoroutine(FadeOutImage(playerTransform.Find("Canvas/SuitImage").GetComponent<Image>()));
			StartCoroutine(FadeOutText(playerTransform.Find("Canvas/ScoreText").GetComponent<Text>()));
		}
	}

	private IEnumerator FadeOutImage(Image imageComponent)
	{
		Color originalColor = imageComponent.color;

		while(originalColor.a > 0)
		{
			originalColor.a -= Time.deltaTime * colorAnimationSpeed;
			imageComponent.color = originalColor;
			yield return null;
		}

		imageComponent.sprite = null;
	}

	private IEnumerator FadeOutText(Text textComponent)
	{
		Color originalColor = textComponent.color;

		while(originalColor.a > 0)
		{
			originalColor.a -= Time.deltaTime * colorAnimationSpeed;
			textComponent.color = originalColor;
			yield return null;
		}

		textComponent.text = null;
	}

	#endregion

	#region Card Trick

	public IEnumerator AnimateEndOfTrick(KeyValuePair<string, string> winnerTrick)
	{
		audio.PlayOneShot(trickSound);

		float t = 0;
		// The key is the winner's name and the value is the winning card's id. Single throws
		// unless exactly one active card has that id.
		Card winnerCard = activeCards.Single(c => c.id == winnerTrick.Value);

		// Grow effect on winner card
		winnerCard.GetComponent<SpriteRenderer>().sortingOrder = 20;
		Vector3 originalSize = winnerCard.cachedTransform.localScale;
		Vector3 targetSize = new Vector3(1.3f, 1.3f, 1);

		// The card grows to 1.3 and then shrinks back; at speed 4 each phase takes about a quarter
		// second.
		while(t < 1)
		{
			t += Time.deltaTime * growthAnimationSpeed;
			winnerCard.cachedTransform.localScale = Vector3.Lerp(originalSize, targetSize, t);
			yield return null;
		}

		t = 0;

		while(t < 1)
		{
			t += Time.deltaTime * growthAnimationSpeed;
			winnerCard.cachedTransform.localScale = Vector3.Lerp(targetSize, originalSize, t);
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		t = 0;

		// For..Each of the variables used below are defined here to have them as local variables into the coroutine
		// in the other case, all the coroutines will load the same single reference
		Transform dropCardAreaTransform = transform;
		// A snapshot of the start positions gives each card a fixed start while t advances.
		Vector2[] startPositions = activeCards
			.Select<Card, Vector2>(c => c.cachedTransform.position)
			.ToArray();
		Vector2 endPosition = transform.position;


		while(t < 1)
		{
			t += Time.deltaTime * centerCardSpeed;

			for(int i=0; i<4; i++)
			{
				activeCards[i].cachedTransform.position = Vector2.Lerp(startPositions[i], endPosition, t);
			}

			yield return null;
		}

		audio.PlayOneShot(trickCardsGoToPlayerSound);

		// After gathering at the center, the cards head to the winner seat's off-screen point.
		endPosition = farPositions[positions[winnerTrick.Key]];

		t = 0;

		while(t < 1)
		{
			t += Time.deltaTime * cardSpeed;

			for(int i=0; i<4; i++)
			{
				// Every card starts from the center, so the four cards move as one stack.
				activeCards[i].cachedTransform.position = Vector2.Lerp(dropCardAreaTransform.position, endPosition, t);
			}

			yield return null;
		}
	}

	public Card GetCardInPlayerPosition(string playerName)
	{
		// Matching uses exact position equality, so only a card resting exactly on the seat is
		// found. It returns null if there is none and throws if there are two.
		return activeCards.SingleOrDefault<Card>(c => c.cachedTransform.position == positions[playerName].position);
	}

	public void PlaceCardInPosition(string playerName, Card card)
	{
		activeCards.Add(card);
		Vector2 endPosition = positions[playerName].position;
		// The card is placed instantly, without animation or sound.
		card.cachedTransform.position = endPosition;
	}

	#endregion
}
