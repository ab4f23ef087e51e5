CREATE TABLE "QcUser" ("UserNo" varchar PRIMARY KEY, "UserName" varchar, "ShutOut" boolean);
CREATE TABLE "AccessRight" ("UserNo" varchar, "FunctionNo" varchar, "ItemName" varchar, PRIMARY KEY ("UserNo", "FunctionNo", "ItemName"));
INSERT INTO "AccessRight" VALUES ('admin', 'WMS_QcUser', 'New'), ('admin', 'WMS_QcUser', 'Save'), ('admin', 'WMS_QcUser', 'Cancel'), ('admin', 'WMS_QcUser', 'Exit');
