/*
 * Keeps a reusable set of FloatingText copies under this object and uses them to show text. Start
 * builds sizePool hidden copies. SpawnFloatText takes the first copy whose isShow is false, or
 * creates and adds a new one when none is free, then sets its text, color and font size and calls
 * show.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloatTextManager : MonoBehaviour
{
    private List<FloatingText> txtPool = new List<FloatingText>();
    public FloatingText floatText;
    public int sizePool = 10;

    void Start()
    {
        for (int i = 0; i< sizePool; i++)
        {
            FloatingText tempItem = Instantiate(floatText);
            tempItem._currentText.text = "";
            tempItem.isShow = false;
            tempItem.transform.SetParent(transform);
            txtPool.Add(tempItem);
        }
    }

    public FloatingText GetPooledObject()
    {
        for (int i = 0; i < txtPool.Count ; i++)
        {
            if (!txtPool[i].isShow)
            {
                return txtPool[i];
            }
        }

        FloatingText item = Instantiate(floatText);
        item._currentText.text = "";
        item.transform.SetParent(transform);
        txtPool.Add(item);
        return item;
    }

    public FloatingText SpawnFloatText(Vector3 position, Color color, int size, string text)
    {
        // Only the z of the passed position is kept. x is replaced by a random offset from -1.5 to
        // 1.5 and y by 0.15, both in this object's local space because the copies are its
        // children.
        position.x = Random.Range(-1.5f, 1.5f);
        position.y = 0.15f;
        FloatingText item = GetPooledObject();
        
        if (item != null)
        {
            item.transform.localPosition = position;
            item.transform.localRotation = Quaternion.identity;
            item.gameObject.SetActive(true);
            item._currentText.text = text;
            item._currentText.color = color;
            item._currentText.fontSize = size;
            item.show();
        }

        return item;
    }
}
