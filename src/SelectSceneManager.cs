/*
 * Mode-select buttons: classic and adventure load their scenes at once, while back reports a menu
 * action and loads MenuScene after the click.
 */
using SolteVio;
using Rooster;
using UnityEngine.SceneManagement;

public class SelectSceneManager : SingletonGame<SelectSceneManager> {

	public void OnClickClassic ()
	{
		SceneManager.LoadScene ("MapScene");
	}

	public void OnClickAdventure ()
	{
		SceneManager.LoadScene ("AdventureScene");
	}

	public void OnClickBack ()
	{
		AmberAdsManager.Instance.Action ("menu");
		SoundManager.Instance.PlaySound ("click", 0.1f, delegate {
			SceneManager.LoadScene ("MenuScene");
		});
	}
}
