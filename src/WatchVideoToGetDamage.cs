/*
 * Runs two countdowns on a panel and hides it when either one ends. Enabling sets IsActivated,
 * which drains videoImage's fill from 1 over TimerFromStart seconds. IsCounter, a public flag
 * cleared in Start, runs a separate Timer countdown. A click hides the panel at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoToGetDamage : MonoBehaviour
{
    [SerializeField]
    private Image videoImage;
    public float Timer;
    private float _timer;
    public bool IsCounter;
    public bool IsActivated;
    public float TimerFromStart;
    private float _timerFromStart;
    // Start is called before the first frame update
    void Start()
    {
        if(videoImage == null)
        {
            videoImage = GetComponent<Image>();
        }

        _timer = Timer;
        IsCounter = false;
        _timerFromStart = TimerFromStart;
    }

    private void OnEnable()
    {
        IsActivated = true;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (IsCounter)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            _timer -= Time.deltaTime;
            if(_timer <= 0)
            {
                Reset();
                gameObject.SetActive(false); // đóng panel
            }
        }

        if (IsActivated)
        {
            _timerFromStart -= Time.deltaTime;
            // Example: TimerFromStart 5 with 2 seconds elapsed gives a fill of 0.6.
            videoImage.fillAmount = _timerFromStart / TimerFromStart;
            if (_timerFromStart <= 0)
            {
                Reset();
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears IsActivated, and only the next OnEnable sets it again, so each showing of the panel
    /// starts the countdown from full.
    /// </summary>
    public void Reset()
    {
        _timer = Timer;
        _timerFromStart = TimerFromStart;
        videoImage.fillAmount = 1;
        IsCounter = false;
        IsActivated = false;
    }

    public void OnClick()
    {
        Reset();
        gameObject.SetActive(false);
    }
}
