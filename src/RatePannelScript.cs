/*
 * Handles a rating prompt: either button closes the panel, and a positive choice first asks the
 * Android activity to open rating.
 */
using UnityEngine;

public class RatePannelScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public void ButtonClicked(bool openRate)
    {
        // The panel is destroyed on both branches, so it never shows twice from one instance.
        if (openRate)
        {
            OpenRate();
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// On other platforms this does nothing; on Android it calls a Java method named OpenRate on
    /// the current activity.
    /// </summary>
    public void OpenRate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The using blocks release the Java object references after the call.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                //get the current activity
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("OpenRate");
                }
            }
        }
    }

}
