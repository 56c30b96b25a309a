/*
 * Holds the two fighters of the current fight in static slots that every manager, augment and
 * ability reads. FightManager treats Player1 as the fighter whose turn it is and calls
 * SwitchPlayers between turns. The two-fighter constructor only fills these static slots, so
 * creating any instance with fighters replaces them for all code.
 */
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;

namespace MonsterEngine.Managers
{
    public class PlayerManager
    {
        private static IFightable _player1;
        private static IFightable _player2;

        public static IFightable Player1
        {
            get { return _player1; }
            set { _player1 = value; }
        }

        public static IFightable Player2
        {
            get { return _player2; }
            set { _player2 = value;}
        }

        public PlayerManager()
        {
        }

        public PlayerManager(IFightable player1,IFightable player2)
        {
           Player1 = player1;
           Player2 = player2;
        }

        public static void SwitchPlayers()
        {
            // The old Player1 is held in a local so that it is not lost when the first slot is
            // overwritten.
            var player1 = _player1;

            _player1 = _player2;
            _player2 = player1;
        }
    }
}
