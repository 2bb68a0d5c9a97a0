using System.Linq;
using Xunit;

/// <summary>Rules of the game's data (SData_Client), called directly.</summary>
public class RuleTests
{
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
}
