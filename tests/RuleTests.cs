/*
 * Rules of the classes that were missing, and of the mends, that no job test reaches.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void A_positive_x_speed_spins_about_the_x_axis ()
	{
		host.Start("Splash");
		// A fresh object gets the spinner in the Splash scene. At 45°/s for 1 s about x, x comes
		// to about 45°, and forward tilts down with y near -0.71.
		rotationHelper spinner = new GameObject("spinner").AddComponent<rotationHelper>();
		spinner.rotateX = true;
		spinner.speedX = 45;
		Run("wait 1");
		Assert.Equal(45, spinner.transform.eulerAngles.x, 0);
		Assert.True(spinner.transform.forward.y < -0.6f);
	}

	[Fact]
	public void A_waypoint_is_the_target_until_the_car_is_close_then_the_next_one_is ()
	{
		host.Start("Track1");
		WayPoint first = WayPoint.start;
		Assert.Equal("Waypoint1", first.name);
		// At 20 units short the target stays this waypoint, and at 5 short it moves to the next.
		Vector3 far = first.transform.position - new Vector3(0, 0, 20), close = first.transform.position - new Vector3(0, 0, 5);
		Assert.Equal(first.transform.position, first.CalculateTargetPosition(far));
		Assert.Equal(first.next.transform.position, first.CalculateTargetPosition(close));
		// From 10 units to the right, the first rotation faces straight back along -x, while the
		// second still faces mostly along +z.
		Vector3 side = first.transform.position + new Vector3(10, 0, 0);
		Assert.Equal(-1, (first.CalculateTargetRotation(side) * Vector3.forward).x, 3);
		Assert.True((first.CalculateTargetRotation2(side) * Vector3.forward).z > 0.7f);
		Assert.Equal("Waypoint1", WayPoint2.start.name);
		Assert.NotEqual(first.transform.position, WayPoint2.start.transform.position);
	}

	[Fact]
	public void The_next_view_after_the_last_is_the_first ()
	{
		PlayerPrefs.SetString("orangeCarControl", "True");
		host.Start("Track1");
		CameraControl cameras = Camera.main.GetComponent<CameraControl>();
		// View 5 is SmoothFollowCSharp. Next wraps from it to the follow view and leaves counter
		// at 1.
		cameras.SwitchTo(5);
		Assert.True(Camera.main.GetComponent<SmoothFollowCSharp>().enabled);
		cameras.Next();
		Assert.True(Camera.main.GetComponent<CamSmoothFollow>().enabled);
		Assert.False(Camera.main.GetComponent<SmoothFollowCSharp>().enabled);
		Assert.Equal(1, cameras.counter);
	}
}
