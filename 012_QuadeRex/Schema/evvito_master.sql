-- Tables of the MASTER database that EvviToRegistration edits (Constants.GetMasterCnStr).
-- Run it inside the database named in Settings\DbSetting.json, e.g.
--   mysql -h 127.0.0.1 -u root -p -e "CREATE DATABASE IF NOT EXISTS evvito_master"
--   mysql -h 127.0.0.1 -u root -p evvito_master < Schema/evvito_master.sql

CREATE TABLE IF NOT EXISTS taxpayerinfo (
  TPClientId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TPHostId INT NOT NULL DEFAULT 0,
  ClientName VARCHAR(255),
  BranchName VARCHAR(255),
  PAN VARCHAR(10),
  GSTIN VARCHAR(15),
  Constitution VARCHAR(100),
  LegalNameByPAN VARCHAR(255),
  LegalNameByTax VARCHAR(255),
  GSTPortalUserName VARCHAR(100),
  GSTPortalPassword VARCHAR(100),
  State VARCHAR(100),
  WardSectorCircle VARCHAR(255),
  BusDetailsProofDocument VARCHAR(255),
  BusDetailsProofDocumentType VARCHAR(10),
  Flat VARCHAR(255),
  FloorNo VARCHAR(50),
  Premises VARCHAR(255),
  Street VARCHAR(255),
  Locality VARCHAR(255),
  CityDist VARCHAR(255),
  PIN VARCHAR(10),
  EmailId VARCHAR(255),
  MobileNo VARCHAR(20),
  PhoneNo VARCHAR(30),
  NatureOfPossessionOfPremises VARCHAR(50),
  NatureOfBusinessActivity VARCHAR(255),
  HaveAddationalPlacesOfBus TINYINT(1),
  ContactPerson VARCHAR(255),
  `Group` VARCHAR(100),
  SubGroup VARCHAR(100),
  FileNo VARCHAR(50),
  DateOfComm VARCHAR(10),
  OTP VARCHAR(10),
  OptComposition TINYINT(1) NOT NULL DEFAULT 0,
  AppKey VARCHAR(255),
  AuthToken VARCHAR(255),
  TokenExp DATETIME,
  SEK VARCHAR(255),
  Remark VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS otherregdetails (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TPClientId INT NOT NULL,
  RegType VARCHAR(10),
  RegNo VARCHAR(100),
  RegDate DATE
);

CREATE TABLE IF NOT EXISTS authorizedpersons (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TPClientId INT NOT NULL,
  SetAsDefault TINYINT(1) NOT NULL DEFAULT 0,
  PromoterPartnerFlag TINYINT(1) NOT NULL DEFAULT 0,
  AuthSignatoryFlag TINYINT(1) NOT NULL DEFAULT 0,
  FirstName VARCHAR(100),
  MiddleName VARCHAR(100),
  LastName VARCHAR(100),
  FatherFirstName VARCHAR(100),
  FatherMiddleName VARCHAR(100),
  FatherLastName VARCHAR(100),
  DOB VARCHAR(10),
  MobileNo VARCHAR(20),
  Email VARCHAR(255),
  Gender VARCHAR(10),
  STD VARCHAR(10),
  Phone VARCHAR(30),
  Designation VARCHAR(100),
  PAN VARCHAR(10),
  DIN VARCHAR(20),
  AadhaarNo VARCHAR(15),
  ResidanceIndFlag TINYINT(1) NOT NULL DEFAULT 0,
  PassportNo VARCHAR(50),
  BuildingNo VARCHAR(255),
  FloorNo VARCHAR(50),
  NameOfPremise VARCHAR(255),
  RoadStreet VARCHAR(255),
  Locality VARCHAR(255),
  State VARCHAR(100),
  District VARCHAR(100),
  PIN VARCHAR(10),
  ProofDocumentFile VARCHAR(255),
  PhotoFile VARCHAR(255),
  ProofDocumentType VARCHAR(10)
);

CREATE TABLE IF NOT EXISTS addlplaceofbuss (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TPClientId INT NOT NULL,
  BuildingNo VARCHAR(255),
  FloorNo VARCHAR(50),
  NameOfPremises VARCHAR(255),
  RoadStreet VARCHAR(255),
  LocalityVillage VARCHAR(255),
  State VARCHAR(100),
  District VARCHAR(100),
  PinCode VARCHAR(10),
  OfficeEmail VARCHAR(255),
  MobileNumber VARCHAR(20),
  OfficeTelephone VARCHAR(30),
  NatureOfPossOfPremises VARCHAR(50),
  NatureOfBusinessActivity VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS tphsnsac (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TPClientId INT NOT NULL,
  Type CHAR(1) NOT NULL,
  Code VARCHAR(20),
  Description TEXT
);

CREATE TABLE IF NOT EXISTS bankdetails (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TPClientId INT NOT NULL,
  AccountNumber VARCHAR(50),
  AccountType VARCHAR(50),
  IFSCCode VARCHAR(20),
  BankName VARCHAR(255),
  BranchAddress VARCHAR(255),
  BSRCode VARCHAR(20),
  ECS VARCHAR(10),
  MICRCode VARCHAR(20),
  UseForRefund TINYINT(1) NOT NULL DEFAULT 0,
  SuppDocType VARCHAR(50),
  SuppDocFile VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS hsnmaster (
  HSNCode VARCHAR(10) NOT NULL PRIMARY KEY,
  Description TEXT
);

CREATE TABLE IF NOT EXISTS sacmaster (
  code VARCHAR(10) NOT NULL PRIMARY KEY,
  description TEXT
);
