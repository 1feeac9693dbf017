/* Company knowledge database (SQL Server), applied by CompanyDatabase.ApplySchema when ReturnVersionInfo is missing. */
/* Statements are separated by lines holding only the batch separator; lines starting with a slash are left out. */
CREATE TABLE OPTIONS (TYPE nvarchar(255) NOT NULL PRIMARY KEY, VALUE nvarchar(255) NULL)
GO
INSERT INTO OPTIONS (TYPE, VALUE) VALUES ('Version', '1.0')
INSERT INTO OPTIONS (TYPE, VALUE) VALUES ('LegacyVersion', '1.0')
INSERT INTO OPTIONS (TYPE, VALUE) VALUES ('ArticleLimit', '262144')
GO
CREATE TABLE KNOWLEDGEBASE (
    ARTICLEID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    REVISION int NOT NULL,
    ORDERINDEX int NOT NULL,
    ALERTTYPEGUID nvarchar(38) NOT NULL,
    DOMAIN nvarchar(255) NULL,
    USERNAME nvarchar(20) NULL,
    LASTMODIFIED datetime NOT NULL,
    SUBJECT nvarchar(100) NOT NULL,
    ARTICLE nvarchar(max) NULL,
    ACTIVE int NOT NULL)
GO
CREATE PROCEDURE ReturnVersionInfo AS
    SELECT CAST((SELECT VALUE FROM OPTIONS WHERE TYPE = 'Version') AS float),
           CAST((SELECT VALUE FROM OPTIONS WHERE TYPE = 'LegacyVersion') AS float)
GO
CREATE PROCEDURE ReturnArticleLimit AS
    SELECT VALUE FROM OPTIONS WHERE TYPE = 'ArticleLimit'
GO
CREATE PROCEDURE ListArticles @sAlertTypeGuid nvarchar(38) AS
    SELECT ARTICLEID, REVISION, ORDERINDEX, ALERTTYPEGUID, DOMAIN, USERNAME, LASTMODIFIED, SUBJECT, ARTICLE
    FROM KNOWLEDGEBASE WHERE ALERTTYPEGUID = @sAlertTypeGuid AND ACTIVE = 1
    ORDER BY ORDERINDEX DESC
GO
CREATE PROCEDURE InsertCompanyKnowledgeRecord @sAlertTypeGuid nvarchar(38), @sDomain nvarchar(255), @sUserName nvarchar(20),
    @sSubject nvarchar(100), @sArticle nvarchar(max) AS
    DECLARE @order int
    SELECT @order = ISNULL(MAX(ORDERINDEX), 0) + 1 FROM KNOWLEDGEBASE WHERE ALERTTYPEGUID = @sAlertTypeGuid AND ACTIVE = 1
    INSERT INTO KNOWLEDGEBASE (REVISION, ORDERINDEX, ALERTTYPEGUID, DOMAIN, USERNAME, LASTMODIFIED, SUBJECT, ARTICLE, ACTIVE)
        VALUES (1, @order, @sAlertTypeGuid, @sDomain, @sUserName, GETUTCDATE(), @sSubject, @sArticle, 1)
    SELECT ARTICLEID, LASTMODIFIED FROM KNOWLEDGEBASE WHERE ARTICLEID = SCOPE_IDENTITY()
GO
/* EditArticle: one row (0, ..., LASTMODIFIED) when the edited revision is the current one; otherwise a row holding 1 */
/* followed by the current revision, author, subject, body and whether it is still active. */
CREATE PROCEDURE EditArticle @iArticleID int, @iRevisionEdited int, @sDomain nvarchar(255), @sUserName nvarchar(20),
    @sSubject nvarchar(100), @sBody nvarchar(max) AS
    UPDATE KNOWLEDGEBASE SET REVISION = REVISION + 1, DOMAIN = @sDomain, USERNAME = @sUserName, SUBJECT = @sSubject,
        ARTICLE = @sBody, LASTMODIFIED = GETUTCDATE()
    WHERE ARTICLEID = @iArticleID AND REVISION = @iRevisionEdited AND ACTIVE = 1
    IF @@ROWCOUNT = 1
        SELECT 0, NULL, NULL, NULL, NULL, NULL, LASTMODIFIED FROM KNOWLEDGEBASE WHERE ARTICLEID = @iArticleID
    ELSE
        SELECT 1, NULL, NULL, NULL, NULL, NULL, NULL, 0
        UNION ALL
        SELECT REVISION, DOMAIN, USERNAME, SUBJECT, ARTICLE, ACTIVE, LASTMODIFIED, 1 FROM KNOWLEDGEBASE WHERE ARTICLEID = @iArticleID
        ORDER BY 8
