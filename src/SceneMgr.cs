/*
 * Stores the target scene name, then switches to the SceneLoading scene, which reads SceneName to
 * load it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : SingletonNormal<SceneMgr>
{
	public string SceneName;

	public void LoadNextScene(string sceneName)
	{
		SceneName = sceneName;

		SceneManager.LoadScene("SceneLoading");

		SingletonMono<WaitToDoSomething>.Instance.StopAllCoroutines();

		Time.fixedDeltaTime = 0.02f;
	}
}
