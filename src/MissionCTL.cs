/*
 * Runs three concurrent missions drawn from the serialized pool and keeps them across sessions in
 * PlayerPrefs: "index1".."index3" hold each slot's pool index and "count1".."count3" its progress.
 * Load must run first, since it fills mission1–3, which every other method reads. Gameplay reports
 * progress through AddValue, which forwards it to all three slots and redraws the panel when it is
 * visible. ShowUI writes the bars, labels and done states, then saves the counts. Claim pays 1000
 * coins and moves on to the next missions, and Skip spends 300 coins to complete one slot.
 */
using UnityEngine;

public enum EMission
{
	COLLECT_COIN,  
	USING_TANK,    
	USING_SUPERPOWER,   
	USING_COMBO,   
	USING_SHOTGUN, 
	USING_MOTOR,   
	USING_M1910,   
	USING_HANDROCKET,  
	USING_COPTER, 
	UPGRADE_TANK,  
	UPGRADE_SWORD,  
	UPGRADE_SUPERPOWER,    
	UPGRADE_SHOTGUN,  
	UPGRADE_MOTOR, 
	UPGRADE_M1910, 
	UPGRADE_HEALTH,    
	UPGRADE_HANDROCKET, 
	UPGRADE_COPTER,  
	KILL_GANGSTER,  
	KILL_MOTOR,   
	PLAY,    
	RUN, 
	CHALLENGES,    
	USING_REVIVE,   
	USING_BOOST,  
	SCORE,
}
public class MissionCTL : MonoBehaviour {
	public static MissionCTL Current;

	/// <summary>
	/// Mission pool in inspector order: entries 0–29 are handed out three at a time in sequence,
	/// and entries from 30 up feed the random picks in NewMission.
	/// </summary>
	public Mission[] mission;
	public Mission mission1;
	public Mission mission2;
	public Mission mission3;
	/// <summary>
	/// Cached fractions set by UpdateFill, zeroed by NewMission and set to 1 by Skip; ShowUI calls
	/// GetFill itself instead of reading these.
	/// </summary>
	public float Fill1 {get;set;}
	public float Fill2 {get;set;}
	public float Fill3 {get;set;}
	public void Load()
	{
		// Sets the static Current reference so other code can reach this controller.
		Current = this;
		mission1 = GetMission(1); 
		mission2 = GetMission(2);
		mission3 = GetMission(3);
		UpdateFill();
	}
	public void UpdateFill()
	{
		Fill1 = mission1.GetFill();
		Fill2 = mission2.GetFill();
		Fill3 = mission3.GetFill();
	}
	void OnDestroy()
	{
		Debug.Log("destroy all mission");
	}
	//tro ve mission trong sua hoac tiep tuc moi
	private Mission GetMission(int n)
	{	
		//kiem tra index cu da luu chua
		if(PlayerPrefs.HasKey("index"+n))
		{
			// A saved slot takes the pool entry at its stored index, and its stored progress is
			// put back into count.
			int index = PlayerPrefs.GetInt("index"+n);
			int count = PlayerPrefs.GetInt("count"+n);
			Mission _mission = mission[index];
			_mission.count = count;
			return _mission;
		}
		else
		{
			// On first run all three index keys are seeded at once with 0, 1 and 2, so
			// GetMission(2) and GetMission(3) then take the saved branch and read count 0 from
			// GetInt's default.
			PlayerPrefs.SetInt("index"+1, 0);
			PlayerPrefs.SetInt("index"+2, 1);
			PlayerPrefs.SetInt("index"+3, 2);
			// Slot n maps to pool entry n-1, for example slot 1 to entry 0.
			return mission[n-1];
		}
	}

	void OnEnable()
	{
		ShowUI();
	}

