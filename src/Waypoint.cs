using UnityEngine;

public class Waypoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only colliders tagged navRobot that carry a Navi advance their route.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("navRobot"))
		{
			Navi robo = other.GetComponent<Navi>();
			
			if (robo != null)
			{
				robo.changeTarget();
			}

		}
	}
}
