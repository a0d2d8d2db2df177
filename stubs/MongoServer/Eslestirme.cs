// Stand-in for MongoDB: query filters, sorting, projection and update documents over MongoDB.Bson values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MongoDB.Bson;

namespace MongoServer
{
    public static class Eslestirme
    {
        #region Comparison

        /// <summary>Numbers compare with numbers and strings with strings; other types only with their own type.</summary>
        private static int Sinif(BsonValue v)
        {
            switch (v.BsonType)
            {
                case BsonType.Int32:
                case BsonType.Int64:
                case BsonType.Double:
                case BsonType.Decimal128: return -1;
                case BsonType.Symbol: return (int)BsonType.String;
                default: return (int)v.BsonType;
            }
        }

        public static bool Esit(BsonValue a, BsonValue b)
        {
            return Sinif(a) == Sinif(b) && a.CompareTo(b) == 0;
        }

        #endregion

        #region Paths

        /// <summary>The values a dotted path reaches; an array is taken whole and element by element.</summary>
        private static List<BsonValue> Degerler(BsonDocument belge, string yol)
        {
            var sonuc = new List<BsonValue>();
            Topla(belge, yol.Split('.'), 0, sonuc);
            return sonuc;
        }

        private static void Topla(BsonValue v, string[] yol, int i, List<BsonValue> sonuc)
        {
            if (i == yol.Length)
            {
                sonuc.Add(v);
                if (v is BsonArray dizi) sonuc.AddRange(dizi);
            }
            else if (v is BsonDocument d && d.TryGetValue(yol[i], out var alt))
                Topla(alt, yol, i + 1, sonuc);
            else if (v is BsonArray a)
            {
                if (int.TryParse(yol[i], out var sira) && sira < a.Count) Topla(a[sira], yol, i + 1, sonuc);
                foreach (var e in a.OfType<BsonDocument>()) Topla(e, yol, i, sonuc);
            }
        }

        private static BsonValue Deger(BsonDocument belge, string yol)
        {
            BsonValue v = belge;
            foreach (var parca in yol.Split('.'))
                v = v is BsonDocument d && d.TryGetValue(parca, out var alt) ? alt : BsonNull.Value;
            return v;
        }

        /// <summary>
        /// An intermediate part that is missing or not a document, such as a scalar or an array, is
        /// replaced with a new empty document. MongoDB instead refuses to create a field inside a
        /// non-document element.
        /// </summary>
        private static void Yaz(BsonDocument belge, string yol, BsonValue deger)
        {
            var parcalar = yol.Split('.');
            for (int i = 0; i < parcalar.Length - 1; i++)
            {
                if (!(belge.GetValue(parcalar[i], null) is BsonDocument alt))
                    belge[parcalar[i]] = alt = new BsonDocument();
                belge = alt;
            }
            belge[parcalar[parcalar.Length - 1]] = deger;
        }

        #endregion

        #region Filters

        public static bool Eslesir(BsonDocument belge, BsonDocument filtre)
        {
            foreach (var e in filtre)
            {
                switch (e.Name)
                {
                    case "$and": if (!e.Value.AsBsonArray.All(f => Eslesir(belge, f.AsBsonDocument))) return false; break;
                    case "$or": if (!e.Value.AsBsonArray.Any(f => Eslesir(belge, f.AsBsonDocument))) return false; break;
                    case "$nor": if (e.Value.AsBsonArray.Any(f => Eslesir(belge, f.AsBsonDocument))) return false; break;
                    default:
                        if (e.Name.StartsWith("$")) throw new KomutHatasi(2, "BadValue", "unknown top level operator: " + e.Name);
                        if (!AlanEslesir(Degerler(belge, e.Name), e.Value)) return false;
                        break;
                }
            }
            return true;
        }

        private static bool Operatorlu(BsonValue v)
        {
            return v is BsonDocument d && d.ElementCount > 0 && d.GetElement(0).Name.StartsWith("$");
        }

