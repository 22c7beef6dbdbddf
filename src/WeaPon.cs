/*
 * Describes one weapon's tiers and saves its unlock state and upgrade levels in PlayerPrefs, under
 * keys built from the weapon name. Levels are 1-based and index both the per-level value arrays
 * and the price list. Fields marked NonSerialized are skipped by Unity serialization and filled by
 * LoadData.
 */
using UnityEngine;

[System.Serializable]
public class WeaPon
{
	[System.NonSerialized]
	public string name;
	public int[] levelUp;
	public float[] rangeS;
	public float[] flipSizeS;
	public float[] reloadS;
	public Sprite sprite;
	public int priceUnlock;
	[System.NonSerialized]
	public bool unlock;
	[System.NonSerialized]
	public int range;
	[System.NonSerialized]
	public int flipSize;
	[System.NonSerialized]
	public int reload;
	public string description;




	public WeaPon(string _name)
	{
		name=_name;
		levelUp=new int[]{1000,2000,3000,4000,5000,6000};

	}
		

	/// <summary>
	/// The key is the name plus a suffix, such as "Hand gun"+"range"; an absent key is first
	/// written as 1, so a new weapon starts at level 1.
	/// </summary>
	private int GetDataValue(string _key)
	{
		string key=this.name+_key;
		if(!PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key,1);
			return 1;

		}
		else
		{
			return PlayerPrefs.GetInt(key);
		}

	}

	void SetDataValue(string _key,int value)
	{
		string key=this.name+_key;
		PlayerPrefs.SetInt(key,value);

	}

	public void LoadData()
	{
		// A weapon counts as unlocked when a key equal to its bare name exists, which Unlock
		// writes.
		unlock=PlayerPrefs.HasKey(this.name);
		range=GetDataValue("range");
		flipSize=GetDataValue("flipsize");
		reload=GetDataValue("reload");

	}

	public void UpgradeRange()
	{
		this.range=this.range+1;
		SetDataValue("range",this.range);
	}
	public void UpgradeFlipSize()
	{
		this.flipSize=this.flipSize+1;
		SetDataValue("flipsize",this.flipSize);
	}
	public void UpgradeReload()
	{
		this.reload=this.reload+1;
		SetDataValue("reload",this.reload);
	}










	public float GetValueRange()
	{
		return rangeS[this.range-1];
	}
	public float GetValueFlipSize()
	{
		return flipSizeS[this.flipSize-1];
	}
	public float GetValueReload()
	{
		return reloadS[this.reload-1];
	}



	/// <summary>
	/// Level L costs levelUp[L-1]; with the default list, upgrading from level 2 costs 2000.
	/// </summary>
	public int GetPrice(int level)
	{
		return levelUp[level-1];
	}
	public int GetPriceRange()
	{
		return GetPrice(range);
	}
	public int GetPriceFlipSize()
	{
		return GetPrice(flipSize);
	}
	public int GetPriceReload()
	{
		return GetPrice(reload);
	}

	public void Unlock()
	{
		PlayerPrefs.SetInt(this.name,1);
		unlock=true;
	}


}
