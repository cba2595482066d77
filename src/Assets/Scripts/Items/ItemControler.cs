/*
 * Pooled pickup. Install gives it gravity and a launch velocity, and after an optional delay marks
 * it collectable. Entering a trigger tagged MagnetAura makes it glide toward the aura's parent
 * object each physics step. Touching WallBottom returns it to the "Items" pool, whose despawn
 * callback resets it for reuse.
 */
using UnityEngine;
using System.Collections;


public class ItemControler : MonoBehaviour {

    public enum State
    {
        none,
        absorbed
    }
    public enum ItemID
    { 
        gold00,
        gold01,
        gold02,
        gold03,
        itemSpeedUp,
        itemDoubleBullet,
        itemMagnet,
        itemDoubleScore
    }

    public ItemID id;
    public GameObject effectCollected;

    public int goldBonus;
    public int scoreBonus;

    State state;
    bool isInstalled;
    bool canBeCollected;

    GameObject player;

    /// <summary>
    /// Cached in Awake because Reset and the absorb coroutine use it on every reuse.
    /// </summary>
    Rigidbody2D rigidbody2D;
    void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        Reset();
    }
    /// <summary>
    /// Returns a pooled item to its idle state. Unity also calls a method named Reset in the editor
    /// when the component is added or reset.
    /// </summary>
    void Reset()
    {
        isInstalled = false;
        state = State.none;
        canBeCollected = false;
        rigidbody2D.gravityScale = 0;
        StopAllCoroutines();
    }

    public bool CanBeCollected
    {
        get
        {
            return canBeCollected;
        }
    }
    /// <summary>
    /// Ignored once installed until a despawn Reset clears isInstalled, so a pooled item is
    /// launched once per spawn.
    /// </summary>
    public void Install(Vector2 _velocity, float _timeDelayToCanBeCollected = 0)
    {
        if (!isInstalled)
        {
            isInstalled = true;
            canBeCollected = false;
            rigidbody2D.gravityScale = 2f;
            rigidbody2D.velocity = _velocity;
            StartCoroutine(CheckCanCollected(_timeDelayToCanBeCollected));
        }
    }

    IEnumerator CheckCanCollected(float _timeDelayToCanBeCollected)
    {
		yield return new WaitForSeconds(_timeDelayToCanBeCollected);
        canBeCollected = true;
    }
    /// <summary>
    /// Needs the item installed and past its collect delay; further aura contacts while already
    /// absorbed are ignored.
    /// </summary>
    void SetUpAbsorbed(GameObject obj)
    {
        if (!isInstalled)
            return;
        if (!canBeCollected)
            return;
        if (state != State.absorbed)
        {
            state = State.absorbed;
            player = obj;
            rigidbody2D.velocity = new Vector2(0, 0);
            rigidbody2D.gravityScale = 0;
            StartCoroutine(DoActionAbsorbed());
        }
    }

    /// <summary>
    /// Each physics step moves the item 15 × fixedDeltaTime of the remaining gap; at a 0.02 s step
    /// that is 30%. If the target is destroyed, gravity comes back, but the state stays absorbed,
    /// so the loop keeps running until despawn.
    /// </summary>
    IEnumerator DoActionAbsorbed()
    {
        while (state == State.absorbed)
        {
            yield return new WaitForFixedUpdate();
            if (player != null)
            {
                transform.position = Vector3.Lerp(transform.position, player.transform.position, 15*Time.fixedDeltaTime);
            }
            else
            {
                rigidbody2D.gravityScale = 2;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("WallBottom"))
        {
            DestroyItem();
        }
        else if (other.CompareTag("MagnetAura"))
        {
            // The aura's collider sits on a child object, so its parent is taken as the object to
            // follow.
            SetUpAbsorbed(other.transform.parent.gameObject);
        }
    }
    public void DestroyItem()
    {
        // Skips items that are already inactive, so a second call does not despawn the same object
        // twice.
        if (!gameObject.activeSelf)
            return;
        PathologicalGames.PoolManager.Pools["Items"].Despawn(gameObject.transform);
    }

    void OnSpawned()
    { }
    /// <summary>
    /// Pool callback on despawn; resetting here clears the absorb state and stops coroutines before
    /// reuse.
    /// </summary>
    void OnDespawned()
    {
        Reset();
    }
}