        private static bool AlanEslesir(List<BsonValue> degerler, BsonValue kosul)
        {
            if (!Operatorlu(kosul)) return EsitVar(degerler, kosul);
            var ops = kosul.AsBsonDocument;
            foreach (var op in ops)
            {
                bool tamam;
                switch (op.Name)
                {
                    case "$eq": tamam = EsitVar(degerler, op.Value); break;
                    case "$ne": tamam = !EsitVar(degerler, op.Value); break;
                    case "$gt": tamam = degerler.Any(d => Sinif(d) == Sinif(op.Value) && d.CompareTo(op.Value) > 0); break;
                    case "$gte": tamam = degerler.Any(d => Sinif(d) == Sinif(op.Value) && d.CompareTo(op.Value) >= 0); break;
                    case "$lt": tamam = degerler.Any(d => Sinif(d) == Sinif(op.Value) && d.CompareTo(op.Value) < 0); break;
                    case "$lte": tamam = degerler.Any(d => Sinif(d) == Sinif(op.Value) && d.CompareTo(op.Value) <= 0); break;
                    case "$in": tamam = op.Value.AsBsonArray.Any(v => EsitVar(degerler, v)); break;
                    case "$nin": tamam = !op.Value.AsBsonArray.Any(v => EsitVar(degerler, v)); break;
                    case "$exists": tamam = (degerler.Count > 0) == op.Value.ToBoolean(); break;
                    case "$not": tamam = !AlanEslesir(degerler, op.Value); break;
                    case "$regex": tamam = EsitVar(degerler, new BsonRegularExpression(op.Value is BsonRegularExpression r ? r.Pattern : op.Value.AsString, ops.GetValue("$options", "").AsString)); break;
                    case "$options": tamam = true; break;
                    // Operators this stub does not know, such as $all, $size, $type or $elemMatch,
                    // throw BadValue here, although MongoDB supports them.
                    default: throw new KomutHatasi(2, "BadValue", "unknown operator: " + op.Name);
                }
                if (!tamam) return false;
            }
            return true;
        }

        /// <summary>Equality as a query means it: null also matches a missing field, a regex matches strings.</summary>
        private static bool EsitVar(List<BsonValue> degerler, BsonValue aranan)
        {
            if (aranan.IsBsonNull && (degerler.Count == 0 || degerler.Any(d => d.IsBsonNull))) return true;
            if (aranan is BsonRegularExpression r)
            {
                var regex = new Regex(r.Pattern, (r.Options.Contains('i') ? RegexOptions.IgnoreCase : 0) | (r.Options.Contains('m') ? RegexOptions.Multiline : 0)
                    | (r.Options.Contains('s') ? RegexOptions.Singleline : 0) | (r.Options.Contains('x') ? RegexOptions.IgnorePatternWhitespace : 0));
                return degerler.Any(d => d.IsString && regex.IsMatch(d.AsString) || d is BsonRegularExpression dr && dr.Equals(r));
            }
            return degerler.Any(d => Esit(d, aranan));
        }

        #endregion

        #region Sort and projection

        public static IEnumerable<BsonDocument> Sirala(IEnumerable<BsonDocument> belgeler, BsonDocument siralama)
        {
            return belgeler.OrderBy(b => b, Comparer<BsonDocument>.Create((x, y) =>
            {
                foreach (var e in siralama)
                {
                    // Deger walks only through embedded documents, so a path that passes through
                    // an array sorts as null. MongoDB instead sorts by the values inside the
                    // array.
                    int fark = Deger(x, e.Name).CompareTo(Deger(y, e.Name)) * (e.Value.ToInt32() < 0 ? -1 : 1);
                    if (fark != 0) return fark;
                }
                return 0;
            }));
        }

        public static BsonDocument Yansit(BsonDocument belge, BsonDocument yansitma)
        {
            if (yansitma.Any(e => !e.Value.IsNumeric && !e.Value.IsBoolean))
                throw new KomutHatasi(2, "BadValue", "only 0/1 projections are taken by this stand-in");
            if (yansitma.ElementCount == 0) return belge;
            bool idVar = yansitma.GetValue("_id", true).ToBoolean();
            bool dahil = yansitma.Any(e => e.Name != "_id" && e.Value.ToBoolean());
            var sonuc = new BsonDocument();
            foreach (var e in belge)
                if (e.Name == "_id" ? idVar : dahil ? yansitma.GetValue(e.Name, false).ToBoolean() : !yansitma.Contains(e.Name))
                    sonuc.Add(e);
            return sonuc;
        }

