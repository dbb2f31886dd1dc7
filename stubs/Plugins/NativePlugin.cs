// Stand-in for the native phone plug-in (ads, billing, sharing, analytics, rating, notifications):
// it keeps what it was asked and shows nothing. Billing answers unpaid unless a test sets Paid.
using System.Collections.Generic;
using UnityEngine;

public static class PluginsHelper
{
    static PlayMakerSocialFeatures.SocialPlugin plugin = new PlayMakerSocialFeatures.SocialPlugin();

    public static PlayMakerSocialFeatures.SocialPlugin GetPlugin()
    {
        return plugin;
    }

    // A fresh plug-in with nothing asked and Paid off.
    public static void Reset()
    {
        plugin = new PlayMakerSocialFeatures.SocialPlugin();
    }
}

namespace PlayMakerSocialFeatures
{
    public class SocialPlugin
    {
        public const string Failed = "failed";

        public bool AnalyticsStarted;
        public readonly List<(int Type, string Text, string Url)> Shares = new List<(int Type, string Text, string Url)>();
        public readonly List<(string Name, string Value)> Events = new List<(string Name, string Value)>();
        public bool BannerShown;
        public bool BannerTop;
        public int Interstitials;
        public int Rates;
        public bool NotificationsOn;
        public readonly List<string> Purchases = new List<string>();
        // Only a test sets this; while false every purchase answers Failed.
        public bool Paid;

        public void StartAnalytics()
        {
            AnalyticsStarted = true;
        }

        public void SocialShare(int type, string text, string url, string a, string b, string c)
        {
            Shares.Add((type, text, url));
        }

        public void LogEvent(string name, string value)
        {
            Events.Add((name, value));
        }

        public void HideBanner()
        {
            BannerShown = false;
        }

        public void ShowBanner(bool top)
        {
            BannerShown = true;
            BannerTop = top;
        }

        public void ShowInterstitial()
        {
            Interstitials++;
        }

        public void BuyItem(string product, string objectName, string method)
        {
            Purchases.Add(product);
            if (!Paid)
            {
                Engine.UnitySendMessage(objectName, method, Failed);
                return;
            }
            Engine.UnitySendMessage(objectName, method, product);
        }

        // Nothing was ever bought from a store here, so there is nothing to restore.
        public void RestoreIAP(string objectName, string method)
        {
            Engine.UnitySendMessage(objectName, method, Failed);
        }

        public void Rate()
        {
            Rates++;
        }

        public void SetNotification(bool enable)
        {
            NotificationsOn = enable;
        }
    }
}
