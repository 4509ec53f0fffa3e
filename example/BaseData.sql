/* The example's base data, which no BLL class writes: two people (IDs 1 and 2 in the fresh
   database) and the two courses that both must take. */
INSERT INTO "Personnel" ("FirstName", "LastName", "Status_ID", "HireDate") VALUES ('Ana', 'Pop', 1, DATEADD(-3 YEAR TO CURRENT_DATE));
INSERT INTO "Personnel" ("FirstName", "LastName", "Status_ID", "HireDate") VALUES ('Ion', 'Ene', 1, DATEADD(-5 DAY TO CURRENT_DATE));
INSERT INTO "Courses" ("CourseNumber", "CourseTitle", "Status_ID", "RecertificationRequirement_ID", "RecertificationUnit_ID", "RecertificationValue", "InitialType")
    VALUES ('S-1', 'Site safety', 1, 1, 3, 1, 'Immediately');
INSERT INTO "Courses" ("CourseNumber", "CourseTitle", "Status_ID", "RecertificationRequirement_ID", "InitialType", "GracePeriodFromHireDate")
    VALUES ('Q-1', 'Quality basics', 1, 0, 'By Hire Date', 30);
INSERT INTO "RequiredCourses" ("Personnel_ID", "Course_ID") SELECT p."PersonnelID", c."CourseID" FROM "Personnel" p CROSS JOIN "Courses" c;
