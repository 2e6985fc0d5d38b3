// Stand-in for the analytics client: each hit is printed, nothing is sent.
using System;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics Client = new GoogleAnalytics();

	public void SendEventHit(string category, string action, string label, long value, bool nonInteraction)
	{
		Console.WriteLine("Analytics event " + category + " " + action + " " + label + " " + value);
	}
}
