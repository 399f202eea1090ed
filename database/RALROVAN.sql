-- RALROVAN database in MariaDB's dialect (the stand-in for SQL Server): the tables the GARMENIA and TORVONIX
-- table classes map and every stored procedure they call. Parameters take the classes' names (without '@'),
-- so inside a procedure every column is qualified by its table's alias.
DELIMITER //

-- ========== Users ==========
CREATE TABLE Users (
    UserId INT AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(100),
    Password VARCHAR(100),
    IsClearPassword BOOLEAN,
    PublicSystemKey VARCHAR(100),
    PublicResellerKey VARCHAR(100),
    PublicField VARCHAR(255),
    AccountType INT,
    UserGroup VARCHAR(100),
    Name VARCHAR(100),
    Surname VARCHAR(100),
    Company VARCHAR(255),
    ParentId INT,
    ResellerId INT,
    TimeZoneId INT,
    Culture VARCHAR(10),
    CountryCode VARCHAR(10),
    Gender INT,
    Email VARCHAR(255),
    Telephone VARCHAR(50),
    SecretQuestion INT,
    SecretAnswer VARCHAR(255),
    BirthDate DATETIME,
    CreateDate DATETIME,
    ExpireDate DATETIME,
    SuspendDate DATETIME,
    LastLoginDate DATETIME,
    IsActive BOOLEAN,
    Notice TEXT
)//

CREATE PROCEDURE User_Create(INOUT UserId INT, UserName VARCHAR(100), Password VARCHAR(100), IsClearPassword BOOLEAN,
    PublicSystemKey VARCHAR(100), PublicResellerKey VARCHAR(100), PublicField VARCHAR(255), AccountType INT,
    UserGroup VARCHAR(100), Name VARCHAR(100), Surname VARCHAR(100), Company VARCHAR(255), ParentId INT,
    ResellerId INT, TimeZoneId INT, Culture VARCHAR(10), CountryCode VARCHAR(10), Gender INT, Email VARCHAR(255),
    Telephone VARCHAR(50), SecretQuestion INT, SecretAnswer VARCHAR(255), BirthDate DATETIME, CreateDate DATETIME,
    ExpireDate DATETIME, SuspendDate DATETIME, LastLoginDate DATETIME, IsActive BOOLEAN, Notice TEXT)
BEGIN
    INSERT INTO Users (UserName, Password, IsClearPassword, PublicSystemKey, PublicResellerKey, PublicField,
        AccountType, UserGroup, Name, Surname, Company, ParentId, ResellerId, TimeZoneId, Culture, CountryCode,
        Gender, Email, Telephone, SecretQuestion, SecretAnswer, BirthDate, CreateDate, ExpireDate, SuspendDate,
        LastLoginDate, IsActive, Notice)
    VALUES (UserName, Password, IsClearPassword, PublicSystemKey, PublicResellerKey, PublicField,
        AccountType, UserGroup, Name, Surname, Company, ParentId, ResellerId, TimeZoneId, Culture, CountryCode,
        Gender, Email, Telephone, SecretQuestion, SecretAnswer, BirthDate, CreateDate, ExpireDate, SuspendDate,
        LastLoginDate, IsActive, Notice);
    SET UserId = LAST_INSERT_ID();
END//

CREATE PROCEDURE Users_Read(UserId INT)
BEGIN
    SELECT * FROM Users u WHERE u.UserId = UserId;
END//

CREATE PROCEDURE User_Update(UserId INT, UserName VARCHAR(100), Password VARCHAR(100), IsClearPassword BOOLEAN,
    PublicSystemKey VARCHAR(100), PublicResellerKey VARCHAR(100), PublicField VARCHAR(255), AccountType INT,
    UserGroup VARCHAR(100), Name VARCHAR(100), Surname VARCHAR(100), Company VARCHAR(255), ParentId INT,
    ResellerId INT, TimeZoneId INT, Culture VARCHAR(10), CountryCode VARCHAR(10), Gender INT, Email VARCHAR(255),
    Telephone VARCHAR(50), SecretQuestion INT, SecretAnswer VARCHAR(255), BirthDate DATETIME, CreateDate DATETIME,
    ExpireDate DATETIME, SuspendDate DATETIME, LastLoginDate DATETIME, IsActive BOOLEAN, Notice TEXT)
