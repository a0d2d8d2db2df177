/*
 * Defines named integer codes for stock, logging, campaigns, tracking service replies, orders,
 * storage places and user roles, each as an enum nested in one holder class. Most members carry a
 * System.ComponentModel Description attribute with a Turkish display label. Two storage enums also
 * carry a DefaultValue attribute holding a location code. Both attributes are metadata that only
 * reflection reads, and no code here reads them. Most enums set their values explicitly, so
 * reordering their members keeps each integer, while enums with implicit values number members by
 * position. No enum is marked Flags, so each value stands for one case, not a combination.
 */
using System;
using System.ComponentModel;

namespace Valrinor.Temel.Araclar
{
    /// <summary>
    /// Only groups the nested enums and has no fields, so an instance holds no state; the types are
    /// used as Enums.StokTip and so on without creating one.
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// Empty constructor; creating an instance does nothing and is not needed to use any nested
        /// enum.
        /// </summary>
        public Enums()
        {
        }
        /// <summary>
        /// Stock classification codes 1 to 5. Because 0 is not a member, a field of this type left
        /// at its default holds 0, which has neither a name nor a Description. Casting any other
        /// integer outside 1 to 5 also succeeds and yields an unnamed value, so Enum.IsDefined is
        /// the way to tell such values apart.
        /// </summary>
        public enum StokTip
        {
            [Description("Bize Ait (Its Başarılı) Olan Ürün")]
            BizeAitUrun = 1,

            [Description("Mal Alımda Its'si Hala Çıkılmamış Ürün")]
            MalAlimItsHataliUrun = 2,

            [Description("Bize Ait Olmayan (İade Alım Da Hatalı Gelen) Ürün")]
            BizeAitOlmayanIadedeHataliGelenUrun = 3,

            /// <summary>
            /// The member name contains the Turkish letter ı, so Enum.Parse must be given that
            /// exact spelling; an ASCII spelling with a plain i does not match.
            /// </summary>
            [Description("Bizim Sattığımız Ama Its'si Hala Çıkılmamış Ürün")]
            BizimSattıgımızAmaItsHataliUrun = 4,

            [Description("Defolu Ya Da Barkodu Okunmayan Ürün")]
            IadeDefoluUrun = 5,
        }

        /// <summary>
        /// Two stock movement outcomes, 1 and 2, each with a display label; 0 is unnamed and is the
        /// default.
        /// </summary>
        public enum StokhareketTipi
        {
            [Description("Satıldı")]
            Satildi = 1,

            [Description("Satılamaz")]
            Satilamaz = 2
        }

        /// <summary>
        /// Values start at 2, so 0 and 1 are not members and the default value 0 prints as "0"
        /// through ToString. The names are lowercase, so ToString alone yields text such as
        /// "warning", with no Description lookup needed.
        /// </summary>
        public enum notifyMesajTipi
        {
            inverse = 2,
            info = 3,
            success = 4,
            warning = 5,
            danger = 6
        }

        /// <summary>
        /// Parametre = 1 and Enum = 2 match SabitTuru by name and number, but the two are distinct
        /// types. Passing one where the other is expected needs an explicit cast, which keeps the
        /// integer: (SabitTuru)ParametreTuru.Enum is SabitTuru.Enum. Static = 3 has no counterpart
        /// there, so casting it yields an unnamed SabitTuru 3.
        /// </summary>
        public enum ParametreTuru
        {
            Parametre = 1,
            Enum = 2,
            Static = 3
        }

        /// <summary>
        /// Has only one member, Service = 1; the default 0 has no name.
        /// </summary>
        public enum IslemTuru
        {
            Service = 1
        }

        /// <summary>
        /// Deleted is -1, so the numeric order is Deleted &lt; Passive &lt; Active. For example,
        /// status &gt;= RecordStatus.Passive is true for passive and active records and false for
        /// deleted ones. The default value 0 is Passive.
        /// </summary>
        public enum RecordStatus
        {
            [Description("Silindi")]
            Deleted = -1,
            [Description("Pasif")]
            Passive = 0,
            [Description("Aktif")]
            Active = 1
        }

        /// <summary>
        /// Description holds lowercase keys, not Turkish labels. Values 5 to 8 append "-url" to the
        /// key of a base kind: Success = 4 has "success" and SuccessUrl = 5 has "success-url". The
        /// base kind cannot be found by arithmetic, because Warning is 1 but WarningUrl is 8.
        /// </summary>
        public enum MesajTuru
        {
            [Description("warning")]
            Warning = 1,
            [Description("error")]
            Error = 2,
            [Description("info")]
            Info = 3,
            [Description("success")]
            Success = 4,
            [Description("success-url")]
            SuccessUrl = 5,
            [Description("error-url")]
            ErrorUrl = 6,
            [Description("info-url")]
            InfoUrl = 7,
            [Description("warning-url")]
            WarningUrl = 8
        }

        /// <summary>
        /// Admin is 1 here and in KullaniciYetki, but 10 in KullaniciTipi. An integer cast and a
        /// name lookup therefore disagree across these enums: (KullaniciTipi)KullaniciTuru.Admin is
        /// KullaniciTipi.Plasiyer, while parsing "Admin" as KullaniciTipi gives value 10.
        /// </summary>
        public enum KullaniciTuru
        {
            Admin = 1,
            StandartKullanici = 2
        }

        /// <summary>
        /// Result kinds 1 to 3, each with a label; 0 is unnamed.
        /// </summary>
        public enum SonucTuru
        {
            [Description("Başarılı")]
            Basarili = 1,

            [Description("Hata")]
            Hata = 2,

            [Description("Bilgi")]
            Bilgi = 3
        }

        /// <summary>
        /// Lacks the Static member of ParametreTuru, so it names only 1 and 2.
        /// </summary>
        public enum SabitTuru
        {
            Parametre = 1,
            Enum = 2
        }

        /// <summary>
        /// Aciklama is 0, so a field of this type left at its default reads as Aciklama rather than
        /// as an unnamed value. Values run from 0 to 13 without gaps. The members have no
        /// Description, so display text comes from the member names.
        /// </summary>
        public enum LogTuru
        {
            Aciklama = 0,

            Eklendi = 1,

            Guncellendi = 2,

            Silindi = 3,

            /// <summary>
            /// Values 4 to 6 are the Pts entries and 7 to 12 are the Its entries, each with its own
            /// fixed number.
            /// </summary>
            PtsPaketTransfer = 4,

            PtsPaketAlma = 5,

            PtsPaketGonderme = 6,

            ItsUrunDogrulama = 7,

