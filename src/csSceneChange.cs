/*
 * Shows a button labelled for the current control mode; pressing it loads the other mode's scene.
 * The Mouse flag overrides the label if both flags are set.
 */
using UnityEngine;

public class csSceneChange : MonoBehaviour
{
	public static string st = "KeyBoard Type";

	public bool Mouse;
	public bool KeyBoard = true;

    void Start()
	{
		if (KeyBoard)
		{
			st = "Change Mouse Type";
		}

		if (Mouse)
		{
			st = "Change KeyBoard Type";
		}
	}

	void OnGUI ()
	{
		if (GUI.Button (new Rect (0, 250, 200, 35), st)) 
		{
			if (KeyBoard)
			{
				Application.LoadLevel("MouseControl");
			}

			if (Mouse)
			{
				Application.LoadLevel("KeyBoardControl");
			}
		}
	}
}
