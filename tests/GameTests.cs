/*
 * Plays the example end to end through Host.Command, as a player would. Each test begins with
 * Host.Start, which clears the engine's static objects, input, time and quit flag, so no test sees
 * another's world. Helpers find objects by the names Scenes gives them and read the scripts'
 * fields directly. Timings rest on frames of 0.1 seconds: ToFight waits 41 frames past the
 * four-second countdown, and Punch spends five frames, the length of a punch clip.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example at the menu and plays it with typed commands, as a player would.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh menu.
    /// </summary>
    public GameTests()
    {
        Host.Start();
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Command(line);
        }
    }

    /// <summary>
    /// Ready's load happens in its own click frame, and the 41 frames that follow carry the fight
    /// past its countdown.
    /// </summary>
    static void ToFight() => Run("click Start", "click Ready", "wait 4.1");

    /// <summary>
    /// Press, release and three waited frames make five frames, so the punch lands on the third and
    /// the fighter is idle again when Punch returns.
    /// </summary>
    static void Punch(string button) => Run("press " + button, "release " + button, "wait 0.3");

    static PlayerManager Fighter(int id) => GameObject.Find("Player" + id).GetComponent<PlayerManager>();

    static ClothingManager Manager() => GameObject.Find("ClothingManager").GetComponent<ClothingManager>();

    /// <summary>
    /// The animator's Move parameter is 0 when the fighter is not punching.
    /// </summary>
    static int Move(int id) => Fighter(id).GetComponent<Animator>().GetInteger("Move");

    static HealthUI Bar(int id) => GameObject.Find("HPBar" + id).GetComponent<HealthUI>();

    static int Blocks(int id) => Bar(id).HealthBlocks.Count(block => block.activeSelf);

    static Sprite Preview(string name) => GameObject.Find(name + "Preview").GetComponent<Image>().sprite;

    static Sprite SpriteOf(GameObject piece) => piece.GetComponent<SpriteRenderer>().sprite;

    /// <summary>
    /// The text is null while the end screen is hidden, because Find skips objects under an
    /// inactive parent.
    /// </summary>
    static string EndText() => GameObject.Find("EndGameText")?.GetComponent<Text>().text;

    static bool Worn(GameObject piece) => piece.GetComponent<SpriteRenderer>().enabled;

    /// <summary>
    /// This is true when the first active copy of that pixel piece hangs directly under the
    /// fighter.
    /// </summary>
    static bool WearsPixel(PlayerManager fighter, string piece) => GameObject.Find(piece + "(Clone)")?.transform.parent == fighter.transform;

    [Fact]
    public void MenuStartOpensSelectionBackReturnsAndQuitEnds()
    {
        Run("click Start");
        Assert.Equal(1, Application.loadedLevel);
        // Back returns to scene 0, while Quit on the menu only raises the quit flag.
        Run("click Back");
        Assert.Equal(0, Application.loadedLevel);
        Run("click Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SelectionButtonsChangeEachPlayersPreviews()
    {
        // Each player's selectors move separately: P2's legs change but P1's legs stay at index 0.
        Run("click Start", "click P1HatRight", "click P1BodyRight", "click P2LegsRight");
        var manager = Manager();
        Assert.Same(SpriteOf(manager.HatList[1]), Preview("P1Hat"));
        Assert.Same(SpriteOf(manager.BodyList[1]), Preview("P1Body"));
        Assert.Same(SpriteOf(manager.LegsList[0]), Preview("P1Legs"));
        Assert.Same(SpriteOf(manager.HatList[0]), Preview("P2Hat"));
        Assert.Same(SpriteOf(manager.LegsList[1]), Preview("P2Legs"));
    }

    [Fact]
    public void SelectionWrapsAroundAtBothEnds()
    {
        Run("click Start");
        var manager = Manager();
        foreach (var (part, list) in new[] { ("Hat", manager.HatList), ("Body", manager.BodyList), ("Legs", manager.LegsList) })
        {
            // Left from the first item wraps to the last, and right from the last wraps back to
            // the first.
            Run("click P2" + part + "Left");
            Assert.Same(SpriteOf(list[list.Count - 1]), Preview("P2" + part));
            Run("click P2" + part + "Right");
            Assert.Same(SpriteOf(list[0]), Preview("P2" + part));
        }
    }

    [Fact]
    public void ReadyStoresBothPlayersChoicesAndLoadsTheFight()
    {
        // P2's body goes left from index 0 and wraps to 2, while P1's legs, untouched, stay at 0.
        Run("click Start", "click P1HatRight", "click P2BodyLeft", "click Ready");
        var manager = Manager();
        Assert.Same(manager.HatList[1], manager.MainHatP1);
        Assert.Same(manager.LegsList[0], manager.MainLegsP1);
        Assert.Same(manager.BodyList[2], manager.MainBodyP2);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void FightDressesBothFightersWithCopiesAtTheirOffsets()
    {
        Run("click Start");
        var manager = Manager();
        Run("click P1HatRight", "click P2LegsLeft", "click Ready");
        // The manager survives the fight scene's load, so its choices reach the fighters.
        Assert.Same(manager, Manager());
        var p1 = Fighter(1);
        Assert.Equal("Cap(Clone)", p1.Head.name);
        Assert.Same(p1.transform, p1.Head.transform.parent);
        Assert.True(Worn(p1.Head));
        // Local y 1.6 is the hat's LocalY offset, and world x -3 is Player 1's x, since the hat's
        // local x is 0.
        Assert.Equal(1.6f, p1.Head.transform.localPosition.y);
        Assert.Equal(-3f, p1.Head.transform.position.x);
        Assert.Equal("TShirt(Clone)", p1.Chest.name);
        Assert.Equal("Kilt(Clone)", Fighter(2).Leg.name);
        Assert.Same(Fighter(2).transform, Fighter(2).Leg.transform.parent);
    }

    [Fact]
    public void SecondVisitKeepsTheFirstManagerAndItsChoices()
    {
        Run("click Start");
        var first = Manager();
        var hat = first.MainHatP1;
        // The second visit rebuilds the panels, and the kept manager's SelectP1 has to point at
        // the new P1 panel.
        Run("click Back", "click Start");
        Assert.Single(GameObject.FindGameObjectsWithTag("ClothingManager"));
        Assert.Same(first, Manager());
        Assert.Same(hat, first.MainHatP1);
        Assert.Same(GameObject.Find("ClothingSelectionP1"), first.SelectP1);
    }

    [Fact]
    public void CountdownShowsFourSpritesASecondApartWithItsSoundThenHides()
    {
        // Half a second after the load, the countdown shows its first sprite.
        Run("click Start", "click Ready", "wait 0.5");
        var image = GameObject.Find("Countdown").GetComponent<Image>();
        var input = Fighter(1).GetComponent<InputHandler>();
        Assert.Same(input.countDownClip, Fighter(1).GetComponent<AudioSource>().clip);
        for (var i = 0; i < 4; i++)
        {
            Assert.Same(input.countdownsprites[i], image.sprite);
            Assert.True(image.enabled);
            // Ten frames advance the countdown one sprite; after the fourth, the image is
            // disabled.
            Run("wait 1");
        }
        Assert.False(image.enabled);
    }

    [Fact]
    public void CountdownHoldsInputBackUntilFourSeconds()
    {
        // The first press comes just before four seconds after the fight loads and is ignored; the
        // second comes just after and starts a punch.
        Run("click Start", "click Ready", "wait 3.8", "press HighPunch1");
        Assert.Equal(0, Move(1));
        Run("release HighPunch1", "wait 0.2", "press HighPunch1");
        Assert.NotEqual(0, Move(1));
    }

    [Fact]
    public void PunchHitsTheOtherFighterForTenMovingTheClothesThenIdles()
    {
        ToFight();
        var hat = Fighter(1).Head.transform;
        // A high punch may be move 1 or 2, and the clip's first frame already shifts the clothes
        // away from x -3.
        Run("press HighPunch1");
        Assert.Contains(Move(1), new[] { 1, 2 });
        Assert.NotEqual(-3f, hat.position.x);
        // Two more frames reach clip frame 2, where the hit lands for 10 damage with the Hit clip.
        Run("wait 0.2");
        Assert.Equal(90, Fighter(2).Health);
        Assert.Same(Fighter(2).Hit, Fighter(2).GetComponent<AudioSource>().clip);
        // Frames 3 and 4 move the clothes back and return to idle; the comparison allows float
        // error to four decimals.
        Run("wait 0.2");
        Assert.Equal(0, Move(1));
        Assert.Equal(-3f, hat.position.x, 4);
    }

    [Fact]
    public void BlockOfThePunchesHeightTakesTwoWithTheBlockSound()
    {
        ToFight();
        Run("press HighBlock2");
        Punch("HighPunch1");
        // A block at the matching height cuts the damage to 2, which takes one health block.
        Assert.Equal(98, Fighter(2).Health);
        Assert.Equal(49, Blocks(2));
        Assert.Same(Fighter(2).Block, Fighter(2).GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void WrongHeightTakesFullDamageAndTheLatestHeldBlockWins()
    {
        ToFight();
        Run("press HighBlock2");
        // A low punch against a high block does the full 10 damage and takes three blocks.
        Punch("LowPunch1");
        Assert.Equal(90, Fighter(2).Health);
        Assert.Equal(47, Blocks(2));
        // With both blocks held, the low one, pressed last, now stops the low punch: 90 to 88.
        Run("press LowBlock2");
        Punch("LowPunch1");
        Assert.Equal(88, Fighter(2).Health);
        // Releasing the low block leaves the high block held, and the extra frame lets it take
        // effect, so the high punch is blocked: 88 to 86.
        Run("release LowBlock2", "wait 0.1");
        Punch("HighPunch1");
        Assert.Equal(86, Fighter(2).Health);
    }

    [Fact]
    public void NoBlockWhilePunching()
    {
        ToFight();
        // P1's hit lands on the third frame while P2 is still punching, so P2 takes the full 10;
        // the block P1 presses next, mid-punch, does not stop P2's hit.
        Run("press HighPunch1", "press HighPunch2", "wait 0.1");
        Assert.Equal(90, Fighter(2).Health);
        Run("press HighBlock1");
        Assert.Equal(90, Fighter(1).Health);
    }

    [Fact]
    public void HealthBarsAreBuiltAndAHitTakesThreeBlocks()
    {
        ToFight();
        // Each bar starts with all 50 blocks shown.
        Assert.Equal(50, Blocks(1));
        Assert.Equal(50, Blocks(2));
        Punch("HighPunch2");
        Assert.Equal(47, Blocks(1));
    }

    [Fact]
    public void BarOneEmptiesDownwardBarTwoUpwardAndBothStopAtTheEnd()
    {
        ToFight();
        // RemoveHP takes the bar's player and a block count: bar 1 clears blocks 49 and 48, bar 2
        // clears 0 and 1, and oversized or extra removals stop at empty.
        Bar(1).RemoveHP(1, 2);
        Bar(2).RemoveHP(2, 2);
        Assert.False(Bar(1).HealthBlocks[48].activeSelf);
        Assert.True(Bar(1).HealthBlocks[47].activeSelf);
        Assert.False(Bar(2).HealthBlocks[1].activeSelf);
        Assert.True(Bar(2).HealthBlocks[2].activeSelf);
        Bar(1).RemoveHP(1, 60);
        Bar(2).RemoveHP(2, 60);
        Bar(1).RemoveHP(1, 1);
        Assert.Equal(0, Blocks(1));
        Assert.Equal(0, Blocks(2));
    }

    [Fact]
    public void KnockoutStripsTheFighterPieceByPieceThenDestroysIt()
    {
        ToFight();
        var p2 = Fighter(2);
        // Seven hits of 10 leave 30 health, which drops the head to x 6 and puts on the pixel
        // head; 20 drops the chest, 10 the legs, and 0 destroys the fighter and its children.
        for (var hit = 0; hit < 7; hit++)
        {
            Punch("HighPunch1");
        }
        Assert.False(Worn(p2.Head));
        Assert.Equal(6f, p2.Head.transform.position.x);
        Assert.True(WearsPixel(p2, "PixelHead"));
        Assert.True(Worn(p2.Chest));
        Punch("HighPunch1");
        Assert.False(Worn(p2.Chest));
        Assert.True(WearsPixel(p2, "PixelBody"));
        Assert.True(Worn(p2.Leg));
        Punch("HighPunch1");
        Assert.False(Worn(p2.Leg));
        Assert.True(WearsPixel(p2, "PixelLegs"));
        Assert.NotNull(GameObject.Find("Player2"));
        Punch("HighPunch1");
        Assert.Null(GameObject.Find("Player2"));
        Assert.Null(GameObject.Find("PixelHead(Clone)"));
    }

    [Fact]
    public void EachHitDropsAtMostOnePiece()
    {
        ToFight();
        var p2 = Fighter(2);
        // From 24, a blocked hit to 22 drops only the chest; the next hits, to 12 and 2, drop the
        // head and then the legs.
        p2.Health = 24;
        Run("press HighBlock2");
        Punch("HighPunch1");
        Assert.Equal(22, p2.Health);
        Assert.False(Worn(p2.Chest));
        Assert.True(Worn(p2.Head) && Worn(p2.Leg));
        Run("release HighBlock2", "wait 0.1");
        Punch("HighPunch1");
        Assert.False(Worn(p2.Head));
        Assert.True(Worn(p2.Leg));
        Punch("HighPunch1");
        Assert.False(Worn(p2.Leg));
        Assert.True(WearsPixel(p2, "PixelLegs"));
    }

    [Fact]
    public void KnockoutEndsTheFightOnceAndItsButtonsLeadOn()
    {
        // Console output is captured to count the win sound's log line, and restored in finally
        // even if the test throws.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            ToFight();
            for (var hit = 0; hit < 10; hit++)
            {
                Punch("HighPunch1");
            }
            // An extra second after the knockout shows that the win sound does not play again.
            Run("wait 1");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("Player 1 wins!!", EndText());
        // AudioSource.Play logs the source's name and the clip's name.
        Assert.Single(Regex.Matches(output.ToString(), "EndGame plays Player1Wins"));
        var manager = Manager();
        // Continue returns to the selection scene with the same manager.
        Run("click Continue");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Same(manager, Manager());
        // In a fresh run, P1's hat starts at the first item, so left wraps to the Crown.
        Run("click P1HatLeft", "click Ready", "wait 4.1");
        Assert.Equal("Crown(Clone)", Fighter(1).Head.name);
        Fighter(1).Health = 10;
        Punch("HighPunch2");
        Assert.Equal("Player 2 wins!!", EndText());
        // Quit on the end screen loads the menu instead of quitting.
        Run("click Quit");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void BothFallingTogetherIsATie()
    {
        ToFight();
        Fighter(1).Health = 10;
        Fighter(2).Health = 10;
        // Both punches start on the same frame and land together two frames later, taking both
        // fighters from 10 to 0 at once.
        Run("press HighPunch1 HighPunch2", "wait 0.2");
        Assert.Equal("Tie!!", EndText());
        Assert.Equal("Draw", GameObject.Find("EndGame").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void InputIsIgnoredOnTheEndScreen()
    {
        ToFight();
        Fighter(2).Health = 10;
        Punch("HighPunch1");
        // After the knockout, a new press no longer starts a punch.
        Run("press HighPunch1");
        Assert.Equal(0, Move(1));
    }
}
