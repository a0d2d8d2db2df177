/*
 * Base type for the stored models: a string Id kept in BSON as an ObjectId, two timestamps, a
 * record status and CollectionDate, which every subclass inherits.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace Valrinor.Temel.Mongo.Models
{
    public class MnBase
    {
        [BsonRepresentation(MongoDB.Bson.BsonType.ObjectId)]
        public string Id { get; set; }
        public DateTime KayitTarihi { get; set; }
        public DateTime? GuncellemeTarihi { get; set; }
        public Valrinor.Temel.Araclar.Enums.RecordStatus KayitDurumu { get; set; }
        public DateTime CollectionDate { get; set; }
    }
}
