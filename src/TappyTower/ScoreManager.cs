/*
 * Tracks the current run's score, boxes and time, plus a high score saved in PlayerPrefs. Awake
 * keeps the first instance as the static Instance and destroys later copies. AddScore raises
 * ScoreUpdated, saves and announces a new high score when it is passed, and grants a box at fixed
 * score thresholds. Start calls Reset, so each load begins from zero with the stored high score.
 */
using System;
using UnityEngine;

namespace TappyTower
{
    public class ScoreManager : MonoBehaviour
    {
        /// <summary>
        /// Starting with empty delegates lets the events be raised without a null check when
        /// nothing is subscribed.
        /// </summary>
        public static event Action<int> ScoreUpdated = delegate {};
        public static event Action<int> HighscoreUpdated = delegate {};
        public static ScoreManager Instance { get; private set; }

        public int Score { get; private set; }
        public int Boxes { get; private set; }
        public int Time { get; private set; }

        public int HighScore { get; private set; }
        public bool HasNewHighScore { get; private set; }

        private const string HIGHSCORE = "HIGHSCORE";

        void Awake()
        {
            if(Instance)
            {
                DestroyImmediate(gameObject);
            }
            else
            {    
                Instance = this;
            }
        }

        void Start()
        {
            Reset();
        }
        
        public void Reset()
        {
            Score = 0;
            Boxes = 0;
            Time = 0;

            // Reloads the saved value each reset, defaulting to 0 when nothing is stored.
            HighScore = PlayerPrefs.GetInt(HIGHSCORE, 0);
            HasNewHighScore = false;
        }

        public void AddScore(int amount)
        {
            Score += amount;
            ScoreUpdated(Score);

            // Recomputed on every call: after a record, adding 0 leaves Score equal to HighScore
            // and clears the flag.
            if (Score > HighScore)
            {
                UpdateHighScore(Score);
                HasNewHighScore = true;
            }
            else
            {
                HasNewHighScore = false;
            }

            // These are triangular numbers n(n+1)/2 for n from 1 to 10; only exact matches count,
            // so jumping from 2 to 4 passes 3 without granting a box.
            if(Score == 1 || 
                Score == 3 || 
                Score == 6 ||
                Score == 10 ||
                Score == 15 ||
                Score == 21 ||
                Score == 28 ||
                Score == 36 ||
                Score == 45 ||
                Score == 55)
            {
                AddBoxes(1);
            }
        }

        public void AddBoxes(int amount)
        {
            Boxes += amount;
        }

        public void SetTime(int amount)
        {
            Time = amount;
        }

        public void UpdateHighScore(int newHighScore)
        {
            // Equal or lower values are neither saved nor announced.
            if (newHighScore > HighScore)
            {
                HighScore = newHighScore;

                PlayerPrefs.SetInt(HIGHSCORE, HighScore);
                HighscoreUpdated(HighScore);
            }
        }
    }
}
