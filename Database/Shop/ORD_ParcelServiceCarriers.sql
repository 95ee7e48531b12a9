-- The parcel service BALIKOBOT (off until the merchant sets it up in the Designer's Balikobot settings, 022) with the
-- carriers it hands parcels to; a delivery method whose text identifier is a carrier's code gets that carrier by
-- default.
INSERT INTO ParcelService (strCode, bitActive) VALUES (N'BALIKOBOT', 0)
GO
INSERT INTO ParcelServiceCarrier (intIDParcelService, strCode, strName) SELECT MAX(intIDParcelService), N'cp', N'Česká pošta' FROM ParcelService
GO
INSERT INTO ParcelServiceCarrier (intIDParcelService, strCode, strName) SELECT MAX(intIDParcelService), N'ppl', N'PPL' FROM ParcelService
GO
INSERT INTO ParcelServiceCarrier (intIDParcelService, strCode, strName) SELECT MAX(intIDParcelService), N'dpd', N'DPD' FROM ParcelService
GO
INSERT INTO ParcelServiceCarrier (intIDParcelService, strCode, strName) SELECT MAX(intIDParcelService), N'geis', N'Geis' FROM ParcelService
GO
INSERT INTO ParcelServiceCarrier (intIDParcelService, strCode, strName) SELECT MAX(intIDParcelService), N'gls', N'GLS' FROM ParcelService
GO
INSERT INTO ParcelServiceCarrier (intIDParcelService, strCode, strName) SELECT MAX(intIDParcelService), N'zasilkovna', N'Zásilkovna' FROM ParcelService
GO
