<%@ Page Language="C#" Inherits="Valrinor.Web.AnaSayfa" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/UserControls/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/UserControls/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="DuyurularYatay" Src="~/UserControls/ucDuyurularYatay.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Valrinor - Anasayfa</title>
</head>
<body>
    <script type="text/javascript">
        // Fills a report panel with the report's first rows, read from the data service.
        function RaporListele(raporId, tabloId) {
            var istek = new XMLHttpRequest();
            istek.open('POST', '<%= ResolveUrl("~/DataService.asmx/GetDynamicReportList") %>');
            istek.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            istek.onload = function () {
                var tablo = document.getElementById(tabloId);
                var sonuc = JSON.parse(istek.responseText);
                if (typeof sonuc === 'string') {
                    tablo.insertRow().insertCell().textContent = sonuc;
                    return;
                }
                sonuc.rows.forEach(function (satir, i) {
                    if (i === 0) {
                        var baslik = tablo.createTHead().insertRow();
                        Object.keys(satir).forEach(function (kolon) { baslik.insertCell().textContent = kolon; });
                    }
                    var tr = tablo.insertRow();
                    Object.keys(satir).forEach(function (kolon) { tr.insertCell().innerHTML = satir[kolon]; });
                });
            };
            istek.send('ReportId=' + encodeURIComponent(raporId) + '&databaseName=' + encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(Convert.ToString(Session["SeciliSirket"])) %>') + '&offset=1&limit=5');
        }
        function Rapor1Listele() { RaporListele(document.getElementById('<%= hdnRapor1.ClientID %>').value, 'tblRapor1'); }
        function Rapor2Listele() { RaporListele(document.getElementById('<%= hdnRapor2.ClientID %>').value, 'tblRapor2'); }
    </script>
    <form id="form1" runat="server">
        <uc:Header ID="Header" runat="server" />
        <asp:HiddenField ID="hdnRapor1" runat="server" />
        <asp:HiddenField ID="hdnRapor2" runat="server" />
        <asp:HiddenField ID="hdnRapor3" runat="server" />
        <asp:HiddenField ID="hdnRapor4" runat="server" />
        <uc:DuyurularYatay ID="DuyurularYatay" runat="server" />
        <div id="divRapor1" runat="server" class="card">
            <div class="card-header"><h2><asp:Label ID="lblRapor1Adi" runat="server" /></h2></div>
            <table id="tblRapor1" class="table"></table>
            <asp:Literal ID="ltrlTumunuGorRapor1" runat="server" Visible="false" />
        </div>
        <div id="divRapor2" runat="server" class="card">
            <div class="card-header"><h2><asp:Label ID="lblRapor2Adi" runat="server" /></h2></div>
            <table id="tblRapor2" class="table"></table>
            <asp:Literal ID="ltrlTumunuGorRapor2" runat="server" Visible="false" />
        </div>
        <uc:Footer ID="Footer" runat="server" />
    </form>
</body>
</html>
