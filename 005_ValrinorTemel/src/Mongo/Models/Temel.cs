/*
 * Declares the persisted model classes as plain property bags, grouped in regions from Departman
 * through StokPh. Most derive from MnBase and so share its ObjectId-backed Id, the two dates, the
 * status and CollectionDate. Muadil, GeciciMalAlimUrun and QR do not derive from it, and in this
 * file they appear only nested inside other models. Records refer to each other in two ways: by id
 * or code strings such as Reyon.DepoId, or by embedding a whole object, as UrunSiparis does with
 * its list of UrunSepet. No class contains logic, and every default comes from a property
 * initializer.
 */
using static Valrinor.Temel.Araclar.Enums;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;

namespace Valrinor.Temel.Mongo.Models
{
    #region departmanlar
    /// <summary>
    /// DepartmanId is an int that sits beside the inherited string Id. Kullanici.DepartmanId is a
    /// nullable int, so it matches this number and not the ObjectId.
    /// </summary>
    public class Departman : MnBase
    {
        public int DepartmanId { get; set; }
        public string DepartmanAdi { get; set; }
    }
    #endregion

    #region kampanya

    /// <summary>
    /// Kampanya.KampMasterId is a string, the same type as the Id this class inherits, so a
    /// Kampanya can hold the Id of one of these records. KullanildiMi starts false.
    /// </summary>
    public class KampanyaListesiMaster : MnBase
    {
        public string Aciklama { get; set; }
        public DateTime BaslangicTarihi { get; set; }
        public bool KullanildiMi { get; set; }
    }

    /// <summary>
    /// For each of the prefixes pesin, altmis, doksan, yuzyirmi and bolunmez there is an Alinan
    /// count, a Verilen count and a Net value, plus a separate enIyi trio. Nothing here computes
    /// Net or chooses enIyi, so whoever fills the record has to keep them consistent.
    /// </summary>
    public class Kampanya : MnBase
    {
        public string Aciklama { get; set; }
        public int pesinAlinan { get; set; }
        public int pesinVerilen { get; set; }
        public int altmisAlinan { get; set; }
        public int altmisVerilen { get; set; }
        public int doksanAlinan { get; set; }
        public int doksanVerilen { get; set; }
        public int yuzyirmiAlinan { get; set; }
        public int yuzyirmiVerilen { get; set; }
        public int bolunmezAlinan { get; set; }
        public int bolunmezVerilen { get; set; }
        /// <summary>
        /// The Net values are double while the counts are int, so they can hold fractions.
        /// </summary>
        public double PesinNet { get; set; }
        public double altmisNet { get; set; }
        public double doksanNet { get; set; }
        public double yuzyirmiNet { get; set; }
        public double bolunmezNet { get; set; }
        public DateTime KampanyaBaslangicTarihi { get; set; }
        public double enIyiNet { get; set; }
        public int enIyiAlinan { get; set; }
        public int enIyiVerilen { get; set; }
        public String KampMasterId { get; set; }


    }
    #endregion

    #region Kullanicilar

    /// <summary>
    /// Tip (an enum), TipText and TipId are three independent properties, and any writer has to set
    /// them together. The nullable group and department ids let a user have no group and no
    /// department.
    /// </summary>
    public class Kullanici : MnBase
    {
        public string AdSoyad { get; set; }
        public string Sifre { get; set; }
        public string KullaniciAdi { get; set; }
        public string Email { get; set; }
        public KullaniciTipi Tip { get; set; }
        public string TipText { get; set; }
        public string Kod { get; set; }
        public int? KullaniciGrupId { get; set; }
        public int? DepartmanId { get; set; }
        public string TipId { get; set; }
        public string ReyonKodu { get; set; }
        public string PeronKodu { get; set; }

    }
    #endregion

    #region ButtonKontrol
    /// <summary>
    /// tButonKullanicis starts as an empty List, so a new Buton can take entries without a null
    /// check. Because the property is virtual, a subclass can override it.
    /// </summary>
    public  class Buton : MnBase
    {
        public string ButonAdi { get; set; }
        public string SayfaAdi { get; set; }
        public string ButonAciklama { get; set; }
        public virtual ICollection<ButonKullanici> tButonKullanicis { get; set; } = new List<ButonKullanici>();
    }

