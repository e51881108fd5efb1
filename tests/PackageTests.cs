/*
 * Checks sending and who receives a package through user lists, department, role and user targets,
 * the rollback of a send that fails part way, reading lists, packages and folders with or without
 * content, cancelling, updating and deleting packages, the sender's changes to targets and users,
 * storage totals, and single file and folder operations. Each test runs on its own fresh database
 * from DatabaseTest and mostly judges the outcome by the names in users' inboxes.
 */
using System.Collections.Generic;
using Xunit;

namespace VALRELIO.Services.FileExchange.Tests
{
    public class PackageTests : DatabaseTest
    {
        [Fact]
        public void SentPackageReachesNamedUsersAndDepartmentMembers()
        {
            // Department 7's members live in T_ORG_MEMBER, from which the org service gets them.
            AddMember(OrgObjectType.Dept, 7, 201);
            AddMember(OrgObjectType.Dept, 7, 202);

            Send(NewPackage("Reports", Users("101,102"), Org(OrgObjectType.Dept, 7)));

            foreach (long user in new long[] { 101, 102, 201, 202 })
            {
                // Named users and department members are each expected to hold the one package.
                Assert.Equal(new[] { "Reports" }, Inbox(user));
            }
            Assert.Empty(Inbox(999));
        }

        [Fact]
        public void PackageSentAsXmlReachesRecipientAndReadsBack()
        {
            string xml = NewPackage("Reports", Users("101")).SerializeToXmlStr();

            // This overload of SendoutPackage takes the package as XML text.
            Assert.True(new Bll.FilePackage().SendoutPackage(xml) > 0);

            Assert.Equal(new[] { "Reports" }, Inbox(101));
            // The content is read back from the sent XML itself, so these checks cover the XML
            // round trip of nested folders and files.
            FolderInfo docs = Xml.XmlDeserialize<FilePackageInfo>(xml).packageContent.FolderList[0];
            Assert.Equal("Docs", docs.FolderName);
            Assert.Equal("b.txt", docs.FileList[0].FileName);
            Assert.Equal("c.txt", docs.SubFolderList[0].FileList[0].FileName);
        }

        [Fact]
        public void SendRollsBackWhenItFailsHalfWay()
        {
            // The second target holds an empty ID between its commas; the send is expected to give
            // 0.
            Assert.Equal(0, Packages.SendoutPackage(NewPackage("Reports", Users("101"), Users("101,,102"))));

            // Six zeros show that no row of the package, its folders, files or its first target
            // outlived the failure.
            Assert.Equal(new long[6], RowCounts(null));
        }

        [Fact]
        public void PackageWithOnlyAnEmptyFolderIsReportedSent()
        {
            // The content is replaced by a single folder with no files.
            FilePackageInfo package = NewPackage("Reports", Users("101"));
            package.packageContent = new PackageContent { FolderList = new List<FolderInfo> { new FolderInfo { FolderName = "Empty" } } };

            Send(package);

            Assert.Equal(new[] { "Reports" }, Inbox(101));
        }

        [Fact]
        public void RoleAndUserTargetsReachTheirUsersOnly()
        {
            AddMember(OrgObjectType.Role, 5, 301);
            // 302 is in a department with the same number 5, so it must not receive a package sent
            // to role 5.
            AddMember(OrgObjectType.Dept, 5, 302);

            // A user target carries the user's ID as its OrgID.
            Send(NewPackage("Reports", Org(OrgObjectType.Role, 5), Org(OrgObjectType.User, 401)));

            Assert.Equal(new[] { "Reports" }, Inbox(301));
            Assert.Equal(new[] { "Reports" }, Inbox(401));
            Assert.Empty(Inbox(302));
        }

        [Fact]
        public void ListsRebuildContentOnlyWhenAsked()
        {
            Send(NewPackage("Reports", Users("101,102")));
            FilePackageInfo other = NewPackage("Other app", Users("101"));
            other.AppID = "calendar";
            Send(other);

            // Both the sender's outbox and the recipient's inbox are read with true, and each is
            // expected to rebuild targets and the nested folder tree.
            foreach (List<FilePackageInfo> list in new[] { Packages.GetOutboxPackageList(1, App, true), Packages.GetInboxPackageList(101, App, true) })
            {
                FilePackageInfo package = Assert.Single(list);
                Assert.Equal("Reports", package.PackageName);
                Assert.Equal(new[] { "101,102" }, package.TargetList.ConvertAll(t => t.UserID));
                // Root files come back with the folder ID "root".
                Assert.Equal("root", Assert.Single(package.packageContent.RootFileList).FolderID);
                FolderInfo docs = Assert.Single(package.packageContent.FolderList);
                Assert.Equal("b.txt", Assert.Single(docs.FileList).FileName);
                Assert.Equal("c.txt", Assert.Single(Assert.Single(docs.SubFolderList).FileList).FileName);
            }
            // With false, the list leaves targets and content null.
            FilePackageInfo bare = Assert.Single(Packages.GetOutboxPackageList(1, App, false));
            Assert.Null(bare.TargetList);
            Assert.Null(bare.packageContent);
        }

