/*
 * Runs the splash scene. Awake sets GScreen to the real screen size, sets up saved settings and
 * gameplay constants, keeps the device awake and spawns the HD or normal background. Start starts
 * the music and spawns the company logo with id 0. Each LogoController calls LogoShown when it is
 * done: id 0 spawns the game logo with id 1, and id 1 stops all iTweens and loads the main menu
 * scene for the screen's resolution class.
 */
using System;
using UnityEngine;

public class SplashManager : MonoBehaviour {
	
	public GameObject gameLogoPrefabHD;
	public GameObject companyLogoPrefabHD;
	public GameObject gameLogoPrefabNormal;
	public GameObject companyLogoPrefabNormal;
	public GameObject backgroundHD;
	public GameObject backgroundNormal;
	
	MusicManager musicManager;
	
	void Awake() 
	{
		// GScreen must be set before the isHD check below and before any logo reads it.
		SetupResolution();
		PersistentManager.SetupMusicAndSound();
		PersistentManager.SetupEpisodeLocks(true);
		PersistentManager.SetupEpisodeLocks(false);
		PersistentManager.SetupAchievements(true);
		PersistentManager.SetupAchievements(false);
		GameContstants.SetUpGravityAndForce();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		GameObject bg;
		Vector3 bgPos = new Vector3(GScreen.width/2, 0, 100);
		if(PortingHelper.isHD())
		{
			bg = Instantiate(
						backgroundHD,
						bgPos,
						Quaternion.identity) as GameObject;
		}
		else
		{
			bg = Instantiate(
						backgroundNormal,
						bgPos,
						Quaternion.identity) as GameObject;
		}
	}
	
	void SetupResolution() {
		//RESET SCREEN TO EDITOR RESOLUTION - USE IN EDITOR
		Debug.Log("EDITOR HEIGHT -> " + Screen.height);
		Debug.Log("EDITOR WIDTH -> " + Screen.width);
		// GScreen is first set from the tk2dCamera's forced resolution only for logging. It is
		// then replaced by the runtime Screen size, so later code sees the device size.
		Vector2 resolution = GameObject.Find("main_camera").GetComponent<tk2dCamera>().forceResolution;
		GScreen.width = resolution.x;
		GScreen.height = resolution.y;
		Debug.Log("G-HEIGHT -> " + GScreen.height);
		Debug.Log("G-WIDTH -> " + GScreen.width);
		//RESET SCREEN TO RUNTIME BUILD RESOLUTION
		GScreen.width = Screen.width;
		GScreen.height = Screen.height;
		Debug.Log("2 G-HEIGHT -> " + GScreen.height);
		Debug.Log("2 G-WIDTH -> " + GScreen.width);
	}
	
	void Start() {
		musicManager = MusicManager.GetInstance();
		musicManager.PlayMusic(false);
		GameObject logo;
		if(PortingHelper.isHD())
		{
			logo = Instantiate(companyLogoPrefabHD) as GameObject;
		}
		else
		{
			logo = Instantiate(companyLogoPrefabNormal) as GameObject;
		}
		// The id is set right after Instantiate, before the logo's Start runs, so the logo reads 0
		// there.
		logo.GetComponent<LogoController>().LogoId = 0;
	}
	
	void Update () {
	
	}
	
	public void LogoShown(int logoId) {
		if(logoId == 0) {
			GameObject gameLogo;
			if(PortingHelper.isHD())
			{
				gameLogo = Instantiate(gameLogoPrefabHD) as GameObject;
			}
			else
			{
				gameLogo = Instantiate(gameLogoPrefabNormal) as GameObject;
			}
			gameLogo.GetComponent<LogoController>().LogoId = 1;
		}
		else if(logoId == 1) {
			Debug.Log("Can go to main menu !");
			// A failure to stop the tweens is logged and does not block the scene load.
			try
			{
					//Stop all iTween before Load
					iTween.Stop();
			}
			catch(Exception e)
			{
					Debug.LogError("Failed to stop itween");
			}
			Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
		}
	}
}
