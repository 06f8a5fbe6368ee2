/*
 * Checks the fixed timings of track 1's moving obstacles. The barrier rises between 0.4 s and 1.6
 * s, holds at 1.18 through 2.4 s and is down again by 3.6 s. The pendulum animation plays at speed
 * 1.5 and keeps animating off screen.
 */
using UnityEngine;
using Xunit;

public class ObstacleTests
{
	[Fact]
	public void J27_Moving_obstacles_follow_their_times()
	{
		Game.Start("TrackID_1");
		Transform barrier = Game.Obj("BarrierElement").transform;
		Game.Do("wait 0.4");
		Assert.Equal(0f, barrier.localPosition.y, 3);
		Game.Do("wait 1.2");
		Assert.Equal(1.18f, barrier.localPosition.y, 3);
		Game.Do("wait 0.8");
		Assert.Equal(1.18f, barrier.localPosition.y, 3);
		// At 2.4 s, the wiper arm sits at x 4 and both dual wipers at 0.
		Assert.Equal(4f, Game.Obj("WiperArm").transform.localPosition.x, 3);
		Assert.Equal(0f, Game.Obj("WiperDualA").transform.localPosition.x, 3);
		Assert.Equal(0f, Game.Obj("WiperDualB").transform.localPosition.x, 3);
		Game.Do("wait 1.2");
		Assert.Equal(0f, barrier.localPosition.y, 3);

		Animation pendulum = Game.Obj("PendulumArm").animation;
		Assert.True(pendulum.isPlaying);
		Assert.Equal(1.5f, pendulum["Pendulum"].speed);
		Assert.Equal(AnimationCullingType.AlwaysAnimate, pendulum.cullingType);
	}
}
