/*
 * Base class of the database tests: each test object points the FILEEXCHANGE_CONNECTION variable
 * at a new temporary SQLite file, loads Schema.sql and Stubs.sql into it, and deletes the file in
 * Dispose. Its helpers build a fixed three-file package, send it, list inboxes, add org members
 * and count package rows. Because the connection setting is a process-wide environment variable,
 * the assembly attribute turns off parallel tests so that two tests never switch each other's
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.Sqlite;
using VALRELIO.Services.GSqlWraper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALRELIO.Services.FileExchange.Tests
{
    /// <summary>
    /// Each test runs on a new temporary database file that gets the schema of src/ and stubs/,
    /// as a deployment would.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// The app ID of every package from NewPackage and the app whose inbox Inbox lists.
        /// </summary>
        protected const string App = "mail";

        /// <summary>
        /// RowCounts gives its counts in this order, and tests compare them with new long[6], so
        /// adding a table here changes that length too.
        /// </summary>
        private static readonly string[] PackageTables =
        {
            "T_FEX_PACKAGE", "T_FEX_FOLDER", "T_FEX_FILE", "T_FEX_PACKAGE_TARGET", "T_FEX_PACKAGE_TARGET_USERS", "T_FEX_RECORD"
        };

        /// <summary>
        /// xUnit creates a new test object for every test, so each test gets its own file.
        /// </summary>
        private readonly string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

        protected readonly IFilePackage Packages = FileExchangeFactoty.GetFilePackage();

        protected DatabaseTest()
        {
            // The variable must be set before the first DB call, as the data wrapper reads it each
            // time it opens a connection; the scripts come from the working folder here.
            Environment.SetEnvironmentVariable("FILEEXCHANGE_CONNECTION", "Data Source=" + path);
            DB.ExecuteNonQuery(System.IO.File.ReadAllText("Schema.sql"), null);
            DB.ExecuteNonQuery(System.IO.File.ReadAllText("Stubs.sql"), null);
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep the file open, which would make the Delete fail.
            SqliteConnection.ClearAllPools();
            System.IO.File.Delete(path);
        }

        protected static void AddMember(OrgObjectType orgType, long orgID, long userID)
        {
            DB.ExecuteNonQuery("INSERT INTO T_ORG_MEMBER (F_ORG_TYPE, F_ORG_ID, F_USER_ID) VALUES (:F_ORG_TYPE, :F_ORG_ID, :F_USER_ID)", p =>
            {
                p.AddWithValue("F_ORG_TYPE", DbType.Int32, orgType);
                p.AddWithValue("F_ORG_ID", DbType.Int64, orgID);
                p.AddWithValue("F_USER_ID", DbType.Int64, userID);
            });
        }

        /// <summary>
        /// The number of rows of the package in each table that holds packages' rows, or of all
        /// packages for a null ID.
        /// </summary>
        protected static long[] RowCounts(string packageID)
        {
            // A null ID drops the WHERE clause, so each count covers all packages; after a failed
            // send, six zeros show no table kept a row.
            return Array.ConvertAll(PackageTables, table => Convert.ToInt64(DB.ExecuteDataSet(
                "SELECT COUNT(*) FROM " + table + (packageID == null ? "" : " WHERE F_PACKAGE_ID=:F_PACKAGE_ID"),
                p => p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID)).Tables[0].Rows[0][0]));
        }

        /// <summary>
        /// One target holding a comma-separated list of user IDs, such as "101,102".
        /// </summary>
        protected static FilePackageTargetInfo Users(string userIDs)
        {
            return new FilePackageTargetInfo { IsTrustPlat = true, UserID = userIDs };
        }

        protected static FilePackageTargetInfo Org(OrgObjectType orgType, long orgID)
        {
            return new FilePackageTargetInfo { OrgType = (int)orgType, OrgID = orgID };
        }

        /// <summary>
        /// A package of sender 1: folder Docs with b.txt and sub-folder Drafts with c.txt, and the
        /// root file a.txt.
        /// </summary>
        protected static FilePackageInfo NewPackage(string title, params FilePackageTargetInfo[] targets)
        {
            // The files weigh 100, 200 and 300, so a package totals 600. No IDs are set here;
            // tests read the package, folder and target IDs from this object after Send.
            return new FilePackageInfo
            {
                PackageName = title,
                AppID = App,
                SourceUploadUserID = 1,
                UploadTime = "2026-12-01 09:30:00",
                TargetList = new List<FilePackageTargetInfo>(targets),
                packageContent = new PackageContent
                {
                    FolderList = new List<FolderInfo>
                    {
                        new FolderInfo
                        {
                            FolderName = "Docs",
                            FileList = new List<FileInfo> { new FileInfo { FileID = 2, FileName = "b.txt", FileSize = 200 } },
                            SubFolderList = new List<FolderInfo>
                            {
                                new FolderInfo
                                {
                                    FolderName = "Drafts",
                                    FileList = new List<FileInfo> { new FileInfo { FileID = 3, FileName = "c.txt", FileSize = 300 } }
                                }
                            }
                        }
                    },
                    RootFileList = new List<FileInfo> { new FileInfo { FileID = 1, FileName = "a.txt", FileSize = 100 } }
                }
            };
        }

        /// <summary>
        /// Sends the package and gives its ID.
        /// </summary>
        protected string Send(FilePackageInfo package)
        {
            // Fails the test at once when the send gives 0.
            Assert.True(Packages.SendoutPackage(package) > 0);
            return package.PackageID;
        }

        protected List<string> Inbox(long userID)
        {
            // Only packages of the test app count, read without their content.
            return Packages.GetInboxPackageList(userID, App, false).ConvertAll(p => p.PackageName);
        }
    }
}
