/*
 * Drives the game through Game, one xunit fact per behaviour. Each test builds a Game on a new
 * temporary save folder, optionally seeding obscured prefs first. It feeds tap, key, wait and send
 * command lines through Do, then checks objects found by name, UI texts, prefs and the captured
 * console output. Calling Game.Start in the middle of a test relaunches on the same folder, so
 * prefs and saved files persist while static script fields are reset. Parallel test runs are
 * disabled for the assembly because Console output, persistentDataPath and static fields are
 * shared by the whole process.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test for each job in JOBS.md, in its order.</summary>
public class JobTests
{
    [Fact]
    public void StartShowsSplashThenLoadingThenMenuAndCountsLaunches()
    {
        // With nothing seeded, the timeline is: splash at 1 s with no loading screen, loading at
        // 2.5 s with no menu yet, and the menu at 3.5 s. That is why menu-driven tests begin with
        // wait 3.5.
        using (Game g = new Game())
        {
            g.Do("wait 1");
            Assert.NotNull(Obj("SplashImage"));
            Assert.Null(Obj("LoadingImage"));
            g.Do("wait 1.5");
            Assert.NotNull(Obj("LoadingImage"));
            Assert.Null(Obj("MenuMain"));
            g.Do("wait 1");
            Assert.NotNull(Obj("MenuMain"));
            Assert.Equal(1, Pref("GameOpen"));
            Assert.Equal(0, Pref("ShowNotif"));
            // A relaunch keeps prefs but resets statics, so GameOpen goes from 1 to 2 and
            // ShowNotif turns from 0 to 1 on the second launch.
            g.Start();
            Assert.Equal(2, Pref("GameOpen"));
            Assert.Equal(1, Pref("ShowNotif"));
        }
    }

    [Fact]
    public void FirstStartPaysWelcomeCoinsOnce()
    {
        // Score is seeded but StartCoin is not, so the first start pays 50 welcome coins while
        // ScoreText shows the seeded 3. Other tests seed StartCoin 1 to start from zero coins.
        using (Game g = new Game(("Score", 3)))
        {
            g.Do("wait 4");
            Assert.Equal("50", Text("CoinText"));
            Assert.Equal("3", Text("ScoreText"));
            // The relaunch must not pay the welcome coins again: Coin stays 50.
            g.Start();
            g.Do("wait 4");
            Assert.Equal("50", Text("CoinText"));
            Assert.Equal(50, Pref("Coin"));
            // Notification id 1 adds 50 more and CoinText counts up toward the total: 57 after 0.1
            // s, then the final 100 a second later.
            g.Do("send LocalNotifHandler OnNotificationIdLoaded 1", "wait 0.1");
            Assert.Equal("57", Text("CoinText"));
            g.Do("wait 1");
            Assert.Equal("100", Text("CoinText"));
        }
    }

    [Fact]
    public void SoundButtonTogglesAndSettingsPanelOpensAndCloses()
    {
        using (Game g = new Game())
        {
            // Tapping Sound mutes the listener to 0 and relabels it. The settings panel's own
            // label mirrors that state, and SettingSound toggles back to volume 1.
            g.Do("wait 3.5", "key Backspace", "tap Sound");
            Assert.Equal("Sound Off", Text("SoundText"));
            Assert.Equal(0f, AudioListener.volume);
            g.Do("tap Settings");
            Assert.Equal("Sound Off", Text("SoundText#2"));
            g.Do("tap SettingSound");
            Assert.Equal("Sound On", Text("SoundText"));
            Assert.Equal(1f, AudioListener.volume);
            // The panel closes through an animation, so it is only gone after 0.6 s.
            g.Do("tap SettingClose", "wait 0.6");
            Assert.Null(Obj("SettingPanel"));
        }
    }

    [Fact]
    public void MusicFadesDownOnLevelListAndUpOnMainMenu()
    {
        using (Game g = new Game())
        {
            // Two seconds on the level list let the music fade reach 0; two seconds back on the
            // menu bring it back to 1.
            g.Do("wait 3.5", "key Backspace", "tap Play", "wait 2");
            AudioSource music = Obj("BGSound").GetComponent<AudioSource>();
            Assert.Equal(0f, music.volume);
            g.Do("tap LevelBack", "wait 2");
            Assert.Equal(1f, music.volume);
        }
    }

    [Fact]
    public void PlayShowsTheLevelList()
    {
        // Level 2 is seeded open with 49 of 50 logos done. A Complete marker exists, yet the
        // second Level button is not interactable. Level 1, with nothing solved, shows 0/50, 0.0%
        // and the bar at its empty x of -200.
        using (Game g = new Game(("CompletedLogo2", 49), ("IsOpen2", 1)))
        {
            g.Do("wait 3.5", "key Backspace", "tap Play", "wait 1");
            Assert.Equal("Level 1", Text("Title"));
            Assert.Equal("0/50", Text("Progress"));
            Assert.Equal("0.0%", Text("Percentage"));
            Assert.Equal(-200f, ((RectTransform)Obj("ProgressBar").transform).anchoredPosition.x);
            Assert.True(Obj("Level").GetComponent<Button>().interactable);
            Assert.Equal("Level 2", Text("Title#2"));
            Assert.NotNull(Obj("Complete"));
            Assert.False(Obj("Level#2").GetComponent<Button>().interactable);
            // Leaving and reopening must rebuild the list rather than append to it, so Levels
            // still has exactly 2 children.
            g.Do("tap LevelBack", "wait 1", "tap Play", "wait 1");
            Assert.Equal(2, Obj("Levels").transform.childCount);
        }
    }

    [Fact]
    public void LevelShowsItsLogosInOrderAndSolvedOnesChecked()
    {
        // IsAnswered1_1 = 2 marks index 1 of level 1 as solved with 2 stars. Its entry holds the
        // Check, shows star_2 as its second child and can no longer be tapped. logo_9 carries the
        // sprite prefixed 10_, so sprite names count from 1 while object names count from 0.
        using (Game g = new Game(("IsAnswered1_1", 2)))
        {
            g.ToLogos();
            Assert.Equal(50, Obj("Logos").transform.childCount);
            Assert.Equal("10_JUNIPER'S", Obj("logo_9").GetComponent<Image>().sprite.name);
            Assert.Equal("logo_1", Obj("Check").transform.parent.name);
            Assert.Equal("star_2", Obj("logo_1").transform.GetChild(1).GetComponent<Image>().sprite.name);
            Assert.False(Obj("logo_1").GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void LogoOpensWithTilesFromItsNameAndSlots()
    {
        using (Game g = new Game())
        {
            // Open(8) is the ninth logo, LOGO 9, whose answer MAPLE-RIDGE has 10 letters plus a
            // hyphen. Remove takes out one tile per letter, so both Es of MAPLERIDGE must be
            // present among the 16 tiles. AnswerTop has one child more than the 10 slots, and the
            // hyphen appears on the strip.
            g.Open(8);
            Assert.Equal("LOGO 9", Text("LogoText"));
            Assert.Equal("9_MAPLE-RIDGE", Obj("ImagePlace").GetComponent<Image>().sprite.name);
            var tiles = Engine.Objects().Where(o => o.name.EndsWith("_buttonLeter")).Select(o => o.name[0]).ToList();
            Assert.Equal(16, tiles.Count);
            foreach (char c in "MAPLERIDGE") Assert.True(tiles.Remove(c));
            Assert.Equal(10, Obj("AnswerTop").transform.childCount - 1);
            Assert.Equal("-", Obj("Strip").GetComponentInChildren<Text>().text);
        }
    }

    [Fact]
    public void RightAnswerPaysAndMarksTheLogoWrongAnswerShakes()
    {
        using (Game g = new Game())
        {
            g.Open(0);
            // Typing the answer backwards fills every slot with a wrong word, which fires the
            // Wrong trigger and sets the wrong clip.
            g.Type("XEVROZ");
            Assert.Contains("Wrong", Obj("MenuGamePlay").GetComponent<Animator>().triggers);
            Assert.Equal("wrong", Obj("ScriptPlay").GetComponent<AudioSource>().clip.name);
            // Tapping a filled slot returns its letter and empties the slot while it keeps its
            // name. The loop then taps every slot of the word, including the ones already emptied.
            g.Do("tap Z_fieldAnswer", "tap X_fieldAnswer");
            Assert.Equal("", Obj("Z_fieldAnswer").GetComponentInChildren<Text>().text);
            foreach (char c in "ZORVEX") g.Do("tap " + c + "_fieldAnswer");
            g.Type("ZORVEX");
            // Even after the wrong attempt, the hint-free answer earns 3 stars: +10 coins on the
            // 50 welcome coins gives 60, and +100 score. IsAnswered1_0 stores 3, and the level,
            // overall and word counters each reach 1.
            g.Do("wait 1");
            Assert.Equal("ZORVEX", Text("WordRight"));
            Assert.Equal("stars_3", Obj("Stars").GetComponent<Image>().sprite.name);
            Assert.Equal("+10", Text("CoinAddBig"));
            Assert.Equal("+100", Text("ScoreAddBig"));
            Assert.Equal(60, Pref("Coin"));
            Assert.Equal(100, Pref("Score"));
            Assert.Equal(3, Pref("IsAnswered1_0"));
            Assert.Equal(1, Pref("CompletedLogo1"));
            Assert.Equal(1, Pref("SemuaCompleted"));
            Assert.Equal(1, Pref("LevelWord1"));
            Assert.False(Obj("logo_0").GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void HintsRevealRemoveAndSolveForCoins()
    {
        // Costs traced from 350 coins: reveal 60 (to 290), filling exactly one slot; delete 40 (to
        // 250), disabling 4 tiles once its 2 s have passed; solve 190 (to 60). CanPay#3 is present
        // at 350 coins and gone at 60.
        using (Game g = new Game(("Coin", 350), ("StartCoin", 1)))
        {
            g.Open(1);
            Assert.NotNull(Obj("CanPay#3"));
            g.Do("tap HintReveal");
            Assert.Single(Engine.Objects().Where(o => o.name.EndsWith("_fieldAnswer") && o.GetComponentInChildren<Text>().text != ""));
            Assert.Equal(290, Pref("Coin"));
            g.Do("tap HintDelete", "wait 2");
            Assert.Equal(250, Pref("Coin"));
            Assert.Equal(4, Engine.Objects().Count(o => o.name.EndsWith("_buttonLeter") && !o.GetComponent<Collider2D>().enabled));
            g.Do("tap HintSolve", "wait 1");
            Assert.Equal("BLUE KESTREL", Text("WordRight"));
            Assert.Equal(60, Pref("Coin"));
            Assert.Null(Obj("CanPay#3"));
            // On a logo that is already solved, a further hint changes nothing and charges
            // nothing.
            g.Do("tap HintReveal");
            Assert.Equal("BLUE KESTREL", Text("WordRight"));
            Assert.Equal(60, Pref("Coin"));
            // On the next logo, solve with only 60 coins shows CoinNotif and charges nothing.
            g.Do("tap Continue", "wait 1", "tap HintSolve");
            Assert.NotNull(Obj("CoinNotif"));
            Assert.Equal(60, Pref("Coin"));
        }
    }

    [Fact]
    public void HintProgressIsKeptUntilTheLogoIsSolved()
    {
        using (Game g = new Game(("Coin", 500), ("StartCoin", 1)))
        {
            g.Open(2);
            g.Do("tap HintReveal", "tap HintDelete", "wait 2");
            string revealed = string.Concat(Engine.Objects().Where(o => o.name.EndsWith("_fieldAnswer")).Select(o => o.GetComponentInChildren<Text>().text));
            var removed = Engine.Objects().Where(o => o.name.EndsWith("_buttonLeter")).Select(o => o.GetComponent<Button>().interactable).ToList();
            // Leaving and reopening logo_2 must restore both the revealed slot texts and the
            // interactable state of each tile captured above.
            g.Do("tap PlayBack", "wait 1", "tap logo_2", "wait 1");
            Assert.Equal(revealed, string.Concat(Engine.Objects().Where(o => o.name.EndsWith("_fieldAnswer")).Select(o => o.GetComponentInChildren<Text>().text)));
            Assert.Equal(removed, Engine.Objects().Where(o => o.name.EndsWith("_buttonLeter")).Select(o => o.GetComponent<Button>().interactable).ToList());
            // Hint progress is saved per level and logo in wordData1_2.dat, and after the two
            // hints that file records remainingLetter 13.
            string file = Path.Combine(g.Folder, "wordData1_2.dat");
            Assert.Contains("\"remainingLetter\":13", File.ReadAllText(file));
            g.Do("tap HintSolve", "wait 1");
            // After solving, the file may contain no 1 anywhere except in the reset
            // remainingLetter 16, so no saved flag or count remains set.
            Assert.DoesNotContain("1", File.ReadAllText(file).Replace("\"remainingLetter\":16", ""));
        }
    }

    [Fact]
    public void FifthSolvedLogoOpensTheNextLevelWithANotice()
    {
        // 1000 coins cover five solves. The notice must not appear after four. The fifth sets
        // IsOpen2 and shows the notice, which is still there after 3 s and gone 0.6 s later.
        using (Game g = new Game(("Coin", 1000), ("StartCoin", 1)))
        {
            g.Open(0);
            for (int i = 0; i < 4; i++) g.Do("tap HintSolve", "wait 1", "tap Continue", "wait 1");
            Assert.Null(Obj("UnlockNotif"));
            g.Do("tap HintSolve");
            Assert.Equal(1, Pref("IsOpen2"));
            Assert.NotNull(Obj("UnlockNotif"));
            g.Do("wait 3");
            Assert.NotNull(Obj("UnlockNotif"));
            g.Do("wait 0.6");
            Assert.Null(Obj("UnlockNotif"));
        }
    }

    [Fact]
    public void ContinueGoesToNextLogoThenBackAndClaimsACompletedLevel()
    {
        // Indexes 0 to 47 are seeded as solved, so only logos 49 and 50 remain. Continue after 49
        // leads to LOGO 50, and after the last one it returns to the logo list with the
        // completed-level panel.
        var saved = Enumerable.Range(0, 48).Select(i => ("IsAnswered1_" + i, 1)).Append(("CompletedLogo1", 48)).Append(("Coin", 500)).Append(("StartCoin", 1));
        using (Game g = new Game(saved.ToArray()))
        {
            g.Open(48);
            g.Do("tap HintSolve", "wait 1", "tap Continue", "wait 1");
            Assert.Equal("LOGO 50", Text("LogoText"));
            g.Do("tap HintSolve", "wait 1", "tap Continue", "wait 1");
            Assert.Null(Obj("MenuGamePlay"));
            Assert.NotNull(Obj("logo_0"));
            Assert.Equal("LEVEL 1", Text("CompletedText"));
            // Coin ends at 170 after two paid solves and the claim. The claim closes the logo
            // list, marks level 1 Complete and disables its button.
            g.Do("tap Claim", "wait 1");
            Assert.Equal(170, Pref("Coin"));
            Assert.Null(Obj("MenuLogo"));
            Assert.Equal("Complete", Obj("Complete").name);
            Assert.False(Obj("Level").GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void BackStepsUpHomeGoesToMenuEscapeAsksToExit()
    {
        // PlayBack steps from gameplay back to the logo list, and Escape steps from there to the
        // level list. LevelBack is disabled while a level is opening. BarHome jumps from gameplay
        // to the main menu, closing all three screens.
        using (Game g = new Game())
        {
            g.Open(0);
            g.Do("tap PlayBack", "wait 1");
            Assert.Null(Obj("MenuGamePlay"));
            Assert.NotNull(Obj("MenuLogo"));
            g.Do("key Escape", "wait 1");
            Assert.Null(Obj("MenuLogo"));
            Assert.NotNull(Obj("MenuLevel"));
            g.Do("tap Level");
            Assert.False(Obj("LevelBack").GetComponent<Button>().interactable);
            g.Do("wait 1", "tap logo_0", "wait 1", "tap BarHome", "wait 1");
            Assert.Null(Obj("MenuGamePlay"));
            Assert.Null(Obj("MenuLogo"));
            Assert.Null(Obj("MenuLevel"));
            Assert.NotNull(Obj("Play"));
            // Escape on the main menu opens the exit prompt; ExitYes prints Quit and sets
            // Engine.quit.
            g.Do("key Escape");
            string output = g.Do("tap ExitYes");
            Assert.Contains("Quit", output);
            Assert.True(Engine.quit);
        }
    }

    [Fact]
    public void CoinPanelTabsAndBackToMainMenu()
    {
        // The coin panel opens on the Free tab, whose own button is then disabled, and shows a
        // banner. Buy swaps in the buy panel and hides the banner. CoinClose returns to the side
        // menu.
        using (Game g = new Game())
        {
            g.Do("wait 3.5", "key Backspace");
            Assert.Contains("Ad: show banner", g.Do("tap Coins", "wait 1"));
            Assert.NotNull(Obj("FreePanel"));
            Assert.False(Obj("Free").GetComponent<Button>().interactable);
            Assert.Contains("Ad: hide banner", g.Do("tap Buy"));
            Assert.NotNull(Obj("BuyPanel"));
            Assert.Null(Obj("FreePanel"));
            g.Do("tap Free", "tap CoinClose", "wait 1");
            Assert.Null(Obj("GetCoinPanel"));
            Assert.NotNull(Obj("MenuSide"));
            Assert.NotNull(Obj("Play"));
        }
    }

    [Fact]
    public void SlotMachinePaysAfterStopAndNothingWhenClosed()
    {
        // StopSpin is still absent 1.1 s into a spin. The Reel4 text read at that moment becomes
        // the payout, which arrives only after the interstitial is printed 1.3 s past the stop.
        using (Game g = new Game(("StartCoin", 1)))
        {
            g.Do("wait 3.5", "key Backspace", "tap Coins", "tap Spin", "wait 1.1");
            Assert.Null(Obj("StopSpin"));
            string reel = Text("Reel4");
            g.Do("wait 0.2", "tap StopSpin", "wait 1.1");
            Assert.Equal(0, Pref("Coin"));
            Assert.Contains("Ad: interstitial", g.Do("wait 0.2"));
            Assert.Equal(int.Parse(reel), Pref("Coin"));
            // Closing the panel right after Stop pays nothing more: Coin keeps the first payout.
            g.Do("tap Spin", "wait 1.3", "tap StopSpin", "tap CoinClose", "wait 2");
            Assert.Equal(int.Parse(reel), Pref("Coin"));
            // Closing during a spin and reopening offers Spin again, and a full spin then adds its
            // own Reel4 value to the earlier coins.
            g.Do("tap Coins", "tap Spin", "wait 0.5", "tap CoinClose", "wait 1", "tap Coins", "wait 0.1");
            Assert.NotNull(Obj("Spin"));
            g.Do("tap Spin", "wait 1.3", "tap StopSpin", "wait 1.3");
            Assert.Equal(int.Parse(reel) + int.Parse(Text("Reel4")), Pref("Coin"));
        }
    }

    [Fact]
    public void LikePagePaysOnceAndTheButtonGoes()
    {
        // Liking opens the page URL, pays 30 once and removes the button. The button stays gone
        // after a relaunch, since the state is kept in the save folder.
        using (Game g = new Game(("StartCoin", 1)))
        {
            g.Do("wait 3.5", "key Backspace", "tap Coins");
            Assert.Contains("OpenURL: fb://page/", g.Do("tap LikeFB"));
            Assert.Equal(30, Pref("Coin"));
            Assert.Null(Obj("LikeFB"));
            g.Start();
            g.Do("wait 3.5", "key Backspace", "tap Coins", "wait 0.1");
            Assert.Null(Obj("LikeFB"));
        }
    }

    [Fact]
    public void WatchAsksForAVideoAndAWatchedOneStartsTheCooldown()
    {
        // A seeded Rewarded flag is consumed back to 0. On the coin panel the Watch button gives
        // way to a countdown between 04:00 and 05:59. In gameplay, with no video available,
        // WatchVideo prints a notice.
        using (Game g = new Game(("Rewarded", 1)))
        {
            g.Do("wait 3.5", "key Backspace", "tap Coins", "wait 0.1");
            Assert.Null(Obj("Watch"));
            Assert.Matches("^0[45]:[0-5][0-9]$", Text("WatchCountdown"));
            Assert.Equal(0, Pref("Rewarded"));
            g.Start();
            g.Do("wait 3.5", "key Backspace", "tap Play", "wait 1", "tap Level", "wait 1", "tap logo_0", "wait 1");
            Assert.Contains("no rewarded video", g.Do("tap WatchVideo"));
        }
    }

    [Fact]
    public void DailyGiftPaysTheDayAndCountsDownToTheNext()
    {
        // The gift panel is up after launch. Day 1 pays 10 coins, then counts down to a next gift
        // 23 to 24 hours away and announces 15 coins. A same-day relaunch shows no DailyReward.
        // Moving LastDay two days back with NextGift at 86400 + 86399 = 172799 makes the gift
        // claimable again.
        using (Game g = new Game(("StartCoin", 1)))
        {
            g.Do("wait 3.5");
            Assert.Equal("Day 1", Text("Day1"));
            Assert.Equal("CLAIM", Text("GiftCountdown"));
            Assert.Null(Obj("Check1"));
            g.Do("tap GiftClaim", "wait 0.1");
            Assert.Equal(10, Pref("Coin"));
            Assert.NotNull(Obj("Check1"));
            Assert.Equal("10 COINS", Text("GiftCoins"));
            Assert.Matches("^next gift : 2[34]:[0-5][0-9]:[0-5][0-9]$", Text("GiftCountdown"));
            Assert.False(Obj("GiftClaim").GetComponent<Button>().interactable);
            Assert.Equal("Comeback next day to get 15 coins!", Text("GiftNext"));
            g.Start();
            g.Do("wait 3.5");
            Assert.Null(Obj("DailyReward"));
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("LastDay", System.DateTime.Now.AddDays(-2).DayOfYear);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("NextGift", 86400 + 86399);
            g.Start();
            g.Do("wait 3.5");
            Assert.Equal("CLAIM", Text("GiftCountdown"));
        }
    }

    [Fact]
    public void NotificationIdPaysAndMinusOneDoesNot()
    {
        using (Game g = new Game(("StartCoin", 1)))
        {
            // Id -1 pays nothing, while id 7 pays 50, as id 1 did in the welcome test.
            g.Do("wait 3.5", "send LocalNotifHandler OnNotificationIdLoaded -1");
            Assert.Equal(0, Pref("Coin"));
            g.Do("send LocalNotifHandler OnNotificationIdLoaded 7");
            Assert.Equal(50, Pref("Coin"));
        }
    }

    [Fact]
    public void PlayGamesSignsInReportsAchievementsAndScore()
    {
        // Seeded at 24 completions and score 40, one solve makes 25. Achievements then include the
        // 25 entry but not the 100 one, and the leaderboard gets 40 + 100 = 140.
        using (Game g = new Game(("SemuaCompleted", 24), ("Score", 40)))
        {
            Assert.Contains("Toast: Success signIn", g.Do("wait 3.5"));
            g.Open(0);
            g.Type("ZORVEX");
            g.Do("wait 1");
            Assert.Contains("YOUR_ACHIEVEMENT_ID_25", g.Do("tap Continue", "tap BarHome", "wait 1", "tap Achievements"));
            Assert.Contains("Play Games score 140 to YOUR_LEADERBOARD_ID", g.Do("tap Leaderboard"));
            Assert.DoesNotContain("ID_100", g.Do("tap Achievements"));
        }
    }

    [Fact]
    public void RatePromptOnTheFlaggedDayOpensTheStoreAndStops()
    {
        // ShowNotif 1 makes the rate prompt appear on opening a logo. RateYes opens the store
        // page, sets Rated and clears ShowNotif.
        using (Game g = new Game(("ShowNotif", 1)))
        {
            g.Open(0);
            Assert.NotNull(Obj("RateNotif"));
            Assert.Contains("OpenURL: market://details?id=", g.Do("tap RateYes", "wait 0.6"));
            Assert.Null(Obj("RateNotif"));
            Assert.Equal(1, Pref("Rated"));
            Assert.Equal(0, Pref("ShowNotif"));
        }
    }

    [Fact]
    public void ShareLinkFromMenuAndScreenshotFromGameplay()
    {
        // The menu's Share prints text. Gameplay share prints the capture at once but shares the
        // image from the save folder only after the next wait, hence the separate wait 0.1.
        using (Game g = new Game())
        {
            g.Do("wait 3.5", "key Backspace");
            Assert.Contains("Share text: ", g.Do("tap Share"));
            g.Do("tap Play", "wait 1", "tap Level", "wait 1", "tap logo_0", "wait 1");
            string output = g.Do("tap PlayShare");
            Assert.Contains("CaptureScreenshot: ", output);
            Assert.DoesNotContain("Share image: ", output);
            Assert.Contains("Share image: " + g.Folder, g.Do("wait 0.1"));
        }
    }

    [Fact]
    public void LinksOpenStorePagesAndPrivacyPolicy()
    {
        // Each menu link prints its OpenURL: the game's store page, another game's page and an
        // http privacy page.
        using (Game g = new Game())
        {
            g.Do("wait 3.5", "key Backspace");
            Assert.Contains("OpenURL: market://details?id=", g.Do("tap Rate"));
            Assert.Contains("OpenURL: market://details?id=com.example.anothergame", g.Do("tap MoreGames"));
            Assert.Contains("OpenURL: http", g.Do("tap Privacy"));
        }
    }

    [Fact]
    public void AdsAroundPlay()
    {
        // Solving shows a native ad, and leaving gameplay destroys it and requests a new one.
        // Opening the level list hides the banner and LevelBack shows it again.
        using (Game g = new Game(("Coin", 500)))
        {
            g.Open(0);
            Assert.Contains("Ad: show native", g.Do("tap HintSolve", "wait 1"));
            string back = g.Do("tap PlayBack", "wait 1");
            Assert.Contains("Ad: destroy native", back);
            Assert.Contains("Ad: request native", back);
            Assert.Contains("Ad: hide banner", g.Do("key Escape", "wait 1", "tap Play", "wait 1"));
            Assert.Contains("Ad: show banner", g.Do("tap LevelBack"));
        }
    }

    [Fact]
    public void AdsFreeRemovesTheAdButtons()
    {
        // AdsFree removes both remove-ads buttons. The second Game uses its own fresh folder
        // without the flag, so at least one of them appears.
        using (Game g = new Game(("AdsFree", 1)))
        {
            g.Do("wait 3.5", "key Backspace", "tap Coins");
            Assert.Null(Obj("RemoveAds"));
            Assert.Null(Obj("RemoveAdsCoin"));
        }
        using (Game g = new Game())
        {
            g.Do("wait 3.5", "key Backspace", "tap Coins");
            Assert.NotNull(Obj("RemoveAds") ?? Obj("RemoveAdsCoin"));
        }
    }

    [Fact]
    public void CoinParticlesLogoZoomAndHappyCat()
    {
        // Tapping the cat fires Happy, and the logo image toggles the LogoZoom bool. The coin
        // particles are playing 1.2 s after a right answer and have stopped with none left 2 s
        // later.
        using (Game g = new Game())
        {
            g.Do("wait 3.5", "key Backspace", "tap Cat");
            Assert.Contains("Happy", Obj("CatBody").GetComponent<Animator>().triggers);
            g.Do("tap Play", "wait 1", "tap Level", "wait 1", "tap logo_0", "wait 1", "tap ImagePlace");
            Animator anim = Obj("MenuGamePlay").GetComponent<Animator>();
            Assert.True(anim.bools["LogoZoom"]);
            g.Do("tap ZoomOut");
            Assert.False(anim.bools["LogoZoom"]);
            g.Type("ZORVEX");
            ParticleSystem particles = Obj("CoinParticles").GetComponent<ParticleSystem>();
            g.Do("wait 1.2");
            Assert.True(particles.isPlaying);
            g.Do("wait 2");
            Assert.False(particles.isPlaying);
            Assert.Equal(0, particles.particleCount);
        }
    }

    [Fact]
    public void SpaceDeletesAllProgress()
    {
        // Space wipes progress only in debug builds: with the flag off, IsAnswered1_3 keeps its 2.
        // The finally block restores the flag even if Do throws, and then Space clears coins,
        // answers and every key=value line of prefs.txt.
        using (Game g = new Game(("IsAnswered1_3", 2)))
        {
            UnityEngine.Debug.isDebugBuild = false;
            try
            {
                g.Do("wait 3.5", "key Space");
            }
            finally
            {
                UnityEngine.Debug.isDebugBuild = true;
            }
            Assert.Equal(2, Pref("IsAnswered1_3"));
            g.Do("key Space");
            Assert.Equal(0, Pref("Coin"));
            Assert.Equal(0, Pref("IsAnswered1_3"));
            Assert.False(File.ReadAllText(Path.Combine(g.Folder, "prefs.txt")).Contains("="));
        }
    }
}
