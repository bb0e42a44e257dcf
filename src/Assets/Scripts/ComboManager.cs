/*
 * Detects rapid tap combos: AddComboItem, guarded by syncLock, queues each press time and plays a
 * clank sound that rises with the queue length, while Update scores and empties the queue about
 * once a second. A run of three or more close presses looks up a text and bonus in comboNames,
 * adds the points to the HUD and spawns comboTextPrefab to show them. Awake needs objects named
 * game_hud and game_manager to exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ComboManager : MonoBehaviour {
	
	//for keeping the fastest time
	public struct ComboItem {
		public float time;
	}
	
	//for keeping values and text			
	private struct ComboTextItem {		
		public string comboText;
		public int points;
	}
	
	//time of your finger on the screen
	private LinkedList<ComboItem> comboItems;
	
	//dictionary for holding texts on same keys
	private Dictionary<int, ComboTextItem> comboNames;

	public GameObject comboTextPrefab;
	private HudManager hudManager;
	private IngameMusicStore ingameMusic;
	private ItemSpawnManager itemSpawnManager;
	
	private float elapsedTime;
	
	//for thread safe usage
	private readonly object syncLock = new object();
	
	/// <summary>
	/// Count is the number of presses since the last check, so the first five presses in a window
	/// step through CLANK_0 to CLANK_4 and later ones repeat CLANK_4.
	/// </summary>
	public void AddComboItem(float time) {
		lock(syncLock) {
			//add new ddm press time
			ComboItem item = new ComboItem();
			item.time = time;
			comboItems.AddLast(item);
			
			int count = comboItems.Count;
			
			IngameMusicStore.IngameSoundType ingameSoundType = IngameMusicStore.IngameSoundType.CLANK_0;
			if (count == 1) {
				ingameSoundType = IngameMusicStore.IngameSoundType.CLANK_0;
			} else if (count == 2) {
				ingameSoundType = IngameMusicStore.IngameSoundType.CLANK_1;
			} else if (count == 3) {
				ingameSoundType = IngameMusicStore.IngameSoundType.CLANK_2;
			} else if (count == 4) {
				ingameSoundType = IngameMusicStore.IngameSoundType.CLANK_3;
			} else if (count >= 5) {
				ingameSoundType = IngameMusicStore.IngameSoundType.CLANK_4;
			}
			
			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(ingameSoundType), 1f);
		}
	}
	
	void Awake() {
		comboItems = new LinkedList<ComboItem>();
		
		comboNames = new Dictionary<int, ComboTextItem>();
		
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		GameObject gameManagerObject = GameObject.Find("game_manager");
		
		ingameMusic = gameManagerObject.GetComponent<IngameMusicStore>();
		itemSpawnManager = gameManagerObject.GetComponent<ItemSpawnManager>();
		
		SetupComboTexts();
	}
	
	private void SetupComboTexts() {
		ComboTextItem combo_3 = new ComboTextItem();		
		combo_3.comboText = "^7GOOD!";
		combo_3.points = 30;
		comboNames.Add(3, combo_3);
		
		ComboTextItem combo_4 = new ComboTextItem();		
		combo_4.comboText = "^6EXCELLENT!";
		combo_4.points = 40;
		comboNames.Add(4, combo_4);
		
		ComboTextItem combo_5 = new ComboTextItem();		
		combo_5.comboText = "^5AMAZING!";
		combo_5.points = 50;
		comboNames.Add(5, combo_5);
		
		ComboTextItem combo_6 = new ComboTextItem();		
		combo_6.comboText = "^4FANTASTIC!";
		combo_6.points = 60;
		comboNames.Add(6, combo_6);
		
		ComboTextItem combo_7 = new ComboTextItem();		
		combo_7.comboText = "^0AWESOME!";
		combo_7.points = 70;
		comboNames.Add(7, combo_7);
		
		ComboTextItem combo_10 = new ComboTextItem();		
		combo_10.comboText = "^3NINJA MASTER!";
		combo_10.points = 150;
		comboNames.Add(10, combo_10);
	}
	
	void Update () {
		elapsedTime += Time.deltaTime;
		
		// elapsedTime is reset to zero rather than reduced by one, so any overshoot past one
		// second is dropped from the next window.
		if (elapsedTime > 1f) {
			elapsedTime = 0f;
			
			//count of fast consecutive button downs
			int comboCount = 1;
			//previous button down				
			float previousItemTime = -100f;
			//go through the linked list
			lock(syncLock) {
				// Fewer than three presses can never reach the minimum combo of three, so they are
				// discarded unscored.
				if(comboItems.Count < 3) {
					comboItems.Clear();
					return;
				}
				
				foreach(ComboItem item in comboItems) {
					float itemTime = item.time;
					
					// comboCount starts at 1 and the first item is compared with -100, so a combo
					// is one plus the number of gaps under 0.2; presses at 0.0, 0.1, 0.25 and 0.4
					// give gaps 0.1, 0.15 and 0.15, a count of 4 and the 40-point EXCELLENT entry.
					if (itemTime - previousItemTime < 0.2) {
						comboCount ++;
					} 
				
					previousItemTime = itemTime;
				}

				comboItems.Clear();
			}
			
			if(comboCount > 2) {
				SpawnComboText(comboCount);
			}
		}	
	}
	
	private void SpawnComboText(int comboValue) {
		// Counts above 7 score as the 10 entry and add a gold bar, and exactly 6 also starts a
		// coin bloom a second later; 3 to 7 and the clamped 10 are the keys SetupComboTexts adds,
		// so the lookup below always finds an entry.
		if (comboValue > 7) {
			comboValue = 10;
			itemSpawnManager.SpawnGoldBar();
		}
		
		if (comboValue == 6) {
			StartCoroutine(GenerateCoinBloom());
		}
		 
		ComboTextItem comboTextItem = comboNames[comboValue];
		
		GameObject item = (GameObject)Instantiate(comboTextPrefab);
		hudManager.PointsToAppend += comboTextItem.points;
		item.GetComponent<ComboTextController>().Points = comboTextItem.points;
		item.GetComponent<ComboTextController>().ComboText = comboTextItem.comboText;
	}
	
	private IEnumerator GenerateCoinBloom() {
		yield return new WaitForSeconds(1f);
		itemSpawnManager.SpawnCoinBloomIndependently(1, 2);
	}
}
