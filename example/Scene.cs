// The engine's part for the start and the tests: builds the game's scene in code, wired as the game's
// scene would be, hands typed commands to it as the player's input, and prints what the screen shows.
using System;
using System.Linq;
using Elreno.Adrotator;
using UnityEngine;

public class GameScene
{
    /// <summary>
    /// Jewel colours: the jewel at column c, row r takes Colors[(c + 2r) % 6], so (1, 2) gets index
    /// 5, white, and the centre (2, 2) gets index 0, blue. The bomb sprites follow this order,
    /// which Bomb.SetColor's index relies on.
    /// </summary>
    public static readonly string[] Colors = { "blue", "red", "green", "pink", "yellow", "white" };

    public readonly GameManager Game;
    public readonly Level Board;
    /// <summary>
    /// Three pooled bombs, kept inactive so Level's jewel lookups pass over them until one is
    /// activated.
    /// </summary>
    public readonly Jewel[] Bombs = new Jewel[3];
    public readonly BombGuardian Guardian;
    public readonly BlockBreak Block;
    public readonly Bottle Bottle;
    public readonly MenuSun Sun;
    public readonly MovingLeaf Leaf;
    public readonly ShopCoins Coins;
    public readonly Sparkle Sparkle;
    public readonly Leaderboards Leaderboards;
    public readonly MyAdRotator Ads;

