// Stand-in for the AppsFlyer tracking SDK: each call logs its argument.
using UnityEngine;

public static class AppsFlyer {
	public static void setAppsFlyerKey (string key) { Debug.Log ("AppsFlyer: key " + key); }
	public static void setAppID (string appId) { Debug.Log ("AppsFlyer: app id " + appId); }
	public static void init (string appId) { Debug.Log ("AppsFlyer: init " + appId); }
	public static void loadConversionData (string callbackObject) { Debug.Log ("AppsFlyer: conversion data to " + callbackObject); }
}
