using UnityEngine;

/// <summary>
/// Spawns the enemies through GameplayManager.SpawnEnemy: one at a named side for each tutorial step,
/// then, once the engine starts, at random sides, more often and faster as the round goes on.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    public float tutorialSpeed;
    public float startInterval;
    public float minimumInterval;
    public float intervalDecrease;
    public float startSpeed;
    public float maximumSpeed;
    public float speedIncrease;

    private float interval;
    private float speed;
    private float timer;
    private bool isRunning = false;

    // Singleton of this class
    private static EnemySpawner instance = null;
    public static EnemySpawner Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
        Reset();
    }

    // Each tutorial step spawns at its side and asks for the matching swipe. The spawn points follow the
    // order of CharacterDirection.
    public void SpawnEnemyLeft()
    {
        TutorialManager.Instance.SwipeLeft();
        GameplayManager.Instance.SpawnEnemy((int)CharacterDirection.LEFT, tutorialSpeed);
    }

    public void SpawnEnemyRight()
    {
        TutorialManager.Instance.SwipeRight();
        GameplayManager.Instance.SpawnEnemy((int)CharacterDirection.RIGHT, tutorialSpeed);
    }

    public void SpawnEnemyUp()
    {
        TutorialManager.Instance.SwipeUp();
        GameplayManager.Instance.SpawnEnemy((int)CharacterDirection.UP, tutorialSpeed);
    }

    public void SpawnEnemyDown()
    {
        TutorialManager.Instance.SwipeDown();
        GameplayManager.Instance.SpawnEnemy((int)CharacterDirection.DOWN, tutorialSpeed);
    }

    public void SpawnerEngineStart()
    {
        isRunning = true;
    }

    /// <summary>
    /// Stops spawning and restores the start interval and speed.
    /// </summary>
    public void Reset()
    {
        isRunning = false;
        interval = startInterval;
        speed = startSpeed;
        timer = 0;
    }

    void Update()
    {
        if (!isRunning || GameplayManager.IsGameOver)
            return;

        timer -= Time.deltaTime;
        if (timer > 0)
            return;

        GameplayManager.Instance.SpawnEnemy(Random.Range(0, GameplayManager.Instance.spawnPoints.Length), speed);
        timer = interval;
        interval = Mathf.Max(minimumInterval, interval - intervalDecrease);
        speed = Mathf.Min(maximumSpeed, speed + speedIncrease);
    }
}
