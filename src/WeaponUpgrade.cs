/*
 * Drives the weapon shop screen. Load restores the four weapons from PlayerPrefs and publishes
 * them to Player's static slots. LoadData fills the panel for the selected weapon, showing either
 * its upgrade bars or its unlock offer. Up, Down and SwitchWeapon change the selection, while
 * Unlock and the three Upgrade methods spend coins, persist the new state and redraw through
 * LoadData.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WeaponUpgrade : MonoBehaviour {
	/// <summary>
	/// The weapon currently shown; the unlock and upgrade buttons act on it.
	/// </summary>
	WeaPon w;

	public GameObject unlock;
	public GameObject upgrade;
	public Item range;
	public Item flipsize;
	public Item reload;

	public Image img;
	public Text name;

	public Text txtrange;
	public Text txtflipsize;
	public Text txtreload;


	public Text txtinfo;
	public Text txtprice;
	public Button btnUp;
	public Button btnDown;
	public MainMenu menu;

	public  WeaPon sword=new WeaPon("Sword");
	public WeaPon gun1=new WeaPon("Hand gun");
	public WeaPon gun2=new WeaPon("Shot gun");
	public WeaPon gun3=new WeaPon("Hand rocket");


	public void Load()

	{

		// unlock is set only by Unlock or LoadData, so this runs on the first Load in a session.
		// Range and flipSize are still 0 in memory, so four upgrades each store level 4, the level
		// the panel treats as max, while reload keeps level 1.
		if(!sword.unlock)
		{
			sword.Unlock();
			sword.UpgradeFlipSize();
			sword.UpgradeFlipSize();
			sword.UpgradeFlipSize();
			sword.UpgradeFlipSize();
			sword.UpgradeRange();
			sword.UpgradeRange();
			sword.UpgradeRange();
			sword.UpgradeRange();
		}

		sword.LoadData();
		gun1.LoadData();
		gun2.LoadData();
		gun3.LoadData();
		w=sword;
		LoadData(w);
		// ShotGun3 reads Player.gun3 from here for its range, so Load must run before a rocket
		// starts.
		Player.sword=sword;
		Player.gun1=gun1;
		Player.gun2=gun2;
		Player.gun3=gun3;

	}
	void LoadData(WeaPon w)
	{
		this.w=w;
		img.sprite=w.sprite;
		name.text=w.name;
		// Sword heads the list and gun3 ends it, so those two disable Up and Down respectively.
		if(w==sword)
		{
			btnUp.interactable=false;
			upgrade.transform.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
			btnUp.interactable=true;
			upgrade.transform.GetChild(1).gameObject.SetActive(true);

		}

		if(w==gun3)
		{
			btnDown.interactable=false;
		}
		else
		{
			btnDown.interactable=true;
		}

		if(w.unlock)
		{
			upgrade.SetActive(true);
			unlock.SetActive(false);
			range.txtAmount.text="Effective weapon distance:<color=#ffaa00ff>"+w.GetValueRange()+"m</color>";
			range.txtPrice.text=w.GetPriceRange().ToString();
			// Levels run from 1 to 4 here: level 2 fills the bar to 0.5, and at 4 the upgrade
			// button gives way to the max-level marker.
			range.img.fillAmount=w.range/4f;
			if(w.range>=4)
			{
				range.btnUpgrade.SetActive(false);
				range.btnMaxLevel.SetActive(true);
			}
			else
			{
				range.btnUpgrade.SetActive(true);
				range.btnMaxLevel.SetActive(false);
			}
			flipsize.txtAmount.text="Flip size:<color=#ffaa00ff>"+w.GetValueFlipSize()+"</color>";
			flipsize.txtPrice.text=w.GetPriceFlipSize().ToString();
			flipsize.img.fillAmount=w.flipSize/4f;
			if(w.flipSize>=4)
			{
				flipsize.btnUpgrade.SetActive(false);
				flipsize.btnMaxLevel.SetActive(true);
			}
			else
			{
				flipsize.btnUpgrade.SetActive(true);
				flipsize.btnMaxLevel.SetActive(false);
			}

			reload.txtAmount.text="Reload time:<color=#ffaa00ff>"+w.GetValueReload()+"s</color>";
			reload.txtPrice.text=w.GetPriceReload().ToString();
			reload.img.fillAmount=w.reload/4f;
			if(w.reload>=4)
			{
				reload.btnUpgrade.SetActive(false);
				reload.btnMaxLevel.SetActive(true);
			}
			else
			{
				reload.btnUpgrade.SetActive(true);
				reload.btnMaxLevel.SetActive(false);
			}

		}
		else
		{
			upgrade.SetActive(false);
			unlock.SetActive(true);
			txtrange.text="Effective weapon distance: <color=#ffaa00ff>"+w.GetValueRange().ToString()+"</color>m";
			txtflipsize.text="Flip size: <color=#ffaa00ff>"+w.GetValueFlipSize().ToString()+"</color>";
			txtreload.text="Reload time: <color=#ffaa00ff>"+w.GetValueReload().ToString()+"</color>";
			txtinfo.text=w.description;
			txtprice.text=w.priceUnlock.ToString();
		}
	}
	/// <summary>
	/// Moves one step toward sword in the order sword, gun1, gun2, gun3 and stops at sword; Down
	/// moves toward gun3 and stops there.
	/// </summary>
	public void Up()
	{
		SoundManager.instance.button.PlayClip();

		if(w==gun1)
			LoadData(sword);
		else if (w==gun2)
			LoadData(gun1);
		else if(w==gun3)
			LoadData(gun2);
		else
			LoadData(sword);
		
	}
	public void Down()
	{
		SoundManager.instance.button.PlayClip();

		if(w==sword)
			LoadData(gun1);
		else if(w==gun1)
			LoadData(gun2);
		else if(w==gun2)
			LoadData(gun3);
		else
			LoadData(gun3);
	}

	/// <summary>
	/// i runs from 1 to 4, and any other value selects gun3. Tab buttons sit at children 5 to 8, so
	/// all are re-enabled and child 4+i is disabled: i=2 disables child 6.
	/// </summary>
	public void SwitchWeapon(int i)
	{
		if(i==1)
			LoadData(sword);
		else if(i==2)
			LoadData(gun1);
		else if(i==3)
			LoadData(gun2);
		else
			LoadData(gun3);
		
		for(int j=0;j<4;j++)
		{
			transform.GetChild(5+j).GetComponent<Button>().interactable=true;
		}
		transform.GetChild(4+i).GetComponent<Button>().interactable=false;

	}

	public void Unlock()
	{
		SoundManager.instance.button.PlayClip();

		// With too few coins the more-coins panel opens; otherwise the price is charged, a -price
		// popup appears at the pointer, and the panel redraws as unlocked.
		if(menu.coin>=w.priceUnlock)
		{
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePosition.z = 0;

			Data.AddValue("coin",-w.priceUnlock);
			FindObjectOfType<MainMenu>().CoinEff(-w.priceUnlock, mousePosition);
			w.Unlock();
			LoadData(w);

		}
		else
		{
			FindObjectOfType<MainMenu>().MoreCoin();
		}


	}
	public void UpgradeRange()
	{
		SoundManager.instance.button.PlayClip();

		// The price is read before w.UpgradeRange raises the level, so the charge and the popup
		// both use the current level's cost; upgrading first would charge the next level's price.
		if(menu.coin>=w.GetPriceRange())
		{
			FindObjectOfType<MainMenu>().PostEvent("upgrade weapon", "upgrade range", w.name, 1);
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePosition.z = 0;
			menu.coin=menu.coin-w.GetPriceRange();
			Data.SetValue("coin",menu.coin);
			FindObjectOfType<MainMenu>().CoinEff(-w.GetPriceRange(), mousePosition);
			w.UpgradeRange();
			LoadData(w);
		}
		else
		{
			FindObjectOfType<MainMenu>().MoreCoin();
		}
	}
	public void UpgradeFlipSize()
	{
		SoundManager.instance.button.PlayClip();

		if(menu.coin>=w.GetPriceFlipSize())
		{
			FindObjectOfType<MainMenu>().PostEvent("upgrade weapon", "upgrade flipsize", w.name, 1);
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePosition.z = 0;
			menu.coin=menu.coin-w.GetPriceFlipSize();
			Data.SetValue("coin",menu.coin);
			FindObjectOfType<MainMenu>().CoinEff(-w.GetPriceFlipSize(), mousePosition);
			// Follows the same order as UpgradeRange: charge at the current level, then raise flip
			// size and redraw.
			w.UpgradeFlipSize();
			LoadData(w);
		}
		else
		{
			FindObjectOfType<MainMenu>().MoreCoin();
		}

	}
	public void UpgradeReload()
	{
		SoundManager.instance.button.PlayClip();

		if(menu.coin>=w.GetPriceReload())
		{
			FindObjectOfType<MainMenu>().PostEvent("upgrade weapon", "upgrade reload", w.name, 1);
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePosition.z = 0;
			menu.coin=menu.coin-w.GetPriceReload();
			Data.SetValue("coin",menu.coin);
			FindObjectOfType<MainMenu>().CoinEff(-w.GetPriceReload(), mousePosition);
			// Follows the same order: charge at the current reload level, then raise it and
			// redraw.
			w.UpgradeReload();
			LoadData(w);
		}
		else
		{
			FindObjectOfType<MainMenu>().MoreCoin();
		}
	}
}
