using UnityEngine;

public enum TypeOfLock
{
	/// <summary>
	/// Simple is 0, so unset fields read as Simple.
	/// </summary>
	Simple,
	Shop
}
