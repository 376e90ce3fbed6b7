/*
 * Shows a looping "Jump" animation while the scene named in SceneMgr loads asynchronously, holding
 * activation back until a counter reaches 100. Start launches the coroutine that creates the load
 * operation, and Update polls that operation each frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DragonBones;

public class SceneLoadingCtrl : MonoBehaviour
{
	[SerializeField]
	private UnityArmatureComponent _bone;

	private AsyncOperation _async;

	private int _curProgress = 0;

	private void Start()
	{
		StartCoroutine(LoadingScene());

		_bone.gameObject.SetActive(true);
	}

	private IEnumerator LoadingScene()
	{
		transform.SetAsLastSibling();

		var sceneName = SingletonNormal<SceneMgr>.Instance.SceneName;
		if (string.IsNullOrEmpty(sceneName)) yield break;

		_async = SceneManager.LoadSceneAsync(sceneName);
		_async.allowSceneActivation = false;

		_bone.animation.Play("Jump");

		yield return _async;
	}

	private void Update()
	{
		if (_async == null) return;

		var targetProgress = 0;
		if (_async.progress < 0.9f)
		{
			targetProgress = (int)(_async.progress * 100);
		}
		else
		{
			targetProgress = 100;
			// While activation is held, Unity stops progress at 0.9, so this counter then climbs
			// one per frame, about 100 frames, before the scene is allowed to activate.
			if (_curProgress < targetProgress)
			{
				++_curProgress;
			}
			else
			{
				_async.allowSceneActivation = true;
				_bone.gameObject.SetActive(false);
			}
		}
	}
}
