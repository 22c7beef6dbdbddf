/*
 * Keeps one persistent singleton holding the game's audio sources. It reads the saved sound and
 * music switches, picks the background track for the current scene, and lets the UI toggle either
 * setting, saving each change through ExtensionMethods.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class SoundManager : MonoBehaviour {

	//global  manager static
	public static SoundManager instance=null;
	//backgroud music
	public AudioSource bg;

	//enemy boss
	public AudioSource explosion;
	public AudioSource boss1Attack,boss2Attack,boss4Attack;
	public AudioSource boss2Fire,boss3Fire;



	//weapon
	public AudioSource rocket2Explosion;
	public AudioSource bullet3Explosion;
	//player sound
	[Space(20)]
	public AudioSource jump;
	public AudioSource run;
	public AudioSource attack1,attack2,attack3;
	public AudioSource gun1,gun2,gun3;
	public AudioSource rocket3Explosion;
	public AudioSource item,coin;
	public AudioSource takeDame;
	public AudioSource die;
	public AudioSource superpower;
	public AudioSource motor,tank,copter,motoattack,tankattack;
	public AudioSource motorActive,tankActive,powerActive,copterActive;

	//Enemy sound
	//enemy1
	[Space(20)]
	public AudioSource[] enemy1Die;
	public AudioSource enemy1Attack;
	//enemy2
	public AudioSource enemy2Attack;
	//enemy3
	public AudioSource enemy3Attack,gas;
	//enemy4
	public AudioSource enemy5;
	public AudioSource enemy5Attack;
	public AudioSource rocket;
	//enemy6
	public AudioSource enemy6Attack,enemy6Die;
	//enemy7
	public AudioSource ch;
	//enemyMoto
	public AudioSource enemymoto,enemymotoDie;

	//BuTTon sound
	[Space(20)]
	public AudioSource button;
	public AudioSource score;
	public AudioSource congratulation;
	public AudioSource hightScore;

	public AudioSource slash;
	public AudioSource[] combo;

	public bool sound=true;
	public bool music=true;
	// Use this for initialization
	void Awake () {

		// The first instance becomes the shared one and a later copy is destroyed. The rest of
		// Awake still runs on that copy and retunes instance.bg, so the surviving manager switches
		// track whenever another copy wakes up.
		if(instance==null)
		{
			instance=this;
		}
		else
		{
			GameObject.Destroy(this.gameObject);
		}

		sound=ExtensionMethods.Sound();
		music=ExtensionMethods.Music();

		// Scene 0 plays the track on child 1 and every other scene plays the one on child 0; the
		// old track is stopped first so two never overlap.
		if(Application.loadedLevel==0)
		{
			
			instance.bg.Stop();
			instance.bg=instance.transform.GetChild(1).GetComponent<AudioSource>();
			if(music)
			instance.bg.Play();

		}
		else
		{
			
			instance.bg.Stop();
			instance.bg=instance.transform.GetChild(0).GetComponent<AudioSource>();

			if(music)
			instance.bg.Play();

		}


		DontDestroyOnLoad(gameObject);

	}

	//UI
	public void Sound()
	{
		sound= !sound;
		ExtensionMethods.Sound(sound);
	}

	public void Music()
	{
		music= !music;
		ExtensionMethods.Music(music);

		if(music)
		{
			bg.Play();
		}
		else
		{
			bg.Stop();
		}

	}

	public void PlayEnemyDie()
	{
		if (sound) {

			// The roll ranges over twice the array length, so a death sound plays only when it
			// lands inside the array: with 3 clips, 3 of 6 rolls play.
			int num = UnityEngine.Random.Range (0, enemy1Die.Length * 2);
			if (enemy1Die.Length > num) {
				
				enemy1Die[num].Play();
			}

		}
	}
}
