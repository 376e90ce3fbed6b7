/*
 * Runs a slide-in settings panel. Start lines up the BGM, effect and voice toggles with
 * AudioManager's mute state. Show and Close slide a given panel with DOTween and switch the shared
 * mask on or off. The toggle handlers copy toggle state to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 展开 UI 的脚本
/// </summary>
public class SpreadUI : MonoBehaviour
{
	public Toggle        togBGM;
	public Toggle        togEffect;
	public Toggle 		 togVoice;
	[SerializeField] GameObject _goMask;

    // Use this for initialization
    void Start()
    {
       InitTog();
    }

	/// <summary>
	/// For each channel, when the toggle's isOn equals the manager's mute flag, the manager's
	/// matching OnClick method is called and the toggle is forced on.
	/// </summary>
	private void InitTog()                         
	{
		if (togBGM.isOn == Singleton<AudioManager>.Instance.IsMuteBGM()) 
		{
			Singleton<AudioManager>.Instance.OnClickBGM ();
			togBGM.isOn = true;
		}
		if (togEffect.isOn == Singleton<AudioManager>.Instance.IsMuteEffect())
		{
			Singleton<AudioManager>.Instance.OnClickEffect ();
			togEffect.isOn = true;
		}
		if (togVoice.isOn == Singleton<AudioManager>.Instance.IsMuteVoice ()) 
		{
			Singleton<AudioManager>.Instance.OnClickVoice ();
			togVoice.isOn = true;
		}
	}

    // Update is called once per frame
    void Update()
    {
       
    }

	public void Show(GameObject obj)
	{                        
		Singleton<AudioManager>.Instance.PlayEffect ("按钮");
		obj.SetActive (true);
		// The object is activated before the tween starts. The panel then eases to local y 0 over
		// 0.5 s.
		obj.GetComponent<RectTransform>().DOLocalMoveY(0, 0.5f).SetEase(Ease.OutBack);
		_goMask.SetActive (true);
	}

	public void Close(GameObject obj)
	{
		Singleton<AudioManager>.Instance.PlayEffect ("按钮");
		obj.GetComponent<RectTransform>().DOLocalMoveY(1300, 0.5f);

		// The 0.5 s wait matches the slide-out tween, so the panel and mask hide only after it
		// reaches y 1300.
		SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo (0.5f, () => 
		{
			obj.SetActive(false);
			_goMask.SetActive(false);
		});
	}

	public void OnClickBGM()                              //播放 BGM 的开关
	{
		SoundManager.instance.BGMEnable = togBGM.isOn;
		Singleton<AudioManager>.Instance.PlayEffect ("按钮");
	}
	public void OnClickEffect()                            //播放 音效 的开关
	{
		SoundManager.instance.EffectEnable = togEffect.isOn;
		Singleton<AudioManager>.Instance.PlayEffect ("按钮");
	}
	public void OnClickVoice()                           
	{
		Singleton<AudioManager>.Instance.PlayEffect ("按钮");
	}
}
