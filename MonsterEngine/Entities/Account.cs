using System;
using System.Collections.Generic;
using MonsterEngine.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.IdGenerators;

namespace MonsterEngine.Entities
{
    public class Account
    {
        public Account()
        {
            // A random id, as hash codes repeat from one run to the next.
            AccountId = Random.Shared.Next();
        }

        [BsonId]
        public int AccountId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Stored under the element name "Character" instead of the property name.
        /// </summary>
        [BsonElement("Character")]
        public List<IFightable> Fighters { get; set; }
    }
}
