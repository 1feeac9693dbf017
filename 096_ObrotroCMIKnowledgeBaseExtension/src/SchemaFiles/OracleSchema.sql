/* Company knowledge database (Oracle), applied by CompanyDatabase.ApplySchema when KnowledgeCenter.ReturnVersionInfo is missing. */
/* Statements are separated by --SPLIT lines; lines starting with a slash are left out. Every procedure hands its rows back */
/* through the refCursor that DBCommand adds; article texts are written afterwards by DBConnection.PerformOracleUpdateAfterInsert. */
CREATE TABLE OPTIONS (TYPE NVARCHAR2(255) NOT NULL PRIMARY KEY, VALUE NVARCHAR2(255))
--SPLIT
INSERT INTO OPTIONS (TYPE, VALUE) VALUES ('Version', '1.0')
--SPLIT
INSERT INTO OPTIONS (TYPE, VALUE) VALUES ('LegacyVersion', '1.0')
--SPLIT
INSERT INTO OPTIONS (TYPE, VALUE) VALUES ('ArticleLimit', '262144')
--SPLIT
CREATE TABLE KNOWLEDGEBASE (
    ARTICLEID NUMBER(10) NOT NULL PRIMARY KEY,
    REVISION NUMBER(10) NOT NULL,
    ORDERINDEX NUMBER(10) NOT NULL,
    ALERTTYPEGUID NVARCHAR2(38) NOT NULL,
    DOMAIN NVARCHAR2(255),
    USERNAME NVARCHAR2(20),
    LASTMODIFIED DATE NOT NULL,
    SUBJECT NVARCHAR2(100) NOT NULL,
    ARTICLE NCLOB,
    ACTIVE NUMBER(1) NOT NULL)
--SPLIT
CREATE SEQUENCE KNOWLEDGEBASE_IDS START WITH 1 INCREMENT BY 1
--SPLIT
CREATE OR REPLACE PACKAGE KnowledgeCenter AS
    PROCEDURE ReturnVersionInfo(refCursor OUT SYS_REFCURSOR);
    PROCEDURE ReturnArticleLimit(refCursor OUT SYS_REFCURSOR);
    PROCEDURE ListArticles(refCursor OUT SYS_REFCURSOR, sAlertTypeGuid IN NVARCHAR2);
    PROCEDURE InsertCompanyKnowledgeRecord(refCursor OUT SYS_REFCURSOR, sAlertTypeGuid IN NVARCHAR2, sDomain IN NVARCHAR2,
        sUserName IN NVARCHAR2, sSubject IN NVARCHAR2, dLastModified IN DATE);
    PROCEDURE EditArticle(refCursor OUT SYS_REFCURSOR, iArticleID IN NUMBER, iRevisionEdited IN NUMBER, sDomain IN NVARCHAR2,
        sUserName IN NVARCHAR2, sSubject IN NVARCHAR2, dLastModified IN DATE);
    PROCEDURE DeleteArticle(refCursor OUT SYS_REFCURSOR, iArticleID IN NUMBER, iRevision IN NUMBER, sDomain IN NVARCHAR2,
        sUserName IN NVARCHAR2, dLastModified IN DATE);
    PROCEDURE RefreshNeeded(refCursor OUT SYS_REFCURSOR, sArticleIDList IN NVARCHAR2, sRevisionList IN NVARCHAR2);
    PROCEDURE SwapOrder(refCursor OUT SYS_REFCURSOR, sArticleIDList IN NVARCHAR2, sRevisionList IN NVARCHAR2,
        iArticle1 IN NUMBER, iArticle2 IN NUMBER);
