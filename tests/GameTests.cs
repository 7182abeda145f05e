/*
 * Plays level Two and the menu through Play's typed commands and checks waves, enemies, money,
 * score, health and the HUD against fixed numbers. Each test begins from Program.Start in Play's
 * constructor, so it opens a level itself or sends menu commands first. Waits add up: Open already
 * waits 0.04 s, so a later "wait 2.1" means about 2.14 s into the level. Spawner and HUD state are
 * read from the level's Enemy_Spawner and GameMaster objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void MenuOpensTheChosenLevelWithItsDifficulty()
	{
		// SetDifficulty reads the slider before the level is chosen and loaded; the last wait lets
		// the loaded scene's scripts start before its spawner is read.
		Do("slide Difficulty 2", "send GameController SetDifficulty", "send GameController SetLevelThree", "send Play Load", "wait 0.04");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, Get<Settings>("GameController").Difficulty);
		Assert.Equal(2, Spawner.DifficultyModifier);
	}

	[Fact]
	public void WavesCountDownSpawnPayTheGiftAndFollow()
	{
		Open("Two");
		Do("wait 2.1");
		// At about 2.14 s into level Two the countdown shows 3, and the first spiders are expected
		// shortly after 5 s.
		Assert.Equal("3", Shown("TimerText"));
		Assert.Equal("1", Shown("WaveText"));
		Do("wait 3");
		// Read at about 5.14 s, just after spawning, so the spider is still within 1 of the spawn
		// point.
		var first = Spawner.Spiders[0];
		Assert.True((first.transform.position - Spawner.Spawnpoint.position).magnitude < 1);
		Do("wait 5");
		Assert.Equal("2", Shown("WaveText"));
		int spiders = Spawner.Spiders.Count;
		// Killing every spider ends the wave: each kill pays 5 and clearing it adds a gift of 100,
		// e.g. 3 spiders on 500 give 500 + 15 + 100 = 615.
		float money = Hud.moneyValue;
		foreach (var spider in Spawner.Spiders)
			spider.GetComponent<Enemy>().DamageTaken(100);
		Do("wait 1");
		Assert.Empty(Spawner.Spiders);
		Assert.Equal(money + spiders * 5 + 100, Hud.moneyValue);
		Do("wait 5.1");
		// After the next countdown a new wave has spawned, and Waves is expected to hold two
		// entries.
		Assert.Equal(2, Spawner.Waves.Count);
		Assert.NotEmpty(Spawner.Spiders);
	}

	[Fact]
	public void EnemyWalksTheRouteAndWhenKilledPaysAndGoes()
	{
		Open("Two");
		Do("wait 5.2");
		var spider = Spawner.Spiders[0];
		var enemy = spider.GetComponent<Enemy>();
		Do("wait 4.3");
		// After 4.3 s of walking the spider is near checkpoint 0, so currentcheck has moved on to
		// 1.
		Assert.Equal(1, enemy.currentcheck);
		Assert.True((spider.transform.position - enemy.checkpoints[0].transform.position).magnitude < 2);
		float money = Hud.moneyValue;
		enemy.DamageTaken(100);
		Do("wait 0.1");
		// A wave-one kill pays 5 money and 10 score and leaves a SpiderDeath clone; the spider
		// itself is gone 0.5 s later.
		Assert.Equal(money + 5, Hud.moneyValue);
		Assert.Equal(10, Hud.ScoreValue);
		Assert.NotNull(GameObject.Find("SpiderDeath(Clone)"));
		Do("wait 0.5");
		Assert.True(spider == null);
		Assert.DoesNotContain(spider, Spawner.Spiders);
	}

	[Fact]
	public void EnemyAtTheGoalCostsHealth()
	{
		Open("Two");
		Do("wait 5.2");
		var spider = Spawner.Spiders[0];
		Do("wait 17.3");
		Assert.True(spider == null);
		// Within 22.5 s of spawning the spider walks the whole route; reaching the goal removes it
		// and takes health from 100 to 90.
		Assert.Equal(90, Hud.healthValue);
	}

	[Fact]
	public void EnemyScalesWithWaveAndDifficulty()
	{
		Open("Two");
		Do("wait 0.02");
		// Wave 4 and modifier 2 are set before the spider is made: hp = 10 + 10 × 2 × (4 / 6.5) =
		// 10 + 12.31 ≈ 22.31, checked to 3 decimals.
		Spawner.currentwave = 4;
		Spawner.DifficultyModifier = 2;
		var enemy = Spider(-4, 0);
		Do("wait 0.02");
		Assert.Equal(10 + 10 * 2 * (4 / 6.5f), enemy.hp, 3);
		Assert.Equal(10, enemy.damage);
		Assert.Equal(10, enemy.prize);
		Assert.Equal(40, enemy.points);
	}

	[Fact]
	public void WaveGiftGrowsEveryThirtyFiveWaves()
	{
		Open("Two");
		// Level Two starts with 500 money.
		Assert.Equal(500, Hud.moneyValue);
		Spawner.DifficultyModifier = 2;
		Spawner.currentwave = 34;
		// With modifier 2, wave 34 pays a gift of 100 (500 → 600) and wave 35 one of 300 (600 →
		// 900).
		Spawner.WaveActive = true;
		Do("wait 0.02");
		Assert.Equal(600, Hud.moneyValue);
		Spawner.currentwave = 35;
		Spawner.WaveActive = true;
		Do("wait 0.02");
		Assert.Equal(600 + 300, Hud.moneyValue);
	}

	[Fact]
	public void WaveTakesOnlyTheSetsItsLevelHasReached()
	{
		// Each pair is a wave number and the number of enemy types its wave should take;
		// Program.Start resets the static engine between runs.
		foreach (var (wave, types) in new[] { (1, 1), (2, 2) })
		{
			Program.Start();
			Do("send GameController SetLevelTwo", "send Play Load", "wait 0.02");
			var plain = Spawner.Enemies[0];
			// The added set needs level 2, so wave 1 takes only the plain set and wave 2 takes
			// both.
			Spawner.Enemies = new[] { plain, new EnemySet { EnemyType = plain.EnemyType, MinEnemies = 1, MinLevel = 2 } };
			Spawner.currentwave = wave;
			Do("wait 0.02");
			Assert.Equal(types, Spawner.Waves[0].EnemyTypes.Count);
		}
	}

	[Fact]
	public void HudShowsTheValuesAndGameOverOpensTheMenu()
	{
		Open("Two");
		Hud.ScoreValue = 1234;
		// Each label prints as its object's name, then its text, hence the doubled "Health:
		// Health: 100"; 1234 is padded to seven digits.
		var screen = Output("wait 0.04", "show");
		Assert.Contains("Health: Health: 100", screen);
		Assert.Contains("Money: Money: 500", screen);
		Assert.Contains("Score: Score: 0001234", screen);
		// Negative health shows as 0; the game-over level 2 is loaded by about 2.9 s later, then
		// the menu, level 0, 0.2 s after.
		Hud.healthValue = -5;
		Do("wait 2.9");
		Assert.Equal("Health: 0", Shown("Health"));
		Assert.Equal(2, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Difficulty"));
	}

	[Fact]
	public void ScoreIsPaddedByItsSize()
	{
		Open("Two");
		// Score and expected text: 7 gets six digits, 100 and 99999 get seven, 123456 gets eight.
		foreach (var (score, shown) in new[] { (7, "000007"), (100, "0000100"), (99999, "0099999"), (123456, "00123456") })
		{
			Hud.ScoreValue = score;
			Do("wait 0.02");
			Assert.Equal("Score: " + shown, Shown("Score"));
		}
	}
}
