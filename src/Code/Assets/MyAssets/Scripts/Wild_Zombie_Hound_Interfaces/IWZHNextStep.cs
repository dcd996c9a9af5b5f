/*
 * Namespace-scoped contract exposing a single NextStep call.
 */
namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
    public interface IWZHNextStep
    {
        void NextStep();
    }
}
