namespace WizardBrick.Util
{
	/// <summary>
	/// Loads the game's scenes through the engine.
	/// </summary>
	public class SceneManager : MonoBehaviourSingleton<SceneManager>
	{
		public void LoadSceneAsync(string sceneName)
		{
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
		}
	}
}
