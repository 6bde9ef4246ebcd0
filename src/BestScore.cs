using UnityEngine;

/// <summary>
/// Shows the current score and keeps the best one, which is stored under "BestScore".
/// </summary>
public class BestScore : MonoBehaviour
{
	public static BestScore Instance;

	public UILabel currentScoreLabel, bestScoreLabel;

	private int currentScore;
	private int bestScore;

	private void Awake()
	{
		Instance = this;
		bestScore = PlayerPrefs.GetInt("BestScore");
		bestScoreLabel.text = bestScore.ToString();
	}

	/// <summary>
	/// The best is kept here, so a reset to 0 before SaveRecords does not lose it. Every caller
	/// passes ScoreType.BestScore as the type.
	/// </summary>
	public void UpdateCurrentScore(int score, ScoreType type)
	{
		currentScore = score;

		if (currentScore > bestScore)
		{
			bestScore = currentScore;
		}

		currentScoreLabel.text = currentScore.ToString();
		bestScoreLabel.text = bestScore.ToString();
	}

	public void SaveRecords()
	{
		PlayerPrefs.SetInt("BestScore", bestScore);
		PlayerPrefs.Save();
	}
}
