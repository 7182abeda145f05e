using UnityEngine;
using UnityEngine.UI;

public class TowerControls : MonoBehaviour {
	//The tower that is currently selected
	public GameObject CurrentTower;
	//Set to the intial tower cost when we select the tower,
	//Used as our reference cost when selling
	public float CurrentPrice;
	public GameObject Money;
	public float Sell_Multiplier;
	public GameObject TowerUpgrades;
	public GameObject EffectUpgrade;
	public Text DamagePrice;
	public Text DamageLevel;
	public Text EffectLevel;
	public Text EffectText;
	public Text EffectPrice;
	public float UpgradeMultiplier;
	//This script makes it so when we are not in a selecting state that it hides the upgrade ui. however
	//When we are in that state it shows the upgrade prices and levels of the selected tower
	void Update () {
		if (CurrentTower == null) {
			TowerUpgrades.SetActive(false);
		} else {
			if(CurrentTower.GetComponent<DamageAdjuster>().Special_Upgrade_Name == "none")
			{
				EffectUpgrade.SetActive(false);
			}
			else{
				EffectUpgrade.SetActive(true);
			}
			TowerUpgrades.SetActive(true);
			//The upgrade price is found from the next level of the tower
			//multiplied by the tower multiplier, 250 and the upgrade multiplier
			DamagePrice.text = "$"+ (CurrentTower.GetComponent<Price>().level+ 1) * CurrentTower.GetComponent<Price>().TowerMultiplier * 250 * (UpgradeMultiplier + 1) ;
			EffectPrice.text = "$"+ (CurrentTower.GetComponent<Price>().level+ 1) * CurrentTower.GetComponent<Price>().TowerMultiplier * 250 * (UpgradeMultiplier + 1) ;
			EffectLevel.text = ""+ (CurrentTower.GetComponent<Price>().level +1);
			DamageLevel.text = ""+ (CurrentTower.GetComponent<Price>().level +1);
			EffectText.text = CurrentTower.GetComponent<DamageAdjuster>().Special_Upgrade_Name;
		}
	}
	//Part of the tower's cost is given back when you delete it
	//this is divided by our sell multiplier
	//this is just the global ui being targeted and the tower being instantly removed.
	void Sell() 
	{
		Debug.Log("Selling");
		// For example, an initial cost of 500 with Sell_Multiplier 2 refunds 250. Sell_Multiplier
		// must not be zero.
		Money.GetComponent<TextEditor> ().moneyValue += CurrentPrice / Sell_Multiplier;
		Destroy (CurrentTower);
		// Cleared so Update hides the upgrade UI instead of reading the destroyed tower.
		CurrentTower = null;
	}
	//If your trying to upgrade a tower it checks the upgrade price
	//against your money before taking it and raising the tower level
	void UpgradeDamage()
	{
		// The level is raised only after paying, so the next upgrade price uses the new level.
		// Both upgrades share one level counter.
		if(Money.GetComponent<TextEditor>().moneyValue >= (CurrentTower.GetComponent<Price>().level + 1) * CurrentTower.GetComponent<Price>().TowerMultiplier * 250 * (UpgradeMultiplier + 1))
		{
			Money.GetComponent<TextEditor>().moneyValue -= (CurrentTower.GetComponent<Price>().level + 1) * CurrentTower.GetComponent<Price>().TowerMultiplier * 250 * (UpgradeMultiplier + 1);
			CurrentTower.GetComponent<DamageAdjuster>().AdjustDamage();
			CurrentTower.GetComponent<Price>().level+=1;
		}
	}
	
	
	void UpgradeFireRate()
	{
		if(Money.GetComponent<TextEditor>().moneyValue >= (CurrentTower.GetComponent<Price>().level + 1) * CurrentTower.GetComponent<Price>().TowerMultiplier * 250 * (UpgradeMultiplier + 1))
		{
			CurrentTower.GetComponent<DamageAdjuster>().AdjustEffect();
			Money.GetComponent<TextEditor>().moneyValue -= (CurrentTower.GetComponent<Price>().level + 1) * CurrentTower.GetComponent<Price>().TowerMultiplier * 250 * (UpgradeMultiplier + 1);
			CurrentTower.GetComponent<Price>().level+=1;
		}
	}
	
	

}
