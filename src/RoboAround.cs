using UnityEngine;

/// <summary>
/// Robot that orbits center at 20 degrees per second until it sees the player. It then drains
/// health like Navi does.
/// </summary>
public class RoboAround : MonoBehaviour {
	
	public GameObject center;
	/// <summary>
	/// Public variables: 
	/// 	      range : determines range for robot to chase player
	/// </summary>
	public bool Active = true;
	public float range = 10f;
	
	/// <summary>
	/// Boolean that determines whether or not the robot has
	/// sighted the player.
	/// </summary>
	private bool Alert;
	
	public GameObject player;
	
	/// <summary>
	/// Original rotation of the robot - use this to get back to vigilance
	/// </summary>
	private Quaternion oldRotation;
	
	public ParticleSystem particles;
	private int countdown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!Alert)
		{
			// RotateAround moves and turns the robot. On escape only the rotation is restored, so
			// the orbit resumes from wherever it stopped.
			transform.RotateAround(center.transform.position, Vector3.up, 20 * Time.deltaTime);
			

			RaycastHit hit;
			// The robot's facing axis is -right.
			Vector3 forward = -transform.right;
			

			if (Physics.Raycast(transform.position, forward, out hit))
			{
				
				if (hit.transform == player.transform &&
					Vector3.Distance(transform.position, player.transform.position) <= range)
				//is within range of robot sighting?
				{
					
					oldRotation = transform.localRotation;
					particles.Play();
					Alert = true;
				}
				
				

			}
			
			
		}
		else
		{
			transform.LookAt(player.transform);
			transform.Rotate (90, 90, 0);
			Player playerComp = (Player)(player.GetComponent(typeof(Player)));
			
			
			if (Vector3.Distance(player.transform.position, transform.position) <= range)
			{
				// 1 health per second, so from 3 the player respawns after about 3 seconds in
				// range.
				playerComp.Health -= Time.deltaTime;
				if (playerComp.Health <= 0)
				{
					//player died
					GameObject playerSpawn = GameObject.FindGameObjectWithTag("Respawn");
					player.transform.position = playerSpawn.transform.position;
					playerComp.Health = 3f;
				}
				
			}
			// Uses the same range as the drain, so a player who has just respawned normally ends
			// the alert here.
			if (Vector3.Distance(transform.position, player.transform.position) > range)
			{//player escaped from robot sighting

				particles.Stop();
				transform.localRotation = oldRotation;
				Alert = false;
				playerComp.Health = 3f;
				
			}


			
		}
	}
}
