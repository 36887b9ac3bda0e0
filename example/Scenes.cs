/*
 * Builds the three scenes; SceneManager calls these builders when a level loads. Each builder
 * creates game objects, adds the game's scripts and wires them: public fields directly, private
 * ones through reflection, and button handlers through Clickable. Clothing pieces and the health
 * block are prefabs kept out of the scene, for the scripts to copy with Instantiate. Every object
 * gets a fixed name, because the host's click command and the tests look objects up by those
 * names.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code with the names, tags and inspector values the scripts expect.
/// Art and sound are named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>Scene 0, the main menu.</summary>
    public static void Menu()
    {
        var menu = new GameObject("MainMenu");
        // The handler is a delegate bound to this LoadLevel component, so clicking Start calls
        // Load on it.
        Button("Start", menu.AddComponent<LoadLevel>().Load);
        Button("Quit", menu.AddComponent<scriptButtonQuit>().onClick);
    }

    /// <summary>Scene 1, clothing selection: the manager with its catalogue, and a panel of selectors for each player.</summary>
    public static void Selection()
    {
        // The tests expect only this first manager, found by its tag, to remain after the
        // selection scene is built again.
        var manager = new GameObject("ClothingManager") { tag = "ClothingManager" }.AddComponent<ClothingManager>();
        // Catalogue pieces are hidden prefabs at head, body and leg heights of 1.6, 0.6 and -0.6.
        manager.HatList.AddRange(new[] { "TopHat", "Cap", "Crown" }.Select(name => Piece(name, 1.6f, false)));
        manager.BodyList.AddRange(new[] { "TShirt", "Hoodie", "Tuxedo" }.Select(name => Piece(name, 0.6f, false)));
        manager.LegsList.AddRange(new[] { "Jeans", "Shorts", "Kilt" }.Select(name => Piece(name, -0.6f, false)));
        // Both panels are built alike, with names prefixed by the player, such as "P1HatLeft" or
        // "P2LegsPreview".
        foreach (var player in new[] { "P1", "P2" })
        {
            var panel = new GameObject("ClothingSelection" + player);
            var hat = panel.AddComponent<HatSelect>();
            hat.Hat = Preview(player + "HatPreview", panel);
            // The buttons are children of the panel, so while the panel is inactive they cannot be
            // found or clicked.
            hat.Left = Button(player + "HatLeft", hat.LeftButton, panel);
            hat.Right = Button(player + "HatRight", hat.RightButton, panel);
            var body = panel.AddComponent<BodySelect>();
            body.Body = Preview(player + "BodyPreview", panel);
            body.LeftBodyButton = Button(player + "BodyLeft", body.LeftButton, panel);
            body.RightBodyButton = Button(player + "BodyRight", body.RightButton, panel);
            var legs = panel.AddComponent<LegsSelect>();
            legs.Leg = Preview(player + "LegsPreview", panel);
            legs.LeftLegsButton = Button(player + "LegsLeft", legs.LeftButton, panel);
            legs.RightLegsButton = Button(player + "LegsRight", legs.RightButton, panel);
        }
        var scene = new GameObject("ClothingScene");
        Button("Ready", scene.AddComponent<ClothingScene>().Ready);
        var loader = scene.AddComponent<LoadOnClick>();
        // A lambda is used because LoadScene takes the level as an argument; 0 is the menu.
        Button("Back", () => loader.LoadScene(0));
    }

    /// <summary>Scene 2, the fight: two fighters, their health bars, the countdown and the end screen, shown on load.</summary>
    public static void Fight()
    {
        var endGameUI = new GameObject("EndGameUI");
        // The text and, further down, the Quit and Continue buttons hang under EndGameUI, so they
        // show and respond only while it is active.
        var endGameText = Child("EndGameText", endGameUI).AddComponent<Text>();
        var countdown = new GameObject("Countdown").AddComponent<Image>();
        // The countdown sprites are in the order 3, 2, 1, Fight.
        var countdownSprites = new[] { "3", "2", "1", "Fight" }.Select(name => new Sprite { name = "Countdown" + name }).ToArray();
        // The health block stays a prefab outside the scene, so HealthUI has to copy it with
        // Instantiate before it shows.
        var healthBlock = GameObject.CreatePrefab("HealthBlock");
        healthBlock.AddComponent<Image>().sprite = new Sprite { name = "HealthBlock" };
        var fighters = new PlayerManager[2];
        for (var id = 1; id <= 2; id++)
        {
            // Player 1 stands at x -3 with its bar at -5, and Player 2 at 3 with its bar at 5.
            var side = id == 1 ? -1 : 1;
            var player = new GameObject("Player" + id) { tag = "Player" };
            player.transform.position = new Vector3(side * 3, 0);
            player.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Fighter" + id };
            player.AddComponent<Animator>();
            player.AddComponent<AudioSource>();
            // Both fighters are kept for EndGame, which is wired after the loop.
            var fighter = fighters[id - 1] = player.AddComponent<PlayerManager>();
            fighter.Hit = new AudioClip { name = "Hit" };
            fighter.Block = new AudioClip { name = "Block" };
            // Pixel pieces start visible and carry no Clothing component, unlike the catalogue
            // pieces.
            fighter.PixelHead = Piece("PixelHead", 1.6f, true);
            fighter.PixelBody = Piece("PixelBody", 0.6f, true);
            fighter.PixelLegs = Piece("PixelLegs", -0.6f, true);
            // The drop X is the side times the distance; for example, Player 2's head drops at (6,
            // -2).
            foreach (var (part, distance) in new[] { ("Head", 6), ("Chest", 7), ("Leg", 8) })
            {
                // The drop points are private inspector values, on the floor beside the fighter.
                SetField(fighter, part + "X", side * distance);
                SetField(fighter, part + "Y", -2);
            }
            // Both InputHandlers share one end screen, one countdown image and one sprite array.
            var input = player.AddComponent<InputHandler>();
            input.playerID = id;
            input.EndGameUI = endGameUI;
            input.CountDownImage = countdown;
            input.countdownsprites = countdownSprites;
            input.countDownClip = new AudioClip { name = "Countdown" };
            // Frames update components in the order they were added, so FighterAnimation, added
            // last, reads the animator after InputHandler and PlayerManager have run that frame.
            player.AddComponent<FighterAnimation>();

            var bar = new GameObject("HPBar" + id);
            // Adding a RectTransform replaces the object's transform, so the position has to be
            // set after this line; a position set earlier would be lost.
            bar.AddComponent<RectTransform>().sizeDelta = new Vector2(580, 30);
            bar.transform.position = new Vector3(side * 5, 4);
            var health = bar.AddComponent<HealthUI>();
            health.HealthBlock = healthBlock;
            // Bar 1 starts emptying from block 49 down and bar 2 from block 0 up, across 50
            // blocks.
            health.currentBlockIndex = id == 1 ? 49 : 0;
        }
        var endGameObject = new GameObject("EndGame");
        // EndGame has its own AudioSource, so the win and draw clips play from the EndGame object.
        endGameObject.AddComponent<AudioSource>();
        var endGame = endGameObject.AddComponent<EndGame>();
        endGame.P1 = fighters[0];
        endGame.P2 = fighters[1];
        endGame.EndGameText = endGameText;
        endGame.EndGameUI = endGameUI;
        endGame.Player1Wins = new AudioClip { name = "Player1Wins" };
        endGame.Player2Wins = new AudioClip { name = "Player2Wins" };
        endGame.DrawAudio = new AudioClip { name = "Draw" };
        Button("Quit", endGame.QuitButtonClicked, endGameUI);
        Button("Continue", endGame.ContinueButtonClicked, endGameUI);
    }

    /// <summary>A clothing prefab: its sprite, hidden until worn unless shown, and its offset on the body.</summary>
    static GameObject Piece(string name, float offsetY, bool shown)
    {
        // A prefab gets no frames and cannot be found until it is copied into the scene.
        var piece = GameObject.CreatePrefab(name);
        var sprite = piece.AddComponent<SpriteRenderer>();
        sprite.sprite = new Sprite { name = name };
        // Catalogue pieces stay hidden until worn; pixel pieces are shown from the start.
        sprite.enabled = shown;
        piece.AddComponent<ClothesScript>().LocalY = offsetY;
        // Only wearable catalogue pieces get a Clothing component.
        if (!shown)
        {
            piece.AddComponent<Clothing>();
        }
        return piece;
    }

    static GameObject Preview(string name, GameObject panel)
    {
        var preview = Child(name, panel);
        // The image has no sprite until a selector sets one, and until then the show listing skips
        // it.
        preview.AddComponent<Image>();
        return preview;
    }

    static GameObject Button(string name, Action onClick, GameObject parent = null)
    {
        // Buttons without a parent are scene roots; the others are made children of the given
        // object.
        var button = parent == null ? new GameObject(name) : Child(name, parent);
        button.AddComponent<Clickable>().onClick = onClick;
        return button;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void SetField(object target, string field, int value)
    {
        // The lookup covers only non-public instance fields, so a misspelt name makes GetField
        // return null and SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
