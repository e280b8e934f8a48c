// One short test for each thing the game does, then the rules and branches those rest on. Each test
// plays the level that example/ builds, on fresh PlayerPrefs; the engine's state is shared, so they
// run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own new temp file, which Start hands to Host.Reset and Dispose
    /// deletes, so saved values last for one test, including across its own restarts.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    /// <summary>
    /// Collects every line the host writes out; Created counts its "created" lines and the rating
    /// test looks for "java" lines in it.
    /// </summary>
    readonly List<string> log = new List<string>();

    public GameTests()
    {
        Start();
    }

    /// <summary>
    /// Host.android is put back here because one test sets it to true, and the next test's
    /// constructor would otherwise start with it still set.
    /// </summary>
    public void Dispose()
    {
        Host.android = false;
        File.Delete(prefs);
    }

    // The engine starting the scene, with what PlayerPrefs holds now.
    void Start()
    {
        Host.Reset(prefs);
        // The log is cleared on every restart, so Created counts only objects made since the last
        // Start, while PlayerPrefs keep what was saved before, such as the lives under "mang" and
        // the slider volumes.
        log.Clear();
        Host.Output = log.Add;
        Level.Build();
        // One frame runs before any test code, and the first test checks the lives text right
        // after it.
        Host.Frame();
    }

    /// <summary>
    /// The key is saved as 1 before the rebuild so the new scene reads it; it is never cleared
    /// here, so later Starts in the same test still see it. The tests pair "kiemtralonnho" with a
    /// grown player and "kiemtrabandan" with the fire form.
    /// </summary>
    void StartWith(string key)
    {
        PlayerPrefs.SetFloat(key, 1);
        PlayerPrefs.Save();
        Start();
        Wait(0.4f);
    }

    static GameObject O(string name) => Host.Find(name);
    static T C<T>(string name) => Host.Find(name).GetComponent<T>();
    static ControlPlayer Player => ControlPlayer.intance;
    static Vector2 Velocity(string name) => C<Rigidbody2D>(name).velocity;
    static void Wait(float seconds) => Host.Run(seconds);
    /// <summary>
    /// The second object defaults to the player, so Touch("pit") means the pit touching the player;
    /// touching a pair already in contact ends that contact and starts a new one.
    /// </summary>
    static void Touch(string a, string b = "player") => Host.Touch(O(a), O(b));
    static void Part(string a, string b = "player") => Host.Part(O(a), O(b));
    static void Put(string name, float x, float y) => O(name).transform.position = new Vector3(x, y, 0);
    static bool Shown(string name) => O(name).activeSelf;
    static bool Playing(string sound) => C<AudioSource>(sound).isPlaying;
    /// <summary>
    /// This is a prefix match, so the count covers every created object whose name begins with the
    /// given one; Created("fireball") counts each fireball shot.
    /// </summary>
    int Created(string name) => log.FindAll(l => l.StartsWith("created " + name)).Count;

    // Hits the block from below, then touches the item it gives.
    static void Eat(float x, string block, string item)
    {
        Put("player", x, 1);
        Touch(block);
        Wait(0.1f);
        Touch(item + "(Clone)");
        Wait(0.1f);
    }

    /// <summary>
    /// The lives start at 3, so after one death the tests expect 2 under "mang".
    /// </summary>
    void AssertGameOver(float lives)
    {
        Assert.True(Shown("gameover"));
        Assert.Equal(lives, PlayerPrefs.GetFloat("mang"));
    }

    [Fact]
    public void StartShowsLivesAndRestoresTheSavedForm()
    {
        Assert.Equal("3", C<Text>("Somang").text);
        Assert.True(Playing("mfx"));
        Assert.Equal(14, Quanlyamthanh.instance.audi.Count);
        Assert.True(Player.isbig);
        PlayerPrefs.SetFloat("mang", 2);
        StartWith("kiemtralonnho");
        StartWith("kiemtrabandan");
        Assert.False(Player.isbig);
        Assert.Equal(1, Player.hoavaplayer1);
        Assert.True(Shown("PlayerHoa"));
        Assert.False(Shown("Player1"));
        Assert.Equal("2", C<Text>("Somang").text);
    }

    [Fact]
    public void KeysAndButtonsRunBothWays()
    {
        Host.Press(KeyCode.A);
        Wait(0.1f);
        // The player starts at x 10, so after 0.1 s at -4 it is near 9.6 and must be left of 9.7.
        Assert.Equal(-4, Velocity("player").x);
        Assert.True(Player.transform.position.x < 9.7f);
        // A rotation.y of 1 means a half turn about y, since sin of half of 180 degrees is 1; this
        // is how facing left shows.
        Assert.Equal(1, Player.transform.rotation.y);
        Assert.True(C<Animator>("Player1").GetBool("isrun"));
        Host.Release(KeyCode.A);
        // CheckMove(2) runs right at +4, CheckMove(3) stops, and CheckMove(1), used in the shot
        // test, turns left.
        Player.CheckMove(2);
        Wait(0.1f);
        Assert.Equal(4, Velocity("player").x);
        Assert.Equal(0, Player.transform.rotation.y);
        Player.CheckMove(3);
        Wait(0.1f);
        Assert.Equal(0, Velocity("player").x);
        Assert.False(C<Animator>("Player1").GetBool("isrun"));
    }

    [Fact]
    public void JumpOnlyFromTheGroundAndLandAgain()
    {
        Player.Jump(true);
        Assert.True(Playing("Jumb"));
        Assert.Equal(3, C<Animator>("Player1").GetInteger("Player"));
        Wait(0.2f);
        Assert.True(Player.transform.position.y > 2);
        C<AudioSource>("Jumb").Stop();
        // The jump sound was stopped just before, so a second Jump(true) in mid-air would show as
        // a new play; it must not jump.
        Player.Jump(false);
        Player.Jump(true);
        Assert.False(Playing("Jumb"));
        Wait(1.5f);
        Assert.True(Player.grounded);
        // Landing is checked to 3 decimal places, back at the starting height of 1.
        Assert.Equal(1, Player.transform.position.y, 3);
    }

    [Fact]
    public void CameraAndBackgroundFollowThePlayer()
    {
        Host.Press(KeyCode.RightArrow);
        Wait(4);
        Assert.Equal(Player.transform.position.x, O("camera").transform.position.x, 3);
        Assert.True(O("trees").transform.position.x < 9.6f);
        Assert.True(O("clouds").transform.position.x < 9.9f);
    }

    [Fact]
    public void CoinBlockGivesOneCoinThenIsEmpty()
    {
        Put("player", 14, 1);
        Touch("coinblock");
        Wait(0.1f);
        Assert.Equal(1, ManagerInt.instance.Gold);
        Assert.True(Playing("AnCoin"));
        // A second hit after parting must leave gold at 1, and the hidden "-item" child marks the
        // block as empty after its one coin.
        Assert.Equal(1, Created("coin"));
        Assert.False(Shown("coinblock-item"));
        Part("coinblock");
        Wait(0.1f);
        Touch("coinblock");
        Wait(0.1f);
        Assert.Equal(1, ManagerInt.instance.Gold);
    }

    [Fact]
    public void ManyCoinsBlockEmptiesAfterFiveCoins()
    {
        Put("player", 16, 1);
        // Each hit adds exactly one gold, from 1 to 5, and the item child stays shown until the
        // fifth hit.
        for (int i = 1; i <= 5; i++)
        {
            Assert.True(Shown("manycoins-item"));
            Touch("manycoins");
            Wait(0.1f);
            Part("manycoins");
            Wait(0.1f);
            Assert.Equal(i, ManagerInt.instance.Gold);
        }
        Assert.False(Shown("manycoins-item"));
        // A copy of the spent block, with its child shown again, still gives a coin (gold 6) and
        // keeps its child after one hit, so the copy does not start from the spent block's count.
        GameObject second = UnityEngine.Object.Instantiate(O("manycoins"), new Vector3(16, 4.5f, 0), Quaternion.identity);
        second.transform.GetChild(0).gameObject.SetActive(true);
        Host.Touch(second, O("player"));
        Wait(0.1f);
        Assert.Equal(6, ManagerInt.instance.Gold);
        Assert.True(second.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void BrickBumpsAndKnocksOffAnEnemyOnItForASmallPlayerAndBreaksForAGrownOne()
    {
        // The walker touching "boxplayer" stands for an enemy resting on the brick. The rotation
        // check reads z near 1, which is a half turn about z, so the enemy is flipped.
        Touch("walker", "boxplayer");
        Put("player", 24, 1);
        Touch("brick");
        Wait(0.06f);
        Assert.True(Playing("Vagach"));
        Assert.True(O("brick").transform.position.y > 4.5f);
        Assert.Equal(180, Math.Round(O("walker").transform.rotation.z * 180));
        Wait(0.3f);
        Assert.Equal(4.5f, O("brick").transform.position.y, 3);
        // After 0.36 s in all, the brick is back at 4.5 and boxplayer's collider is disabled.
        Assert.False(C<BoxCollider2D>("boxplayer").enabled);
        StartWith("kiemtralonnho");
        Put("player", 26, 1);
        Touch("bluebrick");
        Wait(0.1f);
        Assert.True(Playing("Phagach"));
        // A grown player breaks the blue brick: it is removed, one "particalxanh" is made, and
        // that clone is gone 0.4 s after the hit.
        Assert.Null(O("bluebrick"));
        Assert.Equal(1, Created("particalxanh"));
        Wait(0.3f);
        Assert.Null(O("particalxanh(Clone)"));
    }

    [Fact]
    public void FloatingCoinIsCountedShownAndRemoved()
    {
        Touch("floatcoin");
        Wait(0.3f);
        Assert.Equal(1, ManagerInt.instance.Gold);
        Assert.Equal("1", C<Text>("gold").text);
        Assert.True(Playing("AnCoin"));
        Assert.Null(O("floatcoin"));
    }

    [Fact]
    public void ItemsFromBlocksGrowGiveFireAndMakeInvincible()
    {
        Eat(22, "mushroomblock", "Namdo");
        Wait(0.4f);
        Assert.False(Player.isbig);
        Assert.True(Playing("Anitem"));
        Eat(20, "flowerblock", "HoaDan");
        Assert.Equal(1, Player.hoavaplayer1);
        Assert.True(Shown("PlayerHoa"));
        // One touch of the star block and eating the star leave battu false. A further touch and
        // 10 s must set it, and the block still makes only one Sao.
        Eat(18, "starblock", "Sao");
        Assert.False(Player.battu);
        Touch("starblock");
        Wait(10);
        Assert.True(Player.battu);
        Assert.Equal(1, Created("Sao"));
    }

    [Fact]
    public void FireFormShootsFireballsThatKnockOutEnemies()
    {
        StartWith("kiemtrabandan");
        C<Shoot>("player").Touch();
        Assert.True(Playing("bullet"));
        Assert.True(C<Animator>("PlayerHoa").GetBool("isgun"));
        Wait(0.1f);
        // Fireballs fly at 8 in the way the player faces: +8 here and -8 after CheckMove(1) in the
        // next test.
        Assert.Equal(8, Velocity("fireball(Clone)").x);
        Touch("fireball(Clone)", "walker");
        Wait(0.1f);
        Assert.Null(O("fireball(Clone)"));
        Wait(2);
        Assert.Null(O("walker"));
    }

    [Fact]
    public void ShotsWaitForTheCooldownAndGoTheWayThePlayerFaces()
    {
        // In the small form a shot makes nothing. In the fire form, two shots back to back make
        // one fireball, and after 0.1 + 0.4 = 0.5 s a third shot makes the second one. The last
        // wait of 2.1 s leaves no fireball.
        C<Shoot>("player").Touch();
        Assert.Equal(0, Created("fireball"));
        StartWith("kiemtrabandan");
        Player.CheckMove(1);
        Wait(0.1f);
        C<Shoot>("player").Touch();
        C<Shoot>("player").Touch();
        Assert.Equal(1, Created("fireball"));
        Wait(0.1f);
        Assert.Equal(-8, Velocity("fireball(Clone)").x);
        Wait(0.4f);
        C<Shoot>("player").Touch();
        Assert.Equal(2, Created("fireball"));
        Wait(2.1f);
        Assert.Null(O("fireball(Clone)"));
    }

    [Fact]
    public void WalkersWalkTurnAndAreStomped()
    {
        Wait(0.1f);
        // Walkers move on their own, so walker2 starts moving left of 33.9. After bumping the
        // walker, walker2 turns to +1.5.
        Assert.True(O("walker2").transform.position.x < 33.9f);
        Touch("walker", "walker2");
        Wait(0.1f);
        Assert.Equal(1.5f, Velocity("walker2").x);
        Put("player", O("walker").transform.position.x, 2);
        Touch("walker");
        // Only one frame is run here, not a Wait, so the bounce can be read as exactly 6 before
        // later gravity steps lower it.
        Host.Frame();
        Assert.True(Playing("DestroyEmnemy"));
        Assert.Equal(6, Velocity("player").y);
        Assert.Equal(1, C<Animator>("walker").GetInteger("Emnemy1"));
        Wait(0.5f);
        Assert.Null(O("walker"));
    }

    [Fact]
    public void SideContactKillsSmallShrinksGrownAndSparesInvincible()
    {
        // A small player level with walker2 at y 1 loses a life, and both isplay and isdonghodung
        // turn false.
        Put("player", 33, 1);
        Touch("walker2");
        Wait(0.1f);
        AssertGameOver(2);
        Assert.False(Player.isplay);
        Assert.False(ManagerInt.instance.isdonghodung);

        // A grown player hit on the side keeps isbig, plays "Playerdie1" and keeps playing. With
        // the star eaten, the same hit removes the walker and shows no game over.
        StartWith("kiemtralonnho");
        Put("player", 31, 1);
        Touch("walker");
        Wait(1);
        Assert.True(Player.isbig);
        Assert.True(Playing("Playerdie1"));
        Assert.False(Shown("gameover"));
        Assert.True(Player.isplay);

        Start();
        Eat(18, "starblock", "Sao");
        Put("player", 31, 1);
        Touch("walker");
        Wait(2.1f);
        Assert.Null(O("walker"));
        Assert.False(Shown("gameover"));
    }

    [Fact]
    public void TurtleShellIsKickedAwayAndKnocksOutEnemies()
    {
        // A stomp from y 2 turns the turtle into a still shell: "Emnemy2" becomes 1 and speed
        // becomes 0. After 1.5 s, a side touch from x 37 (its right) kicks it at -5, and
        // KickShellRight kicks it from x 35 at +5, so the shell always moves away from the player.
        Put("player", 36, 2);
        Touch("turtle");
        Wait(0.1f);
        Assert.Equal(1, C<Animator>("turtle").GetInteger("Emnemy2"));
        Assert.Equal(0, C<MoveEmnemy1>("turtle").speed);
        Wait(1.5f);
        Put("player", 37, 1);
        Touch("turtle");
        Wait(0.1f);
        Assert.Equal(-5, C<MoveEmnemy1>("turtle").moveVelocity);
        Assert.True(C<PlusOcsen>("turtle").isocsenphahuy);
        Touch("turtle", "walker");
        Wait(2.1f);
        Assert.Null(O("walker"));
    }

    void KickShellRight()
    {
        Put("player", 36, 2);
        Touch("turtle");
        Wait(1.5f);
        Put("player", 35, 1);
        Touch("turtle");
        Wait(0.3f);
        Assert.Equal(5, C<MoveEmnemy1>("turtle").moveVelocity);
    }

    [Fact]
    public void TurtleHurtsOnTheSideAndItsKickedShellIsKnockedOutWhenStomped()
    {
        // Three cases, each on a fresh scene. A side touch before any stomp ends the game. A stomp
        // on a moving shell flips it (z half turn). A side touch from 1 unit ahead of a moving
        // shell ends the game.
        Put("player", 35, 1);
        Touch("turtle");
        Wait(0.1f);
        Assert.True(Shown("gameover"));
        Start();
        KickShellRight();
        Put("player", O("turtle").transform.position.x, 2);
        Touch("turtle");
        Wait(0.1f);
        Assert.Equal(180, Math.Round(O("turtle").transform.rotation.z * 180));
        Start();
        KickShellRight();
        Put("player", O("turtle").transform.position.x + 1, 1);
        Touch("turtle");
        Wait(0.1f);
        AssertGameOver(2);
    }

    [Fact]
    public void FlyingTurtleBecomesAWalkingTurtle()
    {
        // A stomp from above swaps the flyer for one "ThaytheOcSen" that walks 0.5 s later; a
        // fireball swaps it the same way. Touching it from x 37 at y 3 instead ends the game.
        Put("player", 38, 3.5f);
        Touch("flyer");
        Wait(0.1f);
        Assert.Null(O("flyer"));
        Assert.Equal(1, Created("ThaytheOcSen"));
        Wait(0.5f);
        Assert.True(C<MoveEmnemy1>("ThaytheOcSen(Clone)").ismove);
        StartWith("kiemtrabandan");
        C<Shoot>("player").Touch();
        Wait(0.1f);
        Touch("fireball(Clone)", "flyer");
        Wait(0.1f);
        Assert.Null(O("flyer"));
        Assert.Equal(1, Created("ThaytheOcSen"));
        Start();
        Put("player", 37, 3);
        Touch("flyer");
        Wait(0.1f);
        Assert.True(Shown("gameover"));
    }

    [Fact]
    public void PlantRisesStaysDownForThePlayerHurtsAndIsHiddenByFire()
    {
        // Within 1.5 s the plant rises to about 2.5. While "plantzone" touches the player it goes
        // back down to 1 and stays there. A fireball makes it fully transparent and turns off its
        // collider.
        Wait(1.5f);
        Assert.Equal(2.5f, O("plant").transform.position.y, 1);
        Touch("plantzone");
        Wait(4);
        Assert.Equal(1, O("plant").transform.position.y, 3);
        Touch("plant");
        Wait(0.1f);
        AssertGameOver(2);
        StartWith("kiemtrabandan");
        C<Shoot>("player").Touch();
        Wait(0.1f);
        Touch("fireball(Clone)", "plant");
        Wait(0.1f);
        Assert.Equal(0, C<SpriteRenderer>("plant").color.a);
        Assert.False(C<BoxCollider2D>("plant").enabled);
    }

    [Fact]
    public void PipesLeadUndergroundOutAgainAndDownToTheGoal()
    {
        // The pipe shows the "Down" button. Down takes the player to y -6 with the camera at
        // (26.1, -6.2) and the sky hidden. The exit pipe brings the player out at x 46, camera
        // (46, 2.7), sky shown. "tatdown" hides the button again. The win pipe leads to x 100, and
        // "daqua" saves "daqua" as 1.
        Put("player", 42, 1);
        Touch("pipe");
        Wait(0.1f);
        Assert.True(Shown("Down"));
        Player.TouchXuongHam();
        Wait(2);
        Assert.Equal(new Vector3(26.1f, -6.2f, 0), O("camera").transform.position);
        Assert.False(Shown("sky"));
        Assert.Equal(-6, Player.transform.position.y, 3);
        Put("player", 30, -6);
        Touch("exitpipe");
        Wait(0.1f);
        Player.TouchXuongHam();
        Wait(3.3f);
        Assert.Equal(new Vector3(46, 2.7f, 0), O("camera").transform.position);
        Assert.True(Shown("sky"));
        Assert.Equal(46, Player.transform.position.x, 3);
        Touch("tatdown");
        Wait(0.1f);
        Assert.False(Shown("Down"));
        Put("player", 70, 1);
        Touch("winpipe");
        Wait(0.1f);
        Player.TouchXuongHam();
        Wait(3.3f);
        Assert.Equal(new Vector3(100, 2.7f, 0), O("camera").transform.position);
        Assert.Equal(100, Player.transform.position.x, 3);
        Touch("daqua");
        Wait(0.1f);
        Assert.False(Shown("Down"));
        Assert.Equal(1, PlayerPrefs.GetFloat("daqua"));
    }

    [Fact]
    public void DownAwayFromAPipeDoesNothing()
    {
        // Away from any pipe, Down leaves the player at the start (10, 1), with the camera 1 unit
        // ahead at (11, 2.7). Touching the win pipe and then parting from it also makes a later
        // Down do nothing.
        Player.TouchXuongHam();
        Wait(2);
        Assert.Equal(new Vector3(10, 1, 0), Player.transform.position);
        Assert.Equal(new Vector3(11, 2.7f, 0), O("camera").transform.position);
        Put("player", 70, 1);
        Touch("winpipe");
        Wait(0.1f);
        Part("winpipe");
        Put("player", 20, 1);
        Wait(0.1f);
        Player.TouchXuongHam();
        Wait(3.3f);
        Assert.Equal(20, Player.transform.position.x, 3);
    }

    [Fact]
    public void FallingIntoAPitCostsOneLifeOnce()
    {
        // The second pit touch, after parting, must not cost another life: "mang" goes from 3 to 2
        // only once. The player is destroyed within 1 s, and a restart shows the saved 2.
        Touch("pit");
        Wait(0.1f);
        Part("pit");
        Wait(0.1f);
        Touch("pit");
        Wait(0.1f);
        AssertGameOver(2);
        Assert.False(Playing("mfx"));
        Assert.True(Playing("PlayerGameover"));
        Wait(1);
        Assert.Null(O("player"));
        Start();
        Assert.Equal("2", C<Text>("Somang").text);
    }

    [Fact]
    public void FlagSavesTheLevelAndTheWinZoneEndsIt()
    {
        Touch("floatcoin");
        Wait(0.1f);
        // At y 2 the flag gives 2000 and "popup3"; at y 1 the next test gets 1000 and "popup2".
        // Touching the flag saves "diemlv1" and "khoaman" as 1 and leaves "kiemtralonnho" at 0 for
        // this small player.
        Put("player", 104, 2);
        Touch("laco");
        Wait(0.3f);
        Assert.Equal(1, PlayerPrefs.GetFloat("diemlv1"));
        Assert.Equal(1, PlayerPrefs.GetFloat("khoaman"));
        Assert.Equal(0, PlayerPrefs.GetFloat("kiemtralonnho"));
        Assert.Equal(2000, ScoreShow.instance.scorelaco);
        Assert.True(Shown("popup3"));
        Assert.Equal(1, C<Animator>("flag").GetInteger("Laco"));
        Assert.True(Playing("Laco"));
        Assert.False(Playing("mfx"));
        Assert.False(ManagerInt.instance.isdonghodung);
        C<Laco>("flag").MovePlayer();
        Wait(1);
        Assert.True(Player.transform.position.x > 105.5f);
        // About 1.1 s after the win zone, the panel swaps, the win music plays and the player's
        // sprite has faded almost fully.
        Touch("winzone");
        Wait(1.1f);
        Assert.False(Shown("Panel1"));
        Assert.True(Playing("WinMusic"));
        Assert.True(Shown("winpanel"));
        Assert.True(C<SpriteRenderer>("Player1").color.a < 0.05f);
    }

    [Fact]
    public void FlagBonusIsSmallerBelowTheTop()
    {
        Put("player", 104, 1);
        Touch("laco");
        Wait(0.3f);
        Assert.Equal(1000, ScoreShow.instance.scorelaco);
        Assert.True(Shown("popup2"));
        Assert.False(Shown("popup3"));
    }

    [Fact]
    public void ClockCountsDownAndKillsAtZero()
    {
        // The clock shows 299 after 0.9 s. Set to 0.5, it would reach -0.1 after 0.6 s, yet the
        // text must read "0", and the game is over.
        Wait(0.9f);
        Assert.Equal("299", C<Text>("time").text);
        ManagerInt.instance.time = 0.5f;
        Wait(0.6f);
        Assert.True(Shown("gameover"));
        Assert.False(Player.isplay);
        Assert.Equal("0", C<Text>("time").text);
    }

    [Fact]
    public void BlockCoinPopupAndScoreFollowAfterTheDelay()
    {
        // The coin counts at once, but the popup and the score of 200 appear only between 0.1 s
        // and 0.3 s after the hit, and the popup is gone 0.3 s later.
        Put("player", 14, 1);
        Touch("coinblock");
        Wait(0.1f);
        Assert.False(Shown("popup1"));
        Assert.Equal("", C<Text>("score").text);
        Wait(0.2f);
        Assert.True(Shown("popup1"));
        Assert.True(O("popup1").transform.position.y > 3);
        Assert.Equal("200", C<Text>("score").text);
        Assert.Equal("1", C<Text>("gold").text);
        Wait(0.3f);
        Assert.False(Shown("popup1"));
    }

    [Fact]
    public void MenuShowsGameOverAndWinPanels()
    {
        MenuGamanager.instance.GameOver();
        Assert.True(Shown("gameover"));
        MenuGamanager.instance.WinGame();
        Assert.True(Shown("winpanel"));
    }

    [Fact]
    public void SoundSlidersChangeVolumesNowAndAfterARestart()
    {
        // The music slider sets "mfx" and the effects slider sets effect sources such as "Jumb"
        // and "bullet". Both values must survive a restart.
        Level.Sliders["SetdataSoundmfx"].value = 0.3f;
        Quanlyamthanh.instance.SetdataSoundmfx(Level.Sliders["SetdataSoundmfx"]);
        Level.Sliders["SetdataSoundsfx"].value = 0.5f;
        Quanlyamthanh.instance.SetdataSoundsfx(Level.Sliders["SetdataSoundsfx"]);
        Assert.Equal(0.3f, C<AudioSource>("mfx").volume);
        Assert.Equal(0.5f, C<AudioSource>("Jumb").volume);
        Start();
        Assert.Equal(0.3f, C<AudioSource>("mfx").volume);
        Assert.Equal(0.5f, C<AudioSource>("bullet").volume);
    }

    [Fact]
    public void RateButtonsCloseThePanelAndOnlyAndroidOpensRating()
    {
        // Off Android, the button only removes the panel and logs no "java" line. On Android, it
        // logs the rating call.
        C<RatePannelScript>("ratepanel").ButtonClicked(true);
        Wait(0.1f);
        Assert.Null(O("ratepanel"));
        Assert.DoesNotContain(log, l => l.StartsWith("java"));
        Host.android = true;
        Start();
        C<RatePannelScript>("ratepanel").ButtonClicked(true);
        Assert.Contains("java: com.unity3d.player.UnityPlayer.currentActivity.OpenRate()", log);
    }

    [Fact]
    public void PlatformRisesLoopsAndCarriesThePlayer()
    {
        // The platform is at about 2.5 after 1 s. When "platformtop" touches it, it drops below
        // 1.6 within 0.04 s. A player standing 1 unit above it becomes its child and rides at that
        // height.
        Wait(1);
        Assert.Equal(2.5f, O("platform").transform.position.y, 1);
        Touch("platform", "platformtop");
        Wait(0.04f);
        Assert.True(O("platform").transform.position.y < 1.6f);
        Put("player", 62, O("platform").transform.position.y + 1);
        Touch("platform");
        Wait(1);
        Assert.Equal(O("platform").transform, Player.transform.parent);
        Assert.Equal(O("platform").transform.position.y + 1, Player.transform.position.y, 1);
    }

    [Fact]
    public void WallLetsThePlayerInThenHoldsUntilLeft()
    {
        // The wall is a trigger until the player touches it, solid while the player stays, and a
        // trigger again once the player leaves.
        Assert.True(C<BoxCollider2D>("wall").isTrigger);
        Touch("wall");
        Wait(0.04f);
        Assert.False(C<BoxCollider2D>("wall").isTrigger);
        Part("wall");
        Wait(0.04f);
        Assert.True(C<BoxCollider2D>("wall").isTrigger);
    }
}