    /// <summary>
    /// The int ButonId and KullaniciId are separate from the string Ids that the embedded Buton and
    /// Kullanici inherit. The record can therefore carry both numeric keys and full object copies.
    /// </summary>
    public  class ButonKullanici : MnBase
    {
        public int ButonId { get; set; }
        public int KullaniciId { get; set; }
        public bool GorebilirMi { get; set; }
        public virtual Kullanici tKullanici { get; set; }
        public virtual Buton tButon { get; set; }
    }
    #endregion

    #region moduller
    /// <summary>
    /// Like Departman, this class keeps its own int KullaniciGrupId, which
    /// Kullanici.KullaniciGrupId references as a nullable int.
    /// </summary>
    public class KullaniciGrup : MnBase
    {
        public int KullaniciGrupId { get; set; }
        public string KullaniciGrupAdi { get; set; }
    }
    public class Modul : MnBase
    {
        public string ModulAdi { get; set; }
        public string ModulMainAdi { get; set; }
        public string ModulClassAdi { get; set; }
    }
    /// <summary>
    /// Embeds the whole Kullanici and Modul and also keeps their names as plain strings. Those
    /// strings are copies that are not bound to the embedded objects.
    /// </summary>
    public class ModulKullanicilari : MnBase
    {
        public bool GorebilirMi { get; set; }
        public Kullanici tKullanici { get; set; }
        public Modul tModul { get; set; }
        public string KullaniciAdi { get; set; }
        public string ModulAdi { get; set; }
    }

    #endregion

    #region ust surec Işlemlerı

    /// <summary>
    /// Stores the identifiers of a scanned item (Barkod, SeriNo, QrKod, GTIN, LotNumber), the
    /// source and destination GLNs, two pairs of depot and cell codes, process ids and a state
    /// history.
    /// </summary>
    public class StokHareket : MnBase
    {
        public string Barkod { get; set; }
        public string SeriNo { get; set; }
        public string QrKod { get; set; }
        public string GTIN { get; set; }
        public int Adet { get; set; }
        public string SourceGLN { get; set; }
        public string DestinationGLN { get; set; }
        public string ActionType { get; set; }
        public string ShipTo { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public string Note { get; set; }
        public string LotNumber { get; set; }
        public DateTime ExpirationDate { get; set; }
        public DateTime GirisTarihi { get; set; }
        public string DepoKodu { get; set; }
        public string HucreKodu { get; set; }
        public DateTime HareketTarihi { get; set; }
        public string ODepoKodu { get; set; }
        public string OHucreKodu { get; set; }
        /// <summary>
        /// CarrierLabels is initialized empty, so it is not null on a new instance. Durum below has
        /// no initializer and stays null until it is assigned.
        /// </summary>
        public List<Carriers> CarrierLabels { get; set; } = new List<Carriers>(); //serii ile beraber olusan qr lar
        /// <summary>
        /// SonDurumTuru and SonDurum are standalone enum and text values next to the Durum list.
        /// Nothing in this class keeps them aligned with that list.
        /// </summary>
        public DurumTuru SonDurumTuru { get; set; }
        public string SonDurum { get; set; }
        public List<Durum> Durum { get; set; }
        public bool BizdeMi { get; set; }   //bu qr i barkodu bizden alınmamı
        public string lblCarrier { get; set; }  //qr kodu basılamadsa bunu otomatik başlat
        /// <summary>
        /// UrunTip and StokTip are enums, and each has a separately stored text next to it
        /// (UrunTipE, StokTipText).
        /// </summary>
        public UrunTipi UrunTip { get; set; }
        public StokTip StokTip { get; set; }
        public string UrunTipE { get; set; }
        public string StokTipText { get; set; }
        public string MalAlimSurecId { get; set; }
        public string IadeAlimSurecId { get; set; }
        public string StokAdi { get; set; }
        public string StokId { get; set; }

        public string ReyonKod { get; set; }
        public string SiparisId { get; set; }
        public string MusteriGLN { get; set; }
        /// <summary>
        /// ItsResponse is non-nullable here, so an unset movement reads as the enum's zero value.
        /// QR declares the same property as nullable.
        /// </summary>
        public ITSMesajKodlari ItsResponse { get; set; }
        public string ItsResponseText { get; set; }
    }
    #endregion

