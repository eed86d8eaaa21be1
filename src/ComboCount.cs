/*
 * Counts combo hits and shows them as "x" plus the count with a short DOTween scale pop. HideCombo
 * clears the text and resets the count to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ComboCount : MonoBehaviour
{
    public int Count { get; set; }

    [SerializeField]
    private Text _comboText = null;

    public void ShowCombo()
    {
        Count++;
        _comboText.transform.localScale = Vector3.one;
        _comboText.color = new Color(_comboText.color.r, _comboText.color.g, _comboText.color.b, 1);
        // The text tween starts the scale pop, which snaps back to scale 1 when done. For example,
        // the third call shows x3.
        _comboText.DOText("x" + Count, 0.05f).OnStart(()=>
            {
                _comboText.transform.DOScale(1.25f, 0.075f).OnComplete(() =>
                {
                    _comboText.transform.localScale = Vector3.one;
                });
            }
                
            );
    }

    public void HideCombo()
    {
        _comboText.text = "";
        Count = 0;
    }
}
