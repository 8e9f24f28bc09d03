/*
 * Moves the object in a straight line toward the current waypoint, keeps only that waypoint
 * active, and steps to the next or previous one when changeTarget is called, as a Waypoint trigger
 * does on contact with a navRobot-tagged collider. With pathRepeat set, the route bounces back and
 * forth; otherwise movement stops at the last or first waypoint. Separately, a ray cast along
 * -right from robot spots the player within range. It stops movement by zeroing speed and drains
 * the player's Health each frame until the player leaves range, when speed and rotation are
 * restored.
 */
using UnityEngine;

public class Navi : MonoBehaviour {
	
	private GameObject currentTarget;
	
	public GameObject[] waypoints;
	
	
	public GameObject player;
	public GameObject robot;
	public ParticleSystem particles;

	public float range;
	public int index;
	
	private bool rotating;
	
	public bool pathRepeat;
	public bool endOfPath;
	
	private bool foundPlayer;
	
	public bool positiveInc;

	public bool Alert;
	
	/// <summary>
	/// Original rotation of the robot - use this to get back to vigilance
	/// </summary>
	private Quaternion oldRotation;
	/// <summary>
	/// Temporary speed variable, used when restoring the robot's speed
	/// after a chase
	/// </summary>
	private float tempSpeed;
	
	public float speed;
	public Vector3 direction;
	
	void Start () {
		index = 0; // current waypoint
		currentTarget = waypoints[0];


        for (int c = 1; c < waypoints.Length; c++)
        {
            waypoints[c].SetActiveRecursively(false);
        }
		
		rotating = false;
		endOfPath = false;
		foundPlayer = false;
		
		positiveInc = true;
		
		// Direction is set only when the target changes, not each frame, and Translate moves in
		// local space.
		direction = currentTarget.transform.position - transform.position;
		direction.Normalize();
	}
	
	void Update () {
		if (foundPlayer)
		{
		}
		else if (!rotating && !endOfPath)
		{
			transform.Translate(direction * Time.deltaTime * speed);

		}
		if (!Alert)
		{
			RaycastHit hit;
			Vector3 forward = -transform.right;
			
			if (Physics.Raycast(robot.transform.position, forward, out hit))
			{

				if (hit.transform == player.transform &&
					Vector3.Distance(robot.transform.position, player.transform.position) <= range)
				//is within range of robot sighting?
				{
					tempSpeed = speed;
					// Zeroing speed halts the Translate above, and tempSpeed keeps the value that
					// is restored on escape.
					speed = 0; 
					oldRotation = robot.transform.localRotation;
					particles.Play();
					Alert = true;
				}
				
				

			}
		}
		else
		{
			robot.transform.LookAt(player.transform);
			robot.transform.Rotate(90, 90, 0);
			Player playerComp = (Player)(player.GetComponent(typeof(Player)));

			if(Vector3.Distance(player.transform.position, robot.transform.position) <= range)
			{
				// Health falls by one unit per second in range, so the default 3 lasts about three
				// seconds before the player respawns at the Respawn-tagged object.
				playerComp.Health -= Time.deltaTime;
				if (playerComp.Health <= 0)
				{
					//player died
					GameObject playerSpawn = GameObject.FindGameObjectWithTag("Respawn");
					player.transform.position = playerSpawn.transform.position;
					playerComp.Health = 3f;
				}
			}

			if (Vector3.Distance(robot.transform.position, player.transform.position) > range)
			{//player escaped from robot sighting

				particles.Stop();
				robot.transform.localRotation = oldRotation;
				speed = tempSpeed;
				Alert = false;
				playerComp.Health = 3f;
				
			}
		}
	}
	
	//"wrapper" method for changetarget, checks which way the waypoints
	//are to be set.
	public void changeTarget()
	{
		if (positiveInc)
			nextLogic();
		else
			prevLogic();
		
		return;
	}
	
	private void nextLogic()
	{
		
		
		if(index < waypoints.Length-1)
		{
			waypoints[index].SetActiveRecursively(false);
			index = index + 1;
			waypoints[index].SetActiveRecursively(true);
			currentTarget = waypoints[index];
			rotating = false;
			
			direction = currentTarget.transform.position - transform.position;
			direction.Normalize();
		
		}
		else if (!endOfPath)
		{
			// The length check prevents endless recursion: with one waypoint, prevLogic would find
			// index 0 and call nextLogic again.
			if (pathRepeat && waypoints.Length > 1)
			{
				positiveInc = false;
				// The route turns around at once; with three waypoints the index runs 0, 1, 2, 1,
				// 0, 1 and so on.
				prevLogic();
			}
			else
				endOfPath = true;
		}
		
		return;
	}
	
	
	private void prevLogic()
	{
		if (index > 0)
		{
			waypoints[index].SetActiveRecursively(false);
			index--;
			waypoints[index].SetActiveRecursively(true);
			currentTarget = waypoints[index];
			rotating = false;
			
			direction = currentTarget.transform.position - transform.position;
			direction.Normalize();
			
		}
		else if (!endOfPath)
		{
			if (pathRepeat)
			{
				positiveInc = true;
				nextLogic();
			}
			else
				endOfPath = true;
		}
		
		return;
	}
}