    /// <summary>
    /// The sound manager comes first because the next lines write SoundManager.current straight
    /// after AddComponent, which works only if its Awake has already run.
    /// </summary>
    public GameScene(int columns = 5, int rows = 5)
    {
        Engine.NewScene();
        GameObject sound = new GameObject("SoundManager", typeof(AudioSource));
        sound.AddComponent<SoundManager>();
        SoundManager.current.HitFireSound = new AudioClip("hit-fire");
        SoundManager.current.BombExplosionSound = new AudioClip("bomb-explosion");

        GameObject game = new GameObject("GameManager");
        Game = game.AddComponent<GameManager>();
        // The board starts inactive so Columns and Rows are set before Level.Awake sizes its ghost
        // grid from them; woken at once, the grid would take the default 8 by 8.
        Board = Child(game, "Board", false).AddComponent<Level>();
        Board.Columns = columns;
        Board.Rows = rows;
        // One code per cell, 25 on the default board; a nonzero code makes the cell part of the
        // board, which Ghost.GetDestination needs before a ghost can step there.
        Board.MapCodes = Enumerable.Repeat(1, columns * rows).ToArray();
        Board.gameObject.SetActive(true);
        Game.level = Board;
        for (int c = 0; c < columns; c++)
        {
            for (int r = 0; r < rows; r++)
            {
                AddJewel(Colors[(c + 2 * r) % Colors.Length], c, r);
            }
        }
        Sprite[] bombSprites = Colors.Select(c => new Sprite("bomb-" + c)).ToArray();
        for (int i = 0; i < Bombs.Length; i++)
        {
            // Bombs sit in cell (0, 0) beside the blue jewel; GetJewel still returns that jewel
            // because inactive bombs are skipped, and PoolManager hands out only inactive bombs.
            Bombs[i] = AddJewel("bomb", 0, 0);
            Bombs[i].IsBomb = true;
            // CellText reads BombPref.MovesLeft for every bomb jewel, so each bomb needs this
            // component.
            Bombs[i].BombPref = Bombs[i].gameObject.AddComponent<Bomb>();
            Bombs[i].BombPref.BombSprites = bombSprites;
            Bombs[i].BombPref.BombSpriteRenderer = Bombs[i].gameObject.AddComponent<SpriteRenderer>();
            Bombs[i].gameObject.SetActive(false);
        }
        game.AddComponent<PoolManager>().Bombs = Bombs;

        GameObject guardian = new GameObject("Guardian", typeof(Animator));
        guardian.transform.position = new Vector3(2, 2, 0.5f);
        Guardian = guardian.AddComponent<BombGuardian>();
        // The guardian's own cell and the board's ghost grid must name the same cell, matching its
        // position; the grid call needs the board already activated, since Level.Awake allocates
        // the grid.
        Guardian.column = Guardian.row = 2;
        Board.SetGhostLocation(Guardian, 2, 2);
        Guardian.DamageBodies = new[] { new Sprite("guardian"), new Sprite("guardian-hit-1"), new Sprite("guardian-hit-2") };
        Guardian.bodySpriteRenderer = Child(guardian, "Body").AddComponent<SpriteRenderer>();
        Guardian.bodySpriteRenderer.sprite = Guardian.DamageBodies[0];
        Guardian.HitSounds = new[] { new AudioClip("guardian-hit") };
        Guardian.BombSprites = bombSprites;
        Guardian.BatBomb = Child(guardian, "BatBomb", false);
        Guardian.BatBombSpriteRenderer = Guardian.BatBomb.AddComponent<SpriteRenderer>();
        Guardian.HitEffect = Child(guardian, "HitEffect", false);
        Guardian.DestroyEffect2 = Child(guardian, "DestroyEffect2", false);
        Guardian.Explosion = Child(guardian, "Explosion", false);
        for (int i = 0; i < 3; i++)
        {
            Child(Guardian.Explosion, "Shard").AddComponent<Rigidbody2D>();
        }

        GameObject block = new GameObject("Block");
        block.transform.position = new Vector3(3, 6, 0);
        Block = block.AddComponent<BlockBreak>();
        // Three pieces at local x -0.5, 0 and 0.5 around the block; Show prints each piece's force
        // and torque.
        Block.RigidBodies = new[] { -0.5f, 0, 0.5f }.Select(x =>
        {
            GameObject piece = Child(block, "Piece");
            piece.transform.localPosition = new Vector3(x, 0, 0);
            return piece.AddComponent<Rigidbody2D>();
        }).ToArray();

        GameObject bottle = new GameObject("Bottle");
        bottle.transform.position = new Vector3(0, -3, 0);
        Bottle = bottle.AddComponent<Bottle>();
        Bottle.AllowMove = Bottle.AllowFloat = true;
        Sun = new GameObject("MenuSun").AddComponent<MenuSun>();
        Leaf = new GameObject("Leaf", typeof(RectTransform)).AddComponent<MovingLeaf>();

        GameObject coins = new GameObject("ShopCoins");
        Coins = coins.AddComponent<ShopCoins>();
        // Six digit renderers, all at local x 0 because Child zeroes positions; CoinsText sorts by
        // x, and OrderBy is stable, so tied digits keep creation order.
        Coins.digits = Enumerable.Range(0, 6).Select(i => Child(coins, "Digit").AddComponent<SpriteRenderer>()).ToArray();
        // Sprite i is named i, so CoinsText reads the number back by joining sprite names.
        Coins.numbers = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();
        Coins.SetCoins(0);

        Sparkle = new GameObject("Sparkle", typeof(SpriteRenderer)).AddComponent<Sparkle>();
        Sparkle.StartDelay = 0.5f;

        Leaderboards = new GameObject("Leaderboards").AddComponent<Leaderboards>();
        new GameObject("ScoreManager").AddComponent<ScoreManager>();

        GameObject ads = new GameObject("AdRotator");
        Ads = ads.AddComponent<MyAdRotator>();
        // Once a banner is asked for, MyAdRotator.Update asks again every 30 seconds of game time.
        Ads.RefreshInterval = 30;
        // The rotator's Start, not this constructor, enables these adapters and makes the first
        // interstitial and video requests, always in its own fixed order whatever order they are
        // added in.
        ads.AddComponent<Admob>();
        ads.AddComponent<FacebookAds>();
        ads.AddComponent<ChartboostAds>();
        ads.AddComponent<UnityAds>();
        ads.AddComponent<VungleAds>();
    }

    public const string Help = "commands: frames N | move | hit P | coins add|deduct|set N | leaf X Y | stars LEVEL N"
        + " | leaderboard submit|show | ad banner|interstitial|video"
        + " | nofill admob|facebook|chartboost|unity|vungle on|off | pause on|off | show";

