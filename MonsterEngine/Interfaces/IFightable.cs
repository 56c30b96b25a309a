/*
 * The members shared by anything that can fight: identity, stats, damage range, defenses,
 * experience, abilities and buffs. Character implements it. DBManager stores fighters through this
 * interface, keyed by CharId.
 */
using System.Collections.Generic;

namespace MonsterEngine.Interfaces
{
    public interface IFightable
    {

        int CharId { get; set; }

        bool isActive { get; set; }

        int HitPoints { get; set; }

        string Name { get; set; }

        int Level { get; set; }

        int MinDamage { get; set; }

        int MaxDamage { get; set; }

        /// <summary>
        /// This points at another fighter. Character marks it BsonIgnore so that stored documents
        /// do not nest fighters.
        /// </summary>
        IFightable Target { get; set; }

        List<IAbilities> AbilityList { get; set; }

        int PhysicalDefense { get; set; }

        int MagicalDefense { get; set; }

        int SpellPower { get; set; }

        int AttackPower { get; set; }

        int Experience { get; set; }

        List<IAugmentable> BuffList { get; set; }
    }
}
