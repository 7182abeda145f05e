/*
 * Checks levels One and Three and single mechanics of level Two through Play's commands, reading
 * state from the spawner, HUD and named clones such as "Egg(Clone)" and "Shield(Clone)". Spiders
 * placed with Play.Spider stand still, so each timing depends only on the waits. Each test starts
 * from a fresh Program.Start, and several read time windows, asserting a state just before and
 * just after a change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void FixedWavesCountDownSpawnPayAndOpenTheNextLevel()
	{
		Open("One");
		// At about 1.14 s level One's countdown already shows 2.
		Do("wait 1.1");
		Assert.Equal("2", Shown("TimerText"));
		Do("wait 2.1");
		// By about 3.2 s exactly one spider has spawned, and it reports to this spawner.
		var first = Spawner.Spiders.Single();
		Assert.Same(Spawner, first.GetComponent<Enemy>().WavespawnSystem);
		Do("wait 1");
		// Money rises from 500 to 515 a second later and to 545 five seconds after that, with five
		// Enemy-tagged objects alive then.
		Assert.Equal(500 + 5 + 10, Hud.moneyValue);
		Do("wait 5");
		Assert.Equal(515 + 10 + 20, Hud.moneyValue);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Enemy").Length);
		foreach (var spider in Spawner.Spiders)
			spider.GetComponent<Enemy>().DamageTaken(100);
		// Killing every spider makes level 1 load within 0.5 s and level 2 0.2 s after that.
		Do("wait 0.5");
		Assert.Equal(1, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void EggLayerLaysEggsThatHatchWalkingSpidersAtItsCheckpoint()
	{
		Open("Two");
		// A set 3 spider at (0, 4) on checkpoint 2 lays eggs; the loop polls every 0.1 s for up to
		// 4 s until one appears.
		var layer = Spider(0, 4, 3);
		layer.currentcheck = 2;
		GameObject egg = null;
		for (int i = 0; i < 40 && egg == null; i++)
		{
			Do("wait 0.1");
			egg = GameObject.Find("Egg(Clone)");
		}
		Assert.Equal(layer.transform.position.ToString(), egg.transform.position.ToString());
		var spin = egg.GetComponent<Rotate>().rotation;
		// The egg's spin has x between −5 and 1 and a whole-number y.
		Assert.InRange(spin.x, -5, 1);
		Assert.Equal(spin.y, Mathf.Floor(spin.y));
		// Within 1.2 s the egg hatches two spiders, each tied to this spawner, on checkpoint 2 and
		// below z 4.
		Do("wait 1.2");
		Assert.True(egg == null);
		var young = Spawner.Spiders.Where(s => s != layer.gameObject).Select(s => s.GetComponent<Enemy>()).ToList();
		Assert.Equal(2, young.Count);
		Assert.All(young, s => Assert.Same(Spawner, s.WavespawnSystem));
		Assert.All(young, s => Assert.True(s.currentcheck == 2 && s.transform.position.z < 4));
	}

	[Fact]
	public void ShieldFollowsItsSpiderTakesTheHitsAndGoesWithIt()
	{
		Open("Two");
		// A set 1 spider, which carries a shield, is made inactive while the bullet is fired at
		// its spot.
		var spider = Spider(-6, 4, 1);
		spider.active = false;
		Do("wait 0.04");
		var shield = GameObject.Find("Shield(Clone)").GetComponent<Shield>();
		// A set 1 shield starts with 10 / 3 ≈ 3.333 power.
		Assert.Equal(10 / 3f, shield.Shield_Power, 3);
		spider.transform.position = new Vector3(-6, 0.5f, 5);
		Do("wait 0.04");
		Assert.Equal(spider.transform.position.ToString(), shield.transform.position.ToString());
		// Fired from z 2 at 10 per second, the bullet reaches the spider at z 5 in about 0.3 s;
		// dmg 2 leaves 3.333 − 2 = 1.333 power.
		var bullet = Bullet(new Vector3(-6, 0.5f, 2), new Vector3(0, 0, 10));
		bullet.dmg = 2;
		Do("wait 0.3");
		Assert.False(bullet.gameObject.activeSelf);
		Assert.Equal(10 / 3f - 2, shield.Shield_Power, 3);
		spider.active = true;
		Do("wait 0.04");
		// Money stays 500 once the spider is active again, since the shield took the hit.
		Assert.Equal(500, Hud.moneyValue);
		spider.DamageTaken(100);
		Do("wait 0.6");
		// The shield is gone within 0.6 s of its spider's death.
		Assert.True(shield == null);
	}

	[Fact]
	public void ShieldBreaksWhenAHitSpendsItsPower()
	{
		Open("Two");
		Spider(-6, 4, 1);
		Do("wait 0.04");
		var shield = GameObject.Find("Shield(Clone)").GetComponent<Shield>();
		// Damage equal to the full power breaks the shield by the next frame.
		shield.Damage(shield.Shield_Power);
		Do("wait 0.02");
		Assert.True(shield == null);
	}

	[Fact]
	public void DifficultyChosenInTheMenuShapesWaveOne()
	{
		Do("slide Difficulty 2", "send GameController SetDifficulty");
		Open("Two");
		// Difficulty 2 gives wave one a spawn delay of 0.5 + 1 / 2 = 1 s.
		Assert.Equal(0.5f + 1 / 2f, Spawner.Waves[0].spawndelay);
	}

	[Fact]
	public void FastForwardDoublesTimeAndSwapsTheButtons()
	{
		Open("Two");
		// With timeScale 2 the countdown shows 3 at about 1.14 s, against 2.14 s at normal speed,
		// and the play button replaces the fast-forward one.
		Do("send FastForward Toggle", "wait 1.1");
		Assert.Equal(2, Time.timeScale);
		Assert.Equal("3", Shown("TimerText"));
		Assert.NotNull(GameObject.Find("PlayButton"));
		Assert.Null(GameObject.Find("FastForwardButton"));
		Do("send FastForward Toggle", "wait 0.04");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("FastForwardButton"));
	}

	[Fact]
	public void CameraOrbitsTheRoomAndZoomsWithinItsBounds()
	{
		Open("Two");
		var camera = Camera.main;
		// Holding Horizontal −1 for 1 s tilts the camera's up vector to x ≈ 0.766, which is sin
		// 50°.
		Do("axis Horizontal -1", "wait 1", "axis Horizontal 0");
		Assert.Equal(0.766f, (camera.transform.rotation * Vector3.up).x, 2);
		// Zoom stops at its bounds: 1 s of Vertical 1 ends at 21, and 1.5 s of Vertical −1 ends at
		// 89.
		Do("axis Vertical 1", "wait 1");
		Assert.Equal(21, camera.fieldOfView);
		Do("axis Vertical -1", "wait 1.5");
		Assert.Equal(89, camera.fieldOfView);
	}

	[Fact]
	public void PencilIsDrawnAtTheMouse()
	{
		Open("Two");
		// The 16 by 16 pencil is centred on the mouse, 100 − 8 = 92 across, with y counted from
		// the top as Event.mousePosition is.
		Assert.Contains("GUI: Pencil at (92, 392) size 16x16", Output("mouse 100 200", "wait 0.02", "show"));
	}

	[Fact]
	public void JumpBurnsTheCrateAway()
	{
		Open("Three");
		var crate = GameObject.Find("Crate");
		// Jump starts the sparks and fades the crate below alpha 0.8 within 0.5 s; the crate goes
		// inactive between 4.9 and 5.1 s.
		Do("press Jump", "wait 0.5");
		Assert.True(Scene("Sparks").activeSelf);
		Assert.True(crate.GetComponent<Renderer>().material.color.a < 0.8f);
		Do("wait 4.4");
		Assert.True(crate.activeSelf);
		Do("wait 0.2");
		Assert.False(crate.activeSelf);
	}

	[Fact]
	public void WindmillTurnsEachFrame()
	{
		Open("Two");
		Do("wait 1");
		// After 1 s the windmill faces a yaw of 102°.
		Assert.Equal((Quaternion.Euler(0, 102, 0) * Vector3.forward).ToString(), GameObject.Find("Windmill").transform.forward.ToString());
	}

	[Fact]
	public void BankHoldsTheMoneyWhateverIsSpent()
	{
		Open("Three");
		Build("TowerOne", -4, 0);
		Do("wait 0.04");
		// In level Three money stays 10000 after a tower is built.
		Assert.Equal(10000, Hud.moneyValue);
		Assert.NotNull(GameObject.Find("CannonTower(Clone)"));
	}
}
