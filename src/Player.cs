/*
 * Holds the player's item list, health and quit menu. On left mouse release it casts a ray through
 * the screen centre, up to 7 units, and calls Interact on any Interactable it hits. Objects tagged
 * LightElement or DarkElement respond only when the main camera with the matching name is active.
 * Escape toggles the quit panel and sets the cursor and the movement and look components to match
 * it; QuitNo restores that same set, and QuitYes loads the main menu.
 */
using System.Collections.Generic;
using UnityEngine;


public class Player : MonoBehaviour {

    public List<Inventory.Items> inventory;
    public AudioClip PickupSound;

    public UIPanel QuitPanel;

    public bool MoralChoice;
	
    void Start()
    {
        // Start replaces any list set in the Inspector, so the player begins with no items.
        inventory = new List<Inventory.Items>();
        Screen.showCursor = false;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;
                        
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height/2));
            
            if (Physics.Raycast(ray, out hit, 7))
            {
                Interactable inter = hit.collider.gameObject.GetComponent<Interactable>();

                if (inter != null)
                {
                    
                    if ((inter.tag == "LightElement" && Camera.main.name == "Main Camera Light")
                        || (inter.tag == "DarkElement" && Camera.main.name == "Main Camera Dark")
                        || (inter.tag != "DarkElement" && inter.tag != "LightElement"))
                    {
                        inter.Interact();
                    }
                }
            }
        }
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// The panel's new active state drives every toggle below, so the cursor shows and
			// movement and look freeze exactly while the panel is open.
			QuitPanel.gameObject.SetActiveRecursively(!QuitPanel.gameObject.active);
			Screen.showCursor = QuitPanel.gameObject.active;
			
			transform.GetComponent<CharacterController>().enabled = !QuitPanel.gameObject.active;
			transform.GetComponent<MouseLook>().enabled = !QuitPanel.gameObject.active;
			transform.GetComponent<CharacterMotor>().enabled = !QuitPanel.gameObject.active;
			transform.GetComponent<FPSInputController>().enabled = !QuitPanel.gameObject.active;
			
			// Disable children MouseLooks (the Head)
			MouseLook [] mouseLooks = transform.GetComponentsInChildren<MouseLook>();
			foreach(MouseLook m in mouseLooks)
			{
				m.enabled = !QuitPanel.gameObject.active;
			}		
		}
    }


    public void GiveItem(Inventory.Items type)
    {
        // Duplicates are kept; TakeItem's Remove drops one entry, so HasItem stays true while any
        // copy remains.
        inventory.Add(type);
        // Needs an AudioSource on the same object.
        audio.clip = PickupSound;
        audio.Play();
    }

    public void TakeItem(Inventory.Items type)
    {
        inventory.Remove(type);
    }

    public bool HasItem(Inventory.Items type)
    {
        return inventory.Contains(type);
    }
	
	/// <summary>
	/// Gives a float value for health.
	/// </summary>
	public float Health = 3f;
	
	public void QuitYes()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public void QuitNo()
	{
		QuitPanel.gameObject.SetActiveRecursively(false);
		Screen.showCursor = false;
		
		transform.GetComponent<CharacterController>().enabled = true;
		transform.GetComponent<MouseLook>().enabled = true;
		transform.GetComponent<CharacterMotor>().enabled = true;
		transform.GetComponent<FPSInputController>().enabled = true;
		
		// Enable children MouseLooks (the Head)
		MouseLook [] mouseLooks = transform.GetComponentsInChildren<MouseLook>();
		foreach(MouseLook m in mouseLooks)
		{
			m.enabled = true;
		}	
	}
}
