-- The tests' data: ids from 9001 up, replaced on every load.
DELETE FROM tbUserMaster WHERE UserID >= 9001;
DELETE FROM tbCustMaster WHERE CustID >= 9001;
DELETE FROM tbChallanMaster WHERE ChallanID >= 9001;
DELETE FROM tbSpecification WHERE SpecID >= 9001;
DELETE FROM tbGradeMaster WHERE GradeID >= 9001;
DELETE FROM tbChallanItem WHERE ItemID >= 9001;
DELETE FROM tbTestTypeMaster WHERE TestTypeID >= 9001;
DELETE FROM tbTestParaMaster WHERE ParaID >= 9001;
DELETE FROM tbSampleTest WHERE TestID >= 9001;
DELETE FROM tbSampleTestType WHERE TestID >= 9001;
DELETE FROM tbSampleTestDetails WHERE ItemID >= 9001;
DELETE FROM tbTestMethod WHERE TestID >= 9001;

INSERT INTO tbUserMaster (UserID, UserNm, Password, UserRole) VALUES
    (9001, 'officer', 'officer-pw', 'Reviewing Officer'),
    (9002, 'staff', 'staff-pw', 'Office Staff'),
    (9003, 'tester', 'tester-pw', 'Testing Personnel');

INSERT INTO tbCustMaster (CustID, CustNm, CustAddress) VALUES (9001, 'Acme Castings', ', 4 Foundry Road');
INSERT INTO tbSpecification (SpecID, SpecNm) VALUES (9001, 'IS 2062');
INSERT INTO tbGradeMaster (GradeID, SpecID, GradeCode) VALUES (9001, 9001, 'E250'), (9002, 9001, 'E350');

-- 9001: one item released, one tested; 9002: one item tested; 9003: one item released.
INSERT INTO tbChallanMaster (ChallanID, CustID, Cust_ChallanNo, Cust_ChallanDate, ChallanDate) VALUES
    (9001, 9001, 'CH-77', '2026-03-05', '2026-03-06'),
    (9002, 9001, 'CH-78', '2026-04-01', '2026-04-02'),
    (9003, 9001, 'CH-79', '2026-05-01', '2026-05-02');
INSERT INTO tbChallanItem (ItemID, ChallanID, ItemNm, ItemDescription, Specification, Grade, Status, StatusDate) VALUES
    (9001, 9001, 'LR-101', 'MS Plate 12 mm', 9001, '9001', 'Released', '2026-03-10'),
    (9002, 9001, 'LR-102', 'MS Plate 16 mm', 9001, '9001', 'Tested', '2026-03-09'),
    (9003, 9002, 'LR-201', 'MS Rod 20 mm', 9001, '9001', 'Tested', '2026-04-05'),
    (9004, 9003, 'LR-301', 'MS Angle 50 mm', 9001, '9001,9002', 'Released', '2026-05-07');

INSERT INTO tbTestTypeMaster (TestTypeID, TestTypeNm) VALUES (9001, 'Tensile Test');
INSERT INTO tbTestParaMaster (ParaID, TestTypeID, ParaNm, Unit, ParaDataType, MinValue, `MaxValue`) VALUES
    (9001, 9001, 'Yield Strength', 'MPa', 1, 250, 0),
    (9002, 9001, 'Tensile Strength', 'MPa', 1, 410, 550),
    (9003, 9001, 'Elongation', '%', 1, 0, 23),
    (9004, 9001, 'Hardness', 'HB', 1, NULL, NULL),
    (9005, 9001, 'Fracture', NULL, 2, NULL, NULL);

INSERT INTO tbSampleTest (TestID, ItemID) VALUES (9001, 9001), (9002, 9002), (9003, 9003), (9004, 9004);
INSERT INTO tbSampleTestType (TestID, TestTypeID, Quantity) VALUES (9001, 9001, 2), (9002, 9001, 1), (9003, 9001, 1), (9004, 9001, 1);
INSERT INTO tbSampleTestDetails (ItemID, TestTypeID, ParaID, SampleIterationNo, Result) VALUES
    (9001, 9001, 9001, 1, '310'), (9001, 9001, 9001, 2, '305.5'),
    (9001, 9001, 9002, 1, '450'), (9001, 9001, 9002, 2, '460'),
    (9001, 9001, 9005, 1, 'Ductile'), (9001, 9001, 9005, 2, 'Ductile'),
    (9002, 9001, 9001, 1, '240');
INSERT INTO tbTestMethod (TestID, TestTypeID, TestMethodNm, Remark, UserID) VALUES
    (9001, 9001, 'IS 1608', 'Satisfactory', 9003),
    (9002, 9001, 'IS 1608', 'Not satisfactory', 9003),
    (9003, 9001, 'IS 1608', 'Satisfactory', 9003),
    (9004, 9001, 'IS 1608', 'Satisfactory', 9003);
