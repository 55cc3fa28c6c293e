using UnityEngine;

namespace Analytics
{
	/// <summary>
	/// Specified level of logging. Logging enabled depending on level specified. Note! Critical logs cannot be switched off.
	/// </summary>
	public enum LogLevel  
	{
		/// <summary>
		/// Members rise in verbosity, so their integer values can be compared to rank levels.
		/// </summary>
		None,               // All logging except crash reports is disabled 
		CriticalOnly,       // Only critical logs are enabled 
		Debug,              // Allow critical and debug logs 
		All                 // Allow all logs: critical, debug and verbose 
	};

	/// <summary>
	/// Current user gender. Could be used to enhance analytics.
	/// </summary>
	public enum UserGender
	{
		/// <summary>
		/// None is 0, so a field that was never set reads as None.
		/// </summary>
		None,   // Doesn't sent. 
		Male,
		Female
	};
	
	/// <summary>
	/// Status of custom event. 
	/// </summary>
	public enum EventRecordStatus
	{
		/// <summary>
		/// Failed is 0, so an unset status reads as Failed.
		/// </summary>
		Failed,                             // Event wasn't recorded. Something went wrong. 
		Recorded,                           // Event was successfully recorded. 
		UniqueCountExceeded,                // Too many unique event names were recorded. Only first 500 events are recorded, others are thrown away. 
		ParamsCountExceeded,				// Too many unique parameter keys were recorded. Only first 10 key per one event, others are thrown away. 
		LogCountExceeded,					// Too many events were logged. Chart has a display limit of 500 events per session. If exceed, no data wil be sent for this event. 
		LoggingDelayed                      // Events are triggered too often. Statistics will be accumulate on device and will be sent every 1 minute. 
	}
}
