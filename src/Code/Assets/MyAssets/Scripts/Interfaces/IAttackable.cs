/// <summary>
/// Contract for components exposing a parameterless Attack call.
/// </summary>
public interface IAttackable
{
    void Attack();
}