    #region sepetlernin kaydedildiği yer

    /// <summary>
    /// Holds per-item quantities, prices and totals. AlinanAdet, VerilenAdet and ToplamAdet are
    /// three independent ints, and neither ToplamAdet nor any total is derived in this class, so
    /// the writer sets each value itself.
    /// </summary>
    public class UrunSepet : MnBase
    {
        #region Plasiyer Sepet Bilgileri
        public string TelefoncuId { get; set; }

        public string PlasiyerId { get; set; }

        public string MusteriId { get; set; }

        public string StokId { get; set; }

        public string StokAdi { get; set; }

        public string NetsisStokKodu { get; set; }

        public string StokBarkod { get; set; }

        public int AlinanAdet { get; set; }

        public int VerilenAdet { get; set; }

        public int ToplamAdet { get; set; }

        public double BirimFiyat { get; set; }

        public DateTime Miad { get; set; }

        public int KDV { get; set; }

        /// <summary>
        /// A double already defaults to 0. This initializer, like the other = 0 ones below, only
        /// makes that default explicit.
        /// </summary>
        public double PlasiyerIlacPrimi { get; set; } = 0;

        public double AraToplam { get; set; }

        public double GenelToplam { get; set; }

        public string Durum { get; set; }

        public DateTime UrunVade { get; set; }

        public int VadeGun { get; set; }

        public string kampanyaAdi { get; set; }
        #endregion

        #region Depocu Sepet Hesaplamaları

        public double MusteriIskontoTutari { get; set; } = 0;
        public KullaniciTipi SepetEkleyenTipi { get; set; }      //depocumu plasiyer mi ekledi

        public bool OzelFiyatMi { get; set; } = false;               //depocu özel fiyat ile ürün satışı yapmışmı b,ile olunca seçecek



        /// <summary>
        /// DurumuE is the enum counterpart of the Durum string above. The two are stored separately
        /// and are not synchronized.
        /// </summary>
        public SiparisDurumu DurumuE { get; set; }

        public double PerakendeSatisFiyati { get; set; }

        public double DepocuSatisFiyati { get; set; }

        public double MalFazlasiIskontosuTutari { get; set; } = 0;

        public double KdvTutari { get; set; } = 0;

        public double KurumIskontosu { get; set; }  //müsteri bazlı ozel fiyat

        public double KurumIskontosuTutari { get; set; } = 0;    //müsteri bazlı ozel fiyat tutarı

        public KampanyaTipi KampanyaTipi { get; set; }

        /// <summary>
        /// GosterilecekAraToplam is kept apart from AraToplam, so each can hold a different amount.
        /// </summary>
        public double GosterilecekAraToplam { get; set; }

        #endregion

    }
    #endregion

    #region siparisler
    /// <summary>
    /// Embeds a full Musteri and also keeps MusteriId. It holds its basket lines as UrunSepet
    /// objects, so each order document carries its own copies of those lines.
    /// </summary>
    public class UrunSiparis : MnBase
    {
        public Musteri fMusteri { get; set; }
        public string MusteriId { get; set; }
        public string plasiyerId { get; set; }
        public string telefoncuId { get; set; }
        public double AraToplam { get; set; }
        /// <summary>
        /// fSepet is a public field, not a property, and starts as an empty list. Code that
        /// enumerates properties only will not see it.
        /// </summary>
        public List<UrunSepet> fSepet = new List<UrunSepet>();
        public double ToplamTutar { get; set; }

        public double MusteriIskontoToplamTutari { get; set; } = 0;


        /// <summary>
        /// SiparisHazirlamaSirasi is decimal, while the monetary totals in this class are double.
        /// </summary>
        public decimal SiparisHazirlamaSirasi { get; set; }//otomatik bu fiyatalarak bulunacak
        /// <summary>
        /// SiparisDurumu (a string) and SiparisDurumuE (an enum) are stored side by side, and the
        /// writer keeps them in step.
        /// </summary>
        public string SiparisDurumu { get; set; }
        public SiparisDurumu SiparisDurumuE { get; set; }