            ItsSatis = 8,

            ItsSatisIptal = 9,

            ItsMalAlimi = 10,

            ItsMalIade = 11,

            ItsDeaktivasyon = 12,

            DetayliLoglama = 13,
        }

        /// <summary>
        /// Shares Eczane = 1, Depo = 2 and Fabrika = 3 with KampanyaTipBilgisi and MusteriTipi, so
        /// an integer cast between these enums keeps the name. Tumu = 4 exists only here: cast to
        /// MusteriTipi it becomes an unnamed 4, and cast to KampanyaTipBilgisi it becomes
        /// Varsayılan.
        /// </summary>
        public enum FiyatTipi
        {
            [Description("Eczane")]
            Eczane = 1,

            [Description("Depo")]
            Depo = 2,

            [Description("Fabrika")]
            Fabrika = 3,

            [Description("Tümü")]
            Tumu = 4
        }

        /// <summary>
        /// For Fabrika = 3 the Description is "Diğer", so the label read through the attribute and
        /// the text from ToString differ for that value.
        /// </summary>
        public enum KampanyaTipBilgisi
        {
            [Description("Eczane")]
            Eczane = 1,

            [Description("Depo")]
            Depo = 2,

            [Description("Diğer")]
            Fabrika = 3,

            /// <summary>
            /// The member name ends in the Turkish letter ı, which an ASCII spelling passed to
            /// Enum.Parse does not match.
            /// </summary>
            [Description("Varsayılan Tipli Kampanyalar")]
            Varsayılan = 4
        }

        /// <summary>
        /// Members 7 to 11 are the -Net counterparts of 1 to 5, each exactly 6 higher: Pesin 1 goes
        /// to PesinNet 7 and Bolunmez 5 goes to BolunmezNet 11. Yok = 6 has no -Net counterpart, so
        /// adding 6 to Yok gives 12, which is unnamed.
        /// </summary>
        public enum KampanyaTipi
        {
            [Description("Peşin")]
            Pesin = 1,

            [Description("60")]
            Altmis = 2,

            [Description("90")]
            Doksan = 3,

            [Description("120")]
            YuzYirmi = 4,

            [Description("Bölünmez")]
            Bolunmez = 5,

            [Description("Yok")]
            Yok = 6,

            [Description("Peşin-Net")]
            PesinNet = 7,

            [Description("60-Net")]
            AltmisNet = 8,

            [Description("90-Net")]
            DoksanNet = 9,

            [Description("120-Net")]
            YuzYirmiNet = 10,

            [Description("Bölünmez-Net")]
            BolunmezNet = 11,
        }

        /// <summary>
        /// Each Description repeats its member name, so a Description lookup and ToString return
        /// the same text. Values form three bands, 1 to 5, 10 to 15 and 20 to 22; 6 to 9 and 16 to
        /// 19 are unnamed.
        /// </summary>
        public enum SinifAdi
        {
            [Description("FirmaBilgiGln")]
            FirmaBilgiGln = 1,

            [Description("FirmaBilgiUserName")]
            FirmaBilgiUserName = 2,

            [Description("FirmaBilgiPassword")]
            FirmaBilgiPassword = 3,

            [Description("PtsEndPoint")]
            PtsEndPoint = 4,

            [Description("ItsEndPoint")]
            ItsEndPoint = 5,

            /// <summary>
            /// The members PesinVade = 10 through KampanyaYokVade = 15 follow the same order and
            /// matching names as KampanyaTipi Pesin = 1 through Yok = 6, each value exactly 9
            /// higher. For example, KampanyaTipi.Doksan is 3 and DoksanVade is 12.
            /// </summary>
            [Description("PesinVade")]
            PesinVade = 10,

            [Description("AltmisVade")]
            AltmisVade = 11,

            [Description("DoksanVade")]
            DoksanVade = 12,

            [Description("YuzYirmiVade")]
            YuzYirmiVade = 13,

            [Description("BolunmezVade")]
            BolunmezVade = 14,

            [Description("KampanyaYokVade")]
            KampanyaYokVade = 15,

            /// <summary>
            /// Values 20 to 22 hold the three B2B entries, set apart from the two bands above.
            /// </summary>
            [Description("B2BMinTutar")]
            B2BMinTutar = 20,

            [Description("B2BMaxSure")]
            B2BMaxSure = 21,

            [Description("B2BMinStok")]
            B2BMinStok = 22
        }

        /// <summary>
        /// Two outcomes, 1 and 2; the default 0 is neither success nor failure.
        /// </summary>
        public enum ITSResponseEnum
        {
            [Description("Başarılı")]
            Basarili = 1,
            [Description("Başarısız")]
            Basarisiz = 2
        }

        /// <summary>
        /// Per the labels, these are summary states for a query over several products: not queried,
        /// all passed, all failed, or mixed, numbered 1 to 4.
        /// </summary>
        public enum ITSSorguCevabi
        {
            [Description("Its Sorgu Yapilmadı")]
            ItsSorguYapilmadi = 1,

            [Description("Tüm ürünler için ITS Başarılı")]
            ItsSorguBasariliUrunler = 2,

            [Description("Tüm ürünler için ITS Başarısız")]
            ItsSorguBasarisizUrunler = 3,

            [Description("Başarılı ve Başarısız Ürünler Mevcut")]
            ItsSorguBasariliveBasarisizUrunlerVar = 4
        }

        /// <summary>
        /// Reply codes from the drug tracking and package transfer services, with a Turkish label
        /// for each. Value 0 means success. Value -1 is local and marks a failed cast of a CYTERIA
        /// reply, not a code from the service. A reply code that is not listed here still casts to
        /// this enum without error, but it has no name and no Description.
        /// </summary>
        public enum ITSMesajKodlari
        {

            [Description("Cyteria Cast işleminde hata")]
            CastHata = -1,

            // Product Verification Service
            [Description("Ürün üzerinde gerçekleştirilen işlem başarılıdır.")]
            Urun_uzerinde_gerceklestirilen_islem_basarilidir = 0,
            [Description("Bu Sıra Numarası Zaten Kayıtlı!")]
            Bu_Sira_Numarasi_Zaten_Kayitli = 10007,
            [Description("Tanımlanmamış Kayıt Hatası")]
            Tanimlanmamis_Kayit_Hatasi = 10008,

