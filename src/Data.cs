/*
 * Provides static int helpers over PlayerPrefs. GetValue returns 0 for a missing key, AddValue
 * treats a missing key as 0 before adding, and AddNewValue overwrites just like SetValue.
 */
using UnityEngine;

public class Data : MonoBehaviour {
    public static int GetValue(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return 0;
        }
        return PlayerPrefs.GetInt(key);
    }
    public static void SetValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);

    }
    public static void AddValue(string key, int value)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, value);
        }
        else
        {
            PlayerPrefs.SetInt(key,PlayerPrefs.GetInt(key)+value);
        }

    }
    public static void AddNewValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);

    }
}