        public string Not { get; set; }
        public double KurumIskontosuToplamTutari { get; set; } = 0;
        public double KdvToplamTutari { get; set; } = 0;

        public DateTime siparisVade { get; set; }
        public int siparisVadeGun { get; set; }
        public KullaniciTipi SiparisVerenTipi { get; set; }
        public string CagiranId { get; set; }   //cagiran plasiyer mi depocu mu ?
        public string CagiranPeronKodu { get; set; } //sepeti plasiyerin depocunun hangi sepetten cagırdık
        public bool Islemde { get; set; }
        public string NetsisSiparisNo { get; set; }
        public string EFaturaBelgeOid { get; set; }
        public string EFaturaBelgeEttn { get; set; }
        public string EArsivFaturaUrl { get; set; }


        //operasyonlar
        public bool ItsBildirimYapildi { get; set; }
        /// <summary>
        /// These step flags and ItsBildirimYapildi above start false on a new order. They are
        /// independent of one another, so any combination can be stored.
        /// </summary>
        public bool NetsiseAktarildi { get; set; }
        public bool EArsivBildirimiYapildi { get; set; }
        public bool EFaturaBildirimiYapildi { get; set; }
        public bool KargoBildirimiYapildi { get; set; }


        /// <summary>
        /// ExtraAcil1, ExtraAcil2 and AcilMi below are three separate bools.
        /// </summary>
        public bool ExtraAcil1 { get; set; }
        public bool ExtraAcil2 { get; set; }

        /// <summary>
        /// OkutulmusSiparisKalemleri has no initializer and is null until assigned, unlike fSepet.
        /// </summary>
        public List<gridSiparisKalemleri> OkutulmusSiparisKalemleri { get; set; }

        /// <summary>
        /// SiparisiSonDuzenleyebilmeTarihi is a non-nullable DateTime, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime SiparisiSonDuzenleyebilmeTarihi { get; set; }

        public string EFaturaBelgeNo { get; set; }
        public SiparisTeslimatTuru TeslimTuru { get; set; }

        public bool AcilMi { get; set; }
    }
    #endregion

    #region depolar

    public  class Depo : MnBase
    {
        public string DepoKod { get; set; }
        public string DepoAdi { get; set; }
        public string Aciklama { get; set; }
        public int DepoKat { get; set; }   //her sene değiştirilecek
        public DepoTur DepoTuru { get; set; }
        public bool GercekDepo { get; set; }
    }
    /// <summary>
    /// Refers to its Depo by DepoId, which has the type of the Depo's inherited Id, and also stores
    /// DepoKodu and DepoAdi as plain copies.
    /// </summary>
    public  class Reyon : MnBase
    {
        public string DepoId { get; set; }
        public string DepoKodu { get; set; }
        public string DepoAdi { get; set; }
        public string ReyonKod { get; set; }
        public string Aciklama { get; set; }

    }
    /// <summary>
    /// Refers to its Reyon by ReyonId and also copies DepoKod and ReyonKod, so a cell can be placed
    /// by code without loading its parents.
    /// </summary>
    public  class Hucre : MnBase
    {
        public string ReyonId { get; set; }
        public string DepoKod { get; set; }
        public string ReyonKod { get; set; }
        public string HucreKod { get; set; }
        public string HucreBarkod { get; set; }
        public string HucreAdi { get; set; }
        public int MiadGun { get; set; }   //proje başlama tarihinden itibaren geçen gun sayısının üzerine eklenmesi gereken miktar
        public string Aciklama { get; set; }
        public HucreTur HucreTuru { get; set; }
    }
    #endregion

    #region peronlar
    /// <summary>
    /// PeronTip is an enum and PeronTipText a separately stored text.
    /// </summary>
    public class Peron : MnBase
    {
        public string PeronKod { get; set; }
        public string PeronAdi { get; set; }
        public string Aciklama { get; set; }
        public PeronTip PeronTip { get; set; }
        public string PeronTipText { get; set; }
    }
    /// <summary>
    /// Because it derives from MnBase, each label embedded in StokHareket.CarrierLabels has its own
    /// Id, dates and status fields. AktifMi starts false.
    /// </summary>
    public class Carriers : MnBase
    {
        public string containerType { get; set; }
        public string carrierLabel { get; set; }
        public bool AktifMi { get; set; }
    }
    #endregion


