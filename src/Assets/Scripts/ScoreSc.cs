/*
 * Keeps the score: GlobalScore and MaxScore are loaded from PlayerPrefs, and SessionScore counts
 * the current run. Update redraws the score text and its shadow only when SessionScore changes.
 * UpdateScore writes the totals to PlayerPrefs, and SaveScore flushes them and clears the run.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreSc : MonoBehaviour
{
    public int GlobalScore;
    public int SessionScore;
    public int MaxScore;
    public int subScore;
    /// <summary>
    /// Starting at -1 differs from any session score of 0 or more, so the first Update draws the
    /// text.
    /// </summary>
    private int LastScore = -1;
    private TextMesh ScoreDisplay;
    private TextMesh ScoreDisplayS;
    public virtual void Start()
    {
        this.GlobalScore = PlayerPrefs.GetInt("Score");
        this.MaxScore = PlayerPrefs.GetInt("MaxScore");
        this.ScoreDisplay = base.transform.FindChild("ScoreDisp").GetComponent<TextMesh>();
        this.ScoreDisplayS = base.transform.FindChild("ScoreDispShadow").GetComponent<TextMesh>();
    }
    public virtual void SaveScore()
    {
        PlayerPrefs.Save();
        this.SessionScore = 0;
        this.LastScore = -1;
    }
    public virtual void UpdateScore()
    {
        // Example: GlobalScore 100 and SessionScore 3 store 103, which is then read back into
        // GlobalScore.
        PlayerPrefs.SetInt("Score", (this.GlobalScore + this.SessionScore));
        if (PlayerPrefs.GetInt("MaxScore") < this.SessionScore)
        {
            PlayerPrefs.SetInt("MaxScore", this.SessionScore);
        }
        this.GlobalScore = PlayerPrefs.GetInt("Score");
        this.MaxScore = PlayerPrefs.GetInt("MaxScore");
        // subScore keeps this run's score after SaveScore zeroes SessionScore.
        this.subScore = this.SessionScore;
    }
    public virtual void Update()
    {
        if (this.LastScore != this.SessionScore)
        {
            this.LastScore = this.SessionScore;
            this.ScoreDisplay.text = this.LastScore.ToString();
            this.ScoreDisplayS.text = this.LastScore.ToString();
        }
    }
}