            /// <summary>
            /// The codes from 10201 to 10231 are not contiguous. Numbers such as 10208 or 10226
            /// cast without error but carry no name, so ToString returns the digits.
            /// </summary>
            [Description("Belirtilen Ürün Sistemimizde Kayıtlı Değildir.")]
            Belirtilen_Urun_Sistemimizde_Kayitli_Degildir = 10201,
            [Description("Ürünün Son Kullanma Tarihi Geçmiştir. (Hastaya verilemez.)")]
            Urunun_Son_Kullanma_Tarihi_Gecmistir = 10202,
            [Description("Ürün Bilgileri Tutarsız")]
            Urun_Bilgileri_Tutarsiz = 10203,
            [Description("Belirtilen Ürün Önceden Satılmıştır")]
            Belirtilen_Urun_Onceden_Satilmistir = 10204,
            [Description("Bu Ürünün Satışı Yasaklanmıştır")]
            Bu_Urunun_Satisi_Yasaklanmistir = 10205,
            [Description("Veritabanı Kayıt Hatası")]
            Veritabani_Kayit_Hatasi = 10206,
            [Description("Bu Ürün Önceden İhraç Edilmiştir")]
            Bu_Urun_Onceden_Ihrac_Edilmistir = 10207,
            [Description("Ürün şu anda başka bir eczane stoğunda görünüyor")]
            Urun_Su_Anda_Baska_Bir_Eczane_Stokunda_Gorunuyor = 10209,
            [Description("Ürün Stokunuzda Görünüyor")]
            Urun_Stokunuzda_Gorunuyor = 10210,
            [Description("Ürün Stokunuzda Görünmüyor")]
            Urun_Stokunuzda_Gorunmuyor = 10211,
            [Description("Belirtilen ürün tarafınızdan satılmamıştır")]
            Belirtilen_Urun_Tarafinizdan_Satilmamistir = 10219,
            [Description("Ürün Geri Ödeme Kurumuna satılmıştır. Satışın reçete bazlı iptal edilmesi gerekir.")]
            Urun_Geri_Odeme_Kurumuna_Satilmistir = 10220,
            [Description("Ürünün Satışı İptal Edilemez.")]
            Urunun_Satisi_Iptal_Edilemez = 10221,
            [Description("Ürün Üzerinize Kayıtlı Değil")]
            Urun_Uzerinize_Kayitli_Degil = 10222,
            [Description("Ürün Üzerinize Kayıtlı Görünüyor")]
            Urun_Uzerinize_Kayitli_Gorunuyor = 10223,
            [Description("Ürün Eczane Tarafından Satılmıştır")]
            Urun_Eczane_Tarafindan_Satilmistir = 10224,
            [Description("Ürün şu anda başka bir birimde görünüyor")]
            Urun_su_anda_baska_bir_birimde_gorunuyor = 10225,
            [Description("Girilen GLN, eczane GLN'si değildir. GLN'nin size ait olduğundan emin olunuz.")]
            Girilen_GLN_eczane_GLNsi_degildir = 10227,
            [Description("Ürün sarf edilmiştir.")]
            Urun_sarf_edilmistir = 10230,
            [Description("Ürün tarafınızdan sarf edilmiştir.")]
            Urun_tarafinizdan_sarf_edilmistir = 10231,

            /// <summary>
            /// Codes 10301 to 10309 are contiguous. Codes 10305 to 10309 all cover a product
            /// registered to another party, and 10306 to 10309 name the kind of that party.
            /// </summary>
            [Description("Girilen satıcı GLN'si yanlıştır. Ürünü aldığınız paydaşın GLN'sini belirttiğinizden emin olunuz.")]
            Girilen_satici_GLNsi_yanlistir = 10301,
            [Description("Girilen alıcı GLN'si yanlıştır. Ürünü aldığınız paydaşın GLN'sini belirttiğinizden emin olunuz.")]
            Girilen_alici_GLNsi_yanlistir = 10302,
            [Description("Belirtilen ürün üzerinize kayıtlıdır.")]
            Belirtilen_urun_uzerinize_kayitlidir = 10303,
            [Description("Belirtilen ürün üzerinize kayıtlı değildir.")]
            Belirtilen_urun_uzerinize_kayitli_degildir = 10304,
            [Description("Belirtilen ürün başka bir paydaş üzerine kayıtlıdır.")]
            Belirtilen_urun_baska_bir_paydas_uzerine_kayitlidir = 10305,
            [Description("Belirtilen ürün başka bir üretici firma üzerine kayıtlıdır.")]
            Belirtilen_urun_baska_bir_uretici_firma_uzerine_kayitlidir = 10306,
            [Description("Belirtilen ürün başka bir ecza deposu üzerine kayıtlıdır.")]
            Belirtilen_urun_baska_bir_ecza_deposu_uzerine_kayitlidir = 10307,
            [Description("Belirtilen ürün başka bir eczane üzerine kayıtlıdır.")]
            Belirtilen_urun_baska_bir_eczane_uzerine_kayitlidir = 10308,
            [Description("Belirtilen ürün başka bir hastane üzerine kayıtlıdır.")]
            Belirtilen_urun_baska_bir_hastane_uzerine_kayitlidir = 10309,

            //ITS Dönüş Mesajları
            [Description("Kullanıcı bu firma için bildirim yapamaz.")]
            Kullanici_Bu_Firma_Icin_Bildirim_Yapamaz = 11001,
            [Description("Veri Tabanı Hatası")]
            Veri_Tabani_Hatasi = 11002,
            [Description("Bildirilen GLN'ye kayıtlarımızda rastlanmamıştır.")]
            Bildirilen_GLN_kayitlarimizda_rastlanamamistir = 11003,
            [Description("Yanlış GTIN Numarası. Bu numarada kayıtlı ürün yok.")]
            Yanlis_GTIN_Numarasi_Bu_Numarada_Kayitli_Urun_Yok = 11004,
            [Description("Bu ürüne ait üretim bildirimi yapma yetkiniz yok.")]
            Bu_Urune_ait_Uretim_Bildirimi_Yapma_Yetkiniz_Yok = 11005,
            [Description("Bu ürün üretim bildirimine kapalıdır!")]
            Bu_Urun_Uretim_Bildirimine_Kapalidir = 11006,
            [Description("Bildirilen alıcı bilgisine kayıtlarımızda rastlanılmamıştır.")]
            Bildirilen_Alici_Bilgisine_Kayitlarimizda_Rastlanilamamistir = 11009,
            [Description("Ürün tipi alanı yok ya da geçersiz ürün tipi. Sadece ilaç (PP) kabul edilir.")]
            Urun_Tipi_Alani_Gecersiz = 11011,
            [Description("Parti numarası alanı yok ya da geçersizdir.")]
            Parti_Numarasi_Alani_Gecersizdir = 11012,
            [Description("Ürün barkod bilgisi yok ya da geçersizdir.")]
            Urun_Barkod_Bilgisi_Gecersizdir = 11013,
            [Description("Üretici GLN Bilgisi yok ya da geçersizdir.")]
            Uretici_GLN_Bilgisi_Gecersiz = 11014,
            [Description("Üretim zamanı bilgisi yok ya da yanlış.")]
            Uretim_Zamani_Bilgisi_Yanlis = 11015,
            [Description("Son Kullanma Tarihi Bilgisi yok ya da yanlış.")]
            Son_Kullanma_Tarihi_Yanlis = 11016,
            [Description("İçerisinde ürünlerin sıra numarası bilgileri girilmemiş.")]
            Icerisinde_Urunlerin_Sira_Numarasi_Bilgileri_Girilmemis = 11017,

