using UnityEngine;

/// <summary>
/// Keeps the player's currency in PlayerPrefs under "Currency".
/// </summary>
public class RewardedVideoController : MonoBehaviour
{
	public static RewardedVideoController Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void AddCurrency(int amount)
	{
		PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + amount);
		PlayerPrefs.Save();
	}
}
