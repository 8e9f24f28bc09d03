/*
 * In this trigger zone, pressing E while the player is inside plays a sound and changes the
 * player's vision through LightDarkController.
 */
using UnityEngine;

public class ToggleLightDark : MonoBehaviour {

    public LightDarkController.visionState targetState;
	
	private bool inside;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (inside && Input.GetKeyDown(KeyCode.E))
        {
            audio.Play();
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            LightDarkController script = (LightDarkController)(player.GetComponent(typeof(LightDarkController)));

            // Both works as a marker for the parameterless call rather than a state to set; any
            // other value is passed straight through.
            if (targetState != LightDarkController.visionState.Both)
            {
                script.ToggleLightAndDark(targetState); 
            }
            else
            {
                script.ToggleLightAndDark();
            }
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
