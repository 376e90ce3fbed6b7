/*
 * Toggles a fan of items from the Button on the same object. Items start at zero scale; each click
 * either moves every item to the local position of its matching marker in _trans and scales it up,
 * or pulls them back to local zero and shrinks them. An optional mini-game element slides to x
 * -460 while shown and back to its starting x when hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMoreMgr : MonoBehaviour
{
    [SerializeField]
    private Transform[] _trans;
    [SerializeField]
    private Transform[] _Items;
    [SerializeField]
    private GameObject _goMiniGame;

    private Button _btn;
    private bool _isShow = false;
    private float _miniGamePosX;

    private void Start()
    {
        if (_goMiniGame != null)
        {
            // Starting x kept so hiding can return the element there.
            _miniGamePosX = _goMiniGame.GetComponent<RectTransform>().anchoredPosition.x;
        }
        _btn = GetComponent<Button>();
        for (int i = 0; i < _Items.Length; i++)
        {
            _Items[i].localScale = Vector3.zero;
        }
        _btn.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            // The flag flips before the tweens, so every click alternates show and hide.
            _isShow = !_isShow;
            if (_isShow)
            {
                for (int i = 0; i < _Items.Length; i++)
                {
                    // _trans needs at least as many entries as _Items, since item i goes to
                    // _trans[i].
                    _Items[i].DOLocalMove(_trans[i].localPosition, 0.2f);
                    _Items[i].DOScale(Vector3.one, 0.5f);
                }
            }
            else
            {
                for (int i = 0; i < _Items.Length; i++)
                {
                    // Items move back in 0.2 s but shrink over 0.3 s, so they reach the centre
                    // before vanishing.
                    _Items[i].DOLocalMove(Vector3.zero, 0.2f);
                    _Items[i].DOScale(Vector3.zero, 0.3f);
                }
            }

            if (_goMiniGame != null)
            {
                if (_isShow)
                {
                    _goMiniGame.GetComponent<RectTransform>().DOAnchorPosX(-460, 0.2f);
                }
                else
                {
                    _goMiniGame.GetComponent<RectTransform>().DOAnchorPosX(_miniGamePosX, 0.2f);
                }
            }
        });
    }
}
