/*
 * Fills the resource manager, language table and audio rules through the start's own init commands
 * and checks the lookups built on them. Resources are instantiated under a parent by key, with
 * null for an unknown key; table texts get local replacements before global ones; and a
 * concurrency rule on a sound key refuses a second play of that key while the first is still
 * playing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Resources by key, the language table, and the audio overlap rules, filled by the start's own
/// commands.
/// </summary>
public class ServicesTests
{
    [Fact]
    public void RegisteredResourceInstantiatesUnderItsParentAndAnUnknownKeyGivesNull()
    {
        // Cleanup first so the registrations come only from the init command that follows.
        ResourceManager.instance.Cleanup();
        new InitResourcesCommand().Execute();
        var parent = new GameObject("Container");

        GameObject dust = ResourceManager.instance.InstantiateByName(ResourceName.BRICK_IMPACT_DUST, new Vector3(1f, 2f, 0f), parent);

        Assert.Same(parent.transform, dust.transform.parent);
        // The given position lands as the local position under the parent.
        Assert.Equal(new Vector3(1f, 2f, 0f), dust.transform.localPosition);
        // The same key always returns the same stored object.
        Assert.Same(ResourceManager.instance.GetByName(ResourceName.BRICK_IMPACT_DUST), ResourceManager.instance.GetByName(ResourceName.BRICK_IMPACT_DUST));
        Assert.True(ResourceManager.instance.ResourceExists("NAVIGATION_MENU_ITEM_YELLOW_RIGHT"));
        Assert.False(ResourceManager.instance.ResourceExists("NO_SUCH_RESOURCE"));
        // An unknown key gives null rather than an exception.
        Assert.Null(ResourceManager.instance.InstantiateByName("NO_SUCH_RESOURCE", Vector3.zero, parent));
    }

    [Fact]
    public void LanguageTableTextGetsLocalThenGlobalReplacementsAndTheLaterGlobalWins()
    {
        LanguageManager.instance.Cleanup();
        LanguageUtil.SetLanguageAndLocale("xx", "en_US");

        // With that language value and locale en_US, the current language ends up as "en".
        Assert.Equal("en", LanguageManager.instance.currentLanguage);
        Assert.Equal("Press <sprite=1> to join", LanguageManager.Gets("PLAYER_SLOT_JOIN"));
        Assert.Equal("Connect a controller", LanguageManager.Gets("PLAYER_SELECT_CONNECT_CONTROLLER"));
        Assert.Equal("Grand wizard 3", LanguageManager.instance.GetById("WIZARD_LEVEL_MAX", new Dictionary<string, string> { { "{subLevel}", "3" } }));

        LanguageManager.instance.RegisterGlobalReplacements(new Dictionary<string, string> { { "[continue]", "<sprite=7>" } });
        // A global replacement registered later wins over the one in effect before, so [continue]
        // now becomes sprite 7.
        Assert.Equal("Press <sprite=7> to join", LanguageManager.Gets("PLAYER_SLOT_JOIN"));
        // The local replacement is applied first and uses up the [continue] placeholder, so the
        // global one has nothing left to replace.
        Assert.Equal("Press <sprite=4> to join", LanguageManager.instance.GetById("PLAYER_SLOT_JOIN", new Dictionary<string, string> { { "[continue]", "<sprite=4>" } }));
        Assert.False(LanguageManager.instance.HasId("Jane Doe"));
        // An id not in the table gives an empty string.
        Assert.Equal("", LanguageManager.Gets("Jane Doe"));
    }

    [Fact]
    public void ConcurrentAudioRuleRefusesAnOverlappingPlayOfItsKeyOnly()
    {
        ResourceManager.instance.Cleanup();
        new InitAudioResourcesCommand().Execute();
        AudioManager audio = MonoBehaviourSingleton<AudioManager>.instance;

        AudioController first = audio.PlaySfx("SFX_GRAS_GROW_1");
        Assert.NotNull(first);
        Assert.Null(audio.PlaySfx("SFX_GRAS_GROW_1"));
        Assert.NotNull(audio.PlaySfx("SFX_GRAS_GROW_2"));
        Assert.NotNull(audio.PlaySfx("SFX_COUNTDOWN"));
        // The second play of the same grow key is refused while the first plays, another grow key
        // still plays, and the countdown sound has no such rule.
        Assert.NotNull(audio.PlaySfx("SFX_COUNTDOWN"));

        bool completed = false;
        first.complete += controller => completed = true;
        first.Stop();
        // Stopping raises complete synchronously and frees the key, so the same sound can play
        // again.
        Assert.True(completed);
        Assert.NotNull(audio.PlaySfx("SFX_GRAS_GROW_1"));
        // Stops every sound so none is still playing for a later test.
        audio.StopAllSfx();
    }
}