            [Description("Gönderici GLN Bilgisi yok ya da geçersiz.")]
            Gonderici_GLN_Bilgisi_Gecersiz = 11018,
            [Description("Alıcı Bilgisi yok ya da geçersiz")]
            Alici_Bilgisi_Gecersiz = 11019,
            [Description("İçerisinde bilgileri girilmemiş")]
            Icerisinde_Bilgileri_Girilmemis = 11020,
            [Description("Bildirim Türü Yanlış")]
            Bildirim_Turu_Yanlis = 11021,
            [Description("Deaktivasyon Kodu Yanlış")]
            Deaktivasyon_Kodu_Yanlis = 11022,
            [Description("Bu Servisi Kullanmaya Yetkili Değilsiniz.")]
            Bu_Servisi_Kullanmaya_Yetkili_Degilsiniz = 11023,
            /// <summary>
            /// Bilgi_Gecersiz, Bilgi_Gecersiz2 and Bilgi_Gecersiz3 (11024, 11028 and 11029) share
            /// one Description. Mapping the label back to a code cannot tell them apart; only the
            /// integer identifies the reply.
            /// </summary>
            [Description("Bilgisi boş ya da geçersiz")]
            Bilgi_Gecersiz = 11024,
            [Description("Alanında bir Eczane Kodu varsa ve alanları boş olmalıdır.")]
            alaninda_bir_Eczane_Kodu_varsa_ve_alanlari_bos_olmalidir = 11025,

            [Description("Alanında SGK'nın Kodu varsa ve alanları dolu olmalıdır.")]
            alaninda_SGK_Kodu_varsa_ve_alanlari_dolu_olmalidir = 11026,
            [Description("Bu reçete kayıt numarası zaten kayıtlı")]
            Bu_Recete_Kayit_Numarasi_Zaten_Kayitli = 11027,
            [Description("Bilgisi boş ya da geçersiz")]
            Bilgi_Gecersiz2 = 11028,
            [Description("Bilgisi boş ya da geçersiz")]
            Bilgi_Gecersiz3 = 11029,
            [Description("Belirtilen reçete kayıt numarasına satış bildirimi yapılmamıştır.")]
            Belirtilen_Recete_Kayit_Numarasina_Satis_Bildirimi_Yapilmamistir = 11030,
            /// <summary>
            /// Codes 11031 to 11040 are contiguous and mostly concern the format of request fields.
            /// </summary>
            [Description("Gönderilen XML veri yapısı WSDL dökümanındaki şema ile uyumlu değildir.")]
            Gonderilen_XML_Veri_Yapisi_WSDL_Dokumanindaki_Sema_ile_Uyumlu_Degildir = 11031,
            [Description("Sıra numarası formatı geçersiz")]
            Sira_Numarasi_Formati_Gecersiz = 11032,
            [Description("Alıcı bilgisi geri ödeme kurumu olduğunda alanı boş olmalıdır.")]
            Alici_Bilgisi_Geri_Odeme_Kurumu_Oldugunda_alani_bos_olmalidir = 11033,
            [Description("Elden Satis Kodu Oldugunda ve alanlari bos olmalidir.")]
            Elden_Satis_Kodu_Oldugunda_ve_alanlari_bos_olmalidir = 11034,
            [Description("Ürüne ait Son Kullanim Tarihi (XD) Formatı uyumsuz")]
            Urune_Ait_Son_Kullanim_Tarihi_Formati_Uyumsuz = 11035,
            [Description("Ürüne ait Parti Numarasi (BN) Formatı uyumsuz")]
            Urune_Ait_Parti_Numarasi_Formati_Uyumsuz = 11036,
            [Description("Ürüne ait GTIN numarası Formatı uyumsuz")]
            Urune_ait_GTIN_numarasi_Formati_Uyumsuz = 11037,
            [Description("(XD) Urun Son Kullanma Tarihi, Uretim Tarihinden Itibaren 7 Yili Gecemez")]
            Urun_Son_Kullanma_Tarihi_Uretim_Tarihinden_Itibaren_7_Yili_Gecemez = 11038,
            [Description("Kullanıcı adının ilk 13 hanesi GLN ile aynı olmalıdır")]
            Kullanici_adinin_ilk_13_hanesi_GLN_ile_ayni_olmalidir = 11039,
            [Description("(PRODUCTS) icerisinde (PRODUCT) Bilgileri Girilmemis")]
            PRODUCTS_icerisinde_PRODUCT_Bilgileri_Girilmemis = 11040,
            [Description("Belirtilen parti numarasına geri çekme uygulanmıştır.")]
            Belirtilen_parti_numarasina_geri_cekme_uygulanmistir = 11045,
            /// <summary>
            /// The numbers jump from 11045 to 11208 and then to 11901. Unlisted numbers in those
            /// gaps cast to unnamed values.
            /// </summary>
            [Description("Geçersiz Alıcı Bilgisi")]
            Gecersiz_Alici_Bilgisi = 11208,
            [Description("Belirtilen Reçete Numarası Zaten Kayıtlı")]
            Belirtilen_Recete_Numarasi_Zaten_Kayitli = 11213,
            [Description("Bildirilen Satıcı (Depo) Bilgisi Yanlıştır")]
            Bildirilen_Satici_Bilgisi_Yanlistir = 11215,
            [Description("Belirtilen Reçete Kayıt Numarası Sistemimizde Kayıtlı Değildir")]
            Belirtilen_Recete_Kayit_Numarasi_Sistemimizde_Kayitli_Degildir = 11216,
            [Description("Bu Reçete Geri Ödeme Kurumu tarafından sorgulanmıştır. İptal Edilemez")]
            Bu_Recete_Geri_Odeme_Kurumu_tarafindan_Sorgulanmistir_Iptal_Edilemez = 11217,
            /// <summary>
            /// From 11902 to 11907 the codes come in pairs: each even code concerns the receiver
            /// (alıcı) and the next odd code concerns the seller (satıcı) in the same case. For
            /// example, 11904 and 11905 are the two deactivated cases.
            /// </summary>
            [Description("Kullanıcı bu servisi kullanmaya yetkili değildir. Lütfen firma yetkilinizle görüşünüz")]
            Kullanici_bu_servisi_kullanmaya_yetkili_degildir = 11901,
            [Description("Belirtilen alıcı sistemde kayıtlı değildir")]
            Belirtilen_alici_sistemde_kayitli_degildir = 11902,
            [Description("Belirtilen satıcı sistemde kayıtlı değildir")]
            Belirtilen_satici_sistemde_kayitli_degildir = 11903,
            [Description("Belirtilen alıcı deaktif durumdadır")]
            Belirtilen_alici_deaktif_durumdadir = 11904,
            [Description("Belirtilen satıcı deaktif durumdadır")]
            Belirtilen_satici_deaktif_durumdadir = 11905,
            [Description("Belirtilen alıcı bu işleme uygun paydaş türünde değildir")]
            Belirtilen_alici_bu_isleme_uygun_paydas_turunde_degildir = 11906,
            [Description("Belirtilen satıcı bu işleme uygun paydaş türünde değildir")]
            Belirtilen_satici_bu_isleme_uygun_paydas_turunde_degildir = 11907,