	//hien thi UI
	private void ShowUI()
	{
		Debug.Log("show ui ");
		// Panel layout: the three slot rows sit under child 0 of child 0. In each row child 0 is
		// the fill Image, child 1 the label Text, and children 2 and 3 are swapped by completion.
		Transform ui = transform.GetChild(0).GetChild(0);
		ui.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = mission1.GetFill();
		ui.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = GetString(mission1);
		// Reaching the target, for example 5/5, hides child 2 and shows child 3; at 4/5 it is the
		// reverse.
		if(mission1.count>=mission1.amount)
		{
			ui.GetChild(0).GetChild(2).gameObject.SetActive(false); 
			ui.GetChild(0).GetChild(3).gameObject.SetActive(true); 
		}
		else
		{
			ui.GetChild(0).GetChild(2).gameObject.SetActive(true); 
			ui.GetChild(0).GetChild(3).gameObject.SetActive(false); 
		}

		ui.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = mission2.GetFill();
		ui.GetChild(1).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = GetString(mission2);
		if(mission2.count>=mission2.amount)
		{
			ui.GetChild(1).GetChild(2).gameObject.SetActive(false); 
			ui.GetChild(1).GetChild(3).gameObject.SetActive(true); 
		}
		else
		{
			ui.GetChild(1).GetChild(2).gameObject.SetActive(true); 
			ui.GetChild(1).GetChild(3).gameObject.SetActive(false); 
		}


		ui.GetChild(2).GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = mission3.GetFill();
		ui.GetChild(2).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = GetString(mission3);
		if(mission3.count>=mission3.amount)
		{
			ui.GetChild(2).GetChild(2).gameObject.SetActive(false); 
			ui.GetChild(2).GetChild(3).gameObject.SetActive(true); 
		}
		else
		{
			ui.GetChild(2).GetChild(2).gameObject.SetActive(true); 
			ui.GetChild(2).GetChild(3).gameObject.SetActive(false); 
		}

		// Every redraw also persists the three counts.
		SaveMission();
	}
	//random new mission
	public void NewMission()
	{
		// Slot 1's saved index drives the sequence. With index1 = 24 the next entries are 27, 28
		// and 29; at index1 = 27, 27+3 is not below 30, so random picks start.
		int n = PlayerPrefs.GetInt("index1");
		if(n+3<30)
		{
			mission1 = mission[n+3];
			mission2 = mission[n+4];
			mission3 = mission[n+5];
			PlayerPrefs.SetInt("index1", n+3);
			PlayerPrefs.SetInt("index2", n+4);
			PlayerPrefs.SetInt("index3", n+5);
		}
		else
		{
			// Random.Range with ints excludes the upper bound, so picks come from 30 to Length-1.
			// The retry loops only end if that range holds at least three different types.
			int i = Random.Range(30, mission.Length);
			mission1 = mission[i];
			PlayerPrefs.SetInt("index1", i);
			while(true)
			{
				int j= Random.Range(30, mission.Length);
				mission2 = mission[j];
				if(mission2.type != mission1.type)
				{
					PlayerPrefs.SetInt("index2", j);
					break;
				}
			}
			while(true)
			{
				int k = Random.Range(30, mission.Length);
				mission3 = mission[k];
				if(mission3.type != mission1.type && mission3.type!= mission2.type)
				{
					PlayerPrefs.SetInt("index3", k);
					break;
				}
			}
		}

		// New missions start from zero and are saved and shown right away.
		Fill1 = 0;Fill2 = 0;Fill3 = 0;
		mission1.count = 0;mission2.count = 0;mission3.count = 0;
		SaveMission();
		ShowUI();
	}

