/*
 * Plays an attention tween on the internet logo when the ad cross is clicked while the device is
 * offline and banner ads are not disabled. Each enabled instance sets itself as the static
 * Instance and listens to the cross-click event only while it is enabled.
 */
using AMEvents;
using AMUtils;
using UnityEngine;

public class CrossNoConnect : MonoBehaviour 
{
  public TweenTransform  logoInternet;
  public static CrossNoConnect Instance;
    void OnEnable()
    {
        Instance = this;
        // Subscribed on enable and unsubscribed in OnDisable, so re-enabling the object subscribes
        // again.
        AMEvents.Ad.CrossClicked += ShowAttention;
        CDebug.Log("Подписались");
    }


    void Update()
    {
    
    }

    private void OnDisable()
    {
        CDebug.Log("Отписались");
        AMEvents.Ad.CrossClicked -= ShowAttention;
    }

    public void ShowAttention()
    {
        if (!AMUtils.AMNetwork.IsConnected() && !AMEvents.Ad.Banner.IsAdDisabled())
        {
            // Resetting before playing restarts the tween from its start, even if it was mid-play
            // or already finished.
            logoInternet.ResetToBeginning();
            logoInternet.PlayForward();
        }
        CDebug.Log("NO INTERNET CHECK");
       
    }
	
    private void ShowInEditor()
    {
        logoInternet.ResetToBeginning();
        logoInternet.PlayForward();
    }
}
