using System;
using System.Collections.Generic;
using MonsterEngine.Interfaces;
using MonsterEngine.Types;
using MongoDB.Bson.Serialization.Attributes;

namespace MonsterEngine.Entities
{
    /// <summary>
    /// A fighter that is stored in MongoDB under CharId as the document id.
    /// </summary>
    public class Character : IFightable
    {
        private int _charId;

        /// <summary>
        /// BsonId makes CharId the document _id, so the save code finds and updates a character by
        /// this value.
        /// </summary>
        [BsonId]
        public int CharId
        {
            get { return _charId; }
            set { _charId = value; }
        }

        /// <summary>
        /// Written in lowercase to match the isActive member of IFightable.
        /// </summary>
        private bool _isActive;
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
        private int _health;

        public int HitPoints
        {
            get { return _health; }
            set { _health = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _level;

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Holds abilities through their interface. Each concrete ability type needs a registered
        /// class map before it can be read back from the database.
        /// </summary>
        private List<IAbilities> _abilities;

        public List<IAbilities> AbilityList
        {
            get { return _abilities; }
            set { _abilities = value; }
        }

        private int _minDamage;

        /// <summary>
        /// This is the character's base minimum damage.
        /// </summary>
        public int MinDamage
        {
            get { return _minDamage; }
            set { _minDamage = value; }
        }

        private int _maxDamage;

        /// <summary>
        /// This is the character's base maximum damage.
        /// </summary>
        public int MaxDamage
        {
            get { return _maxDamage; }
            set { _maxDamage = value; }
        }

        private IFightable _target;

        /// <summary>
        /// Set during a fight only; not stored, since it points back at fighters.
        /// </summary>
        [BsonIgnore]
        public IFightable Target
        {
            get { return _target; }
            set { _target = value; }
        }

        private int _physicalDefense;

        public int PhysicalDefense
        {
            get { return _physicalDefense; }
            set { _physicalDefense = value; }
        }

        private int _magicalDefense;

        public int MagicalDefense
        {
            get { return _magicalDefense; }
            set { _magicalDefense = value; }
        }

        private int _spellPower;

        public int SpellPower
        {
            get { return _spellPower; }
            set { _spellPower = value; }
        }

        private int _attackPower;

        public int AttackPower
        {
            get { return _attackPower; }
            set { _attackPower = value; }
        }

        private int _exp;

        public int Experience
        {
            get { return _exp; }
            set { _exp = value; }
        }

        /// <summary>
        /// Holds timed effects through IAugmentable. These are stored the same way as abilities and
        /// need their concrete types registered.
        /// </summary>
        private List<IAugmentable> _buffs;

        public List<IAugmentable> BuffList
        {
            get { return _buffs; }
            set { _buffs = value; }
        }

        /// <summary>
        /// CharId starts as a random number, as hash codes repeat from one run to the next. When a
        /// document is loaded, the BsonId setter replaces it with the stored value.
        /// </summary>
        public Character()
        {
            CharId = Random.Shared.Next();
        }
    }
}
