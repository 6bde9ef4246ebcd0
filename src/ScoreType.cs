/*
 * Score kinds passed to BestScore updates, numbered 0 to 2.
 */
using UnityEngine;

public enum ScoreType
{
	BestScore = 0, 
	BestTime = 1,
	TotalScore = 2
}
