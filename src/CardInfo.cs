/*
 * Holds a card's sorting order and position so they can be restored.
 */
using UnityEngine;

public struct CardInfo {
	public int sortingOrder {
		get;
		set;
	}

	public Vector3 position {
		get;
		set;
	}
}
