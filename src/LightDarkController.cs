using UnityEngine;

/// <summary>
/// Switches the player's vision between the Light and the Dark camera.
/// </summary>
public class LightDarkController : MonoBehaviour {

	public enum visionState
	{
		Light,
		Dark,
		Both,
	}

	public Camera LightCamera;
	public Camera DarkCamera;

	public visionState state;

	void Start ()
	{
		ToggleLightAndDark(state);
	}

	/// <summary>
	/// Only the matching camera stays enabled, so it becomes Camera.main.
	/// </summary>
	public void ToggleLightAndDark(visionState newState)
	{
		state = newState;
		LightCamera.enabled = state == visionState.Light;
		DarkCamera.enabled = state == visionState.Dark;
	}

	public void ToggleLightAndDark()
	{
		ToggleLightAndDark(state == visionState.Light ? visionState.Dark : visionState.Light);
	}
}
