// Stand-in for MongoDB: the wire protocol (OP_MSG, OP_QUERY) and the commands the driver sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoServer
{
    public class KomutHatasi : Exception
    {
        public int Kod { get; }
        public string KodAdi { get; }

        public KomutHatasi(int kod, string kodAdi, string mesaj) : base(mesaj)
        {
            Kod = kod;
            KodAdi = kodAdi;
        }
    }

    public class Sunucu
    {
        private const int OpReply = 1, OpQuery = 2004, OpMsg = 2013;

        private class Imlec
        {
            public string Ns;
            public List<BsonDocument> Kalan;
        }

        private readonly object _kilit = new object();
        /// <summary>
        /// Every collection lives only in this process's memory, keyed by "db.collection", so all
        /// data is gone when the process ends, unlike MongoDB's persistent storage.
        /// </summary>
        private readonly Dictionary<string, List<BsonDocument>> _koleksiyonlar = new Dictionary<string, List<BsonDocument>>();
        private readonly Dictionary<long, Imlec> _imlecler = new Dictionary<long, Imlec>();
        private long _sonImlec = 1000;
        private int _sonIstek, _sonBaglanti;

        #region Wire protocol

        public void Baglanti(TcpClient istemci)
        {
            using (istemci)
            using (var akis = istemci.GetStream())
            {
                var baslik = new byte[16];
                int baglanti = Interlocked.Increment(ref _sonBaglanti);
                try
                {
                    while (Oku(akis, baslik))
                    {
                        var govde = new byte[BitConverter.ToInt32(baslik, 0) - 16];
                        if (!Oku(akis, govde)) break;
                        int istekId = BitConverter.ToInt32(baslik, 4), opKod = BitConverter.ToInt32(baslik, 12);
                        byte[] yanit;
                        // Only OP_MSG and OP_QUERY are read here; any other opcode, OP_COMPRESSED
                        // included, ends the connection, whereas MongoDB also accepts compressed
                        // messages.
                        if (opKod == OpMsg) yanit = MsgIsle(govde, istekId, baglanti);
                        else if (opKod == OpQuery) yanit = QueryIsle(govde, istekId, baglanti);
                        else
                        {
                            Console.Error.WriteLine("unsupported opCode " + opKod + ", connection closed");
                            break;
                        }
                        if (yanit != null) akis.Write(yanit, 0, yanit.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static bool Oku(Stream akis, byte[] tampon)
        {
            int okunan = 0;
            while (okunan < tampon.Length)
            {
                int n = akis.Read(tampon, okunan, tampon.Length - okunan);
                if (n == 0) return false;
                okunan += n;
            }
            return true;
        }

        private static BsonDocument Belge(byte[] g, int p)
        {
            return BsonSerializer.Deserialize<BsonDocument>(new MemoryStream(g, p, BitConverter.ToInt32(g, p)));
        }

        private static string CString(byte[] g, ref int p)
        {
            int son = Array.IndexOf(g, (byte)0, p);
            var s = Encoding.UTF8.GetString(g, p, son - p);
            p = son + 1;
            return s;
        }

        private byte[] MsgIsle(byte[] g, int istekId, int baglanti)
        {
            uint bayraklar = BitConverter.ToUInt32(g, 0);
            // The checksumPresent bit only trims the trailing four bytes here; the checksum itself
            // is never verified, unlike MongoDB, which checks it.
            int son = g.Length - ((bayraklar & 1) != 0 ? 4 : 0), p = 4;
            BsonDocument govde = null;
            var diziler = new List<BsonElement>();
            while (p < son)
            {
                byte tur = g[p++];
                int uzunluk = BitConverter.ToInt32(g, p);
                if (tur == 0)
                    govde = Belge(g, p);
                else
                {
                    int q = p + 4;
                    var dizi = new BsonArray();
                    var ad = CString(g, ref q);
                    for (; q < p + uzunluk; q += BitConverter.ToInt32(g, q))
                        dizi.Add(Belge(g, q));
                    diziler.Add(new BsonElement(ad, dizi));
                }
                p += uzunluk;
            }
            foreach (var d in diziler) govde[d.Name] = d.Value;

            var cevap = Komut(govde, govde.GetValue("$db", "admin").AsString, baglanti).ToBson();
            if ((bayraklar & 2) != 0) return null; // moreToCome: no reply wanted
            return Mesaj(istekId, OpMsg, w => { w.Write(0u); w.Write((byte)0); w.Write(cevap); });
        }

        private byte[] QueryIsle(byte[] g, int istekId, int baglanti)
        {
            int p = 4;
            var ns = CString(g, ref p);
            var sorgu = Belge(g, p + 8);
            BsonDocument cevap;
            int bayrak = 0;
            if (ns.EndsWith(".$cmd"))
            {
                if (sorgu.Contains("$query")) sorgu = sorgu["$query"].AsBsonDocument;
                cevap = Komut(sorgu, ns.Substring(0, ns.Length - 5), baglanti);
            }
            else
            {
                cevap = new BsonDocument { { "$err", "OP_QUERY is taken for commands only" }, { "code", 352 } };
                bayrak = 2; // QueryFailure
            }
            var bson = cevap.ToBson();
            return Mesaj(istekId, OpReply, w => { w.Write(bayrak); w.Write(0L); w.Write(0); w.Write(1); w.Write(bson); });
        }

        private byte[] Mesaj(int yanitlanan, int opKod, Action<BinaryWriter> yaz)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(Interlocked.Increment(ref _sonIstek));
            w.Write(yanitlanan);
            w.Write(opKod);
            yaz(w);
            w.Flush();
            var bytes = ms.ToArray();
            BitConverter.GetBytes(bytes.Length).CopyTo(bytes, 0);
            return bytes;
        }

        #endregion

        #region Commands

        public BsonDocument Komut(BsonDocument k, string db, int baglanti)
        {
            var ad = k.GetElement(0).Name;
            try
            {
                BsonDocument c;
                lock (_kilit)
                {
                    switch (ad)
                    {
                        case "hello":
                        case "isMaster":
                        case "ismaster": c = Merhaba(k, ad, baglanti); break;
                        case "ping":
                        case "endSessions": c = new BsonDocument(); break;
                        case "buildInfo":
                        // buildInfo always reports version 6.0.0 in this stub, whatever the client
                        // expects.
                        case "buildinfo": c = new BsonDocument { { "version", "6.0.0" }, { "versionArray", new BsonArray { 6, 0, 0, 0 } }, { "maxBsonObjectSize", 16 * 1024 * 1024 } }; break;
                        case "insert": c = Ekle(k, db); break;
                        case "find": c = Bul(k, db); break;
                        case "aggregate": c = Topla(k, db); break;
                        case "getMore": c = DahaFazla(k, db); break;
                        case "killCursors": c = ImlecKapat(k); break;
                        case "update": c = Guncelle(k, db); break;
                        case "delete": c = Sil(k, db); break;
                        // Commands MongoDB serves, such as create, drop, count, distinct,
                        // listCollections or createIndexes, end here as CommandNotFound; with no
                        // index commands, _id is the only key checked for duplicates.
                        default: throw new KomutHatasi(59, "CommandNotFound", "no such command: '" + ad + "'");
                    }
                }
                c["ok"] = 1;
                return c;
            }
            catch (Exception h)
            {
                var kh = h as KomutHatasi ?? new KomutHatasi(8, "UnknownError", h.Message);
                Console.Error.WriteLine(ad + ": " + kh.Message);
                return new BsonDocument { { "ok", 0 }, { "errmsg", kh.Message }, { "code", kh.Kod }, { "codeName", kh.KodAdi } };
            }
        }

        private static BsonDocument Merhaba(BsonDocument k, string ad, int baglanti)
        {
            var c = new BsonDocument
            {
                { ad == "hello" ? "isWritablePrimary" : "ismaster", true },
                { "maxBsonObjectSize", 16 * 1024 * 1024 },
                { "maxMessageSizeBytes", 48000000 },
                { "maxWriteBatchSize", 100000 },
                { "localTime", DateTime.UtcNow },
                { "logicalSessionTimeoutMinutes", 30 },
                { "minWireVersion", 0 },
                { "maxWireVersion", 17 },
                { "readOnly", false },
                { "connectionId", baglanti }
            };
            if (k.GetValue("helloOk", false).ToBoolean()) c["helloOk"] = true;
            return c;
        }

        private List<BsonDocument> Koleksiyon(string db, BsonValue ad)
        {
            var ns = db + "." + ad.AsString;
            if (!_koleksiyonlar.TryGetValue(ns, out var liste))
                _koleksiyonlar[ns] = liste = new List<BsonDocument>();
            return liste;
        }

        /// <summary>Runs each write statement; a failing one becomes a writeErrors entry and stops an ordered batch.</summary>
        private static BsonArray Yazimlar(BsonDocument k, string dizi, Action<int, BsonDocument> yaz)
        {
            var hatalar = new BsonArray();
            var deyimler = k[dizi].AsBsonArray;
            for (int i = 0; i < deyimler.Count; i++)
            {
                try
                {
                    yaz(i, deyimler[i].AsBsonDocument);
                }
                catch (KomutHatasi h)
                {
                    hatalar.Add(new BsonDocument { { "index", i }, { "code", h.Kod }, { "errmsg", h.Message } });
                    if (k.GetValue("ordered", true).ToBoolean()) break;
                }
            }
            return hatalar;
        }

        private static BsonDocument YazimCevabi(BsonDocument c, BsonArray hatalar)
        {
            if (hatalar.Count > 0) c["writeErrors"] = hatalar;
            return c;
        }

        private BsonDocument Ekle(BsonDocument k, string db)
        {
            var liste = Koleksiyon(db, k["insert"]);
            int n = 0;
            var hatalar = Yazimlar(k, "documents", (i, b) =>
            {
                if (!b.Contains("_id")) b.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                if (liste.Any(x => Eslestirme.Esit(x["_id"], b["_id"])))
                    throw new KomutHatasi(11000, "DuplicateKey", "E11000 duplicate key error collection: " + db + "." + k["insert"] + " index: _id_ dup key: { _id: " + b["_id"] + " }");
                liste.Add(b);
                n++;
            });
            return YazimCevabi(new BsonDocument("n", n), hatalar);
        }

        private BsonDocument Bul(BsonDocument k, string db)
        {
            var belgeler = Koleksiyon(db, k["find"]).Where(b => Eslestirme.Eslesir(b, k.GetValue("filter", new BsonDocument()).AsBsonDocument));
            if (k.Contains("sort")) belgeler = Eslestirme.Sirala(belgeler, k["sort"].AsBsonDocument);
            belgeler = belgeler.Skip(k.GetValue("skip", 0).ToInt32());
            long limit = k.GetValue("limit", 0).ToInt64();
            if (limit != 0) belgeler = belgeler.Take((int)Math.Abs(limit));
            if (k.Contains("projection")) belgeler = belgeler.Select(b => Eslestirme.Yansit(b, k["projection"].AsBsonDocument));
            bool tekParti = limit < 0 || k.GetValue("singleBatch", false).ToBoolean();
            return ImlecCevabi(db + "." + k["find"], belgeler.ToList(), k.GetValue("batchSize", 101).ToInt32(), tekParti, "firstBatch");
        }

        private BsonDocument Topla(BsonDocument k, string db)
        {
            IEnumerable<BsonDocument> belgeler = Koleksiyon(db, k["aggregate"]);
            foreach (BsonDocument asama in k["pipeline"].AsBsonArray)
            {
                var tanim = asama.GetElement(0);
                switch (tanim.Name)
                {
                    case "$match": belgeler = belgeler.Where(b => Eslestirme.Eslesir(b, tanim.Value.AsBsonDocument)); break;
                    case "$sort": belgeler = Eslestirme.Sirala(belgeler, tanim.Value.AsBsonDocument); break;
                    case "$skip": belgeler = belgeler.Skip(tanim.Value.ToInt32()); break;
                    case "$limit": belgeler = belgeler.Take(tanim.Value.ToInt32()); break;
                    case "$project": belgeler = belgeler.Select(b => Eslestirme.Yansit(b, tanim.Value.AsBsonDocument)); break;
                    // Only $match, $sort, $skip, $limit and $project are handled; other MongoDB
                    // stages such as $group or $lookup raise an error here.
                    default: throw new KomutHatasi(40324, "Location40324", "Unrecognized pipeline stage name: '" + tanim.Name + "'");
                }
            }
            // A missing cursor option is taken as an empty one, whereas MongoDB rejects an
            // aggregate command without it.
            var imlec = k.GetValue("cursor", new BsonDocument()).AsBsonDocument;
            return ImlecCevabi(db + "." + k["aggregate"], belgeler.ToList(), imlec.GetValue("batchSize", 101).ToInt32(), false, "firstBatch");
        }

        private BsonDocument ImlecCevabi(string ns, List<BsonDocument> belgeler, int parti, bool tekParti, string alan)
        {
            // A batchSize of zero or less puts every document in the first batch, and no batch is
            // cut at MongoDB's 16 MB reply limit; MongoDB answers a batchSize of 0 on find or
            // aggregate with an empty first batch and an open cursor.
            if (parti <= 0) parti = int.MaxValue;
            var ilk = belgeler.Take(parti).ToList();
            long id = 0;
            if (!tekParti && belgeler.Count > ilk.Count)
                _imlecler[id = ++_sonImlec] = new Imlec { Ns = ns, Kalan = belgeler.Skip(ilk.Count).ToList() };
            return new BsonDocument("cursor", new BsonDocument { { alan, new BsonArray(ilk) }, { "id", id }, { "ns", ns } });
        }

        private BsonDocument DahaFazla(BsonDocument k, string db)
        {
            long id = k["getMore"].ToInt64();
            if (!_imlecler.TryGetValue(id, out var imlec) || imlec.Ns != db + "." + k["collection"])
                throw new KomutHatasi(43, "CursorNotFound", "cursor id " + id + " not found");
            _imlecler.Remove(id);
            var cevap = ImlecCevabi(imlec.Ns, imlec.Kalan, k.GetValue("batchSize", 0).ToInt32(), false, "nextBatch");
            var kalan = cevap["cursor"]["id"].ToInt64();
            if (kalan != 0)
            {
                // the rest stays under the id the client already holds
                _imlecler[id] = _imlecler[kalan];
                _imlecler.Remove(kalan);
                cevap["cursor"]["id"] = id;
            }
            return cevap;
        }

        private BsonDocument ImlecKapat(BsonDocument k)
        {
            BsonArray kapanan = new BsonArray(), bulunmayan = new BsonArray();
            foreach (var id in k["cursors"].AsBsonArray)
                (_imlecler.Remove(id.ToInt64()) ? kapanan : bulunmayan).Add(id);
            return new BsonDocument { { "cursorsKilled", kapanan }, { "cursorsNotFound", bulunmayan }, { "cursorsAlive", new BsonArray() }, { "cursorsUnknown", new BsonArray() } };
        }

        private BsonDocument Guncelle(BsonDocument k, string db)
        {
            var liste = Koleksiyon(db, k["update"]);
            int n = 0, degisen = 0;
            var eklenen = new BsonArray();
            var hatalar = Yazimlar(k, "updates", (i, d) =>
            {
                var q = d["q"].AsBsonDocument;
                // Pipeline-style updates, which MongoDB accepts, are refused by this stub.
                if (!(d["u"] is BsonDocument u))
                    throw new KomutHatasi(9, "FailedToParse", "update pipelines are not supported by this stand-in");
                bool yerine = u.ElementCount == 0 || !u.GetElement(0).Name.StartsWith("$");
                bool coklu = d.GetValue("multi", false).ToBoolean();
                if (yerine && coklu)
                    throw new KomutHatasi(9, "FailedToParse", "multi update is not supported for replacement-style update");
                var sira = Enumerable.Range(0, liste.Count).Where(j => Eslestirme.Eslesir(liste[j], q)).Take(coklu ? int.MaxValue : 1).ToList();
                foreach (var j in sira)
                {
                    var yeni = yerine ? Eslestirme.Degistir(liste[j], u) : Eslestirme.Uygula(liste[j], u, false);
                    if (!yeni.Equals(liste[j])) degisen++;
                    liste[j] = yeni;
                    n++;
                }
                if (sira.Count == 0 && d.GetValue("upsert", false).ToBoolean())
                {
                    var taban = Eslestirme.Taban(q);
                    var yeni = yerine ? Eslestirme.Degistir(taban.Contains("_id") ? new BsonDocument("_id", taban["_id"]) : new BsonDocument(), u) : Eslestirme.Uygula(taban, u, true);
                    if (!yeni.Contains("_id")) yeni.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                    liste.Add(yeni);
                    eklenen.Add(new BsonDocument { { "index", i }, { "_id", yeni["_id"] } });
                    n++;
                }
            });
            var c = new BsonDocument { { "n", n }, { "nModified", degisen } };
            if (eklenen.Count > 0) c["upserted"] = eklenen;
            return YazimCevabi(c, hatalar);
        }

        private BsonDocument Sil(BsonDocument k, string db)
        {
            var liste = Koleksiyon(db, k["delete"]);
            int n = 0;
            var hatalar = Yazimlar(k, "deletes", (i, d) =>
            {
                var q = d["q"].AsBsonDocument;
                var silinecek = liste.Where(b => Eslestirme.Eslesir(b, q)).Take(d.GetValue("limit", 0).ToInt32() == 1 ? 1 : int.MaxValue).ToList();
                foreach (var b in silinecek) liste.Remove(b);
                n += silinecek.Count;
            });
            return YazimCevabi(new BsonDocument("n", n), hatalar);
        }

        #endregion
    }
}
