/*
 * Runs a word-collection challenge whose word, progress and start time persist in PlayerPrefs and
 * Data. GetChallenges creates a word on first use, and NewChallenges picks a random one, zeroes
 * the "progress" count and stores a new start value. Gameplay asks GetCharacters for the next
 * letter to collect and calls NewCharacters when one is picked up; that call grants a 1000-coin
 * effect once the count reaches the word length. Each frame Update refreshes the current time, and
 * Info either renews an expired challenge or shows the running or closed panel with its countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Challenge : MonoBehaviour
{
    public Text characters;
    public Text timeLeft;
    public Text txtChallenge;
    /// <summary>
    /// ts is the stored challenge start and tc the current time. Every window check compares them
    /// against 12 * 3600 = 43200 units.
    /// </summary>
    int ts, tc;
    string text = "DEADPOOL";
    /// <summary>
    /// NewChallenges draws from these 14 words. Random.Range with int bounds excludes the upper
    /// bound, so every index from 0 to 13 can come up.
    /// </summary>
    string[] texts = new string[] { "DEADPOOL", "DEADSLASH", "ROCKET", "POWER", "GANGSTER", "SHOTGUN", "SWORD", "THEGAME", "MISSION", "SLASH", "CHALLENGES", "FIGHT", "TANK", "HERO" };

    private string GetChallenges()
    {
        if (!PlayerPrefs.HasKey("challenges"))
        {
            NewChallenges();
        }
        return PlayerPrefs.GetString("challenges");
    }

    public void Load()
    {
        text = GetChallenges();
        ts = Data.GetValue("starchallenges");
        tc = ExtensionMethods.TimeCurrent();
        Info();
    }

    void OnEnable()
    {
        ts = Data.GetValue("starchallenges");
        characters.text = ChallengesToString();
    }

    public string ChallengesToString()
    {
        text = GetChallenges();
        string str1, str2;
        int number = Data.GetValue("progress");
        // Splits the word at the progress count so the collected letters turn orange. For "POWER"
        // with progress 2, this yields a colored "PO" followed by "WER".
        str1 = text.Substring(0, number);
        str2 = text.Substring(number, text.Length - number);
        return "<color=#ffaa00ff>" + str1 + "</color>" + str2;

    }

    void Info()
    {
        // The challenge is renewed when more than 43200 units have passed since its start, or when
        // the clock reads earlier than the start. For example, with ts 1000 it renews once tc
        // exceeds 44200.
        if (tc > ts + 12 * 3600)
        {
            NewChallenges();
        }
        else if (tc < ts)
        {
            NewChallenges();
        }
        else
        if (!CheckComplete()||Application.loadedLevel==1)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
            // Remaining time is ts + 43200 - tc, so ts 1000 and tc 2000 show 42200. The closed
            // panel computes the same figure.
            timeLeft.text = "End in <color=#ffaa00ff>" + (12 * 3600 - tc + ts).Tostring() + "</color>";
            txtChallenge.text = "Collect following words before deadline to  win challenge.";
            characters.gameObject.SetActive(true);
            characters.text = ChallengesToString();
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "New challenge star in <color=#ffaa00ff>" + (ts + 12 * 3600 - tc).Tostring() + "</color>";
            txtChallenge.text = "Current challenge was closed!!";
        }
    }
    void Update()
    {
        tc = ExtensionMethods.TimeCurrent();
        Info();

    }

    void NewChallenges()
    {
        int n = UnityEngine.Random.Range(0, texts.Length);
        PlayerPrefs.SetString("challenges", texts[n]);
        text = texts[n];
        Data.SetValue("progress", 0);
        Data.AddNewValue("starchallenges", ExtensionMethods.TimeStarmission());
        ts = Data.GetValue("starchallenges");
        tc = ExtensionMethods.TimeCurrent();
    }

    public char GetCharacters()
    {
        int n = Data.GetValue("progress");
        text = PlayerPrefs.GetString("challenges");
        Debug.Log(text + "  " + n);
        // progress indexes the next uncollected letter, so it is within the word only while
        // CheckComplete is false.
        return text[n];
    }
    public void CheckNewChallenges()
    {
        ts = Data.GetValue("starchallenges");
        tc = ExtensionMethods.TimeCurrent();
        if (tc > ts + 12 * 3600)
        {
            NewChallenges();
        }
        else if (tc < ts)
        {
            NewChallenges();
        }
    }
    public void NewCharacters()
    {
        // Data.AddValue treats a missing key as zero, so the first pickup stores 1.
        Data.AddValue("progress", 1);
        if (CheckComplete())
        {
            if (Application.loadedLevel == 1)
            {
                FindObjectOfType<UIControler>().CoinEff(1000, new Vector3(0, 0, 0));
            }
            else
            {
                FindObjectOfType<MainMenu>().CoinEff(1000, new Vector3(0, 0, 0));
            }
        }
    }
    public bool CheckComplete()
    {
        text = GetChallenges();
        if (text.Length <= Data.GetValue("progress"))
        {
            return true;
        }
        return false;
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
