// Stand-in for the legacy MongoDB driver and for the MongoDB server: a collection is one file of
// BSON documents, serialized with the registered class maps of MongoDB.Bson.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoDB.Driver
{
    public class WriteConcernResult
    {
        internal WriteConcernResult(bool updatedExisting)
        {
            UpdatedExisting = updatedExisting;
        }

        public bool UpdatedExisting { get; private set; }
    }

    public class MongoCollection<T>
    {
        private readonly string _file;

        internal MongoCollection(string file)
        {
            _file = file;
        }

        public MongoCursor<T> FindAll()
        {
            return FindAs<T>(null);
        }

        public MongoCursor<TDocument> FindAs<TDocument>(IMongoQuery query)
        {
            // The stub reads the whole file when the cursor is made, so the cursor sees no later
            // writes; the real driver's cursor queries the server only when it is enumerated.
            return new MongoCursor<TDocument>(ReadAll(), query);
        }

        public T FindOne(IMongoQuery query)
        {
            return FindAs<T>(query).SetLimit(1).FirstOrDefault();
        }

        /// <summary>
        /// Refuses a document whose _id is already stored, as the server does.
        /// </summary>
        public void Insert(T document)
        {
            var documents = ReadAll();
            var stored = document.ToBsonDocument(typeof(T));

            if (IndexOfId(documents, stored) >= 0)
            {
                // The stub throws InvalidOperationException for a duplicate _id, unlike the real
                // driver, which throws its own duplicate-key exception.
                throw new InvalidOperationException("E11000 duplicate key error, _id: " + stored["_id"]);
            }

            documents.Add(stored);
            WriteAll(documents);
        }

        /// <summary>
        /// Replaces the document with the same _id, or inserts it when there is none.
        /// </summary>
        public WriteConcernResult Save(object document)
        {
            var documents = ReadAll();
            var stored = document.ToBsonDocument(typeof(T));
            var index = IndexOfId(documents, stored);

            if (index >= 0)
            {
                documents[index] = stored;
            }
            else
            {
                documents.Add(stored);
            }

            WriteAll(documents);

            return new WriteConcernResult(index >= 0);
        }

        private static int IndexOfId(List<BsonDocument> documents, BsonDocument document)
        {
            return documents.FindIndex(d => d["_id"].Equals(document["_id"]));
        }

        private List<BsonDocument> ReadAll()
        {
            var documents = new List<BsonDocument>();

            if (File.Exists(_file))
            {
                var bytes = File.ReadAllBytes(_file);

                // Each BSON document starts with its own length.
                for (var position = 0; position < bytes.Length; position += BitConverter.ToInt32(bytes, position))
                {
                    documents.Add(BsonSerializer.Deserialize<BsonDocument>(bytes.Skip(position).Take(BitConverter.ToInt32(bytes, position)).ToArray()));
                }
            }

            return documents;
        }

        private void WriteAll(List<BsonDocument> documents)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));

            File.WriteAllBytes(_file, documents.SelectMany(d => d.ToBson()).ToArray());
        }
    }

    /// <summary>
    /// Runs the query when enumerated: match, then sort, then limit.
    /// </summary>
    public class MongoCursor<T> : IEnumerable<T>
    {
        private readonly List<BsonDocument> _documents;
        private readonly IMongoQuery _query;
        private IMongoSortBy _sortBy;
        private int _limit;

        internal MongoCursor(List<BsonDocument> documents, IMongoQuery query)
        {
            _documents = documents;
            _query = query;
        }

        /// <summary>
        /// Unlike the real cursor, which refuses changes once it has been enumerated, this stub
        /// lets sort and limit change at any time and applies them on the next enumeration.
        /// </summary>
        public MongoCursor<T> SetSortOrder(IMongoSortBy sortBy)
        {
            _sortBy = sortBy;
            return this;
        }

        public MongoCursor<T> SetLimit(int limit)
        {
            _limit = limit;
            return this;
        }

        public IEnumerator<T> GetEnumerator()
        {
            IEnumerable<BsonDocument> found = _documents.Where(Matches);

            if (_sortBy != null)
            {
                found = found.OrderBy(d => d, Comparer<BsonDocument>.Create(Compare));
            }

            if (_limit > 0)
            {
                found = found.Take(_limit);
            }

            return found.Select(d => BsonSerializer.Deserialize<T>(d)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Every field of the query must be stored with an equal BSON value: the string "5" does not
        /// match the int 5.
        /// </summary>
        private bool Matches(BsonDocument document)
        {
            if (_query == null)
            {
                return true;
            }

            BsonValue value;

            return _query.ToBsonDocument().All(e => document.TryGetValue(e.Name, out value) && value.Equals(e.Value));
        }

        private int Compare(BsonDocument x, BsonDocument y)
        {
            foreach (var key in _sortBy.ToBsonDocument())
            {
                var order = x.GetValue(key.Name, BsonNull.Value).CompareTo(y.GetValue(key.Name, BsonNull.Value)) * key.Value.ToInt32();

                if (order != 0)
                {
                    return order;
                }
            }

            return 0;
        }
    }
}