            //Packet Transfer Service

            [Description("Kaynak GLN Bilgisi Yok/Geçersiz")]
            Kaynak_GLN_Bilgisi_Gecersiz = 20001,
            [Description("Hedef GLN Bilgisi Yok/Geçersiz")]
            Hedef_GLN_Bilgisi_Gecersiz = 20002,
            [Description("Kullanıcı bu firma için paket gönderemez")]
            Kullanici_Bu_Firma_icin_Paket_Gonderemez = 20003,
            [Description("Kullanıcı bu firma için paket alamaz")]
            Kullanici_Bu_Firma_icin_Paket_Alamaz = 20004,
            [Description("Birden Fazla Dosya Gönderilemez")]
            Birden_Fazla_Dosya_Gonderilemez = 20005,
            [Description("Servis Ekinde Dosya Bulunamadı")]
            Servis_Ekinde_Dosya_Bulunamadi = 20006,
            [Description("Dosya Formatı Desteklenmiyor")]
            Dosya_Formati_Desteklenmiyor = 20007,
            [Description("Girilen transfer ID sistemde bulunamadı.")]
            Girilen_Transfer_ID_Sistemde_Bulunamadi = 20008,
            /// <summary>
            /// The 10MB figure here and in 21004 is part of the label text only; the enum stores
            /// just the reply code.
            /// </summary>
            [Description("Dosya boyutu en fazla 10MB olabilir.")]
            Dosya_boyutu_en_fazla_10MB_olabilir = 20009,
            [Description("Kullanıcı bu firma için paket bilgilerini alamaz.")]
            Kullanici_bu_firma_icin_paket_bilgilerini_alamaz = 20100,
            /// <summary>
            /// The member name uses the Turkish letters ı and ş, unlike the ASCII names around it,
            /// so Enum.Parse needs that exact spelling.
            /// </summary>
            [Description("Tarafınıza gönderilmiş paketler için 'Teslim alınmamış transfer bilgilerini getir' seçeneği seçilebilinir.")]
            Teslim_alınmamış_transfer_bilgilerini_getir = 20101,
            /// <summary>
            /// 20201 stands apart from the 20001 to 20009 and 20100 to 20101 runs.
            /// </summary>
            [Description("Geçersiz paydaş tipi")]
            Gecersiz_paydas_tipi = 20201,

            // Sipacket Transfer Servisi
            [Description("Transfer Id formatı düzgün değildir! Transfer Id sadece rakamlardan oluşabilir.")]
            Transfer_id_formati_duzgun_degildir = 21001,
            /// <summary>
            /// Codes 21001 to 21016 are contiguous.
            /// </summary>
            [Description("Alıcı GLN formatı uygun değildir! GLN 13 haneli olmalı ve rakamlardan oluşmalıdır.")]
            Alici_GLN_formati_uygun_degildir = 21002,
            [Description("Gönderilmek istenen paket formatı desteklenmemektedir! Paketin ZIP formatında olduğundan emin olunuz.")]
            Gonderilmek_istenen_paket_formati_desteklenmemektedir = 21003,
            [Description("Gönderilecek paketin boyutu azami 10MB olabilir!")]
            Gonderilecek_paketin_boyutu_azami_10MB_olabilir = 21004,
            [Description("Tek seferde sadece bir paket gönderilebilir!")]
            Tek_seferde_sadece_bir_paket_gonderilebilir = 21005,
            [Description("Transfer Id sistemde yoktur ve/veya tarafınıza böyle bir paket gönderilmemiştir!")]
            Transfer_id_sistemde_yoktur = 21006,
            [Description("Gönderilmek istenen paket bulunamadı! Lütfen paketi gönderdiğinizden emin olun!")]
            Gonderilmek_istenen_paket_bulunamadi = 21007,
            [Description("Paketi göndermeye calıştığınız paydaş sistemde bulunamadı! Lütfen karşı paydaşın GLN'sini kontrol ediniz.")]
            Paketi_gondermeye_calistiginiz_paydas_sistemde_bulunamadi = 21008,
            [Description("Paketi göndermeye çalıştığınız paydaş deaktif!")]
            Paketi_gondermeye_calistiginiz_paydas_deaktif = 21009,
            [Description("Alınmak istenen paket sistem üzerinde bulunamadı! Lütfen ITS Yardım Masasına Hata Kodu ve Transfer Id ile başvurunuz.")]
            Alinmak_istenen_paket_sistem_uzerinde_bulunamadi = 21010,
            [Description("Gönderici kendisine paket gönderemez!")]
            Gonderici_kendisine_paket_gonderemez = 21011,
            /// <summary>
            /// The '#' in this label is part of the constant text, and reading the Description
            /// returns it unchanged.
            /// </summary>
            [Description("Alınmak istenen paket # defa alınmaya çalışılmış. Bir paket en fazla 100 defa alınabilir, lütfen süreçlerinizi kontrol ediniz.")]
            Bir_paket_en_fazla_100_defa_alinabilir = 21012,
            [Description("Gönderici GLN formatı uygun değildir! GLN 13 haneli olmalı ve rakamlardan oluşmalıdır!")]
            Gonderici_GLN_formati_uygun_degildir = 21013,
            [Description("Alıcısı veya göndericisi olmadığınız paketler hakkında bilgi alamazsınız!")]
            Alicisi_veya_gondericisi_olmadigin_paketler_hakkinda_bilgi_alamazsiniz = 21014,
            [Description("Paket Detay Servisinde sorgu başlangıç tarihi, bitis tarihinden sonra olamaz!")]
            Paket_Detay_Servisinde_sorgu_baslangic_tarihi_bitis_tarihinden_sonra_olamaz = 21015,
            [Description("Paket Detay Servisindeki maksimum sorgu süresi 1 ay(31 gün) olmalıdır. Lütfen başlangıç ve bitiş tarihlerinizi düzeltiniz!")]
            Paket_Detay_Servisindeki_maksimum_sorgu_suresi_1_ay_olmalidir = 21016,

