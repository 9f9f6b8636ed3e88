/*
 * Tests scene Main from a new save: the counts and lists at start, the gacha that turns tickets
 * into pictures, the picture list that opens the puzzle, and the shop that equips and buys. Each
 * fact calls Game.Start, clicks named buttons, waits on engine time where a result is delayed, and
 * checks both labels on screen and what ES3 reads back from the save.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MainSceneTests
{
    /// <summary>
    /// A new save starts with 0 coins, 5 tickets, 10 Protect and 5 PuzzleClear items and point and
    /// knot 00001 current; no pictures are listed and six shop items are.
    /// </summary>
    [Fact]
    public void Start_GrantsFirstRunItemsAndShowsCountsListAndShop()
    {
        Start();

        Assert.Equal("0", Text("CoinText"));
        Assert.Equal("5", Text("TicketText"));
        Assert.Equal(0, Count("PictureListItem(Clone)"));
        Assert.Equal(6, Count("ItemListItem(Clone)"));
        Assert.Contains("plays BGM_MAINMENU", Log.ToString());

        // Read back from the save.
        Assert.Equal(5, ES3.Load<int>("Ticket"));
        Assert.Equal(10, ES3.Load<int>("MagicItem_Protect"));
        Assert.Equal(5, ES3.Load<int>("MagicItem_PuzzleClear"));
        var saved = ES3.Load<PlayerData>("PlayerData");
        Assert.Equal("00001", saved.EquipInfo.CurEquipPoint);
        Assert.Equal("00001", saved.EquipInfo.CurEquipKnot);
        Assert.True(ES3.KeyExists("GameOptionData"));

        // The counts follow PlayerData's change events.
        Player.IncreaseCoin(40);
        Assert.Equal("40", Text("CoinText"));
    }

    /// <summary>
    /// Each of the 5 tickets buys one draw that adds exactly one picture, found as the single owned
    /// id not seen before, and the grade sprite shown must match that picture's grade.
    /// </summary>
    [Fact]
    public void Gacha_GivesFirstPictureThenUnownedOnes_AndAlertsWhenNoneLeft()
    {
        Start();
        var given = new System.Collections.Generic.List<string>();

        for (int ticket = 5; ticket > 0; ticket--)
        {
            Click("OpenGatchaButton");
            Click("GatchaButton");
            Wait(3);
            var id = Player.HasPictures.Keys.Except(given).Single();
            given.Add(id);
            Assert.Equal(Constants.GetGradeSprite(DataManager.Instance.GetPictureData(id).Grade), Find("GradeSprite").GetComponent<UISprite>().spriteName);
            Assert.Equal((ticket - 1).ToString(), Text("TicketText"));
            Click("CloseButton");
        }

        Assert.Equal("00001", given[0]);
        Assert.Equal(5, Count("PictureListItem(Clone)"));

        // Every official picture owned: the alert, and the ticket stays.
        Player.IncreaseTicket(1);
        Click("OpenGatchaButton");
        Click("GatchaButton");
        Assert.Equal(Localized("no_more_picture_to_get"), Text("Content"));
        Assert.Equal(1, Player.GetTicket());
    }

    [Fact]
    public void Gacha_WithoutTicket_ShowsNotGatchaButton()
    {
        Start();
        // Taking away the 5 starting tickets leaves none, so the opened gacha offers
        // NotGatchaButton in place of GatchaButton.
        Player.IncreaseTicket(-5);

        Click("OpenGatchaButton");

        Assert.NotNull(Find("NotGatchaButton"));
        Assert.Null(Find("GatchaButton"));
    }

    [Fact]
    public void PictureList_ShowsProgressOrThumbnail_AndChoosingOpensThePuzzle()
    {
        Start();
        Player.AddPicture("00001");
        Player.AddPicture("00002");
        Player.CompletePiece("00001", new GridPoint(0, 0), BoardResultGrade.Grade.A);
        Player.CompletePiece("00002", new GridPoint(0, 0), BoardResultGrade.Grade.S);
        Player.CompletePiece("00002", new GridPoint(0, 1), BoardResultGrade.Grade.S);
        Player.CompletePiece("00002", new GridPoint(1, 0), BoardResultGrade.Grade.S);
        Player.CompletePiece("00002", new GridPoint(1, 1), BoardResultGrade.Grade.B);
        Player.ClearPicture("00002");
        // Reloading Main rebuilds the list from the PlayerData changed above.
        Engine.LoadScene("Main");
        Engine.Frame();

        // 00001: 1 of 6 pieces; 00002: all 4 pieces, graded 10/12 = A.
        Assert.Equal("16%", Text("ProgressText"));
        // Only the cleared picture has a thumbnail; the 16% above is 1/6 cut down, not rounded to
        // 17.
        Assert.Equal(1, Count("PictureTexture"));
        Assert.Equal("A", Text("CompleteGradeText", 2));
        Assert.Equal(Constants.GetGradeSprite(DataManager.Instance.GetPictureData("00001").Grade), Find("Background").GetComponent<UIButton>().normalSprite);

        // Choosing the item loads PicturePuzzle with that id and sets the first-play key.
        Click("Background");
        Assert.Equal("PicturePuzzle", Engine.SceneName);
        Assert.Equal("00001", PictureManager.LoadPictureID);
        Assert.True(PlayerPrefs.HasKey("FirstPuzzlePlay"));
    }

    [Fact]
    public void Shop_EquipsOwnedItem_RefusesTooDear_AndBuysOnYes()
    {
        Start();
        Player.EquipInfo.AddEquipItem(EquipItemData.EquipType.POINT, "00002");

        // ItemButton 1 to 3 are the Points 00001 to 00003, 4 to 6 the Knots.
        Click("ItemButton", 2);
        // Owned point 00002 is equipped on a click with no dialog; two items then show EquipState.
        Assert.Equal("00002", Player.GetCurEquip(EquipItemData.EquipType.POINT));
        Assert.Equal(2, Count("EquipState"));

        // The 0 coins held are too few for knot 00003, so Yes only closes the warning and buys
        // nothing.
        Click("ItemButton", 6);
        Assert.Equal(Localized("not_enough_coin"), Text("Content"));
        Click("YesButton");
        Assert.False(Player.HasEquipItem(EquipItemData.EquipType.KNOT, "00003"));

        // With 300 coins the same click asks to buy; Yes spends all 300, so the knot costs 300,
        // then saves it as owned and current and closes the dialog.
        Player.IncreaseCoin(300);
        Click("ItemButton", 6);
        Assert.Equal(Localized("ask_item_buy"), Text("Content"));
        Click("YesButton");

        Assert.Equal(0, Player.GetCoin());
        var saved = ES3.Load<PlayerData>("PlayerData");
        Assert.True(saved.EquipInfo.OwnKnot.HasItem("00003"));
        Assert.Equal("00003", saved.EquipInfo.CurEquipKnot);
        Assert.Null(Find("YesNoAlertDialog"));
    }
}
