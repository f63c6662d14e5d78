using System;

public class InitAnalyticsCommand : AbstractCommand
{
	private const string _TRACKING_ID_RELEASE = "UA-XXXXXXXX-1";
	private const string _TRACKING_ID_TESTING = "UA-XXXXXXXX-2";
	/// <summary>
	/// Already URL-encoded because the payload builder does no encoding.
	/// </summary>
	private const string _APPLICATION_NAME = "Tricky%20Towers";
	private const string _APPLICATION_NAME_POSTFIX_PC = "%20PC";
	private const string _APPLICATION_NAME_POSTFIX_PS4 = "%20PS4";
	private const string _APPLICATION_NAME_POSTFIX_STEAM = "%20STEAM";

	public InitAnalyticsCommand() : base(null,null) {}

	public override void Execute()
	{			
		AnalyticsManager.instance.trackingId = _TRACKING_ID_RELEASE;

		string applicationName = _APPLICATION_NAME;
		applicationName += _APPLICATION_NAME_POSTFIX_STEAM;

		AnalyticsManager.instance.Init(applicationName);
		// Events must be registered after Init, since AddEvent throws otherwise.
		new AddAnalyticsEventsCommand().Execute();

		var playerStats = SaveDataManager.instance.GetSaveModel<PlayerStats>("PS");
		if(playerStats.analyticsSendType == PlayerStats.AnalyticsSendType.NOT_SET)
		{
			float analyticsSampleRate = SaveDataManager.instance.GetSaveModel<RemoteSettings>("RS").analyticsSampleRate;
			// Each player is sampled once and the choice is saved; with a rate of 0.25 roughly one
			// in four players send. Rate 1 always sends.
			bool willSendAnalytics = UnityEngine.Random.Range(0.0f, 1.0f) <= analyticsSampleRate;
			playerStats.analyticsSendType = willSendAnalytics ? PlayerStats.AnalyticsSendType.SEND : PlayerStats.AnalyticsSendType.DONT_SEND;
			SaveDataManager.instance.SaveUser(UserManager.instance.currentUser);
		}

		if(playerStats.analyticsSendType == PlayerStats.AnalyticsSendType.DONT_SEND)
		{
			// Events are still collected; only sending is turned off.
			AnalyticsManager.instance.enableSending = false;
		}

		_CommandDone(SUCCESS);
	}
}
