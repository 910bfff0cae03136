/*
 * Loads a top banner, an interstitial and a rewarded video through the Google Mobile Ads plugin
 * when the scene starts, and shows each one as soon as it reports loaded. Each failure handler
 * paints a marker in g red and starts a coroutine that waits time_to_wait seconds and requests the
 * same ad again, so retries repeat until a load succeeds. Loaded interstitial and rewarded ads
 * paint their markers green. Start must run first, because it initializes the SDK and takes the
 * rewarded video singleton that the request methods use.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;



public class AdmobScript : MonoBehaviour {
    /// <summary>
    /// Rewarded video singleton taken in Start; the same instance is reused for every retry, so its
    /// two handlers are attached only once.
    /// </summary>
    RewardBasedVideoAd rewardBasedVideo;
    InterstitialAd interstitial;
    public Text fail_messages;
    public string app_id;
    public string banner_id;
    public string interstitial_id;
    public string reward_ad_id;
    private BannerView bannerView;
    
    /// <summary>
    /// Status markers that each need a MeshRenderer: 0 turns red on a banner failure, 1 red or
    /// green for the interstitial, 2 green when the rewarded video loads, 3 red when it fails;
    /// fewer than four entries makes these handlers throw.
    /// </summary>
    public GameObject[] g;
    /// <summary>
    /// Delay in seconds before a failed ad is requested again; with the default 10, a failure at
    /// second 3 retries at about second 13.
    /// </summary>
    public float time_to_wait = 10;

    // Use this for initialization
    void Start()
    {
      
        // Initialization comes before any of the ad requests below.
        MobileAds.Initialize(app_id);
      
        // Get singleton reward based video ad reference.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleOnAdRwLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleOnfailRwLoaded;
        RequestBanner();
       RequestRewardBasedVideo();
        RequestInterstitial();


    }

    public void showInterstitialAd()
    {
     
          

            // Shows the interstitial only when it is loaded; while a request is pending or after a
            // failure, the call does nothing.
            if (interstitial.IsLoaded())
            {
            interstitial.Show();
            }
          
        
    }
        
       
    void RequestRewardBasedVideo()
        {


        string adUnitId = reward_ad_id;

        
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }


    void RequestBanner()
    {
        // Every banner request, including each retry from banner_fail, clears the failure text.
        fail_messages.text = string.Empty;
        string adUnitId = banner_id;
        // The banner of a failed request is destroyed before the retry creates a new one.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        // A new view is created for each attempt, so the handlers attached below belong to this
        // view only.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);

        bannerView.OnAdFailedToLoad += HandleOnbanfailLoaded;
        bannerView.OnAdLoaded += HandleOnbanAdLoaded;
    }
    public void HandleOnbanAdLoaded(object sender, EventArgs args)
    {

        bannerView.Show();

    }
    public void HandleOnbanfailLoaded(object sender, AdFailedToLoadEventArgs args)
    {
        // StartCoroutine by name only works while the string matches the coroutine method
        // banner_fail exactly.
        StartCoroutine("banner_fail");
        g[0].GetComponent<MeshRenderer>().material.color = Color.red;

    }
    private void RequestInterstitial()
    {

        string adUnitId = interstitial_id;

        // Any previous interstitial, loaded or failed, is destroyed before being replaced, so each
        // retry starts from a fresh object.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        interstitial.OnAdFailedToLoad += HandleOnAdfailed;
        interstitial.OnAdLoaded += HandleOnAdLoaded;
    }
    public void HandleOnAdfailed(object sender, AdFailedToLoadEventArgs args)
    {
        

        // The retry runs in a coroutine so the wait does not block the frame; the string must
        // match inter_fail.
        StartCoroutine("inter_fail");
        g[1].GetComponent<MeshRenderer>().material.color = Color.red;

        
    }

    /// <summary>
    /// Waits time_to_wait seconds, then RequestBanner replaces the failed banner; a new failure
    /// starts this coroutine again.
    /// </summary>
    IEnumerator banner_fail()
    {

        yield return new WaitForSeconds(time_to_wait);
        RequestBanner();
    }
    /// <summary>
    /// Waits time_to_wait seconds, then RequestInterstitial replaces the failed interstitial with a
    /// new request.
    /// </summary>
    IEnumerator inter_fail()
    {

        yield return new WaitForSeconds(time_to_wait);
        RequestInterstitial();
    }
    /// <summary>
    /// The interstitial is shown immediately on load, without waiting for showInterstitialAd.
    /// </summary>
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        
        


        g[1].GetComponent<MeshRenderer>().material.color = Color.green;

        interstitial.Show();

    }
    /// <summary>
    /// The rewarded video is shown immediately on load; marker 2 turns green first.
    /// </summary>
    public void HandleOnAdRwLoaded(object sender, EventArgs args)
    {

        

        g[2].GetComponent<MeshRenderer>().material.color = Color.green;
        rewardBasedVideo.Show();

    }
    public void HandleOnfailRwLoaded(object sender, AdFailedToLoadEventArgs args)
    {

        g[3].GetComponent<MeshRenderer>().material.color = Color.red;

        StartCoroutine("reward_fail");
    }
    /// <summary>
    /// Waits time_to_wait seconds and requests again on the same singleton, whose handlers are
    /// already attached.
    /// </summary>
    IEnumerator reward_fail()
    {
        yield return new WaitForSeconds(time_to_wait);
        RequestRewardBasedVideo();
    }
}
