// Stand-in for the CyneVik ad service: no ad network is reached; each ad prints an "ad:" line, a
// rewarded ad counts as watched to the end, and the before-exit ad quits the application.
using UnityEngine;

namespace CyneVik.Ads
{
    public class AdManager
    {
        public delegate void MyCallbackDeligate();
        static AdManager instance;

        public static AdManager Instance { get { return instance ?? (instance = new AdManager()); } }

        public void ShowRewarded(MyCallbackDeligate onWatched, MyCallbackDeligate onSkipped)
        {
            Engine.Print("ad: rewarded");
            if (onWatched != null) onWatched();
        }

        public void ShowFull(MyCallbackDeligate onClosed, MyCallbackDeligate onFailed)
        {
            Engine.Print("ad: interstitial");
            if (onClosed != null) onClosed();
        }

        public void ShowBeforeExit()
        {
            Engine.Print("ad: before exit");
            Application.Quit();
        }
    }
}
