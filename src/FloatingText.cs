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
        Color tmpColorAL = _currentText.color;
        tmpColorAL.a = 1;
        _currentText.color = tmpColorAL;
        float _posY = _currentTransform.localPosition.y;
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
        Color tmpColorAL = _currentText.color;
        tmpColorAL.a -= (fadeSpeed * Time.deltaTime);
        tmpColorAL.a = Mathf.Clamp(tmpColorAL.a, 0F, 1F);
        _currentText.color = tmpColorAL;
    }
}
