// Stand-in for the Google Analytics plug-in: no analytics service is reached; it prints the screen.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		Console.WriteLine("Analytics screen: " + title);
	}
}
