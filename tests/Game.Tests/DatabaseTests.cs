using System.Linq;
using InternalEntities;
using Xunit;

public class DatabaseTests : GameTest
{
	[Fact]
	public void CatalogueIsStoredOnDisk()
	{
		Database.Open();
		DatabaseAssets.Apply();
		Database.Close();
		Sqo.Siaqodb.ResetCache();
		Database.Open();

		Assert.Equal(33, Database.SIAQODBI.Count<TruckInfo>());
		Assert.Equal(25, Database.SIAQODBI.Count<UpgradeInfo>());
		Assert.Equal(16, Database.SIAQODBI.Count<LevelInfo>());
		Assert.Equal(2, Database.SIAQODBI.Count<ChampionshipInfo>());
		Assert.Equal(32, Database.SIAQODBI.Count<EventInfo>());
		TruckInfo first = Database.SIAQODBI.Cast<TruckInfo>().First();
		Assert.Equal("FIRESTONE 2010", first.displayName);
		Assert.Equal("transmission_2", first.upgradePrefab[3][2]);
		Assert.True(Database.ExistSystemEvent("DATABASE_INIT"));
	}
}
