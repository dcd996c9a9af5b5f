/// <summary>
/// Contract for components exposing a parameterless Enrage call.
/// </summary>
public interface IEnragable
{
    void Enrage();
}
