/*
 * Entity classes that all derive from TemelModel. Each holds scalar columns plus navigation
 * properties linking to related rows. The groups are single screens with detail rows that point at
 * reports, announcements with per-user permission rows, report groups owning report definitions,
 * and report definitions owning documents, info views and per-user permissions. A user-group class
 * also holds users. Constructors set each collection navigation property to an empty List, so a
 * new object can have children added without a null check; reference navigation properties stay
 * null until they are assigned or loaded.
 */
namespace Valrinor.Temel.Service.Entity.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A titled screen with menu and active flags that owns its detail rows through tTekEkranDetay.
    /// </summary>
    public class _Lannezo_Valrinor_tTekEkran: Valrinor.Temel.Entity.Models.TemelModel
    {
        public string Baslik { get; set; }
        public bool MenudeGoster { get; set; }
        public bool Aktif { get; set; }
        public virtual ICollection<_Lannezo_Valrinor_tTekEkranDetay> tTekEkranDetay { get; set; }
        public _Lannezo_Valrinor_tTekEkran()
        {
            // Starts empty, so code can call Add on a newly built screen before any rows exist.
            this.tTekEkranDetay = new List<_Lannezo_Valrinor_tTekEkranDetay>();
        }
    }

    public class _Lannezo_Valrinor_tTekEkranDetay: Valrinor.Temel.Entity.Models.TemelModel
    {
        public int UstID { get; set; }
        /// <summary>
        /// TekEkranID and RaporID are plain ints beside the Dashboard and Rapor references. Nothing
        /// in this class keeps the ints and the references in step.
        /// </summary>
        public int TekEkranID { get; set; }
        public int RaporID { get; set; }
        public string KolonIsmi { get; set; }
        public string KolonIsmiUst { get; set; }
        public int Sira { get; set; }

        public virtual _Lannezo_Valrinor_tTekEkran Dashboard { get; set; }
        public virtual _Lannezo_Valrinor_tRaporTanimlama Rapor { get; set; }
    }


    /// <summary>
    /// An announcement with an author id, a start and end date, title, summary and body text, an
    /// active flag and a home-page flag, plus its per-user permission rows.
    /// </summary>
    public class _Lannezo_Valrinor_tDuyuru: Valrinor.Temel.Entity.Models.TemelModel
    {
        public DateTime DuyuruTarihi { get; set; }
        public int DuyuruKullaniciId { get; set; }
        public DateTime DuyuruBaslangicTarihi { get; set; }
        public DateTime DuyuruBitisTarihi { get; set; }
        public string DuyuruBasligi { get; set; }
        public string DuyuruOzeti { get; set; }
        public string DuyuruIcerigi { get; set; }
        public bool AktifMi { get; set; }
        public bool AnaSayfadaYayinlansinMi { get; set; }

        /// <summary>
        /// Unlike most navigation properties here, this one and tDuyuruYetkileri are not virtual.
        /// They are typed against the user entity from the Valrinor.Temel.Entity.Models namespace.
        /// </summary>
        public Valrinor.Temel.Entity.Models._Lannezo_Tml_tKullanici tKullanici { get; set; }
        public ICollection<_Lannezo_Valrinor_tDuyuruYetkileri> tDuyuruYetkileri { get; set; }
        public _Lannezo_Valrinor_tDuyuru()
        {
            this.tDuyuruYetkileri = new List<_Lannezo_Valrinor_tDuyuruYetkileri>();
        }
    }

    public class _Lannezo_Valrinor_tDuyuruYetkileri: Valrinor.Temel.Entity.Models.TemelModel
    {
        public int DuyuruId { get; set; }
        public int KullaniciId { get; set; }
        /// <summary>
        /// Stored as a byte, not a bool, so callers compare numbers. Nothing here limits the value
        /// to 0 or 1.
        /// </summary>
        public byte YetkisiVarMi { get; set; }

        public virtual _Lannezo_Valrinor_tDuyuru tDuyuru { get; set; }
    }


    public class _Lannezo_Valrinor_tRaporGrup: Valrinor.Temel.Entity.Models.TemelModel
    {

        public int UstId { get; set; }
        public string GrupAdi { get; set; }
        public bool AnaSayfadaGozukecekMi { get; set; }
        /// <summary>
        /// Raw binary content. It is null when nothing is stored, and no size limit is applied
        /// here.
        /// </summary>
        public byte[] FileData { get; set; }
        public int GoruntulenmeSirasi { get; set; }

        public virtual ICollection<_Lannezo_Valrinor_tRaporTanimlama> tRaporlar { get; set; }
        public _Lannezo_Valrinor_tRaporGrup()
        {
            // Empty list, so reports can be attached to a new group directly.
            this.tRaporlar = new List<_Lannezo_Valrinor_tRaporTanimlama>();
        }
    }

    public class _Lannezo_Valrinor_tRaporDokumanlari: Valrinor.Temel.Entity.Models.TemelModel
    {

        public int RaporID { get; set; }
        public string Tipi { get; set; }
        public string Adi { get; set; }
        /// <summary>
        /// Boyutu, Sirasi and GoruntulenmeAdeti are nullable. Readers must check HasValue, or use a
        /// default, before doing arithmetic or sorting on them.
        /// </summary>
        public Nullable<int> Boyutu { get; set; }
        public byte[] Veri { get; set; }
        public Nullable<int> Sirasi { get; set; }
        public bool VarsayilanMi { get; set; }
        public Nullable<int> GoruntulenmeAdeti { get; set; }

        public virtual _Lannezo_Valrinor_tRaporTanimlama tRaporTanimlama { get; set; }
    }

    /// <summary>
    /// A report definition with fixed numbered slots: three sub-report slots and three button
    /// slots, each with its own name, key or SQL columns and active flag. Adding a fourth slot
    /// means adding properties here, not adding to a collection.
    /// </summary>
    public class _Lannezo_Valrinor_tRaporTanimlama: Valrinor.Temel.Entity.Models.TemelModel
    {
        public int RaporGrupId { get; set; }
        public string RaporVeriTabaniAdi { get; set; }
        public string RaporAdi { get; set; }
        public string RaporViewAdi { get; set; }
        public byte[] RaporLogoFileData { get; set; }
        public bool CariBazliRaporMu { get; set; }
        public string FieldAdi { get; set; }
        public int GoruntulenmeSirasi { get; set; }
        public string AltRaporAdi1 { get; set; }
        public string AltRaporKeyKolonuMaster1 { get; set; }
        public string AltRaporKeyKolonuDetail1 { get; set; }
        public bool AltRaporAktiflik1 { get; set; }
        public string AltRaporAdi2 { get; set; }
        public string AltRaporKeyKolonuMaster2 { get; set; }
        public string AltRaporKeyKolonuDetail2 { get; set; }
        public bool AltRaporAktiflik2 { get; set; }
        public string AltRaporAdi3 { get; set; }
        public string AltRaporKeyKolonuMaster3 { get; set; }
        public string AltRaporKeyKolonuDetail3 { get; set; }
        public bool AltRaporAktiflik3 { get; set; }
        public string ButonAdi1 { get; set; }
        public string ButonSqlCumlesi1 { get; set; }
        public string ButonSqlCumlesiEslesmeKolonu1 { get; set; }
        public bool ButonAktiflik1 { get; set; }
        public string ButonAdi2 { get; set; }
        public string ButonSqlCumlesi2 { get; set; }
        public string ButonSqlCumlesiEslesmeKolonu2 { get; set; }
        public bool ButonAktiflik2 { get; set; }
        public string ButonAdi3 { get; set; }
        public string ButonSqlCumlesi3 { get; set; }
        public string ButonSqlCumlesiEslesmeKolonu3 { get; set; }
        public bool ButonAktiflik3 { get; set; }
        public string RaporViewSiralamaKolonuAdi { get; set; }
        public bool AnasayfadaGosterilsinMi { get; set; }
        public bool MenudeGosterilsinMi { get; set; }
        public string SiralamaDegeri { get; set; }
        public bool ListelerdeGozukme { get; set; }
        public bool RaporIzlemeFiltreZorunlulugu { get; set; }

        public virtual _Lannezo_Valrinor_tRaporGrup tRaporGrup { get; set; }
        public virtual ICollection<_Lannezo_Valrinor_tRaporYetkileri> tRaporYetkileri { get; set; }

        public virtual ICollection<_Lannezo_Valrinor_tRaporTanimlamaBilgi> tRaporTanimlamaBilgi { get; set; }
        public virtual ICollection<_Lannezo_Valrinor_tRaporDokumanlari> tRaporDokumanlari { get; set; }

        public _Lannezo_Valrinor_tRaporTanimlama()
        {
            // All three child collections start empty so that a new definition can receive
            // permissions, info views and documents before it is saved.
            this.tRaporYetkileri = new List<_Lannezo_Valrinor_tRaporYetkileri>();
            this.tRaporTanimlamaBilgi = new List<_Lannezo_Valrinor_tRaporTanimlamaBilgi>();
            this.tRaporDokumanlari = new List<_Lannezo_Valrinor_tRaporDokumanlari>();
        }
    }

    public class _Lannezo_Valrinor_tRaporTanimlamaBilgi: Valrinor.Temel.Entity.Models.TemelModel
    {
        public int RaporID { get; set; }
        public string ViewAdi { get; set; }
        public bool Aktif { get; set; }
        public int Sira { get; set; }

        public virtual  _Lannezo_Valrinor_tRaporTanimlama Rapor { get; set; }
    }

    public class _Lannezo_Valrinor_tRaporYetkileri: Valrinor.Temel.Entity.Models.TemelModel
    {
        public int RaporId { get; set; }
        public int KullaniciId { get; set; }
        public byte YetkisiVarMi { get; set; }
        /// <summary>
        /// The three button bytes pair by number with the ButonAdi1 to ButonAdi3 slots of the
        /// linked report definition.
        /// </summary>
        public byte YetkisiVarMiButon1 { get; set; }
        public byte YetkisiVarMiButon2 { get; set; }
        public byte YetkisiVarMiButon3 { get; set; }
        /// <summary>
        /// Either bound of this viewing window may be null, and nothing here checks that the start
        /// comes before the end.
        /// </summary>
        public Nullable<System.DateTime> GoruntulenmeBaslangicTarihi { get; set; }
        public Nullable<System.DateTime> GoruntulenmeBitisTarihi { get; set; }

        public virtual _Lannezo_Valrinor_tRaporTanimlama tRaporTanimlama { get; set; }
    }

    public class _Lannezo_Tml_tKullaniciGrup: Valrinor.Temel.Entity.Models.TemelModel
    {
        public string GrupAdi { get; set; }

        public ICollection<Valrinor.Temel.Entity.Models._Lannezo_Tml_tKullanici> tKullanicilar { get; set; }
        public _Lannezo_Tml_tKullaniciGrup()
        {
            // Starts empty, so users can be added to a new group straight away.
            this.tKullanicilar = new List<Valrinor.Temel.Entity.Models._Lannezo_Tml_tKullanici>();
        }
    }
}
