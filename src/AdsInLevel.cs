/*
 * Offers a rewarded video after a level that doubles the player's score. isAdReady reveals the ad
 * button 1.5 seconds later, but only when an ad is ready and the score is above zero. ShowAd plays
 * the ad and pauses the shared background music. HandleAds hides the button on every result; a
 * finished ad doubles the score after two seconds and adds half of the new score to the saved
 * Points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsInLevel : MonoBehaviour
{
    public GameManager Manager;
    public void isAdReady()
    {
        // A score of zero has nothing to double, so no button is offered.
        if (Advertisement.IsReady() && Manager.Score > 0)
        {
            StartCoroutine(GivePlayerRoom());
        }
    }
    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleAds });
            // Music is resumed in HandleAds, or in waitFinish for a finished ad.
            BgAudio.Instance.GetComponent<AudioSource>().Pause();
        }
    }
    void HandleAds(ShowResult Result)
    {
        switch (Result)
        {
            case ShowResult.Finished:
                Debug.Log("Fisnished");
                // Music resumes inside the coroutine after the reward, not here as in the other
                // cases.
                StartCoroutine(waitFinish());
                Manager.AdsButton.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("Skipped");
                BgAudio.Instance.GetComponent<AudioSource>().Play();
                Manager.AdsButton.SetActive(false);
                break;
            case ShowResult.Failed:
                Debug.Log("Failed");
                BgAudio.Instance.GetComponent<AudioSource>().Play();
                Manager.AdsButton.SetActive(false);
                break;
            default:
                break;

        }
    }
    IEnumerator waitFinish()
    {
        yield return new WaitForSeconds(2);
        Manager.Score *= 2;
        Manager.Audio.PlayOneShot(Manager.pickup);
        Manager.GOCoins.GetComponent<Animator>().Play("Jump");
        Manager.CalculateScore();
        BgAudio.Instance.GetComponent<AudioSource>().Play();
        int Points = PlayerPrefs.GetInt("Points",0);
        // Integer division: a score of 7 becomes 14, and unless CalculateScore changes it, 7 is
        // added to Points.
        Points += (Manager.Score / 2);
        PlayerPrefs.SetInt("Points",Points);
        Debug.Log(Points);
    }
    public void Close()
    {
        Manager.AdsButton.SetActive(false);
    }
    IEnumerator GivePlayerRoom()
    {
        yield return new WaitForSeconds(1.5f);
        Manager.AdsButton.SetActive(true);
    }
}
