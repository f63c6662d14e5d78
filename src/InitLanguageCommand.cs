using UnityEngine;

public class InitLanguageCommand : AbstractCommand {
    // do not inherit from eventful command, as event system is not ready at this point
    public InitLanguageCommand() : base() {
    }

    public override void Execute() {
        // The device language is read once here at start-up.
        LanguageUtil.SetLanguage(Application.systemLanguage);
        _CommandDone(SUCCESS);
    }
}
