/*
 * Checks how the DevExpress card layout templates build their rows. It covers the lightweight
 * template's three default rows and what showing the delta indicator and sparkline adds, and the
 * stretched template's six rows and what hiding slots removes. It also checks that settings
 * survive SaveToXml, CreateInstance and LoadFromXml. Each test builds a template, reads
 * GetLayout().Rows again after every change, and checks row count, element types, value types,
 * alignments and colours.
 */
using System.Linq;
using System.Xml.Linq;
using DevExpress.DashboardCommon;
using Xunit;

namespace Valrinor.Tests.DevExpress
{
    public class KartSablonuTests
    {
        /// <summary>
        /// Casts to CardRow, so a sparkline row fails here, and Single throws unless the row holds
        /// exactly one data element; indicator elements are not counted.
        /// </summary>
        static CardRowDataElement Veri(CardRowBase satir)
        {
            return ((CardRow)satir).Elements.OfType<CardRowDataElement>().Single();
        }

        [Fact]
        public void Hafif_VarsayilandaUcSatir_GostergeVeCizgiAcilinca_Dort()
        {
            // Defaults are three rows: the first holds only the actual value at font size 16, and
            // the second holds the title.
            var sablon = new CardLightweightLayoutTemplate();
            var satirlar = sablon.GetLayout().Rows;
            Assert.Equal(3, satirlar.Count);
            Assert.Single(((CardRow)satirlar[0]).Elements);
            Assert.Equal(CardRowDataElementType.ActualValue, Veri(satirlar[0]).ValueType);
            Assert.Equal(16, Veri(satirlar[0]).FontSize);
            Assert.Equal(CardRowDataElementType.Title, Veri(satirlar[1]).ValueType);

            // Turning both on gives four rows. The indicator joins the first row as its second
            // element, centred, and the absolute variation on the third row is coloured Negative.
            // The sparkline is a row of its own, placed last and centred vertically.
            sablon.DeltaIndicator.Visible = true;
            sablon.Sparkline.Visible = true;
            sablon.BottomValue.ValueType = CardRowDataElementType.AbsoluteVariation;
            satirlar = sablon.GetLayout().Rows;
            Assert.Equal(4, satirlar.Count);
            var gosterge = ((CardRow)satirlar[0]).Elements[1];
            Assert.IsType<CardRowIndicatorElement>(gosterge);
            Assert.Equal(CardHorizontalAlignment.Center, gosterge.HorizontalAlignment);
            Assert.Equal(CardPredefinedColor.Negative, Veri(satirlar[2]).PredefinedForeColor);
            Assert.IsType<CardSparklineRow>(satirlar[3]);
            Assert.Equal(CardVerticalAlignment.Center, satirlar[3].VerticalAlignment);
        }

        [Fact]
        public void Genis_VarsayilandaAltiSatir_GizlenenYuvaBosSatirKalir()
        {
            // There are six rows by default: the top row pairs the actual value with a
            // right-aligned indicator, and the sparkline row comes last, aligned to the bottom.
            var sablon = new CardStretchedLayoutTemplate();
            var satirlar = sablon.GetLayout().Rows;
            Assert.Equal(6, satirlar.Count);
            var ust = ((CardRow)satirlar[0]).Elements;
            Assert.Equal(CardRowDataElementType.ActualValue, ((CardRowDataElement)ust[0]).ValueType);
            Assert.Equal(CardHorizontalAlignment.Right, Assert.IsType<CardRowIndicatorElement>(ust[1]).HorizontalAlignment);
            Assert.Equal(CardPredefinedColor.Negative, Veri(satirlar[3]).PredefinedForeColor);
            Assert.Equal(CardPredefinedColor.TextDark, Veri(satirlar[1]).PredefinedForeColor);
            Assert.Equal(CardVerticalAlignment.Bottom, Assert.IsType<CardSparklineRow>(satirlar[5]).VerticalAlignment);

            // Six rows minus the sparkline row gives five. The top row stays because the indicator
            // still occupies it once the value is hidden.
            sablon.TopValue.Visible = false;
            sablon.Sparkline.Visible = false;
            satirlar = sablon.GetLayout().Rows;
            Assert.Equal(5, satirlar.Count);
            Assert.IsType<CardRowIndicatorElement>(((CardRow)satirlar[0]).Elements.Single());
        }

