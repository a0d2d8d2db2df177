<%@ Page Language="C#" Inherits="Valrinor.Web.Moduller.RaporIzleme.RaporIzlemeListesi" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Valrinor - Raporlar</title>
    <link rel="stylesheet" href="../../Content/site.css" />
</head>
<body>
    <script type="text/javascript">
        // Shows a picture (the group's, or a report document's) at full size.
        function GrupResimGoster(oge) {
            var kaynak = oge.getAttribute('data-image') || oge.getAttribute('src');
            var pencere = window.open('');
            pencere.document.write('<img src="' + kaynak + '" />');
        }
        var veritabani = '<%= HttpUtility.JavaScriptStringEncode(Convert.ToString(Session["SeciliSirket"])) %>';
        // Lists the opened report's rows through the data service, with the search fields' texts by column name
        // and, for a sub-report opened from a master report's row, that row's key.
        function ToList() {
            var filtre = {};
            document.querySelectorAll('#AramaDiv input').forEach(function (girdi) {
                if (girdi.value !== '') {
                    filtre[girdi.name] = girdi.value;
                }
            });
            var girildi = Object.keys(filtre).length > 0;
            document.getElementById('<%= hdnFiltreGirildiMi.ClientID %>').value = girildi ? '1' : '0';
            if (document.getElementById('<%= hdnFiltreZorunluMu.ClientID %>').value === '1' && !girildi) {
                return;
            }
            var adres = new URLSearchParams(location.search);
            var raporId = adres.get('ToListRaporId');
            var ustRapor = adres.has('MasterRaporId') ? '&masterRaporId=' + encodeURIComponent(adres.get('MasterRaporId'))
                + '&masterRaporValue=' + encodeURIComponent(adres.get('MasterRaporValue') || '') + '&altRaporBtn=' + encodeURIComponent(adres.get('altRaporBtn') || '') : '';
            var istek = new XMLHttpRequest();
            istek.open('POST', '<%= ResolveUrl("~/DataService.asmx/GetDynamicReportList") %>');
            istek.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            istek.onload = function () {
                var tablo = document.getElementById('tblRapor');
                tablo.innerHTML = '';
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
            istek.send('ReportId=' + encodeURIComponent(raporId) + '&databaseName=' + encodeURIComponent(veritabani)
                + '&searchText=' + encodeURIComponent(JSON.stringify(filtre)) + '&offset=1&limit=100' + ustRapor);
        }
        // A row's action button: runs the report's button SQL on the row's link value, shows the answer and lists the rows again.
        function ButonIslemYap(raporId, secilenSatirDegeri, hangiButon) {
            var istek = new XMLHttpRequest();
            istek.open('POST', '<%= ResolveUrl("~/DataService.asmx/ButonSqlCalistir") %>');
            istek.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            istek.onload = function () {
                alert(JSON.parse(istek.responseText).Mesaj);
                ToList();
            };
            istek.send('raporId=' + encodeURIComponent(raporId) + '&databaseName=' + encodeURIComponent(veritabani)
                + '&secilenSatirDegeri=' + encodeURIComponent(secilenSatirDegeri) + '&hangiButon=' + encodeURIComponent(hangiButon));
        }
    </script>
    <form id="form1" runat="server">
        <ol class="breadcrumb"><asp:Literal ID="ltrlRaporYolu" runat="server" /></ol>
        <asp:HiddenField ID="hdnToList" runat="server" />
        <asp:HiddenField ID="hdnSelectedTableName" runat="server" />
        <asp:HiddenField ID="hdnMasterRaporId" runat="server" />
        <asp:HiddenField ID="hdnFiltreZorunluMu" runat="server" />
        <asp:HiddenField ID="hdnFiltreGirildiMi" runat="server" />
        <div id="cardRaporArama" runat="server" class="card"></div>
        <div id="RaporGrupButonlariDiv" runat="server">
            <div id="divMevcutRaporBilgisi" runat="server"></div>
            <div id="divRaporGruplari" runat="server"></div>
            <div id="divRaporlar" runat="server"></div>
        </div>
        <div id="cardRaporGorselleri" runat="server" class="card" visible="false">
            <asp:Literal ID="ltrlGeri" runat="server" />
            <asp:Repeater ID="rptDokumanlar" runat="server">
                <ItemTemplate><a href="#" data-id='<%# Eval("Item3") %>' data-image='<%# Eval("Item1") %>' onclick="GrupResimGoster(this)"><img src='<%# Eval("Item2") %>' /></a></ItemTemplate>
            </asp:Repeater>
        </div>
        <div class="card"><div class="card-header"><div id="FilterDiv" runat="server" visible="false"></div></div></div>
        <div id="cardRaporBilgi" runat="server" class="card" visible="false"><div class="row"><asp:Literal ID="ltrlRaporBilgi" runat="server" /></div></div>
        <div id="divRaporIzleme" runat="server" visible="false">
            <div id="ToListDiv" runat="server"><table id="tblRapor" class="table"></table></div>
        </div>
    </form>
</body>
</html>
