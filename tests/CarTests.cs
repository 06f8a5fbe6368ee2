/*
 * Plays the first track scene through the Game helper by setting script fields with text commands
 * and waiting game time, then checks the chase camera, speedometer, driving aids, flares, reset
 * and quit against fixed values. Each test starts its own scene, and Car looks up the player
 * object again on every use, so it always points into the current scene.
 */
using UnityEngine;
using Xunit;

public class CarTests
{
	static GameObject Car { get { return Game.Obj("Player"); } }

	[Fact]
	public void J23_Chase_camera_trails_the_car_widens_with_speed_and_switches_views()
	{
		Game.Start("TrackID_1");
		Transform cam = Game.Obj("Main Camera").transform;
		Game.Do("wait 2");
		// After two seconds the camera rests at z -5 and height 3.5. The field of view then grows
		// from 60 at rest to 65 at speed 2 and to 70 at speed 10.
		Assert.Equal(-5f, cam.position.z, 2);
		Assert.Equal(3.5f, cam.position.y, 2);
		Assert.Equal(60f, cam.gameObject.camera.fov);
		Game.Do("set Player Drivetrain.velo 2", "wait 0.1");
		Assert.Equal(65f, cam.gameObject.camera.fov);
		Game.Do("set Player Drivetrain.velo 10", "wait 0.1");
		Assert.Equal(70f, cam.gameObject.camera.fov);

		Game.Do("set Player Transform.eulerAngles 0,90,0", "wait 4");
		// With the car turned to yaw 90, the camera swings round to x -5, z 0 and turns to yaw 90
		// too, so it keeps the same offset in the car's frame.
		Assert.Equal(-5f, cam.position.x, 1);
		Assert.Equal(0f, cam.position.z, 1);
		Assert.Equal(90f, cam.eulerAngles.y, 0);
		// Key C steps to view 2, which trails further back at x -7. The switch button then moves
		// the camera to x -9 and height 1.5, and the next C brings the log back to view 1.
		Game.Do("key C", "wait 2");
		Assert.Equal(1, Game.Count("CamMode:2/3"));
		Assert.Equal(-7f, cam.position.x, 1);
		Game.Do("tap switchButton", "wait 2");
		Assert.Equal(-9f, cam.position.x, 1);
		Assert.Equal(1.5f, cam.position.y, 1);
		Game.Do("key C", "wait 2");
		Assert.Equal(2, Game.Count("CamMode:1/3"));

		// Neither switchable nor given a switch button, a camera still starts in the saved mode.
		PlayerPrefs.SetInt("StartAsJunkmode", 1);
		GameObject plain = new GameObject("Plain Camera");
		plain.AddComponent<Camera>();
		CameraController still = plain.AddComponent<CameraController>();
		still.PlayerCar = Car.transform;
		// Sharing the main camera's settings gives the new controller the same views to choose
		// from.
		still.camSettings = cam.GetComponent<CameraController>().camSettings;
		Game.Do("wait 0.1");
		Assert.Equal(1, Game.Count("CamMode:3/3"));
	}

	[Fact]
	public void J24_Speedometer_shows_whole_kmh_and_reddens_with_revs()
	{
		Game.Start("TrackID_1");
		Game.Do("set Player Drivetrain.velo -10", "set Player Drivetrain.rpm 6000", "wait 0.1");
		// Speed -10 shows as 36, because 10 times 3.6 gives km/h and the sign is dropped. 6000
		// revs turn the text red, and 3000 turn it back to white, both at alpha 0.8.
		Assert.Equal("36", Game.Text("Speedometer"));
		Assert.Equal(new Color(1, 0, 0.245f, 0.8f), Game.Obj("Speedometer").guiText.material.color);
		Game.Do("set Player Drivetrain.rpm 3000", "wait 0.1");
		Assert.Equal(new Color(1, 1, 1, 0.8f), Game.Obj("Speedometer").guiText.material.color);
	}

	[Fact]
	public void J25_Car_aids_drag_damp_spin_by_airborne_wheels_and_light_the_flares()
	{
		Game.Start("TrackID_1");
		Game.Do("set Player Rigidbody.velocity 0,0,30", "wait 0.02");
		AerodynamicResistance aero = Car.GetComponent<AerodynamicResistance>();
		// 900 is the set speed 30 squared, so the expected drag is about 301.
		Assert.Equal(0.5f * 0.3f * 1.858f * 1.2f * 900f, aero.dragForce, 1);
		Assert.InRange(Car.rigidbody.velocity.z, 29.98f, 29.999f);
		Game.Do("set Player Rigidbody.velocity 0,0.01,0", "wait 0.02");
		Assert.Equal(0f, aero.dragForce);

		GameObject shadow = Game.Obj("Shadow");
		// Both left wheels off give angular drag 1 and hide the shadow. Both front wheels off give
		// 3, all four give 6, and a single wheel gives 0 with the shadow back.
		Game.Do("set WheelFL Wheel.onGroundDown false", "set WheelRL Wheel.onGroundDown false", "wait 0.02");
		Assert.Equal(1f, Car.rigidbody.angularDrag);
		Assert.False(shadow.active);
		Game.Do("set WheelRL Wheel.onGroundDown true", "set WheelFR Wheel.onGroundDown false", "wait 0.02");
		Assert.Equal(3f, Car.rigidbody.angularDrag);
		Game.Do("set WheelRL Wheel.onGroundDown false", "set WheelRR Wheel.onGroundDown false", "wait 0.02");
		Assert.Equal(6f, Car.rigidbody.angularDrag);
		foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }) Game.Do("set " + wheel + " Wheel.onGroundDown true");
		Game.Do("set WheelFL Wheel.onGroundDown false", "wait 0.02");
		Assert.Equal(0f, Car.rigidbody.angularDrag);
		Assert.True(shadow.active);

		Assert.Null(Game.Obj("BrakeFlareA"));
		// Brake 0.05 lights the flares and 0.04 removes them, so the threshold lies between the
		// two.
		Game.Do("set Player AxisCarController.brake 0.05", "set Player AxisCarController.reverse true", "wait 0.02");
		Assert.NotNull(Game.Obj("BrakeFlareA"));
		Assert.NotNull(Game.Obj("BrakeFlareB"));
		Assert.NotNull(Game.Obj("ReverseFlareA"));
		Game.Do("set Player AxisCarController.brake 0.04", "set Player AxisCarController.reverse false", "wait 0.02");
		Assert.Null(Game.Obj("BrakeFlareA"));
		Assert.Null(Game.Obj("ReverseFlareA"));
	}

	[Fact]
	public void J26_Reset_puts_the_car_upright_and_quit_goes_to_the_main_menu()
	{
		Game.Start("TrackID_1");
		Game.Do("move Player 5 3 2", "set Player Transform.eulerAngles 0,0,180", "set Player Rigidbody.velocity 1,2,3", "tap resetButton");
		// The reset acts on the tap itself, with no wait: the car ends at x 0 and height 1,
		// upright and at rest.
		Assert.Equal(1f, Car.transform.position.y);
		Assert.Equal(0f, Car.transform.position.x);
		Assert.Equal(0f, Car.transform.eulerAngles.z);
		Assert.Equal(0f, Car.rigidbody.velocity.magnitude);
		Game.Do("tap quitToMainMenu");
		Assert.Equal("MainMenu", Game.Scene);
	}
}