        [Fact]
        public void CancelledPackageLeavesOutboxAndInbox()
        {
            string id = Send(NewPackage("Reports", Users("101")));

            // Deleting the package is expected to take it out of the outbox and the recipient's
            // inbox.
            Assert.Equal(1, Packages.Delete(id));

            Assert.Empty(Packages.GetOutboxPackageList(1, App, false));
            Assert.Empty(Inbox(101));
        }

        [Fact]
        public void ReadsPackageAndFolderWithOrWithoutContent()
        {
            FilePackageInfo sent = NewPackage("Reports", Users("101"));
            Send(sent);
            string docsID = sent.packageContent.FolderList[0].FolderID;

            FilePackageInfo full = Packages.GetPackageContent(sent.PackageID, true);
            Assert.Equal("Docs", Assert.Single(full.packageContent.FolderList).FolderName);
            Assert.Null(Packages.GetPackageContent(sent.PackageID, false).packageContent);
            FolderInfo docs = Packages.GetFolderContent(docsID, true);
            Assert.Equal("b.txt", Assert.Single(docs.FileList).FileName);
            Assert.Equal("Drafts", Assert.Single(docs.SubFolderList).FolderName);
            Assert.Null(Packages.GetFolderContent(docsID, false).FileList);
            // An unknown ID gives null rather than an empty package or folder.
            Assert.Null(Packages.GetPackageContent("unknown", true));
            Assert.Null(Packages.GetFolderContent("unknown", true));
        }

        [Fact]
        public void UpdateChangesStoredPackage()
        {
            string id = Send(NewPackage("Reports", Users("101")));
            // Read without content, so Update is handed only the package's own fields.
            FilePackageInfo package = Packages.GetPackageContent(id, false);
            package.PackageName = "Final reports";

            Assert.Equal(1, Packages.Update(package));

            Assert.Equal("Final reports", Packages.GetPackageContent(id, false).PackageName);
        }

        [Fact]
        public void DeleteAllFilePackageRemovesOnlyThatPackage()
        {
            string id = Send(NewPackage("Reports", Users("101")));
            string kept = Send(NewPackage("Kept", Users("101")));
            // The record gives the package a row in T_FEX_RECORD too, so all six tables are
            // checked.
            Assert.Equal(1, FileExchangeFactoty.GetFileRecord().Insert(new FileRecordInfo { RecordID = "r1", RecordObjectType = 1, PackageID = id }));
            // The second package's counts are taken before the delete and compared after it.
            long[] keptRows = RowCounts(kept);

            Assert.Equal(1, Packages.DeleteAllFilePackage(id));

            Assert.Equal(new long[6], RowCounts(id));
            Assert.Equal(keptRows, RowCounts(kept));
            // An empty ID deletes nothing and gives 0.
            Assert.Equal(0, Packages.DeleteAllFilePackage(""));
        }

        [Fact]
        public void SenderDeletesResetsAndAddsTargets()
        {
            AddMember(OrgObjectType.Dept, 7, 201);
            FilePackageInfo sent = NewPackage("Reports", Users("101"), Org(OrgObjectType.Dept, 7));
            string id = Send(sent);
            string usersTarget = sent.TargetList[0].TargetID;
            string deptTarget = sent.TargetList[1].TargetID;

            // With 2 and the users target, 101 is expected to be replaced by 102.
            Packages.ResetOrDeleteTargetUsersBySender(2, usersTarget, new FilePackageTargetInfo { TargetID = usersTarget, PackageID = id, IsTrustPlat = true, UserID = "102" });
            Assert.Empty(Inbox(101));
            Assert.Equal(new[] { "Reports" }, Inbox(102));

            // With 3 and no target ID, a new target t3 is expected to add user 103.
            Packages.ResetOrDeleteTargetUsersBySender(3, null, new FilePackageTargetInfo { TargetID = "t3", PackageID = id, IsTrustPlat = true, UserID = "103" });
            Assert.Equal(new[] { "Reports" }, Inbox(103));

            // With 1 and the department target, its member 201 is expected to lose the package
            // while 102, on the other target, keeps it.
            Packages.ResetOrDeleteTargetUsersBySender(1, deptTarget, new FilePackageTargetInfo { PackageID = id });
            Assert.Empty(Inbox(201));
            Assert.Equal(new[] { "Reports" }, Inbox(102));
        }

