using UnityEngine;

/// <summary>
/// The kinds of item that the player can carry.
/// </summary>
public class Inventory : MonoBehaviour {

	public enum Items
	{
		NumberCode,
		Crowbar,
	}
}
