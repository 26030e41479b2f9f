/*
 * Runs the tutorial as a four-step sequence driven by currentStage, with extra pauses for enemy
 * warnings and for the finish screen. Pauses set Time.timeScale to 0 and hide the GameObjects
 * child. The player resumes by touching both halves of the screen or pressing A and D, which set
 * leftThumb and rightThumb from OnGUI or Update. Step 1 waits for both thumbs, step 2 for
 * WeaponTouched, step 3 for two seconds and then both thumbs, and step 4 starts play two seconds
 * later; three kills end the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {
    private bool leftThumb;
    private bool rightThumb;
    public float stage3StartTime;
    public float stage4StartTime;
    private bool enemyWarning;
    private float enemyWarningStartTime;
    private GameController gameController;
    public int currentStage = 1;
    private GameObject gameObjects;
    private float lastAttention;
    private bool tutorialSucceeded;

	// Use this for initialization
	void Start () {
        gameController = GameController.INSTANCE;
        // The game starts frozen on the first instruction, and kills and the success flag are
        // reset so earlier runs do not count.
        Time.timeScale = 0.0f;
        gameController.Player.Kills = 0;
        gameController.Player.TutorialSuceeded = false;
        gameObjects = Utilities.FindTransformByName(this.transform, "GameObjects").gameObject;
    }
	
    public bool WeaponTouched { get; set; }

    public bool Finished { get; set; }

	// Update is called once per frame
	void Update () {
        if (currentStage == 4 && Time.time - stage4StartTime > 2.0f)
        {
            gameController.IsPlaying = true;
        }
        if (currentStage == 2 && WeaponTouched) {
            InitStage3();
        }
        // && binds tighter than ||, so the two-second delay applies only to step 3. Thumb input is
        // accepted on step 1, after that delay, a second after an enemy warning, or once the
        // tutorial has succeeded.
        if (currentStage == 1 || currentStage == 3 && (Time.time - stage3StartTime > 2.0f) || (enemyWarning && Time.unscaledTime - enemyWarningStartTime > 1.0f) || (gameController.Player.TutorialSuceeded || tutorialSucceeded))
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                leftThumb = true;
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                rightThumb = true;
            }
        }
        if (leftThumb && rightThumb) {
            if (currentStage == 1)
            {
                InitStage2();
            } else if (currentStage == 3)
            {
                InitStage4();
            }
            else if (enemyWarning) {
                ReleaseEnemyWarning();
            }
            // After the finish screen, both thumbs record success on the player and return to
            // stage selection.
            if (tutorialSucceeded)
            {
                GameController.INSTANCE.Player.TutorialSuceeded = true;
                gameController.OpenStageSelection();
            }
        }
        // More than two kills, that is the third, finishes the tutorial; FinishTutorial resets
        // Kills to 0 so this does not fire again on the next frame.
        if (gameController.Player.Kills > 2)
        {
            FinishTutorial();
        }
    }

    private void ReleaseEnemyWarning() {
        // lastAttention starts the one-second window in which DisplayEnemyWarning ignores new
        // warnings.
        lastAttention = Time.unscaledTime;
        gameObjects.SetActive(true);
        enemyWarning = false;
        enemyWarningStartTime = 0.0f;
        Time.timeScale = 1.0f;
        GameObject enemyWarningMessage = Utilities.FindTransformByName(this.transform, "EnemyWarning").gameObject;
        enemyWarningMessage.SetActive(false);
    }

    /// <summary>
    /// Unscaled time is used because Time.time stops advancing while timeScale is 0. Calls within a
    /// second of the last release, or while a warning is showing, are ignored, and the thumb flags
    /// are cleared so the release needs two new touches.
    /// </summary>
    public void DisplayEnemyWarning() {
        if (Time.unscaledTime - lastAttention > 1.0f && !enemyWarning)
        {
            gameObjects.SetActive(false);
            leftThumb = false;
            rightThumb = false;
            enemyWarning = true;
            enemyWarningStartTime = Time.unscaledTime;
            Time.timeScale = 0.0f;
            GameObject enemyWarningMessage = Utilities.FindTransformByName(this.transform, "EnemyWarning").gameObject;
            enemyWarningMessage.SetActive(true);
        }
    }

    private void FinishTutorial()
    {
        leftThumb = false;
        rightThumb = false;
        GameController.INSTANCE.Player.Kills = 0;
        tutorialSucceeded = true;
        GameObject finishMessage = Utilities.FindTransformByName(this.transform, "Finish").gameObject;
        finishMessage.SetActive(true);
        Time.timeScale = 0.0f;
        gameObjects.SetActive(false);
        Utilities.FindTransformByName(this.transform, "FinishAudio").GetComponent<AudioEvent>().PlayEvent("Finish");
    }

    private void InitStage3() {
        gameObjects.SetActive(true);
        stage3StartTime = Time.time;
        // Clearing the flags makes step 3 require a new double touch instead of reusing the one
        // from step 1.
        leftThumb = false;
        rightThumb = false;
        currentStage++;
        GameObject tutorial2 = Utilities.FindTransformByName(this.transform, "Tutorial2").gameObject;
        Destroy(tutorial2);
        GameObject tutorial3 = Utilities.FindTransformByName(this.transform, "Tutorial3").gameObject;
        tutorial3.SetActive(true);
    }

    private void InitStage4()
    {
        gameObjects.SetActive(true);
        currentStage++;
        GameObject tutorial3 = Utilities.FindTransformByName(this.transform, "Tutorial3").gameObject;
        Destroy(tutorial3);
        stage4StartTime = Time.time;
    }

    private void InitStage2()
    {
        gameObjects.SetActive(true);
        currentStage++;
        Time.timeScale = 1.0f;
        GameObject tutorial1 = Utilities.FindTransformByName(this.transform, "Tutorial1").gameObject;
        Destroy(tutorial1);
        GameObject tutorial2 = Utilities.FindTransformByName(this.transform, "Tutorial2").gameObject;
        tutorial2.SetActive(true);
    }

    void OnGUI()
    {
        // Screen.width / 2 is integer division, so on a 1080-pixel screen an x up to 540 counts as
        // left. The two flags may be set in different frames; Update checks them together.
        if (Input.touchCount > 0)
        {
            foreach (var touch in Input.touches)
            {
                if (currentStage == 1 || currentStage == 3 && (Time.time - stage3StartTime > 2.0f) || (enemyWarning && Time.unscaledTime - enemyWarningStartTime > 1.0f) || (gameController.Player.TutorialSuceeded || tutorialSucceeded))
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (touch.position.x <= Screen.width / 2)
                        {
                            leftThumb = true;
                        }
                    }
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (touch.position.x > Screen.width / 2)
                        {
                            rightThumb = true;
                        }
                    }
                }
            }
        }
    }
}
