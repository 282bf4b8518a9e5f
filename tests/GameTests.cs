// One test a job, played through the host as the program joins the scripts.
using UnityEngine;
using Xunit;

public class GameTests {

	/// <summary>
	/// Each string is one frame, and the whole sequence repeats the given number of times.
	/// </summary>
	static void Play (int times, params string[] lines) {
		for (int i = 0; i < times; i++) {
			foreach (string line in lines) Host.Frame(line);
		}
	}

	static Transform At (string name) {
		return GameObject.Find(name).transform;
	}

	static Vector2 Velocity () {
		return GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity;
	}

	[Theory]
	[InlineData("Intro", 1, 4, 1)]
	[InlineData("End", 2, 3, 0)]
	public void SlideshowStepsThroughTheStillsThenAsksForALevel (string level, int first, int last, int next) {
		Host.Build(level);
		for (int i = first; i <= last; i++) {
			// The empty frame releases Space, so the next Space registers again as a key press.
			Play(1, "Space", "");
			// Each step should put the camera on the current still, pulled back 10 along z.
			Assert.Equal(At("Still" + i).position + new Vector3(0, 0, -10), At("Main Camera").position);
		}
		Assert.Null(Application.levelAsked);
		Play(1, "Space");
		// Intro should request level index 1, and End should request index 0, both as boxed ints.
		Assert.Equal(next, Application.levelAsked);
	}

