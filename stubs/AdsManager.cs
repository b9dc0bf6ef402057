// A plain stand-in for the game's ad service, which cannot run here: it shows no ads, prints what it
// is asked, and keeps whether the banner would be showing.
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    public bool banner;

    void Ask(string what)
    {
        Console.WriteLine("ads: " + what);
    }

    public void showBanner() { banner = true; Ask("showBanner"); }
    public void hideBanner() { banner = false; Ask("hideBanner"); }
    public void Levelcomplete() => Ask("Levelcomplete");
    public void levelfailed() => Ask("levelfailed");
    public void Levelpaused() => Ask("Levelpaused");
    public void Levelquit() => Ask("Levelquit");
}
