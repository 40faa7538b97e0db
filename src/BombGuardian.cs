/*
 * A board enemy that takes hits, moves between grid cells and drops colored bombs. Update watches
 * the game's move counter and calls MoveAround after the counter changes while the board is
 * landed. MoveAround sets isMoving and starts the _MoveAround coroutine, which walks to the cell
 * from GetDestination. It then either swaps the jewel underneath for a pooled bomb of the carried
 * color, or flies off screen to pick up a new color. OnHit counts down HitPoints with a shake from
 * ShowHitEffect and calls Explode on the last hit, ignoring hits while isMoving is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombGuardian : Ghost
{
    public GameObject Explosion;
    public GameObject HitEffect;
    public GameObject DestroyEffect2;
    protected bool isDestroyed;
    /// <summary>
    /// Hits left. At 3 or 2 an accepted hit costs one point and swaps the damage sprite; at any
    /// other value the next accepted hit explodes the guardian.
    /// </summary>
    public int HitPoints = 3;
    /// <summary>
    /// Time.time of the last accepted hit, used for the 0.4 second hit cooldown.
    /// </summary>
    protected float LastHitTime;
    /// <summary>
    /// True from MoveAround until _MoveAround finishes, including the chained second move after a
    /// bomb is placed; it blocks both new moves and hits.
    /// </summary>
    protected bool isMoving;
    protected float MoveInterval = 10f;
    protected float NextMove;
    public AudioClip[] HitSounds;

    /// <summary>
    /// The carried bomb. While active, its tag holds the color to place; while inactive, the next
    /// move flies off to fetch a new color.
    /// </summary>
    public GameObject BatBomb;
    public SpriteRenderer BatBombSpriteRenderer;
    /// <summary>
    /// Indexed by color in the order blue, red, green, pink, yellow, white, matching the switch in
    /// _MoveAround.
    /// </summary>
    public Sprite[] BombSprites;

    Animator anim;
    public SpriteRenderer bodySpriteRenderer;
    /// <summary>
    /// Index 1 is shown after the first hit and index 2 after the second.
    /// </summary>
    public Sprite[] DamageBodies;

    bool lastMoved;


    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        NextMove = MoveInterval + Random.Range(2f, 4.5f);
        // Records the current counter so that no move happens until the counter changes.
        lastLevelMoveCount = GameManager.current.LevelMoveStats;
    }

    void Update()
    {
        if (GameManager.current.GameMode != GameManager.GameModes.Play)
        {
            return;
        }

        if (!GameManager.current.AllowMove)
        {
            return;
        }

        NextMove -= Time.deltaTime;
        NextMove = 0;

        // Moves are triggered by LevelMoveStats differing from the recorded count while the board
        // is landed.
        if (NextMove <= 0 && GameManager.current.IsLanded && lastLevelMoveCount != GameManager.current.LevelMoveStats)
        {
            // A qualifying frame right after a move only clears lastMoved and does not record the
            // count. The next frame therefore still sees the change and moves, so each later move
            // comes one frame after the counter changes.
            if (!lastMoved)
            {
                lastLevelMoveCount = GameManager.current.LevelMoveStats;
                MoveAround();
                NextMove = MoveInterval + Random.Range(0f, 5.5f);
                lastMoved = true;
            }
            else
            {
                lastMoved = false;
            }
        }
    }
    /// <summary>
    /// Static, so every BombGuardian reads and writes the same recorded count.
    /// </summary>
    static int lastLevelMoveCount = 0;


    public override void OnHit(int powerup)
    {
        if (isMoving)
        {
            return;
        }

        if (isDestroyed)
        {
            return;
        }

        // Only powerup 1 or 2 can damage the guardian.
        if (!((powerup == 1) || (powerup == 2)))
        {
            return;
        }

        // Example: after a hit at 5.0 s, a hit at 5.3 s is dropped because 5.0 > 4.9.
        if (LastHitTime > Time.time - 0.4f)
        {
            return;
        }

        LastHitTime = Time.time;

        if (HitPoints == 3) 
        {
            bodySpriteRenderer.sprite = DamageBodies[1];
            HitEffect.SetActive (true);
			SoundManager.current.PlaySound (HitSounds [0]);
            HitPoints = 2;
            StartCoroutine (ShowHitEffect ());
        } else if (HitPoints == 2) 
        {
            bodySpriteRenderer.sprite = DamageBodies[2];
            HitEffect.SetActive (true);
			SoundManager.current.PlaySound (HitSounds [0]);
            HitPoints = 1;
            StartCoroutine (ShowHitEffect ());
        }
        else 
        {
            Explode ();
        }

    }

    /// <summary>
    /// Freezes the animator, bobs the guardian up 0.25 units over five frames and back down over
    /// five, then restores the animator speed.
    /// </summary>
    IEnumerator ShowHitEffect()
    {
        anim.speed = 0;
        for (int i = 0; i < 5; i++)
        {
            transform.position += new Vector3(0, 0.05f, 0);
            yield return null;
        }

        for (int i = 0; i < 5; i++)
        {
            transform.position -= new Vector3(0, 0.05f, 0);
            yield return null;
        }
        anim.speed = 1f;
        yield return null;
    }

    public void MoveAround()
    {
        if (GameManager.current.GameMode != GameManager.GameModes.Play)
        {
            return;
        }
        if (isDestroyed)
        {
            return;
        }
        if (isMoving)
        {
            return;
        }
        // Set before the coroutine starts, so a second call made before the move finishes returns
        // early.
        isMoving = true;
        StartCoroutine(_MoveAround());
    }

    float moveSpeed = 1;

    IEnumerator _MoveAround()
    {
        bool bombPlaced = false;

        Level level = GameManager.current.getLevel();

        Vector2 destination = GetDestination();
        // A negative x skips the move and the bomb logic entirely, and isMoving is cleared at the
        // end.
        if (destination.x >= 0)
        {
            // Claims the new cell in the level's ghost map, then releases the old one.
            GameManager.current.getLevel().SetGhostLocation(this, (int)destination.x, (int)destination.y);
            GameManager.current.getLevel().SetGhostLocation(null, column, row);

            column = Mathf.FloorToInt(destination.x);
            row = Mathf.FloorToInt(destination.y);

            // The per-frame step scales with each axis's starting distance, so both axes arrive
            // together after about 1/moveSpeed seconds. Example: an x distance of 3 at moveSpeed 1
            // with 0.02 s frames moves 0.06 per frame and takes 50 frames.
            float xMoveSize = Mathf.Abs(transform.position.x - column);
            float yMoveSize = Mathf.Abs(transform.position.y - row);

            while (transform.position.x != column || transform.position.y != row)
            {
                Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, 0.5f);

                if (transform.position.x < column)
                {
                    newPosition.x += moveSpeed * Time.deltaTime * xMoveSize;
                    // Clamping stops the step from overshooting, so the exact equality test in the
                    // while loop can end.
                    if (newPosition.x > column)
                    {
                        newPosition.x = column;
                    }
                }
                else if (transform.position.x > column)
                {
                    newPosition.x -= moveSpeed * Time.deltaTime * xMoveSize;
                    if (newPosition.x < column)
                    {
                        newPosition.x = column;
                    }
                }

                if (transform.position.y < row)
                {
                    newPosition.y += moveSpeed * Time.deltaTime * yMoveSize;
                    if (newPosition.y > row)
                    {
                        newPosition.y = row;
                    }
                }
                else if (transform.position.y > row)
                {
                    newPosition.y -= moveSpeed * Time.deltaTime * yMoveSize;
                    if (newPosition.y < row)
                    {
                        newPosition.y = row;
                    }
                }

                transform.position = newPosition;

                yield return null;
            }

            if (BatBomb.activeSelf)
            {

                Jewel under = GameManager.current.getLevel().GetJewel(column, row);
                if (under)
                {
                    // Placing is blocked when any of the four neighbours already has the bomb's
                    // color, unless the jewel underneath has that color itself.
                    bool go = true;

                    if (level.GetJewel(column, row + 1) && level.GetJewel(column, row + 1).tag == BatBomb.tag)
                    {
                        go = false;
                    }

                    if (level.GetJewel(column, row - 1) && level.GetJewel(column, row - 1).tag == BatBomb.tag)
                    {
                        go = false;
                    }

                    if (level.GetJewel(column - 1, row) && level.GetJewel(column - 1, row).tag == BatBomb.tag)
                    {
                        go = false;
                    }

                    if (level.GetJewel(column + 1, row) && level.GetJewel(column + 1, row).tag == BatBomb.tag)
                    {
                        go = false;
                    }

                    if (under.tag == BatBomb.tag)
                    {
                        go = true;
                    }

                    // Orbs, fruit, destroyed or immovable jewels and existing bombs are never
                    // replaced, whatever the neighbour rule decided.
                    if (under.tag == "orb" || under.IsFruit || under.IsDestroyed || !under.AllowMove || under.IsBomb)
                    {
                        go = false;
                    }
                    // The integer Random.Range excludes 4 and returns 0 to 3, so only one in four
                    // eligible cells gets a bomb.
                    if (Random.Range(0, 4) != 1)
                    {
                        go = false;
                    }
                    if (go)
                    {
                        Jewel bomb = PoolManager.current.GetPooledBomb();
                        bomb.tag = bomb.color = BatBomb.tag;

                        // Writes map code 1 at the cell, colors the bomb, starts its countdown and
                        // places it at the replaced jewel's position before hiding that jewel.
                        level.setLevelMapCodeAtLocation(1, column, row);
                        bomb.BombPref.SetColor(BatBomb.tag);
                        bomb.MyGameObject.SetActive(true);
                        bomb.BombPref.CountDown();
                        bomb.column = column;
                        bomb.row = row;
                        bomb.MyTransform.position = new Vector2(under.column, under.row);
                        bomb.MyGameObject.SetActive(true);
                        bomb.IsLanded = true;

                        under.gameObject.SetActive(false);

                        BatBomb.SetActive(false);
                        // Chains another move with no bomb carried, so that move ends with a fetch
                        // trip. Setting bombPlaced leaves clearing isMoving to the chained
                        // coroutine.
                        StartCoroutine(_MoveAround());
                        bombPlaced = true;
                    }
                }
            }
            else
            {
                // Fetch trip: flies right at 4 × moveSpeed units per second until x reaches 11,
                // takes a random level color, then flies back to the starting x.
                float defaultPos = transform.position.x;
                while (transform.position.x < 11)
                {
                    transform.position += new Vector3(moveSpeed * 2 * Time.deltaTime * 2, 0, 0);
                    yield return null;
                }
                BatBomb.SetActive(true);
                BatBomb.tag = level.GetRandomJewelColor();
                // A tag not listed here keeps the previous sprite.
                switch(BatBomb.tag)
                {
                    case "blue":
                        BatBombSpriteRenderer.sprite = BombSprites[0];
                        break;
                    case "red":
                        BatBombSpriteRenderer.sprite = BombSprites[1];
                        break;
                    case "green":
                        BatBombSpriteRenderer.sprite = BombSprites[2];
                        break;
                    case "pink":
                        BatBombSpriteRenderer.sprite = BombSprites[3];
                        break;
                    case "yellow":
                        BatBombSpriteRenderer.sprite = BombSprites[4];
                        break;
                    case "white":
                        BatBombSpriteRenderer.sprite = BombSprites[5];
                        break;
                }

                while (transform.position.x > defaultPos)
                {
                    transform.position -= new Vector3(moveSpeed * 2 * Time.deltaTime * 2, 0, 0);
                    yield return null;
                }
                // Snaps to the start x because the last step can pass it.
                transform.position = new Vector3(defaultPos, transform.position.y, transform.position.z);

            }
        }

        if (!bombPlaced)
        {
            isMoving = false;
        }
        yield return null;
    }
   
    
    protected void Explode()
    {
        // If Explosion is unassigned, nothing happens, and isDestroyed is not set either.
        if (Explosion)
        {
            // Unparents the effects so that Destroy(gameObject) below does not remove them.
            DestroyEffect2.transform.parent = null;
            DestroyEffect2.SetActive(true);

            Explosion.transform.parent = null;
            Explosion.SetActive(true);

            foreach (Transform shard in Explosion.transform)
            {
                // Each child shard gets an upward push applied one unit below the guardian, which
                // also gives it spin.
                shard.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(0, 100),
                    new Vector2(transform.position.x, transform.position.y - 1));
            }
			SoundManager.current.PlayHitFireSound ();
			SoundManager.current.PlayBombExplosionSound ();
            isDestroyed = true;
            Destroy(gameObject);
        }
    }

}
