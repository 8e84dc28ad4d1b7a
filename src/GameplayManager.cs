/*
 * Runs the core round. It keeps the static game state (game over, paused, tutorial, coins) and
 * pulls pooled enemies from enemyDeadHolder into enemyParentHolder. Each frame it finds the
 * nearest living enemy to update the range indicator and to detect a hit on the player.
 * ScreenTouchController.Slash calls OnSwipe, which kills the nearest enemy only when the swipe
 * matches its direction and it is within playerAttackRange; during the tutorial each kill also
 * spawns the next guided enemy. Contact ends the round, and the game over and menu screens follow
 * after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
    
public class GameplayManager : MonoBehaviour
{
    private static GameplayManager instance;
    /// <summary>
    /// Starts true, so Update and SpawnEnemy do nothing until IsGameOver is set false. Being
    /// static, these values outlive any single instance.
    /// </summary>
    private static bool isGameOver = true;
    private static bool isPaused = false;
    private static bool isTutorial = true;
    private static int gameCoin = 0;
    public bool automaticSwipe = false;
    public UnityEvent onChangeGameCoin;
    public UnityEvent onGameOver;

    [Header("Time Counter")]
    public float timeCounter = 0;
    private float timeCounterSpeed = 0;
    public float maxTimeCounter = 0;
    public float minimumTimeCounter = 0;
    public float minimumSpeed;
    private float timeReduceMultiplier = 0;
    public float defaultTimeReduceMultiplier = 0;
    public float defaultTimeCounterSpeed = 0;
    public float speedIncrease = 0;

    [Header("Spawn Values")]
    public Transform[] spawnPoints;
    public Transform[] enemies;
    public Transform enemyParentHolder;
    public Transform enemyDeadHolder;
    public float playerAttackRange = 0;
    public Sprite inRangeSprite;
    public Sprite notInRangeSprite;
    public SpriteRenderer rangeSpriteRenderer;

    [Header(" View")]
    public GameObject NormalViewCamera;
    public GameObject CrossViewCamera;

    private float defualtSpawnTime = 1;
    private bool isOkToSpawn = false;
    public int dropCoinChance;

    private float speedMultiplier = 1;

    // Singleton of this class
    public static GameplayManager Instance { get { return instance; } }
    public static bool IsGameOver
    {
        get
        {
            return isGameOver;
        }
        set
        {
            isGameOver = value;
        }
    }

    public static bool IsPaused
    {
        get
        {
            return isPaused;
        }
        set
        {
            isPaused = value;
        }
    }

    public static bool IsTutorial
    {
        get { return isTutorial; }
        set { isTutorial = value; }
    }

    public static int GameCoin
    {
        get
        {
            return gameCoin;
        }
        set
        {
            // Every change, including the reset to 0 in ResetAll, fires onChangeGameCoin through
            // the current instance, so this may only be set after Awake has assigned instance.
            gameCoin = value;
            instance.onChangeGameCoin.Invoke();
        }
    }
    
    public Transform playerRangeSprite;

    void Awake()
    {
        instance = this;
        // Awake seeds the counters and scales the range indicator to playerAttackRange. ResetAll
        // later sets timeCounter to 0 and maxTimeCounter to 300 instead.
        timeCounter = 200;
        timeCounterSpeed = defaultTimeCounterSpeed;
        timeReduceMultiplier = defaultTimeReduceMultiplier;
        isOkToSpawn = true;
        playerRangeSprite.localScale = new Vector2(playerAttackRange, playerAttackRange);
    }

    public void Update()
    {
        // Slow motion, pause and a spawn delay all freeze both the range check and the contact
        // check, so no enemy can kill the player while any of them is in effect.
        if (IsGameOver || !isOkToSpawn || GameCore.IsSlowMotion || IsPaused)
            return;

        if (enemyParentHolder.childCount > 0) // Check Enemy In Range
            CheckEnemyInRange();

        CheckEnemyTouchPlayer();
    }

    public void AddDelaySpawn()
    {
        // Blocks SpawnEnemy for two seconds. During the same window Update also stops checking
        // range and contact.
        isOkToSpawn = false;
        StartCoroutine(DelaySpawn());
    }

    public void ChangeView()
    {
      if (CrossViewCamera.activeSelf)
      {
        CrossViewCamera.SetActive(false);
        NormalViewCamera.SetActive(true);
      }
      else
      {
        CrossViewCamera.SetActive(true);
        NormalViewCamera.SetActive(false);
      }
      // Copies the cross camera's state after flipping, so the swipe mapping in
      // ScreenTouchController matches the view being shown.
      ScreenTouchController.Instance.isCrosswise = CrossViewCamera.activeSelf;
    }

    IEnumerator DelaySpawn()
    {
        yield return new WaitForSeconds(2);
        isOkToSpawn = true;
    }

    public void SpawnEnemy(int spawnPointDice, float enemyMovementSpeed)
    {
        if (IsGameOver || !isOkToSpawn || GameCore.IsSlowMotion)
            return;

        // Enemies are pooled. Spawning only reuses a child of enemyDeadHolder, so the call does
        // nothing when the pool is empty.
        if (enemyDeadHolder.childCount <= 0) // Do not spawn if there's no prefab available
            return;

        // Takes only the first dead enemy. The break ends the loop right after reparenting, so the
        // loop never continues over a child list that has just changed.
        foreach (Transform childEnemy in enemyDeadHolder) // Find A Dead Enemies
        {
            // worldPositionStays is false, so the spawn point's local position and rotation are
            // applied as local values under enemyParentHolder.
            childEnemy.transform.SetParent(enemyParentHolder, false);
            childEnemy.transform.localPosition = spawnPoints[spawnPointDice].transform.localPosition;
            childEnemy.transform.localRotation = spawnPoints[spawnPointDice].transform.localRotation;

            // spawnPointDice must be a valid index into spawnPoints. The spawn point's name is
            // passed to CheckDirection.
            childEnemy.GetComponent<EnemyController>().CheckDirection(spawnPoints[spawnPointDice].name);
            childEnemy.GetComponent<EnemyController>().body.SetActive(true);
            childEnemy.GetComponent<EnemyController>().enemyDeadHolder = enemyDeadHolder;
            childEnemy.GetComponent<EnemyController>().IsAlive = true;
            childEnemy.GetComponent<EnemyController>().speed = enemyMovementSpeed;

            break;
        }
    }

    public void CheckEnemyInRange()
    {
        if (enemyParentHolder.childCount <= 0)
        {
            rangeSpriteRenderer.sprite = notInRangeSprite;
            return;
        }

        Transform closestEnemy = GetClosestEnemy();

        if (IsInRange(closestEnemy))
        {
            rangeSpriteRenderer.sprite = inRangeSprite;

            if (automaticSwipe)
            {
                // Converts the enemy's CharacterDirection to a SwipeDirection by enum name, so
                // both enums must share member names such as LEFT. The auto-slash goes through the
                // same Slash path as a real swipe.
                ScreenTouchController.Instance.Slash(closestEnemy.GetComponent<EnemyController>().characterDirection, (SwipeDirection)System.Enum.Parse(typeof(SwipeDirection), closestEnemy.GetComponent<EnemyController>().characterDirection.ToString()));
            }
        }
        else
        {
            rangeSpriteRenderer.sprite = notInRangeSprite;
        }
    }

    public void CheckEnemyTouchPlayer()
    {
        if (enemyParentHolder.childCount <= 0)
            return;

        Transform closestEnemy = GetClosestEnemy();

        if (IsTouchingPlayer(closestEnemy))
        {
            // Game over sequence: the player dies, IsGameOver stops further Update work, the
            // spawner is reset, and DelayShowGameOverScreen shows the screens 1.5 seconds later.
            PlayerCharacter.Instance.IsAlive = false;
            PlayerCharacter.Instance.DeathAnimation();
            IsGameOver = true;
            GameOverController.Instance.FlashEffectShow();
            ScreenTouchController.Instance.CameraShake(0.2f, 0.4f, 20);
            StartCoroutine(DelayShowGameOverScreen());
            EnemySpawner.Instance.Reset();
        }   
    }

    public IEnumerator DelayShowGameOverScreen()
    {
        yield return new WaitForSeconds(1.5f);
        GameOverController.Instance.Show();
        MenuController.Instance.Show();
    }

    public void OnSwipe(SwipeDirection swipeDirection)
    {
        if (enemyParentHolder.childCount <= 0)
            return;

        // GetClosestEnemy returns null when no child is alive, even though childCount is above
        // zero.
        if (GetClosestEnemy() == null)
            return;

        if (GetClosestEnemy().GetComponent<EnemyController>() == null)
            return;

        EnemyController closestEnemy = GetClosestEnemy().GetComponent<EnemyController>();

        if (closestEnemy == null)
            return;

        // Only a swipe that matches the nearest living enemy's direction and lands within attack
        // range kills it. Any other swipe does nothing.
        if (CharacterDirectionToSwipeDirection(closestEnemy.characterDirection) == swipeDirection && IsInRange(closestEnemy.transform))
        {
            if (IsTutorial)
            {
                // The tutorial chains four kills. The left kill spawns a right enemy, the right
                // kill spawns an up enemy, and the up kill spawns a down enemy. The down kill ends
                // the tutorial and starts normal spawning.
                switch (TutorialManager.Instance.swipeDirection)
                {
                    case SwipeDirection.LEFT:
                        EnemySpawner.Instance.SpawnEnemyRight();
                        break;
                    case SwipeDirection.RIGHT:
                        EnemySpawner.Instance.SpawnEnemyUp();
                        break;
                    case SwipeDirection.UP:
                        EnemySpawner.Instance.SpawnEnemyDown();
                        break;
                    case SwipeDirection.DOWN:
                        TutorialManager.Instance.DoneTutorial();
                        IsTutorial = false;
                        EnemySpawner.Instance.SpawnerEngineStart();
                        break;
                }
            }

            /* Slashed the enemy */
            KillEnemyPerks(closestEnemy);
        }
    }

    /// <summary>
    /// Runs the full kill reward, including score and coin roll, for every child that has a living
    /// EnemyController.
    /// </summary>
    public void KillAllEnemies()
    {
        foreach (Transform childEnemy in enemyParentHolder)
        {
            EnemyController ec = childEnemy.GetComponent<EnemyController>();
            if (ec != null && ec.IsAlive)
            {
                KillEnemyPerks(ec);
            }
        }
    }

    void KillEnemyPerks(EnemyController enemy)
    {
        enemy.IsAlive = false;
        enemy.DeathAnimation();

        GameCore.Player.Score += 1;
        PowerupController.Instance.IncreasePower();
        ScreenTouchController.Instance.CameraShake(0.2f, 0.2f, 20);

        // Range(0, 101) yields 0 to 100. With dropCoinChance at 10, values 0 to 10 drop a coin, 11
        // of 101 rolls. Slow motion always drops one.
        int dice = Random.Range(0, 101);
        if (dice <= dropCoinChance || GameCore.IsSlowMotion)
        {
            GameCoin += 1;
            // Toggling the particle off and then on restarts it even if it is still playing from
            // an earlier kill.
            enemy.coinParticle.SetActive(false);
            enemy.coinParticle.SetActive(true);
            MAController.PlaySFX(SFXList.sfx_coinappear);
        }

        SFXEnemyDeadRandom();
    }

    void SFXEnemyDeadRandom()
    {
        // The integer Range excludes its upper bound: 1 to 5 here and 1 to 8 below. Every roll
        // hits a case, so each kill plays one death cry and one cut sound.
        int dice = Random.Range(1, 6);
        switch (dice)
        {
            case 1:
                MAController.PlaySFX(SFXList.sfx_enemydead1);
                break;
            case 2:
                MAController.PlaySFX(SFXList.sfx_enemydead2);
                break;
            case 3:
                MAController.PlaySFX(SFXList.sfx_enemydead3);
                break;
            case 4:
                MAController.PlaySFX(SFXList.sfx_enemydead4);
                break;
            case 5:
                MAController.PlaySFX(SFXList.sfx_enemydead5);
                break;
        }

        dice = Random.Range(1, 9);
        switch (dice)
        {
            case 1:
                MAController.PlaySFX(SFXList.sfx_fleshcut1);
                break;
            case 2:
                MAController.PlaySFX(SFXList.sfx_fleshcut2);
                break;
            case 3:
                MAController.PlaySFX(SFXList.sfx_fleshcut3);
                break;
            case 4:
                MAController.PlaySFX(SFXList.sfx_fleshcut4);
                break;
            case 5:
                MAController.PlaySFX(SFXList.sfx_fleshcut5);
                break;
            case 6:
                MAController.PlaySFX(SFXList.sfx_fleshcut6);
                break;
            case 7:
                MAController.PlaySFX(SFXList.sfx_fleshcut7);
                break;
            case 8:
                MAController.PlaySFX(SFXList.sfx_fleshcut8);
                break;
        }
    }

    public bool IsInRange(Transform enemy)
    {
        if (enemy == null)
            return false;

        // Measured from the holder's local origin. A null enemy is never in range.
        float distanceFromCenter = Vector3.Distance(enemy.transform.localPosition, new Vector3(0, 0, 0));

        return distanceFromCenter <= playerAttackRange;
    }

    public bool IsTouchingPlayer(Transform enemy)
    {
        if (enemy == null)
            return false;

        float distanceFromCenter = Vector3.Distance(enemy.transform.localPosition, new Vector3(0, 0, 0));

        // Uses a fixed contact radius that does not depend on playerAttackRange.
        return distanceFromCenter <= 0.6811651f;
    }

    Transform GetClosestEnemy()
    {
        Transform closestEnemy = null;
        float closestEnemyDistance = Mathf.Infinity;

        foreach (Transform enemy in enemyParentHolder)
        {
            float enemyDistance = Vector3.Distance(enemy.localPosition, new Vector3(0, 0, 0));

            // Strict less-than keeps the earlier child on ties. Dead enemies are skipped, so the
            // result is null when none is alive. Every child is expected to carry an
            // EnemyController.
            if (enemyDistance < closestEnemyDistance)
            {
                if (enemy.GetComponent<EnemyController>().IsAlive)
                {
                    closestEnemy = enemy;
                    closestEnemyDistance = enemyDistance;
                }
            }
        }
        return closestEnemy;
    }

    SwipeDirection CharacterDirectionToSwipeDirection(CharacterDirection characterDirection)
    {
        switch (characterDirection)
        {
            case CharacterDirection.LEFT:
                return SwipeDirection.LEFT;
            case CharacterDirection.RIGHT:
                return SwipeDirection.RIGHT;
            case CharacterDirection.UP:
                return SwipeDirection.UP;
            case CharacterDirection.DOWN:
                return SwipeDirection.DOWN;
        }
        // Reached only by a value outside the four listed directions, which maps to LEFT.
        return SwipeDirection.LEFT;
    }

    /// <summary>
    /// Leaves IsGameOver and IsTutorial as they are. Every enemy on the field is reset and moved back
    /// to enemyDeadHolder. Setting GameCoin fires onChangeGameCoin.
    /// </summary>
    public void ResetAll()
    {               
        PlayerCharacter.Instance.ResetPosition();
        PlayerCharacter.Instance.IsAlive = true;

        // Backwards by index, since each reset moves the enemy out of enemyParentHolder.
        for (int i = enemyParentHolder.childCount - 1; i >= 0; i--)
        {
            enemyParentHolder.GetChild(i).GetComponent<EnemyController>().ResetPosition();
        }

        // The round restarts with timeCounter at 0 and maxTimeCounter at 300, not Awake's 200.
        timeCounter = 0;
        timeCounterSpeed = defaultTimeCounterSpeed;
        maxTimeCounter = 300;
        timeReduceMultiplier = defaultTimeReduceMultiplier;
        defualtSpawnTime = 1;

        speedMultiplier = 1;

        GameCore.Player.Score = 0;
        GameplayManager.GameCoin = 0;
    }
}
