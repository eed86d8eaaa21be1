/*
 * Shows a TextMeshPro label that rises 2.5 units over floatingSpeed seconds while Update fades its
 * alpha at fadeSpeed per second. When the rise ends, the text is cleared and fading stops.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    public Transform _currentTransform;
    public TextMeshPro _currentText;
    public float floatingSpeed = 1.5f;
    public float fadeSpeed = 1f;
    public bool isShow = false;

    public void show()
    {
        isShow = true;
        Color color = _currentText.color;
        color.a = 1;
        _currentText.color = color;
        float _posY = _currentTransform.localPosition.y;
        // The target is relative to the current local y, so each call rises 2.5 units from
        // wherever the label is at that moment.
        _currentTransform.DOLocalMoveY(_posY + 2.5f, floatingSpeed).SetEase(Ease.OutSine).OnComplete(() =>
        {
            isShow = false;
            _currentText.text = "";
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (isShow == true)
        {
            FadeOut();
        }
    }

    void FadeOut()
    {
        Color color = _currentText.color;
        // With fadeSpeed 1, alpha reaches 0 after one second, before the default 1.5-second rise
        // ends. The clamp then holds alpha at 0.
        color.a -= (fadeSpeed * Time.deltaTime);
        color.a = Mathf.Clamp(color.a, 0F, 1F);
        _currentText.color = color;
    }
}
