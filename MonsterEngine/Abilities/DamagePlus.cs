/*
 * DamagePlus is an ability that deals a random damage roll plus a fixed bonus. DoAbility asks the
 * assigned DamageManager for a roll, adds BasePoint, and passes the total with this ability's
 * DamageType to DamageCounter. AbilityDamageManager must be set before DoAbility runs, because it
 * is used without a null check. The other properties are plain stored values.
 */
using System;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using MonsterEngine.Types;
using MongoDB.Bson.Serialization.Attributes;

namespace MonsterEngine.Abilities
{
    public class DamagePlus : IAbilities
    {
        private AbilityType _abilityType;

        public AbilityType AbilityType
        {
            get { return _abilityType; }
            set { _abilityType = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _description;

        /// <summary>
        /// This the description of the ability
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private int _basePoint;

        public int BasePoint
        {
            get { return _basePoint; }
            set { _basePoint = value; }
        }
        private int _abilityKey;

        public int AbilityKey
        {
            get { return _abilityKey; }
            set { _abilityKey = value; }
        }
        private IFightable _abilityTarget;

        /// <summary>
        /// BsonIgnore leaves the target out of the stored document, so a loaded ability has no
        /// target until one is assigned.
        /// </summary>
        [BsonIgnore]
        public IFightable AbilityTarget
        {
            get { return _abilityTarget; }
            set { _abilityTarget = value; }
        }

        private DamageManager _abilityDamageManager;

        public DamageManager AbilityDamageManager
        {
            get { return _abilityDamageManager; }
            set { _abilityDamageManager = value; }
        }

        private DamageType _damageType;

        public DamageType DamageType
        {
            get { return _damageType; }
            set { _damageType = value; }
        }

        public void DoAbility()
        {
            Console.WriteLine("Doing Damage Plus Ability...");
            int damage;
            // For example, a roll of 7 with BasePoint 3 sends 10 to DamageCounter. The value
            // DamageCounter returns is not used here.
            damage = _abilityDamageManager.DoRandomDamage() + _basePoint;
            _abilityDamageManager.DamageCounter(damage, _damageType);
        }
    }
}
