-- Test data: the company database the report methods read (its view carries a search column, a hidden cari column and the button link value; an order-lines view for the sub-report).
IF db_id(N'DsSirket') IS NULL CREATE DATABASE [DsSirket]
GO
CREATE TABLE dbo.Siparis (Id int IDENTITY(1,1) PRIMARY KEY, CariKod nvarchar(20), Urun nvarchar(50), Tutar decimal(18,2), Durum nvarchar(20))
GO
INSERT INTO dbo.Siparis (CariKod, Urun, Tutar, Durum) VALUES (N'C001', N'Kalem', 10.50, N'Yeni'), (N'C001', N'Defter', 42.00, N'Yeni'), (N'C002', N'Silgi', 3.25, N'Yeni'), (N'C002', N'Kitap', 99.90, N'Yeni')
GO
CREATE VIEW dbo.vSiparis AS SELECT Id AS SiparisNo, CariKod AS _CariKod, Urun AS [Urun:arama=evet], Tutar, Durum, Id AS BAGLANTIDEGERI FROM dbo.Siparis
GO
CREATE TABLE dbo.SiparisSatir (Id int IDENTITY(1,1) PRIMARY KEY, SiparisId int, Urun nvarchar(50))
GO
INSERT INTO dbo.SiparisSatir (SiparisId, Urun) VALUES (1, N'Kalem ucu'), (2, N'Kareli defter'), (2, N'Çizgili defter'), (3, N'Silgi'), (3, N'Kalem & Silgi'), (4, N'Kitap ayracı')
GO
CREATE VIEW dbo.vSiparisSatir AS SELECT Id, SiparisId, Urun FROM dbo.SiparisSatir
