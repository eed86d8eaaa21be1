/*
 * Runs a timed loading bar, then either shows a first-run page or loads scene 1. Once per second
 * it adds a random step to count and shows it on the slider. When count reaches 99, it checks
 * UtilsGame.isInstall(): if that is false it shows rootPage and hides the logo, otherwise it
 * starts an asynchronous load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LoadSceneManager : MonoBehaviour
{
    public CanvasGroup rootPage;
    public Slider rootLoading;
    public CanvasGroup txtLoading;
    public GameObject Logo;
    int count = 0;
    Coroutine coroLoading;
    void Start()
    {
        rootLoading.maxValue = 100;
        rootLoading.value = 0;
        count = 0;
        if (coroLoading != null)
        {
            StopCoroutine(coroLoading);
            coroLoading = null;
        }
        coroLoading = this.StartCoroutine(Loading());
       
    }

    IEnumerator Loading()
    {
        while (count < 100)
        {
            // The integer Random.Range excludes its upper bound, so each step is 5 to 29. For
            // example, steps of 20, 25, 25, 25 and 25 reach 120 on the fifth second.
            count += UnityEngine.Random.Range(5, 30);
            rootLoading.value = count;
            if (count >= 99)
            {
                // Setting count to 1000 ends the loop after the final one-second wait, so this
                // branch runs only once.
                count = 1000;
                if(!UtilsGame.isInstall()){
                    rootPage.alpha = 1f;
                    rootPage.blocksRaycasts = true;
                    Logo.SetActive(false);
                }else{
                   LoadSceneGame();
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
    void LoadSceneGame()
    {
        StartCoroutine(LoadScene(1));
        
    }
    IEnumerator LoadScene(int index)
    {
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
