/*
 * Shows a paged intro and then loads scene 1. Pages after the first wait off-screen to the right.
 * Each NextPage slides the current page out to the left and the next one in over 0.5 seconds. On
 * the last page the next button is swapped for skip, and Skip raises the loading overlay and loads
 * the scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class IntroManager : MonoBehaviour
{

    public CanvasGroup root_Intro;
    public Button btn_next;
    public Button btn_skip;
    public Image[] mPage;
    public CanvasGroup loadingScene;
    private int currentPage = 0;
    // Start is called before the first frame update
    void Start()
    {
        // Only page 0 is switched on here. The other pages are only moved to x 2200.
        mPage[currentPage].gameObject.SetActive(true);
        for (int i = 1; i < mPage.Length; i++)
        {
            if(mPage[i]!=null){
               mPage[i].rectTransform.localPosition = new Vector3(2200,0,0);
           }
        }
        btn_next.gameObject.SetActive(true);
        btn_skip.gameObject.SetActive(false);
    }

    public void NextPage(){
         btn_skip.gameObject.SetActive(false);
        currentPage +=1;
        // With four pages, the third press reaches index 3, hides next and shows skip.
        if(currentPage>= mPage.Length -1){
        btn_next.gameObject.SetActive(false);
         btn_skip.gameObject.SetActive(true);
        }
        // This guard stops further presses past the last page from indexing beyond the array.
        if(currentPage< mPage.Length){
       mPage[currentPage -1 ].rectTransform.DOAnchorPosX(-2200,0.5f);
       mPage[currentPage ].rectTransform.DOAnchorPosX(0,0.5f);
        }
    }

    public void Skip(){
        if(root_Intro.alpha<=0){
            root_Intro.alpha = 1;
        }
        btn_next.gameObject.SetActive(false);
        btn_skip.gameObject.SetActive(false);
        LoadSceneGame();
    }


        void LoadSceneGame()
    {
        loadingScene.alpha =1;
        StartCoroutine(LoadScene(1));
        
    }
    IEnumerator LoadScene(int index)
    {
        // Polls isDone once per frame until loading finishes. Nothing else happens after that.
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(index);
        bool isLoading = true;
        while (isLoading)
        {
            if (asyncOperation.isDone)
            {
                isLoading = false;
            }
            yield return 0;
        }
    }
}
