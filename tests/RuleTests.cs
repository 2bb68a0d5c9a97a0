/*
 * Drives SData_Client directly: each test empties the prefs with Host.FreshPrefs, loads the
 * shipped data through InitShipped, then moves cats and asserts the resulting lists.
 */
using System.Linq;
using Xunit;

/// <summary>Rules of the game's data (SData_Client), called directly.</summary>
public class RuleTests
{
    /// <summary>
    /// Feeds ToInit the four shipped data strings; SaveTests reuses it, and calling it again
    /// reloads from the current prefs.
    /// </summary>
    internal static void InitShipped()
    {
        SData_Client.ToInit(SData_Client.tCatDatasStr, SData_Client.tRoomDatasStr, SData_Client.tFurnitureDatasStr, SData_Client.tUnitDatasStr);
    }

    [Fact]
    public void ToInitWithEmptyPrefsMakesANewGame()
    {
        Host.FreshPrefs();
        InitShipped();
        Assert.Equal(new[] { "Cat1" }, SData_Client.listDownTCat.Select(c => c.catName));
        Assert.Empty(SData_Client.listUpTCat);
        Assert.Equal(new[] { "Room0" }, SData_Client.listOpenTRoom.Select(r => r.roomName));
        Assert.Equal(new[] { "Room1" }, SData_Client.listFightTRoom.Select(r => r.roomName));
        Assert.Equal(10, SData_Client.catGold);
    }

    [Fact]
    public void TheTeamHoldsThreeCatsStandbyFourAndTheShopAddsUpToThree()
    {
        Host.FreshPrefs();
        InitShipped();
        // Standby already holds Cat1, so only Cat2 and Cat3 are taken, leaving three.
        foreach (string cat in new[] { "Cat2", "Cat3", "Cat4", "Cat5" }) SData_Client.AddCat(cat);
        Assert.Equal(new[] { "Cat1", "Cat2", "Cat3" }, SData_Client.listDownTCat.Select(c => c.catName));
        for (int i = 0; i < 3; i++) SData_Client.FitOnCat(0);
        SData_Client.AddCat("Cat4");
        SData_Client.AddCat("Cat5");
        // The team is full at three, so this fit changes nothing.
        SData_Client.FitOnCat(0);
        Assert.Equal(3, SData_Client.listUpTCat.Count);
        Assert.Equal(new[] { "Cat4", "Cat5" }, SData_Client.listDownTCat.Select(c => c.catName));
        SData_Client.DisboardCat(0);
        SData_Client.DisboardCat(0);
        // The first two moved Cat1 and Cat2 back, filling standby to four, so this one leaves Cat3
        // on the team.
        SData_Client.DisboardCat(0);
        Assert.Equal(new[] { "Cat3" }, SData_Client.listUpTCat.Select(c => c.catName));
        Assert.Equal(4, SData_Client.listDownTCat.Count);
    }
}
