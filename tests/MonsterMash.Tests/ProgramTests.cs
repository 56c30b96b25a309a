/*
 * Drives the whole program through its console, feeding menu choices as lines and checking what it
 * prints and what the MongoDB stub has stored afterwards. Account creation, logging in, choosing
 * the fighting toon, creating a toon and saving fights are each covered, with Attacks supplying
 * enough attack turns to end a fight.
 */
using System.Linq;
using System.Text.RegularExpressions;
using MonsterEngine.Adapters;
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using Xunit;

namespace MonsterMash.Tests
{
    public class ProgramTests : GameTest
    {
        private static string[] Attacks(int turns)
        {
            // Each turn is the pair "1", "1", so Attacks(2) gives "1", "1", "1", "1".
            return Enumerable.Repeat(new[] { "1", "1" }, turns).SelectMany(t => t).ToArray();
        }

        [Fact]
        public void CreateAccount_StoresTheReviewedAccount_AsksAgainForATakenName_AndStoresNothingWhenDeclined()
        {
            // The first account takes the name Ann; the second asks for Ann again and is given
            // Ann2 after the name-taken message; the third is declined with "n", and the login as
            // Nobody ends the run.
            var output = RunProgram(
                "2", "Ann", "Axe", "1", "x", "1", "2", "4", "5", "9", "2", "y",
                "2", "Ann", "Bo", "1", "1", "1", "1", "1", "x", "1", "y", "Ann2",
                "2", "Cy", "Cyd", "1", "1", "1", "1", "1", "1", "n",
                "1", "Nobody");

            var aMan = new AccountManager();
            var axe = aMan.GetAccount("Ann").Fighters.Single();
            Assert.Equal("Axe", axe.Name);
            Assert.Equal(new[] { 7, 1, 0, 1, 1 }, new[] { axe.MaxDamage, axe.PhysicalDefense, axe.MagicalDefense, axe.AttackPower, axe.SpellPower });
            Assert.Equal("Plus 2!", axe.AbilityList.Single().Name);
            Assert.Contains("Name taken, choose another!", output);
            Assert.Equal("Bo", aMan.GetAccount("Ann2").Fighters.Single().Name);
            Assert.Null(aMan.GetAccount("Cy"));
            Assert.EndsWith("Account not found!", output.Trim());
        }

        [Fact]
        public void CreateAccount_InTwoStartsOfTheProgram_GivesEachAccountAndToonItsOwnId()
        {
            // Each run is a separate process that inherits MONGO_DBPATH and so shares this test's
            // data folder; distinct ids therefore can't come from static state kept in memory.
            RunProgramProcess("2", "Ann", "Axe", "1", "1", "1", "1", "1", "1", "y");
            RunProgramProcess("2", "Bo", "Bow", "1", "1", "1", "1", "1", "1", "y");

            var accounts = new MongoAdapter<Account>().GetListObjects();
            Assert.Equal(2, accounts.Select(a => a.AccountId).Distinct().Count());
            Assert.Equal(2, accounts.Select(a => a.Fighters.Single().CharId).Distinct().Count());
        }

        [Fact]
        public void SetActiveToon_TheTypedIdFightsUntilOneFighterIsDown()
        {
            StoreAccount(101, 102);

            // Toon 102 is picked by typing its id, and a hundred attack turns end the fight
            // whichever side wins.
            var output = RunProgram(new[] { "1", "Ann", "1", "102", "1", "abc", "1", "999", "2" }.Concat(Attacks(100)).ToArray());

            Assert.Contains("101 - Toon101", output);
            Assert.Contains("102 - Toon102", output);
            Assert.Contains("Toon102! Get Ready!", output);
            Assert.DoesNotContain("Toon101! Get Ready!", output);
            Assert.Matches("Fight over, Winner: (Toon102|Lorveza)", output);
            Assert.Contains("Do again?", output);
        }

        [Fact]
        public void FightRightAfterLogin_TheFirstToonFights_AndEachFightIsSaved()
        {
            StoreAccount(201, 202);

            var output = RunProgram("1", "Ann", "2", "1", "4", "y", "1", "4", "n");

            Assert.Equal(2, Regex.Matches(output, "Fight over").Count);
            Assert.DoesNotContain("Toon202", output);
            var stored = new MongoAdapter<IFightable>().GetListObjects();
            // Besides Toon201 one other fighter is stored, with CharId 2; Toon202 never fights and
            // is not stored.
            Assert.Equal(new[] { 2, 201 }, stored.Select(f => f.CharId).OrderBy(id => id));
            var lastExperience = Regex.Matches(output, @"Toon201 has (\d+) points of exp").Last().Groups[1].Value;
            Assert.Equal(lastExperience, stored.Single(f => f.CharId == 201).Experience.ToString());
        }

        [Fact]
        public void CreateToon_IsListedAndStillThereAfterARestart()
        {
            StoreAccount(301);

            var output = RunProgram("1", "Ann", "3", "Zed", "1", "1", "1", "1", "1", "1", "1", "301", "2", "1", "4", "n");
            Assert.Matches(@"\d+ - Zed", output);

            output = RunProgram("1", "Ann", "1", "301", "2", "1", "4", "n");
            Assert.Matches(@"\d+ - Zed", output);
            // After the restart Zed follows Toon301 in the account's fighter list.
            Assert.Equal("Zed", new AccountManager().GetAccount("Ann").Fighters[1].Name);
        }
    }
}