BEGIN
    UPDATE Users u SET u.UserName = UserName, u.Password = Password, u.IsClearPassword = IsClearPassword,
        u.PublicSystemKey = PublicSystemKey, u.PublicResellerKey = PublicResellerKey, u.PublicField = PublicField,
        u.AccountType = AccountType, u.UserGroup = UserGroup, u.Name = Name, u.Surname = Surname,
        u.Company = Company, u.ParentId = ParentId, u.ResellerId = ResellerId, u.TimeZoneId = TimeZoneId,
        u.Culture = Culture, u.CountryCode = CountryCode, u.Gender = Gender, u.Email = Email,
        u.Telephone = Telephone, u.SecretQuestion = SecretQuestion, u.SecretAnswer = SecretAnswer,
        u.BirthDate = BirthDate, u.CreateDate = CreateDate, u.ExpireDate = ExpireDate, u.SuspendDate = SuspendDate,
        u.LastLoginDate = LastLoginDate, u.IsActive = IsActive, u.Notice = Notice
    WHERE u.UserId = UserId;
END//

CREATE PROCEDURE User_Delete(UserId INT)
BEGIN
    DELETE u FROM Users u WHERE u.UserId = UserId;
END//

CREATE PROCEDURE User_GetList()
BEGIN
    SELECT * FROM Users u ORDER BY u.UserId;
END//

-- ========== Mobile info ==========
CREATE TABLE CaldetixMobileInfo (
    InfoId INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT,
    InfoTitle VARCHAR(255),
    MessageText TEXT,
    IsEditable BOOLEAN,
    ValidStartDate DATETIME,
    ValidEndDate DATETIME,
    CreateDate DATETIME,
    DeleteDate DATETIME,
    IsVideo BOOLEAN
)//

CREATE PROCEDURE CaldetixMobileInfo_Create(INOUT InfoId INT, UserId INT, InfoTitle VARCHAR(255), MessageText TEXT,
    IsEditable BOOLEAN, ValidStartDate DATETIME, ValidEndDate DATETIME, CreateDate DATETIME, DeleteDate DATETIME,
    IsVideo BOOLEAN)
