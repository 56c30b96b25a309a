/*
 * The contract every ability implements. It holds stored descriptive values plus a target, a
 * DamageManager and a DamageType that DoAbility uses when it runs.
 */
using MonsterEngine.Managers;
using MonsterEngine.Types;

namespace MonsterEngine.Interfaces
{
    public interface IAbilities
    {
        AbilityType AbilityType { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        int BasePoint { get; set; }

        int AbilityKey { get; set; }

        IFightable AbilityTarget { get; set; }

        DamageManager AbilityDamageManager { get; set; }

        DamageType DamageType { get; set; }

        /// <summary>
        /// The ability's effect. Shown implementations require AbilityDamageManager to be set
        /// first.
        /// </summary>
        void DoAbility();
    }
}
