/*
 * Gives experience after a fight and applies level-ups. The winner gains 2 points and the loser 1.
 * Each then gets one threshold check, so a single call raises a fighter by at most one level.
 */
using MonsterEngine.Interfaces;
using System;

namespace MonsterEngine.Managers
{
    public class LevelManager
    {
        public static void DetermineLevelBonus(IFightable winner, IFightable loser)
        {
            int winnerWorth;
            int loserWorth;

            winnerWorth = 2;
            loserWorth = 1;

            Console.WriteLine("Awarding {0} with {1} for winning",winner.Name, winnerWorth);
            Console.WriteLine("Awarding {0} with {1} for losing",loser.Name, loserWorth);
            winner.Experience += winnerWorth;
            loser.Experience += loserWorth;

            Console.WriteLine("{0} has {1} points of exp", winner.Name, winner.Experience);
            Console.WriteLine("{0} has {1} points of exp", loser.Name, loser.Experience);
            IsLeveledUp(winner);
            IsLeveledUp(loser);
        }

        private static void IsLeveledUp(IFightable player)
        {
            int nextLevel;
            // The threshold is 5 × Level × (Level + 1). Level 1 needs 10 experience to reach level
            // 2, and level 2 needs 30 to reach level 3.
            nextLevel = 5 * player.Level * (1 + player.Level);

            if (player.Experience >= nextLevel)
            {
                player.Level += 1;
                Console.WriteLine("{0} has leveled up to {1}! Gratz!", player.Name, player.Level);
            }
        }
    }
}
