/**
 * NOTE: This file was automatically generated with the tool. DO NOT MODIFY MANUALLY.
 */
public static class GPGSIds {

	/*
	 * Achievements
	 */
	public const string achievement_offroad_niva_4x4_simulator = "YOUR_ACHIEVEMENT_ID";
}