        [Fact]
        public void Hafif_XmlGidisDonus_AyniAyarlar()
        {
            // MaxWidth is set to null on purpose: a new instance starts at 150, so only a stored
            // null can make it null again after loading.
            var sablon = new CardLightweightLayoutTemplate { MaxWidth = null, MinWidth = 120 };
            sablon.BottomValue.ValueType = CardRowDataElementType.PercentVariation;
            sablon.BottomValue.DimensionIndex = 2;
            sablon.Sparkline.Visible = true;
            sablon.MainValue.Visible = false;
            var xml = new XElement("Sablon");
            sablon.SaveToXml(xml);
            Assert.NotNull(xml.Element("BottomValue"));

            var yeni = (CardLightweightLayoutTemplate)sablon.CreateInstance();
            Assert.Equal(150, yeni.MaxWidth);
            yeni.LoadFromXml(xml);
            Assert.Null(yeni.MaxWidth);
            Assert.Equal(120, yeni.MinWidth);
            Assert.Equal(CardRowDataElementType.PercentVariation, yeni.BottomValue.ValueType);
            Assert.Equal(2, yeni.BottomValue.DimensionIndex);
            Assert.True(yeni.Sparkline.Visible);
            Assert.False(yeni.MainValue.Visible);
            // DeltaIndicator is never set above, so it stays hidden, as in the default layout
            // checked by the first test.
            Assert.False(yeni.DeltaIndicator.Visible);
        }

        [Fact]
        public void Hafif_ButunOgelerinBaglamiSablon()
        {
            var sablon = (CardLightweightLayoutTemplate)new CardLightweightLayoutTemplate().CreateInstance();
            // Every element of a template made by CreateInstance points back to that instance
            // through Context.
            Assert.All(new CardLayoutTemplateElement[] { sablon.MainValue, sablon.SubValue, sablon.BottomValue, sablon.DeltaIndicator, sablon.Sparkline }, d => Assert.Same(sablon, d.Context));
        }

        [Fact]
        public void Genis_XmlGidisDonus_AltDegerAdiBottomValue1()
        {
            var sablon = new CardStretchedLayoutTemplate { MaxWidth = 300 };
            sablon.BottomValue1.ValueType = CardRowDataElementType.Title;
            sablon.BottomValue1.DimensionIndex = 1;
            sablon.DeltaIndicator.Visible = false;
            var xml = new XElement("Sablon");
            sablon.SaveToXml(xml);
            // The stretched template writes its bottom value under another element name, so no
            // BottomValue element is saved.
            Assert.Null(xml.Element("BottomValue"));

            var yeni = (CardStretchedLayoutTemplate)sablon.CreateInstance();
            yeni.LoadFromXml(xml);
            Assert.Equal(300, yeni.MaxWidth);
            // MinWidth was never changed, so the loaded copy keeps the same default.
            Assert.Equal(sablon.MinWidth, yeni.MinWidth);
            Assert.Equal(CardRowDataElementType.Title, yeni.BottomValue1.ValueType);
            Assert.Equal(1, yeni.BottomValue1.DimensionIndex);
            Assert.False(yeni.DeltaIndicator.Visible);

            var hafif = new CardLightweightLayoutTemplate();
            hafif.LoadFromXml(xml);
            // The lightweight template finds no BottomValue element in this XML, so its bottom
            // value keeps Subtitle instead of taking the Title saved for BottomValue1.
            Assert.Equal(CardRowDataElementType.Subtitle, hafif.BottomValue.ValueType);
        }
    }
}
