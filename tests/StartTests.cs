using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void StartTheGame()
	{
		Start(("coins", 70), ("level", 2), ("xp", 3f), ("xpToLevelUp", 30f));
		Assert.Equal(70, Managers.Coin.value);
		Assert.Equal(2, Managers.Level.level);
		Assert.Equal(new[] { 0, 10, 30, 60 }, Managers.Database.GetLevelList().Select(l => l.Xp));
		Assert.Contains("android: ShowBanner()", Out.ToString());
		Do("wait 0.5");
		Assert.Equal(new Vector3(-9.5f, 2.6f, -7f), Obj("Character").transform.position);
		Do("send GameManagers addXp 27");
		Assert.Equal(3, Managers.Level.level);
		Assert.Equal(170, Managers.Coin.value);
	}
}
