using UnityEngine;

/// <summary>
/// Writes the run's HUD labels, which TrainGame updates every frame.
/// </summary>
public class GameUIController : MonoBehaviour
{
	public static GameUIController Instance;

	public UILabel distanceLabel, speedometerLabel, gearLabel;

	private void Awake()
	{
		Instance = this;
	}

	public void UpdateDistanceLabel(int metres)
	{
		distanceLabel.text = metres + " m";
	}

	/// <summary>
	/// The speed comes in metres a second and shows in km/h.
	/// </summary>
	public void UpdateSpeedometer(float speed)
	{
		speedometerLabel.text = Mathf.Abs(speed * 3.6f).ToString("0") + " km/h";
	}

	/// <summary>
	/// Shows R when moving backwards and N in gear 0.
	/// </summary>
	public void UpdateGearLabel(int gear, float speed)
	{
		gearLabel.text = speed < 0 ? "R" : gear == 0 ? "N" : gear.ToString();
	}
}
