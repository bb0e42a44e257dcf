/*
 * Drives the game over menu's score and gravity readouts. ResetGameOverMenu zeroes the counters
 * and loads the stored bests for the current episode and input mode, and SetupHighs shows those
 * bests. StartCounting saves this run's totals and works out per-step amounts, and FixedUpdate
 * then counts the on-screen numbers up in those steps. GameManager calls these in that order
 * around each game over and replay.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    private float highScore;
    private float highGravity;
    private float score;
    private float gravity;
    private float scoreToAppend;
    private float gravityToAppend;
    private tk2dTextMesh scoreText;
    private tk2dTextMesh highScoreText;
    private tk2dTextMesh gravityText;
    private tk2dTextMesh highGravityText;
    private HudManager hudManager;
    private GameManager gameManager;
    /// <summary>
    /// Amount added to the shown value per fixed step; StartCounting recomputes both so each
    /// count-up takes about COUNTING_TIME.
    /// </summary>
    private float deltaScore = 1;
    private float deltaGravity = 1;
    public static float COUNTING_TIME = 2.5f; // seconds the whole count-up takes

    void Awake()
    {
        GameObject scoreContainer = GameObject.Find("game_over_scores");
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        gameManager = GameObject.Find("game_manager").GetComponent<GameManager>();

        // Text meshes are matched by name prefix. The four prefixes cannot overlap, since a high_
        // name does not start with gravity_value or score_value. A child matching none is ignored,
        // and if several share a prefix the last one found is kept.
        tk2dTextMesh[] textMeshes = scoreContainer.GetComponentsInChildren<tk2dTextMesh>();
        foreach (tk2dTextMesh textMesh in textMeshes)
        {
            if (textMesh.gameObject.name.StartsWith("gravity_value"))
            {
                gravityText = textMesh;
            }
            else if (textMesh.gameObject.name.StartsWith("high_gravity_value"))
            {
                highGravityText = textMesh;
            }
            else if (textMesh.gameObject.name.StartsWith("score_value"))
            {
                scoreText = textMesh;
            }
            else if (textMesh.gameObject.name.StartsWith("high_score_value"))
            {
                highScoreText = textMesh;
            }
        }
        // GameManager.ResetGame calls this again at Start, after every Awake, so the bests are
        // reloaded once the episode has been set.
        ResetGameOverMenu();
    }

    public void ResetGameOverMenu()
    {
        score = 0;
        gravity = 0;
        scoreToAppend = 0;
        gravityToAppend = 0;

        bool isTouchMode = GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE;
        if (GameManager.isVillage()) {
            // The bests are read here, before StartCounting saves this run, so the HIGH text on
            // game over shows the best from before the current run.
            highScore = PersistentManager.GetBestValue(isTouchMode ? PersistentManager.VILLAGE_BEST_SCORE_PARAM : PersistentManager.VILLAGE_BEST_SCORE_PARAM_PADDLE);
            highGravity = PersistentManager.GetBestValue(isTouchMode ? PersistentManager.VILLAGE_BEST_GRAVITY_PARAM : PersistentManager.VILLAGE_BEST_GRAVITY_PARAM_PADDLE);
        }

        if (GameManager.isForrest())
        {
            highScore = PersistentManager.GetBestValue(isTouchMode ? PersistentManager.FORREST_BEST_SCORE_PARAM : PersistentManager.FORREST_BEST_SCORE_PARAM_PADDLE);
            highGravity = PersistentManager.GetBestValue(isTouchMode ? PersistentManager.FORREST_BEST_GRAVITY_PARAM : PersistentManager.FORREST_BEST_GRAVITY_PARAM_PADDLE);
        }

        if (GameManager.isVolcano()) {
            highScore = PersistentManager.GetBestValue(isTouchMode ? PersistentManager.VOLCANO_BEST_SCORE_PARAM : PersistentManager.VOLCANO_BEST_SCORE_PARAM_PADDLE);
            highGravity = PersistentManager.GetBestValue(isTouchMode ? PersistentManager.VOLCANO_BEST_GRAVITY_PARAM : PersistentManager.VOLCANO_BEST_GRAVITY_PARAM_PADDLE);
        }

        gravityText.text = "GRAVITY 0";
        gravityText.Commit();
        scoreText.text = "SCORE 0";
        scoreText.Commit();
    }

    public void SetupHighs()
    {
        // A best of 0 or less hides its text; the game over menu is reactivated recursively before
        // each call, which undoes an earlier hide.
        if (highGravity > 0)
        {
            highGravityText.text = "HIGH " + highGravity;
            highGravityText.Commit();
        } else
        {
            highGravityText.gameObject.SetActiveRecursively(false);
        }

        if (highScore > 0)
        {
            highScoreText.text = "HIGH " + highScore;
            highScoreText.Commit();
        }
        else
        {
            highScoreText.gameObject.SetActiveRecursively(false);
        }


    }

    public void StartCounting()
    {

        // Totals include the HUD's pending points. They are saved at once, before counting starts,
        // under the current episode and touch or paddle mode.
        scoreToAppend = hudManager.Points + hudManager.PointsToAppend;
        gravityToAppend = hudManager.GravityLevel;

        bool isTouchMode = GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE;

        if (GameManager.isVillage()) {
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VILLAGE_BEST_SCORE_PARAM : PersistentManager.VILLAGE_BEST_SCORE_PARAM_PADDLE, scoreToAppend, true);
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VILLAGE_BEST_GRAVITY_PARAM : PersistentManager.VILLAGE_BEST_GRAVITY_PARAM_PADDLE, gravityToAppend, true);
        }
        if (GameManager.isForrest())
        {
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.FORREST_BEST_SCORE_PARAM : PersistentManager.FORREST_BEST_SCORE_PARAM_PADDLE, scoreToAppend, true);
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.FORREST_BEST_GRAVITY_PARAM : PersistentManager.FORREST_BEST_GRAVITY_PARAM_PADDLE, gravityToAppend, true);
        }
        if (GameManager.isVolcano())
        {
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VOLCANO_BEST_SCORE_PARAM : PersistentManager.VOLCANO_BEST_SCORE_PARAM_PADDLE, scoreToAppend, true);
            PersistentManager.SaveFloatValue(isTouchMode ? PersistentManager.VOLCANO_BEST_GRAVITY_PARAM : PersistentManager.VOLCANO_BEST_GRAVITY_PARAM_PADDLE, gravityToAppend, true);
        }

        // Number of fixed steps in COUNTING_TIME; at a fixedDeltaTime of 0.02 this is 2.5 / 0.02 =
        // 125.
        float ticks = COUNTING_TIME / Time.fixedDeltaTime;
        Debug.Log("COUNTING_TIME -> " + COUNTING_TIME);
        Debug.Log("fixedDeltaTime -> " + Time.fixedDeltaTime);
        Debug.Log("Ticks -> " + ticks);

        float rawDeltaScore = scoreToAppend / ticks;
        Debug.Log("rawDeltaScore -> " + rawDeltaScore);
        // Rounding up keeps each step at least 1 for any positive total, so counting always ends,
        // and makes short totals finish early: 1000 points over 125 steps gives 8 per step and
        // uses all 125, while 130 gives ceil(1.04) = 2 and ends after 65 steps.
        deltaScore = Mathf.Ceil(rawDeltaScore);
        Debug.Log("deltaScore -> " + deltaScore);

        float rawDeltaGravity = gravityToAppend / ticks;
        Debug.Log("rawDeltaGravity -> " + rawDeltaGravity);
        deltaGravity = Mathf.Ceil(rawDeltaGravity);
        Debug.Log("deltaGravity -> " + deltaGravity);
    }

    void FixedUpdate()
    {
        if (gravityToAppend > 0)
        {
            // The last step adds only what is left: with 3 to append and a step of 2, the first
            // step shows 2 with 1 left, then newToAppend is -1 and the value becomes 2 + 2 - 1 = 3
            // with nothing left. ResetGameOverMenu zeroes both remainders, which stops any count
            // still running.
            float newToAppend = gravityToAppend - deltaGravity;
            if (newToAppend < 0)
            {
                gravity = gravity + deltaGravity + newToAppend;
                gravityToAppend = 0;
            }
            else
            {
                gravity = gravity + deltaGravity;
                gravityToAppend = newToAppend;
            }
            gravityText.text = "GRAVITY " + gravity;
            gravityText.Commit();
        }

        if (scoreToAppend > 0)
        {
            float newToAppend = scoreToAppend - deltaScore;
            if (newToAppend < 0)
            {
                score = score + deltaScore + newToAppend;
                scoreToAppend = 0;

            }
            else
            {
                score = score + deltaScore;
                scoreToAppend = newToAppend;
            } 
            scoreText.text = "SCORE " + score;
            scoreText.Commit();
        }
    }
}
