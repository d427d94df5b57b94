using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

// Static class to manage lots misc. operations on Card objects.
public static class CardHelper {
	/// <summary>
	/// Key order also ranks values from highest to lowest, and CompareCards reads that order from
	/// Keys.
	/// </summary>
	public static readonly Dictionary<string, int> cardPoints = new Dictionary<string, int>() {
		{ "9", 5 },
		{ "1", 4 },
		{ "12", 3 },
		{ "11", 2 },
		{ "10", 1 },
		{ "8", 0 },
		{ "7", 0 },
		{ "6", 0 },
		{ "5", 0 },
		{ "4", 0 },
		{ "3", 0 },
		{ "2", 0}
	};

	// Get the lower card from an array of cards names
	public static string GetMinorCard (string[] cardNames) {
		// The array needs at least one card. On ties the earlier card is kept.
		string minorCard = cardNames[0];
		for (int i = 1; i < cardNames.Length; i++) {
			if (CompareCards(minorCard, cardNames[i]) == 1) {
				minorCard = cardNames[i];
			}
		}
		return minorCard;
	}

	// Compare two cards, return 1 if card2 is lower, -1 if card1 is lower or 0 if both have the same value
	public static int CompareCards (string card1, string card2) {
		string[] order = cardPoints.Keys.ToArray();
		// A name is a suit letter plus a value, so "O9" has value "9". CompareCards("O9", "C1")
		// compares index 0 with 1 and returns 1. An unknown value gets index -1 and ranks above
		// all.
		int index1 = Array.IndexOf(order, card1.Substring(1));
		int index2 = Array.IndexOf(order, card2.Substring(1));
		if (index1 < index2) {
			return 1;
		} else if (index1 > index2) {
			return -1;
		} else {
			return 0;
		}
	}

	// Get the amount of points of a card
	public static int GetCardPoints (string cardText) {
		string codedValue = cardText.Substring(1);
		// A value missing from cardPoints throws KeyNotFoundException.
		return cardPoints[codedValue];
	}

	// Get the Suit enum element of a card
	public static Suit GetCardSuit (string cardText) {
		return GetSuitFromChar(cardText[0]);
	}

	// Convert a first char card name (letter) to a Suit enum value
	public static Suit GetSuitFromChar (char suitChar) {
		switch (suitChar) {
			case 'O' :
				return Suit.Golds;
			case 'E' :
				return Suit.Swords;
			case 'C' :
				return Suit.Cups;
			default :
				// Any letter other than O, E or C maps to Clubs.
				return Suit.Clubs;
		}
	}

	// Convert a Suit enum value to a first char card name (letter)
	public static char GetCharFromSuit (Suit suit) {
		switch (suit) {
			case Suit.Golds :
				return 'O';
			case Suit.Cups :
				return 'C';
			case Suit.Clubs :
				return 'B';
			default :
				return 'E';
		}
	}
}
