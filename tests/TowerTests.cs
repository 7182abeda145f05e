/*
 * Builds and works towers on level Two, which the constructor opens before each test. Screen
 * points map to the floor as x = (mouse x − 400) / 30 and z = (mouse y − 300) / 30, the mapping
 * Play.Build uses, so 280 300 is (−4, 0). Spiders from Play.Spider stand still unless their speed
 * is set, and bullets from Play.Bullet fly at a given velocity, so each hit is timed from
 * positions. Money starts at 500, and the asserts trace each cost and refund from there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests : Play
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts with level Two open.
	/// </summary>
	public TowerTests()
	{
		Open("Two");
	}

	[Fact]
	public void PlacerBuildsOnTheFloorAndSpendsTheCost()
	{
		// The shop opens with the builder under the mouse: x = (280 − 400) / 30 = −4, z = 0.
		Do("send Shop ShopClick", "mouse 280 300", "wait 0.04");
		var builder = Get<Tower_Builder>("Tower_Builder");
		Assert.Equal(new Vector3(-4, 0, 0).ToString(), builder.transform.position.ToString());
		// The ghost is green while placing is allowed.
		Assert.Equal(builder.Tgreen, builder.Placement_Shader.color);
		Do("press Fire1", "wait 0.04");
		var tower = GameObject.Find("CannonTower(Clone)");
		Assert.Equal(new Vector3(-4, 0, 0).ToString(), tower.transform.position.ToString());
		// The cannon costs 200, so 500 becomes 300, and the ghost turns red over the new tower.
		Assert.Equal(300, Hud.moneyValue);
		Assert.Equal(builder.Tred, builder.Placement_Shader.color);
		// With 50 money, (−4, 0, 4) is refused: missingMoney is 200 − 50 = 150, and still only one
		// priced tower exists.
		Hud.moneyValue = 50;
		Do("mouse 280 420", "press Fire1", "wait 0.04");
		Assert.Equal(150, builder.missingMoney);
		Assert.Single(Engine.scene.Where(g => g.GetComponent<Price>() != null));
	}

	[Fact]
	public void PlacerCyclesTheTowersAndTurnsTheGhost()
	{
		Do("send Shop ShopClick", "wait 0.04");
		var builder = Get<Tower_Builder>("Tower_Builder");
		// Cycle steps through four towers and wraps from 3 back to 0.
		foreach (var next in new[] { 1, 2, 3, 0 })
		{
			Do("press Cycle");
			Assert.Equal(next, builder.Active_Tower);
		}
		// Holding Fire2 for 0.2 s turns the ghost 10°, sin 10° ≈ 0.1736; adding LeftShift for 0.4
		// s turns it 20° back, ending at −10°.
		Do("hold Fire2", "wait 0.2");
		Assert.Equal(0.1736f, builder.transform.forward.x, 3);
		Do("hold LeftShift", "wait 0.4", "release Fire2", "release LeftShift", "wait 0.1");
		Assert.Equal(-0.1736f, builder.transform.forward.x, 3);
	}

	[Fact]
	public void ShopShowsTheButtonsAndOnlyTheChosenRange()
	{
		// Choosing TowerThree shows only SniperTowerRange among the range objects.
		Do("send Shop ShopClick", "wait 0.04", "send Shop TowerThree", "wait 0.04");
		Assert.NotNull(GameObject.Find("TowerFourButton"));
		Assert.Equal(new[] { "SniperTowerRange" }, Engine.scene.Where(g => g.name.EndsWith("Range") && g.activeInHierarchy).Select(g => g.name));
		// ShopClick again closes the shop and builder; QuickShop then toggles the builder on and
		// off.
		Do("send Shop ShopClick", "wait 0.04");
		Assert.Null(GameObject.Find("TowerOneButton"));
		Assert.Null(GameObject.Find("Tower_Builder"));
		Do("press QuickShop", "wait 0.04");
		Assert.NotNull(GameObject.Find("Tower_Builder"));
		Do("press QuickShop", "wait 0.04");
		Assert.Null(GameObject.Find("Tower_Builder"));
	}

	[Fact]
	public void CannonTowerShootsTheSpidersOfTheWave()
	{
		var shoot = Build("TowerOne", -4, 0).GetComponent<Aim_and_Shoot>();
		// The cannon starts with three pooled projectiles and within 12 s kills at least one
		// spider worth 10 points.
		Assert.Equal(3, shoot.Projectiles.Count);
		Do("wait 12");
		Assert.True(Hud.ScoreValue >= 10);
	}

	[Fact]
	public void CannonAimsAheadOfTheLastSpiderInRangeThatIsNotCamo()
	{
		var shoot = Build("TowerOne", -4, 0).GetComponent<Aim_and_Shoot>();
		// Only this spider is taken; the set 2 spider at (−4, −3) and the one at (5, 5) are not.
		var near = Spider(-4, 3);
		Spider(-4, -3, 2);
		Spider(5, 5);
		Do("wait 0.04");
		Assert.Same(near.gameObject, shoot.Targets);
		// A spider added later in range becomes the target.
		var last = Spider(-2, 0);
		Do("wait 0.1");
		Assert.Same(last.gameObject, shoot.Targets);
		var cannon = shoot.Cannons[0].transform;
		// The cannon should point at the target plus forward × (curr_speed − 2); standing still,
		// curr_speed is 0, so it aims 2 units behind.
		var aim = last.transform.position + last.transform.forward * (last.curr_speed - 2) - cannon.position;
		Assert.True((cannon.forward - aim.normalized).magnitude < 0.01f);
		// Moving both spiders to (8, 8) leaves nothing in range, so Targets becomes null.
		near.transform.position = last.transform.position = new Vector3(8, 0.5f, 8);
		Do("wait 0.04");
		Assert.Null(shoot.Targets);
	}

	[Fact]
	public void StasisTowerDropsStaticFieldsThatSlow()
	{
		var shoot = Build("TowerTwo", -4, 0).GetComponent<Aim_and_Shoot>();
		// Within 0.5 s the stasis tower has one active field at (−4, 2.5, 1), and the spider's
		// speed (from 4) and regen rate (from 1) have both dropped.
		var spider = Spider(-4, 1.5f);
		spider.curr_speed = 4;
		spider.speed_regen_rate = 1;
		Do("wait 0.5");
		var field = shoot.Projectiles.Single(p => p.activeSelf);
		Assert.Equal(new Vector3(-4, 2.5f, 1).ToString(), field.transform.position.ToString());
		Assert.True(spider.curr_speed < 3.5f);
		Assert.True(spider.speed_regen_rate < 1);
	}

	[Fact]
	public void BulletDamagesAndSlowsWhatItHitsThenGoesInactive()
	{
		var spider = Spider(-6, 4);
		spider.active = false;
		// The bullet from z 2 at 10 per second reaches z 4 in 0.2 s; GigaSlow of strength 2 leaves
		// speed 2, and the kill pays 5 once the spider is active again.
		spider.curr_speed = 4;
		Do("wait 0.04");
		var bullet = Bullet(new Vector3(-6, 0.5f, 2), new Vector3(0, 0, 10));
		bullet.dmg = 100;
		bullet.Effects = "GigaSlow";
		bullet.effect_strength = 2;
		Do("wait 0.3");
		Assert.False(bullet.gameObject.activeSelf);
		Assert.Equal(2, spider.curr_speed);
		spider.active = true;
		Do("wait 0.04");
		Assert.Equal(500 + 5, Hud.moneyValue);
	}

	[Fact]
	public void BulletTimesOutUnlessPermaAndIsDestroyedIfAsked()
	{
		// Each flagged bullet is turned off and on, so the flag is already set when it is enabled
		// again.
		var timed = Bullet(new Vector3(9, 5, 9), Vector3.zero);
		var perma = Bullet(new Vector3(9, 5, 5), Vector3.zero);
		perma.Perma = true;
		perma.gameObject.SetActive(false);
		perma.gameObject.SetActive(true);
		var destroyed = Bullet(new Vector3(9, 5, 1), Vector3.zero);
		destroyed.destroy = true;
		destroyed.gameObject.SetActive(false);
		destroyed.gameObject.SetActive(true);
		// An unflagged bullet lasts between 0.9 and 1.1 s; Perma keeps it active and destroy
		// removes it.
		Do("wait 0.9");
		Assert.True(timed.gameObject.activeSelf);
		Do("wait 0.2");
		Assert.False(timed.gameObject.activeSelf);
		Assert.True(perma.gameObject.activeSelf);
		Assert.True(destroyed == null);
	}

	[Fact]
	public void FieldsDamageAndSlowWhatIsInside()
	{
		// TowerFour costs 250; within 0.8 s its field slows the first spider below 3, breaks the
		// set 1 shield and kills the 1-hp spider: 500 − 250 + 5 = 255.
		Build("TowerFour", -4, 0);
		var slowed = Spider(-4, 2);
		slowed.curr_speed = 4;
		Spider(1.5f, 4).hp = 1;
		Spider(-1.5f, 4, 1);
		Do("wait 0.04");
		var shield = GameObject.Find("Shield(Clone)");
		Scene("MineField").SetActive(true);
		Do("wait 0.8");
		Assert.True(slowed.curr_speed < 3);
		Assert.True(shield == null);
		Assert.Equal(500 - 250 + 5, Hud.moneyValue);
	}

	[Fact]
	public void SniperBeamsAtItsTargetAndDamagesTheFirstSpiderOnTheRay()
	{
		var sniper = Build("TowerThree", -4, 0).GetComponent<Sniper_Tower>();
		// targetnum 1 picks the spider at (4, 6) over the one at (−4, 6); the beam is on, with its
		// texture offset moving.
		sniper.targetnum = 1;
		var first = Spider(-4, 6);
		var target = Spider(4, 6);
		Do("wait 0.1");
		Assert.Same(target.gameObject, sniper.Target);
		Assert.True(sniper.Line.enabled);
		Assert.True(sniper.Line.material.mainTextureOffset.x > 0);
		// Within 3 s the target dies and the sniper turns to the other spider.
		Do("wait 3");
		Assert.True(target == null);
		Assert.Same(first.gameObject, sniper.Target);
		var blocker = Spider(-4, 3);
		// Raised to y 1.5, the blocker lies on the ray to the target, so it takes the damage and
		// dies while the target lives.
		blocker.transform.position = new Vector3(-4, 1.5f, 3);
		Do("wait 3");
		Assert.True(blocker == null);
		Assert.False(first == null);
	}

	[Fact]
	public void SelectedTowerIsUpgradedReplacedAndSold()
	{
		var tower = Build("TowerOne", -4, 0);
		// Clicking the built tower selects it in the Sell panel, with damage priced at $250.
		Do("press Fire1", "wait 0.04", "show");
		Assert.Same(tower, Get<TowerControls>("Sell").CurrentTower);
		Assert.Equal("$250", Shown("DamagePrice"));
		Assert.Equal("Fire Rate", Shown("EffectText"));
		Hud.moneyValue = 1000;
		// Three upgrades from 1000 cost 750, leaving 250; damage becomes 5, fire delay 0.4 and
		// damage level 3.
		Do("send Sell UpgradeDamage", "send Sell UpgradeFireRate", "send Sell UpgradeDamage", "wait 0.04");
		Assert.Equal(250, Hud.moneyValue);
		Assert.Equal(5, tower.GetComponent<Aim_and_Shoot>().Damage);
		Assert.Equal(0.4f, tower.GetComponent<Aim_and_Shoot>().fire_delay, 3);
		Assert.Equal("3", Shown("DamageLevel"));
		Hud.moneyValue = 750;
		// One more damage upgrade at level 3 replaces the tower with CannonTower II and closes the
		// upgrade panel.
		Do("send Sell UpgradeDamage", "wait 0.04");
		Assert.True(tower == null);
		Assert.Null(GameObject.Find("TowerUpgrades"));
		var stronger = GameObject.Find("CannonTower II(Clone)");
		Do("press Fire1", "wait 0.04", "send Sell Sell", "wait 0.04");
		// After the sale, money ends at (400 + 200) / 2 = 300.
		Assert.Equal((400 + 200) / 2, Hud.moneyValue);
		Assert.True(stronger == null);
	}

	[Fact]
	public void EffectUpgradeFitsTheTower()
	{
		Hud.moneyValue = 5000;
		var stasis = Build("TowerTwo", -4, -4);
		// A stasis tower's panel shows a damage price but no effect upgrade.
		Do("press Fire1", "wait 0.04");
		Assert.Null(GameObject.Find("EffectUpgrade"));
		Assert.NotNull(GameObject.Find("DamagePrice"));
		var sniper = Build("TowerThree", 4, 4).GetComponent<DamageAdjuster>();
		// AdjustEffect, called directly, gives sniper damage 0.2, slow-field strength 1.12 and the
		// top tower's range radius 4.1.
		sniper.AdjustEffect();
		Assert.Equal(0.2f, sniper.GetComponent<Sniper_Tower>().Damage, 3);
		var slow = Build("TowerFour", -4, 4).GetComponent<DamageAdjuster>();
		slow.AdjustEffect();
		Assert.Equal(1.12f, slow.Objects_to_Adjust[0].GetComponent<Lifespan>().effect_strength, 3);
		var range = ((GameObject)Object.Instantiate(slow.GetComponent<Price>().MaxTower)).GetComponent<DamageAdjuster>();
		range.AdjustEffect();
		Assert.Equal(4.1f, range.Objects_to_Adjust[0].GetComponent<SphereCollider>().radius, 3);
	}

	[Fact]
	public void MineTurnsItsFieldOnWhenASpiderWalksIn()
	{
		// At speed 4 from (0, 6) on checkpoint 2, the spider sets off the mine between 0.2 and 0.5
		// s.
		var spider = Spider(0, 6);
		spider.speed = spider.curr_speed = 4;
		spider.currentcheck = 2;
		Do("wait 0.2");
		Assert.False(Scene("MineField").activeSelf);
		Do("wait 0.3");
		Assert.True(Scene("MineField").activeSelf);
	}
}
