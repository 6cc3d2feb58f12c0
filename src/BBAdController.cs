/*
 * Wraps one banner ad and one full-screen interstitial ad behind a single lazily created instance.
 * The constructor creates and requests the interstitial at once, but the banner exists only after
 * a caller runs CreateBannerView. When the banner finishes loading, it is shown, which fires the
 * single registered listener; HideBanner fires the listener too. Closing either ad destroys its
 * view and then builds and requests a replacement, so each view object serves one display cycle.
 * Callers set the stored banner height and read it back; nothing here computes it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class BBAdController
{
    public delegate void AdStatusChanged();
    
    /// <summary>
    /// Holds only one listener, and SetAdDelegate replaces any earlier one rather than adding to
    /// it. It is invoked with no arguments, so listeners must query state themselves, for example
    /// through GetBannerHeight.
    /// </summary>
    private AdStatusChanged adStatusChangedDelegate;
    private float bannerHeight;
    private string adIDBanner;
    private string adIDInterstitial;
    private BannerView bannerView;
    private InterstitialAd interstitialView;
    
    private static BBAdController instance = null;
    
    /// <summary>
    /// The constructor is private so that GetInstance is the only way to build the object.
    /// </summary>
    private BBAdController ()
    {
        adIDBanner = "YOUR_BANNER_AD_UNIT_ID";
        adIDInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        bannerHeight = 0;
        CreateInterstitialView ();
    }
    
    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static BBAdController GetInstance() {
        if (instance == null) {
            instance = new BBAdController ();
        }
        return instance;
    }
    
    public void SetAdDelegate(AdStatusChanged adStatusChanged) {
        adStatusChangedDelegate = adStatusChanged;
    }
    
    public void CreateBannerView ()
    {
        // Each call builds a new view and registers handlers on it, and this method does not
        // destroy any previous view.
        bannerView = new BannerView (adIDBanner, AdSize.SmartBanner, AdPosition.Top);
        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        // Loading is asynchronous, so the banner appears only when AdLoaded arrives and
        // HandleAdLoaded calls ShowBanner.
        LoadBanner ();
    }
    
    void CreateInterstitialView ()
    {
        interstitialView = new InterstitialAd (adIDInterstitial);
        // Register for ad events.
        interstitialView.AdLoaded += HandleInterstitialLoaded;
        interstitialView.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitialView.AdOpened += HandleInterstitialOpened;
        interstitialView.AdClosing += HandleInterstitialClosing;
        interstitialView.AdClosed += HandleInterstitialClosed;
        interstitialView.AdLeftApplication += HandleInterstitialLeftApplication;
        LoadInterstitial ();
    }
    
    public void LoadBanner ()
    {
        AdRequest request = new AdRequest.Builder ()
            .AddTestDevice (AdRequest.TestDeviceSimulator)
            .AddTestDevice ("YOUR_TEST_DEVICE_ID_1")
            .AddTestDevice ("YOUR_TEST_DEVICE_ID_2")
            .TagForChildDirectedTreatment (false)
            .AddExtra ("color_bg", "9B30FF")
            .Build ();
        bannerView.LoadAd (request);
    }
    
    void LoadInterstitial ()
    {
        AdRequest request = new AdRequest.Builder ()
            .AddTestDevice (AdRequest.TestDeviceSimulator)
            .AddTestDevice ("YOUR_TEST_DEVICE_ID_1")
            .AddTestDevice ("YOUR_TEST_DEVICE_ID_2")
            .TagForChildDirectedTreatment (false)
            .Build ();
        interstitialView.LoadAd (request);
    }
    
    public void ShowInterstitial ()
    {
        // Calls made before the interstitial finishes loading do nothing.
        if (interstitialView.IsLoaded ()) {
            interstitialView.Show ();
        }
    }
    
    /// <summary>
    /// Requires CreateBannerView to have run first, because bannerView is assigned nowhere else.
    /// </summary>
    public void ShowBanner ()
    {
        bannerView.Show ();
        if (adStatusChangedDelegate != null) {
            adStatusChangedDelegate ();
        }
    }
    
    public void HideBanner ()
    {
        bannerView.Hide ();	
        if (adStatusChangedDelegate != null) {
            adStatusChangedDelegate ();
        }
    }
    
    public void DestroyBanner ()
    {
        bannerView.Hide ();
        bannerView.Destroy ();
    }
    
    /// <summary>
    /// Starts at 0 and changes only through SetBannerHeight.
    /// </summary>
    public float GetBannerHeight ()
    {
        return bannerHeight;
    }
    
    public void SetBannerHeight (float bannerHeightIn)
    {
        bannerHeight = bannerHeightIn;
    }
    
    public void HandleAdLoaded (object sender, EventArgs args)
    {
        ShowBanner ();
    }
    
    public void HandleAdOpened (object sender, EventArgs args)
    {
    }

    void HandleAdClosing (object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Swaps the closed banner for a fresh view and request, which leads back through
    /// HandleAdLoaded to ShowBanner and the listener.
    /// </summary>
    public void HandleAdClosed (object sender, EventArgs args)
    {
        bannerView.Destroy ();
        CreateBannerView ();
    }
    
    public void HandleAdLeftApplication (object sender, EventArgs args)
    {
    }
    
    public void HandleInterstitialLoaded (object sender, EventArgs args)
    {
    }
    
    public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
    {
    }
    
    public void HandleInterstitialOpened (object sender, EventArgs args)
    {
    }

    void HandleInterstitialClosing (object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Runs the same cycle for the interstitial, so it is ready for the next ShowInterstitial once
    /// the new request loads.
    /// </summary>
    public void HandleInterstitialClosed (object sender, EventArgs args)
    {
        interstitialView.Destroy ();
        CreateInterstitialView ();
    }
    
    public void HandleInterstitialLeftApplication (object sender, EventArgs args)
    {
    }
}