    /// <summary>
    /// One typed command, as the player's input between frames.
    /// </summary>
    public void Command(string line)
    {
        // command is every word but the last and last is the final word, so "coins add 5" gives
        // command "coins add", last "5", number 5.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = string.Join(" ", words.Take(words.Length - 1));
        // An empty line leaves words empty, so command and last are both empty and the line ends
        // at the Help output.
        string last = words.Length > 0 ? words[^1] : "";
        bool numbered = int.TryParse(last, out int number);
        // One-word commands such as move and show have an empty command part, so they are matched
        // on the trimmed line instead.
        if (command == "frames" && numbered)
        {
            Engine.RunFrames(number);
            Console.WriteLine($"frame {Engine.frameCount}, {Time.time:0.00} s");
        }
        else if (line.Trim() == "move")
        {
            // A move only raises the count; each counting bomb subtracts the rise from MovesLeft
            // on its next Update, so the effect shows after frames run.
            Game.LevelMoveStats++;
            Console.WriteLine($"moves: {Game.LevelMoveStats}");
        }
        else if (command == "hit" && numbered)
        {
            // Unity's object test: a destroyed guardian reads as false, and GuardianText then
            // prints destroyed.
            if (Guardian)
            {
                Guardian.OnHit(number);
            }
            Console.WriteLine("guardian: " + GuardianText());
        }
        else if (command is "coins add" or "coins deduct" or "coins set" && numbered)
        {
            if (command == "coins add")
            {
                Coins.AddCoins(number);
            }
            else if (command == "coins deduct")
            {
                Coins.DeductCoins(number);
            }
            else
            {
                Coins.SetCoins(number);
            }
            Console.WriteLine($"coins: {Coins.GetCoins()}, shown {CoinsText()}");
        }
        else if (words.Length == 3 && words[0] == "leaf" && float.TryParse(words[1], out float x) && float.TryParse(last, out float y))
        {
            Leaf.transform.position = new Vector3(x, y, 0);
        }
        else if (words.Length == 3 && words[0] == "stars" && int.TryParse(words[1], out int level) && numbered)
        {
            // A level's stars only rise: 3 then 2 on level 1 leaves the total at 3.
            ScoreManager.instance().SetLevelStars(level, number);
            Console.WriteLine("total stars: " + ScoreManager.instance().GetTotalCollectedStars());
        }
        else if (command == "leaderboard" && last == "submit")
        {
            Leaderboards.SubmitLeaderBoardScore();
        }
        else if (command == "leaderboard" && last == "show")
        {
            Leaderboards.ShowLeaderboards();
        }
        else if (command == "ad" && last == "banner")
        {
            Ads.ShowBanner();
            // Prints the network the rotator records as shown when ShowBanner returns; a later
            // answer can change it.
            Console.WriteLine("banner: " + (Ads.BannerNetwork ?? "none"));
        }
        else if (command == "ad" && last == "interstitial")
        {
            Ads.ShowInterstitial();
        }
        else if (command == "ad" && last == "video")
        {
            // The rotator holds this callback until the video closes, and it prints the amount if
            // a reward arrives first.
            Ads.ShowVideo(amount => Console.WriteLine("reward: " + amount));
        }
        else if (command is "nofill admob" or "nofill facebook" or "nofill chartboost" or "nofill unity" or "nofill vungle"
            && last is "on" or "off")
        {
            // words[1] is the network name, since command is two words here.
            SetNoFill(words[1], last == "on");
        }
        else if (command == "pause" && last is "on" or "off")
        {
            // Here "or" combines patterns, so the test is command pause and last either on or off.
            Engine.Pause(last == "on");
        }
        else if (line.Trim() == "show")
        {
            Show();
        }
        else
        {
            Console.WriteLine(Help);
        }
    }