    #region Orjinallik Kontrolü

    /// <summary>
    /// Entries of StokHareket.Durum. Sira is a plain int that nothing here assigns, so the order of
    /// the history rests on whoever sets it.
    /// </summary>
    public class Durum : MnBase
    {
        //durumlar 
        public DurumTuru Durumu { get; set; }   //Mal Üretici de üretildi..,mal itriyataptan cıktı, Urun Depoculuga geldi, Kullanıma Hazır,Müsteri de urun hazır,Musteri Tarafından Alındı,
        public string DurumBilgisi { get; set; }   //kullanıcının kendi yazısı
        public string DurumAciklamasi { get; set; }//sistemin verdigi. 
        public DateTime DurumTarihi { get; set; }
        public int Sira { get; set; }
        public string KullaniciId { get; set; }
        public string KullaniciAdi { get; set; }
        /// <summary>
        /// iadeGelenMusteriGln is a string GLN, in the same form as the GLN fields of StokHareket.
        /// </summary>
        public string iadeGelenMusteriGln { get; set; }
    }
    #endregion

    #region SiparisKalemleri
    /// <summary>
    /// SiparisMiktari, IhtiyacMiktari and OkutulanAdet are stored counts, and no difference between
    /// them is computed here. HazirlandiMi and HazirlanmaDurumu record the state twice, as a bool
    /// and as an enum.
    /// </summary>
    public class IhtiyacList : MnBase
    {
        public string Barkod { get; set; }
        public string UrunAdi { get; set; }
        public int SiparisMiktari { get; set; }
        public int IhtiyacMiktari { get; set; }
        public int OkutulanAdet { get; set; }
        public bool HazirlandiMi { get; set; }
        public SiparisDurumu HazirlanmaDurumu { get; set; }
    }
    #endregion

    #region Mal Kabul Surecleri
    /// <summary>
    /// EFatura and PtsDosya are raw byte arrays stored inside the document, so their size counts
    /// toward MongoDB's 16 MB document limit. The Geldi and Dogru flags start false.
    /// </summary>
    public class MalAlimSureci : MnBase
    {
        public DateTime Tarih { get; set; }
        public string GondericiGln { get; set; }
        public Musteri MusteriBilgi { get; set; }
        public byte[] EFatura { get; set; }
        public byte[] PtsDosya { get; set; }
        public bool EFaturaGeldiMi { get; set; }
        public bool PtsGeldiMi { get; set; }
        public bool MalGeldiMi { get; set; }
        public bool MalDogruMu { get; set; }
        public string Aciklama { get; set; }
        /// <summary>
        /// UrunTipi, PtsTipi and EfaturaYanitTipi each have a separately stored Text companion.
        /// </summary>
        public UrunTipi UrunTipi { get; set; }  //urun tipi seçilsin
        public string UrunTipText { get; set; }
        public PtsTipi PtsTipi { get; set; }
        public string PtsTipText { get; set; }
        public bool ItriyatUrunVarMi { get; set; }
        public EfaturaYanit EfaturaYanitTipi { get; set; }
        public string EfaturaYanitTipiText { get; set; }
        public string BelgeNo { get; set; }
        public string GonderenEtiket { get; set; }
        public string GonderenVknTckn { get; set; }
        public string Ettn { get; set; }
        /// <summary>
        /// EfaturaYanitZamani is a non-nullable DateTime, so it reads as DateTime.MinValue until a
        /// response time is set.
        /// </summary>
        public DateTime EfaturaYanitZamani { get; set; }
        public ITSSorguCevabi ItsSorguCevabi { get; set; }
    }
    #endregion

