// Stand-in for the phone's native bridge (ads, review, tracking, network, installed apps,
// messages, Google+ sign-in): prints each call. The network is on and no app is installed
// unless a setting (NATIVE_OFFLINE=1, NATIVE_INSTALLED=package,package) or a test says otherwise;
// Google+ is signed out until signed in.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Native
{
	public static bool NetworkConnected = Environment.GetEnvironmentVariable("NATIVE_OFFLINE") != "1";
	public static readonly List<string> InstalledPackages = new List<string>((Environment.GetEnvironmentVariable("NATIVE_INSTALLED") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	public static bool AdsEnabled = true;
	static bool s_googlePlusConnected;

	static void Print(string call) { Engine.Print("Native." + call); }

	public static bool IsConnectedNetwork() { return NetworkConnected; }
	public static bool checkInstallPackage(string package) { return InstalledPackages.Contains(package); }
	public static void enableAds(bool enable) { AdsEnabled = enable; Print("enableAds(" + enable + ")"); }
	public static void goReview() { Print("goReview()"); }
	public static void TrackPageView(string page) { Print("TrackPageView(" + page + ")"); }
	public static void SNSTrackPageView(string page) { Print("SNSTrackPageView(" + page + ")"); }
	public static void ProcessKillCommit() { Print("ProcessKillCommit()"); }
	public static void OpenURL(string url) { Print("OpenURL(" + url + ")"); }
	public static void ShowMessage(string title, string message, string button) { Print("ShowMessage(" + title + ", " + message + ", " + button + ")"); }
	public static void signInGooglePlus() { s_googlePlusConnected = true; Print("signInGooglePlus()"); }
	public static void signOutGooglePlus() { s_googlePlusConnected = false; Print("signOutGooglePlus()"); }
	public static void disconnectedGooglePlus() { s_googlePlusConnected = false; Print("disconnectedGooglePlus()"); }
	public static bool isConnectedGooglePlus() { return s_googlePlusConnected; }
	public static void postGooglePlus(string message) { Print("postGooglePlus(" + message + ")"); }
}
