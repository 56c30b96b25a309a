/*
 * Account persistence through a MongoAdapter, with accounts matched by their Name field.
 * InsertAccount stores an account only when no stored account has that name. GetAccount returns
 * the first account with that name, or null if none exists. UpdateAccount hands the object to the
 * adapter and returns the adapter's result. Each call builds its own adapter.
 */
using MonsterEngine.Adapters;
using MonsterEngine.Entities;
using MonsterEngine.Interfaces;
using MongoDB.Driver;
using MongoDB.Driver.Builders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonsterEngine.Managers
{
    public class AccountManager
    {
        public AccountManager()
        {
        }

        /// <summary>
        /// This function creates an account and commits it to the DB.
        /// </summary>
        public bool InsertAccount(Account accountObj)
        {
            MongoAdapter<Account> mongo = new MongoAdapter<Account>();
            // The duplicate check and the insert that follows are two separate adapter calls.
            List<Account> accounts = mongo.GetListObjects("Name", accountObj.Name);
            // Returns false if the name is taken, and nothing is written.
            if (accounts.Count() == 0)
            {
                mongo.InsertObject(accountObj);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Replaces the stored account that has the same AccountId.
        /// </summary>
        public bool UpdateAccount(Account accountObj)
        {
            MongoAdapter<Account> mongo = new MongoAdapter<Account>();
            return mongo.UpdateSingleObject(accountObj);
        }

        public Account GetAccount(string accountName)
        {
            MongoAdapter<Account> mongo = new MongoAdapter<Account>();
            List<Account> accounts = mongo.GetListObjects("Name", accountName);
            // FirstOrDefault gives null when no account has this name.
            return accounts.FirstOrDefault();
        }
    }
}