GO
CREATE PROCEDURE DeleteArticle @iArticleID int, @iRevision int, @sDomain nvarchar(255), @sUserName nvarchar(20) AS
    UPDATE KNOWLEDGEBASE SET ACTIVE = 0, REVISION = REVISION + 1, DOMAIN = @sDomain, USERNAME = @sUserName, LASTMODIFIED = GETUTCDATE()
    WHERE ARTICLEID = @iArticleID AND REVISION = @iRevision AND ACTIVE = 1
    SELECT @@ROWCOUNT
GO
/* The lists hold the article ids and revisions the caller shows; a count of articles that no longer match them. */
CREATE PROCEDURE CountChangedArticles @sArticleIDList nvarchar(4000), @sRevisionList nvarchar(4000), @iChanged int OUTPUT AS
    DECLARE @ids nvarchar(4000), @revs nvarchar(4000), @id int, @rev int, @listed int, @guid nvarchar(38)
    SELECT @ids = @sArticleIDList + ',', @revs = @sRevisionList + ',', @iChanged = 0, @listed = 0
    WHILE LEN(@ids) > 1
    BEGIN
        SELECT @id = CAST(LEFT(@ids, CHARINDEX(',', @ids) - 1) AS int), @rev = CAST(LEFT(@revs, CHARINDEX(',', @revs) - 1) AS int)
        SELECT @ids = SUBSTRING(@ids, CHARINDEX(',', @ids) + 1, 4000), @revs = SUBSTRING(@revs, CHARINDEX(',', @revs) + 1, 4000)
        SELECT @listed = @listed + 1, @guid = ALERTTYPEGUID FROM KNOWLEDGEBASE WHERE ARTICLEID = @id
        IF NOT EXISTS (SELECT * FROM KNOWLEDGEBASE WHERE ARTICLEID = @id AND REVISION = @rev AND ACTIVE = 1)
            SELECT @iChanged = @iChanged + 1
    END
    IF @guid IS NOT NULL AND (SELECT COUNT(*) FROM KNOWLEDGEBASE WHERE ALERTTYPEGUID = @guid AND ACTIVE = 1) <> @listed
        SELECT @iChanged = @iChanged + 1
GO
CREATE PROCEDURE RefreshNeeded @sArticleIDList nvarchar(4000), @sRevisionList nvarchar(4000) AS
    DECLARE @changed int
    EXEC CountChangedArticles @sArticleIDList, @sRevisionList, @changed OUTPUT
    SELECT CASE WHEN @changed > 0 THEN 1 ELSE 0 END
GO
CREATE PROCEDURE SwapOrder @sArticleIDList nvarchar(4000), @sRevisionList nvarchar(4000), @iArticle1 int, @iArticle2 int AS
    DECLARE @changed int, @order1 int, @order2 int
    EXEC CountChangedArticles @sArticleIDList, @sRevisionList, @changed OUTPUT
    IF @changed > 0
        SELECT 0
    ELSE
    BEGIN
        SELECT @order1 = ORDERINDEX FROM KNOWLEDGEBASE WHERE ARTICLEID = @iArticle1
        SELECT @order2 = ORDERINDEX FROM KNOWLEDGEBASE WHERE ARTICLEID = @iArticle2
        UPDATE KNOWLEDGEBASE SET ORDERINDEX = @order2 WHERE ARTICLEID = @iArticle1
        UPDATE KNOWLEDGEBASE SET ORDERINDEX = @order1 WHERE ARTICLEID = @iArticle2
        SELECT 1
    END
GO
