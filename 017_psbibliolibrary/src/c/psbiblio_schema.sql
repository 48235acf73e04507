-- ps-biblio database schema (SQL Server): the tables, columns, views and triggers that netOPAC reads and writes, and the rows a new
-- database starts with. Read by createDatabase and checkForDatabaseUpdates (c/Start.cs). Layout the code relies on: one
-- statement per block, ending with ";" at the end of a line; in CREATE TABLE one column per line; a missing column is added
-- with its line; INSERT and SET IDENTITY_INSERT of a table run only when that table is created.

CREATE TABLE medien (
  MNUMMER varchar(20) NOT NULL,
  SIG varchar(40),
  AUTOR varchar(120),
  TITEL varchar(250),
  UTITEL varchar(250),
  BAND varchar(120),
  VERLAG varchar(120),
  EJAHR varchar(10),
  SZAHL int,
  ISBN varchar(20),
  ISBN13 varchar(20),
  ZWST int,
  STANDORT varchar(60),
  ZUDATUM date,
  PREIS decimal(10,2),
  LDATUM date,
  GRUPPE1 int,
  GRUPPE2 varchar(20),
  LALTER int,
  SPRACHE int,
  ZUSTAND int,
  ZULETZT varchar(20),
  MCODE int,
  KCODE int,
  LSTAT int DEFAULT 0,
  LFREQ int DEFAULT 0,
  LFREQ2 int DEFAULT 0,
  SWORT bit DEFAULT 0,
  ETATNR int,
  AUFLAGE varchar(30),
  EXEMPLAR int,
  BEMERKUNG varchar(250) DEFAULT '',
  BANDNR varchar(20),
  FSK int,
  PRAESENZ bit DEFAULT 0,
  NONETOPAC bit DEFAULT 0,
  NOWEBOPAC bit DEFAULT 0,
  GEAE_AM datetime,
  GEAE_DURCH varchar(30),
  LIEFERANT int,
  A_GRUND int,
  A_NUTZUNG int,
  ANTOLIN_ID int,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE mediendbt (
  MNUMMER varchar(20) NOT NULL,
  KURZBESCHR text,
  INHALT text,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE swort (
  INVNUM varchar(20) NOT NULL,
  WORT varchar(80) NOT NULL,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE wortstop (
  STOPWORT varchar(60) NOT NULL,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE synonyme (
  SYNONYME varchar(250) NOT NULL,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE mcode (
  MCODE int NOT NULL,
  ART char(2) NOT NULL,
  MTEXT varchar(60),
  FRIST int DEFAULT 0,
  VERLFRIST int DEFAULT 0,
  MAXVERL int DEFAULT 0,
  TARIF decimal(10,2) DEFAULT 0,
  RDATUM date,
  VERLDATUM date,
  MAHNGEBWOCHE decimal(10,2) DEFAULT 0,
  MAHNGEBTAG decimal(10,2) DEFAULT 0,
  MAXANZAHL int DEFAULT 0,
  NOCHMAL bit DEFAULT 1,
  VORMERKGEB decimal(10,2) DEFAULT 0,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE sachgru (
  GRUPPE varchar(20) NOT NULL,
  GRUPPETEXT varchar(80),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE statgru (
  GRUPPE int NOT NULL,
  GRUPPETEXT varchar(80),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE lesealter (
  LALTER int NOT NULL,
  BESCHREIB varchar(60),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE zweigstellen (
  ID int NOT NULL,
  ZWSTNAME varchar(80),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE sprachen (
  ID int NOT NULL,
  SPRACHE varchar(60),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE zustand (
  ID int NOT NULL,
  ZUSTAND varchar(60),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE liefer (
  LIEFNUM int NOT NULL,
  LIEFNAME varchar(120),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

-- Publishers by ISBN prefix: the media card's publisher server (dbVerlag:getVerlagByISBN, "<ORT>: <VERLAG>")
CREATE TABLE verlag (
  ISBN varchar(20),
  VERLAG varchar(120),
  ORT varchar(60),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE etat (
  ETATNR int NOT NULL,
  KSTELLE varchar(60),
  ABT varchar(60),
  JAHR int,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE benutzer (
  BNUMMER varchar(20) NOT NULL,
  NACHNAME varchar(80) DEFAULT '',
  VORNAME varchar(80) DEFAULT '',
  KLASSE varchar(20) DEFAULT '',
  -- loan desk, reader records: the reader's columns the loan desk and dbBenutzer use
  DTITEL varchar(30) DEFAULT '',
  STRASSE varchar(80) DEFAULT '',
  PLZ varchar(10) DEFAULT '',
  ORT varchar(60) DEFAULT '',
  GEBDAT date,
  GENUS char(1) DEFAULT '',
  BEMERKUNG varchar(250) DEFAULT '',
  KONTO decimal(10,2) DEFAULT 0,
  SPERRUNG int DEFAULT 0,
  SPRDATUM date,
  HISTORY bit DEFAULT 0,
  NOLEIHGEB bit DEFAULT 0,
  NOMAHNGEB bit DEFAULT 0,
  NOMAHNUNG bit DEFAULT 0,
  NOJGEB bit DEFAULT 0,
  JGBEZAHLT bit DEFAULT 0,
  ERMAESSIGT bit DEFAULT 0,
  AUS_FREQ int DEFAULT 0,
  AUS_FREQ2 int DEFAULT 0,
  LDATUM date,
  ANMDATUM date,
  GEAE_AM datetime,
  GEAE_DURCH varchar(30),
  -- reader card: the columns its pages show (Basisangaben, Benachrichtigung, Interne Bemerkungen) and its save writes
  TELEFON varchar(40) DEFAULT '',
  EMAIL varchar(80) DEFAULT '',
  USEEMAIL bit DEFAULT 0,
  BEMINTERN text,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE ausleih (
  MNUM varchar(20) NOT NULL,
  BNUM varchar(20) NOT NULL,
  ADATUM date,
  RDATUM date,
  ASTATUS int DEFAULT 1,
  ISTDAUER bit DEFAULT 0,
  MAHNSTUFE int DEFAULT 0,
  MAHNDAT1 date,
  MAHNDAT2 date,
  MAHNDAT3 date,
  GEPL_MAHNDAT1 date,
  GEPL_MAHNDAT2 date,
  GEPL_MAHNDAT3 date,
  GEPL_SPERRDAT date,
  -- loan desk: media code of the loan, number of renewals
  MEDCODE int,
  ANZ_VERL int DEFAULT 0,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE lizenz (
  LIZENZNEHMER varchar(120),
  LIZENZART varchar(2),
  FREISCHALTCODE varchar(60),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

-- The search's source (netOPAC's result list): every medium with the texts of its codes, its keywords (SWOERTER)
-- and the return date of a current loan, shaped after dbMedien.getRecordSetWithAllInformation.
CREATE OR ALTER VIEW medien_meta AS
SELECT m.MNUMMER, m.SIG, m.AUTOR, m.TITEL, m.UTITEL, m.BAND, m.VERLAG, m.EJAHR, m.SZAHL, m.ISBN, m.ISBN13,
  m.ZWST, m.STANDORT, m.ZUDATUM, m.PREIS, m.LDATUM, m.GRUPPE1, m.GRUPPE2, m.LALTER, m.SPRACHE, m.ZUSTAND,
  m.ZULETZT, m.MCODE, m.KCODE, m.LSTAT, m.LFREQ, m.SWORT, m.ETATNR, m.LFREQ2, m.AUFLAGE, m.EXEMPLAR,
  m.BEMERKUNG, m.BANDNR, m.FSK, m.PRAESENZ, m.NONETOPAC, m.NOWEBOPAC, m.LIEFERANT,
  z.ZWSTNAME, sag.GRUPPETEXT AS SACHGRUPPE, stg.GRUPPETEXT AS STATGRUPPE, l.BESCHREIB AS LESEALTER,
  mc.MTEXT AS MEDIENART, kc.MTEXT AS KNTRLCODE, zst.ZUSTAND AS ZSTBESCHR, spr.SPRACHE AS SPRBESCHR,
  mdbt.KURZBESCHR, mdbt.INHALT,
  STUFF((SELECT DISTINCT ', ' + s.WORT FROM swort s WHERE s.INVNUM = m.MNUMMER FOR XML PATH(''), TYPE).value('.', 'NVARCHAR(MAX)'), 1, 2, '') AS SWOERTER,
  (SELECT MIN(a.RDATUM) FROM ausleih a WHERE a.MNUM = m.MNUMMER AND a.ASTATUS IN (1, 3)) AS RDATUM,
  m.RECID
FROM medien m
  LEFT JOIN zweigstellen z ON m.ZWST = z.ID
  LEFT JOIN sachgru sag ON m.GRUPPE1 = sag.GRUPPE
  LEFT JOIN statgru stg ON m.GRUPPE2 = stg.GRUPPE
  LEFT JOIN lesealter l ON m.LALTER = l.LALTER
  LEFT JOIN mcode mc ON m.MCODE = mc.MCODE AND mc.ART = 'MC'
  LEFT JOIN mcode kc ON m.KCODE = kc.MCODE AND kc.ART = 'KC'
  LEFT JOIN zustand zst ON m.ZUSTAND = zst.ID
  LEFT JOIN sprachen spr ON m.SPRACHE = spr.ID
  LEFT JOIN mediendbt mdbt ON m.MNUMMER = mdbt.MNUMMER;

-- ---------------------------------------------------------------- Druck (J7 Detailansicht, J8, L36 Leihlisten)
-- Leihlisten (llLeihliste.DruckeLeihliste) und Umlauflisten (DruckeUmlaufliste). MAHNHAERTE wie in
-- dbMedien.getRecordSetWithAllInformation: 4 Sperre, 3..1 fällige Mahnstufe, 0 nicht fällig.

CREATE TABLE abonnement (
  ABOID int NOT NULL,
  ABONAME varchar(120),
  VERLAG varchar(120),
  BEMERKUNG varchar(250),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE zeitschriftenumlauf (
  ABOID int NOT NULL,
  BNUMMER varchar(20) NOT NULL,
  ORDERID int DEFAULT 0
);

-- Medien mit ihren Zeilen in ausleih, je Zeile eine: Ausleihen (ASTATUS 1/3) und Vormerkungen (2/4, die Vormerkquittung: Leihliste 6)
CREATE OR ALTER VIEW medien_meta_ausleih AS
SELECT mm.*, a.BNUM, a.ADATUM, a.ASTATUS, a.ISTDAUER, a.MAHNSTUFE, a.MAHNDAT1, a.MAHNDAT2, a.MAHNDAT3,
  a.GEPL_MAHNDAT1, a.GEPL_MAHNDAT2, a.GEPL_MAHNDAT3, a.GEPL_SPERRDAT,
  CASE WHEN a.GEPL_SPERRDAT <= GETDATE() AND a.MAHNDAT3 IS NOT NULL THEN 4
    WHEN a.GEPL_MAHNDAT3 <= GETDATE() AND a.MAHNDAT3 IS NULL THEN 3
    WHEN a.GEPL_MAHNDAT2 <= GETDATE() AND a.MAHNDAT2 IS NULL THEN 2
    WHEN a.GEPL_MAHNDAT1 <= GETDATE() AND a.MAHNDAT1 IS NULL THEN 1 ELSE 0 END AS MAHNHAERTE_MEDIUM
FROM medien_meta mm
  JOIN ausleih a ON a.MNUM = mm.MNUMMER;

-- dasselbe mit den Grunddaten des Lesers
CREATE OR ALTER VIEW medien_meta_ausleih_benutzer_basics AS
SELECT mma.*, b.BNUMMER, b.NACHNAME, b.VORNAME, b.KLASSE
FROM medien_meta_ausleih mma
  JOIN benutzer b ON b.BNUMMER = mma.BNUM;

-- Leser mit ihrer höchsten fälligen Mahnstufe (ohne Dauerausleihen); nur Leser mit Zeilen in medien_meta_ausleih,
-- denn die Leihlisten 3 und 8 drucken je Leser dessen Zeilen und brechen beim ersten Leser ohne solche ab
CREATE OR ALTER VIEW benutzer_mahnstufen AS
SELECT b.*,
  COALESCE((SELECT MAX(mma.MAHNHAERTE_MEDIUM) FROM medien_meta_ausleih mma WHERE mma.BNUM = b.BNUMMER AND mma.ISTDAUER = 0), 0) AS MAHNHAERTE_BENUTZER,
  (SELECT COUNT(*) FROM ausleih a WHERE a.BNUM = b.BNUMMER AND a.ASTATUS IN (1, 3)) AS ANZAHL_AUSGELIEHEN
FROM benutzer b
WHERE EXISTS (SELECT 1 FROM medien_meta_ausleih mma WHERE mma.BNUM = b.BNUMMER);

-- ---- e-mail explorer (009_App): the mail queue of dbEmails. MODUS 0 outbox, 1 sent, 2 deleted, 3 drafts;
-- FORMAT "0" text / "1" HTML; ZIPPED "1" = attachments packed; EINFUEGEN = attachment files, comma separated.
-- The key comes first here, in gebuehren and in nulltag: psAdoServer.Append takes the type of the table's first column for its key.
CREATE TABLE emails (
  RECID int IDENTITY(1,1) PRIMARY KEY,
  AN varchar(1000),
  CC varchar(1000),
  BCC varchar(1000),
  BETREFF varchar(250),
  BODY varchar(max),
  EINFUEGEN varchar(2000),
  FORMAT varchar(1) DEFAULT '0',
  ZIPPED varchar(1) DEFAULT '0',
  USERNAME varchar(60),
  MODUS varchar(1) DEFAULT '0',
  CREATED_AM date,
  CREATED_UM varchar(8),
  CHANGED_AM date,
  CHANGED_UM varchar(8),
  SEND_AM date,
  SEND_UM varchar(8)
);

-- ---------------------------------------------------------------- loan desk, reader accounts, history
-- Fees and payments of a reader (VORGANG 1 loan fee, 3 reservation fee, 4 renewal, 5 deposit, 6 charge, 7 overdue fee,
-- 11 annual fee; GEBUEHR is negative for a charge), the loan history, the day counters and the age ratings (FSK).
CREATE TABLE gebuehren (
  RECID int IDENTITY(1,1) PRIMARY KEY,
  BNUMMER varchar(20) NOT NULL,
  DATUM datetime,
  VORGANG int,
  GEBUEHR decimal(10,2) DEFAULT 0,
  MNUMMER varchar(20),
  KONTONEU decimal(10,2) DEFAULT 0,
  KOMMENTAR varchar(250)
);

CREATE TABLE history (
  BNUMMER varchar(20) NOT NULL,
  MNUMMER varchar(20) NOT NULL,
  ADATUM date,
  RDATUM datetime,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

-- L33 (reader card): a reader's new number follows into his loans, fees and history (the card's Speichern renames the row of
-- benutzer alone; dbBenutzer:setNeueBNummer: "das regeln jetzt die Trigger"). Run by every schema update (CREATE OR ALTER).
CREATE OR ALTER TRIGGER benutzer_bnummer ON benutzer AFTER UPDATE AS
UPDATE x SET BNUM = i.BNUMMER FROM ausleih x JOIN deleted d ON x.BNUM = d.BNUMMER JOIN inserted i ON i.RECID = d.RECID
UPDATE x SET BNUMMER = i.BNUMMER FROM gebuehren x JOIN deleted d ON x.BNUMMER = d.BNUMMER JOIN inserted i ON i.RECID = d.RECID
UPDATE x SET BNUMMER = i.BNUMMER FROM history x JOIN deleted d ON x.BNUMMER = d.BNUMMER JOIN inserted i ON i.RECID = d.RECID;

CREATE TABLE statist (
  ATAG date NOT NULL,
  MAUS int DEFAULT 0,
  BAUS int DEFAULT 0,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE fsk (
  ID int NOT NULL,
  MINALTER int DEFAULT 0,
  BESCHREIB varchar(60),
  RECID int IDENTITY(1,1) PRIMARY KEY
);

-- ---- Z39.50 sources: Z3950Pool.loadZ3950Server, dbZ3950.getUsedServerArray, dlgErweitert, dtaZ3950_Edit_vo ----
CREATE TABLE z3950 (
  PROVIDER varchar(80),
  ADDRESS varchar(250),
  ISBNPREFIX varchar(10),
  HYPHER bit DEFAULT 0,
  USERNAME varchar(60),
  PASSWORT varchar(60),
  [ORDER] int DEFAULT 0,
  AKTIV bit DEFAULT 1,
  PRIORITAET int,
  ISGOOGLE bit,
  ISAMAZON bit,
  VERWENDEN bit,
  RECID int IDENTITY(1,1) PRIMARY KEY
);

-- The Z39.50 sources of a new database: the rows that dlgErweitert:pshWerkseinstellung resets to these values.
SET IDENTITY_INSERT z3950 ON;
INSERT INTO z3950 (RECID, PROVIDER, ADDRESS, [ORDER], AKTIV, ISBNPREFIX, HYPHER, USERNAME, PASSWORT) VALUES
  (3, 'Spanische Nationalbibliothek', 'z3950.bne.es:210/34BNE_INST', 2, 1, '84', 0, NULL, NULL),
  (4, 'Hessischer Bibliotheksverbund', 'tok.hebis.de:22000/hebis', 8, 0, '3', 0, NULL, NULL),
  (5, 'Library of Congress', 'z3950.loc.gov:7090/voyager', 5, 1, '0', 0, NULL, NULL),
  (6, 'University of Californiaget', 'z3950.library.ucla.edu:1921/01UCS_LAL', 5, 1, '0', 0, NULL, NULL),
  (7, 'Schweizer Bibverbund', 'slsp-network.alma.exlibrisgroup.com:1921/41SLSP_NETWORK', 8, 0, '3', 0, NULL, NULL),
  (8, 'Gemeinsamer Bibliotheksverbund', 'z3950.k10plus.de/opac-de-627', 1, 1, '0', 0, NULL, NULL),
  (9, 'Italienische Nationalbibliothek', 'opac.sbn.it:2100/nopac', 4, 1, '88', 0, NULL, NULL),
  (1009, 'Französische Nationalbibliothek', 'z3950.bnf.fr:9909/DB-BNF', 3, 1, '3', 0, 'Z3950', 'YOUR_BNF_PASSWORD');
SET IDENTITY_INSERT z3950 OFF;

-- The templates of the internal remarks (TABINTERNEBEMERKUNGEN_VO:refreshdropdown, also on the reader's tab); <BENUTZER> stands for the last reader.
CREATE TABLE vorlagen_bemerkungen_medien (
  ID int IDENTITY(1,1) PRIMARY KEY,
  BESCHREIB varchar(250)
);

-- ---- calendar: CalendarControl greys the days of nulltag; dbNulltag.neuerSchliesstag/aendernSchliesstag ----
CREATE TABLE nulltag (
  RECID int IDENTITY(1,1) PRIMARY KEY,
  DATUM date,
  ANLASS varchar(60)
);

-- ---- hyperlinks of a medium: dlgNewHyperlink_vo.pshOK, TABLINKS_VO.pshBearbeiteLink/pshDeleteHyperlink, dtaMedien.RefreshHyperLinkListView ----
CREATE TABLE hyperlinks (
  MNUMMER varchar(20),
  HYPERLINK varchar(250),
  BESCHREIB varchar(250),
  RECID int IDENTITY(1,1) PRIMARY KEY
);
