using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start as the host runs it: the first scene's object, the Init scene's object, frames, keys.
/// </summary>
public class StartTests
{
	[Fact]
	public void TheStartReachesTheMainMenuOnReturn()
	{
		Fresh.World();
		List<string> states = Fresh.Start();
		Assert.Equal(new[] { "START" }, states);

		Stubs.Engine.PressKey("Return");
		Fresh.Frames(300);
		Assert.Equal(new[] { "START", "MAIN_MENU" }, states);
	}
}