        #endregion

        #region Updates

        /// <summary>A replacement keeps the stored _id; a different _id is refused as MongoDB refuses it.</summary>
        public static BsonDocument Degistir(BsonDocument eski, BsonDocument yeni)
        {
            var sonuc = new BsonDocument();
            if (eski.Contains("_id"))
            {
                if (yeni.Contains("_id") && !Esit(yeni["_id"], eski["_id"]))
                    throw new KomutHatasi(66, "ImmutableField", "After applying the update, the (immutable) field '_id' was found to have been altered to _id: " + yeni["_id"]);
                sonuc["_id"] = eski["_id"];
            }
            foreach (var e in yeni)
                if (e.Name != "_id" || !sonuc.Contains("_id")) sonuc.Add(e);
            return sonuc;
        }

        public static BsonDocument Uygula(BsonDocument eski, BsonDocument guncelleme, bool ekleme)
        {
            var sonuc = eski.DeepClone().AsBsonDocument;
            foreach (var op in guncelleme)
            {
                foreach (var alan in op.Value.AsBsonDocument)
                {
                    if (alan.Name == "_id" && op.Name != "$setOnInsert" && !(op.Name == "$set" && sonuc.Contains("_id") && Esit(sonuc["_id"], alan.Value)))
                        throw new KomutHatasi(66, "ImmutableField", "Performing an update on the path '_id' would modify the immutable field '_id'");
                    switch (op.Name)
                    {
                        case "$set": Yaz(sonuc, alan.Name, alan.Value); break;
                        case "$setOnInsert": if (ekleme) Yaz(sonuc, alan.Name, alan.Value); break;
                        case "$unset":
                            var son = alan.Name.LastIndexOf('.');
                            if ((son < 0 ? sonuc : Deger(sonuc, alan.Name.Substring(0, son))) is BsonDocument ust) ust.Remove(alan.Name.Substring(son + 1));
                            break;
                        case "$inc":
                            var simdiki = Deger(sonuc, alan.Name);
                            if (!alan.Value.IsNumeric || !(simdiki.IsNumeric || simdiki.IsBsonNull))
                                throw new KomutHatasi(14, "TypeMismatch", "Cannot apply $inc to a value of non-numeric type");
                            Yaz(sonuc, alan.Name, simdiki.IsBsonNull ? alan.Value
                                : simdiki.IsDouble || alan.Value.IsDouble ? (BsonValue)(simdiki.ToDouble() + alan.Value.ToDouble())
                                : simdiki.IsInt64 || alan.Value.IsInt64 ? (BsonValue)(simdiki.ToInt64() + alan.Value.ToInt64())
                                : simdiki.AsInt32 + alan.Value.AsInt32);
                            break;
                        // Only $set, $setOnInsert, $unset and $inc are handled. Other MongoDB
                        // update operators, such as $push or $addToSet, fail here as unknown.
                        default: throw new KomutHatasi(9, "FailedToParse", "Unknown modifier: " + op.Name);
                    }
                }
            }
            return sonuc;
        }

        /// <summary>The document an upsert starts from: the filter's equality fields.</summary>
        public static BsonDocument Taban(BsonDocument filtre)
        {
            var taban = new BsonDocument();
            foreach (var e in filtre)
            {
                if (e.Name == "$and")
                    foreach (var alt in e.Value.AsBsonArray) taban.Merge(Taban(alt.AsBsonDocument), true);
                else if (!e.Name.StartsWith("$"))
                {
                    if (!Operatorlu(e.Value)) Yaz(taban, e.Name, e.Value);
                    else if (e.Value.AsBsonDocument.Contains("$eq")) Yaz(taban, e.Name, e.Value["$eq"]);
                }
            }
            return taban;
        }

        #endregion
    }
}
