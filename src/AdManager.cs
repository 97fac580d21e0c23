/*
 * Loads an AdMob interstitial at start and loads it again each time it is closed or the user
 * leaves the app, so one is ready for the next ShowVideo call. ShowVideo uses
 * MenuManager.instance.Reklam2x to pick the network. When the flag is set, it shows a Unity Ads
 * video, and HandleAdResult settles the reward. Otherwise it shows the interstitial. Instance is
 * only assigned in Start, so callers must not use it earlier.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    const string Banner = "ca-app-pub-0000000000000000/0000000000";
    const string VideoDies = "ca-app-pub-0000000000000000/1111111111";
    GoogleMobileAds.Api.InterstitialAd ad;
    GoogleMobileAds.Api.BannerView banner;

    /// <summary>
    /// Built once in Start and reused for every reload of the interstitial.
    /// </summary>
    GoogleMobileAds.Api.AdRequest request;
    public static AdManager Instance { get; set; }
    void Start()
    {
        Instance = this;
        ad = new GoogleMobileAds.Api.InterstitialAd(VideoDies);
        ad.OnAdLeavingApplication += Ad_OnAdLeavingApplication;
        ad.OnAdClosed += Ad_OnAdClosed;

        request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        ad.LoadAd(request);
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }
    public void ShowVideo()
    {
        if (MenuManager.instance.Reklam2x) // Ha a reklámbol kell a pénz
        {
            // If no Unity ad is ready, nothing is shown and Reklam2x stays set, so a later call
            // tries again.
            if (Advertisement.IsReady())
            {
                Advertisement.Show(string.Empty, new ShowOptions() { resultCallback = HandleAdResult });

            }
        }
        else// Ha nem reklámébol történt a jutalom
        {
            ad.Show();

        }
    }

    private void Ad_OnAdClosed(object sender, System.EventArgs e)
    {
        // Reloading here gives the next ShowVideo call a fresh interstitial.
        RecuestVideo();
    }

    private void Ad_OnAdLeavingApplication(object sender, System.EventArgs e)
    {
        RecuestVideo();
    }

    public void RecuestVideo()
    {
        ad.LoadAd(request);
    }

    // Muvel a reklámból kapott jutalmat és a hiba üzentetet
    private void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            // Finished and Skipped both grant the points and clear Reklam2x. Failed clears the flag
            // too and goes to ReklamaChek.
            case ShowResult.Finished:
                MenuManager.instance.PointsMnosh();
                MenuManager.instance.Reklam2x = false;

                break;
            case ShowResult.Skipped:
                MenuManager.instance.PointsMnosh();
                MenuManager.instance.Reklam2x = false;
                break;
            case ShowResult.Failed:
                MenuManager.instance.Reklam2x = false;
                MenuManager.instance.ReklamaChek();
                break;
        }
    }
}
