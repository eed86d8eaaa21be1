/*
 * Plays the win screen's star reveal: ShowStar reads LevelStar from the spawn system, hides all
 * three star icons, and then animates them in one after another. Each reveal plays a sound, fades
 * the icon in and pops it to 1.25 scale before settling, and the next star starts only from the
 * previous one's completion callback. Whichever star ends the chain calls UpdateWinnerText once.
 */
using DG.Tweening;
using UnityEngine;

public class StarController : MonoBehaviour
{
    public CanvasGroup Star_01;
    public CanvasGroup Star_02;
    public CanvasGroup Star_03;
    /// <summary>
    /// Number of stars to reveal; the first star is always shown, even when this is 0 or less.
    /// </summary>
    public int star = 3;

    public void ResetScaleAllStar()
    {
        // Zero scale and zero alpha give every tween below the same starting point.
        Star_01.transform.localScale = Vector3.zero;
        Star_02.transform.localScale = Vector3.zero;
        Star_03.transform.localScale = Vector3.zero;

        Star_01.alpha = 0;
        Star_02.alpha = 0;
        Star_03.alpha = 0;
    }

    public void ScaleInStar()
    {
        // Pop and settle times are 0.15 s and 0.25 s for star 1, 0.15 s and 0.05 s for star 2, and
        // 0.15 s and 0.15 s for star 3, so three stars take 0.9 s before the winner text updates.
        Star_01.transform.DOScale(Vector3.one * 1.25f, 0.15f)
            .OnStart(() =>
            {
                AudioManager.instance.StarSoundPlay();
                FadeInStar(Star_01);
            })
            .OnComplete(() =>
            {
                Star_01.transform.DOScale(Vector3.one, 0.25f).OnComplete(() =>
                {
                    if (star > 1)
                    {
                        Star_02.transform.DOScale(Vector3.one * 1.25f, 0.15f).OnStart(() =>
                        {
                            AudioManager.instance.StarSoundPlay();
                            FadeInStar(Star_02);
                        }).OnComplete(() =>
                        {
                            Star_02.transform.DOScale(Vector3.one, 0.05f).OnComplete(() =>
                            {
                                if (star > 2)
                                {
                                    Star_03.transform.DOScale(Vector3.one * 1.25f, 0.15f).OnStart(() =>
                                    {
                                        AudioManager.instance.StarSoundPlay();
                                        FadeInStar(Star_03);
                                    }).OnComplete(() =>
                                    {
                                        Star_03.transform.DOScale(Vector3.one, 0.15f).OnComplete(() =>
                                        {
                                            GameSystem.gs.UISystem.UpdateWinnerText();
                                        }).SetEase(Ease.InBounce);
                                    }).SetEase(Ease.InBounce);
                                }
                                else
                                {
                                    GameSystem.gs.UISystem.UpdateWinnerText();
                                }
                            }).SetEase(Ease.InBounce);
                        }).SetEase(Ease.InBounce);
                    }
                    else
                    {
                        GameSystem.gs.UISystem.UpdateWinnerText();
                    }
                }).SetEase(Ease.InBounce);
            }).SetEase(Ease.InBounce);
    }

    public void FadeInStar(CanvasGroup star)
    {
        // The 0.25 s fade runs alongside the 0.15 s pop, so it finishes during the settle.
        star.DOFade(1, 0.25f);
    }

    public void ShowStar()
    {
        // Order matters: star is read and the icons are reset before the chain starts from zero
        // scale.
        star = GameSystem.gs.SpawnSystem.LevelStar;
        ResetScaleAllStar();
        ScaleInStar();
    }
}