    #region Iade Kabul Surecleri
    /// <summary>
    /// Has the same shape as MalAlimSureci without the PTS file and its flags, plus an AdetDogruMu
    /// check. Its EFatura bytes also count toward the document size limit.
    /// </summary>
    public class IadeAlimSureci : MnBase
    {
        public DateTime Tarih { get; set; }
        public string GondericiGln { get; set; }
        public Musteri MusteriBilgi { get; set; }
        public byte[] EFatura { get; set; }
        public bool EFaturaGeldiMi { get; set; }
        public bool MalDogruMu { get; set; }
        public bool AdetDogruMu { get; set; }
        public string Aciklama { get; set; }
        public bool ItriyatUrunVarMi { get; set; }
        public UrunTipi UrunTipi { get; set; }
        public EfaturaYanit EfaturaYanitTipi { get; set; }
        public string EfaturaYanitTipiText { get; set; }
        public string BelgeNo { get; set; }
        public string GonderenEtiket { get; set; }
        public string GonderenVknTckn { get; set; }
        public string Ettn { get; set; }
        public DateTime EfaturaYanitZamani { get; set; }
        public ITSSorguCevabi ItsSorguCevabi { get; set; }
    }
    #endregion

    #region Bankalar Altyapısı    

    public class BankalarListesi : MnBase  //diğer sistemdeki Bankalar ve BankaListesi tablosunun aynısı
    {
        public string BankaId { get; set; }
        public string BankaKodu { get; set; }
        public string BankaAdi { get; set; }
        public string CardType { get; set; }  //mastercard ,visacard
        public string CardModel { get; set; }    //world master card
    }

    /// <summary>
    /// Yayinlansinmi, StandartKodmu and VarsayilanBanka are bool?, so each can be unset as well as
    /// true or false. Nothing here limits VarsayilanBanka to a single bank.
    /// </summary>
    public class Bankalar : MnBase
    {
        public String BankaAdi { get; set; }
        public BankaType BankaType { get; set; }
        public string BankaTypeText { get; set; }
        public String KartAdi { get; set; }   //mastercard ,visacard
        public String Name { get; set; }
        public String Password { get; set; }
        public String ClientId { get; set; }
        public String Host { get; set; }
        public bool? Yayinlansinmi { get; set; }
        public bool? StandartKodmu { get; set; }
        public int GosterimSirasi { get; set; }
        public bool? VarsayilanBanka { get; set; }

    }

    /// <summary>
    /// BankaId is a string that can hold a Bankalar Id. TaksitOrani is decimal? and is null when
    /// unset, while TaksitSayisi is an int that has a separately stored text next to it.
    /// </summary>
    public class BankaOranlari : MnBase
    {
        public String BankaId { get; set; }
        public decimal? TaksitOrani { get; set; }
        public int TaksitSayisi { get; set; }
        public string TaksitSayisiText { get; set; }
        public int TaksitOranlariGecmisi { get; set; }
    }

    /// <summary>
    /// The money values are decimal?. ToplamTutar is stored as given, not derived from Tutar and
    /// BankaKomisyonu.
    /// </summary>
    public class BankaLog : MnBase
    {
        public string OrderId { get; set; }
        public string KartUserName { get; set; }
        public string KartNo { get; set; }
        public decimal? Tutar { get; set; }//netsisten gelecek
        public decimal? BankaKomisyonu { get; set; }
        public decimal? ToplamTutar { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public bool Sonuc { get; set; }
        public string SonucAciklama { get; set; }//doner sonuc 
        public string OdenenSiparisler { get; set; }   //odenen sipariş no ve tutarlarını virgülle bırlıkte string
        public string OdemeYeri { get; set; }//plasiyer mi depocu mu ödedi
        public string CariKodu { get; set; }
        public string OdenenBankaId { get; set; }  //gerçek  bankadan ödendi mi yoksa diger banka kartı ile mi
        public string OdenenBankaAdi { get; set; }  //gerçek  bankadan ödendi mi yoksa diger banka kartı ile mi
        public string PlasiyerKodu { get; set; }    //plasiyer ile teke iisteten odeme yaptıysa
        public decimal? FaizOrani { get; set; }  //31 den banka oranı sabitle versiyonu gibve saklanacak
        public int? TaksitSayisi { get; set; }//31 den banka oranı sabitle versiyonu gibi saklanacak
        public bool? AktarimYapildimi { get; set; }
        public DateTime? AktarimTarihi { get; set; }
    }
    #endregion

    #region ilaclar
    /// <summary>
    /// Ilaclar keeps its equivalents twice: as the Muadili list of embedded Muadil entries and as
    /// the Muadil string. The two are separate, and the string shares its name with the Muadil
    /// class.
    /// </summary>
    public class Ilaclar : MnBase
    {
        public String StokAdi { get; set; }

