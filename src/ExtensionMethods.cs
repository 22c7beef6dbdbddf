/*
 * Helpers for sound and time. PlayClip plays a source only when the SoundManager sound flag is on.
 * The Sound and Music pairs read and write on/off settings in PlayerPrefs as 1 or 0, and the time
 * functions return second counts that Tostring formats.
 */
using UnityEngine;
using System;

public static class ExtensionMethods
{
	public static void PlayClip(this AudioSource audio){
		if(SoundManager.instance.sound){
			audio.Play();
		}
	}

	public static bool Sound(){

		// A missing key counts as on, and any stored value other than 0 is also on.
		if ( ! PlayerPrefs.HasKey ("sound") )
			return true; 

		switch ( PlayerPrefs.GetInt ( "sound" ) ) 
		{ 
		case 0 : return false; 
		default : return true; 
		}   
	}
	public static bool Music(){   
		
		if ( ! PlayerPrefs.HasKey ("music") )
			return true; 

		switch ( PlayerPrefs.GetInt ( "music" ) ) 
		{
		case 0 : return false; 
		default : return true; 
		}   
	}
	public static void Sound(bool status){
		
		if ( status )
		{  
			PlayerPrefs.SetInt("sound",1); 
		}   
		else
		{  
			PlayerPrefs.SetInt("sound",0); 
		}  
	}
	public static void Music(bool status){
		
		if ( status )
		{  
			PlayerPrefs.SetInt("music",1); 
		}   
		else
		{  
			PlayerPrefs.SetInt("music",0); 
		}  
	}
	public static int TimeStarmission(){
		// Rounds the time of day down to the start of its 12-hour half: at 15:00, 54000 s becomes
		// 43200, which is added to DayOfYear*86400.
		return (DateTime.Now.DayOfYear * 86400) + (int)(DateTime.Now.TimeOfDay.TotalSeconds / 43200) * 43200;
	}
	public static int TimeCurrent(){
		return (DateTime.Now.DayOfYear * 86400) + (int)(DateTime.Now.TimeOfDay.TotalSeconds);
	}

	public static string  Tostring(this int time){
		// 3725 gives 01:02:05; hours are not wrapped at 24.
		return (time/3600).ToString("D2") + ":" + (time % 3600/60).ToString("D2") + ":" + (time % 60).ToString("D2");
	}
}
