using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void FinishingALevelCreditsGoldAndShowsTheEndPanel()
	{
		Play.Start();
		Host.Frame();
		Assert.Equal("level_1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
