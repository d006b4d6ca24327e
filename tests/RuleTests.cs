/*
 * Checks game rules through a Game harness that each test opens in a using block. A test passes
 * starting prefs to the constructor and drives the screens with Open, Type, Wrong and Do. Do takes
 * scripts of taps, keys and waits. The test then reads saved prefs with Pref and scene objects
 * with Obj and Text. Slots and Tiles turn the answer rows and the letter tiles into short strings,
 * so two whole states can be compared at once. Start relaunches inside the same harness, and the
 * asserts that follow it read the prefs written before it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>The rules that the jobs rest on, each a path that no job test takes.</summary>
public class RuleTests
{
    /// <summary>
    /// Reads a row's slots left to right as one string, taking the first Text under each child and
    /// writing an empty one as "_". For example, a slot holding Z followed by two empty slots gives
    /// "Z__".
    /// </summary>
    static string Slots(string row)
    {
        Transform t = Obj(row).transform;
        return string.Concat(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponentInChildren<Text>().text).Select(s => s == "" ? "_" : s));
    }

    /// <summary>The tiles' letters in order, each switched-off one followed by "-".</summary>
    static string Tiles()
    {
        // name[0] is the tile's letter, and the order is whatever Engine.Objects() returns.
        return string.Concat(Engine.Objects().Where(o => o.name.EndsWith("_buttonLeter")).Select(o => o.name[0] + (o.GetComponent<Button>().interactable ? "" : "-")));
    }

    /// <summary>
    /// Each row pairs a count of wrong tries before the right answer with the stars and score it
    /// earns. One wrong try gives 3 stars and 100 points, two give 2 and 80, and five give 1 and
    /// 60.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 100)]
    [InlineData(2, 2, 80)]
    [InlineData(5, 1, 60)]
    public void StarsFollowTheWrongTries(int wrong, int stars, int score)
    {
        using (Game g = new Game())
        {
            g.Open(0);
            for (int i = 0; i < wrong; i++) g.Wrong("ZORVEX");
            g.Type("ZORVEX");
            g.Do("wait 1");
            // IsAnswered1_0 holds the star count earned on logo 0 of level 1.
            Assert.Equal(stars, Pref("IsAnswered1_0"));
            Assert.Equal("stars_" + stars, Obj("Stars").GetComponent<Image>().sprite.name);
            Assert.Equal(score, Pref("Score"));
        }
    }

    [Fact]
    public void SlotMachineFirstSpinPaysBigLaterSpinsSmall()
    {
        using (Game g = new Game(("StartCoin", 1)))
        {
            // After the first spin and stop, the coins read 10, 20 or 50. The next spin adds 2, 5
            // or 7, and Reel4 shows that gain as two digits, for example 5 as "05".
            g.Do("wait 3.5", "key Backspace", "tap Coins", "tap Spin", "wait 1.3", "tap StopSpin", "wait 1.3");
            int first = Pref("Coin");
            Assert.Contains(first, new[] { 10, 20, 50 });
            g.Do("tap Spin", "wait 1.3", "tap StopSpin", "wait 1.3");
            Assert.Contains(Pref("Coin") - first, new[] { 2, 5, 7 });
            Assert.Equal((Pref("Coin") - first).ToString("00"), Text("Reel4"));
        }
    }

    [Fact]
    public void DailyGiftDayFiveWrapsToDayOneAndLabelsMoveOn()
    {
        // DayGift 4 puts the claim on day five. Claiming it brings the coins to 500, sets DayGift
        // back to 0, ticks Check5 and promises 10 coins for the next day.
        using (Game g = new Game(("StartCoin", 1), ("DayGift", 4), ("LastDay", 1), ("NextGift", 100)))
        {
            g.Do("wait 3.5");
            Assert.NotNull(Obj("Check4"));
            g.Do("tap GiftClaim", "wait 0.1");
            Assert.Equal(500, Pref("Coin"));
            Assert.NotNull(Obj("Check5"));
            Assert.Equal("Comeback next day to get 10 coins!", Text("GiftNext"));
            Assert.Equal(0, Pref("DayGift"));
            // LastDay and NextGift are written again before the relaunch, so the gift is offered
            // once more.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("LastDay", 1);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("NextGift", 100);
            g.Start();
            g.Do("wait 3.5");
            // After the wrap the labels run from Day 6 to Day 10, no day is ticked, and that claim
            // adds 10 coins.
            Assert.Equal("Day 6", Text("Day1"));
            Assert.Equal("Day 10", Text("Day5"));
            Assert.Null(Obj("Check1"));
            g.Do("tap GiftClaim");
            Assert.Equal(510, Pref("Coin"));
        }
    }

    [Theory]
    [InlineData(4, 2)]
    [InlineData(9, 3)]
    public void EveryFifthSolvedLogoOpensALevel(int solved, int level)
    {
        // With 4 solved, the fifth solve opens level 2. With 9 solved and level 2 already open,
        // the tenth opens level 3 and level 4 stays closed. UnlockNotif appears only after the
        // solve.
        using (Game g = new Game(("SemuaCompleted", solved), ("IsOpen2", level > 2 ? 1 : 0)))
        {
            g.Open(0);
            Assert.Null(Obj("UnlockNotif"));
            g.Type("ZORVEX");
            Assert.Equal(1, Pref("IsOpen" + level));
            Assert.Equal(0, Pref("IsOpen" + (level + 1)));
            Assert.NotNull(Obj("UnlockNotif"));
        }
    }

    [Fact]
    public void HintsThatCannotBePaidShowTheCoinNotice()
    {
        // With 39 coins, CannotPay shows on opening. Both hints then bring up CoinNotif without
        // taking coins or turning off any tile's collider, and NotifCoins leads on to the coin
        // panel.
        using (Game g = new Game(("StartCoin", 1), ("Coin", 39)))
        {
            g.Open(0);
            Assert.NotNull(Obj("CannotPay"));
            g.Do("tap HintReveal");
            Assert.NotNull(Obj("CoinNotif"));
            g.Do("tap NotifClose", "wait 0.6", "tap HintDelete");
            Assert.NotNull(Obj("CoinNotif"));
            Assert.Equal(39, Pref("Coin"));
            Assert.All(Engine.Objects().Where(o => o.name.EndsWith("_buttonLeter")), o => Assert.True(o.GetComponent<Collider2D>().enabled));
            g.Do("tap NotifCoins", "wait 0.1");
            Assert.NotNull(Obj("GetCoinPanel"));
        }
    }

    [Fact]
    public void DeleteHintNeedsThreeSpareTiles()
    {
        // On logo 12 the delete hint takes none of the 100 coins and switches off no tile.
        using (Game g = new Game(("StartCoin", 1), ("Coin", 100)))
        {
            g.Open(12);
            g.Do("tap HintDelete", "wait 2");
            Assert.Equal(100, Pref("Coin"));
            Assert.All(Engine.Objects().Where(o => o.name.EndsWith("_buttonLeter")), o => Assert.True(o.GetComponent<Button>().interactable));
        }
    }

    [Fact]
    public void NameOfMoreThanSixteenLettersGetsTheRestFilledAtOnce()
    {
        // The name has 21 letters but only 16 tiles, so 21 - 16 = 5 slots are filled when the logo
        // opens.
        using (Game g = new Game(("RandomHurufGenerate1", 1), ("StartCoin", 1), ("Coin", 60)))
        {
            g.Open(11);
            Assert.Equal(5, (Slots("AnswerTop") + Slots("AnswerMiddle")).Count(c => c != '_'));
            Assert.Equal(16, Engine.Objects().Count(o => o.name.EndsWith("_buttonLeter")));
            g.Do("tap HintReveal", "wait 1");
            string shown = Slots("AnswerTop") + Slots("AnswerMiddle");
            string tiles = Tiles();
            // Leaving the logo and opening it again must keep both the revealed slots and the
            // switched-off tiles.
            g.Do("tap PlayBack", "wait 1", "tap logo_11", "wait 1");
            Assert.Equal(shown, Slots("AnswerTop") + Slots("AnswerMiddle"));
            Assert.Equal(tiles, Tiles());
            string word = "SILVERBROOKOUTFITTERS";
            // Types only the letters whose slots are still blank, in order. shown[i] lines up with
            // word[i] only while the two rows hold the 21 letter slots and no space slot.
            g.Type(string.Concat(word.Where((c, i) => shown[i] == '_')));
            g.Do("wait 1");
            Assert.Equal("SILVERBROOK OUTFITTERS", Text("WordRight"));
            // Solving the logo removes its saved RandomHurufGenerate1_11 key.
            Assert.False(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("RandomHurufGenerate1_11"));
        }
    }

    [Fact]
    public void FourWordNamePacksOntoThreeRows()
    {
        using (Game g = new Game())
        {
            // Logo 12's top row has four children, the fourth a Spasi spacer. The middle row has
            // ten, and the bottom row has five, starting with an O slot.
            g.Open(12);
            Assert.Equal(4, Obj("AnswerTop").transform.childCount);
            Assert.Equal("Spasi", Obj("AnswerTop").transform.GetChild(3).name);
            Assert.Equal(10, Obj("AnswerMiddle").transform.childCount);
            Assert.Equal(5, Obj("AnswerBottom").transform.childCount);
            Assert.Equal("O_fieldAnswer", Obj("AnswerBottom").transform.GetChild(0).name);
        }
    }

    [Fact]
    public void SavedHintFileThatIsNotJsonKeepsTheDefaults()
    {
        using (Game g = new Game())
        {
            // The level's save file gets text that is not JSON, yet the logo still opens with six
            // blank slots and can be solved.
            File.WriteAllText(Path.Combine(g.Folder, "wordData1_0.dat"), "{not json");
            g.Open(0);
            Assert.Equal("______", Slots("AnswerTop"));
            g.Type("ZORVEX");
            g.Do("wait 1");
            Assert.Equal("ZORVEX", Text("WordRight"));
        }
    }

    [Fact]
    public void RatePromptOnlyOnSecondStartOfTheDayAndNeverAfterRated()
    {
        using (Game g = new Game())
        {
            // The first start shows no rate prompt; the second start on the same day shows it.
            // RateNo sets Rated, no later start shows the prompt again, and GameOpen ends at 2.
            g.Open(0);
            Assert.Null(Obj("RateNotif"));
            g.Start();
            g.Open(0);
            Assert.NotNull(Obj("RateNotif"));
            g.Do("tap RateNo");
            Assert.Equal(1, Pref("Rated"));
            g.Start();
            g.Start();
            g.Open(0);
            Assert.Null(Obj("RateNotif"));
            Assert.Equal(2, Pref("GameOpen"));
        }
        // A same-day Date with GameOpen 1 and Rated 1 keeps the prompt away and leaves ShowNotif
        // at 0.
        using (Game g = new Game(("Date", DateTime.Now.DayOfYear), ("GameOpen", 1), ("Rated", 1)))
        {
            g.Open(0);
            Assert.Null(Obj("RateNotif"));
            Assert.Equal(0, Pref("ShowNotif"));
        }
    }

    [Fact]
    public void BackFromCoinPanelReturnsToWhereItWasOpened()
    {
        using (Game g = new Game())
        {
            // Closing the coin panel returns to the level menu when it was opened there, and to
            // the logo menu when it was opened there.
            g.Do("wait 3.5", "key Backspace", "tap Play", "wait 1", "tap LevelCoins", "wait 1");
            Assert.Null(Obj("MenuLevel"));
            g.Do("tap CoinClose", "wait 1");
            Assert.Null(Obj("GetCoinPanel"));
            Assert.NotNull(Obj("MenuLevel"));
            g.Do("tap Level", "wait 1", "tap LevelCoins", "wait 1");
            Assert.Null(Obj("MenuLogo"));
            g.Do("tap CoinClose", "wait 1");
            Assert.NotNull(Obj("MenuLogo"));
            Assert.Null(Obj("MenuLevel"));
            // Opened from play, BarBack returns to the same logo with the typed Z still in its
            // slot, and PlayBack then goes on to the logo grid.
            g.Do("tap logo_0", "wait 1", "tap Z_buttonLeter", "tap PlayCoins", "wait 1");
            Assert.Null(Obj("MenuGamePlay"));
            g.Do("tap BarBack", "wait 1");
            Assert.Null(Obj("GetCoinPanel"));
            Assert.Equal("Z", Obj("Z_fieldAnswer").GetComponentInChildren<Text>().text);
            g.Do("tap PlayBack", "wait 1");
            Assert.Null(Obj("MenuGamePlay"));
            Assert.NotNull(Obj("logo_0"));
        }
    }
}