        public List<Muadil> Muadili { get; set; }
        public string Muadil { get; set; }

        public string IlacAdiArama { get; set; }
        public string NetsisKod { get; set; }
        public string Barkod { get; set; }
        /// <summary>
        /// EskiBarkod1 and EskiBarkod2 give two extra barcode slots besides Barkod.
        /// </summary>
        public string EskiBarkod1 { get; set; }
        public string EskiBarkod2 { get; set; }

        public string Esdeger { get; set; }
        public string FirmaGrup { get; set; }
        public int FirGrpNo { get; set; }
        public int KDV { get; set; }
        public string Tipi { get; set; }
        public string Firma { get; set; }

        public double Pirim { get; set; }

        public double Masraf { get; set; }



        /// <summary>
        /// The five price fields are independent doubles, and none of them is derived from another
        /// here.
        /// </summary>
        public double PSFiyat { get; set; }

        public double DepSatFiyat { get; set; }
        public double ImFiyat { get; set; }
        public double NetFiyat { get; set; }
        public double YeniKurum { get; set; }
    }

    /// <summary>
    /// Muadil does not derive from MnBase, so it has no dates or status. ilacId is a string that
    /// can hold an Ilaclar Id.
    /// </summary>
    public class Muadil
    {
        /// <summary>
        /// Muadil declares its own Id with the same ObjectId mapping as MnBase. A non-null value
        /// must parse as an ObjectId, or serialization fails.
        /// </summary>
        [BsonRepresentation(MongoDB.Bson.BsonType.ObjectId)]
        public string Id { get; set; }
        public string ilacId { get; set; }
        public string StokAdi { get; set; }
        public string Barkod { get; set; }
    }
    #endregion

    #region Il Ve Ilceler

    public class Il : MnBase
    {
        public int IL { get; set; } //İlin İdari Alt bolumu Olmadıgı Durumlarda Iller bolumu ilceler bölümü ile aynı oger
        public string BASLIK { get; set; }
    }

    /// <summary>
    /// IL_ID is an int, matching Il.IL and not the string Id that Il inherits.
    /// </summary>
    public class Ilce : MnBase
    {
        public int IL_ID { get; set; }
        public string BASLIK { get; set; }
    }
    #endregion
    #region Sabitler

    /// <summary>
    /// Parametre holds one named value: SabitTuru and SinifAdi are enums that group entries, and
    /// NesneDegeri keeps the value as a string.
    /// </summary>
    public class Parametre : MnBase
    {
        public SabitTuru SabitTuru { get; set; }
        public SinifAdi SinifAdi { get; set; }
        public string NesneAdi { get; set; }
        public string NesneDegeri { get; set; }
        public string NesneAciklama { get; set; }
    }
    #endregion

    #region EFatura

    /// <summary>
    /// KAYIT_TARIHI is a separate member from the inherited KayitTarihi, so each record carries two
    /// such dates.
    /// </summary>
    public class EFaturaKullanicilari : MnBase
    {
        public string VKN { get; set; }
        public string ETIKET { get; set; }
        public string UNVAN { get; set; }
        public bool KAMUKURULUSU { get; set; }
        public DateTime KAYIT_TARIHI { get; set; }
    }
    #endregion

    /// <summary>
    /// Every member is a string, including the flags and GosterimSirasi, which Bankalar types as
    /// bool? and int, so a copy into Bankalar needs parsing. ID differs from the inherited Id only
    /// by case, which C# treats as a distinct member.
    /// </summary>
    public class dbo_sn_Bankalar : MnBase
    {
        public string ID { get; set; }
        public string BankaAdi { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string ClientID { get; set; }
        public string Host { get; set; }
        public string yayinlansinmi { get; set; }
        public string standartkodmu { get; set; }
        public string GosterimSirasi { get; set; }
    }
    public class dbo_sn_BankaListesi : MnBase
    {
        public string ID { get; set; }
        public string BankaKodu { get; set; }
        public string BankaAdi { get; set; }
    }
    /// <summary>
    /// All rate and count values are strings, so TaksitOrani and TaksitSayisi need parsing before
    /// they fit BankaOranlari's decimal? and int.
    /// </summary>
    public class dbo_sn_BankaOranlari : MnBase
    {
        public string ID { get; set; }
        public string BankaID { get; set; }
        public string TaksitOrani { get; set; }
        public string TaksitSayisi { get; set; }
        public string TaksitSayisi2 { get; set; }  //string to int
        public string TaksitOranlariGecmisi { get; set; }//string to int
    }

