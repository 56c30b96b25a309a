/*
 * Fixed MongoDB settings: server connection, database name and a search-result cap.
 */
namespace MonsterEngine.Entities
{
    public class Constants
    {
        public const string MONGO_CONNECTION_STRING = "mongodb://localhost";
        public const string MONGO_DATABASE = "MonsterMash";
        public const int MONGO_MAX_SEARCH_RESULTS = 30;
    }
}
