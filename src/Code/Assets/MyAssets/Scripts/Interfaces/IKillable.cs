/// <summary>
/// Contract for targets told to Kill, given the killer GameObject.
/// </summary>
public interface IKillable
{
    void Kill(UnityEngine.GameObject killer);
}
