-- The laboratory's tables and the stored procedures that the site calls, for MariaDB
-- (run with lower_case_table_names=1: the site writes both tbCustMaster and tbcustmaster).
-- Only the flags that the site uses are written; a parameter that no such flag reads is accepted and left unused.

CREATE TABLE tbUserMaster (
    UserID INT AUTO_INCREMENT PRIMARY KEY,
    UserNm VARCHAR(100) NOT NULL UNIQUE,
    Password VARCHAR(100) NOT NULL,
    UserRole VARCHAR(50) NOT NULL -- 'Reviewing Officer', 'Office Staff' or 'Testing Personnel'
);

CREATE TABLE tbCustMaster (
    CustID INT AUTO_INCREMENT PRIMARY KEY,
    CustNm VARCHAR(200) NOT NULL,
    CustAddress VARCHAR(500)
);

CREATE TABLE tbChallanMaster (
    ChallanID INT AUTO_INCREMENT PRIMARY KEY,
    CustID INT NOT NULL,
    Cust_ChallanNo VARCHAR(50),
    Cust_ChallanDate DATETIME,
    ChallanDate DATETIME
);

CREATE TABLE tbSpecification (
    SpecID INT AUTO_INCREMENT PRIMARY KEY,
    SpecNm VARCHAR(200) NOT NULL
);

CREATE TABLE tbGradeMaster (
    GradeID INT AUTO_INCREMENT PRIMARY KEY,
    SpecID INT NOT NULL,
    GradeCode VARCHAR(50) NOT NULL
);

CREATE TABLE tbChallanItem (
    ItemID INT AUTO_INCREMENT PRIMARY KEY,
    ChallanID INT NOT NULL,
    ItemNm VARCHAR(100) NOT NULL,                 -- the Lab Ref
    ItemDescription VARCHAR(500),
    Specification INT,
    Grade VARCHAR(200),                           -- a comma list of GradeIDs
    Status VARCHAR(20) NOT NULL DEFAULT 'Registered', -- 'Registered', 'Tested' or 'Released'
    StatusDate DATETIME
);

CREATE TABLE tbTestTypeMaster (
    TestTypeID INT AUTO_INCREMENT PRIMARY KEY,
    TestTypeNm VARCHAR(200) NOT NULL
);

CREATE TABLE tbTestParaMaster (
    ParaID INT AUTO_INCREMENT PRIMARY KEY,
    TestTypeID INT NOT NULL,
    ParaNm VARCHAR(200) NOT NULL,
    Unit VARCHAR(50),
    ParaDataType INT,                             -- 1 = numeric
    MinValue DECIMAL(18,3) NULL,
    `MaxValue` DECIMAL(18,3) NULL
);

CREATE TABLE tbSampleTest (
    TestID INT AUTO_INCREMENT PRIMARY KEY,
    ItemID INT NOT NULL
);

CREATE TABLE tbSampleTestType (
    TestID INT NOT NULL,
    TestTypeID INT NOT NULL,
    Quantity INT NOT NULL,                        -- specimens tested
    PRIMARY KEY (TestID, TestTypeID)
);

CREATE TABLE tbSampleTestDetails (
    ItemID INT NOT NULL,
    TestTypeID INT NOT NULL,
    ParaID INT NOT NULL,
    SampleIterationNo INT NOT NULL,
    Result VARCHAR(100),
    PRIMARY KEY (ItemID, TestTypeID, ParaID, SampleIterationNo)
);

CREATE TABLE tbTestMethod (
    TestID INT NOT NULL,
    TestTypeID INT NOT NULL,
    TestMethodNm VARCHAR(200),
    Remark VARCHAR(500),
    UserID INT, -- the tester
    PRIMARY KEY (TestID, TestTypeID)
);

DELIMITER //

