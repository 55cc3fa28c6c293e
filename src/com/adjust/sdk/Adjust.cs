/*
 * Declares the log levels, the sandbox and production environments, and the IAdjust interface that
 * a platform bridge implements to start the SDK, track events and read device identifiers.
 */
using UnityEngine;
using System;

namespace com.adjust.sdk
{
	public enum AdjustLogLevel
	{
		/// <summary>
		/// Explicit values start at 1 and rise from most verbose to Suppress.
		/// </summary>
		Verbose = 1,
		Debug = 2,
		Info = 3,
		Warn = 4,
		Error = 5,
		Assert = 6,
		Suppress = 7
	}

	public enum AdjustEnvironment
	{
		Sandbox,
		Production
	}

	public interface IAdjust
	{
		bool isEnabled ();

		string getIdfa ();
		string getAdid ();

		AdjustAttribution getAttribution ();

		// life cycle
		void onPause ();
		void onResume ();

		void sendFirstPackages ();

		void setEnabled (bool enabled);
		void setOfflineMode (bool enabled);
		void setDeviceToken (string deviceToken);

		void start (AdjustConfig adjustConfig);

		void trackEvent (AdjustEvent adjustEvent);

		void setReferrer (string referrer);

		void getGoogleAdId (Action<string> onDeviceIdsRead);
	}
}
