/*
 * Plays open and close tweens for a popup. Each time the popup is enabled, typer picks the
 * animation: BACKGROUND scales child up from zero, MOVE_BG slides child up from 1000 units below,
 * and NO_BACKGROUND scales the popup's own root from zero. CloseDialog runs the matching reverse
 * tween over 0.3 seconds. It deactivates the object only when that tween completes, so the popup
 * stays active while it closes.
 */
using DG.Tweening;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Target scale for child when opening in BACKGROUND mode; NO_BACKGROUND always scales the root
    /// to 1.
    /// </summary>
    [SerializeField]
    public float scale = 1;
    public PopupManager.TYPER_DIALOG typer;
    public GameObject child;
    private void OnEnable()
    {
        if (typer == PopupManager.TYPER_DIALOG.BACKGROUND)
        {
            child.transform.localScale = Vector3.zero;
            child.transform.DOScale(scale, 0.3f);
        }
        else if (typer == PopupManager.TYPER_DIALOG.MOVE_BG)
        {
            // The start is set as an anchored position, and the tween then moves the local y to 0.
            child.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1000);
            child.GetComponent<RectTransform>().DOLocalMoveY(0, 0.3f);
        }
        else if (typer == PopupManager.TYPER_DIALOG.NO_BACKGROUND)
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(1, 0.3f);
        }
        else if (typer == PopupManager.TYPER_DIALOG.MOVE_NO_BG)
        {
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// MOVE_NO_BG has no opening animation (an open only restores the root's scale) and closes by
    /// scaling the root, like NO_BACKGROUND.
    /// </summary>
    public enum TYPER_DIALOG
    {
        BACKGROUND,
        NO_BACKGROUND,
        MOVE_NO_BG,
        MOVE_BG
    }

    public void CloseDialog()
    {
        if (typer == TYPER_DIALOG.BACKGROUND)
        {
            // With no child assigned, closing in BACKGROUND mode does nothing and the popup stays
            // active.
            if (child != null)
                child.transform.DOScale(0f, 0.3f).OnComplete(delegate ()
                {
                    gameObject.SetActive(false);
                });
        }
        else if (typer == TYPER_DIALOG.MOVE_BG)
        {
            child.GetComponent<RectTransform>().DOLocalMoveY(-1000f, 0.3f).OnComplete(delegate ()
            {
                gameObject.SetActive(false);
            });
        }
        else
        {
            transform.DOScale(0f, 0.3f).OnComplete(delegate ()
            {
                gameObject.SetActive(false);
            });
        }
    }
}
