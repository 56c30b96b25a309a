/*
 * Tests the generic MongoDB adapter against the file-backed driver stub: finding by a field, by a
 * query and by id, refusing a duplicate insert, replacing or inserting on update, and a sorted,
 * capped listing. Each test stores Account objects whose AccountId is stored as _id, as the
 * queries on _id show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MonsterEngine.Adapters;
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;
using MongoDB.Driver.Builders;
using Xunit;

namespace MonsterMash.Tests
{
    public class AdapterTests : GameTest
    {
        private static Account NewAccount(int id, string name)
        {
            var account = new Account();
            account.AccountId = id;
            account.Name = name;
            account.Fighters = new List<IFightable>();
            return account;
        }

        [Fact]
        public void GetListObjects_MatchesAFieldByBsonEquality()
        {
            var mongo = new MongoAdapter<Account>();
            mongo.InsertObject(NewAccount(5, "Bob"));
            mongo.InsertObject(NewAccount(6, "5"));

            Assert.Equal(2, mongo.GetListObjects().Count);
            // Only the account whose name is the string "5" matches; account 5 is found by its
            // _id, not by its name.
            Assert.Equal(6, mongo.GetListObjects("Name", "5").Single().AccountId);
            Assert.Equal("Bob", mongo.GetListObjects(Query.EQ("_id", 5)).Single().Name);
            // The string "5" does not equal the stored int id 5, so nothing is found.
            Assert.Empty(mongo.GetListObjects(Query.EQ("_id", "5")));
            Assert.Equal("Bob", mongo.GetSingleObject(5).Name);
        }

        [Fact]
        public void InsertRefusesAStoredId_SaveReplacesOrInserts()
        {
            var mongo = new MongoAdapter<Account>();
            mongo.InsertObject(NewAccount(5, "Bob"));

            Assert.Throws<InvalidOperationException>(() => mongo.InsertObject(NewAccount(5, "Other")));
            Assert.True(mongo.UpdateSingleObject(NewAccount(5, "Renamed")));
            Assert.False(mongo.UpdateSingleObject(NewAccount(6, "New")));
            // The replaced document keeps its place in the file and the new one is appended, which
            // gives this order.
            Assert.Equal(new[] { "Renamed", "New" }, mongo.GetListObjects().Select(a => a.Name));
        }

        [Fact]
        public void GetListLimitedObjects_SortsThenReturnsAtMostThirty()
        {
            var mongo = new MongoAdapter<Account>();
            for (var id = 35; id >= 1; id--)
            {
                mongo.InsertObject(NewAccount(id, "Same"));
            }

            var found = mongo.GetListLimitedObjects(Query.EQ("Name", "Same"), SortBy.Ascending("_id"));

            // Ids were inserted from 35 down to 1, and the ascending sort on _id comes before the
            // cap, so ids 1 to 30 come back in order.
            Assert.Equal(Enumerable.Range(1, 30), found.Select(a => a.AccountId));
        }
    }
}
