/// <summary>
/// Contract for consumables triggered by a parameterless Activate call.
/// </summary>
public interface IConsumable
{
    void Activate();
}
