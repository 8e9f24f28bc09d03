/*
 * Bobs the object's world y on a sine wave around heightAdjustment, by up to bounceAmount either
 * way; the phase grows by bounceSpeed each frame, so the bob speeds up with frame rate.
 */
using UnityEngine;

public class RoboYOscillate: MonoBehaviour {
	
	public float bounceSpeed = 0.1f;
	public float bounceAmount = 0.2f;
	public float heightAdjustment = 1.8f;

    private float offset;
	
	private float xTrack;
	
	// Use this for initialization
	void Start () 
	{
		xTrack = 0;
		offset = 0;

	}
	
	// Update is called once per frame
	void Update () 
	{
        
		offset = Mathf.Sin(xTrack) * bounceAmount;
		Vector3 position = transform.position;
		position.y = offset + heightAdjustment;
		transform.position = position;
		xTrack+=bounceSpeed;
	}
}
