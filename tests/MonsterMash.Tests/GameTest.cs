using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MonsterMash.Tests
{
    /// <summary>
    /// Each test gets its own data folder for the MongoDB stand-in, and its own console.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "MonsterMash.Tests", Guid.NewGuid().ToString("N"));
        private readonly StringWriter _output = new StringWriter();

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("MONGO_DBPATH", _dataPath);
            RegisterDerived.All();
            Console.SetOut(_output);
        }

        protected string Output
        {
            get { return _output.ToString(); }
        }

        protected static void Type(params string[] lines)
        {
            Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
        }

        /// <summary>
        /// Starts the program as a user would, and returns what this run printed.
        /// </summary>
        protected string RunProgram(params string[] lines)
        {
            var start = Output.Length;
            Type(lines);
            typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            return Output.Substring(start);
        }

        /// <summary>
        /// Starts the program in a process of its own, as a restart does, and waits for it to end.
        /// </summary>
        protected static void RunProgramProcess(params string[] lines)
        {
            var start = new ProcessStartInfo("dotnet", new[] { typeof(Program).Assembly.Location });
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(string.Join("\n", lines) + "\n");
                process.StandardInput.Close();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Runs a fight in which the first fighter takes the first turn.
        /// </summary>
        protected static void Fight(IFightable first, IFightable second, params string[] lines)
        {
            Type(lines);
            PlayerManager.Player1 = first;
            PlayerManager.Player2 = second;
            new FightManager().StartFight();
        }

        /// <summary>
        /// A fighter that always rolls the given damage.
        /// </summary>
        protected static Character Fighter(string name, int damage)
        {
            var fighter = new Character();
            fighter.Name = name;
            fighter.isActive = true;
            fighter.Level = 1;
            fighter.HitPoints = 30;
            fighter.MinDamage = damage;
            fighter.MaxDamage = damage;
            fighter.PhysicalDefense = 1;
            fighter.MagicalDefense = 1;
            fighter.AbilityList = new List<IAbilities>();
            fighter.BuffList = new List<IAugmentable>();
            return fighter;
        }

        /// <summary>
        /// Stores the account "Ann" with a fighter for each id, named after it, such as Toon101.
        /// </summary>
        protected static void StoreAccount(params int[] charIds)
        {
            var account = new Account();
            account.Name = "Ann";
            account.Fighters = new List<IFightable>();
            foreach (var charId in charIds)
            {
                var fighter = Fighter("Toon" + charId, 3);
                fighter.CharId = charId;
                account.Fighters.Add(fighter);
            }
            new AccountManager().InsertAccount(account);
        }

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
            {
                Directory.Delete(_dataPath, true);
            }
        }
    }
}
