/*
 * Game modes TrainGame switches on; None matches none of its branches.
 */
using UnityEngine;

public enum GameType
{
	None,
	CollectedItem,
	LimitedFuel,
	Checkpoints
}
