using System;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;

namespace MonsterEngine.Augments
{
    /// <summary>
    /// Raises Player1's physical and magical defence while it defends, until its next turn begins.
    /// </summary>
    public class DefenseBoost:IAugmentable
    {
        public event WornOffHandler WornOff;

        int _effectiveTurnCount = 1;
        int _currentTurnCount = 0;
        int _defenseBonus = 2;

        public int EffectiveTurnCount
        {
            get { return _effectiveTurnCount; }
        }

        public int CurrentTurnCount
        {
            get
            {
                return _currentTurnCount;
            }

            set
            {
                _currentTurnCount = value;
            }
        }

        /// <summary>
        /// The Defend command runs it first to raise both defences by 2; the next run, at the start of
        /// the fighter's next turn, lowers them again and removes the augment.
        /// </summary>
        public void ExecuteAugment()
        {
            if (_currentTurnCount == _effectiveTurnCount)
            {
                PlayerManager.Player1.PhysicalDefense -= _defenseBonus;
                PlayerManager.Player1.MagicalDefense -= _defenseBonus;

                Console.WriteLine("{0} lowers its guard", PlayerManager.Player1.Name);

                PlayerManager.Player1.BuffList.Remove(this);

                if (WornOff != null)
                {
                    WornOff();
                }

                _currentTurnCount = 0;
            }
            else
            {
                PlayerManager.Player1.PhysicalDefense += _defenseBonus;
                PlayerManager.Player1.MagicalDefense += _defenseBonus;

                Console.WriteLine("{0} is defending, defense raised by {1}", PlayerManager.Player1.Name, _defenseBonus);

                _currentTurnCount += 1;
            }
        }
    }
}
