/*
 * An ability that restores hit points. DoAbility adds BasePoint to the hit points of
 * PlayerManager.Player1.Target, the fighter picked at the start of the turn; it does not read
 * AbilityTarget. FightManager sets AbilityTarget and AbilityDamageManager on each use, and
 * AbilityType, Name and the other values come from AbilityManager.BuildAllAbilities.
 */
using System;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using MonsterEngine.Types;
using MongoDB.Bson.Serialization.Attributes;

namespace MonsterEngine.Abilities
{
    public class Heal : IAbilities
    {
        private AbilityType _abilityType;
        private string _name;
        private int _basePoint;
        private int _abilityKey;
        private IFightable _abilityTarget;
        private DamageManager _abilityDamageManager;

        public AbilityType AbilityType
        {
            get { return _abilityType; }
            set { _abilityType = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description { get; set; }

        public int BasePoint
        {
            get { return _basePoint; }
            set { _basePoint = value; }
        }

        public int AbilityKey
        {
            get { return _abilityKey; }
            set { _abilityKey = value; }
        }


        /// <summary>
        /// The target is a live fighter set per turn, so it is left out of the BSON document when
        /// the ability is serialized.
        /// </summary>
        [BsonIgnore]
        public IFightable AbilityTarget
        {
            get { return _abilityTarget; }
            set { _abilityTarget = value; }
        }

        public DamageManager AbilityDamageManager
        {
            get { return _abilityDamageManager; }
            set { _abilityDamageManager = value; }
        }

        public DamageType DamageType { get; set; }

        public void DoAbility()
        {
            Console.WriteLine("Doing heal ability...");
            
            // BasePoint is added unchanged, with no SpellPower bonus. With the 3 that
            // AbilityManager gives, a target at 10 is set to 13; if the acting fighter chose
            // itself as target, it heals itself.
            PlayerManager.Player1.Target.HitPoints += _basePoint;
        }
    }
}
