/*
 * Asks SpeechAudioManager for a random speech clip for its type and wizard id, plays it as an
 * untracked local audio effect, and completes and finishes at once. The id comes from either
 * injector.
 */
using UnityEngine;

public class WizardSpeechEffect : AbstractEffect, IWizardInjectable, IWizardIdInjectable {
    int _wizardID;
	string _type;
	
	private LocalAudioEffect _audioEffect;
	
	public WizardSpeechEffect(string type, bool instantIn = false) : base(instantIn) {
		_type = type;
	}
	
	protected override void _Start() {
		SpeechAudioStruct sas = Singleton<SpeechAudioManager>.instance.GetRandomSpeechAudio(_type, _wizardID);
		
		_audioEffect = new LocalAudioEffect(sas.resource, sas.volume, 0, sas.pitch);

		_audioEffect.Start();
		
		_CompleteAndFinish();
	}
	
    public void SetWizard(AbstractWizard wizard) {
        _wizardID = wizard.id;
	}

	public void SetWizardId(int wizardId) {
		_wizardID = wizardId;
	}

	/// <summary>
	/// Clone always passes instant false and does not copy the wizard id.
	/// </summary>
	public override AbstractEffect Clone() {
		return new WizardSpeechEffect(_type, false);
	}
}
