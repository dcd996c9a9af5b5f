/// <summary>
/// Contract for targets that can be stunned for a float duration.
/// </summary>
public interface IStunnable
{
    void Stun(float duration);
}
