/*
 * Grants 50 saved Points for a finished rewarded video in the buy menu. ShowAd plays a click, then
 * shows the ad and pauses the music if one is ready. HandleAds resumes the music on every result,
 * and only on Finished adds the points and refreshes the shown total.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class AdsManager : MonoBehaviour
{
    public BuyCoinsManager BuyMenuManager;
    public void ShowAd()
    {
        BuyMenuManager.Audio.PlayOneShot(BuyMenuManager.Click);
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleAds });
            BgAudio.Instance.GetComponent<AudioSource>().Pause();
        }
    }
    void HandleAds(ShowResult Result)
    {
        switch (Result)
        {
            case ShowResult.Finished:
                Debug.Log("Fisnished");
                // With no default given, a missing key reads as 0, so the first reward stores 50.
                int Points = PlayerPrefs.GetInt("Points");
                Points += 50;
                PlayerPrefs.SetInt("Points", Points);
                // The label shows the value read back from PlayerPrefs.
                BuyMenuManager.Points.text = PlayerPrefs.GetInt("Points",0).ToString();
                BgAudio.Instance.GetComponent<AudioSource>().Play();
                break;
            case ShowResult.Skipped:
                Debug.Log("Skipped");
                BgAudio.Instance.GetComponent<AudioSource>().Play();
                break;
            case ShowResult.Failed:
                Debug.Log("Failed");
                BgAudio.Instance.GetComponent<AudioSource>().Play();
                break;
            default:
                break;

        }
    }
}
