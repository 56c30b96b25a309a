/*
 * A debuff that takes turns away from whoever is in the Player1 slot when it runs. FightManager
 * runs it at the start of that fighter's turn. For the first three runs it sets isActive to false,
 * so FightManager skips that fighter's action. On the fourth run it sets isActive back to true,
 * resets its count, removes itself and raises WornOff.
 */
using System;
using System.Collections.Generic;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;

namespace MonsterEngine.Augments
{
    public class MissTurn:IAugmentable
    {
        public event WornOffHandler WornOff;

        int _effectiveTurnCount = 3;
        int _currentTurnCount=0;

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
            if (_currentTurnCount == _effectiveTurnCount)
            {
                // isActive is restored before DoTurn checks it, so the fighter acts on the same
                // turn it wakes up.
                PlayerManager.Player1.isActive = true;

                _currentTurnCount = 0;

                PlayerManager.Player1.BuffList.Remove(this);

                if (WornOff != null)
                {
                    WornOff();
                }
            }
            else
            {
                Console.WriteLine("{0} is out cold!",PlayerManager.Player1.Name);

                Console.WriteLine(string.Empty);

                // This is set on every sleeping run, so the flag stays false even if other code
                // sets it back in between.
                PlayerManager.Player1.isActive = false;

                _currentTurnCount++;
            }
        }
    }
}
