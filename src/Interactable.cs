using UnityEngine;

/// <summary>
/// A pickup that the player clicks: it gives its item to the player and leaves the level.
/// </summary>
public class Interactable : MonoBehaviour {

	public Inventory.Items item;

	public void Interact()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<Player>().GiveItem(item);
		Destroy(gameObject);
	}
}
