/*
 * Hides its object timerEnd seconds after each enable; re-enabling restarts the wait by first
 * stopping the earlier coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SM_Timer : MonoBehaviour
{
    public float timerEnd;
    private Coroutine coroutine;

	private void OnEnable()
	{
        if (coroutine != null) StopCoroutine(coroutine);
        coroutine = StartCoroutine(HideAfterWait());
    }

    IEnumerator HideAfterWait()
    {
        yield return new WaitForSeconds(timerEnd);
        gameObject.SetActive(false);
    }
}