END KnowledgeCenter;
--SPLIT
CREATE OR REPLACE PACKAGE BODY KnowledgeCenter AS
    /* The number of listed articles (ids with the revisions the caller shows) that no longer match, plus one when */
    /* their alert type holds active articles the list does not name. */
    FUNCTION CountChanged(sArticleIDList IN NVARCHAR2, sRevisionList IN NVARCHAR2) RETURN NUMBER IS
        ids NVARCHAR2(4000) := sArticleIDList || ',';
        revs NVARCHAR2(4000) := sRevisionList || ',';
        id NUMBER; rev NUMBER; listed NUMBER := 0; changed NUMBER := 0; matching NUMBER; active NUMBER;
        guid NVARCHAR2(38) := NULL;
    BEGIN
        WHILE LENGTH(ids) > 1 LOOP
            id := TO_NUMBER(SUBSTR(ids, 1, INSTR(ids, ',') - 1));
            rev := TO_NUMBER(SUBSTR(revs, 1, INSTR(revs, ',') - 1));
            ids := SUBSTR(ids, INSTR(ids, ',') + 1);
            revs := SUBSTR(revs, INSTR(revs, ',') + 1);
            listed := listed + 1;
            SELECT COUNT(*) INTO matching FROM KNOWLEDGEBASE WHERE ARTICLEID = id AND REVISION = rev AND ACTIVE = 1;
            IF matching = 0 THEN changed := changed + 1; END IF;
            FOR r IN (SELECT ALERTTYPEGUID FROM KNOWLEDGEBASE WHERE ARTICLEID = id) LOOP guid := r.ALERTTYPEGUID; END LOOP;
        END LOOP;
        IF guid IS NOT NULL THEN
            SELECT COUNT(*) INTO active FROM KNOWLEDGEBASE WHERE ALERTTYPEGUID = guid AND ACTIVE = 1;
            IF active <> listed THEN changed := changed + 1; END IF;
        END IF;
        RETURN changed;
    END CountChanged;

    PROCEDURE ReturnVersionInfo(refCursor OUT SYS_REFCURSOR) IS
    BEGIN
        OPEN refCursor FOR SELECT TO_NUMBER((SELECT VALUE FROM OPTIONS WHERE TYPE = 'Version')),
            TO_NUMBER((SELECT VALUE FROM OPTIONS WHERE TYPE = 'LegacyVersion')) FROM DUAL;
    END ReturnVersionInfo;

    PROCEDURE ReturnArticleLimit(refCursor OUT SYS_REFCURSOR) IS
    BEGIN
        OPEN refCursor FOR SELECT VALUE FROM OPTIONS WHERE TYPE = 'ArticleLimit';
    END ReturnArticleLimit;

    PROCEDURE ListArticles(refCursor OUT SYS_REFCURSOR, sAlertTypeGuid IN NVARCHAR2) IS
    BEGIN
        OPEN refCursor FOR SELECT ARTICLEID, REVISION, ORDERINDEX, ALERTTYPEGUID, DOMAIN, USERNAME, LASTMODIFIED, SUBJECT, ARTICLE
            FROM KNOWLEDGEBASE WHERE ALERTTYPEGUID = sAlertTypeGuid AND ACTIVE = 1 ORDER BY ORDERINDEX DESC;
    END ListArticles;

    PROCEDURE InsertCompanyKnowledgeRecord(refCursor OUT SYS_REFCURSOR, sAlertTypeGuid IN NVARCHAR2, sDomain IN NVARCHAR2,
        sUserName IN NVARCHAR2, sSubject IN NVARCHAR2, dLastModified IN DATE) IS
        newId NUMBER; newOrder NUMBER;
    BEGIN
        SELECT KNOWLEDGEBASE_IDS.NEXTVAL INTO newId FROM DUAL;
        SELECT NVL(MAX(ORDERINDEX), 0) + 1 INTO newOrder FROM KNOWLEDGEBASE WHERE ALERTTYPEGUID = sAlertTypeGuid AND ACTIVE = 1;
        INSERT INTO KNOWLEDGEBASE (ARTICLEID, REVISION, ORDERINDEX, ALERTTYPEGUID, DOMAIN, USERNAME, LASTMODIFIED, SUBJECT, ARTICLE, ACTIVE)
            VALUES (newId, 1, newOrder, sAlertTypeGuid, sDomain, sUserName, dLastModified, sSubject, EMPTY_CLOB(), 1);
        OPEN refCursor FOR SELECT newId, dLastModified FROM DUAL;
    END InsertCompanyKnowledgeRecord;

    PROCEDURE EditArticle(refCursor OUT SYS_REFCURSOR, iArticleID IN NUMBER, iRevisionEdited IN NUMBER, sDomain IN NVARCHAR2,
        sUserName IN NVARCHAR2, sSubject IN NVARCHAR2, dLastModified IN DATE) IS
    BEGIN
        UPDATE KNOWLEDGEBASE SET REVISION = REVISION + 1, DOMAIN = sDomain, USERNAME = sUserName, SUBJECT = sSubject,
            LASTMODIFIED = dLastModified WHERE ARTICLEID = iArticleID AND REVISION = iRevisionEdited AND ACTIVE = 1;
        IF SQL%ROWCOUNT = 1 THEN
            OPEN refCursor FOR SELECT 0, NULL, NULL, NULL, NULL, NULL, LASTMODIFIED FROM KNOWLEDGEBASE WHERE ARTICLEID = iArticleID;
        ELSE
            OPEN refCursor FOR SELECT * FROM (
                SELECT 1 A, NULL B, NULL C, NULL D, TO_NCLOB(NULL) E, NULL F, NULL G, 0 H FROM DUAL
                UNION ALL
                SELECT REVISION, DOMAIN, USERNAME, SUBJECT, ARTICLE, ACTIVE, LASTMODIFIED, 1 FROM KNOWLEDGEBASE WHERE ARTICLEID = iArticleID)
                ORDER BY H;
        END IF;
    END EditArticle;

    PROCEDURE DeleteArticle(refCursor OUT SYS_REFCURSOR, iArticleID IN NUMBER, iRevision IN NUMBER, sDomain IN NVARCHAR2,
        sUserName IN NVARCHAR2, dLastModified IN DATE) IS
        deleted NUMBER;
    BEGIN
        UPDATE KNOWLEDGEBASE SET ACTIVE = 0, REVISION = REVISION + 1, DOMAIN = sDomain, USERNAME = sUserName,
            LASTMODIFIED = dLastModified WHERE ARTICLEID = iArticleID AND REVISION = iRevision AND ACTIVE = 1;
        deleted := SQL%ROWCOUNT;
        OPEN refCursor FOR SELECT deleted FROM DUAL;
    END DeleteArticle;

    PROCEDURE RefreshNeeded(refCursor OUT SYS_REFCURSOR, sArticleIDList IN NVARCHAR2, sRevisionList IN NVARCHAR2) IS
        changed NUMBER := CountChanged(sArticleIDList, sRevisionList);
    BEGIN
        OPEN refCursor FOR SELECT CASE WHEN changed > 0 THEN 1 ELSE 0 END FROM DUAL;
    END RefreshNeeded;

    PROCEDURE SwapOrder(refCursor OUT SYS_REFCURSOR, sArticleIDList IN NVARCHAR2, sRevisionList IN NVARCHAR2,
        iArticle1 IN NUMBER, iArticle2 IN NUMBER) IS
        order1 NUMBER; order2 NUMBER;
    BEGIN
        IF CountChanged(sArticleIDList, sRevisionList) > 0 THEN
            OPEN refCursor FOR SELECT 0 FROM DUAL;
        ELSE
            SELECT ORDERINDEX INTO order1 FROM KNOWLEDGEBASE WHERE ARTICLEID = iArticle1;
            SELECT ORDERINDEX INTO order2 FROM KNOWLEDGEBASE WHERE ARTICLEID = iArticle2;
            UPDATE KNOWLEDGEBASE SET ORDERINDEX = order2 WHERE ARTICLEID = iArticle1;
            UPDATE KNOWLEDGEBASE SET ORDERINDEX = order1 WHERE ARTICLEID = iArticle2;
            OPEN refCursor FOR SELECT 1 FROM DUAL;
        END IF;
    END SwapOrder;
END KnowledgeCenter;
