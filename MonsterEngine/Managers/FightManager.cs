/*
 * Runs a turn-based console fight between the two fighters held in PlayerManager. StartFight loops
 * while ContinueFight finds both fighters alive and nobody has given up. Each pass runs DoTurn for
 * Player1 and then swaps the slots, so the other fighter acts next. A turn first runs Player1's
 * augments, then, if the fighter is still active, reads a target and a command from the console.
 * Attacks go to DamageManager and abilities to AbilityManager. DetermineWhoGoesFirst only changes
 * the first mover if it is called before StartFight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MonsterEngine.Augments;
using MonsterEngine.Interfaces;
using MonsterEngine.Types;

namespace MonsterEngine.Managers
{
    public class FightManager
    {
        /// <summary>
        /// These two managers are created anew in StartFight, so they are null until it runs.
        /// </summary>
        private AbilityManager _abilityManager;
        private DamageManager _damageManager;
        private bool _gaveUp;

        public FightManager()
        {
            
        }

        /// <summary>
        /// Blocks until one fighter reaches zero hit points or gives up. It always returns false.
        /// </summary>
        public bool StartFight()
        {
            _damageManager = new DamageManager();
            _abilityManager = new AbilityManager();
            // The flag is reset so that a fight started again on this instance does not end at
            // once.
            _gaveUp = false;
         
            while (ContinueFight())
            {
                DoTurn();

                // The swap happens even when the turn was skipped or ended by giving up. After a
                // give-up, the fighter who gave up is therefore in Player2 when ContinueFight
                // reports.
                PlayerManager.SwitchPlayers();
            }

            return false;
        }

        private void DoTurn()
        {
            // Augments such as HealOverTime and MissTurn remove themselves from BuffList when they
            // wear off, so the list is walked on a copy made by ToList.
            PlayerManager.Player1.BuffList.ToList().ForEach(s=>s.ExecuteAugment());

            // isActive is false while MissTurn is counting, so the fighter picks no target and
            // takes no action this turn, though its buffs above have still run.
            if (PlayerManager.Player1.isActive)
            {
                GetTarget();

                GetCommandType(); 
            }

        }

        private void GetTarget()
        {
            Console.WriteLine("Target?");
            Console.WriteLine("1. " + PlayerManager.Player2.Name);
            Console.WriteLine("2. " + PlayerManager.Player1.Name);

            var target = Console.ReadLine();

            // Any entry other than "1", an empty one included, makes the acting fighter its own
            // target, for attacks as well as heals.
            if (target == "1")
            {
                PlayerManager.Player1.Target = PlayerManager.Player2;
            }                            
            else
            {
                PlayerManager.Player1.Target = PlayerManager.Player1;
            }
        }

        private void GetCommandType()
        {
            Console.WriteLine("Command? ");
            Console.WriteLine("1. Attack!");
            Console.WriteLine("2. Abilities!");
            Console.WriteLine("3. Defend!");
            Console.WriteLine("4. Give up!");

            // An empty or non-numeric entry becomes 0, which matches no case, so the turn passes
            // without an action.
            int cmdType;
            Int32.TryParse(Console.ReadLine(), out cmdType);

            Console.WriteLine(string.Empty);

            // Command 4 only sets the flag; the turn still ends normally, and ContinueFight stops
            // the loop on its next check.
            switch (cmdType)
            {
                case 1:
                    DoAttackCommand();
                    break;
                case 2:
                    DoAbilitiesCommand();
                    break;
                case 3:
                    DoDefendCommand();
                    break;
                case 4:
                    DoGiveUpCommand();
                    break;
            }

        }

        /// <summary>
        /// The fight ends before the next turn, and the other fighter, Player1 after the swap, wins.
        /// </summary>
        private void DoGiveUpCommand()
        {
            Console.WriteLine("{0} gives up!", PlayerManager.Player1.Name);

            _gaveUp = true;
        }

        /// <summary>
        /// The augment raises the defences now and restores them when this fighter's next turn
        /// begins.
        /// </summary>
        private void DoDefendCommand()
        {
            DefenseBoost aug = new DefenseBoost();

            PlayerManager.Player1.BuffList.Add(aug);

            // It is run once now, because buffs on the list are only run at the start of the
            // owner's next turn in DoTurn.
            aug.ExecuteAugment();
        }

        /// <summary>
        /// An empty entry, a key that matches no ability, or a fighter with no abilities, goes back
        /// to the command menu by recursion rather than ending the turn.
        /// </summary>
        private void DoAbilitiesCommand()
        {

            if (PlayerManager.Player1.AbilityList.Count() > 0)
            {

                Console.WriteLine("Ability List:");

                PlayerManager.Player1.AbilityList.ForEach(s =>
                {
                    Console.WriteLine(s.AbilityKey + ": " + s.Name);
                });

                Console.WriteLine("Enter key to use ability: ");

                var entry = Console.ReadLine();

                Console.WriteLine(string.Empty);

                if (string.IsNullOrEmpty(entry))
                {
                    GetCommandType();
                }
                else
                {
                    int abilityKey;
                    // A non-numeric entry parses to 0, and AbilityManager gives no ability key 0,
                    // so such an entry also goes back to the menu.
                    int.TryParse(entry, out abilityKey);

                    // With duplicate keys, the first one listed wins.
                    var ability = PlayerManager.Player1.AbilityList.Where(s => s.AbilityKey == abilityKey).FirstOrDefault();

                    if (ability == null)
                    {
                        GetCommandType();
                    }
                    else
                    {
                        // The target chosen this turn is copied onto the ability, since LifeDrip
                        // and Sleep act on AbilityTarget rather than on PlayerManager.
                        ability.AbilityTarget = PlayerManager.Player1.Target;

                        ExecuteAbility(ability);
                    }
                }

            }
            else
            {
                Console.WriteLine(PlayerManager.Player1.Name + " has no abilities!");

                GetCommandType();
            }
        }

        private void ExecuteAbility(IAbilities ability)
        {
            // The ability objects from BuildAllAbilities carry no damage manager, so the fight's
            // shared one is set on each use.
            ability.AbilityDamageManager = _damageManager;

            _abilityManager.UseAbility(PlayerManager.Player1, PlayerManager.Player2, ability); 
            
            ReportPlayers();
        }

        private void DoAttackCommand()
        {
            // A plain attack is a physical hit: a roll from Player1's damage range plus
            // AttackPower, minus the target's physical defence, with a floor of 1.
            _damageManager.DamageCounter(_damageManager.DoRandomDamage(), DamageType.Physical);

            ReportPlayers();
        }

        public void DetermineWhoGoesFirst()
        {
            var rnd = new Random();

            // Next(1, 3) gives 1 or 2. On 2 the slots swap, so the fighter who was in Player2
            // takes the first turn.
            var coinFlip = rnd.Next(1, 3);

            Console.WriteLine("Coin was: " + coinFlip);

            if (coinFlip == 2)
            {
                PlayerManager.SwitchPlayers();
            }
        }

        private void ReportPlayers()
        {
            Console.WriteLine(string.Empty);
            Console.WriteLine(PlayerManager.Player1.Name + " sitting at " + PlayerManager.Player1.HitPoints);
            Console.WriteLine(PlayerManager.Player2.Name + " sitting at " + PlayerManager.Player2.HitPoints);
            Console.WriteLine(string.Empty);
        }

        /// <summary>
        /// Every call prints something: the ready line for the next turn, or the results, which
        /// also award the level bonus. StartFight calls it once per loop.
        /// </summary>
        public bool ContinueFight()
        {
            //any body have any hit points left
            if (!_gaveUp && PlayerManager.Player1.HitPoints > 0 && PlayerManager.Player2.HitPoints > 0)
            {
                Console.WriteLine(PlayerManager.Player1.Name + "! Get Ready! ");

                return true;
            }
            else
            {
                ReportBattleResults();

                return false;
            }
        }

        private void ReportBattleResults()
        {
            // The winner is Player1 if it has hit points left, otherwise Player2. After a give-up
            // both may be alive, and the swap has put the other fighter into Player1, so that
            // fighter wins.
            Console.WriteLine("Fight over, Winner: " + (PlayerManager.Player1.HitPoints > 0 ? PlayerManager.Player1.Name : PlayerManager.Player2.Name));

            if (PlayerManager.Player1.HitPoints > 0)
            {
                // The winner is passed first and the loser second.
                LevelManager.DetermineLevelBonus(PlayerManager.Player1, PlayerManager.Player2);
            }
            else
            {
                LevelManager.DetermineLevelBonus(PlayerManager.Player2, PlayerManager.Player1);
            }
            
        }
    }
}
