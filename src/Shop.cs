/*
 * ShopClick opens or closes the shop by flipping ShopToggle, setting QuickShop.Enabled on the Main
 * Camera object, and showing or hiding all four tower buttons together. TowerOne to TowerFour set
 * Tower_Builder.Active_Tower to 0 to 3, which Resize_Cylinder reads.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    public GameObject ShopButton;
    bool ShopToggle;
    public GameObject TowerBuilder;
    public GameObject TowerOneButton;
    public GameObject TowerTwoButton;
	public GameObject TowerThreeButton;
	public GameObject TowerFourButton;


    void Start()
    {
        // The Main Camera object carries the QuickShop component that ShopClick switches.
        TowerBuilder = GameObject.Find("Main Camera");
        // The buttons start hidden to match ShopToggle's default of false.
        TowerOneButton.SetActive(false);
        TowerTwoButton.SetActive(false);
		TowerThreeButton.SetActive(false);
		TowerFourButton.SetActive(false);
    }
    void ShopClick()
    {
        if (ShopToggle == false)
        {
            ShopToggle = true;
            TowerBuilder.GetComponent<QuickShop>().Enabled = true;
            TowerOneButton.SetActive(true);
            TowerTwoButton.SetActive(true);
			TowerThreeButton.SetActive(true);
			TowerFourButton.SetActive(true);
        }
        else if (ShopToggle == true)
        {
            ShopToggle = false;
            TowerBuilder.GetComponent<QuickShop>().Enabled = false;
            TowerOneButton.SetActive(false);
            TowerTwoButton.SetActive(false);
			TowerThreeButton.SetActive(false);
			TowerFourButton.SetActive(false);
        }
    }
    void TowerOne ()
    {
        // Tower_Builder is looked up by name on every click.
        GameObject.Find("Tower_Builder").GetComponent<Tower_Builder>().Active_Tower = 0;
    }
    void TowerTwo ()
    {
        GameObject.Find("Tower_Builder").GetComponent<Tower_Builder>().Active_Tower = 1;
    }
	void TowerThree ()
	{
		GameObject.Find("Tower_Builder").GetComponent<Tower_Builder>().Active_Tower = 2;
	}
	void TowerFour ()
	{
		GameObject.Find("Tower_Builder").GetComponent<Tower_Builder>().Active_Tower = 3;
	}
}