            /// <summary>
            /// Codes 40001 to 40009 are contiguous and have no section comment of their own.
            /// </summary>
            [Description("Ürün üzerinize kayıtlıdır.")]
            Urun_uzerinize_kayitlidir = 40001,

            [Description("Ürün üzerinize kayıtlı değildir.")]
            Urun_uzerinize_kayitli_degildir = 40002,

            /// <summary>
            /// This member shares its label with 40002, 40001 shares its label with 60014, and
            /// 40005 shares its label with 60021, so these labels cannot be mapped back to one
            /// code.
            /// </summary>
            [Description("Ürün üzerinize kayıtlı değildir.")]
            Urun_uzerinize_kayitli_degildir2 = 40003,

            [Description("Ürün tarafınızdan satılmıştır.")]
            Urun_tarafinizdan_satilmistir = 40004,

            [Description("Ürün geri çekilmiştir.")]
            Urun_geri_cekilmistir = 40005,

            [Description("Ürünün son kullanma tarihi geçmiştir.")]
            Urunun_son_kullanma_tarihi_gecmistir = 40006,

            [Description("Üzerinize kayıtlı ürün geri çekilmiştir.")]
            Uzerinize_kayitli_urun_geri_cekilmistir = 40007,

            [Description("Ürün başka bir paydaş seviyesinde geri çekilmiştir.")]
            Urun_baska_bir_paydas_seviyesinde_geri_cekilmistir = 40008,

            [Description("Üzerinize kayıtlı ürün başka bir paydaş seviyesinde geri çekilmiştir.")]
            Uzerinize_kayitli_urun_baska_bir_paydas_seviyesinde_geri_cekilmistir = 40009,

            /// <summary>
            /// 50002 and 50003 are named; 50001 is not.
            /// </summary>
            [Description("Ürün başkası tarafından ihraç edilmiştir.")]
            Urun_baskasi_tarafindan_ihrac_edilmistir = 50002,
            [Description("Ürün üzerinde ihraç iptal işlemi gerçekleştirilemez.")]
            Urun_uzerinde_ihrac_iptal_islemi_gerceklestirilemez = 50003,


            /// <summary>
            /// Codes 60000 to 60021 are contiguous except for 60009. Some labels include GLN1 and
            /// GLN2 as written, and that text is returned as is.
            /// </summary>
            [Description("Ürün Deaktif")]
            Urun_Deaktif = 60000,
            [Description("Ürün Üreticide")]
            Urun_Ureticide = 60001,
            [Description("Ürün Depoda")]
            Urun_Depoda = 60002,
            [Description("Ürün Eczanede")]
            Urun_Eczanede = 60003,
            [Description("Ürün eczane tarafından satılmış.")]
            Urun_Eczane_Tarafindan_Satilmis = 60004,
            [Description("Ürün ihraç edilmiş")]
            Urun_Ihrac_Edilmis = 60005,
            [Description("Ürün sarf edilmiş")]
            Urun_Sarf_Edilmis = 60006,
            [Description("Ürün geri çekilmiş")]
            Urun_Geri_Cekilmis = 60007,
            [Description("Ürün sarf merkezinde")]
            Urun_Sarf_Merkezinde = 60008,
            [Description("Ürün GLN2 ile sizin aranızda. Mal alım yapabilirsiniz.")]
            Urun_GLN2_ile_sizin_aranizda_Mal_Alim_yapabilirsiniz = 60010,
            [Description("Ürün GLN1 ile sizin aranızda. Satış iptal yapabilirsiniz.")]
            Urun_GLN1_ile_sizin_aranizda_Satis_Iptal_Yapabilirsiniz = 60011,
            [Description("Ürün GLN1 ile sizin aranızda. Mal devir iptal yapabilirsiniz.")]
            Urun_GLN1_ile_sizin_aranizda_Mal_Devir_Iptal_Yapabilirsiniz = 60012,
            [Description("Ürün GLN1 ile GLN2 arasında. Ürün üzerinde işlem yapma yetkiniz yoktur.")]
            Urun_GLN1_ile_GLN2_arasinda_Urun_uzerinde_islem_yapma_yetkiniz_yoktur = 60013,
            [Description("Ürün üzerinize kayıtlıdır.")]
            Urun_uzerinize_kayitlidir2 = 60014,
            [Description("Ürün GLN1 kodlu paydaş üzerinde kayıtlıdır.")]
            Urun_GLN1_kodlu_paydas_uzerinde_kayitlidir = 60015,
            /// <summary>
            /// By its label, 60016 names an undetermined product state. An unlisted code still
            /// casts to an unnamed value and does not fall back to this member.
            /// </summary>
            [Description("Ürün Durumu Belirsiz.")]
            Bilinmeyen_Durum = 60016,
            [Description("Ürün Faz-1 ürünüdür. İşleminizi yapabilirsiniz.")]
            Urun_Faz1_urunudur_Isleminizi_yapabilirsiniz = 60017,
            [Description("Ürün GLN1 kodlu eczane tarafından satılmıştır.")]
            Urun_GLN1_kodlu_eczane_tarafindan_satilmistir = 60018,
            [Description("Ürün GLN1 kodlu paydaş tarafından ihraç edilmiştir.")]
            Urun_GLN1_kodlu_paydas_tarafindan_ihrac_edilmistir = 60019,
            [Description("Ürün GLN1 kodlu hastane tarafından sarf edilmiştir.")]
            Urun_GLN1_kodlu_hastane_tarafindan_sarf_edilmistir = 60020,
            [Description("Ürün geri çekilmiştir.")]
            Urun_geri_cekilmistir2 = 60021
        }

