/*
 * A sleep ability. If AbilityTarget has no MissTurn on its buff list, DoAbility rolls from 1 to 5,
 * and on a 1 it adds a MissTurn augment. That augment keeps the fighter inactive for its next
 * turns, and its WornOff event runs aug_WornOff. The check for an existing MissTurn comes before
 * the roll, so using the ability on a fighter that is already asleep only prints a message.
 * BasePoint is not read here.
 */
using System;
using MonsterEngine.Augments;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using MonsterEngine.Types;
using MongoDB.Bson.Serialization.Attributes;

namespace MonsterEngine.Abilities
{
    public class Sleep : IAbilities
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
            // Buffs are matched by type name, so a MissTurn from any source counts as already
            // active.
            if (!AbilityTarget.BuffList.Exists(s => s.GetType().Name == typeof(MissTurn).Name))
            {
                var rnd = new Random();

                // The upper bound of Next is exclusive, so the roll is 1 to 5 and sleep lands one
                // time in five.
                var soothingVoice = rnd.Next(1, 6);

                if (soothingVoice == 1)
                {
                    // MissTurn keeps the fighter out for three of its own turns and wears off at
                    // the start of the fourth, when that fighter acts again.
                    MissTurn aug = new MissTurn();

                    aug.WornOff += aug_WornOff;

                    AbilityTarget.BuffList.Add(aug);

                    Console.WriteLine("Your soothing voice has put {0} to sleep...", AbilityTarget.Name);
                }
                else
                {
                    Console.WriteLine("{0} must not be very tired...", AbilityTarget.Name);
                }
            }
            else
            {
                Console.WriteLine("{0} is already active", Name);
            }

        }

        void aug_WornOff()
        {
            // The augment wears off while the sleeping fighter's turn is being run, when that
            // fighter is in the Player1 slot, so this prints the sleeper's name.
            Console.WriteLine("{0} has woke up!", PlayerManager.Player1.Name);
            Console.WriteLine(string.Empty);
        }
    }
}