	[Fact]
	public void SpaceSwitchesBetweenLightAndDark () {
		Host.Build("Level");
		AudioSource music = GameObject.Find("Global").GetComponent<AudioSource>();
		Play(1, "Space", "");
		Assert.Equal(GlobalController.GameMode.DARK, GlobalController.getStaticMode());
		Assert.True(GameObject.Find("DarkSprite").GetComponent<SpriteRenderer>().enabled);
		Assert.InRange(music.pitch, 0.9f, 0.96f);
		Play(1, "Space");
		Assert.Equal(GlobalController.GameMode.LIGHT, GlobalController.getStaticMode());
		Assert.False(GameObject.Find("DarkSprite").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(1, music.pitch);
	}

	[Fact]
	public void BackspaceReloadsTheLevelAndEscapeQuits () {
		Host.Build("Level");
		Play(1, "Backspace");
		Assert.Equal("Level", Application.levelAsked);
		Assert.False(Application.quitAsked);
		Play(1, "Escape");
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void WalkingTurnsRoundAndHoldsTheSpeed () {
		Host.Build("Level");
		Transform player = At("Player");
		Play(1, "D");
		// One frame holding D should give an x velocity of 0.6.
		Assert.Equal(0.6f, Velocity().x, 4);
		Play(2, "A");
		Assert.Equal(180, player.eulerAngles.y);
		Assert.True(Velocity().x < 0);
		Vector2 before = Velocity();
		// Holding A and D together should leave both velocity and facing unchanged.
		Play(1, "A D");
		Assert.Equal(before, Velocity());
		Assert.Equal(180, player.eulerAngles.y);
		// Touching Ground and Ceiling every frame keeps the player at scale 1 while D is held.
		Play(20, "D Ground Ceiling");
		Assert.Equal(0, player.eulerAngles.y % 360);
		Assert.Equal(4 * player.localScale.x, Velocity().x);
	}

	[Fact]
	public void JumpingNeedsTheGroundAndPlaysASound () {
		Host.Build("Level");
		GameObject player = GameObject.Find("Player");
		AudioSource audio = player.GetComponent<AudioSource>();
		// Without ground contact, W must neither jump nor play a sound.
		Play(1, "W");
		Assert.Equal(0, Velocity().y);
		Assert.False(audio.isPlaying);
		Play(1, "W Ground");
		Assert.Equal(4, Velocity().y, 4);
		Assert.True(audio.isPlaying);
		Assert.Contains(audio.clip, player.GetComponent<PlayerController>().sounds);
		Assert.Equal(1, audio.pitch);
		Play(1, "Space");
		// The scale is set after switching to dark, so jump speed (8) and pitch (0.8) are checked
		// at scale 2.
		player.transform.localScale = new Vector3(2, 2, 1);
		Play(1, "W Ground");
		Assert.Equal(8, Velocity().y, 4);
		Assert.True(audio.isPlaying);
		Assert.Equal(0.8f, audio.pitch);
	}

	[Fact]
	public void SizeGrowsInLightAndShrinksInDarkWithinItsBounds () {
		Host.Build("Level");
		Transform player = At("Player");
		// Touching Ground and Ceiling stops growth, while one free frame in light adds 0.002.
		Play(1, "Ground Ceiling", "");
		Assert.Equal(1, player.localScale.x);
		Play(1, "");
		Assert.Equal(1.002f, player.localScale.x, 4);
		Play(1, "Space", "Ground Ceiling");
		Assert.Equal(1, player.localScale.x, 4);
		// These 600 free frames in dark are enough to reach the lower bound of 0.5.
		Play(300, "", "");
		Assert.Equal(0.5f, player.localScale.x);
		Play(1, "Space");
		// After switching back to light, 1600 free frames reach the upper bound of 2.
		Play(800, "", "");
		Assert.Equal(2, player.localScale.x);
	}

	[Fact]
	public void CameraFollowsThePlayerWithinItsBound () {
		Host.Build("Level");
		Play(1, "");
		Assert.Equal(3, At("Main Camera").position.y);
		Play(100, "");
		// After the first frame, the camera eases toward the player but stays within yBound.
		Assert.InRange(At("Main Camera").position.y, 1.9f, 2);
	}

	[Fact]
	public void GlassBreaksUnderAHeavyPlayerOnly () {
		Host.Build("Level");
		// At scale 1 the glass holds. Twenty free frames in light then grow the player past the
		// 1.01 threshold set in Host.Build.
		Play(1, "Glass");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("GlassPlatform").Length);
		Play(10, "", "");
		Play(1, "Glass");
		Assert.Empty(GameObject.FindGameObjectsWithTag("GlassPlatform"));
	}

	[Fact]
	public void PushPlatformsSinkUnderAHeavyPlayerOnly () {
		Host.Build("Level");
		Play(1, "Push");
		Assert.All(GameObject.FindGameObjectsWithTag("PushPlatform"), go => Assert.Equal(-1, go.transform.position.y));
		Play(10, "", "");
		Play(1, "Push");
		// At the grown scale, the push platforms should sink by 0.01.
		Assert.All(GameObject.FindGameObjectsWithTag("PushPlatform"), go => Assert.Equal(-1.01f, go.transform.position.y, 4));
	}

	[Fact]
	public void ItemShowsItsStillAndPausesUntilSpace () {
		Host.Build("Level");
		// Touching the item in the same frame as D pauses the game, so no walking speed remains.
		Play(1, "D Item");
		Assert.True(GlobalController.paused);
		Assert.True(GameObject.Find("Still1").GetComponent<SpriteRenderer>().enabled);
		Assert.True(GameObject.Find("StillCamera").GetComponent<Camera>().enabled);
		Assert.Equal(0, Velocity().x);
		Play(1, "Space");
		Assert.False(GlobalController.paused);
		Assert.Equal(GlobalController.GameMode.LIGHT, GlobalController.getStaticMode());
		Assert.Null(GameObject.Find("Item"));
		Assert.Null(GameObject.Find("Still1"));
		Assert.False(GameObject.Find("StillCamera").GetComponent<Camera>().enabled);

		Host.Build("Level");
		// Standard error is captured so the test can check the message for a still that does not
		// exist.
		System.IO.StringWriter error = new System.IO.StringWriter();
		System.Console.SetError(error);
		GameObject.Find("Item").GetComponent<ItemController>().stillId = "Still9";
		Play(1, "Item");
		// An item whose still cannot be found must not pause the game.
		Assert.False(GlobalController.paused);
		Assert.Contains("Still9", error.ToString());
	}

	[Fact]
	public void ExitAsksForTheEnd () {
		Host.Build("Level");
		Play(1, "Exit");
		Assert.Equal("End", Application.levelAsked);
	}
}
