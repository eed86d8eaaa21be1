/*
 * Draws a health bar by scaling focusBackground on x by the ratio of value to maxValue.
 * RegisterNPC sets both to the starting health and TakeDamage lowers value. Both then clamp value
 * and rescale the bar.
 */
using UnityEngine;
public class SliderEnemy : MonoBehaviour 
{


    public float maxValue { get; set; }

	public float value { get; set; }

	private float maxValueScale = 0.98f;

    public Transform focusBackground;

    /// <summary>
    /// Sets the x scale to 1, which is wider than the 0.98 that setProgress allows.
    /// </summary>
    public void Init()
    {
        focusBackground.localScale = new Vector3(1, focusBackground.localScale.y, focusBackground.localScale.z);
    }

    void setValue()
    {
        if (value < 0)
            value = 0;
        else if (value > maxValue)
            value = maxValue;

        // value has already been clamped to 0..maxValue. Example: maxValue 200 and value 50 give a
        // scale of 0.25.
        var scale = value / maxValue;
        setProgress(scale);
    }
    void setProgress(float scale)
    {
        // The scale is capped at 0.98, so full health draws 0.98 wide. When maxValue is 0, value
        // is clamped to 0 and 0/0 gives NaN, which also becomes 0.98.
        if (scale < 0)
            scale = 0;
        else if (scale > maxValueScale)
            scale = maxValueScale;

        if (float.IsNaN(scale))
            scale = maxValueScale;
            
        focusBackground.localScale = new Vector3(scale, focusBackground.localScale.y, focusBackground.localScale.z);
    }


    public void TakeDamage(float damage)
    {
       value -= damage;
       if (GameSystem.gs.State == GameSystem.GameState.OnStarted)
       {
       }

       setValue();
    }

    public void RegisterNPC(float health)
    {
        value = maxValue = health;
        setValue();
    }

}