    static void SetNoFill(string network, bool on)
    {
        // Command passes only the five listed names, so the default case serves vungle.
        switch (network)
        {
            case "admob": GoogleMobileAds.Api.MobileAds.NoFill = on; break;
            case "facebook": AudienceNetwork.AdSettings.NoFill = on; break;
            case "chartboost": ChartboostSDK.Chartboost.NoFill = on; break;
            case "unity": UnityEngine.Advertisements.Advertisement.NoFill = on; break;
            default: Vungle.NoFill = on; break;
        }
    }

    public void Show()
    {
        Console.WriteLine($"board (top row first), mode {Game.GameMode}, moves {Game.LevelMoveStats}:");
        // A jewel's y position is its row, so rows print from the top down and row 0 comes last.
        for (int r = Board.Rows - 1; r >= 0; r--)
        {
            // Cells are padded to 9 characters so columns line up, such as G:yellow.
            Console.WriteLine("  " + string.Join(" ", Enumerable.Range(0, Board.Columns).Select(c => CellText(c, r).PadRight(9))));
        }
        Console.WriteLine("guardian: " + GuardianText());
        Console.WriteLine($"block: {(Block.gameObject.activeSelf ? "shown" : "hidden")}; pieces: "
            + string.Join(", ", Block.RigidBodies.Select(b => $"force {b.force} torque {b.torque:0}")));
        Console.WriteLine($"bottle: {Bottle.transform.position}");
        Console.WriteLine($"sun: {Sun.transform.rotation.eulerAngles.z:0.0} degrees");
        Console.WriteLine($"leaf: {Leaf.transform.position}, {Leaf.transform.rotation.eulerAngles.z:0.0} degrees");
        Console.WriteLine($"sparkle: {(Sparkle.GetComponent<Renderer>().enabled ? "shown" : "hidden")}, "
            + $"scale {Sparkle.transform.localScale.x:0.00}, {Sparkle.transform.rotation.eulerAngles.z:0} degrees");
        Console.WriteLine("coins: " + CoinsText());
        Console.WriteLine("banner: " + (Ads.BannerNetwork ?? "none"));
    }

    string CellText(int column, int row)
    {
        Jewel jewel = Board.GetJewel(column, row);
        // An empty cell shows ".", a jewel its colour tag, an active bomb tag*N with N moves left,
        // such as bomb*5 after CountDown with the default Moves.
        string text = !jewel ? "." : jewel.IsBomb ? $"{jewel.tag}*{jewel.BombPref.MovesLeft}" : jewel.tag;
        // A ghost's cell is prefixed G:, so the start cell (2, 2) prints G:blue.
        return Board.GetGhost(column, row) ? "G:" + text : text;
    }

    string GuardianText()
    {
        if (!Guardian)
        {
            return "destroyed";
        }
        string bomb = Guardian.BatBomb.activeSelf ? Guardian.BatBomb.tag + " bomb" : "no bomb";
        return $"cell ({Guardian.column}, {Guardian.row}) at {Guardian.transform.position}, hit points {Guardian.HitPoints}, "
            + $"body {Guardian.bodySpriteRenderer.sprite.name}, {bomb}";
    }

    /// <summary>
    /// The digits shown, left to right.
    /// </summary>
    public string CoinsText()
    {
        // Only enabled digits count, ordered left to right by local x; joining their sprite names
        // gives the shown number, such as 120.
        return string.Concat(Coins.digits.Where(d => d.enabled).OrderBy(d => d.transform.localPosition.x).Select(d => d.sprite.name));
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        // Parent first, then local position zero, so the child starts exactly at its parent's
        // position.
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.SetActive(active);
        return child;
    }

    Jewel AddJewel(string color, int column, int row)
    {
        GameObject obj = Child(Board.gameObject, color);
        // The tag is set before AddComponent because Jewel.Awake copies it into color.
        obj.tag = color;
        // The board sits at the origin, so world position equals cell coordinates.
        obj.transform.position = new Vector3(column, row, 0);
        Jewel jewel = obj.AddComponent<Jewel>();
        jewel.column = column;
        jewel.row = row;
        return jewel;
    }
}
