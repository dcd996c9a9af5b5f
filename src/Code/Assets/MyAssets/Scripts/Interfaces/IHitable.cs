/*
 * Contract for targets receiving Hit with a damage amount and the attacker GameObject.
 */
using UnityEngine;

public interface IHitable
{
    void Hit(int damage, GameObject attacker);
}