CREATE PROCEDURE sp_tbChallanItem (
    IN flag INT, IN ItemID INT, IN ChallanID INT, IN ItemNm VARCHAR(100), IN ItemDescription VARCHAR(500),
    IN Qty VARCHAR(20), IN Returnable VARCHAR(20), IN Specification VARCHAR(20), IN Grade VARCHAR(200),
    IN Status VARCHAR(20), IN SpecimenID VARCHAR(20), IN RegistrationDate DATETIME,
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag IN (14, 15) THEN
        SELECT i.ItemID, i.ItemNm, i.ItemDescription, i.Status
        FROM tbChallanItem i WHERE i.ChallanID = ChallanID ORDER BY i.ItemID;
    ELSEIF flag = 23 THEN
        SELECT i.ItemID, i.ItemNm, i.ItemDescription, i.Status
        FROM tbChallanItem i WHERE i.ChallanID = ChallanID AND i.Status = 'Released' ORDER BY i.ItemID;
    ELSEIF flag = 24 THEN
        SELECT DATE_FORMAT(i.StatusDate, '%d-%b-%Y') AS StatusDate
        FROM tbChallanItem i WHERE i.ItemID = ItemID AND i.Status = Status;
    END IF;
END //

CREATE PROCEDURE sp_tbSampleTestDetails (
    IN flag INT, IN TestID INT, IN ItemID INT, IN ParaID INT, IN TestTypeID INT, IN SampleIterationNo INT,
    IN Result VARCHAR(100), IN Remark VARCHAR(500),
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag IN (12, 13) THEN
        SELECT t.TestID, tt.TestTypeID, m.TestTypeNm
        FROM tbSampleTest t
        INNER JOIN tbSampleTestType tt ON tt.TestID = t.TestID
        INNER JOIN tbTestTypeMaster m ON m.TestTypeID = tt.TestTypeID
        WHERE t.ItemID = ItemID ORDER BY tt.TestTypeID;
    ELSEIF flag = 11 THEN
        SELECT d.ParaID, p.ParaDataType, d.Result
        FROM tbSampleTestDetails d
        INNER JOIN tbTestParaMaster p ON p.ParaID = d.ParaID
        WHERE d.ItemID = ItemID AND d.TestTypeID = TestTypeID AND d.ParaID = ParaID
        ORDER BY d.SampleIterationNo;
    END IF;
END //

-- flags 9 and 10 get the item's id in ParaID.
CREATE PROCEDURE sp_tbTestParaMaster (
    IN flag INT, IN ParaID INT, IN ParaNm VARCHAR(200), IN ParaNomenclature VARCHAR(200),
    IN ParaDescription VARCHAR(500), IN TestTypeID INT, IN Unit VARCHAR(50), IN ParaDataType VARCHAR(20),
    IN SetAsDefault VARCHAR(20),
    OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag IN (9, 10) THEN
        SELECT p.ParaID, p.ParaNm, p.Unit AS UnitNm, p.ParaDataType, p.MinValue, p.MaxValue
        FROM tbTestParaMaster p WHERE p.TestTypeID = TestTypeID ORDER BY p.ParaID;
    ELSEIF flag = 11 THEN
        SELECT COUNT(*) FROM tbTestParaMaster p WHERE p.TestTypeID = TestTypeID AND p.ParaDataType = 1;
    END IF;
END //

CREATE PROCEDURE sp_tbSampleTest (
    IN flag INT, IN TestID INT, IN TestedDate DATETIME, IN ItemID INT, IN Result VARCHAR(100),
    IN Remark VARCHAR(500), IN Assignedto VARCHAR(20), IN AssignedDate DATETIME, IN Department VARCHAR(20),
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 3 THEN
        SET OutParaID = (SELECT MIN(t.TestID) FROM tbSampleTest t WHERE t.ItemID = ItemID);
        SET ResultId = IF(OutParaID IS NULL, 0, 1);
    END IF;
END //

CREATE PROCEDURE sp_tbSampleTestType (
    IN flag INT, IN TestID INT, IN TestTypeID INT, IN Quantity INT,
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 3 THEN
        SELECT tt.Quantity FROM tbSampleTestType tt WHERE tt.TestID = TestID AND tt.TestTypeID = TestTypeID;
    END IF;
END //

CREATE PROCEDURE sp_tbTestMethod (
    IN flag INT, IN TestMethodID VARCHAR(20), IN TestID INT, IN TestTypeId INT, IN Remark VARCHAR(500),
    IN UserID VARCHAR(20), IN Observation VARCHAR(500), IN AssignedToRole VARCHAR(50),
    IN TestTypeStatus VARCHAR(20),
    OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 3 THEN
        SELECT m.TestMethodNm FROM tbTestMethod m WHERE m.TestID = TestID AND m.TestTypeID = TestTypeId;
    ELSEIF flag = 7 THEN
        SELECT u.UserNm, m.Remark
        FROM tbTestMethod m LEFT JOIN tbUserMaster u ON u.UserID = m.UserID
        WHERE m.TestID = TestID AND m.TestTypeID = TestTypeId;
    END IF;
END //

DELIMITER ;
