/*
 * Opens the configured MongoDB database twice during construction. One handle comes through the
 * legacy server API and the other through IMongoDatabase, and both are exposed as public fields.
 */
using System.Configuration;
using MongoDB.Driver;

namespace Valrinor.Temel.Mongo.Context
{
    public class MnContext
    {
        public MongoDatabase database;
        public IMongoDatabase idatabase;
        public MnContext()
        {
            database = GetDatabase();
            idatabase = IGetDatabase();
        }

        public MongoDatabase GetDatabase()
        {
            // Each getter builds its own MongoClient from the same connection string.
            var client = new MongoClient(GetConnectionString());
            var server = client.GetServer();
            return server.GetDatabase(GetDatabaseName());
        }

        public IMongoDatabase IGetDatabase()
        {
            var client = new MongoClient(GetConnectionString());
            return client.GetDatabase(GetDatabaseName());
        }

        private string GetDatabaseName()
        {
            // If the MongoDbName key is missing, the indexer returns null, so ToString throws here
            // and construction fails.
            return ConfigurationManager.AppSettings["MongoDbName"].ToString();
        }

        private string GetConnectionString()
        {
            return ConfigurationManager.AppSettings["MongoDbConnectionString"].ToString();
        }
    }
}
