/*
 * Pages through sale offers one page at a time with next and previous buttons. OnEnable shows only
 * the page at indexSelected and marks each page as bought or not through UtilsGame.isSaleManager.
 * It also sets which arrow is visible and starts two endless fade loops on the arrow canvas
 * groups; OnDisable kills both loops. indexSelected survives disabling, so reopening shows the
 * last page viewed.
 */
using DG.Tweening;
using UnityEngine;

public class SaleManager : MonoBehaviour
{
    [SerializeField]
    public CanvasGroup btn_next, btn_preview;
    public SaleEmpty[] pagerView;
    /// <summary>
    /// Index of the visible page in pagerView; it is not reset when the object is disabled.
    /// </summary>
    private int indexSelected=0;
    private Sequence mySequenceA, mySequenceP;
    private void OnEnable()
    {
        for (int i = 0; i < pagerView.Length; i++)
        {
            pagerView[i].gameObject.SetActive(false);
            if (i == indexSelected)
            {
                pagerView[indexSelected].gameObject.SetActive(true);
            }
            Debug.Log("OK : " + pagerView[i].saleObject.keyInapp);
            Debug.Log("OK : " + UtilsGame.isSaleManager(pagerView[i].saleObject.keyInapp));
            // A true result means the sale was already bought, so that page hides its buy button
            // and old price.
            if (UtilsGame.isSaleManager(pagerView[i].saleObject.keyInapp))
            {
                pagerView[i].BoughtSale(false);
            }
            else
            {
                pagerView[i].BoughtSale(true);
            }
        }

        // At index 0 only the next arrow shows; at any other index only the previous arrow shows.
        if (indexSelected<=0)
        {
            btn_next.gameObject.SetActive(true);
            btn_preview.gameObject.SetActive(false);
        }
        else
        {
            btn_next.gameObject.SetActive(false);
            btn_preview.gameObject.SetActive(true);
        }
        // These looping sequences are created on every enable and killed on disable, so repeated
        // opens do not stack tweens on the same buttons.
        mySequenceA = DOTween.Sequence();
        // Each loop fades an arrow to transparent over 0.6 seconds and back over 0.6 seconds;
        // SetLoops(-1) repeats it without end.
        mySequenceA.Append(btn_next.DOFade(0, 0.6f));
        mySequenceA.SetDelay(0.3f);
        mySequenceA.Append(btn_next.DOFade(1,0.6f));
        mySequenceA.SetDelay(0.5f);
        mySequenceA.SetLoops(-1);
        mySequenceA.Play();
        mySequenceP = DOTween.Sequence();
        mySequenceP.Append(btn_preview.DOFade(0, 0.6f));
        mySequenceP.SetDelay(0.3f);
        mySequenceP.Append(btn_preview.DOFade(1, 0.6f));
        mySequenceP.SetDelay(0.5f);
        mySequenceP.SetLoops(-1);
        mySequenceP.Play();
    }

    private void OnDisable()
    {
        mySequenceA.Kill();
        mySequenceP.Kill();
    }

    /// <summary>
    /// Advances one page and hides all the others. When it reaches the last page, next hides and
    /// previous shows; a call made on the last page does nothing.
    /// </summary>
    public void NextPager()
    {
        if (indexSelected<pagerView.Length-1)
        {
            indexSelected++;
            pagerView[indexSelected].gameObject.SetActive(true);
            for (int i = 0; i < pagerView.Length; i++)
            {
                if (i!=indexSelected)
                {
                    pagerView[i].gameObject.SetActive(false);
                }
            }

            if (indexSelected>=pagerView.Length-1)
            {
                btn_next.gameObject.SetActive(false);
                btn_preview.gameObject.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Steps back one page and hides the others. When it reaches page 0, next shows and previous
    /// hides; a call made at page 0 does nothing.
    /// </summary>
    public void PreviewPager()
    {
        if (indexSelected>0)
        {
            indexSelected--;
            for (int i = 0; i < pagerView.Length; i++)
            {
                pagerView[i].gameObject.SetActive(false);
                if (i == indexSelected)
                {
                    pagerView[indexSelected].gameObject.SetActive(true);
                }
            }

            if (indexSelected <=0)
            {
                btn_next.gameObject.SetActive(true);
                btn_preview.gameObject.SetActive(false);
            }
        }
    }
}
