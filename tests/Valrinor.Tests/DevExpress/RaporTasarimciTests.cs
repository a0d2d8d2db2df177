/*
 * Checks the report designer's client-side event settings through a nested subclass that exposes
 * two protected members. Handler text is read back by event name, and an unset event reads as
 * empty. The list of event names starts with Init, has no duplicates and has 30 entries. A second
 * check sets the close button image URL on the images dialog.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.Web;
using Xunit;

namespace Valrinor.Tests.DevExpress
{
    public class RaporTasarimciTests
    {
        /// <summary>
        /// Subclassed only to reach the protected GetEventHandler and AddEventNames.
        /// </summary>
        class Olaylar : ReportDesignerClientSideEvents
        {
            public string Oku(string ad) { return GetEventHandler(ad); }
            public List<string> Adlar()
            {
                var adlar = new List<string>();
                AddEventNames(adlar);
                return adlar;
            }
        }

        [Fact]
        public void Isleyiciler_AnahtarlarindaOkunur_AdlarBirerKez()
        {
            var olaylar = new Olaylar { SaveCommandExecute = "kaydet", PreviewClick = "tikla" };
            Assert.Equal("kaydet", olaylar.Oku("SaveCommandExecute"));
            Assert.Equal("tikla", olaylar.Oku("PreviewClick"));
            Assert.Equal("", olaylar.ReportOpening);
            // A name with no handler set reads back as an empty string, the same as an unset
            // property.
            Assert.Equal("", olaylar.Oku("Click"));

            var adlar = olaylar.Adlar();
            Assert.Equal("Init", adlar[0]);
            Assert.Equal(adlar.Count, adlar.Distinct().Count());
            Assert.Equal(30, adlar.Count);
            Assert.Contains("PreviewCustomizeExportOptions", adlar);
            Assert.Contains("ReportTabClosing", adlar);
        }

        [Fact]
        public void ResimPenceresi_KapatmaDugmesiResmiHazir()
        {
            var resimler = new ImagesDialogForm(null);
            resimler.CloseButtonImage.Url = "~/kapat.png";
            Assert.Equal("~/kapat.png", resimler.CloseButtonImage.Url);
        }
    }
}
