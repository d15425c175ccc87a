using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene a Scenes value names and tells whether that load is still under way.
/// </summary>
public class SceneLoader
{
	public enum TransitionMethod
	{
		Default
	}

	static SceneLoader instance;

	public static SceneLoader Instance
	{
		get
		{
			if (instance == null)
				instance = new SceneLoader();
			return instance;
		}
	}

	AsyncOperation loading;

	public void SwitchToScene(Scenes scene, TransitionMethod method)
	{
		loading = SceneManager.LoadSceneAsync(scene.ToString());
	}

	public bool IsLoadingLevel()
	{
		return loading != null && !loading.isDone;
	}
}
