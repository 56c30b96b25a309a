/*
 * Checks the damage, random-roll and level rules on fighters built by GameTest.Fighter, without
 * running a fight.
 */
using System.Linq;
using MonsterEngine.Managers;
using MonsterEngine.Types;
using Xunit;

namespace MonsterMash.Tests
{
    public class RulesTests : GameTest
    {
        [Fact]
        public void DamageCounter_AddsPowerThenTakesTheTargetsDefence()
        {
            var hitter = Fighter("Hitter", 3);
            var target = Fighter("Target", 3);
            hitter.AttackPower = 2;
            hitter.SpellPower = 1;
            target.PhysicalDefense = 3;
            target.MagicalDefense = 5;
            PlayerManager.Player1 = hitter;
            PlayerManager.Player2 = target;
            hitter.Target = target;
            var damageManager = new DamageManager();

            // Physical damage is roll plus AttackPower minus the target's defence, here 5 + 2 - 3
            // = 4; 1 + 2 - 3 = 0 is raised to 1, magical 4 + 1 - 5 = 0 also gives 1, and 6 + 1 - 5
            // = 2.
            Assert.Equal(4, damageManager.DamageCounter(5, DamageType.Physical));
            Assert.Equal(1, damageManager.DamageCounter(1, DamageType.Physical));
            Assert.Equal(1, damageManager.DamageCounter(4, DamageType.Magical));
            Assert.Equal(2, damageManager.DamageCounter(6, DamageType.Magical));
            target.PhysicalDefense = -2;
            // A negative defence adds to the damage: 5 + 2 + 2 = 9. Each call also took its damage
            // from the target's hit points.
            Assert.Equal(9, damageManager.DamageCounter(5, DamageType.Physical));
            Assert.Equal(30 - 4 - 1 - 1 - 2 - 9, target.HitPoints);

            hitter.Target = hitter;
            hitter.PhysicalDefense = 0;
            // Aimed at itself with defence 0, the hitter takes 5 + 2 = 7.
            Assert.Equal(7, damageManager.DamageCounter(5, DamageType.Physical));
            Assert.Contains("Hitter's physical defense 0", Output);
        }

        [Fact]
        public void DoRandomDamage_RollsFromMinDamageUpToMaxDamage()
        {
            var roller = Fighter("Roller", 2);
            roller.MaxDamage = 3;
            PlayerManager.Player1 = roller;
            var damageManager = new DamageManager();

            var rolls = Enumerable.Range(0, 200).Select(i => damageManager.DoRandomDamage()).Distinct().OrderBy(r => r);

            // Two hundred rolls between 2 and 3 show both ends, so MaxDamage itself can be rolled.
            Assert.Equal(new[] { 2, 3 }, rolls);
        }

        [Fact]
        public void DetermineLevelBonus_AwardsTwoAndOne_AndLevelsUpAtFiveTimesLevelTimesNextLevel()
        {
            var winner = Fighter("Winner", 3);
            winner.Experience = 8;
            var loser = Fighter("Loser", 3);
            loser.Experience = 8;
            var veteran = Fighter("Veteran", 3);
            veteran.Level = 2;
            veteran.Experience = 27;

            LevelManager.DetermineLevelBonus(winner, loser);
            LevelManager.DetermineLevelBonus(veteran, loser);

            // Winner: 8 + 2 = 10 reaches 5 × 1 × 2 = 10 and levels up; the loser gets 1 twice,
            // reaching 10, and levels too; the veteran's 27 + 2 = 29 stays under 5 × 2 × 3 = 30.
            Assert.Equal(new[] { 10, 2 }, new[] { winner.Experience, winner.Level });
            Assert.Equal(new[] { 10, 2 }, new[] { loser.Experience, loser.Level });
            Assert.Equal(new[] { 29, 2 }, new[] { veteran.Experience, veteran.Level });
        }
    }
}
