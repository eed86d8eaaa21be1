/*
 * Sets this object's RectTransform height to the sum of its direct children's heights plus one
 * Spacing, and recomputes it each time the object is enabled.
 */
using UnityEngine;

public class VerticalLayoutController : MonoBehaviour
{
    public float Spacing;
    private void OnEnable()
    {
        HeightCalculate();
    }
    public void HeightCalculate()
    {
        float Height = 0;
        foreach (Transform Child in transform)
        {
            Height += Child.GetComponent<RectTransform>().sizeDelta.y;
        }
        // Spacing is added once, not per gap: children of height 100 and 50 with Spacing 10 give a
        // height of 160.
        Height += Spacing;
        Vector2 SizeDelta = GetComponent<RectTransform>().sizeDelta;
        SizeDelta.y = Height;
        GetComponent<RectTransform>().sizeDelta = SizeDelta;
    }
}
