public static class AdsController
{
    static tk2dSprite BgSprite;
    static bool disabled = false;

    static AdsController()
    {
        disabled = DataHelper.GetAds();
    }

    public static void DisableAds() {
        disabled = true;
        DataHelper.SetAdsDisabled();
        HideBanner();
    }

    public static void HideBanner()
    {
        PluginsHelper.GetPlugin().HideBanner();
    }

    public static void ShowBanner(DockSide dock)
    {
        if (!disabled)
        {
            if (dock == DockSide.Bottom)
            {
#if UNITY_ANDROID && !NOADS//OPTIONAL PLATFORM DEFINE
                PluginsHelper.GetPlugin().ShowBanner(false);
#endif
            }
              else if (dock == DockSide.Top)
            {
#if  UNITY_ANDROID && !NOADS//OPTIONAL PLATFORM DEFINE
                PluginsHelper.GetPlugin().ShowBanner(true);
#endif
            }
        }
    }

    public static void ShowInterstitial()
    {
        if (!disabled)
        {
#if UNITY_ANDROID && !NOADS//OPTIONAL PLATFORM DEFINE
            PluginsHelper.GetPlugin().ShowInterstitial();
#endif
        }
    }
}
