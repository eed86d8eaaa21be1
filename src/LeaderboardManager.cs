/*
 * Builds the leaderboard at Start from 15 generated entries. A coroutine sizes the content to 100
 * units per row. It then clones the template row once per entry, with a short wait between clones,
 * fills each clone and moves it under rootAddItem. The template is hidden at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour
{
    // Danh sách bảng xếp hạng
    public RectTransform rootAddItem;
    List<LeaderboardObject> empties;
    public GameObject itemLeader;
	Coroutine coroutine;
    // Start is called before the first frame update
    void Start()
    {
        AddTest();
        if (coroutine != null)
		{
			StopCoroutine(coroutine);
			coroutine = null;
		}
		coroutine = this.StartCoroutine(AddLeaderboard());
    }

    IEnumerator AddLeaderboard(){
        if(empties!=null){
            // Fifteen entries give a content height of 1500.
            float sizeChange = empties.Count * 100;
            rootAddItem.sizeDelta = new Vector2(rootAddItem.sizeDelta.x, sizeChange);
            int count = 0;
            while (count < empties.Count)
            {
                // Each clone is filled while still under the template, and only then moved into
                // the list.
                GameObject row = Instantiate(itemLeader, itemLeader.transform);
                    row.GetComponent<LeaderboardEmpty>().initLeader(count ,empties[count]);
                    row.GetComponent<RectTransform>().SetParent(rootAddItem);
                    count++;
                    yield return new WaitForSeconds(0.001f);
            }
            // Hiding the template after all clones are made means each clone is copied from an
            // active object.
            itemLeader.SetActive(false);
        }
        yield return 0;
    }

    /// <summary>
    /// Every generated entry has rank and level equal to its position from 1 to 15, and all entries
    /// share one avatar address.
    /// </summary>
    void AddTest(){
        empties = new List<LeaderboardObject>();
        for (int i = 0; i < 15; i++)
        {
            LeaderboardObject entry = new LeaderboardObject();
            entry.position = i+1;
            entry.name = "User "+(i+1);
            entry.level = i+1;
            entry.urlAvatar = "https://cdn3.iconfinder.com/data/icons/vector-icons-6/96/256-512.png";
            empties.Add(entry);
        }
    }
}
