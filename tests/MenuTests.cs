// The menu scene's jobs (M1 to M17), each from the start.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LaunchOpensTheMainMenuWithTheSavedCoins()
	{
		Start(With("moedas=120"), "qtdAchievements=2");
		Host.Wait(1);
		Assert.Equal(1, Scale("MenuInicialBotao1"), 2);
		Assert.Equal("120", Text("AtualizaMoedas"));
		Assert.Equal("2", Text("MenuInicialTextoNotif"));
		Assert.Equal(0, Scale("Permissao"));
	}
}
