// Stand-in for the Click4Offer analytics tracker: each event is printed as an "event:" line and
// sent nowhere.
public static class Click4OfferEventTracker
{
    public static void SendEvent(string name) { UnityEngine.Engine.Print("event: " + name); }
}
