/*
 * Runs a console game in which a user logs in or creates an account, builds fighters, and fights a
 * fixed opponent. Main builds the opponent account first, then login stores the user's account and
 * active fighter id in static fields. The action menu, fighter creation and fights all read those
 * fields, so they only work after a successful login. Each fight hands both fighters to one shared
 * WorldManager, after resetting their hit points. Accounts are looked up, inserted and updated
 * through a new AccountManager each time.
 */
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;
using MonsterEngine.Managers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonsterMash
{
    public class Program
    {
        /// <summary>
        /// Set only by a successful LoginToAccount; the menu, toon creation and fights dereference
        /// it, so they must not run before login.
        /// </summary>
        private static Account _userAccount;
        /// <summary>
        /// Built once in Main. Only its first fighter is used, and its hit points are set back to
        /// 30 before every fight.
        /// </summary>
        private static Account _vsAccount;
        /// <summary>
        /// CharId of the fighter sent into fights. Login sets it to the first fighter's id, and
        /// only SelectActiveCharacter changes it, to an id in the list.
        /// </summary>
        private static int _activeCharId;

        /// <summary>
        /// One instance for the whole run; each DoFight overwrites Player1 and Player2 before
        /// calling StartFight.
        /// </summary>
        public static WorldManager wManager = new WorldManager();

        static void Main(string[] args)
        {
            // The opponent exists before any menu, so the first fight can use it.
            _vsAccount = CreateLorvezaAccount();
            CreateAccountOrLogin();
        }

        /// <summary>
        /// Option "2" creates an account and then recurses to show this prompt again, whether or
        /// not the account was saved. Any other entry tries a login, and a failed login simply
        /// returns to Main, which then ends.
        /// </summary>
        static void CreateAccountOrLogin()
        {
            Console.WriteLine("1: Login");
            Console.WriteLine("2: Create Account");
            var option = Console.ReadLine();

            if (option == "2")
            {
                CreateNewAccount();
                CreateAccountOrLogin();
            }
            else
                if (LoginToAccount())
                    ShowActionMenu();

        }

        /// <summary>
        /// The typed name goes to GetAccount, and null means no such account. Fighters[0] needs at
        /// least one fighter; CreateNewAccount always adds one before saving.
        /// </summary>
        static bool LoginToAccount()
        {
            AccountManager aMan = new AccountManager();

            Console.WriteLine("Account Name?");
            Account account = aMan.GetAccount(Console.ReadLine());

            if (account == null)
            {
                Console.WriteLine("Account not found!");
                return false;
            }
            else
            {
                _userAccount = account;
                _activeCharId = account.Fighters[0].CharId;
                return true;
            }
        }

        /// <summary>
        /// Options "1" and "3" call this menu again, so each use adds a stack frame. Once a fight
        /// loop ends, the whole chain returns and the program exits.
        /// </summary>
        static void ShowActionMenu()
        {
            Console.WriteLine("What to do?");
            Console.WriteLine("1: Set active toon");
            Console.WriteLine("2: Start a fight");
            Console.WriteLine("3: Create toon");
            var selection = Console.ReadLine();

            switch (selection)
            {
                case "1":
                    SelectActiveCharacter();
                    // Choosing or creating a fighter recurses back into the menu; any entry other
                    // than "1" or "3" starts a fight.
                    ShowActionMenu();
                    break;
                case "3":
                    CreateToon();
                    ShowActionMenu();
                    break;
                default:
                    StartAFight();
                    break;
            }
        }

        static void SelectActiveCharacter()
        {
            Console.WriteLine("Select fighter (type char id number)");
            _userAccount.Fighters.ForEach(f =>
            {
                Console.WriteLine("{0} - {1}", f.CharId, f.Name);
            });

            // An entry that is not one of the listed ids keeps the active fighter, so a fight
            // always finds it.
            int charId;
            if (Int32.TryParse(Console.ReadLine(), out charId) && _userAccount.Fighters.Any(f => f.CharId == charId))
                _activeCharId = charId;
        }

        static void StartAFight()
        {
            while (DoFight())
            {

            }
        }

        /// <summary>
        /// The account lives only in memory until DisplayAccountReview gets "y"; the returned
        /// result is ignored by CreateAccountOrLogin.
        /// </summary>
        static bool CreateNewAccount()
        {
            Account newAccount = new Account();
            newAccount.Fighters = new List<IFightable>();
            Console.WriteLine("Account Name?");
            newAccount.Name = Console.ReadLine();
            newAccount.Fighters.Add(CreateFighter());

            return DisplayAccountReview(newAccount);
        }

        /// <summary>
        /// The new fighter joins the logged-in account, which is saved at once.
        /// </summary>
        static void CreateToon()
        {
            // The fighter is added to the in-memory list before UpdateAccount, so the saved
            // account includes it.
            _userAccount.Fighters.Add(CreateFighter());
            AccountManager aMan = new AccountManager();
            aMan.UpdateAccount(_userAccount);
        }

        /// <summary>
        /// Every new fighter starts at level 1 with 1 to 5 damage, then gets five stat points and
        /// at most one ability. HitPoints is not set here; ResetForFight gives 30 before each
        /// fight.
        /// </summary>
        static Character CreateFighter()
        {
            var fighter = new Character();
            fighter.AbilityList = new List<IAbilities>();
            fighter.BuffList = new List<IAugmentable>();
            Console.WriteLine("Fighter Name?");
            fighter.Name = Console.ReadLine();
            fighter.isActive = true;
            fighter.MaxDamage = 5;
            fighter.MinDamage = 1;
            fighter.Level = 1;
            CreateStats(ref fighter);
            CreateAbilities(ref fighter);

            return fighter;
        }

        static void CreateStats(ref Character fighter)
        {
            // The budget drops only on a valid pick. For example, choosing 1 twice and 4 three
            // times gives MaxDamage 7 and AttackPower 3.
            var remainingStatPoints = 5;

            while (remainingStatPoints > 0)
            {
                Console.WriteLine("Select a stat to increase ({0} remaining points)", remainingStatPoints);
                Console.WriteLine("1: Max Damage");
                Console.WriteLine("2: Physical Defense");
                Console.WriteLine("3: Magical Defense");
                Console.WriteLine("4: Attack Power");

                Console.WriteLine("5: Spell Power");

                // A non-numeric entry or an out-of-range number just repeats the prompt, because
                // IncreaseStat returns false and no point is spent. The end of input still throws.
                int selector;
                try
                {
                    selector = Int32.Parse(Console.ReadLine());
                }
                catch (FormatException)
                {
                    selector = 0;
                }

                if (IncreaseStat(ref fighter, selector))
                {
                    remainingStatPoints--;
                }
                
            }
        }

        /// <summary>
        /// The second attempt runs only if the first pick failed. If both fail, the fighter has no
        /// ability; the results are not reported to CreateFighter.
        /// </summary>
        static void CreateAbilities(ref Character fighter)
        {
            if (!SelectAbility(ref fighter))
                SelectAbility(ref fighter);
        }

        /// <summary>
        /// The review shows only the first fighter. Only an exact lowercase "y" saves the account;
        /// any other reply returns false and drops it.
        /// </summary>
        static bool DisplayAccountReview(Account newAccount)
        {
            Console.WriteLine("Account Name: {0}", newAccount.Name);
            var fighter = newAccount.Fighters[0];
            Console.WriteLine("Toon Name: {0}", fighter.Name);
            Console.WriteLine("Max Damage: {0}", fighter.MaxDamage);
            Console.WriteLine("Physical Defense: {0}", fighter.PhysicalDefense);
            Console.WriteLine("Magical Defense: {0}", fighter.MagicalDefense);
            Console.WriteLine("Attack Power: {0}", fighter.AttackPower);
            Console.WriteLine("Spell Power: {0}", fighter.SpellPower);
            fighter.AbilityList.ForEach(a =>
                {
                    Console.WriteLine("Ability: {0}", a.Name);
                });

            Console.WriteLine("Create account?");

            if ("y" == Console.ReadLine())
            {
                AccountManager aMan = new AccountManager();
                // When InsertAccount refuses, a new name is asked for and the insert is retried,
                // with no limit on attempts.
                while (!aMan.InsertAccount(newAccount))
                    newAccount.Name = PickNewName();
                return true;
            }
            return false;
        }

        static string PickNewName()
        {
            Console.WriteLine("Name taken, choose another!");
            return Console.ReadLine();
        }

        /// <summary>
        /// Any number outside 1 to 5, including the 0 set after a parse failure, returns false,
        /// which tells CreateStats not to spend a point.
        /// </summary>
        static bool IncreaseStat(ref Character fighter, int selection)
        {
            switch (selection)
            {
                case 1:
                    fighter.MaxDamage += 1;
                    break;
                case 2:
                    fighter.PhysicalDefense += 1;
                    break;
                case 3:
                    fighter.MagicalDefense += 1;
                    break;
                case 4:
                    fighter.AttackPower += 1;
                    break;
                case 5:
                    fighter.SpellPower += 1;
                    break;
                default:
                    return false;
            }

            return true;
        }

        static bool SelectAbility(ref Character fighter)
        {
            Console.WriteLine("Select an ability");
            // A fresh list comes from BuildAllAbilities on each call, so the shown keys and the
            // matched ability come from the same list.
            var aMan = new AbilityManager();

            var availableAbilities = aMan.BuildAllAbilities();
            availableAbilities.ForEach(a =>
                {
                    Console.WriteLine("{0} - {1}", a.AbilityKey, a.Name);
                });

            int selectedAbilityKey;
            Int32.TryParse(Console.ReadLine(), out selectedAbilityKey);

            // FirstOrDefault gives null when no ability has the typed key, or the entry is not a
            // number, which the caller treats as a failed pick.
            var selectedAbility = availableAbilities.Where(a => a.AbilityKey == selectedAbilityKey).FirstOrDefault();

            if (selectedAbility != null)
            {
                fighter.AbilityList.Add(selectedAbility);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// This fighter is given every ability from BuildAllAbilities, unlike Lorveza, who has
        /// none.
        /// </summary>
        static Account CreateBrarevelAccount()
        {
            var brarevelAccount = new Account();
            brarevelAccount.Fighters = new List<IFightable>();
            brarevelAccount.Name = "Brarevel";
            var brarevelFighter = new Character();
            brarevelFighter.CharId = 1;
            brarevelFighter.isActive = true;
            brarevelFighter.Level = 1;
            brarevelFighter.Name = "Brarevel";
            brarevelFighter.MaxDamage = 5;
            brarevelFighter.MinDamage = 1;
            brarevelFighter.MagicalDefense = 1;
            brarevelFighter.PhysicalDefense = 1;
            brarevelFighter.AttackPower = 0;
            brarevelFighter.SpellPower = 1;
            brarevelFighter.Experience = 1;
            brarevelFighter.AbilityList = new AbilityManager().BuildAllAbilities();
            brarevelFighter.BuffList = new List<IAugmentable>();
            brarevelAccount.Fighters.Add(brarevelFighter);

            return brarevelAccount;
        }

        /// <summary>
        /// This is the fixed opponent. Its 30 hit points match the value that ResetForFight
        /// restores before each fight.
        /// </summary>
        static Account CreateLorvezaAccount()
        {
            var lorvezaAccount = new Account();
            lorvezaAccount.Fighters = new List<IFightable>();
            lorvezaAccount.Name = "Lorveza";
            var lorvezaFighter = new Character();
            lorvezaFighter.CharId = 2;
            lorvezaFighter.isActive = true;
            lorvezaFighter.HitPoints = 30;
            lorvezaFighter.Level = 1;
            lorvezaFighter.Name = "Lorveza";
            lorvezaFighter.MaxDamage = 7;
            lorvezaFighter.MinDamage = 1;
            lorvezaFighter.MagicalDefense = 1;
            lorvezaFighter.PhysicalDefense = 4;
            lorvezaFighter.AttackPower = 2;
            lorvezaFighter.SpellPower = 0;
            lorvezaFighter.Experience = 2;
            lorvezaFighter.AbilityList = new List<IAbilities>();
            lorvezaFighter.BuffList = new List<IAugmentable>();
            lorvezaAccount.Fighters.Add(lorvezaFighter);

            return lorvezaAccount;
        }

        /// <summary>
        /// A fight starts with fresh hit points and the current active fighter, then only an exact
        /// "y" makes StartAFight loop into another.
        /// </summary>
        static bool DoFight()
        {
            
            ResetForFight();
            // Single throws unless exactly one fighter has CharId equal to _activeCharId; login
            // sets it to the account's first fighter and option 1 of the action menu only to a
            // listed id.
            wManager.Player1 = _userAccount.Fighters.Single(s => s.CharId == _activeCharId);
            // The opponent is always the Lorveza account's only fighter.
            wManager.Player2 = _vsAccount.Fighters[0];
            wManager.StartFight();
            Console.WriteLine("Do again?");
            string response = Console.ReadLine();

            if (response == "y")
                return true;
            else
                return false;

        }

        /// <summary>
        /// Both sides return to 30 hit points, so a repeated fight does not carry damage over. The
        /// lookup uses the same Single match as DoFight.
        /// </summary>
        static void ResetForFight()
        {
            _userAccount.Fighters.Single(s => s.CharId == _activeCharId).HitPoints = 30;
            _vsAccount.Fighters[0].HitPoints = 30;
        }

    }
}
