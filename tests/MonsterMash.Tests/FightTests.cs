/*
 * Runs fights and abilities through the game's managers with scripted console input, then checks
 * hit points, defences, experience and the augments left on each fighter. Every fighter comes from
 * GameTest.Fighter with 30 hit points, defences of 1 and a fixed damage roll, so the expected
 * values follow from plain arithmetic.
 */
using System.Collections.Generic;
using System.Linq;
using MonsterEngine.Abilities;
using MonsterEngine.Adapters;
using MonsterEngine.Augments;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using Xunit;

namespace MonsterMash.Tests
{
    public class FightTests : GameTest
    {
        [Fact]
        public void Defend_RaisesBothDefencesByTwoUntilTheDefendersNextTurn()
        {
            var defender = Fighter("Defender", 3);
            var attacker = Fighter("Attacker", 5);

            // While the defender's augment holds, its defences are 1 + 2 = 3, so the attacker's 5
            // deals 5 - 3 = 2 and leaves 28; at the defender's next turn the augment wears off and
            // both defences return to 1.
            Fight(defender, attacker, "1", "3", "1", "1", "1", "4");

            Assert.Contains("Defender's physical defense 3", Output);
            Assert.Equal(28, defender.HitPoints);
            Assert.Equal(1, defender.PhysicalDefense);
            Assert.Equal(1, defender.MagicalDefense);
            Assert.Empty(defender.BuffList);
        }

        [Fact]
        public void GiveUp_EndsTheFightAtOnce_AndTheOtherFighterWins()
        {
            var quitter = Fighter("Quitter", 3);
            var other = Fighter("Other", 3);

            // Giving up ends the fight with no damage dealt; the winner gains 2 experience and the
            // loser 1.
            Fight(quitter, other, "1", "4");

            Assert.Contains("Fight over, Winner: Other", Output);
            Assert.Equal(2, other.Experience);
            Assert.Equal(1, quitter.Experience);
            Assert.Equal(30, other.HitPoints);
        }

        [Fact]
        public void EmptyOrNonNumericCommand_PassesTheTurn()
        {
            var passer = Fighter("Passer", 3);
            var other = Fighter("Other", 3);

            // The empty line and "x" each pass one turn, one for each fighter, before the first
            // fighter gives up.
            Fight(passer, other, "1", "", "1", "x", "1", "4");

            Assert.Equal(30, passer.HitPoints);
            Assert.Equal(30, other.HitPoints);
            Assert.Contains("Fight over, Winner: Other", Output);
        }

        [Fact]
        public void Abilities_HealPlusTwoHealthStealAndLifeDrip_DoWhatTheirCodeSays()
        {
            var user = Fighter("User", 3);
            user.AbilityList = new AbilityManager().BuildAllAbilities();
            var foe = Fighter("Foe", 5);

            // An unknown key and a non-numeric one go back to the command menu.
            Fight(user, foe,
                "2", "2", "9", "2", "x", "2", "1", "1", "",
                "1", "2", "2", "1", "",
                "1", "2", "3", "1", "",
                "1", "2", "5", "1", "4");

            // Heal 3; Plus 2 hits 3 + 2 - 1 = 4; Health Steal hits 3 - 1 = 2 and heals 2; Life Drip heals the foe 0 + 1.
            Assert.Equal(30 + 3 + 2, user.HitPoints);
            Assert.Equal(30 - 4 - 2 + 1, foe.HitPoints);
            // Life Drip leaves a HealOverTime augment on the foe, and it is the only augment
            // there.
            Assert.IsType<HealOverTime>(foe.BuffList.Single());
            Assert.True(new DBManager().SaveBattleResults(new List<IFightable> { user, foe }));
        }

        [Fact]
        public void SleepAndLifeDrip_AddOneAugmentEach_ThatRunsItsTurnsThenWearsOff()
        {
            var caster = Fighter("Caster", 3);
            var target = Fighter("Target", 3);
            target.SpellPower = 2;
            PlayerManager.Player1 = caster;
            var sleep = new Sleep();
            sleep.AbilityTarget = target;
            var lifeDrip = new LifeDrip();
            lifeDrip.Name = "Life Drip";
            lifeDrip.BasePoint = 1;
            lifeDrip.AbilityTarget = target;

            // Two hundred casts of each still leave one augment of each kind on the target, so
            // recasting does not stack them.
            for (var i = 0; i < 200; i++)
            {
                sleep.DoAbility();
                lifeDrip.DoAbility();
            }

            Assert.Single(target.BuffList.OfType<MissTurn>());
            Assert.Single(target.BuffList.OfType<HealOverTime>());

            // Augments such as DefenseBoost act on PlayerManager.Player1, so the target is made
            // Player1 before its augments run.
            PlayerManager.Player1 = target;
            for (var turn = 1; turn <= 5; turn++)
            {
                // A copy of the list is walked because an augment removes itself from BuffList
                // when it wears off. The target stays inactive for the first three turns and is
                // active again from the fourth.
                target.BuffList.ToList().ForEach(b => b.ExecuteAugment());
                Assert.Equal(turn >= 4, target.isActive);
            }

            // The expected 42 is four heals of 3 before Life Drip wears off.
            Assert.Equal(30 + 4 * 3, target.HitPoints);
            Assert.Empty(target.BuffList);
            Assert.Contains("Life Drip has worn off!", Output);
        }

        [Fact]
        public void SaveBattleResults_ReplacesAStoredFighter()
        {
            var fighter = Fighter("Saved", 3);
            var dbManager = new DBManager();

            dbManager.SaveBattleResults(new List<IFightable> { fighter });
            fighter.Experience = 7;
            // The second save replaces the stored fighter instead of adding one, so a single
            // document with the new experience remains.
            dbManager.SaveBattleResults(new List<IFightable> { fighter });

            Assert.Equal(7, new MongoAdapter<IFightable>().GetListObjects().Single().Experience);
        }
    }
}
