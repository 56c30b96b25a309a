/*
 * Builds the fixed set of abilities and carries out one when it is used. BuildAllAbilities returns
 * five abilities with keys 1 to 5, each with its type, name, base points and damage type set.
 * UseAbility prints a line chosen by the AbilityType and then calls the ability's DoAbility.
 * UseAbility does not set the target or the damage manager; FightManager sets both before calling
 * it.
 */
using System;
using System.Collections.Generic;
using MonsterEngine.Interfaces;
using MonsterEngine.Abilities;
using MonsterEngine.Types;

namespace MonsterEngine.Managers
{
    public class AbilityManager
    {
        public AbilityManager()
        {
            
        }

        public List<IAbilities> BuildAllAbilities()
        {
            // Each call returns new instances, so lists built for different fighters do not share
            // ability objects or their AbilityTarget.
            var abilityList = new List<IAbilities>();

            Heal healSpell = new Heal();
            healSpell.AbilityType = AbilityType.Heal;
            healSpell.BasePoint = 3;
            healSpell.Name = "3pt heal";
            // FightManager looks abilities up by these keys, so each key must be unique within a
            // fighter's list; with a duplicate, only the first listed can be chosen.
            healSpell.AbilityKey = 1;
            healSpell.DamageType = DamageType.None;

            abilityList.Add(healSpell);

            DamagePlus attackSpell = new DamagePlus();
            attackSpell.AbilityType = AbilityType.Attack;
            attackSpell.BasePoint = 2;
            attackSpell.Name = "Plus 2!";
            attackSpell.AbilityKey = 2;
            attackSpell.DamageType = DamageType.Physical;

            abilityList.Add(attackSpell);

            HealthSteal healthSteal = new HealthSteal();
            healthSteal.AbilityType = AbilityType.Support;
            healthSteal.BasePoint = 0;
            healthSteal.Name = "Health Steal";
            healthSteal.AbilityKey = 3;
            healthSteal.DamageType = DamageType.Magical;

            abilityList.Add(healthSteal);

            Sleep sleep = new Sleep();
            sleep.AbilityType = AbilityType.Support;
            // Sleep's DoAbility does not read BasePoint, so this 0 has no effect.
            sleep.BasePoint = 0;
            sleep.Name = "Sleep";
            sleep.AbilityKey = 4;
            sleep.DamageType = DamageType.Magical;

            abilityList.Add(sleep);

            LifeDrip lifeDrip = new LifeDrip();
            lifeDrip.AbilityType = AbilityType.Heal;
            // LifeDrip passes this 1 to HealOverTime, which adds SpellPower on each heal, so a
            // fighter with SpellPower 2 heals 3 per turn.
            lifeDrip.BasePoint = 1;
            lifeDrip.Name = "Life Drip";
            lifeDrip.AbilityKey = 5;
            lifeDrip.DamageType = DamageType.Magical;

            abilityList.Add(lifeDrip);
            
            return abilityList;
        }

        public void UseAbility(IFightable player1, IFightable player2, IAbilities useAbility)
        {
            // The switch only picks the message; any type outside the three cases prints nothing.
            switch (useAbility.AbilityType)
            {
                case AbilityType.Attack:

                    Console.WriteLine(player1.Name + " used attack ability " + useAbility.Name + "...");
                    
                    break;
                case AbilityType.Heal:

                    Console.WriteLine(player1.Name + " used heal ability " + useAbility.Name + "...");
                    
                    break;
                case AbilityType.Support:

                    Console.WriteLine(player1.Name + " used support ability " + useAbility.Name + "...");

                    break;
                default:
                    break;
            }

            // This runs for every ability, whether or not a message was printed.
            useAbility.DoAbility();
        }        
    }
}
