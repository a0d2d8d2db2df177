// Stand-in for the old MongoDB API (MongoServer, MongoDatabase, MongoCollection<T>, Query, Update<T>); every call is handed on to MongoDB.Driver's IMongoCollection<T>.
using System;
using System.Linq;
using System.Linq.Expressions;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoDB.Driver
{
    public static class MongoClientExtensions
    {
        public static MongoServer GetServer(this MongoClient client)
        {
            return new MongoServer(client);
        }
    }

    public class MongoServer
    {
        private readonly MongoClient _client;

        public MongoServer(MongoClient client)
        {
            _client = client;
        }

        public MongoDatabase GetDatabase(string databaseName)
        {
            return new MongoDatabase(_client.GetDatabase(databaseName));
        }
    }

    public class MongoDatabase
    {
        private readonly IMongoDatabase _database;

        public MongoDatabase(IMongoDatabase database)
        {
            _database = database;
        }

        public MongoCollection<T> GetCollection<T>(string collectionName)
        {
            return new MongoCollection<T>(_database.GetCollection<T>(collectionName));
        }
    }

    /// <summary>Old-style query or update: a document rendered for the collection's document type.</summary>
    public interface IMongoQuery
    {
        BsonDocument Render<T>();
    }

    public interface IMongoUpdate
    {
        BsonDocument Render<T>();
    }

    public class MongoCollection<T>
    {
        private readonly IMongoCollection<T> _collection;

        public MongoCollection(IMongoCollection<T> collection)
        {
            _collection = collection;
        }

        public WriteConcernResult Insert(T document)
        {
            _collection.InsertOne(document);
            return Sonuc(new BsonDocument { { "n", 0 } });
        }

        public WriteConcernResult Update(IMongoQuery query, IMongoUpdate update)
        {
            // The rendered update is deserialized into T and stored as a whole replacement. An
            // operator update such as $set would not work here, unlike the legacy driver's Update,
            // which also applies operator updates.
            var sonuc = _collection.ReplaceOne(query.Render<T>(), BsonSerializer.Deserialize<T>(update.Render<T>()));
            return Sonuc(new BsonDocument { { "n", (int)sonuc.MatchedCount }, { "nModified", (int)sonuc.ModifiedCount }, { "updatedExisting", sonuc.MatchedCount > 0 } });
        }

        public WriteConcernResult Remove(IMongoQuery query)
        {
            var sonuc = _collection.DeleteMany(query.Render<T>());
            return Sonuc(new BsonDocument { { "n", (int)sonuc.DeletedCount } });
        }

        public IQueryable<T> AsQueryable()
        {
            return IMongoCollectionExtensions.AsQueryable(_collection);
        }

        /// <summary>The id is written through the serializer of T's id member, as the document stores it.</summary>
        public TDocument FindOneByIdAs<TDocument>(BsonValue id)
        {
            var idUyesi = BsonClassMap.LookupClassMap(typeof(T)).IdMemberMap;
            var filtre = id.IsString && idUyesi != null
                ? Builders<T>.Filter.Eq(idUyesi.MemberName, id.AsString)
                : Builders<T>.Filter.Eq("_id", id);
            return _collection.Find(filtre).As<TDocument>().FirstOrDefault();
        }

        private static WriteConcernResult Sonuc(BsonDocument yanit)
        {
            yanit.Add("ok", 1);
            return new WriteConcernResult(yanit);
        }
    }
}

namespace MongoDB.Driver.Builders
{
    internal class BelgeSorgu : IMongoQuery, IMongoUpdate
    {
        private readonly Func<Type, BsonDocument> _render;

        public BelgeSorgu(Func<Type, BsonDocument> render)
        {
            _render = render;
        }

        public BsonDocument Render<T>()
        {
            return _render(typeof(T));
        }
    }

    public static class Query
    {
        public static IMongoQuery EQ(string name, BsonValue value)
        {
            return new BelgeSorgu(t => new BsonDocument(name, value));
        }
    }

    public static class Query<TDocument>
    {
        public static IMongoQuery EQ<TMember>(Expression<Func<TDocument, TMember>> memberExpression, TMember value)
        {
            return new BelgeSorgu(t =>
            {
                var serializer = BsonSerializer.SerializerRegistry.GetSerializer<TDocument>();
                return Builders<TDocument>.Filter.Eq(memberExpression, value).Render(serializer, BsonSerializer.SerializerRegistry);
            });
        }
    }

    public static class Update<TDocument>
    {
        public static IMongoUpdate Replace(TDocument document)
        {
            return new BelgeSorgu(t => document.ToBsonDocument());
        }
    }
}
