/// <summary>
/// Names three game events: enemy spawned, enemy killed, task completed.
/// </summary>
public enum EventNamee
{
    EnemySpawned,
    EnemyKilled,
    TaskCompleted
}
