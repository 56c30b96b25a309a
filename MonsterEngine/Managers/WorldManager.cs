/*
 * Runs a battle between Player1 and Player2. Constructing a WorldManager registers the BSON class
 * maps. StartFight publishes both fighters to the static PlayerManager, which abilities such as
 * HealthSteal read. It then creates a FightManager and repeats rounds until a round returns false.
 * Finally it saves both fighters through DBManager.
 */
using System.Collections.Generic;
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;

namespace MonsterEngine.Managers
{
    public class WorldManager
    {
        private IFightable _player1;

        public IFightable Player1
        {
            get { return _player1; }
            set { _player1 = value; }
        }
        private IFightable _player2;

        public IFightable Player2
        {
            get { return _player2; }
            set { _player2 = value; }
        }

        private FightManager _fightManager;

        public FightManager FightManager;

        public WorldManager()
        {
            RegisterDerived.All();
        }

        public void StartFight()
        {
            bool continueFighting;
            continueFighting = true;
            // These static copies must be set before any round, because abilities read
            // PlayerManager.Player1 during the fight.
            PlayerManager.Player1 = _player1;
            PlayerManager.Player2 = _player2;

            _fightManager = new FightManager();
                
            while (continueFighting)
            {
                continueFighting = DoFight();
            }

            // Saving happens only after the loop ends.
            new DBManager().SaveBattleResults(new List<IFightable> { _player1, _player2 });
        }

        private bool DoFight()
        {
            // Turn order is decided again at the start of every round.
            _fightManager.DetermineWhoGoesFirst();

            return _fightManager.StartFight();
        }
    }
}
