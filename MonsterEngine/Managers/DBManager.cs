/*
 * Saves fighters after a battle. Each one is looked up by CharId, then inserted if absent or
 * updated if already stored.
 */
using System.Collections.Generic;
using MonsterEngine.Adapters;
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;

namespace MonsterEngine.Managers
{
    public class DBManager
    {
        public bool SaveBattleResults(List<IFightable> players)
        {
            players.ForEach(delegate(IFightable player)
            { 
                // A new adapter is built for each player.
                MongoAdapter<IFightable> mongo = new MongoAdapter<IFightable>();
                IFightable dbPlayer = mongo.GetSingleObject(player.CharId);

                if (dbPlayer == null)
                {
                    mongo.InsertObject(player);
                }
                else
                {
                    mongo.UpdateSingleObject(player);
                }
            });

            // Always returns true. Results from the insert and update calls are not checked.
            return true;
        }
    }
}
