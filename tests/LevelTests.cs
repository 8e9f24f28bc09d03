/*
 * Drives the example's level through the same text commands, then checks its objects, the player
 * and the engine's statics. xUnit makes a new LevelTests for each test, so each test starts from a
 * fresh Level whose constructor resets the shared engine. A test that builds a second Level wipes
 * the first one's objects, so it finishes its checks on the first one before that. Times follow
 * frames of 1/30 s: wait 1 is 30 frames, and any other accepted command is one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the start's level through its commands. The level is static, so these tests run one at a time.
/// </summary>
public class LevelTests
{
	readonly Level level = new Level();

	/// <summary>
	/// The state lines that Run returns are discarded. Tests read the objects directly.
	/// </summary>
	void Run(params string[] commands)
	{
		foreach (var command in commands)
			level.Run(command);
	}

	/// <summary>
	/// Destroyed and inactive objects are not found, so a taken pickup or an opened door reads as
	/// gone.
	/// </summary>
	static bool InLevel(string name) => GameObject.Find(name) != null;

	[Fact]
	public void Patrol_moves_straight_to_the_current_waypoint_the_only_one_active()
	{
		// At speed 3, thirty frames move the patrol 3 units, from x 24 to x 21. It is then heading
		// for Waypoint2 at x 18, which is index 1.
		Run("wait 1");
		Assert.Equal(1, level.navi.index);
		Assert.Equal(new[] { false, true, false }, level.navi.waypoints.Select(w => w.active));
		Assert.Equal(21, level.navi.transform.position.x, 1);
	}

	[Fact]
	public void Patrol_turns_back_at_the_last_waypoint_with_pathRepeat_and_stops_without()
	{
		// The 12 units from x 24 to the last waypoint at x 12 take 4 s at speed 3.
		Run("wait 4");
		Assert.False(level.navi.positiveInc);
		Assert.Equal(1, level.navi.index);
		Assert.Equal(new[] { false, true, false }, level.navi.waypoints.Select(w => w.active));

		// This resets the engine, so level's objects are gone from here on. The test's later
		// checks use once and single.
		var once = new Level();
		once.navi.pathRepeat = false;
		once.Run("wait 4");
		float stop = once.navi.transform.position.x;
		once.Run("wait 1");
		Assert.True(once.navi.endOfPath);
		Assert.Equal(stop, once.navi.transform.position.x);

		var single = new Level();
		// With only its starting waypoint, the patrol should never leave x 24.
		single.navi.waypoints = single.navi.waypoints.Take(1).ToArray();
		single.Run("wait 1");
		Assert.True(single.navi.endOfPath);
		Assert.Equal(24, single.navi.transform.position.x);
	}

	[Fact]
	public void Guard_robot_stops_and_drains_health_until_the_player_respawns()
	{
		// The player waits at x 8, on the patrol's line along z = 0, while the patrol comes from x
		// 24. Its range is 6.
		Run("goto 8 1 0", "wait 4");
		Assert.True(level.navi.Alert);
		Assert.Equal(0, level.navi.speed);
		Assert.True(level.navi.particles.isPlaying);
		float health = level.player.Health;
		Run("wait 1");
		// Health is expected to fall by 1 for each second of alert.
		Assert.Equal(health - 1, level.player.Health, 1);

		Run("wait 2");
		Assert.Equal(GameObject.Find("Respawn").transform.position, level.body.transform.position);
		Assert.Equal(3, level.player.Health);
		Assert.False(level.navi.Alert);
		Assert.Equal(3, level.navi.speed);
		Assert.False(level.navi.particles.isPlaying);
	}

	[Fact]
	public void Guard_robot_does_not_see_a_player_behind_an_object_or_beyond_range()
	{
		// The wall's default solid radius of 0.5 at x 10 stands between the player at x 8 and the
		// patrol coming from larger x.
		var wall = new GameObject("Wall");
		wall.transform.position = new Vector3(10, 1, 0);
		wall.AddComponent<Collider>();
		Run("goto 8 1 0", "wait 4");
		Assert.False(level.navi.Alert);

		// An inactive wall drops out of Engine.Colliders, so ray casts pass it.
		wall.active = false;
		// At x 5 the player is 7 units from the nearest waypoint at x 12, beyond range 6. Seven
		// seconds is long enough for the patrol to reach that waypoint and turn back.
		Run("goto 5 1 0", "wait 7");
		Assert.False(level.navi.Alert);
		Assert.Equal(3, level.player.Health);
	}

	[Fact]
	public void Orbiting_robot_circles_its_center_and_guards()
	{
		Run("wait 1.5");
		// 3.464 = 4·cos 30° and −22 = −20 − 4·sin 30°. So 1.5 s turns the robot 30° about its
		// center, that is 20° a second.
		Assert.Equal(3.464, level.orbit.transform.position.x, 2);
		Assert.Equal(-22, level.orbit.transform.position.z, 2);

		Run("goto OrbitCenter", "wait 1");
		Assert.True(level.orbit.particles.isPlaying);
		Assert.Equal(2, level.player.Health, 1);
		Run("wait 2.5");
		Assert.Equal(GameObject.Find("Respawn").transform.position, level.body.transform.position);
		Assert.False(level.orbit.particles.isPlaying);
	}

	[Fact]
	public void Bobbing_sets_the_height_from_a_sine_that_grows_each_frame()
	{
		Run("wait 1");
		// heightAdjustment is 1, so y is expected to be 1 plus 0.2 times a sine.
		Assert.Equal(1 + System.Math.Sin(2.9) * 0.2, level.orbit.transform.position.y, 3);
	}

	[Fact]
	public void Teleporter_sets_Light_vision_and_moves_the_player_above_its_sister()
	{
		// The switch set to Both first turns vision Dark. The teleporter then sets Light.
		Run("goto VisionSwitch", "press E", "goto TeleporterA", "press E");
		Assert.Equal("Main Camera Light", Camera.main.name);
		// The sister stands at (−30, 1, 20), and the player lands 5 above it.
		Assert.Equal(new Vector3(-30, 6, 20), level.body.transform.position);
		Assert.True(GameObject.Find("TeleporterA").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Vision_switch_set_to_Both_toggles_the_main_camera()
	{
		Run("goto VisionSwitch", "press E");
		Assert.Equal("Main Camera Dark", Camera.main.name);
		Assert.True(GameObject.Find("VisionSwitch").GetComponent<AudioSource>().isPlaying);
		Run("press E");
		Assert.Equal("Main Camera Light", Camera.main.name);
	}

	[Fact]
	public void Vision_switch_set_to_Dark_always_gives_Dark_and_E_outside_it_does_nothing()
	{
		GameObject.Find("VisionSwitch").GetComponent<ToggleLightDark>().targetState = LightDarkController.visionState.Dark;
		Run("goto VisionSwitch", "press E", "press E");
		Assert.Equal("Main Camera Dark", Camera.main.name);
		// At the origin the player is over 14 units from the switch at (−10, 1, 10), well outside
		// its 2-unit overlap, so the E press there is ignored.
		Run("goto 0 1 0", "press E");
		Assert.Equal("Main Camera Dark", Camera.main.name);
	}

	[Fact]
	public void Clicking_a_pickup_gives_its_item_with_the_pickup_sound()
	{
		// The head at (0, 1.3, 0) looks at NumberCode at (3, 1, 5), about 5.8 away.
		Run("look NumberCode", "click");
		Assert.Equal(new[] { Inventory.Items.NumberCode }, level.player.inventory);
		var audio = level.body.GetComponent<AudioSource>();
		Assert.Same(level.player.PickupSound, audio.clip);
		Assert.True(audio.isPlaying);
		Assert.False(InLevel("NumberCode"));
	}

	[Fact]
	public void Light_and_Dark_pickups_answer_only_to_their_camera_and_within_7_units()
	{
		// The Light camera is on at the start, so a DarkElement pickup is ignored.
		GameObject.Find("Crowbar").tag = "DarkElement";
		Run("look Crowbar", "click");
		Assert.True(InLevel("Crowbar"));
		// After the switch turns vision Dark, the LightElement NumberCode is ignored.
		Run("goto VisionSwitch", "press E", "goto 0 1 0", "look NumberCode", "click");
		Assert.True(InLevel("NumberCode"));
		// From (0, 1.3, −3) the Crowbar at (0, 1, 5) is about 8.006 away, beyond 7. From the
		// origin it is about 5.009.
		Run("goto 0 1 -3", "look Crowbar", "click");
		Assert.True(InLevel("Crowbar"));
		Run("goto 0 1 0", "look Crowbar", "click");
		Assert.False(InLevel("Crowbar"));
	}

	[Fact]
	public void Keypad_door_opens_with_a_Crowbar_which_is_used_up()
	{
		// Taking the Crowbar opens the door at once, and the Crowbar leaves the inventory.
		Run("look Crowbar", "click");
		Assert.False(InLevel("Door"));
		Assert.Empty(level.player.inventory);
		level.player.GiveItem(Inventory.Items.Crowbar);
		// There is no door left to use a second Crowbar on, so it stays.
		Run("wait 0");
		Assert.True(level.player.HasItem(Inventory.Items.Crowbar));
	}

	[Fact]
	public void Keypad_keeps_the_NumberCode_and_the_inventory_keeps_duplicates()
	{
		Run("look NumberCode", "click");
		Assert.False(InLevel("Door"));
		level.player.GiveItem(Inventory.Items.NumberCode);
		// Taking one of two copies leaves the other.
		level.player.TakeItem(Inventory.Items.NumberCode);
		Assert.True(level.player.HasItem(Inventory.Items.NumberCode));
		level.player.TakeItem(Inventory.Items.NumberCode);
		Assert.False(level.player.HasItem(Inventory.Items.NumberCode));
	}

	[Fact]
	public void Escape_opens_the_quit_panel_and_stops_movement_and_look()
	{
		Run("press Escape");
		Assert.True(level.player.QuitPanel.gameObject.active);
		Assert.True(Screen.showCursor);
		Assert.False(level.body.GetComponent<CharacterController>().enabled);
		Assert.False(level.body.GetComponent<CharacterMotor>().enabled);
		Assert.False(level.body.GetComponent<FPSInputController>().enabled);
		// This covers the body's MouseLook and the Head's.
		Assert.All(level.body.transform.GetComponentsInChildren<MouseLook>(), m => Assert.False(m.enabled));
		Run("button QuitYes");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Escape_again_or_QuitNo_closes_the_quit_panel_and_turns_the_Head_look_back_on()
	{
		var headLook = level.head.GetComponent<MouseLook>();
		Run("press Escape", "press Escape");
		Assert.False(level.player.QuitPanel.gameObject.active);
		Assert.False(Screen.showCursor);
		Assert.True(headLook.enabled);
		Run("press Escape", "button QuitNo");
		Assert.False(level.player.QuitPanel.gameObject.active);
		Assert.True(headLook.enabled);
		Assert.True(level.body.GetComponent<CharacterController>().enabled);
	}

	[Fact]
	public void Tutorial_panel_shows_on_entry_and_hides_a_clip_length_after_leaving()
	{
		var panel = level.tutorialPanel.gameObject;
		var clip = level.tutorialPanel.animation["TutorialPanel"];
		Run("goto TutorialTrigger");
		Assert.True(panel.active);
		Assert.True(level.tutorialPanel.animation.isPlaying);
		Assert.Equal(0, clip.time);
		Assert.True(clip.speed > 0);

		// (10, 1, 14) is 4 from the trigger's center, more than 1.5 + 0.5, so this frame counts as
		// leaving.
		Run("goto 10 1 14");
		Assert.Equal(clip.length, clip.time);
		Assert.True(clip.speed < 0);
		// After leaving, one frame plus 15 frames is about 0.53 s, less than the clip's 1 s, so
		// the panel should still show.
		Run("wait 0.5");
		Assert.True(panel.active);
		// The 18 further frames bring the total to about 1.13 s, past the clip length.
		Run("wait 0.6");
		Assert.False(panel.active);

		Run("goto TutorialTrigger", "press E");
		Assert.True(panel.active);
		Assert.Equal("Crate Maze Room v0.1", Application.loadedLevelName);
		// Leaving and coming back at once should keep the panel shown after a full second.
		Run("goto 10 1 14", "goto TutorialTrigger", "wait 1");
		Assert.True(panel.active);
	}

	[Fact]
	public void Tutorial_E_loads_the_next_level_only_after_the_final_trigger()
	{
		// The player starts far from the trigger, so E here should load nothing.
		Run("press E");
		Assert.Null(Application.loadedLevelName);
		GameObject.Find("TutorialTrigger").GetComponent<TutorialPanelTrigger>().finalTut = false;
		Run("goto TutorialTrigger", "press E");
		Assert.Null(Application.loadedLevelName);
	}
}
