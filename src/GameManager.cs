/*
 * Runs a timed round of the ball mini-game. Play resets the pools, ball, camera and score, shows
 * the game items and starts a countdown from gameTimer. Every frame the four walls are placed just
 * outside the camera's view, and during a round the time counts down and the remaining whole
 * seconds are sent to the score display. When time runs out, GameOver shows the result panel. With
 * a main-game controller it then turns the earnings into wheel rewards and returns to the main
 * scene after one second; without one it restarts after 1.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static Settings;

public class GameManager : MonoBehaviour
{
    [SerializeField] public GameObject[] gameItems;
    [SerializeField] public GameObject menuPanel, gameOverPanel;
    [SerializeField] public GameObject wallLeft, wallRight, wallTop, wallBottom;
    [SerializeField]public BallController ballController;
    [SerializeField] public CameraFollow cameraFollow;

    /// <summary>
    /// isStart and isGameOver are static, so all instances share them and other classes can read
    /// them.
    /// </summary>
    public static bool isStart = false;
    Vector2 screenSize;
    [SerializeField] public float zPosition;
    [SerializeField] public float gameTimer = 30.0f;
    float wallOffset = 0.5f;
    float timeLeft;

    public static bool isGameOver = false;

    // Use this for initialization
    void Start()
    {
        // Starting with items hidden and flags cleared keeps the game idle until Play is called.
        ResetValues();
    }

    // Called by Play Button Play
    public void Play()
    {
        isGameOver = false;
        isStart = true;
        // timeLeft must be non-negative for CalculateTime to count it down.
        this.timeLeft = gameTimer;
        // Reset all pools
        BasketPoolManager.Instance.ResetValues();
        // Put initial position on ball
        ballController.Play();
        // Put initial position on camera
        cameraFollow.ResetValues();
        // Score manager 
        ScoreManager.Instance.ResetValues();
       
        // Turn menu panel off
        menuPanel.SetActive(false);

        // Turn on game items
        foreach (GameObject gameItem in gameItems) {
            gameItem.SetActive(true);
        } 
        gameOverPanel.SetActive(false);
    }

    public void ResetValues()
    {
        isStart = false;
        isGameOver = false;
        foreach (GameObject gameItem in gameItems) {
            gameItem.SetActive(false);
        } 
        gameOverPanel.SetActive(false);
    }

    public void GameOver()
    {
        isGameOver = true;
        isStart = false;
        // Setting -1 makes CalculateTime's timeLeft >= 0 check fail, so the countdown stops while
        // Update keeps running.
        timeLeft = -1.0f;
        ScoreManager.Instance.UpdateBestScoreUI();
        gameOverPanel.SetActive(true);

        // CALLED FROM MAIN MENU ---------------------------------------------------------
        if (GameCtrl.instance != null)
        {
            // Rewards are added before the scene change is scheduled, so they are queued by the
            // time the main scene loads.
            UpdateRewardsWon();
            StartCoroutine(LoadMainSceneCoroutine());
        }
        else
        {
            StartCoroutine(RestartCoroutine());
        }
    }

    private IEnumerator LoadMainSceneCoroutine()
    {
        yield return new WaitForSeconds(1f);

        SceneManagerCtrl.instance.LoadMainScene();
    }

    private IEnumerator RestartCoroutine()
    {
        yield return new WaitForSeconds(1.1f);

        this.Restart();
    }

    private void UpdateRewardsWon()
    {
        // Each currency with a positive total becomes its own wheel reward; a round with no
        // earnings adds no entries.
        if (ScoreManager.Instance.moneyEarned > 0)
        {
            WheelGoodCtrl newGood = new WheelGoodCtrl
            {
                type = MiniGameReward.MONEY,
                moneyCount = ScoreManager.Instance.moneyEarned
            };

            GameCtrl.wheelRewardsCtrl.Add(newGood);
        }

        if (ScoreManager.Instance.starsEarned > 0)
        {
            WheelGoodCtrl newGood = new WheelGoodCtrl
            {
                type = MiniGameReward.STAR,
                starCount = ScoreManager.Instance.starsEarned
            };

            GameCtrl.wheelRewardsCtrl.Add(newGood);
        }

        if (ScoreManager.Instance.crystalsEarned > 0)
        {
            WheelGoodCtrl newGood = new WheelGoodCtrl
            {
                type = MiniGameReward.CRYSTAL,
                crystalCount = ScoreManager.Instance.crystalsEarned
            };

            GameCtrl.wheelRewardsCtrl.Add(newGood);
        }
    }

    public void Restart()
    {
        // Restart runs the same full reset as a fresh Play.
        Play();
    }

    // Update is called once per frame
    void Update()
    {
        SetPositions();
        CalculateTime();
    }

    private void SetPositions ()
    {
        Vector3 cameraPosition = Camera.main.transform.position;

        // Calculate half of the visible world space
        this.screenSize.x = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)),
            Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0))) * 0.5f;
        // Half the visible width and height in world units, e.g. 8.89 and 5 for a view 17.78 by
        // 10. Each wall is then placed from the camera position by this half size plus half its
        // own scale, so the inner face of a wall with unit-size geometry lines up with the screen
        // edge.
        this.screenSize.y = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)),
            Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height))) * 0.5f;

        // Set position of left wall base on calculation
        wallLeft.transform.position = new Vector3(cameraPosition.x + screenSize.x + wallLeft.transform.localScale.x * wallOffset, cameraPosition.y, zPosition);
        // Set position of right wall base on calculation
        wallRight.transform.position = new Vector3(cameraPosition.x - screenSize.x - wallRight.transform.localScale.x * wallOffset, cameraPosition.y, zPosition);
        // Set position of top wall base on calculation
        wallTop.transform.position = new Vector3(cameraPosition.x, cameraPosition.y + screenSize.y + wallTop.transform.localScale.y * wallOffset, zPosition);
        // Set position of bottom wall base on calculation
        wallBottom.transform.position = new Vector3(cameraPosition.x, cameraPosition.y - screenSize.y - wallBottom.transform.localScale.y * wallOffset, zPosition);
    }

    private void CalculateTime ()
    {
        if (!GameManager.isStart) {
            return;
        }

        // Example: at 12.3 seconds left the display shows 13; the first frame that takes timeLeft
        // below zero calls GameOver, which sets -1 so it happens only once.
        if (timeLeft >= 0) {
            timeLeft -= Time.deltaTime;

            if (timeLeft < 0) {
                this.GameOver();
            } else {
                ScoreManager.Instance.UpdateTime(Mathf.CeilToInt(this.timeLeft));
            }
        }
    }
}
