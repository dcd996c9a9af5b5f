/// <summary>
/// Contract for objects notified through a parameterless Spawned call.
/// </summary>
public interface ISpawnable
{
    void Spawned();
}
