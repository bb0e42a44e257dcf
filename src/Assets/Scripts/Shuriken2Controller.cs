/*
 * Drives an incoming shuriken. Awake picks a screen edge, places the shuriken off screen and shows
 * a rocking exclamation mark at that edge. Start slides it in, and StopShuriken holds it for its
 * live time before it slides back to where it spawned and is destroyed. Update spins it every
 * frame, reverses the spin on the way out, and removes the warning mark once the shuriken enters
 * view.
 */
using UnityEngine;
using System.Collections;

public class Shuriken2Controller : MonoBehaviour {

	public GameObject exclamationMarkPrefab;
	private GameObject exclamationMark;
    tk2dSprite sprite;

    public enum EStartPlace { TOP, LEFT, RIGHT}
    private EStartPlace _startPlace;
    public EStartPlace StartPlace
    {
        get { return _startPlace; }
        set { _startPlace = value; }
    }

    private float spriteHeight;
    private float spriteWidth;

    private Vector3 initialPos;

	private ItemSpawnManager itemSpawnManager;
	
	private bool isLeaving;
	private float shurikenScale;
	
    void Awake()
    {
		itemSpawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();
		
        sprite = GetComponent<tk2dSprite>();
		shurikenScale = PortingHelper.GetShurikenScale();
		gameObject.transform.localScale = new Vector3(shurikenScale,shurikenScale,shurikenScale);
        spriteHeight = sprite.GetBounds().size.y * shurikenScale;
        spriteWidth = sprite.GetBounds().size.x * shurikenScale;

        // Get start place
        float rand = Random.Range(0, 30);
        if (rand <= 10) StartPlace = EStartPlace.TOP;
        else if (rand > 10 && rand <= 20) StartPlace = EStartPlace.LEFT;
        else if (rand > 20) StartPlace = EStartPlace.RIGHT;

        // Get spawn position
        Vector3 spawnPos = Vector3.zero;
		Vector3 excPos = Vector3.zero;
        switch (StartPlace)
        {
            case EStartPlace.LEFT:
                // The start lies three sprite widths outside the edge, at a random height in the
                // middle third; the warning mark sits just inside the same edge at that height.
                spawnPos = new Vector3(-spriteWidth * 3, Random.Range(GScreen.height / 3, GScreen.height * 2 / 3), transform.position.z);
				excPos = new Vector3(spriteWidth/7, spawnPos.y, transform.position.z);
                break;
            case EStartPlace.RIGHT:
                spawnPos = new Vector3(GScreen.width + spriteWidth * 3, Random.Range(GScreen.height / 3, GScreen.height * 2 / 3), transform.position.z);
				excPos = new Vector3(GScreen.width - spriteWidth/7, spawnPos.y, transform.position.z);
                break;
            case EStartPlace.TOP:
				spawnPos = new Vector3(Random.Range(GScreen.width/4, GScreen.width*2/3), GScreen.height+spriteHeight*3, transform.position.z);
                excPos = new Vector3(spawnPos.x, GScreen.height-GScreen.height/25, transform.position.z);
                break;
        }
        transform.position = spawnPos;

        // initialPos is where StandStill sends the shuriken back when it leaves.
        initialPos = spawnPos;
		exclamationMark = Instantiate (exclamationMarkPrefab, excPos, Quaternion.identity) as GameObject;
		// The mark is handed to the spawn manager through AddItem.
		itemSpawnManager.AddItem(exclamationMark);	
		PumpExclamationMark();
    }
	
	private void PumpExclamationMark(){
		// Rocks the mark to 25 degrees and back in 0.3 s legs, looping until the mark is
		// destroyed.
		iTween.RotateTo(exclamationMark, iTween.Hash(
			"z", 25, 
			"time", 0.3,
			"looptype", iTween.LoopType.pingPong,
			"easetype", iTween.EaseType.linear));
	}

    /// <summary>
    /// Runs after Awake has chosen StartPlace and the position, so each tween starts from the spawn
    /// point. It stops one sixth inside the side edge, or at five sixths of the screen height for
    /// TOP.
    /// </summary>
    void Start()
    {
        // Set moving start
        switch (StartPlace)
        {
            case EStartPlace.LEFT:
                iTween.MoveTo(gameObject, iTween.Hash(
					"x", GScreen.width /6, 
					"time", GameContstants.SHURIKEN_ENTER_TIME,
					"easetype", iTween.EaseType.linear,
					"onComplete", "StopShuriken"));
                break;
            case EStartPlace.RIGHT:
                iTween.MoveTo(gameObject, iTween.Hash( 
					"x", GScreen.width * 5/6, 
					"time", GameContstants.SHURIKEN_ENTER_TIME,
					"easetype", iTween.EaseType.linear,
					"onComplete", "StopShuriken"));
                break;
            case EStartPlace.TOP:
                iTween.MoveTo(gameObject, iTween.Hash(
					"y", GScreen.height * 5/6, 
					"time", GameContstants.SHURIKEN_ENTER_TIME,
					"easetype", iTween.EaseType.linear,
					"onComplete", "StopShuriken"));
                break;
        }

    }
	
	void StopShuriken(){
		StartCoroutine(StandStill());
	}
	
	IEnumerator StandStill(){		
		// After the hold, isLeaving flips the spin direction used in Update.
		yield return new WaitForSeconds(SpawnParams.SHURIKEN_LIVE_TIME);
		isLeaving = true;
		switch (StartPlace)
        {
            case EStartPlace.LEFT:
            // Left and right share one case because both only move back along x to initialPos.
            case EStartPlace.RIGHT:
                iTween.MoveTo(gameObject, iTween.Hash(
					"x", initialPos.x, 
					"time", GameContstants.SHURIKEN_LEAVE_TIME,
					"easetype", iTween.EaseType.linear,
					"onComplete", "DestroyShuriken"));
                break;
            case EStartPlace.TOP:
                iTween.MoveTo(gameObject, iTween.Hash(
					"y", initialPos.y, 
					"time", GameContstants.SHURIKEN_LEAVE_TIME,
					"easetype", iTween.EaseType.linear,
					"onComplete", "DestroyShuriken"));
                break;
        }
	}
	
	void DestroyShuriken(){
		// Removed from the spawn manager before it is destroyed.
		itemSpawnManager.RemoveItem(gameObject);
		Destroy(gameObject);
	}

    // Update is called once per frame
    void Update()
    {
		switch (StartPlace)
        {
            case EStartPlace.LEFT:
				// Spins at 500 degrees per second, independent of frame rate.
				transform.Rotate(((isLeaving)?Vector3.forward:Vector3.back) * Time.deltaTime * 500, Space.Self);
                // The warning is removed once the shuriken is within half a width of the left
                // edge; the same test keeps holding on every later frame.
                if (transform.position.x > -spriteWidth/2) Destroy(exclamationMark);
                break;
            case EStartPlace.RIGHT:
				transform.Rotate(((isLeaving)?Vector3.back:Vector3.forward) * Time.deltaTime * 500, Space.Self);
                if (transform.position.x < GScreen.width+spriteWidth/2) Destroy(exclamationMark);
                break;
            case EStartPlace.TOP:
				transform.Rotate(((isLeaving)?Vector3.forward:Vector3.back) * Time.deltaTime * 500, Space.Self);
                if(transform.position.y < GScreen.height+spriteHeight/2) Destroy (exclamationMark);
                break;
        }
    }
	
}
