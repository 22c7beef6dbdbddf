/*
 * Drives the upgrade screen for the single "dealpool" Character. Load reads its saved stats, fills
 * the six Item rows and hands the same instance to Player.hero, so purchases here change the
 * object that gameplay reads. Each Upgrade button method checks MainMenu's coin against the row's
 * price for the current stat level. With enough coin it spends and saves the coin, upgrades the
 * stat through Character, then reruns LoadData to redraw every row; otherwise it calls MoreCoin.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Groups one upgrade row's widgets with its price table. price[k] is what is charged while the
/// stat sits at level k + 1.
/// </summary>
[Serializable]
public class Item
{
    public Text txtAmount;
    public Text txtPrice;
    public Image img;
    public GameObject btnUpgrade;
    public GameObject btnMaxLevel;
    /// <summary>
    /// Indexed by stat level minus one. LoadData reads price[5] when a stat sits at its cap of 6,
    /// so each table needs at least six entries.
    /// </summary>
    public int[] price;
}
public class CharacterUpgrade : MonoBehaviour
{
    public Item health;
    public Item combo;
    public Item superpower;
    public Item motor;
    public Item tank;
    public Item copter;
    public Text txtLevel;
    public Text txtScore;
    public Text txtCoin;
    public GameObject listItem;
    public MainMenu menu;

    Character dealpool = new Character("dealpool");
    public void Load()
    {
        dealpool.LoadCharacter();
        LoadData(dealpool);
        // Player.hero shares this instance instead of a separately loaded one, so later upgrades
        // reach gameplay without another Load.
        Player.hero = dealpool;
    }

    void LoadData(Character h)
    {
        health.txtAmount.text = "Current survival times:<color=#f8fe00ff>" + h.GetValueHealth().ToString() + "</color> lives";
        // Stats start at 1, so index 0 holds the first purchase price.
        health.txtPrice.text = health.price[h.health-1].ToString();
        // The fill shows progress toward the cap of 6: a stat of 3 gives 0.5.
        health.img.fillAmount = h.health / 6f;
        // At the cap, the upgrade button is swapped for the max-level one.
        if (h.health >= 6)
        {
            health.btnUpgrade.SetActive(false);
            health.btnMaxLevel.SetActive(true);
        }
        else
        {
            health.btnUpgrade.SetActive(true);
            health.btnMaxLevel.SetActive(false);
        }

        combo.txtAmount.text = "Current combo time:<color=#f8fe00ff>" + h.GetValueCombo().ToString() + "</color> s";
        combo.txtPrice.text = combo.price[h.combo-1].ToString();
        combo.img.fillAmount = h.combo / 6f;
        if (h.combo >= 6)
        {
            combo.btnUpgrade.SetActive(false);
            combo.btnMaxLevel.SetActive(true);
        }
        else
        {
            combo.btnUpgrade.SetActive(true);
            combo.btnMaxLevel.SetActive(false);
        }


        superpower.txtAmount.text = "Current superpower time:<color=#ffaa00ff>" + h.GetvaluePower().ToString() + "</color>s";
        superpower.txtPrice.text = superpower.price[h.power-1].ToString();
        superpower.img.fillAmount = h.power / 6f;
        if (h.power >= 6)
        {
            superpower.btnUpgrade.SetActive(false);
            superpower.btnMaxLevel.SetActive(true);
        }
        else
        {
            superpower.btnUpgrade.SetActive(true);
            superpower.btnMaxLevel.SetActive(false);
        }
        motor.txtAmount.text = "Current motor time:<color=#ffaa00ff>" + h.GetValueMotor().ToString() + "</color>s";
        motor.txtPrice.text = motor.price[h.motor-1].ToString();
        motor.img.fillAmount = h.motor / 6f;
        if (h.motor >= 6)
        {
            motor.btnUpgrade.SetActive(false);
            motor.btnMaxLevel.SetActive(true);
        }else if(h.lv<5)
        {
            motor.btnUpgrade.SetActive(false);
            motor.btnMaxLevel.SetActive(true);
            motor.btnMaxLevel.transform.GetChild(0).GetComponent<Text>().text = "Unlock\nAt level 5";
            motor.txtAmount.text = "Not unlock";
            motor.img.fillAmount = 0;
        }
        else
        {
            motor.btnUpgrade.SetActive(true);
            motor.btnMaxLevel.SetActive(false);
        }
        Debug.Log("level" + h.lv);
        tank.txtAmount.text = "Current tank time:<color=#ffaa00ff>" + h.GetValueTank().ToString() + "</color>s";
        tank.txtPrice.text = tank.price[h.tank-1].ToString();
        tank.img.fillAmount = h.tank / 6f;
        if (h.tank >= 6)
        {
            tank.btnUpgrade.SetActive(false);
            tank.btnMaxLevel.SetActive(true);
        }
        else if (h.lv < 10)
        {
            tank.btnUpgrade.SetActive(false);
            tank.btnMaxLevel.SetActive(true);
            tank.btnMaxLevel.transform.GetChild(0).GetComponent<Text>().text = "Unlock\nAt level 10";
            tank.txtAmount.text = "Not unlock";
            tank.img.fillAmount = 0;
        }
        else
        {
            tank.btnUpgrade.SetActive(true);
            tank.btnMaxLevel.SetActive(false);
        }
        copter.txtAmount.text = "Current helicopter time:<color=#ffaa00ff>" + h.GetValueCopter().ToString() + "</color>s";
        copter.txtPrice.text = copter.price[h.copter-1].ToString();
        copter.img.fillAmount = h.copter / 6f;
        if (h.copter >= 6)
        {
            copter.btnUpgrade.SetActive(false);
            copter.btnMaxLevel.SetActive(true);
        }
        else if (h.lv < 15)
        {
            copter.btnUpgrade.SetActive(false);
            copter.btnMaxLevel.SetActive(true);
            copter.btnMaxLevel.transform.GetChild(0).GetComponent<Text>().text = "Unlock\nAt level 15";
            copter.txtAmount.text = "Not unlock";
            copter.img.fillAmount = 0;
        }
        else
        {
            copter.btnUpgrade.SetActive(true);
            copter.btnMaxLevel.SetActive(false);

        }
        // P0 formats the fraction as a whole percentage, so level 5 shows a 5 percent coin bonus
        // and a 10 percent score bonus.
        txtCoin.text = "Coin: +" + h.GetBonusCoin().ToString("P0");
        txtScore.text = "Score: +" + h.GetBonusScore().ToString("P0");
        txtLevel.text = "Level " + h.lv.ToString();
    }
    /// <summary>
    /// These methods do not check the cap of 6 or the level locks themselves. LoadData hides
    /// btnUpgrade in those cases, which is what stops further purchases.
    /// </summary>
    public void UpgradeHealth()
    {
        ExtensionMethods.PlayClip(SoundManager.instance.button);
        // The price is read at the pre-upgrade level before dealpool.UpgradeHealth raises the
        // stat. The check, the effect amount and the deduction therefore all use the same entry.
        if (menu.coin >= health.price[dealpool.health-1])
        {
            
            // The click point is converted to world space with z set to 0, so the coin effect
            // appears in the 2D plane.
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            FindObjectOfType<MainMenu>().CoinEff(-health.price[dealpool.health - 1], mousePosition);
            menu.coin -= health.price[dealpool.health-1];
            // The new balance goes to the "coin" key; Character saves the stat separately under
            // its own key.
            Data.SetValue("coin", menu.coin);
            dealpool.UpgradeHealth();
            // Redrawing after the upgrade moves the price, fill and buttons to the new level.
            LoadData(dealpool);
            FindObjectOfType<MainMenu>().PostEvent("upgrade", "upgrade health","upgrade health", 1);
        }
        else
        {
            // With too little coin, nothing is spent and MoreCoin is called.
            FindObjectOfType<MainMenu>().MoreCoin();
        }
    }

    
    /// <summary>
    /// Same flow as UpgradeHealth. Here the coin is deducted before the effect, which makes no
    /// difference because the effect receives the price explicitly.
    /// </summary>
    public void UpgradePower()
    {
        ExtensionMethods.PlayClip(SoundManager.instance.button);
        if (menu.coin >= superpower.price[dealpool.power-1])
        {
            menu.coin -= superpower.price[dealpool.power-1];
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            FindObjectOfType<MainMenu>().CoinEff(-superpower.price[dealpool.power - 1], mousePosition);
            Data.SetValue("coin", menu.coin);
            dealpool.UpgradePower();
            LoadData(dealpool);
            FindObjectOfType<MainMenu>().PostEvent("upgrade", "upgrade power","upgrade power", 1);


        }
        else
        {
            FindObjectOfType<MainMenu>().MoreCoin();
        }
    }
    public void UpgradeMotor()
    {
        ExtensionMethods.PlayClip(SoundManager.instance.button);
        if (menu.coin >= motor.price[dealpool.motor-1])
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            menu.coin -= motor.price[dealpool.motor-1];
            FindObjectOfType<MainMenu>().CoinEff(-motor.price[dealpool.motor - 1], mousePosition);
            Data.SetValue("coin", menu.coin);
            dealpool.UpgradeMotor();
            LoadData(dealpool);
            FindObjectOfType<MainMenu>().PostEvent("upgrade", "upgrade motor", "upgrade motor", 1);
        }
        else
        {
            FindObjectOfType<MainMenu>().MoreCoin();
        }
    }
    public void UpgradeTank()
    {
        ExtensionMethods.PlayClip(SoundManager.instance.button);
        if (menu.coin >= tank.price[dealpool.tank-1])
        {
            menu.coin -= tank.price[dealpool.tank-1];
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            FindObjectOfType<MainMenu>().CoinEff(-tank.price[dealpool.tank - 1], mousePosition);
            Data.SetValue("coin", menu.coin);
            dealpool.UpgradeTank();
            LoadData(dealpool);
            FindObjectOfType<MainMenu>().PostEvent("upgrade", "upgrade tank", "upgrade tank", 1);
        }
        else
        {
            FindObjectOfType<MainMenu>().MoreCoin();
        }
    }
    public void UpgradeCopter()
    {
        ExtensionMethods.PlayClip(SoundManager.instance.button);
        if (menu.coin >= copter.price[dealpool.copter-1])
        {
            menu.coin -= copter.price[dealpool.copter-1];
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            FindObjectOfType<MainMenu>().CoinEff(-copter.price[dealpool.copter - 1], mousePosition);
            Data.SetValue("coin", menu.coin);
            dealpool.UpgradeCopter();
            LoadData(dealpool);
            FindObjectOfType<MainMenu>().PostEvent("upgrade", "upgrade copter", "upgrade copter", 1);

        }
        else
        {
            FindObjectOfType<MainMenu>().MoreCoin();
        }
    }
    /// <summary>
    /// Combo follows the same flow, but Character.UpgradeCombo reports nothing to missions.
    /// </summary>
    public void UpgradeCombo()
    {
        ExtensionMethods.PlayClip(SoundManager.instance.button);
        if (menu.coin >= combo.price[dealpool.combo-1])
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            menu.coin -= combo.price[dealpool.combo-1];
            FindObjectOfType<MainMenu>().CoinEff(-combo.price[dealpool.combo - 1], mousePosition);
            Data.SetValue("coin", menu.coin);
            dealpool.UpgradeCombo();
            LoadData(dealpool);
            FindObjectOfType<MainMenu>().PostEvent("upgrade", "upgrade combo","upgrade combo", 1);

        }
        else
        {
            FindObjectOfType<MainMenu>().MoreCoin();
        }
    }
}
