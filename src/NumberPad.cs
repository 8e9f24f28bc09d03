using UnityEngine;

public class NumberPad : MonoBehaviour {
	
	public Inventory.Items Key;
	
	public GameObject Door;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame. The door goes as soon as the player holds a NumberCode, which is kept,
		// or a Crowbar, which is used up while there is a door.
		GameObject g = GameObject.FindGameObjectWithTag("Player");
		Player player = g.GetComponent<Player>();
		
		if(player.HasItem(Inventory.Items.NumberCode))
		{
			Destroy(Door);
		}
		else if (Door != null && player.HasItem(Inventory.Items.Crowbar))
		{
			
			Destroy(Door);
			player.inventory.Remove(Inventory.Items.Crowbar);
			
		}
		
	}
}
