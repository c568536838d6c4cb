// Stand-in for the Google Analytics plugin: no analytics server can be reached here, so a screen hit
// is printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("Analytics screen hit: " + title);
    }
}