        /// <summary>
        /// UC = 0 is the default, so an unset field of this type reads as a reply message rather
        /// than a fault message.
        /// </summary>
        public enum ServisMesajTipi
        {
            [Description("Cevap Mesajları")]
            UC = 0,
            [Description("Fault Mesajları")]
            FC = 1
        }


        /// <summary>
        /// Has no explicit values, so members are numbered by position from 0 and the last, Diger,
        /// is 7. Inserting a member before Diger renumbers it and every later member, so an integer
        /// already stored would then map to a different member.
        /// </summary>
        public enum BankaType
        {
            [Description("Ziraat")]
            Ziraat,
            [Description("Akbank")]
            Akbank,
            [Description("Garanti")]
            Garanti,
            [Description("Qnb FinansBank")]
            QnbFinansBank,
            [Description("Yapı Kredi")]
            YapiKredi,
            [Description("İş Bankası")]
            IsBankasi,
            [Description("VakıfBank")]
            VakifBank,
            [Description("Diğer Bankalar")]
            Diger

        }

        /// <summary>
        /// Positional values 0 to 3. Each Description is an upper-case label that differs from the
        /// mixed-case member name.
        /// </summary>
        public enum CardNetworkType
        {
            [Description("VISA")]
            Visa,
            [Description("MASTERCARD")]
            MasterCard,
            [Description("MAESTRO")]
            Maestro,
            [Description("TROY")]
            Troy
        }

        /// <summary>
        /// Only 1, 3 and 4 are named; casting 2 yields an unnamed value.
        /// </summary>
        public enum PtsTipi
        {
            [Description("PtsBildirimi")]
            PtsBildirimi = 1,

            [Description("TextDosya")]
            TextDosya = 3,

            [Description("Okutma")]
            Okutma = 4
        }

        /// <summary>
        /// HataYok = 0 is the default, so an unset field reads as no error; values 1 to 3 name the
        /// kind of error.
        /// </summary>
        public enum HataLogTuru
        {
            HataYok = 0,
            AltYapiHatasi = 1,
            UygulamaHatasi = 2,
            NetsisHatasi = 3
        }

        /// <summary>
        /// Each Description holds a relative path to a .wav file under Assets/Voices. The enum only
        /// stores that text and does not check that the file exists. Values are positional from 0
        /// to 9, so TekrarOkuma is the default.
        /// </summary>
        public enum Ses
        {
            [Description("Assets/Voices/tekrarOkuma.wav")]
            TekrarOkuma,
            [Description("Assets/Voices/bildirim.wav")]
            Bildirim,
            [Description("Assets/Voices/its_basarili.wav")]
            ItsBasarili,
            [Description("Assets/Voices/its_hatali.wav")]
            ItsHatali,
            [Description("Assets/Voices/okutma_1.wav")]
            Okutma,
            [Description("Assets/Voices/olmayan_urun.wav")]
            OlmayanUrun,
            [Description("Assets/Voices/pts_basarali.wav")]
            PtsBasarili,
            [Description("Assets/Voices/pts_hatali.wav")]
            PtsHatali,
            [Description("Assets/Voices/urunYok.wav")]
            UrunYok,
            [Description("Assets/Voices/Logon.wav")]
            Login
        }

        /// <summary>
        /// Only Eczane is set to 1; Depo and Fabrika follow as 2 and 3, which match the Eczane,
        /// Depo and Fabrika values of FiyatTipi.
        /// </summary>
        public enum MusteriTipi
        {
            [Description("Eczane")]
            Eczane = 1,

            [Description("Depo")]
            Depo,

            [Description("Fabrika")]
            Fabrika
        }

        /// <summary>
        /// Beseri is set to 1 and the others follow by position: Itriyat is 2 and Medical is 3.
        /// </summary>
        public enum UrunTipi
        {
            [Description("Beşeri")]
            Beseri = 1,

            [Description("Itriyat")]
            Itriyat,

            [Description("Medical")]
            Medical
        }

        /// <summary>
        /// Plasiyer is set to 1 and the rest count up by position, from Eczacı 2 through
        /// SatinAlmaMuduru 9 to Admin 10. Inserting a member in the middle shifts every later value
        /// by one.
        /// </summary>
        public enum KullaniciTipi
        {
            [Description("Plasiyer")]
            Plasiyer = 1,

            /// <summary>
            /// The member name ends in the Turkish letter ı, so parsing by name needs that
            /// spelling.
            /// </summary>
            [Description("Eczacı")]
            Eczacı,

            [Description("Depocu")]
            Depocu,

            [Description("Telefoncular")]
            Telefoncular,

            [Description("Reyon")]
            Reyon,

            [Description("Peron")]
            Peron,

            [Description("Stokcu")]
            Stokcu,

            [Description("Admin Telefoncu")]
            AdminTelefoncu,

            [Description("Satın Alma Müdürü")]
            SatinAlmaMuduru,

            [Description("Admin")]
            Admin
        }

        /// <summary>
        /// Temel = 0 is the default. Each Description is the upper-case text of its member name
        /// with Turkish letters replaced by ASCII.
        /// </summary>
        public enum EFATCARI_PROFILEID
        {
            [Description("TEMEL")]
            Temel = 0,
            [Description("TICARI")]
            Ticari = 1
        }

        /// <summary>
        /// Has no explicit values and no Description, so KABUL is 0 and the default, RED is 1 and
        /// IADE is 2. ToString returns the upper-case names as written.
        /// </summary>
        public enum EfaturaYanit
        {
            KABUL,
            RED,
            IADE
        }

        /// <summary>
        /// Values 1 to 4 are explicit. Kullanıcı and SuperKullanıcı end in the Turkish letter ı,
        /// which name parsing must match.
        /// </summary>
        public enum KullaniciYetki
        {
            [Description("Admin")]
            Admin = 1,
            [Description("Kullanıcı")]
            Kullanıcı = 2,
            [Description("Süper Kullanıcı")]
            SuperKullanıcı = 3,
            [Description("Bilgi İşlem")]
            BilgiIslem = 4,
        }

        /// <summary>
        /// Explicit values break the declared order. The first four run from 1 to 4,
        /// MalIadeAlimBeseriItsHatali is set to 10, and MalHataliGeldiBeseri resets the count to 5,
        /// so the last four are 5 to 8 and 9 is unnamed. Enum.GetValues returns members sorted by
        /// value, so it lists MalIadeAlimBeseriItsHatali last rather than fifth.
        /// </summary>
        public enum KoliTipi
        {
            /// <summary>
            /// Each Description holds a short code rather than a readable label, so displaying it
            /// shows the code.
            /// </summary>
            [Description("AED00")]
            MalYeniAlimBeseri = 1,

