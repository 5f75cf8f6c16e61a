// Stand-in for the maker's ad and analytics SDK: it shows no ad and sends nothing; each call prints
// one line of what it would do. The namespace below is the one the menu scripts import.
using System;

namespace GameStately
{
}

public class ZalrefenSdk
{
    public static readonly ZalrefenSdk Instance = new ZalrefenSdk();

    public string rateUsUrl = "market://details?id=com.example.carcombat";
    public string moreFunUrl = "market://search?q=pub:Example";

    void Print(string line)
    {
        Console.WriteLine("SDK: " + line);
    }

    public void ShowBanner() { Print("ShowBanner"); }
    public void HideBanner() { Print("HideBanner"); }
    public void ShowSequence(int index) { Print("ShowSequence " + index); }
    public void ShowNative() { Print("ShowNative"); }
    public void HideNative() { Print("HideNative"); }
    public void LogScreen(string screen) { Print("LogScreen " + screen); }
    public void LogEvent(string category, string action, string label, int value) { Print("LogEvent " + category + ", " + action + ", " + label + ", " + value); }

    public string RateUsURL()
    {
        return rateUsUrl;
    }

    public string MoreFunURL()
    {
        return moreFunUrl;
    }
}
