/*
 * Checks the Ball's touched_old script in the example scene: its state after the first frame, and
 * how clicks, sent as OnMouseDown, move the camera and fill or clear its five texts.
 */
using UnityEngine;
using Xunit;

public class TouchedTests : SceneTest {
	[Fact]
	public void Shake_plays_slowly_and_the_first_text_is_white () {
		touched_old touched=game.touched;
		Assert.True(touched.animation.IsPlaying("Shake"));
		Assert.Equal(0.4f, touched.animation["Shake"].speed);
		Assert.Equal(Color.white, touched.gtext.material.color);
		Assert.All(new[]{touched.gtext1, touched.gtext2, touched.gtext3, touched.gtext4}, text => Assert.Equal(Color.black, text.material.color));
	}

	[Fact]
	public void Click_brings_the_camera_close_and_back_and_does_nothing_while_it_moves () {
		touched_old touched=game.touched;
		Vector3 start=game.cam.transform.position;
		// The second click falls inside the camera move started by the first.
		Do("click Ball", "wait 0.5", "click Ball", "wait 0.6");
		Assert.Equal(new Vector3(0, 9, 4), game.cam.transform.position);
		Assert.All(new[]{touched.gtext, touched.gtext1, touched.gtext2, touched.gtext3, touched.gtext4}, text => Assert.Equal("Ball", text.text));
		Do("click Ball", "wait 1.1");
		Assert.Equal(start, game.cam.transform.position);
		Assert.Equal("", touched.gtext4.text);
	}
}