	public void Claim()
	{
		// Scene index 1 takes the coin effect from UIControler; any other scene uses MainMenu.
		if(Application.loadedLevel ==1)
			FindObjectOfType<UIControler>().CoinEff(1000, new Vector3(0,0,0));
		else
			FindObjectOfType<MainMenu>().CoinEff(1000, new Vector3(0,0,0));
		// Pays 1000 coins, then replaces all three missions, including any that are unfinished.
		Data.AddValue("coin",1000);
		NewMission();
	}
	public void Skip(int n)
	{
		// n names the slot, 1 to 3. The click sound plays whether or not the skip is affordable.
		SoundManager.instance.button.PlayClip();
		//tru 300 xu
		if(Data.GetValue("coin") >= 300)
		{
			// The event is posted and the 300 coins are taken before the slot is completed.
			if(Application.loadedLevel ==1)
			FindObjectOfType<UIControler>().PostEvent("skip mission","skip mission","skip mission",1);
			else
			FindObjectOfType<MainMenu>().PostEvent("skip mission","skip mission","skip mission",1);
			Data.AddValue("coin", -300);
			if(Application.loadedLevel ==1)
			FindObjectOfType<UIControler>().CoinEff(-300, new Vector3(0,0,0));
			else
			FindObjectOfType<MainMenu>().CoinEff(-300, new Vector3(0,0,0));

			// Completing a slot means setting count to amount, so ShowUI shows the done state for
			// it.
			switch (n) {
			case 1:
				mission1.count = mission1.amount;
				Fill1 = 1;
				break;
			case 2:
				mission2.count = mission2.amount;
				Fill2 = 1;
				break;
			case 3:
				mission3.count = mission3.amount;
				Fill3 = 1;
				break;
			}
			SaveMission();
			ShowUI();
		}
		else 
		{
			// With fewer than 300 coins the more-coins prompt opens and no mission changes.
			if(Application.loadedLevel ==1)			
				FindObjectOfType<UIControler>().MoreCoin();
			else
				FindObjectOfType<MainMenu>().MoreCoin();
		}
	}
	//luu mission count
	public void SaveMission()
	{
		// Only progress is saved here; slot indices are written by GetMission and NewMission.
		PlayerPrefs.SetInt("count1", mission1.count);
		PlayerPrefs.SetInt("count2", mission2.count);
		PlayerPrefs.SetInt("count3", mission3.count);
	}

	public void AddValue(EMission type, int n)
	{
			// Every slot receives every event. The panel is redrawn only while active in the
			// hierarchy, and progress made while it is hidden gets saved when OnEnable runs
			// ShowUI.
			mission1.AddValue(type, n);
			mission2.AddValue(type, n);
			mission3.AddValue(type, n);
			if(gameObject.activeInHierarchy)
				ShowUI();
	}
	private string GetString(Mission m)
	{

		// Label text puts the count and target in a color tag; COLLECT_COIN at 120 of 500 gives
		// "<color=#ffaa00ff>120/500</color> Coins collected".
		switch (m.type) {

			case EMission.COLLECT_COIN:
				return "<color=#ffaa00ff>"+m.count+"/"+m.amount+"</color> Coins collected";
			case EMission.USING_TANK:
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Power tank used";
			case EMission.USING_SUPERPOWER:
			 return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times of superpower used";
			case EMission.USING_COMBO:
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times of combo used";
			case EMission.USING_SHOTGUN: 	
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Shotgun used";
			case EMission.USING_MOTOR:  
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Power Motor used";
			case EMission.USING_M1910:     
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Hand gun used";
			case EMission.USING_HANDROCKET: 
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Hand rocket used";
			case EMission.USING_COPTER: 
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Power Copter used";
			case EMission.UPGRADE_TANK:     
			return "Upgrade tank <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.UPGRADE_SWORD:    
			return "Upgrade sword <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.UPGRADE_SUPERPOWER: 
			return "Upgrade super power <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.UPGRADE_SHOTGUN:  
			return "Upgrade shot gun <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.UPGRADE_MOTOR:    
			return "Upgrade motor <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.UPGRADE_M1910:    
			return "Upgrade m1910 <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.UPGRADE_HEALTH:  
			return "Upgrade health <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times"; 
			case EMission.UPGRADE_HANDROCKET: 
			return "Upgrade hand rocket <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.UPGRADE_COPTER:   
			return "Upgrade copter <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> times";
			case EMission.KILL_GANGSTER:     
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Gangsters killed";
			case EMission.KILL_MOTOR:   	
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Motor drivers killed";
			case EMission.PLAY:       
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Game completed";
			case EMission.RUN:
			return "Run <color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Met";
			case EMission.CHALLENGES:     
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Challenge completed";
			case EMission.USING_REVIVE:     
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Times of reviving used";
			case EMission.USING_BOOST:  
			return "<color=#ffaa00ff>"+m.count+ "/" + m.amount+"</color> Times of boost used";		

			// SCORE has no case and gets null.
			default:
				return null;
		}
	}

	//dong bang
	public void Close()
	{
		// Hiding the panel stops AddValue from redrawing it until it is shown again.
		gameObject.SetActive(false);
	}
}
