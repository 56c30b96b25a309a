/*
 * A heal-over-time ability. DoAbility builds a HealOverTime augment from BasePoint and puts it on
 * AbilityTarget's buff list unless one is already there. The healing then happens turn by turn as
 * FightManager runs that fighter's buffs, and the augment's WornOff event prints the end message
 * through aug_WornOff. AbilityTarget must be set before DoAbility is called, as FightManager does
 * just before using an ability.
 */
using System;
using MonsterEngine.Augments;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using MonsterEngine.Types;
using MongoDB.Bson.Serialization.Attributes;

namespace MonsterEngine.Abilities
{
    public class LifeDrip : IAbilities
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
            // The augment and its WornOff handler are built before the duplicate check, so when
            // one is already active the new object is simply dropped.
            HealOverTime aug = new HealOverTime(BasePoint);

            aug.WornOff += aug_WornOff;

            // Buffs are compared by type name, so a HealOverTime from any source blocks a second
            // one. Two heal-over-time effects therefore never stack on one fighter.
            if (!AbilityTarget.BuffList.Exists(s => s.GetType().Name == typeof(HealOverTime).Name))
            {
                AbilityTarget.BuffList.Add(aug);
                Console.WriteLine("{0} is causing {1} to heal over time", Name, AbilityTarget.Name);
            }
            else
            {
                Console.WriteLine("{0} is already active", Name);
            }
        }

        /// <summary>
        /// Runs when the HealOverTime raises WornOff after its last heal, and only prints this
        /// ability's name.
        /// </summary>
        public void aug_WornOff()
        {
            Console.WriteLine("{0} has worn off!", Name);
        }
    }
}
