/*
 * Shows a timed message on a UI Text whose parent Image acts as a bubble. Awake makes both fully
 * transparent. ShowNotification sets the text and an end time four seconds ahead. Update then
 * fades both alphas toward 1 before that time and toward 0 after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour
{
    private Text cachedText;
    private float currentTimeEnd;
    private float notificationTime = 4;
    private float fadeSpeed = 4;
    private Image notificationGlobe;
    private Text notificationText;


    private void Awake()
    {
        cachedText = GetComponent<Text>();
        notificationGlobe = transform.parent.GetComponent<Image>();
        notificationText = GetComponent<Text>();

        // Make it transparent at first
        Color newGlobeColor = notificationGlobe.color;
        Color newTextColor = notificationText.color;

        newGlobeColor.a = 0;
        newTextColor.a = 0;

        notificationGlobe.color = newGlobeColor;
        notificationText.color = newTextColor;
    }

    private void Update()
    {
        Color newGlobeColor = notificationGlobe.color;
        Color newTextColor = notificationText.color;

        if (Time.time > currentTimeEnd) // Fade-out
        {
            // MoveTowards changes alpha by at most fadeSpeed per second, so a full fade between 0
            // and 1 takes a quarter second. A new ShowNotification during a fade-out reverses it
            // from the current alpha.
            newGlobeColor.a = Mathf.MoveTowards(newGlobeColor.a, 0, Time.deltaTime * fadeSpeed);
            newTextColor.a = Mathf.MoveTowards(newTextColor.a, 0, Time.deltaTime * fadeSpeed);
        }
        else // Fade-in
        {
            newGlobeColor.a = Mathf.MoveTowards(newGlobeColor.a, 1, Time.deltaTime * fadeSpeed);
            newTextColor.a = Mathf.MoveTowards(newTextColor.a, 1, Time.deltaTime * fadeSpeed);
        }

        notificationGlobe.color = newGlobeColor;
        notificationText.color = newTextColor;
    }

    public void ShowNotification(string text)
    {
        cachedText.text = text;
        currentTimeEnd = Time.time + notificationTime;
    }

    private void SetOpacity(float opacity)
    {

    }
}
