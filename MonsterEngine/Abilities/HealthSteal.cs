/*
 * HealthSteal rolls random damage through AbilityDamageManager and passes it with its DamageType
 * to DamageCounter. It then adds whatever DamageCounter returns to the hit points of
 * PlayerManager.Player1, which WorldManager.StartFight sets before a fight. Unlike DamagePlus,
 * BasePoint is not added to the roll.
 */
using System;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using MonsterEngine.Types;
using MongoDB.Bson.Serialization.Attributes;

namespace MonsterEngine.Abilities
{
    public class HealthSteal : IAbilities
    {
        private IFightable _abilityTarget;

        private DamageType _damageType;

        public AbilityType AbilityType{ get; set; }

        public string Name{ get; set;}

        public string Description{ get; set; }

        public int BasePoint{ get; set; }

        public int AbilityKey{ get; set; }

        [BsonIgnore]
        public IFightable AbilityTarget
        {
            get { return _abilityTarget; }
            set { _abilityTarget = value; }
        }

        public DamageType DamageType
        {
            get { return _damageType; }
            set { _damageType = value; }
        }

        public DamageManager AbilityDamageManager { get; set; }

        public void DoAbility()
        {
            Console.WriteLine("Sucking damage harder...");
            int damageDone;
            int healPoints;

            damageDone = AbilityDamageManager.DoRandomDamage();

            // The return value of DamageCounter is the heal amount, so the heal follows whatever
            // that method reports.
            healPoints = AbilityDamageManager.DamageCounter(damageDone, _damageType);
            PlayerManager.Player1.HitPoints += healPoints;
            Console.WriteLine(PlayerManager.Player1.Name + " was healed for " + healPoints);
        }
    }
}