BEGIN
    INSERT INTO CaldetixMobileInfo (UserId, InfoTitle, MessageText, IsEditable, ValidStartDate, ValidEndDate,
        CreateDate, DeleteDate, IsVideo)
    VALUES (UserId, InfoTitle, MessageText, IsEditable, ValidStartDate, ValidEndDate, CreateDate, DeleteDate, IsVideo);
    SET InfoId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixMobileInfo_Read(InfoId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfo i WHERE i.InfoId = InfoId;
END//

CREATE PROCEDURE CaldetixMobileInfo_Update(InfoId INT, UserId INT, InfoTitle VARCHAR(255), MessageText TEXT,
    IsEditable BOOLEAN, ValidStartDate DATETIME, ValidEndDate DATETIME, CreateDate DATETIME, DeleteDate DATETIME,
    IsVideo BOOLEAN)
BEGIN
    UPDATE CaldetixMobileInfo i SET i.UserId = UserId, i.InfoTitle = InfoTitle, i.MessageText = MessageText,
        i.IsEditable = IsEditable, i.ValidStartDate = ValidStartDate, i.ValidEndDate = ValidEndDate,
        i.CreateDate = CreateDate, i.DeleteDate = DeleteDate, i.IsVideo = IsVideo
    WHERE i.InfoId = InfoId;
END//

CREATE PROCEDURE CaldetixMobileInfo_GetList_ByUser(UserId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfo i WHERE i.UserId = UserId ORDER BY i.InfoId;
END//

CREATE PROCEDURE CaldetixMobileInfo_GetList_Template()
BEGIN
    -- A template is an info marked editable (IsEditable = 1): one that a user may take up and change.
    SELECT * FROM CaldetixMobileInfo i WHERE i.IsEditable = 1 ORDER BY i.InfoId;
END//

CREATE TABLE CaldetixMobileInfoPage (
    PageId INT AUTO_INCREMENT PRIMARY KEY,
    InfoId INT,
    ContentType INT,
    Header VARCHAR(255),
    Content TEXT,
    ContentPath VARCHAR(255),
    ContentOrder INT
)//

CREATE PROCEDURE CaldetixMobileInfoPage_Create(INOUT PageId INT, InfoId INT, ContentType INT, Header VARCHAR(255),
    Content TEXT, ContentPath VARCHAR(255), ContentOrder INT)
BEGIN
    INSERT INTO CaldetixMobileInfoPage (InfoId, ContentType, Header, Content, ContentPath, ContentOrder)
    VALUES (InfoId, ContentType, Header, Content, ContentPath, ContentOrder);
    SET PageId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixMobileInfoPage_Read(PageId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPage p WHERE p.PageId = PageId;
END//

CREATE PROCEDURE CaldetixMobileInfoPage_Update(PageId INT, InfoId INT, ContentType INT, Header VARCHAR(255),
    Content TEXT, ContentPath VARCHAR(255), ContentOrder INT)
BEGIN
    UPDATE CaldetixMobileInfoPage p SET p.InfoId = InfoId, p.ContentType = ContentType, p.Header = Header,
        p.Content = Content, p.ContentPath = ContentPath, p.ContentOrder = ContentOrder
    WHERE p.PageId = PageId;
END//

CREATE PROCEDURE CaldetixMobileInfoPage_Delete(PageId INT)
BEGIN
    DELETE p FROM CaldetixMobileInfoPage p WHERE p.PageId = PageId;
END//

CREATE PROCEDURE CaldetixMobileInfoPage_GetList_ByInfoId(InfoId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPage p WHERE p.InfoId = InfoId ORDER BY p.ContentOrder, p.PageId;
END//

CREATE PROCEDURE CaldetixMobileInfoPage_Delete_AllItems(PageId INT)
BEGIN
    DELETE i FROM CaldetixMobileInfoPageItem i WHERE i.PageId = PageId;
END//

CREATE TABLE CaldetixMobileInfoPageItem (
    PageItemId INT AUTO_INCREMENT PRIMARY KEY,
    PageId INT,
    ItemType INT,
    ItemContent TEXT,
    Properties TEXT,
    HasEdit BOOLEAN,
    IsChecked BOOLEAN,
    ItemOrder INT
)//

CREATE PROCEDURE CaldetixMobileInfoPageItem_Create(INOUT PageItemId INT, PageId INT, ItemType INT, ItemContent TEXT,
    Properties TEXT, HasEdit BOOLEAN, IsChecked BOOLEAN, ItemOrder INT)
BEGIN
    INSERT INTO CaldetixMobileInfoPageItem (PageId, ItemType, ItemContent, Properties, HasEdit, IsChecked, ItemOrder)
    VALUES (PageId, ItemType, ItemContent, Properties, HasEdit, IsChecked, ItemOrder);
    SET PageItemId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixMobileInfoPageItem_Read(PageItemId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPageItem i WHERE i.PageItemId = PageItemId;
END//

CREATE PROCEDURE CaldetixMobileInfoPageItem_Update(PageItemId INT, PageId INT, ItemType INT, ItemContent TEXT,
    Properties TEXT, HasEdit BOOLEAN, IsChecked BOOLEAN, ItemOrder INT)
BEGIN
    UPDATE CaldetixMobileInfoPageItem i SET i.PageId = PageId, i.ItemType = ItemType, i.ItemContent = ItemContent,
        i.Properties = Properties, i.HasEdit = HasEdit, i.IsChecked = IsChecked, i.ItemOrder = ItemOrder
    WHERE i.PageItemId = PageItemId;
END//

CREATE PROCEDURE CaldetixMobileInfoPageItem_Delete(PageItemId INT)
BEGIN
    DELETE i FROM CaldetixMobileInfoPageItem i WHERE i.PageItemId = PageItemId;
END//

CREATE PROCEDURE CaldetixMobileInfoPageItem_GetList_ByPageId(PageId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPageItem i WHERE i.PageId = PageId ORDER BY i.ItemOrder, i.PageItemId;
END//

-- Answers to the item: PostValue 1 is Checked, 2 Unchecked (ClsCaldetixMobileInfoPostItem.ItemResultValue)
CREATE PROCEDURE CaldetixMobileInfoPageItem_Read_ResultCount(PageItemId INT)
BEGIN
    SELECT COUNT(CASE WHEN a.PostValue = 1 THEN 1 END) AS CheckedCount,
        COUNT(CASE WHEN a.PostValue = 2 THEN 1 END) AS UncheckedCount
    FROM CaldetixMobileInfoPostItem a WHERE a.PageItemId = PageItemId;
END//

-- The numbers of the platform's address book groups: the part that CaldetixMobileInfoPost_CreateForGroup reads
CREATE TABLE CaldetixGroupNumber (
    GroupId INT,
    MSISDN VARCHAR(20)
)//

CREATE TABLE CaldetixMobileInfoPost (
    PostId INT AUTO_INCREMENT PRIMARY KEY,
    MessageId INT,
    RecipientId INT,
    InfoId INT,
    UserId INT,
    MSISDN VARCHAR(20),
    SendDate DATETIME,
    CompleteDate DATETIME
)//

CREATE PROCEDURE CaldetixMobileInfoPost_Create(INOUT PostId INT, MessageId INT, RecipientId INT, InfoId INT, UserId INT,
    MSISDN VARCHAR(20), SendDate DATETIME, CompleteDate DATETIME)
BEGIN
    INSERT INTO CaldetixMobileInfoPost (MessageId, RecipientId, InfoId, UserId, MSISDN, SendDate, CompleteDate)
    VALUES (MessageId, RecipientId, InfoId, UserId, MSISDN, SendDate, CompleteDate);
    SET PostId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixMobileInfoPost_Read(PostId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPost p WHERE p.PostId = PostId;
END//

CREATE PROCEDURE CaldetixMobileInfoPost_Update(PostId INT, MessageId INT, RecipientId INT, InfoId INT, UserId INT,
    MSISDN VARCHAR(20), CompleteDate DATETIME)
BEGIN
    UPDATE CaldetixMobileInfoPost p SET p.MessageId = MessageId, p.RecipientId = RecipientId, p.InfoId = InfoId,
        p.UserId = UserId, p.MSISDN = MSISDN, p.CompleteDate = CompleteDate
    WHERE p.PostId = PostId;
END//

CREATE PROCEDURE CaldetixMobileInfoPost_GetList_ByInfoId(InfoId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPost p WHERE p.InfoId = InfoId ORDER BY p.PostId;
END//

CREATE PROCEDURE CaldetixMobileInfoPost_CreateForGroup(MessageId INT, RecipientId INT, InfoId INT, UserId INT,
    SendDate DATETIME, CompleteDate DATETIME, GroupId INT)
BEGIN
    INSERT INTO CaldetixMobileInfoPost (MessageId, RecipientId, InfoId, UserId, MSISDN, SendDate, CompleteDate)
    SELECT MessageId, RecipientId, InfoId, UserId, g.MSISDN, SendDate, CompleteDate
    FROM CaldetixGroupNumber g WHERE g.GroupId = GroupId;
END//

CREATE PROCEDURE CaldetixMobileInfoPost_Update_CompleteDate(InfoId INT, MSISDN VARCHAR(20), PostDate DATETIME)
BEGIN
    UPDATE CaldetixMobileInfoPost p SET p.CompleteDate = PostDate WHERE p.InfoId = InfoId AND p.MSISDN = MSISDN;
END//

CREATE TABLE CaldetixMobileInfoPostItem (
    PostItemId INT AUTO_INCREMENT PRIMARY KEY,
    PostId INT,
    UserId INT,
    InfoId INT,
    PageId INT,
    PageItemId INT,
    MSISDN VARCHAR(20),
    PostText TEXT,
    PostValue INT,
    PostDate DATETIME
)//

CREATE PROCEDURE CaldetixMobileInfoPostItem_Create(INOUT PostItemId INT, PostId INT, UserId INT, InfoId INT,
    PageId INT, PageItemId INT, MSISDN VARCHAR(20), PostText TEXT, PostValue INT, PostDate DATETIME)
BEGIN
    INSERT INTO CaldetixMobileInfoPostItem (PostId, UserId, InfoId, PageId, PageItemId, MSISDN, PostText, PostValue,
        PostDate)
    VALUES (PostId, UserId, InfoId, PageId, PageItemId, MSISDN, PostText, PostValue, PostDate);
    SET PostItemId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixMobileInfoPostItem_Read(PostItemId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPostItem a WHERE a.PostItemId = PostItemId;
END//

CREATE PROCEDURE CaldetixMobileInfoPostItem_Update(PostItemId INT, PostId INT, UserId INT, InfoId INT,
    PageId INT, PageItemId INT, MSISDN VARCHAR(20), PostText TEXT, PostValue INT, PostDate DATETIME)
BEGIN
    UPDATE CaldetixMobileInfoPostItem a SET a.PostId = PostId, a.UserId = UserId, a.InfoId = InfoId,
        a.PageId = PageId, a.PageItemId = PageItemId, a.MSISDN = MSISDN, a.PostText = PostText,
        a.PostValue = PostValue, a.PostDate = PostDate
    WHERE a.PostItemId = PostItemId;
END//

CREATE PROCEDURE CaldetixMobileInfoPostItem_GetList_ByPageItemId(PageItemId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoPostItem a WHERE a.PageItemId = PageItemId ORDER BY a.PostItemId;
END//

-- A number's answer to a page item: the post's earlier answer to that item is replaced, else one is added
CREATE PROCEDURE CaldetixMobileInfoPostItem_Upsert(INOUT PostItemId INT, PostId INT, UserId INT, InfoId INT,
    PageId INT, PageItemId INT, MSISDN VARCHAR(20), PostText TEXT, PostValue INT, PostDate DATETIME)
BEGIN
    IF EXISTS (SELECT 1 FROM CaldetixMobileInfoPostItem a WHERE a.PostId = PostId AND a.PageItemId = PageItemId) THEN
        UPDATE CaldetixMobileInfoPostItem a SET a.UserId = UserId, a.InfoId = InfoId, a.PageId = PageId,
            a.MSISDN = MSISDN, a.PostText = PostText, a.PostValue = PostValue, a.PostDate = PostDate
        WHERE a.PostId = PostId AND a.PageItemId = PageItemId;
    ELSE
        CALL CaldetixMobileInfoPostItem_Create(PostItemId, PostId, UserId, InfoId, PageId, PageItemId, MSISDN,
            PostText, PostValue, PostDate);
    END IF;
END//

-- Result table: the counts of an info's messages, one row a message; the classes only read it
CREATE TABLE CaldetixMobileInfoResult (
    InfoId INT,
    MessageId INT,
    PostedCount INT,
    RepliedCount INT,
    WaitCount INT,
    ErrorCount INT,
    DeliveredCount INT,
    PRIMARY KEY (InfoId, MessageId)
)//

CREATE PROCEDURE CaldetixMobileInfoResult_Read(InfoId INT)
BEGIN
    SELECT r.InfoId, SUM(r.PostedCount) AS PostedCount, SUM(r.RepliedCount) AS RepliedCount,
        SUM(r.WaitCount) AS WaitCount, SUM(r.ErrorCount) AS ErrorCount, SUM(r.DeliveredCount) AS DeliveredCount
    FROM CaldetixMobileInfoResult r WHERE r.InfoId = InfoId GROUP BY r.InfoId;
END//

CREATE PROCEDURE CaldetixMobileInfoResult_ReadByMessageId(InfoId INT, MessageId INT)
BEGIN
    SELECT * FROM CaldetixMobileInfoResult r WHERE r.InfoId = InfoId AND r.MessageId = MessageId;
END//

-- ========== Smart capabilities ==========
CREATE TABLE CaldetixSmartCapabilities (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT,
    Operation VARCHAR(255),
    Parameter TEXT,
    Result TEXT,
    QueryDate DATETIME
)//

CREATE PROCEDURE CaldetixSmartCapabilities_Create(INOUT Id INT, UserId INT, Operation VARCHAR(255), Parameter TEXT,
    Result TEXT, QueryDate DATETIME)
BEGIN
    INSERT INTO CaldetixSmartCapabilities (UserId, Operation, Parameter, Result, QueryDate)
    VALUES (UserId, Operation, Parameter, Result, QueryDate);
    SET Id = LAST_INSERT_ID();
END//

-- ========== Voice messages ==========
CREATE TABLE CaldetixVoiceMessage (
    ProjectId INT AUTO_INCREMENT PRIMARY KEY,
    RalrovanId INT,
    Name VARCHAR(255),
    Method INT,
    StartDate DATE,
    EndDate DATE,
    StartHour TIME,
    EndHour TIME,
    ForbiddenDays VARCHAR(50),
    RetryCount INT,
    RetryMinute INT,
    ProjectStatus INT,
    ContentPath VARCHAR(255),
    UserId INT,
    IsReported BOOLEAN,
    CreateDate DATETIME,
    DeleteDate DATETIME
)//

CREATE PROCEDURE CaldetixVoiceMessage_Create(INOUT ProjectId INT, RalrovanId INT, Name VARCHAR(255), Method INT,
    StartDate DATE, EndDate DATE, StartHour TIME, EndHour TIME, ForbiddenDays VARCHAR(50), RetryCount INT,
    RetryMinute INT, ProjectStatus INT, ContentPath VARCHAR(255), UserId INT, IsReported BOOLEAN,
    CreateDate DATETIME, DeleteDate DATETIME)
BEGIN
    INSERT INTO CaldetixVoiceMessage (RalrovanId, Name, Method, StartDate, EndDate, StartHour, EndHour,
        ForbiddenDays, RetryCount, RetryMinute, ProjectStatus, ContentPath, UserId, IsReported, CreateDate, DeleteDate)
    VALUES (RalrovanId, Name, Method, StartDate, EndDate, StartHour, EndHour, ForbiddenDays, RetryCount,
        RetryMinute, ProjectStatus, ContentPath, UserId, IsReported, CreateDate, DeleteDate);
    SET ProjectId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixVoiceMessage_Read(ProjectId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessage m WHERE m.ProjectId = ProjectId;
END//

CREATE PROCEDURE CaldetixVoiceMessage_Update(ProjectId INT, RalrovanId INT, Name VARCHAR(255), Method INT,
    StartDate DATE, EndDate DATE, StartHour TIME, EndHour TIME, ForbiddenDays VARCHAR(50), RetryCount INT,
    RetryMinute INT, ProjectStatus INT, ContentPath VARCHAR(255), UserId INT, IsReported BOOLEAN,
    CreateDate DATETIME, DeleteDate DATETIME)
BEGIN
    UPDATE CaldetixVoiceMessage m SET m.RalrovanId = RalrovanId, m.Name = Name, m.Method = Method,
        m.StartDate = StartDate, m.EndDate = EndDate, m.StartHour = StartHour, m.EndHour = EndHour,
        m.ForbiddenDays = ForbiddenDays, m.RetryCount = RetryCount, m.RetryMinute = RetryMinute,
        m.ProjectStatus = ProjectStatus, m.ContentPath = ContentPath, m.UserId = UserId, m.IsReported = IsReported,
        m.CreateDate = CreateDate, m.DeleteDate = DeleteDate
    WHERE m.ProjectId = ProjectId;
END//

CREATE PROCEDURE CaldetixVoiceMessage_GetList_ByUser(UserId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessage m WHERE m.UserId = UserId ORDER BY m.ProjectId DESC;
END//

CREATE PROCEDURE CaldetixVoiceMessage_ReadByRalrovanId(RalrovanId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessage m WHERE m.RalrovanId = RalrovanId;
END//

CREATE TABLE CaldetixVoiceMessageRecipient (
    RecipientId INT AUTO_INCREMENT PRIMARY KEY,
    ProjectId INT,
    MSISDN VARCHAR(20),
    Status INT,
    Response VARCHAR(255)
)//

CREATE PROCEDURE CaldetixVoiceMessageRecipient_Create(INOUT RecipientId INT, ProjectId INT, MSISDN VARCHAR(20),
    Status INT, Response VARCHAR(255))
BEGIN
    INSERT INTO CaldetixVoiceMessageRecipient (ProjectId, MSISDN, Status, Response)
    VALUES (ProjectId, MSISDN, Status, Response);
    SET RecipientId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixVoiceMessageRecipient_Read(RecipientId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessageRecipient r WHERE r.RecipientId = RecipientId;
END//

CREATE PROCEDURE CaldetixVoiceMessageRecipient_Update(RecipientId INT, ProjectId INT, MSISDN VARCHAR(20),
    Status INT, Response VARCHAR(255))
BEGIN
    UPDATE CaldetixVoiceMessageRecipient r SET r.ProjectId = ProjectId, r.MSISDN = MSISDN, r.Status = Status,
        r.Response = Response
    WHERE r.RecipientId = RecipientId;
END//

CREATE PROCEDURE CaldetixVoiceMessageRecipient_UpdateByMsisdn(ProjectId INT, MSISDN VARCHAR(20), Status INT,
    Response VARCHAR(255))
BEGIN
    UPDATE CaldetixVoiceMessageRecipient r SET r.Status = Status, r.Response = Response
    WHERE r.ProjectId = ProjectId AND r.MSISDN = MSISDN;
END//

CREATE PROCEDURE CaldetixVoiceMessageRecipient_GetList_ByMessage(ProjectId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessageRecipient r WHERE r.ProjectId = ProjectId ORDER BY r.RecipientId;
END//

CREATE TABLE CaldetixVoiceMessageTone (
    ToneId INT AUTO_INCREMENT PRIMARY KEY,
    ParentToneId INT,
    RalrovanToneId INT,
    ParentRalrovanToneId INT,
    ProjectId INT,
    Tone INT,
    FileMethod INT,
    FileDescription VARCHAR(255),
    ContentPath VARCHAR(255)
)//

CREATE PROCEDURE CaldetixVoiceMessageTone_Create(INOUT ToneId INT, ParentToneId INT, RalrovanToneId INT,
    ParentRalrovanToneId INT, ProjectId INT, Tone INT, FileMethod INT, FileDescription VARCHAR(255),
    ContentPath VARCHAR(255))
BEGIN
    INSERT INTO CaldetixVoiceMessageTone (ParentToneId, RalrovanToneId, ParentRalrovanToneId, ProjectId, Tone,
        FileMethod, FileDescription, ContentPath)
    VALUES (ParentToneId, RalrovanToneId, ParentRalrovanToneId, ProjectId, Tone, FileMethod, FileDescription,
        ContentPath);
    SET ToneId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixVoiceMessageTone_Read(ToneId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessageTone t WHERE t.ToneId = ToneId;
END//

CREATE PROCEDURE CaldetixVoiceMessageTone_Update(ToneId INT, ParentToneId INT, RalrovanToneId INT,
    ParentRalrovanToneId INT, ProjectId INT, Tone INT, FileMethod INT, FileDescription VARCHAR(255),
    ContentPath VARCHAR(255))
BEGIN
    UPDATE CaldetixVoiceMessageTone t SET t.ParentToneId = ParentToneId, t.RalrovanToneId = RalrovanToneId,
        t.ParentRalrovanToneId = ParentRalrovanToneId, t.ProjectId = ProjectId, t.Tone = Tone,
        t.FileMethod = FileMethod, t.FileDescription = FileDescription, t.ContentPath = ContentPath
    WHERE t.ToneId = ToneId;
END//

CREATE PROCEDURE CaldetixVoiceMessageTone_GetList_ByMessage(ProjectId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessageTone t WHERE t.ProjectId = ProjectId ORDER BY t.ToneId;
END//

CREATE PROCEDURE CaldetixVoiceMessageTone_GetList_ByParentToneId(ParentToneId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessageTone t WHERE t.ParentToneId = ParentToneId ORDER BY t.ToneId;
END//

CREATE PROCEDURE CaldetixVoiceMessageTone_ReadByRalrovanId(RalrovanToneId INT)
BEGIN
    SELECT * FROM CaldetixVoiceMessageTone t WHERE t.RalrovanToneId = RalrovanToneId;
END//

-- ========== Targeted MMS ==========
CREATE TABLE CaldetixTargetedMMS (
    MMSId INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT,
    RalrovanMMSId INT,
    MMSName VARCHAR(255),
    FrameCount INT,
    CreateDate DATETIME
)//

CREATE PROCEDURE CaldetixTargetedMMS_Create(INOUT MMSId INT, UserId INT, RalrovanMMSId INT, MMSName VARCHAR(255),
    FrameCount INT, CreateDate DATETIME)
BEGIN
    INSERT INTO CaldetixTargetedMMS (UserId, RalrovanMMSId, MMSName, FrameCount, CreateDate)
    VALUES (UserId, RalrovanMMSId, MMSName, FrameCount, CreateDate);
    SET MMSId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixTargetedMMS_Read(MMSId INT)
BEGIN
    SELECT * FROM CaldetixTargetedMMS m WHERE m.MMSId = MMSId;
END//

CREATE PROCEDURE CaldetixTargetedMMS_Update(MMSId INT, UserId INT, RalrovanMMSId INT, MMSName VARCHAR(255),
    FrameCount INT, CreateDate DATETIME)
BEGIN
    UPDATE CaldetixTargetedMMS m SET m.UserId = UserId, m.RalrovanMMSId = RalrovanMMSId, m.MMSName = MMSName,
        m.FrameCount = FrameCount, m.CreateDate = CreateDate
    WHERE m.MMSId = MMSId;
END//

CREATE PROCEDURE CaldetixTargetedMMS_GetList_ByUserId(UserId INT)
BEGIN
    SELECT * FROM CaldetixTargetedMMS m WHERE m.UserId = UserId ORDER BY m.MMSId;
END//

CREATE TABLE CaldetixTargetedMMSItem (
    ItemId INT AUTO_INCREMENT PRIMARY KEY,
    MMSId INT,
    UserId INT,
    RalrovanMMSId INT,
    FrmOrder INT,
    Text TEXT,
    Duration INT,
    VisualContent VARCHAR(255),
    SoundTrack VARCHAR(255)
)//

CREATE PROCEDURE CaldetixTargetedMMSItem_Create(INOUT ItemId INT, MMSId INT, UserId INT, RalrovanMMSId INT,
    FrmOrder INT, Text TEXT, Duration INT, VisualContent VARCHAR(255), SoundTrack VARCHAR(255))
BEGIN
    INSERT INTO CaldetixTargetedMMSItem (MMSId, UserId, RalrovanMMSId, FrmOrder, Text, Duration, VisualContent,
        SoundTrack)
    VALUES (MMSId, UserId, RalrovanMMSId, FrmOrder, Text, Duration, VisualContent, SoundTrack);
    SET ItemId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixTargetedMMSItem_Read(ItemId INT)
BEGIN
    SELECT * FROM CaldetixTargetedMMSItem i WHERE i.ItemId = ItemId;
END//

CREATE PROCEDURE CaldetixTargetedMMSItem_Update(ItemId INT, MMSId INT, UserId INT, RalrovanMMSId INT,
    FrmOrder INT, Text TEXT, Duration INT, VisualContent VARCHAR(255), SoundTrack VARCHAR(255))
BEGIN
    UPDATE CaldetixTargetedMMSItem i SET i.MMSId = MMSId, i.UserId = UserId, i.RalrovanMMSId = RalrovanMMSId,
        i.FrmOrder = FrmOrder, i.Text = Text, i.Duration = Duration, i.VisualContent = VisualContent,
        i.SoundTrack = SoundTrack
    WHERE i.ItemId = ItemId;
END//

CREATE PROCEDURE CaldetixTargetedMMSItem_GetList_ByMMSId(MMSId INT)
BEGIN
    SELECT * FROM CaldetixTargetedMMSItem i WHERE i.MMSId = MMSId ORDER BY i.FrmOrder, i.ItemId;
END//

CREATE TABLE CaldetixTargetedMsgReports (
    ReportId INT AUTO_INCREMENT PRIMARY KEY,
    MessageType INT,
    PushId VARCHAR(100),
    TargetedMMSId INT,
    RalrovanMMSId INT,
    UserId INT,
    PushDate DATETIME,
    SendDate DATETIME,
    PushXML TEXT,
    Matches TEXT,
    Status VARCHAR(50),
    SentCount VARCHAR(50),
    RDate VARCHAR(50),
    RHour VARCHAR(50),
    RStartCount VARCHAR(50),
    RSentCount VARCHAR(50),
    RDeliveredCount VARCHAR(50)
)//

CREATE PROCEDURE CaldetixTargetedMsgReports_Create(INOUT ReportId INT, MessageType INT, PushId VARCHAR(100),
    TargetedMMSId INT, RalrovanMMSId INT, UserId INT, PushDate DATETIME, SendDate DATETIME, PushXML TEXT,
    Matches TEXT, Status VARCHAR(50), SentCount VARCHAR(50), RDate VARCHAR(50), RHour VARCHAR(50),
    RStartCount VARCHAR(50), RSentCount VARCHAR(50), RDeliveredCount VARCHAR(50))
BEGIN
    INSERT INTO CaldetixTargetedMsgReports (MessageType, PushId, TargetedMMSId, RalrovanMMSId, UserId, PushDate,
        SendDate, PushXML, Matches, Status, SentCount, RDate, RHour, RStartCount, RSentCount, RDeliveredCount)
    VALUES (MessageType, PushId, TargetedMMSId, RalrovanMMSId, UserId, PushDate, SendDate, PushXML, Matches,
        Status, SentCount, RDate, RHour, RStartCount, RSentCount, RDeliveredCount);
    SET ReportId = LAST_INSERT_ID();
END//

CREATE PROCEDURE CaldetixTargetedMsgReports_Read(ReportId INT)
BEGIN
    SELECT * FROM CaldetixTargetedMsgReports r WHERE r.ReportId = ReportId;
END//

CREATE PROCEDURE CaldetixTargetedMsgReports_Update(ReportId INT, MessageType INT, PushId VARCHAR(100),
    TargetedMMSId INT, RalrovanMMSId INT, UserId INT, PushDate DATETIME, SendDate DATETIME, PushXML TEXT,
    Matches TEXT, Status VARCHAR(50), SentCount VARCHAR(50), RDate VARCHAR(50), RHour VARCHAR(50),
    RStartCount VARCHAR(50), RSentCount VARCHAR(50), RDeliveredCount VARCHAR(50))
BEGIN
    UPDATE CaldetixTargetedMsgReports r SET r.MessageType = MessageType, r.PushId = PushId,
        r.TargetedMMSId = TargetedMMSId, r.RalrovanMMSId = RalrovanMMSId, r.UserId = UserId, r.PushDate = PushDate,
        r.SendDate = SendDate, r.PushXML = PushXML, r.Matches = Matches, r.Status = Status, r.SentCount = SentCount,
        r.RDate = RDate, r.RHour = RHour, r.RStartCount = RStartCount, r.RSentCount = RSentCount,
        r.RDeliveredCount = RDeliveredCount
    WHERE r.ReportId = ReportId;
END//

CREATE PROCEDURE CaldetixTargetedMsgReports_GetList_ByUserId(UserId INT)
BEGIN
    SELECT * FROM CaldetixTargetedMsgReports r WHERE r.UserId = UserId ORDER BY r.ReportId DESC;
END//

DELIMITER ;
