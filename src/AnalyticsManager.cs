using UnityEngine;
using System;
using System.Collections.Generic;

public class AnalyticsManager : MonoBehaviourSingleton<AnalyticsManager>
{
	/// <summary>
	/// Single hits go to collect, two or more to batch.
	/// </summary>
	private const string _GOOGLE_ANALYTICS_ENDPOINT = "http://www.google-analytics.com/collect";
	private const string _GOOGLE_ANALYTICS_ENDPOINT_BATCH = "http://www.google-analytics.com/batch";
	private const int _MAX_HITS_PER_BATCH = 20;
	private const string _START = "START";
	private const string _END = "END";

	public string trackingId;
	private bool _initialized;
	private List<AnalyticsEvent> _analyticsEvents;
	private List<AnalyticsData> _unsentAnalytics;
	private string _playerGUID;
	private bool _checkAllUsers;
	private bool _endSessionAnalyticsSent;
	private string _queuedSessionAnalytics;
	private string _appVersion;
	private string _applicationName;
	public bool enableSending = true;

	public void Init(string applicationName)
	{
		if (_initialized)
		{
			return;
		}

		if (string.IsNullOrEmpty(trackingId))
		{
			throw new Exception("Tracking ID not set!");
		}

		DontDestroyOnLoad(gameObject);

		_appVersion = "01.82";
		_applicationName = applicationName;
		_analyticsEvents = new List<AnalyticsEvent>();
		_unsentAnalytics = new List<AnalyticsData>();
		_playerGUID = SaveDataManager.instance.GetSaveModel<PlayerStats>("PS").guid.value;
		_queuedSessionAnalytics = _START;

		_initialized = true;
	}

	public override void Cleanup()
	{
		foreach(AnalyticsEvent analyticsEvent in _analyticsEvents)
		{
			analyticsEvent.eventTrigger -= _HandleAnalyticsEventTriggered;
			analyticsEvent.Cleanup();
		}

		// Queues and sends the END session hit once; later Cleanup calls skip it.
		if(!_endSessionAnalyticsSent)
		{
			_queuedSessionAnalytics = _END;
			SendCollectedAnalytics();
		}	
	}

	private void OnApplicationQuit()
	{
		Cleanup();
	}

	public void AddEvent(AnalyticsEvent analyticsEvent)
	{
		if(!_initialized)
		{
			throw new Exception("AddEvent called before Init");
		}

		if(!_analyticsEvents.Contains(analyticsEvent))
		{
			analyticsEvent.eventTrigger += _HandleAnalyticsEventTriggered;
			_analyticsEvents.Add(analyticsEvent);
		}
	}

	public void SendCollectedAnalytics()
	{
		if(!_initialized)
		{
			throw new Exception("SendCollectedAnalytics called before Init");
		}

		if (!enableSending) {
			return;
		}

		if(_queuedSessionAnalytics != null || _unsentAnalytics.Count > 0)
		{
			// When sending is refused, queued events are dropped, not kept for a later send.
			if(!_CheckAllowedToSend(_checkAllUsers))
			{
				Debug.Log("We are not allowed to send collected analytics, checkAllUsers: " + _checkAllUsers);
				_unsentAnalytics.Clear();
				_checkAllUsers = false;
				return;
			}
		}

		// The session hit is sent before the batched events, so START precedes them on the first
		// send.
		if(_queuedSessionAnalytics == _START)
		{
			_SendSessionAnalytics(true);
		}
		else if(_queuedSessionAnalytics == _END)
		{
			_SendSessionAnalytics(false);
			_endSessionAnalyticsSent = true;
		}

		_queuedSessionAnalytics = null;

		// Events added during this send land in the list after Clear only if raised later; the
		// list is emptied before sending.
		string[] payloads = new string[_unsentAnalytics.Count];
		for(int i = 0, l = _unsentAnalytics.Count; i < l; i++)
		{
			var data = _unsentAnalytics[i];
			payloads[i] = _GetPayload(data);
		}
		_unsentAnalytics.Clear();

		_SendPayloads(payloads);

		_checkAllUsers = false;
	}

	private bool _CheckAllowedToSend(bool checkAllUsers)
	{
		return true;
	}

	private void _SendSessionAnalytics(bool start)
	{
		var sessionData = new AnalyticsData();
		sessionData.category = "APPLICATION";
		sessionData.action = start ? "GAME_START" : "GAME_END";
		string manualAdditions = start ? "&sc=start" : "&sc=end";

		if(LanguageManager.exists)
		{
			manualAdditions += "&ul=" + LanguageManager.instance.currentLanguage;
		}

		manualAdditions += "&sr=" + Screen.width + "x" + Screen.height;

		_SendPayload(_GetPayload(sessionData, manualAdditions));
	}

	private void _SendPayloads(string[] payloads)
	{
		if(payloads.Length == 0)
		{
			Debug.Log("No analytics to send!");
			return;
		}

		// Splits into chunks of 20, the per-batch hit limit; 45 payloads go as 20, 20 and 5.
		if(payloads.Length > _MAX_HITS_PER_BATCH)
		{
			string[] first20Payloads = new string[_MAX_HITS_PER_BATCH];
			string[] restPayloads = new string[payloads.Length - _MAX_HITS_PER_BATCH];
			Array.Copy(payloads, first20Payloads, _MAX_HITS_PER_BATCH);
			Array.Copy(payloads, _MAX_HITS_PER_BATCH, restPayloads, 0, restPayloads.Length);
			_SendPayloads(first20Payloads);
			_SendPayloads(restPayloads);
		}
		else if(payloads.Length == 1)
		{
			_SendPayload(payloads[0]);
		}
		else
		{
			// Batch hits are newline-separated in one POST body.
			string batchPayloads = string.Join("\n", payloads);
			_Send(_GOOGLE_ANALYTICS_ENDPOINT_BATCH, batchPayloads);
		}
	}

	private void _SendPayload(string payload)
	{
		_Send(_GOOGLE_ANALYTICS_ENDPOINT, payload);
	}

	/// <summary>
	/// Values are appended without URL encoding, so they must already be encoded, as the
	/// application name is.
	/// </summary>
	private string _GetPayload(AnalyticsData data, string manualAdditions = "")
	{
		var payload = "v=1";												// Version.
		payload += "&t=event"; 												// Event hit.
		payload += "&tid=" + trackingId; 									// Tracking ID.
		payload += "&cid=" + _playerGUID; 									// Player ID.
		payload += "&av=" + _appVersion; 									// App version.
		payload += "&an=" + _applicationName; 								// Application name.
		payload += "&ec=" + data.category; 									// Event category.
		payload += "&ea=" + data.action; 									// Event action.
		if(!string.IsNullOrEmpty(data.label))
		{
			payload += "&el=" + data.label;									// Event label.
			if(data.hasValue)
			{
				payload += "&ev=" + data.value;								// Event value
			}
		}
		payload += manualAdditions;
		return payload;
	}

	private void _Send(string url, string postData)
	{
		Debug.Log("Sending analytics to " + url + ": \n" + postData);
		// Fire and forget: the request result is never checked.
		new WWW(url, System.Text.Encoding.ASCII.GetBytes(postData));
	}

	private void _HandleAnalyticsEventTriggered(AnalyticsData analyticsEvent)
	{
		if(analyticsEvent.checkAllUsers)
		{
			_checkAllUsers = true;
		}
		_unsentAnalytics.Add(analyticsEvent);
	}
}
