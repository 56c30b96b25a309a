// Stand-in for the legacy MongoDB driver and for the MongoDB server at localhost: no driver or
// server can be had here. Each database is a folder and each collection a file of BSON documents
// in it, under the folder named by MONGO_DBPATH (default: "data" in the working directory).
using System;
using System.IO;

namespace MongoDB.Driver
{
    public class MongoClient
    {
        /// <summary>
        /// The connection string is not used: the stand-in's server is always this machine's folder.
        /// </summary>
        public MongoClient(string connectionString)
        {
        }

        public MongoServer GetServer()
        {
            return new MongoServer();
        }
    }

    public class MongoServer
    {
        public MongoDatabase GetDatabase(string databaseName)
        {
            var dataPath = Environment.GetEnvironmentVariable("MONGO_DBPATH");

            if (string.IsNullOrEmpty(dataPath))
            {
                dataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");
            }

            return new MongoDatabase(Path.Combine(dataPath, databaseName));
        }
    }

    public class MongoDatabase
    {
        private readonly string _folder;

        internal MongoDatabase(string folder)
        {
            _folder = folder;
        }

        public MongoCollection<T> GetCollection<T>(string collectionName)
        {
            return new MongoCollection<T>(Path.Combine(_folder, collectionName + ".bson"));
        }
    }
}
