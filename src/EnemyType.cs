/// <summary>
/// Lists three kinds of enemy, numbered from zero in declared order.
/// </summary>
public enum EnemyType
{
    Soldier,
    Dog,
    Sniper
}
