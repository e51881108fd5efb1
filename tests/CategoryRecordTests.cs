/*
 * Checks categories, the per-app category tree, filing packages in categories, operation records
 * and how receivers' and the sender's records close a package, the all-or-nothing handling of
 * record batches, and a package written to an XML file and read back. Each test sends a fresh
 * package built by NewPackage on its own database from DatabaseTest, and checks the outcome
 * through inboxes, outboxes and reads of the stored package.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace VALRELIO.Services.FileExchange.Tests
{
    public class CategoryRecordTests : DatabaseTest
    {
        private readonly IFilePackageCategory Categories = FileExchangeFactoty.GetFilePackageCategory();
        private readonly IFileRecord Records = FileExchangeFactoty.GetFileRecord();

        /// <summary>
        /// Every category built here belongs to user 1 and, unless told otherwise, to the test app.
        /// </summary>
        private static FilePackageCategoryInfo Category(string id, string parentID, string appID = App)
        {
            return new FilePackageCategoryInfo { PackageCatgID = id, PackageCatgName = "Name " + id, ParentPackageCatgID = parentID, AppID = appID, UserID = 1 };
        }

        /// <summary>
        /// Builds one records document from a single user, with one record per object type, a
        /// random GUID as each record's ID and operationType 2; RecordXml(id, 101, 3, 1) gives two
        /// records, of types 3 and 1.
        /// </summary>
        private static string RecordXml(string packageID, long userID, params int[] objectTypes)
        {
            string records = "";
            foreach (int objectType in objectTypes)
            {
                records += string.Format("<record id=\"{0}\" recordObjectType=\"{1}\" packageID=\"{2}\" operationType=\"2\" Plat=\"p\" " +
                    "userID=\"{3}\" userCode=\"u{3}\" userName=\"User {3}\" clientUploadIP=\"10.0.0.1\" clientUploadIPv6=\"::1\" />",
                    Guid.NewGuid(), objectType, packageID, userID);
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><records>" + records + "</records>";
        }

        /// <summary>
        /// Keeps the order of the records, so the Assert.Equal calls below also check the order
        /// they come back in.
        /// </summary>
        private List<string> RecordIDs(List<FileRecordInfo> records)
        {
            return records.ConvertAll(r => r.RecordID);
        }

        [Fact]
        public void CategoriesAreStoredListedAndRemoved()
        {
            Assert.Equal(1, Categories.Insert(Category("c1", "root")));
            Assert.Equal(1, Categories.Insert(Category("c2", "c1")));
            // c3 belongs to the calendar app, so the list for the test app at the next step is
            // expected to hold only c1 and c2.
            Assert.Equal(1, Categories.Insert(Category("c3", "root", "calendar")));
            FilePackageCategoryInfo changed = Category("c2", "c1");
            changed.PackageCatgName = "Renamed";

            Assert.Equal(1, Categories.Update(changed));

            Assert.Equal("Renamed", Categories.GetSingleFilePackageCategoryByGuid("c2").PackageCatgName);
            Assert.Equal(new[] { "c1", "c2" }, Categories.GetFilePackageCategoryList(App).ConvertAll(c => c.PackageCatgID));
            // Only direct children are expected, so c2 is the single one under c1.
            Assert.Equal("c2", Assert.Single(Categories.GetFilePackageCategoryListByParentGuid("c1")).PackageCatgID);
            Assert.Equal(1, Categories.Delete("c2"));
            Assert.Null(Categories.GetSingleFilePackageCategoryByGuid("c2"));
        }

        [Fact]
        public void AppCategoryTreeKeepsToAppUserAndFlags()
        {
            // A null parent is expected to come back as "root" in the tree.
            Assert.Equal(1, Bll.FilePackageCategory.AddAppPackageCategory(App, 1, "a", "b", "c", "c1", "Work", "", null, 0));
            Bll.FilePackageCategory.AddAppPackageCategory(App, 1, "a", "b", "c", "c2", "Drafts", "", "c1", 0);
            // c3 differs in user, c4 in the first of the three string arguments and c5 in app, so
            // none of them is expected in the tree read below.
            Bll.FilePackageCategory.AddAppPackageCategory(App, 2, "a", "b", "c", "c3", "Other user", "", null, 0);
            Bll.FilePackageCategory.AddAppPackageCategory(App, 1, "x", "b", "c", "c4", "Other flag", "", null, 0);
            Bll.FilePackageCategory.AddAppPackageCategory("calendar", 1, "a", "b", "c", "c5", "Other app", "", null, 0);

            PackageCategory tree = Categories.GetAppPackageCategoryList(App, 1, "a", "b", "c");

            // c2 is not a top-level entry but sits in c1's SubCategoryList.
            FilePackageCategoryInfo work = Assert.Single(tree.FilePackageCategoryList);
            Assert.Equal("root", work.ParentPackageCatgID);
            Assert.Equal("c2", Assert.Single(work.SubCategoryList).PackageCatgID);
            string xml = tree.SerializeToXmlStr();
            // The tree serializes as nested category elements, the child element starting inside
            // its parent's.
            Assert.Contains("<packageCategory><category id=\"c1\" name=\"Work\" parentID=\"root\" desc=\"\" dispOrder=\"0\"><category id=\"c2\"", xml);
        }

        [Fact]
        public void PackageMovesIntoAndOutOfCategory()
        {
            string id = Send(NewPackage("Reports", Users("101")));

            // The test never inserts category c1, so filing is expected to work without a category
            // row.
            Assert.Equal(1, Categories.ModifyPackageCategory(id, "c1"));

            // A filed package is expected to leave the sender's outbox.
            Assert.Empty(Packages.GetOutboxPackageList(1, App, false));
            // Passing true brings back the package's folders and files as well.
            FilePackageInfo filed = Assert.Single(Categories.GetCategoryPackageList("c1", true));
            Assert.Equal("Docs", Assert.Single(filed.packageContent.FolderList).FolderName);
            Assert.Equal(1, Categories.DeletePackageFromCategory(id, "c1"));
            Assert.Empty(Categories.GetCategoryPackageList("c1", false));
        }

        [Fact]
        public void RecordsAreStoredWithTheirNames()
        {
            FilePackageInfo sent = NewPackage("Reports", Users("101"));
            string id = Send(sent);
            string docsID = sent.packageContent.FolderList[0].FolderID;
            // The record names no package, folder or file by name; it holds only IDs, file 2 being
            // b.txt in Docs.
            var record = new FileRecordInfo { RecordID = "r1", RecordObjectType = 3, PackageID = id, FolderID = docsID, FileID = 2, OperationType = 2, OperatorUserID = 101 };

            Assert.Equal(1, Records.Insert(record));
            record.OperationType = 30;
            Assert.Equal(1, Records.Update(record));

            // The stored record is expected to come back carrying the names of the package, folder
            // and file its IDs point to.
            FileRecordInfo stored = Records.GetFileRecord("r1");
            Assert.Equal(30, stored.OperationType);
            Assert.Equal("Reports", stored.PackageName);
            Assert.Equal("Docs", stored.FolderName);
            Assert.Equal("b.txt", stored.FileName);
            Assert.Equal(1, Records.Delete("r1"));
            Assert.Null(Records.GetFileRecord("r1"));
        }

        [Fact]
        public void FolderAndFileRecordsIncludeThoseAboveThem()
        {
            FilePackageInfo sent = NewPackage("Reports", Users("101"));
            string id = Send(sent);
            FolderInfo docs = sent.packageContent.FolderList[0];
            string draftsID = docs.SubFolderList[0].FolderID;
            // Object type 1 marks a package record, 2 a folder record and 3 a file record, as used
            // here.
            Records.Insert(new FileRecordInfo { RecordID = "package", RecordObjectType = 1, PackageID = id });
            Records.Insert(new FileRecordInfo { RecordID = "docs", RecordObjectType = 2, PackageID = id, FolderID = docs.FolderID });
            Records.Insert(new FileRecordInfo { RecordID = "drafts", RecordObjectType = 2, PackageID = id, FolderID = draftsID });
            Records.Insert(new FileRecordInfo { RecordID = "c.txt", RecordObjectType = 3, PackageID = id, FolderID = draftsID, FileID = 3 });
            // a.txt sits directly under the "root" folder ID.
            Records.Insert(new FileRecordInfo { RecordID = "a.txt", RecordObjectType = 3, PackageID = id, FolderID = "root", FileID = 1 });

            Assert.Equal(5, Records.GetPackageOperateRecord(id).Count);
            // For Drafts the result is expected to run top-down from the package record through
            // its parent Docs to itself, without the file record inside it.
            Assert.Equal(new[] { "package", "docs", "drafts" }, RecordIDs(Records.GetFolderOperateRecord(id, draftsID)));
            Assert.Equal(new[] { "package", "docs", "drafts", "c.txt" }, RecordIDs(Records.GetFileOperateRecord(id, 3)));
            // A root file has no folder records above it, only the package record and its own.
            Assert.Equal(new[] { "package", "a.txt" }, RecordIDs(Records.GetFileOperateRecord(id, 1)));
        }

        [Fact]
        public void PackageLeavesInboxesOnceEveryRecipientIsDone()
        {
            string id = Send(NewPackage("Reports", Users("101,102")));

            // With 102 still to act, the closing check is expected to give 0 and the package to
            // stay in 102's inbox.
            Assert.Equal(1, Records.RecordPackageDownloadOrDelete(101, "2", id));
            Assert.Equal(0, Records.RecordDeleteOrRefuseOrDownloadByReceiver(id));
            Assert.Empty(Inbox(101));
            Assert.Equal(new[] { "Reports" }, Inbox(102));

            Records.RecordPackageDownloadOrDelete(102, "2", id);
            // Once every recipient has acted it gives 1, and the package is expected to be gone
            // both from 102's inbox and as stored content.
            Assert.Equal(1, Records.RecordDeleteOrRefuseOrDownloadByReceiver(id));
            Assert.Empty(Packages.GetInboxPackageList(102, App, false));
            Assert.Null(Packages.GetPackageContent(id, false));
        }

        [Fact]
        public void ReceiversNoticesMarkThemDoneAndCloseThePackage()
        {
            string id = Send(NewPackage("Reports", Users("101,102")));

            // One call storing two records is expected to give 1 and to mark 101 done.
            Assert.Equal(1, Records.SendPackageOperateRecord(RecordXml(id, 101, 3, 1)));
            Assert.Empty(Inbox(101));
            Assert.Equal(new[] { "Reports" }, Inbox(102));

            Assert.True(Records.SendPackageOperateRecord(RecordXml(id, 102, 1)) > 0);
            Assert.Empty(Inbox(102));
            // Two records from 101 and one from 102 give the three records kept for the package.
            Assert.Equal(3, Records.GetPackageOperateRecord(id).Count);
        }

        [Fact]
        public void SenderDeletesPackageByRecord()
        {
            string id = Send(NewPackage("Reports", Users("101")));

            // The record's user is the sender, 1, as set by NewPackage.
            Assert.Equal(1, Records.RecordPackageDeleteBySender(RecordXml(id, 1, 1)));

            Assert.Null(Packages.GetPackageContent(id, false));
            Assert.Empty(Inbox(101));
            // The record's userID attribute is expected as OperatorUserID, and the record is
            // expected to outlive the package it deletes.
            Assert.Equal(1, Assert.Single(Records.GetPackageOperateRecord(id)).OperatorUserID);
        }

        [Fact]
        public void RecordBatchThatFailsStoresNothing()
        {
            string id = Send(NewPackage("Reports", Users("101")));

            // Text that is not XML and a cut-off document both give 0.
            Assert.Equal(0, Records.SendPackageOperateRecord("not xml"));
            Assert.Equal(0, Records.RecordPackageDeleteBySender("<records><record id=\"x\""));
            // A good record followed by one whose type is not a number.
            string halfBad = RecordXml(id, 101, 3, 0).Replace("recordObjectType=\"0\"", "recordObjectType=\"x\"");
            // The good first record must not be kept when the second one fails.
            Assert.Equal(0, Records.SendPackageOperateRecord(halfBad));
            Assert.Equal(0, Records.RecordPackageDeleteBySender(halfBad));

            Assert.Empty(Records.GetPackageOperateRecord(id));
            // The package still in 101's inbox shows that no part of the failed batch marked 101
            // done.
            Assert.Equal(new[] { "Reports" }, Inbox(101));
        }

        [Fact]
        public void PackageWrittenToFileReadsBack()
        {
            // GetTempFileName creates an empty file, which the finally block removes even when an
            // assertion fails.
            string path = System.IO.Path.GetTempFileName();
            try
            {
                Xml.XmlSerialize(path, NewPackage("Reports", Users("101,102")));

                FilePackageInfo package = Xml.XmlFileDeserialize<FilePackageInfo>(path);

                Assert.Equal("Reports", package.PackageName);
                // A comma-separated user list stays one target with one string, not one target per
                // user.
                Assert.Equal("101,102", Assert.Single(package.TargetList).UserID);
                Assert.Equal("c.txt", package.packageContent.FolderList[0].SubFolderList[0].FileList[0].FileName);
                Assert.Equal("a.txt", Assert.Single(package.packageContent.RootFileList).FileName);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }
    }
}
