/*
 * While the player stands in this trigger, pressing E plays a sound, forces the player's
 * LightDarkController into Light vision, and moves the player to the sister teleporter's x and z,
 * 5 units above the player's current height.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {
	
	public Teleporter sister;
	
	/// <summary>
	/// Tracks only Player-tagged colliders; it is set on enter and cleared on exit.
	/// </summary>
	private bool inside;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (inside && Input.GetKeyDown(KeyCode.E))
        {
            audio.Play();

            GameObject player = GameObject.FindGameObjectWithTag("Player");
            LightDarkController script = (LightDarkController)(player.GetComponent(typeof(LightDarkController)));
            script.ToggleLightAndDark(LightDarkController.visionState.Light);

            player.transform.position = new Vector3(sister.transform.position.x, player.transform.position.y + 5f, sister.transform.position.z);
        }
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			inside = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			inside = false;
		}
	}
}
