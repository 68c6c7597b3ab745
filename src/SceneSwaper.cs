/*
 * Loads the scene that follows the active one in build order and wraps to scene 0 after the last;
 * the active index is read once, in Awake.
 */
using UnityEngine;

public class SceneSwaper : MonoBehaviour
{
	private int curScene;
	
	void Awake()
	{
		curScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
	}
	
	public void NextScene()
	{
		if(curScene + 1 <= UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - 1)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(curScene+1);
		}
		else
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}
	}
}