    #region Erp Entegrasyonu

    /// <summary>
    /// Embeds a full Ilaclar and a full Kampanya, so each record holds copies of both rather than
    /// ids.
    /// </summary>
    public class UrunKampanya : MnBase
    {
        public Valrinor.Temel.Mongo.Models.Ilaclar tIlacBilgileri { get; set; }
        public Valrinor.Temel.Mongo.Models.Kampanya tKampanya { get; set; }
        public bool siparisteGorunsunMu { get; set; }
        public bool TevziMi { get; set; }
    }


    #endregion

    #region gridSiparisKalemleri

    /// <summary>
    /// Kalan is stored and not derived: with Adet 10 and Okutulan 4, nothing here sets it to 6.
    /// SepetId can hold an UrunSepet Id, and QrKodlari starts empty.
    /// </summary>
    public class gridSiparisKalemleri : MnBase
    {
        public string StokAdi { get; set; }
        public DateTime Miad { get; set; }
        public int Adet { get; set; }
        public int MalFazlasiAdet { get; set; }
        public int Okutulan { get; set; }
        public int Kalan { get; set; }
        public string MiadText { get; set; }
        public string GTIN { get; set; }
        public double NetFiyat { get; set; }
        public int Kdv { get; set; }
        public string SepetId { get; set; }
        public List<Mongo.Models.QR> QrKodlari { get; set; } = new List<Mongo.Models.QR>();
    }
    #endregion

    #region gecici surec islemleri   bir işlemin 1 den fazla kez yapılmasını sağlar

    /// <summary>
    /// qrKodlar and geciciUrunList have no initializer and are null until assigned.
    /// </summary>
    public class GeciciMalAlimSurecDetayiTextVeyaOkutma : MnBase
    {
        public string surecId { get; set; }
        public List<string> qrKodlar { get; set; }
        public List<GeciciMalAlimUrun> geciciUrunList { get; set; }
        public PtsTipi Tip { get; set; }
        public string TipText { get; set; }
    }

    /// <summary>
    /// Does not derive from MnBase. It is embedded in
    /// GeciciMalAlimSurecDetayiTextVeyaOkutma.geciciUrunList and has no Id of its own.
    /// </summary>
    public class GeciciMalAlimUrun
    {
        public string GTIN { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string LotNumber { get; set; }
        public string SerialNumber { get; set; }
        public string StokAdi { get; set; }
        public string QrKod { get; set; }
        public int Adet { get; set; }
        public string StokId { get; set; }

    }
    #endregion

    #region Operasyonlardaki QR Kodlar

    /// <summary>
    /// QR does not derive from MnBase and is embedded in gridSiparisKalemleri.QrKodlari.
    /// </summary>
    public class QR
    {
        /// <summary>
        /// OkutulanBarkodTuru is a public field rather than a property, so code that enumerates
        /// properties only skips it.
        /// </summary>
        public BarKodTuru OkutulanBarkodTuru;
        public string HareketId { get; set; }
        public string QrKod { get; set; }
        public string GTIN { get; set; }
        public string LotNumber { get; set; }
        public string SerialNumber { get; set; }
        public DateTime Miad { get; set; }
        public int Adet { get; set; }
        /// <summary>
        /// Nullable, so a scanned code with no response stays null instead of reading as the enum's
        /// zero value.
        /// </summary>
        public ITSMesajKodlari? ItsResponse { get; set; }
        public string ItsResponseText { get; set; }
    }

    #endregion

    #region Stok Pocket hücre ıcın
    /// <summary>
    /// Each record pairs a Barkod with a Miad date. StokBakiye is an int that starts at 0, the same
    /// as the int default.
    /// </summary>
    public class StokPh : MnBase
    {
        public string Barkod { get; set; }
        public DateTime Miad { get; set; }
        public int StokBakiye { get; set; } = 0;
    }
    #endregion
}
