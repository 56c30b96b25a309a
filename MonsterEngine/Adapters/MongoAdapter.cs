/*
 * A generic data-access helper that stores type T in a MongoDB collection named after the type. It
 * reads, saves and inserts documents through the legacy MongoServer API of the driver. Each call
 * builds a new client and database handle from the values in Constants, so this class keeps no
 * connection between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Builders;
using MonsterEngine.Entities;

namespace MonsterEngine.Adapters
{
    public class MongoAdapter<T>
    {
     
        /// <summary>
        /// With this, MongoAdapter&lt;Account&gt; reads and writes the collection "Account".
        /// </summary>
        private readonly String collectionName = typeof(T).Name;
       
        private MongoDatabase GetDatabase()
        {
            var client = new MongoClient(Constants.MONGO_CONNECTION_STRING);
            var server = client.GetServer();

            var db = server.GetDatabase(Constants.MONGO_DATABASE);

            return db;
        }

        public List<T> GetListObjects()
        {           
            return GetDatabase().GetCollection<T>(collectionName).FindAll().ToList();
        }

        public List<T> GetListObjects(string objectField,string objectValue)
        {  
            // The value is a BSON string, and BSON equality does not match a string against a
            // number, so this overload finds only fields stored as strings.
            var query = Query.EQ(objectField, objectValue);

            return GetDatabase().GetCollection<T>(collectionName).FindAs<T>(query).ToList();
        }

        public List<T> GetListObjects(IMongoQuery qry)
        {            
            return GetDatabase().GetCollection<T>(collectionName).FindAs<T>(qry).ToList();
        }

        public List<T> GetListLimitedObjects(IMongoQuery qry, IMongoSortBy srt)
        {
            var retVal = GetDatabase().GetCollection<T>(collectionName).FindAs<T>(qry);
            // The server sorts first and then applies the limit, so the result is the top
            // MONGO_MAX_SEARCH_RESULTS documents in the given order.
            retVal.SetSortOrder(srt);
            retVal.SetLimit(Constants.MONGO_MAX_SEARCH_RESULTS);

            return retVal.ToList();
        }
        
        /// <summary>
        /// The id matches only when it has the stored _id's BSON type, such as an int CharId.
        /// </summary>
        public T GetSingleObject(BsonValue objectId)
        {
            var query = Query.EQ("_id", objectId);

            return GetDatabase().GetCollection<T>(collectionName).FindOne(query);
        }

        public bool UpdateSingleObject(object mObject)
        {
            // Save replaces the document with the same _id or inserts a new one. UpdatedExisting
            // is true in the replace case and false when a new document was written.
            return GetDatabase().GetCollection<T>(collectionName).Save(mObject).UpdatedExisting;
        }

        public void InsertObject(T mObject)
        {
            var coll = GetDatabase().GetCollection<T>(collectionName);

            // Unlike Save, Insert fails with a duplicate key error if the _id is already in the
            // collection.
            coll.Insert(mObject);
        }
    }
}
