// Stand-in for the legacy MongoDB driver: queries and sort orders are BSON documents that the
// stand-in's cursor reads.
using MongoDB.Bson;

namespace MongoDB.Driver
{
    public interface IMongoQuery : IConvertibleToBsonDocument
    {
    }

    public interface IMongoSortBy : IConvertibleToBsonDocument
    {
    }
}

namespace MongoDB.Driver.Builders
{
    public static class Query
    {
        public static IMongoQuery EQ(string name, BsonValue value)
        {
            return new QueryDocument(name, value);
        }
    }

    public static class SortBy
    {
        public static IMongoSortBy Ascending(params string[] keys)
        {
            var sortBy = new SortByDocument();

            foreach (var key in keys)
            {
                sortBy.Add(key, 1);
            }

            return sortBy;
        }
    }

    internal class QueryDocument : BsonDocument, IMongoQuery
    {
        public QueryDocument(string name, BsonValue value) : base(name, value)
        {
        }
    }

    internal class SortByDocument : BsonDocument, IMongoSortBy
    {
    }
}
