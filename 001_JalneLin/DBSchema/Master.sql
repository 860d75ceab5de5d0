-- Tables of the MASTER database (DbSetting.json entry whose DBFor is "Master").
-- Generated once from the Entity Framework models of the contexts opened on Shared.GetCnStrFor("MASTER"):
-- 006 MainContext and 014 MasterContext, DueDateReminderContext, IMSContext and NoticeManagementContext
-- ([Table] names or EF's default names, in lower case as the server keeps them; columns, keys and types of the models).
-- JalneLin DBUpdate runs it on the MASTER database; every statement creates a table only when it is missing.
-- The *DBChanges classes of 006 add their own changes on top.

CREATE TABLE IF NOT EXISTS `addlplaceofbuss` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `BuildingNo` longtext NULL,
  `FloorNo` longtext NULL,
  `NameOfPremises` longtext NULL,
  `RoadStreet` longtext NULL,
  `LocalityVillage` longtext NULL,
  `State` longtext NULL,
  `District` longtext NULL,
  `PinCode` longtext NULL,
  `OfficeEmail` longtext NULL,
  `MobileNumber` longtext NULL,
  `OfficeTelephone` longtext NULL,
  `OfficeFaxNumber` longtext NULL,
  `NatureOfPossOfPremises` longtext NULL,
  `NatureOfBusinessActivity` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `apisettings` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ASPName` longtext NULL,
  `AspAccountPassword` longtext NULL,
  `AspDscPassword` longtext NULL,
  `AspDscPfx` longtext NULL,
  `AspEK` longtext NULL,
  `AspPassword` longtext NULL,
  `AspSessionExp` datetime NULL,
  `AspSessionID` longtext NULL,
  `AspSessionValidityMins` int NOT NULL,
  `AspUserId` longtext NULL,
  `AspWebsite` longtext NULL,
  `AuthVer` longtext NULL,
  `IsActive` tinyint(1) NOT NULL,
  `IsDefault` tinyint(1) NOT NULL,
  `LedgerVer` longtext NULL,
  `ReturnVer` longtext NULL,
  `UrlAspUtil` longtext NULL,
  `UrlAuth` longtext NULL,
  `UrlLedger` longtext NULL,
  `UrlReturn` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `apitransactions` (
  `TxnID` varchar(128) NOT NULL,
  `TPClientId` int NOT NULL,
  `TPClientName` longtext NULL,
  `TPSessionId` int NOT NULL,
  `IsSuccess` tinyint(1) NOT NULL,
  `FilingPeriod` longtext NULL,
  `FormNo` longtext NULL,
  `ApiAction` longtext NULL,
  `ApiTitle` longtext NULL,
  `OutcomeMsg` longtext NULL,
  `Info1` longtext NULL,
  `ErrCode` longtext NULL,
  `Info2` longtext NULL,
  `TxnDateTime` datetime NOT NULL,
  `ASPName` longtext NULL,
  `AppUserName` longtext NULL,
  PRIMARY KEY (`TxnID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `auditormaster` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `AuditorName` longtext NULL,
  `MembershipNo` longtext NULL,
  `AuditorPAN` longtext NULL,
  `AuditorBuildingNo` longtext NULL,
  `AuditorFlatNo` longtext NULL,
  `AuditorBuildingName` longtext NULL,
  `AuditorRoadStreet` longtext NULL,
  `AuditorCity` longtext NULL,
  `AuditorDistrict` longtext NULL,
  `AuditorState` longtext NULL,
  `AuditorPincode` longtext NULL,
  `FRN` longtext NULL,
  `LoginPasssword` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `authorizedpersons` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `FirstName` longtext NULL,
  `MiddleName` longtext NULL,
  `LastName` longtext NULL,
  `FatherFirstName` longtext NULL,
  `FatherMiddleName` longtext NULL,
  `FatherLastName` longtext NULL,
  `DOB` longtext NULL,
  `MobileNo` longtext NULL,
  `Email` longtext NULL,
  `STD` longtext NULL,
  `Phone` longtext NULL,
  `Designation` longtext NULL,
  `DIN` longtext NULL,
  `PAN` longtext NULL,
  `Gender` longtext NULL,
  `PassportNo` longtext NULL,
  `AadhaarNo` longtext NULL,
  `BuildingNo` longtext NULL,
  `NameOfPremise` longtext NULL,
  `FloorNo` longtext NULL,
  `RoadStreet` longtext NULL,
  `Locality` longtext NULL,
  `State` longtext NULL,
  `District` longtext NULL,
  `PIN` longtext NULL,
  `SetAsDefault` tinyint(1) NOT NULL,
  `SignType` longtext NULL,
  `PromoterPartnerFlag` tinyint(1) NOT NULL,
  `AuthSignatoryFlag` tinyint(1) NOT NULL,
  `ResidanceIndFlag` tinyint(1) NOT NULL,
  `ProofDocumentFile` longtext NULL,
  `ProofDocumentType` longtext NULL,
  `PhotoFile` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `bankdetails` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `BankName` longtext NULL,
  `BranchAddress` longtext NULL,
  `BSRCode` longtext NULL,
  `AccountType` longtext NULL,
  `ECS` longtext NULL,
  `MICRCode` longtext NULL,
  `AccountNumber` longtext NULL,
  `IFSCCode` longtext NULL,
  `UseForRefund` tinyint(1) NULL,
  `SuppDocType` longtext NULL,
  `SuppDocFile` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `customermasterdet` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `GSTIN` longtext NULL,
  `Name` longtext NULL,
  `ContactPerson` longtext NULL,
  `TradeName` longtext NULL,
  `PhoneNo` longtext NULL,
  `MobileNo` longtext NULL,
  `Email` longtext NULL,
  `Address` longtext NULL,
  `State` longtext NULL,
  `POS` longtext NULL,
  `Category` longtext NULL,
  `Status` longtext NULL,
  `GSTINVerificationStatus` tinyint unsigned NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `databaseversion` (
  `DBVersion` varchar(128) NOT NULL,
  `UpdateInProgress` char(1) NULL,
  `LogDateTime` datetime NULL,
  PRIMARY KEY (`DBVersion`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `documentuploadmaster` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `DocumentType` longtext NULL,
  `DocumentName` longtext NULL,
  `DocumentID` longtext NULL,
  `DocStatus` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  `UploadedDocument` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `duedatereminderdetails` (
  `ReminderId` int NOT NULL AUTO_INCREMENT,
  `NotificationId` int NOT NULL,
  `ClientId` int NOT NULL,
  `IsEnable` tinyint(1) NOT NULL,
  `Title` longtext NULL,
  `Category` longtext NULL,
  `Description` longtext NULL,
  `AYFY` longtext NULL,
  `ReturnFrequency` longtext NULL,
  `ReturnPeriod` longtext NULL,
  `DueMonth` longtext NULL,
  `DueDate` int NOT NULL,
  `Message` longtext NULL,
  `ReminderStartBeforeNoOfDays` int NOT NULL,
  `ReminderDate` datetime NULL,
  PRIMARY KEY (`ReminderId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `duedatereminderlog` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ReminderId` int NOT NULL,
  `Category` longtext NULL,
  `LogDate` datetime NULL,
  `ClientId` int NOT NULL,
  `Message` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `duedateremindermain` (
  `NotificationId` int NOT NULL AUTO_INCREMENT,
  `Category` longtext NULL,
  `CheckAlertOnSoftwareOpen` tinyint(1) NOT NULL,
  `ShowNotificationInMsgBox` tinyint(1) NOT NULL,
  PRIMARY KEY (`NotificationId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `formdrc01b` (
  `Drc01BId` int NOT NULL AUTO_INCREMENT,
  `ClientId` int NOT NULL,
  `GSTIN` longtext NULL,
  `FormType` longtext NULL,
  PRIMARY KEY (`Drc01BId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `formdrc01barndetails` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `Drc01BRefId` int NOT NULL,
  `ARN` longtext NULL,
  `FilingPeriod` longtext NULL,
  `TaxpayerAction` longtext NULL,
  `TaxHead` longtext NULL,
  `Igst` double NULL,
  `Cgst` double NULL,
  `Sgst` double NULL,
  `Cess` double NULL,
  `Total` double NULL,
  PRIMARY KEY (`Id`),
  KEY (`Drc01BRefId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `formdrc01bmismatchdetails` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `Drc01BRefId` int NOT NULL,
  `FilingPeriod` longtext NULL,
  `FormType` longtext NULL,
  `Igst` double NULL,
  `Cgst` double NULL,
  `Sgst` double NULL,
  `Cess` double NULL,
  `Total` double NULL,
  PRIMARY KEY (`Id`),
  KEY (`Drc01BRefId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `formdrc01breferenceidlist` (
  `Drc01BRefId` int NOT NULL AUTO_INCREMENT,
  `Drc01BId` int NOT NULL,
  `FormType` longtext NULL,
  `FY` longtext NULL,
  `FilingPeriod` longtext NULL,
  `ProfileType` longtext NULL,
  `ReferenceID` longtext NULL,
  `Status` longtext NULL,
  `IntimationDate` longtext NULL,
  `FilingDate` longtext NULL,
  `AckNo` longtext NULL,
  `Remark` longtext NULL,
  `IsReasonExLia01Selected` tinyint(1) NULL,
  `ExLia01Explaination` longtext NULL,
  `IsReasonIncR102Selected` tinyint(1) NULL,
  `IncR102Explaination` longtext NULL,
  `IsReasonTxMis03Selected` tinyint(1) NULL,
  `TxMis03Explaination` longtext NULL,
  `IsReasonMisAd04Selected` tinyint(1) NULL,
  `MisAd04Explaination` longtext NULL,
  `IsReasonOther05Selected` tinyint(1) NULL,
  `Other05Explaination` longtext NULL,
  PRIMARY KEY (`Drc01BRefId`),
  KEY (`Drc01BId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `goodschapterlists` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `Chapter` longtext NULL,
  `Product` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `gstinabpinfocache` (
  `AddressId` int NOT NULL AUTO_INCREMENT,
  `InfoId` int NOT NULL,
  `BusinessName` longtext NULL,
  `Street` longtext NULL,
  `Locality` longtext NULL,
  `BlockNo` longtext NULL,
  `District` longtext NULL,
  `StateCode` longtext NULL,
  `City` longtext NULL,
  `FlatNo` longtext NULL,
  `PinCode` longtext NULL,
  `NatureofTrade` longtext NULL,
  PRIMARY KEY (`AddressId`),
  KEY (`InfoId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `gstininfocache` (
  `InfoId` int NOT NULL AUTO_INCREMENT,
  `GSTIN` longtext NULL,
  `BusinessLegalName` longtext NULL,
  `StateJurisdictionCode` longtext NULL,
  `StateJurisdiction` longtext NULL,
  `CentreJurisdiction` longtext NULL,
  `CentreJurisdictionCode` longtext NULL,
  `RegistrationDate` longtext NULL,
  `BusinessConstitution` longtext NULL,
  `TaxPayerType` longtext NULL,
  `BusinessActivity` longtext NULL,
  `GSTNStatus` longtext NULL,
  `CancellationDate` longtext NULL,
  `LastUpdate` longtext NULL,
  `TradeName` longtext NULL,
  `PermanentBussinessAddress` longtext NULL,
  `NatureofTrade` longtext NULL,
  PRIMARY KEY (`InfoId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `gstinmasterlist` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `GSTIN` longtext NULL,
  `LegalName` longtext NULL,
  `TraderName` longtext NULL,
  `Category` longtext NULL,
  `GSTINType` longtext NULL,
  `IsVerified` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `hsncodedescs` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `HSNCode` longtext NULL,
  `GoodsDesc` longtext NULL,
  `Chapter` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsallotheritcsummary` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `SecName` longtext NULL,
  `Heading` longtext NULL,
  `NoActionCount` int NOT NULL,
  `RejectedCount` int NOT NULL,
  `PendingCount` int NOT NULL,
  `AcceptedCount` int NOT NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsb2bainv` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `STIN` longtext NULL,
  `InvReturnPeriod` longtext NULL,
  `InvoiceSourceType` longtext NULL,
  `InvoiceNum` longtext NULL,
  `OrgInvoiceNum` longtext NULL,
  `InvoiceDate` datetime NULL,
  `OrgInvoiceDate` datetime NULL,
  `InvoiceType` longtext NULL,
  `POS` longtext NULL,
  `InvoiceValue` double NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `CGSTAmt` double NULL,
  `SGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `SupplierFilingStatus` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsItcRedReqBlocked` longtext NULL,
  `IsRemarksBlocked` longtext NULL,
  `ItcRedRequired` longtext NULL,
  `DeclaredIgstAmt` double NULL,
  `DeclaredCgstAmt` double NULL,
  `DeclaredSgstAmt` double NULL,
  `DeclaredCessAmt` double NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsb2bcdnr` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `NoteType` longtext NULL,
  `STIN` longtext NULL,
  `InvReturnPeriod` longtext NULL,
  `InvoiceSourceType` longtext NULL,
  `NoteNum` longtext NULL,
  `NoteDate` datetime NULL,
  `InvoiceType` longtext NULL,
  `POS` longtext NULL,
  `InvoiceValue` double NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `CGSTAmt` double NULL,
  `SGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `SupplierFilingStatus` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsItcRedReqBlocked` longtext NULL,
  `IsRemarksBlocked` longtext NULL,
  `ItcRedRequired` longtext NULL,
  `DeclaredIgstAmt` double NULL,
  `DeclaredCgstAmt` double NULL,
  `DeclaredSgstAmt` double NULL,
  `DeclaredCessAmt` double NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsb2bcdnra` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `NoteType` longtext NULL,
  `STIN` longtext NULL,
  `InvReturnPeriod` longtext NULL,
  `InvoiceSourceType` longtext NULL,
  `NoteNum` longtext NULL,
  `OrgNoteNum` longtext NULL,
  `NoteDate` datetime NULL,
  `OrgNoteDate` datetime NULL,
  `InvoiceType` longtext NULL,
  `POS` longtext NULL,
  `InvoiceValue` double NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `CGSTAmt` double NULL,
  `SGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `SupplierFilingStatus` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsItcRedReqBlocked` longtext NULL,
  `IsRemarksBlocked` longtext NULL,
  `ItcRedRequired` longtext NULL,
  `DeclaredIgstAmt` double NULL,
  `DeclaredCgstAmt` double NULL,
  `DeclaredSgstAmt` double NULL,
  `DeclaredCessAmt` double NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsb2binv` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `STIN` longtext NULL,
  `InvReturnPeriod` longtext NULL,
  `InvoiceSourceType` longtext NULL,
  `InvoiceNum` longtext NULL,
  `InvoiceDate` datetime NULL,
  `InvoiceType` longtext NULL,
  `POS` longtext NULL,
  `InvoiceValue` double NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `CGSTAmt` double NULL,
  `SGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `SupplierFilingStatus` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsRemarksBlocked` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsdownloadtokendetail` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ClientId` int NOT NULL,
  `TokenDate` datetime NULL,
  `GSTIN` longtext NULL,
  `IMSType` longtext NULL,
  `FilingPeriod` longtext NULL,
  `TokenNo` longtext NULL,
  `EstimatedTime` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsecom` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `STIN` longtext NULL,
  `InvReturnPeriod` longtext NULL,
  `InvoiceSourceType` longtext NULL,
  `InvoiceNum` longtext NULL,
  `InvoiceDate` datetime NULL,
  `POS` longtext NULL,
  `InvoiceValue` double NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `CGSTAmt` double NULL,
  `SGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `SupplierFilingStatus` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsRemarksBlocked` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsecoma` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `STIN` longtext NULL,
  `InvReturnPeriod` longtext NULL,
  `InvoiceSourceType` longtext NULL,
  `InvoiceNum` longtext NULL,
  `OrgInvoiceNum` longtext NULL,
  `InvoiceDate` datetime NULL,
  `OrgInvoiceDate` datetime NULL,
  `POS` longtext NULL,
  `InvoiceValue` double NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `CGSTAmt` double NULL,
  `SGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `SupplierFilingStatus` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsItcRedReqBlocked` longtext NULL,
  `IsRemarksBlocked` longtext NULL,
  `ItcRedRequired` longtext NULL,
  `DeclaredIgstAmt` double NULL,
  `DeclaredCgstAmt` double NULL,
  `DeclaredSgstAmt` double NULL,
  `DeclaredCessAmt` double NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsimpgainv` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `RTIN` longtext NULL,
  `ReferenceId` longtext NULL,
  `ReferenceDate` datetime NULL,
  `PortCode` longtext NULL,
  `BoeNo` longtext NULL,
  `BoeDate` datetime NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `SupplierRetPeriod` longtext NULL,
  `AmendType` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsReversal` longtext NULL,
  `IsItcRedReq` longtext NULL,
  `DeclIgst` double NULL,
  `DeclCess` double NULL,
  `IsPendingActionBlocked` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsimpginv` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `RTIN` longtext NULL,
  `ReferenceId` longtext NULL,
  `ReferenceDate` datetime NULL,
  `PortCode` longtext NULL,
  `BoeNo` longtext NULL,
  `BoeDate` datetime NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `SupplierRetPeriod` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsimpgsezainv` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `RTIN` longtext NULL,
  `ReferenceId` longtext NULL,
  `ReferenceDate` datetime NULL,
  `PortCode` longtext NULL,
  `BoeNo` longtext NULL,
  `BoeDate` datetime NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `SupplierRetPeriod` longtext NULL,
  `SezGstnRefId` longtext NULL,
  `LegalName` longtext NULL,
  `AmendType` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `IsReversal` longtext NULL,
  `IsItcRedReq` longtext NULL,
  `DeclIgst` double NULL,
  `DeclCess` double NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsimpgsezinv` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `RTIN` longtext NULL,
  `ReferenceId` longtext NULL,
  `ReferenceDate` datetime NULL,
  `PortCode` longtext NULL,
  `BoeNo` longtext NULL,
  `BoeDate` datetime NULL,
  `ActionFlag` longtext NULL,
  `PrevActionFlag` longtext NULL,
  `TaxableValue` double NULL,
  `IGSTAmt` double NULL,
  `InvCessAmt` double NULL,
  `SupplierRetPeriod` longtext NULL,
  `SezGstnRefId` longtext NULL,
  `LegalName` longtext NULL,
  `ReasonOrRemark` longtext NULL,
  `IsPendingActionBlocked` longtext NULL,
  `CheckSum` longtext NULL,
  `ErrorMessage` longtext NULL,
  `ErrorCode` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsimpgsummary` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `SecName` longtext NULL,
  `Heading` longtext NULL,
  `NoActionCount` int NOT NULL,
  `RejectedCount` int NOT NULL,
  `PendingCount` int NOT NULL,
  `AcceptedCount` int NOT NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsinwardsuppisdsummary` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ImsId` int NOT NULL,
  `SecName` longtext NULL,
  `Heading` longtext NULL,
  `NoActionCount` int NOT NULL,
  `RejectedCount` int NOT NULL,
  `PendingCount` int NOT NULL,
  `AcceptedCount` int NOT NULL,
  PRIMARY KEY (`Id`),
  KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsmain` (
  `ImsId` int NOT NULL AUTO_INCREMENT,
  `ClientId` int NOT NULL,
  `GSTIN` longtext NULL,
  `IMSType` longtext NULL,
  `FilingPeriod` longtext NULL,
  `ImsDownloadDate` datetime NULL,
  `AllOtherItcCount` int NOT NULL,
  `InwardSuppFromIsdCount` int NOT NULL,
  `ImpgCount` int NOT NULL,
  PRIMARY KEY (`ImsId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `imsreturnstatus` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `ClientId` int NOT NULL,
  `GSTIN` longtext NULL,
  `IMSType` longtext NULL,
  `FilingPeriod` longtext NULL,
  `TransDate` datetime NOT NULL,
  `TransID` longtext NULL,
  `RefID` longtext NULL,
  `StatusCode` longtext NULL,
  `TransTypCode` longtext NULL,
  `ProcessedCount` longtext NULL,
  `ErroredCount` longtext NULL,
  `ErrorCode` longtext NULL,
  `ErrorMsg` longtext NULL,
  `CheckedFlag` tinyint unsigned NOT NULL,
  `Remark` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `licensedetails` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPCRN` longtext NULL,
  `Location` longtext NULL,
  `SiteKey` longtext NULL,
  `SurrenderDate` longtext NULL,
  `ActivationCycleNo` longtext NULL,
  `PCName` longtext NULL,
  `UnlimitedClientFlag` longtext NULL,
  `LicenseTaxPayerCount` longtext NULL,
  `ProductName` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `licenseregistrationdetails` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `UserID` longtext NULL,
  `Location` longtext NULL,
  `TPCRN` longtext NULL,
  `Password` longtext NULL,
  `LicenseComputerName` longtext NULL,
  `SiteKeyComputerName` longtext NULL,
  `SiteKey` longtext NULL,
  `LicenseKey` longtext NULL,
  `BlockLicense` tinyint(1) NOT NULL,
  `IsMultiuser` tinyint(1) NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `licenseuserlogin` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `UserName` longtext NULL,
  `ComputerName` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `noticedetail` (
  `NoticeDetailId` int NOT NULL AUTO_INCREMENT,
  `NoticeMasterId` int NOT NULL,
  `ReferenceId` longtext NULL,
  `ARN` longtext NULL,
  `DateOfIssue` longtext NULL,
  `NoticeType` longtext NULL,
  `DueDateOfReply` longtext NULL,
  `PeriodFrom` longtext NULL,
  `PeriodTo` longtext NULL,
  PRIMARY KEY (`NoticeDetailId`),
  KEY (`NoticeMasterId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `noticemaindocdetail` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `NoticeDetailId` int NOT NULL,
  `DocumentName` longtext NULL,
  `ContentTypes` longtext NULL,
  `DocumentType` longtext NULL,
  `DocumentID` longtext NULL,
  `Hashcode` longtext NULL,
  `NoticeB64` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`NoticeDetailId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `noticemaster` (
  `NoticeMasterId` int NOT NULL AUTO_INCREMENT,
  `NoticeMasterMainId` int NOT NULL,
  `ReferenceId` longtext NULL,
  `ARN` longtext NULL,
  `UniqueModuleCode` longtext NULL,
  `AlertType` longtext NULL,
  `DateOfIssue` longtext NULL,
  `DateOfRespond` longtext NULL,
  `Remark` longtext NULL,
  PRIMARY KEY (`NoticeMasterId`),
  KEY (`NoticeMasterMainId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `noticemastermain` (
  `NoticeMasterMainId` int NOT NULL AUTO_INCREMENT,
  `ClientId` int NOT NULL,
  `GSTIN` longtext NULL,
  PRIMARY KEY (`NoticeMasterMainId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `noticesuppdocdetail` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `NoticeDetailId` int NOT NULL,
  `DocumentName` longtext NULL,
  `ContentTypes` longtext NULL,
  `DocumentType` longtext NULL,
  `DocumentID` longtext NULL,
  `Hashcode` longtext NULL,
  `NoticeB64` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`NoticeDetailId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `otherregdetails` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `RegType` longtext NULL,
  `RegNo` longtext NULL,
  `RegDate` datetime NULL,
  PRIMARY KEY (`Id`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `retfilestatus` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `FY` longtext NULL,
  `RetPeriod` longtext NULL,
  `FormNo` longtext NULL,
  `RetDate` datetime NULL,
  `AckNo` longtext NULL,
  `FilingMode` longtext NULL,
  `Status` longtext NULL,
  `AckPdf` longtext NULL,
  PRIMARY KEY (`ID`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `servicegrouplists` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `Group` longtext NULL,
  `ServiceDesc` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `servicesclassification` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `Heading` longtext NULL,
  `SACCode` longtext NULL,
  `ServiceDesc` longtext NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `smssettings` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `SmsHostName` longtext NULL,
  `SmsHostUserID` longtext NULL,
  `RememberUserID` tinyint(1) NOT NULL,
  `SmsHostPassword` longtext NULL,
  `RememberPwd` tinyint(1) NOT NULL,
  `SmsSenderID` longtext NULL,
  `LastSmsText` longtext NULL,
  `AppendTextToSms` tinyint(1) NOT NULL,
  `AppendSmsText` longtext NULL,
  `LoginPanelExpanded` tinyint(1) NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `smstemplateitem` (
  `Name` varchar(128) NOT NULL,
  `SMSText` longtext NULL,
  `TemplateID` longtext NULL,
  PRIMARY KEY (`Name`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `suppliermasterdet` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `GSTIN` longtext NULL,
  `Name` longtext NULL,
  `ContactPerson` longtext NULL,
  `TradeName` longtext NULL,
  `PhoneNo` longtext NULL,
  `MobileNo` longtext NULL,
  `Email` longtext NULL,
  `Address` longtext NULL,
  `State` longtext NULL,
  `POS` longtext NULL,
  `SupplyType` longtext NULL,
  `Status` longtext NULL,
  `GSTINVerificationStatus` tinyint unsigned NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `taxpayerdeletionlog` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `TransDate` datetime NULL,
  `UserName` longtext NULL,
  `ComputerName` longtext NULL,
  `GSTIN` longtext NULL,
  `LegalName` longtext NULL,
  `TradeName` longtext NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `taxpayerinfo` (
  `TPClientId` int NOT NULL AUTO_INCREMENT,
  `TPHostId` int NOT NULL,
  `ClientName` longtext NULL,
  `TradeName` longtext NULL,
  `GSTRegDate` longtext NULL,
  `Flat` longtext NULL,
  `FloorNo` longtext NULL,
  `Premises` longtext NULL,
  `Street` longtext NULL,
  `Locality` longtext NULL,
  `CityDist` longtext NULL,
  `State` longtext NULL,
  `PIN` longtext NULL,
  `ContactPerson` longtext NULL,
  `PhoneNo` longtext NULL,
  `MobileNo` longtext NULL,
  `Group` longtext NULL,
  `SubGroup` longtext NULL,
  `FileNo` longtext NULL,
  `EmailId` longtext NULL,
  `BranchName` longtext NULL,
  `DateOfComm` longtext NULL,
  `PAN` longtext NULL,
  `GSTIN` longtext NULL,
  `OTP` longtext NULL,
  `Constitution` longtext NULL,
  `OptComposition` tinyint(1) NOT NULL,
  `GSTPortalUserName` longtext NULL,
  `GSTPortalPassword` longtext NULL,
  `AppKey` longtext NULL,
  `AuthToken` longtext NULL,
  `TokenExp` datetime NULL,
  `SEK` longtext NULL,
  `Remark` longtext NULL,
  `NatureOfPossessionOfPremises` varchar(5) NULL,
  `NatureOfBusinessActivity` longtext NULL,
  `WardSectorCircle` longtext NULL,
  `LegalNameByPAN` longtext NULL,
  `LegalNameByTax` longtext NULL,
  `BusDetailsProofDocument` longtext NULL,
  `BusDetailsProofDocumentType` longtext NULL,
  `IsGroupAdmin` tinyint(1) NULL,
  `IsAPIEnabledOnGSTPortal` tinyint(1) NULL,
  `IsOTPEmailForwarded` tinyint(1) NULL,
  `Rule86BNotApplicable` tinyint(1) NULL,
  `WebAccessPermission` longtext NULL,
  `ReturnPeriod` longtext NULL,
  `ReturnApplicable` longtext NULL,
  `HaveAddationalPlacesOfBus` tinyint(1) NULL,
  PRIMARY KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `tphsnsac` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientId` int NOT NULL,
  `Type` longtext NULL,
  `Code` longtext NULL,
  `Description` longtext NULL,
  `TransType` longtext NULL,
  PRIMARY KEY (`Id`),
  KEY (`TPClientId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `userformlocking` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `TPClientID` int NOT NULL,
  `FY` longtext NULL,
  `FormName` longtext NULL,
  `UserName` longtext NULL,
  `ComputerName` longtext NULL,
  `ExpiryTime` datetime NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `usergroup` (
  `Id` int NOT NULL AUTO_INCREMENT,
  `UserName` longtext NULL,
  `GroupPermission` tinyint unsigned NOT NULL,
  `GroupName` longtext NULL,
  `IsReadOnly` tinyint unsigned NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `usermanagement` (
  `UID` int NOT NULL AUTO_INCREMENT,
  `UserName` longtext NULL,
  `UserPassword` longtext NULL,
  `UserLevel` longtext NULL,
  `AllowDeletion` tinyint unsigned NOT NULL,
  `DeletionPassword` longtext NULL,
  `GroupPermission` longtext NULL,
  PRIMARY KEY (`UID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Read by EvviToRegistration's (012) own SQL beside the EF models: the column HaveAddationalPlacesOfBus
-- of taxpayerinfo above, and the HSN and SAC lists below.
CREATE TABLE IF NOT EXISTS `hsnmaster` (
  `HSNCode` varchar(10) NOT NULL,
  `Description` longtext NULL,
  PRIMARY KEY (`HSNCode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `sacmaster` (
  `Code` varchar(10) NOT NULL,
  `Description` longtext NULL,
  PRIMARY KEY (`Code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
