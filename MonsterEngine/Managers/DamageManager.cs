/*
 * Turns a raw damage number into hit point loss. DamageCounter passes the number to
 * GetDamageWithModifiers, which adds the acting fighter's spell or attack power according to the
 * damage type and then weighs it against the target's matching defence. DamageCounter then takes
 * the result from Player1.Target's hit points. DoRandomDamage rolls the raw number from Player1's
 * damage range, and FightManager pairs the two for a plain attack. The fighters are read from
 * PlayerManager's static slots at the time of each call.
 */
using System;
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;
using MonsterEngine.Types;

namespace MonsterEngine.Managers
{
    /// <summary>
    /// Applies damage from Player1 to Player1's target, against the target's defence.
    /// </summary>
    public class DamageManager
    {
        /// <summary>
        /// One Random is kept for the manager's life, so every roll in a fight comes from one
        /// sequence.
        /// </summary>
        private Random _rndDamage = new Random();

        public int DamageCounter(int damageAmount, DamageType damageType)
        {
            int totalDamage = GetDamageWithModifiers(damageAmount,damageType);
            
            // If the acting fighter picked itself in FightManager.GetTarget, Target is Player1 and
            // it damages itself.
            PlayerManager.Player1.Target.HitPoints = PlayerManager.Player1.Target.HitPoints - totalDamage;

            Console.WriteLine("Damage amount to player: " + PlayerManager.Player1.Target.Name + " was hit for " + totalDamage);
           
            // The returned amount is the same number already taken from the target's hit points.
            return totalDamage;

        }

        private int GetDamageWithModifiers(int initialDamage, DamageType damageType)
        {
            int playerDefense=0;
            int totalDamage=0;
            
            // For DamageType.None, or any value not listed, no power is added and the defence
            // stays 0. An amount of 5 then lands as 5, and 0 or less lands as 1.
            switch (damageType)
            {
                case DamageType.Magical:

                    playerDefense = PlayerManager.Player1.Target.MagicalDefense;

                    // Example: base 2 with SpellPower 3 makes 5; against a magical defence of 4 it
                    // lands for 1.
                    initialDamage = initialDamage + PlayerManager.Player1.SpellPower;

                    Console.WriteLine("{0}'s magical defense {1}", PlayerManager.Player1.Target.Name,PlayerManager.Player1.Target.MagicalDefense);
                
                    break;
                case DamageType.Physical:

                    playerDefense = PlayerManager.Player1.Target.PhysicalDefense;

                    initialDamage = initialDamage + PlayerManager.Player1.AttackPower;

                    Console.WriteLine("{0}'s physical defense {1}", PlayerManager.Player1.Target.Name,PlayerManager.Player1.Target.PhysicalDefense);

                    break;

                case DamageType.None:
                    break;
            }

            // Damage at or below the defence value always lands as 1 point.
            if (initialDamage <= playerDefense)
            {
                Console.WriteLine("{0} has defended the attack", PlayerManager.Player1.Target.Name);
                return 1;
            }

            // After the early return above, this test is always true, so totalDamage is set on
            // every path that reaches the return.
            if (initialDamage > playerDefense)
            {
                if (playerDefense < 0)
                {
                    // Adding the magnitude of a negative defence is the same as subtracting it.
                    // Damage 5 against defence -2 gives 7.
                    totalDamage = initialDamage + (playerDefense * -1);

                    Console.WriteLine("Initial damage {0} augmented to {1}", initialDamage,totalDamage);
                    Console.WriteLine("It's called defense...brah...");
                }
                else
                {
                    // Damage 6 against a physical defence of 2 gives 4.
                    totalDamage = initialDamage - playerDefense;

                    Console.WriteLine("Initial damage {0} defended to {1}", initialDamage, totalDamage);

                }
            }
                       
            return totalDamage;
        }
        
        /// <summary>
        /// MaxDamage is the highest roll, since Next's upper bound is exclusive. Next throws if
        /// MinDamage is greater than MaxDamage.
        /// </summary>
        public int DoRandomDamage()
        {
            var damage = _rndDamage.Next(PlayerManager.Player1.MinDamage, PlayerManager.Player1.MaxDamage + 1);

            return damage;
        }
    }
}
