/*
 * A buff that heals whoever is in the Player1 slot each time ExecuteAugment runs. FightManager
 * runs it at the start of that fighter's own turn. Each run heals SpellPower plus the base points,
 * for four runs. On the fifth run the buff removes itself from Player1's buff list and raises
 * WornOff.
 */
using System;
using System.Collections.Generic;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;

namespace MonsterEngine.Augments
{
    public class HealOverTime:IAugmentable
    {
        public event WornOffHandler WornOff;

        int _effectiveTurnCount = 4;
        int _currentTurnCount = 0;
        int _basePoint = 0;

        public HealOverTime(int basePoint)
        {
            _basePoint = basePoint;
        }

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

        public void ExecuteAugment()
        {
            // The count goes 0 to 3 while healing and hits 4 on the fifth run. With base 1 and
            // SpellPower 2, a fighter is healed 3 four times, 12 in all, and the fifth run only
            // removes the buff.
            if (_currentTurnCount == _effectiveTurnCount)
            {
                PlayerManager.Player1.BuffList.Remove(this);

                if (WornOff != null)
                {
                    WornOff();
                }

                // Resetting the count means this instance would start a full four heals again if
                // it were added back.
                _currentTurnCount = 0;
            }
            else
            {
                // SpellPower is read on every run, so a change to it during the fight changes
                // later heals.
                var amountToHeal = PlayerManager.Player1.SpellPower + _basePoint;

                PlayerManager.Player1.HitPoints += amountToHeal;

                Console.WriteLine("{0} has been healed for {1}", PlayerManager.Player1.Name, amountToHeal);

                _currentTurnCount += 1;
            }           
        }
    }
}
