using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Resources by key and the language table.
/// </summary>
public class ServicesTests
{
    [Fact]
    public void RegisteredResourceInstantiatesUnderItsParentAndAnUnknownKeyGivesNull()
    {
        ResourceManager.instance.Cleanup();
        ResourceManager.instance.RegisterResource(ResourceName.BRICK_IMPACT_DUST, "Game/Particles/BrickImpactDust", true);
        var parent = new GameObject("Container");

        GameObject dust = ResourceManager.instance.InstantiateByName(ResourceName.BRICK_IMPACT_DUST, new Vector3(1f, 2f, 0f), parent);

        Assert.Same(parent.transform, dust.transform.parent);
        Assert.Equal(new Vector3(1f, 2f, 0f), dust.transform.localPosition);
        Assert.Same(ResourceManager.instance.GetByName(ResourceName.BRICK_IMPACT_DUST), ResourceManager.instance.GetByName(ResourceName.BRICK_IMPACT_DUST));
        Assert.False(ResourceManager.instance.ResourceExists("NO_SUCH_RESOURCE"));
        Assert.Null(ResourceManager.instance.InstantiateByName("NO_SUCH_RESOURCE", Vector3.zero, parent));
    }

    [Fact]
    public void LanguageTableTextGetsLocalThenGlobalReplacementsAndTheLaterGlobalWins()
    {
        LanguageManager.instance.Cleanup();
        LanguageUtil.SetLanguageAndLocale("xx", "en_US");

        Assert.Equal("en", LanguageManager.instance.currentLanguage);
        Assert.Equal("Press <sprite=1> to join", LanguageManager.Gets("PLAYER_SLOT_JOIN"));
        Assert.Equal("Connect a controller", LanguageManager.Gets("PLAYER_SELECT_CONNECT_CONTROLLER"));
        Assert.Equal("Grand wizard 3", LanguageManager.instance.GetById("WIZARD_LEVEL_MAX", new Dictionary<string, string> { { "{subLevel}", "3" } }));

        LanguageManager.instance.RegisterGlobalReplacements(new Dictionary<string, string> { { "[continue]", "<sprite=7>" } });
        Assert.Equal("Press <sprite=7> to join", LanguageManager.Gets("PLAYER_SLOT_JOIN"));
        Assert.Equal("Press <sprite=4> to join", LanguageManager.instance.GetById("PLAYER_SLOT_JOIN", new Dictionary<string, string> { { "[continue]", "<sprite=4>" } }));
        Assert.False(LanguageManager.instance.HasId("Jane Doe"));
        Assert.Equal("", LanguageManager.Gets("Jane Doe"));
    }
}
