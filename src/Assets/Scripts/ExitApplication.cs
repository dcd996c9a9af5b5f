/*
 * Quits the application through Application.Quit, which the editor ignores.
 */
using UnityEngine;

public class ExitApplication : MonoBehaviour {

	public void Exit()
	{
		Application.Quit();
	}
}