        [Fact]
        public void DeletingTheLastTargetClosesThePackage()
        {
            FilePackageInfo sent = NewPackage("Reports", Users("101"));
            string id = Send(sent);

            // Deleting the only target is expected to remove the package as well.
            Packages.ResetOrDeleteTargetUsersBySender(1, sent.TargetList[0].TargetID, new FilePackageTargetInfo { PackageID = id });

            Assert.Null(Packages.GetPackageContent(id, false));
        }

        [Fact]
        public void SenderWithdrawsAndAddsUsers()
        {
            FilePackageInfo sent = NewPackage("Reports", Users("101,102"));
            string id = Send(sent);
            string target = sent.TargetList[0].TargetID;

            // Here the last argument, 101, is expected to lose the package, and the target's user
            // list to become "102".
            Packages.ModifyTargetUsersBySender(1, target, id, "102", "Bob", "101");
            Assert.Empty(Inbox(101));
            Assert.Equal(new[] { "Reports" }, Inbox(102));
            Assert.Equal("102", Packages.GetPackageContent(id, true).TargetList[0].UserID);

            // This time the last argument, 103, is expected to gain the package.
            Packages.ModifyTargetUsersBySender(2, target, id, "102,103", "Bob,Carl", "103");
            Assert.Equal(new[] { "Reports" }, Inbox(103));
        }

        [Fact]
        public void StorageTotalsSplitByCategory()
        {
            // Each package holds 600 bytes, from 100 plus 200 plus 300.
            string inCategory = Send(NewPackage("Filed", Users("101")));
            Send(NewPackage("Sent", Users("101")));

            FileExchangeFactoty.GetFilePackageCategory().ModifyPackageCategory(inCategory, "c1");

            // Each total is expected to be 600, the filed package counting as custom and the other
            // as sent out; user 2 sent nothing and gets 0 for both.
            Assert.Equal(600, Packages.GetUserAllSentoutFilesTotalSize(1));
            Assert.Equal(600, Packages.GetUserAllCustomFilesTotalSize(1));
            Assert.Equal(0, Packages.GetUserAllSentoutFilesTotalSize(2));
            Assert.Equal(0, Packages.GetUserAllCustomFilesTotalSize(2));
        }

        [Fact]
        public void FilesAndFoldersOfAPackageOneAtATime()
        {
            string id = Send(NewPackage("Reports", Users("101")));
            var files = new Bll.File();
            var folders = new Bll.Folder();

            // The file is inserted pointing at folder f9 before that folder exists.
            Assert.Equal(1, files.Insert(new FileInfo { FileID = 9, FileName = "d.txt", FileSize = 1, PackageID = id, FolderID = "f9" }));
            Assert.Equal(1, folders.Insert(new FolderInfo { FolderID = "f9", ParentFolderID = "root", PackageID = id, FolderName = "Extra" }));
            Assert.Equal(1, files.Update(new FileInfo { FileID = 9, FileName = "e.txt", FileSize = 2, PackageID = id, FolderID = "f9" }));
            Assert.Equal(1, folders.Update(new FolderInfo { FolderID = "f9", ParentFolderID = "root", PackageID = id, FolderName = "More" }));

            Assert.Equal("e.txt", Assert.Single(files.GetFileListByFolderID("f9")).FileName);
            Assert.Equal("e.txt", files.GetSingleFile(9, id).FileName);
            Assert.Equal("More", folders.GetSingleFolder("f9").FolderName);
            // Docs, Drafts and the new folder make three; only Docs and the new folder have "root"
            // as their parent.
            Assert.Equal(3, folders.GetFolderListByPackageID(id).Count);
            Assert.Equal(2, folders.GetFolderListByParentID(id, "root").Count);

            Assert.Equal(1, files.Delete(9, id));
            Assert.Equal(1, folders.Delete("f9"));
            // After both deletes, the list for f9 is empty rather than null.
            Assert.Empty(files.GetFileListByPackageIDAndFolderID(id, "f9"));
            Assert.Null(folders.GetSingleFolder("f9"));
        }
    }
}