            [Description("AED01")]
            MalYeniAlimItriyat,

            [Description("AED10")]
            MalIadeAlimBeseri,

            [Description("AED11")]
            MalIadeAlimItriyat,

            /// <summary>
            /// Removing the explicit 10 would make this member 5, the same value as
            /// MalHataliGeldiBeseri. Two names would then share one value, and ToString could
            /// return either name.
            /// </summary>
            [Description("AED50")]
            MalIadeAlimBeseriItsHatali = 10,

            [Description("AED20")]
            MalHataliGeldiBeseri = 5,

            [Description("AED21")]
            MalDefoluGeldiBeseri,

            [Description("AED30")]
            MalHataliGeldiItriyat,

            [Description("AED31")]
            MalDefoluGeldiItriyat,
        }

        /// <summary>
        /// Tam = 1 and Eksik = 2; 0 is unnamed.
        /// </summary>
        public enum KoliAdetTipi
        {
            [Description("Tam")]
            Tam = 1,
            [Description("Eksik")]
            Eksik = 2
        }

        /// <summary>
        /// DefaultValue does not change a member's integer; it attaches a code string that only
        /// reflection reads. For example, MalAlimSanalHucre is 1 and its code is "MAS0-H0".
        /// ItsHataliSanalHucre jumps to 10, leaving 4 to 9 unnamed.
        /// </summary>
        public enum HucreTur
        {
            [Description("Mal Alım Sanal Hücre")]
            [DefaultValue("MAS0-H0")]
            MalAlimSanalHucre = 1,
            [Description("Sipariş Sanal Hücre")]
            [DefaultValue("SS0-H0")]
            SiparisSanalHucre = 2,
            [Description("Transfer Sanal Hücre")]
            [DefaultValue("TS0-H0")]
            TransferSanalHucre = 3,
            [Description("Its Hatali Sanal Hucre")]
            [DefaultValue("ITS-H-S0-H0")]
            ItsHataliSanalHucre = 10
        }

        /// <summary>
        /// The three Sanal members carry the DefaultValue codes MAS0, SS0 and TS0, which begin the
        /// HucreTur codes of the cells with matching names. MalAlimDepo and SiparisDepo have no
        /// DefaultValue, so a reflection lookup of that attribute finds none for them.
        /// </summary>
        public enum DepoTur
        {
            [Description("Mal Alım Depo")]
            MalAlimDepo = 1,

            [Description("Sipariş Depo")]
            SiparisDepo = 2,

            [Description("Mal Alım Sanal Depo")]
            [DefaultValue("MAS0")]
            MalAlimSanalDepo = 3,

            [Description("Sipariş Sanal Depo")]
            [DefaultValue("SS0")]
            SiparisSanalDepo = 4,

            [Description("Transfer Sanal Depo")]
            [DefaultValue("TS0")]
            TransferSanalDepo = 5,
        }

        /// <summary>
        /// DepoGiris = 0 is the default. Values 0 to 8 follow the listed order without gaps, so
        /// numeric comparison follows that order.
        /// </summary>
        public enum DurumTuru
        {
            [Description("Depo Giriş")]
            DepoGiris = 0,
            [Description("Its Bildirimi Yapıldı")]
            ItsBildirimiYapildi = 1,
            [Description("Transfer Başladı")]
            TransferBasladi = 2,
            [Description("Transfer Tamamlandı")]
            TransferTamamlandi = 3,

            [Description("Satışa Hazır")]
            SatisaHazir = 4,

            [Description("Satıldı")]
            Satildi = 5,

            [Description("E-Fatura Kesildi")]
            EfaturaKesildi = 6,

            [Description("Kargoya Verildi")]
            KargoyaVerildi = 7,

            [Description("İade Geldi")]
            IadeGeldi = 8

        }

        /// <summary>
        /// Three label kinds, 1 to 3, each labelled with its own name; 0 is unnamed.
        /// </summary>
        public enum EtiketTipi
        {
            [Description("Palet")]
            Palet = 1,
            [Description("Koli")]
            Koli = 2,
            [Description("Paket")]
            Paket = 3,
        }

        /// <summary>
        /// MalAlim = 1 and Iade = 2, with no labels; 0 is unnamed.
        /// </summary>
        public enum FaturaIslemTuru
        {
            MalAlim = 1,
            Iade = 2
        }

        /// <summary>
        /// Values are positional with Hicbiri = 0 as the default. There is no Description, so
        /// display uses the member names.
        /// </summary>
        public enum BarKodTuru
        {
            Hicbiri,
            Qr,
            Itriyat,
            Koli,
            Palet
        }

        /// <summary>
        /// Values 1 to 3 are explicit; Kapalı ends in the Turkish letter ı.
        /// </summary>
        public enum PeronTip
        {
            [Description("Aktif")]
            Aktif = 1,
            [Description("Kapalı")]
            Kapalı = 2,
            [Description("Beklemede")]
            Beklemede = 3,
        }

        /// <summary>
        /// Values rise in steps of 10 from Bekliyor = 10 to Tamamlandi = 50, then Silindi = 70,
        /// leaving 60 unnamed. Because the numbers grow in the listed order, durum &lt;
        /// SiparisDurumu.KargoyaVerildi holds for 10, 20 and 30. A value between steps, such as 25,
        /// casts without error but has no name.
        /// </summary>
        public enum SiparisDurumu
        {
            [Description("Bekliyor")]
            Bekliyor = 10,
            [Description("Hazırlanıyor")]
            Hazirlaniyor = 20,
            [Description("Hazırlandı")]
            Hazirlandi = 30,
            [Description("Kargoya Verildi")]
            KargoyaVerildi = 40,
            [Description("Tamamlandı")]
            Tamamlandi = 50,
            [Description("Silindi")]
            Silindi = 70
        }

        /// <summary>
        /// Each Acil member is its base kind plus 3: Kargo 1 goes to KargoAcil 4, Otobus 2 to
        /// OtobusAcil 5, and Servis 3 to ServisAcil 6.
        /// </summary>
        public enum SiparisTeslimatTuru
        {
            [Description("Kargo")]
            Kargo = 1,
            [Description("Otobüs")]
            Otobus = 2,
            [Description("Servis")]
            Servis = 3,
            [Description("Kargo Acil")]
            KargoAcil = 4,
            [Description("Otobüs Acil")]
            OtobusAcil = 5,
            [Description("Servis Acil")]
            ServisAcil = 6
        }
    }
}
