using UnityEngine;
using UnityEngine.UI;

using static Settings;

/// <summary>
/// Counts what one basketball round earns: the baskets scored and the money, stars and crystals of
/// their prizes. Shows them with the seconds left, and keeps the best count of baskets in PlayerPrefs.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance { get; private set; }

    [SerializeField] public Text txt_time, txt_score, txt_bestScore;
    [SerializeField] public Text txt_money, txt_stars, txt_crystals;

    public int moneyEarned;
    public int starsEarned;
    public int crystalsEarned;
    int score;

    private const string BEST_SCORE = "basketball_best_score";

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ResetValues()
    {
        score = 0;
        moneyEarned = 0;
        starsEarned = 0;
        crystalsEarned = 0;
        UpdateScoreUI();
    }

    /// <summary>
    /// Called by the ball for each basket it drops through: one basket more, and its prize added.
    /// </summary>
    public void AddReward(MiniGameReward _type, int _number)
    {
        score++;
        if (_type == MiniGameReward.MONEY)
        {
            moneyEarned += _number;
        }
        else if (_type == MiniGameReward.STAR)
        {
            starsEarned += _number;
        }
        else if (_type == MiniGameReward.CRYSTAL)
        {
            crystalsEarned += _number;
        }
        UpdateScoreUI();
    }

    public void UpdateTime(int _seconds)
    {
        txt_time.text = _seconds.ToString();
    }

    /// <summary>
    /// At the end of a round: a new best count of baskets is saved, and the best is shown.
    /// </summary>
    public void UpdateBestScoreUI()
    {
        int bestScore = PlayerPrefs.GetInt(BEST_SCORE, 0);
        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt(BEST_SCORE, bestScore);
        }
        txt_bestScore.text = bestScore.ToString();
    }

    void UpdateScoreUI()
    {
        txt_score.text = score.ToString();
        txt_money.text = moneyEarned.ToString();
        txt_stars.text = starsEarned.ToString();
        txt_crystals.text = crystalsEarned.ToString();
    }
}
