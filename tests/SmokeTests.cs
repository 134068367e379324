using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void MenuBoots()
    {
        Run("drag PoolHero0 SelectedHero0");
        Assert.Equal("MagePortrait", SpriteOf("SelectedHero0"));
    }
}
