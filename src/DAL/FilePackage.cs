/*
 * Maps rows of T_FEX_PACKAGE to FilePackageInfo objects and back, using the DB wrapper's
 * ExecuteNonQuery, ExecuteAndGetInstance and ExecuteAndGetInstanceList calls with colon-prefixed
 * named parameters. Insert and Update bind every column from the info object, but they force the
 * status to PackageStatus.Normal and the delete flag to PackageDeleteFlag.UnDelete. Delete and
 * ModifyPackageStatus keep the row and set its delete flag to 1, each with its own status code.
 * DeleteAllFilePackage physically removes the package and its rows in five related tables. Every
 * read filters on F_DELETE_FLAG=0 and passes each row to GetInfoByReader, so a flagged package
 * disappears from all queries here. Each write returns 1 when the database reports affected rows
 * and 0 otherwise.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using VALRELIO.Services.GSqlWraper;
namespace VALRELIO.Services.FileExchange.DAL
{
    /// <summary>
    /// FilePackage
    /// </summary>
    public class FilePackage
    {
        public FilePackage()
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Insert(FilePackageInfo info)
		{
			// Each :NAME placeholder is filled by the AddWithValue call of the same name in the
			// lambda below, so adding a column means extending the column list, the VALUES list
			// and the lambda together.
			string sql="INSERT INTO T_FEX_PACKAGE (F_PACKAGE_ID,F_PACKAGE_NAME,F_APP_ID,F_PACKAGE_CATG_ID,F_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT,F_STATUS,F_UPLOAD_TIME,F_EXPIRED_AUTO_DELETE,F_EXPIRED_TIME,F_DELETE_TIME,F_DOWNLOAD_ALL_TIME,F_TARGET_USER_COUNT,F_SOURCE_UPLOAD_TIME,F_SOURCE_UPLOAD_IP,F_SOURCE_UPLOAD_IPV6,F_SOURCE_PLAT_ID,F_SOURCE_UPLOAD_USER_ID,F_SOURCE_UPLOAD_USER_CODE,F_SOURCE_UPLOAD_USER_NAME,F_SOURCE_ORG_ID,F_SOURCE_ORG_TYPE,F_SOURCE_ORG_NAME,F_DELETE_FLAG) VALUES ( :F_PACKAGE_ID,:F_PACKAGE_NAME,:F_APP_ID,:F_PACKAGE_CATG_ID,:F_FOLDER_COUNT,:F_FILE_TOTAL_SIZE,:F_FILE_COUNT,:F_STATUS,:F_UPLOAD_TIME,:F_EXPIRED_AUTO_DELETE,:F_EXPIRED_TIME,:F_DELETE_TIME,:F_DOWNLOAD_ALL_TIME,:F_TARGET_USER_COUNT,:F_SOURCE_UPLOAD_TIME,:F_SOURCE_UPLOAD_IP,:F_SOURCE_UPLOAD_IPV6,:F_SOURCE_PLAT_ID,:F_SOURCE_UPLOAD_USER_ID,:F_SOURCE_UPLOAD_USER_CODE,:F_SOURCE_UPLOAD_USER_NAME,:F_SOURCE_ORG_ID,:F_SOURCE_ORG_TYPE,:F_SOURCE_ORG_NAME,:F_DELETE_FLAG)";

            int rows = DB.ExecuteNonQuery(sql, p =>
            {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                p.AddWithValue("F_PACKAGE_NAME", DbType.String, info.PackageName);
                p.AddWithValue("F_APP_ID", DbType.String, info.AppID);
                p.AddWithValue("F_PACKAGE_CATG_ID", DbType.String, info.PackageCatgID);
                p.AddWithValue("F_FOLDER_COUNT", DbType.Int32, info.FolderCount);
                p.AddWithValue("F_FILE_TOTAL_SIZE", DbType.Int64, info.FileTotalSize);
                p.AddWithValue("F_FILE_COUNT", DbType.Int32, info.FileCount);
                // Status and delete flag ignore whatever the caller set on info.Status and
                // info.Delete_Flag, so a new package always starts as PackageStatus.Normal and
                // PackageDeleteFlag.UnDelete.
                p.AddWithValue("F_STATUS", DbType.Int32, PackageStatus.Normal);
                // Time strings go through GetDateTimeFormat. A null or empty string binds null,
                // and text that Convert.ToDateTime cannot parse throws FormatException out of this
                // method.
                p.AddWithValue("F_UPLOAD_TIME", DbType.DateTime, GetDateTimeFormat(info.UploadTime));
                p.AddWithValue("F_EXPIRED_AUTO_DELETE", DbType.Int32, info.ExpiredAutoDelete);
                p.AddWithValue("F_EXPIRED_TIME", DbType.DateTime, GetDateTimeFormat(info.ExpiredTime));
                p.AddWithValue("F_DELETE_TIME", DbType.DateTime, GetDateTimeFormat(info.DeleteTime));
                p.AddWithValue("F_DOWNLOAD_ALL_TIME", DbType.DateTime, GetDateTimeFormat(info.DownloadAllTime));
                p.AddWithValue("F_TARGET_USER_COUNT", DbType.Int64,info.TargetUserCount);
                // F_SOURCE_UPLOAD_TIME is filled from info.UploadTime, not info.SourceUploadTime,
                // so both time columns receive the same value.
                p.AddWithValue("F_SOURCE_UPLOAD_TIME", DbType.DateTime, GetDateTimeFormat(info.UploadTime));
                p.AddWithValue("F_SOURCE_UPLOAD_IP", DbType.String, info.SourceUploadIP);
                p.AddWithValue("F_SOURCE_UPLOAD_IPV6", DbType.String, info.SourceUploadIPV6);
                p.AddWithValue("F_SOURCE_PLAT_ID", DbType.String, info.SourcePlatID);
                p.AddWithValue("F_SOURCE_UPLOAD_USER_ID", DbType.Int64, info.SourceUploadUserID);
                p.AddWithValue("F_SOURCE_UPLOAD_USER_CODE", DbType.String, info.SourceUploadUserCode);
                p.AddWithValue("F_SOURCE_UPLOAD_USER_NAME", DbType.String, info.SourceUploadUserName);
                p.AddWithValue("F_SOURCE_ORG_ID", DbType.Int64, info.SourceOrgID);
                p.AddWithValue("F_SOURCE_ORG_TYPE", DbType.Int32, info.SourceOrgType);
                p.AddWithValue("F_SOURCE_ORG_NAME", DbType.String, info.SourceOrgName);
                p.AddWithValue("F_DELETE_FLAG", DbType.Int32, PackageDeleteFlag.UnDelete);
            });

            // Collapses the affected-row count to a flag: one inserted row gives 1, while zero or
            // a negative count gives 0.
            if (rows <= 0)
            {
                return 0;
            }

            return 1;
        }
        /// <summary>
        /// Converts a time string into a nullable DateTime for DbType.DateTime parameters. Null and
        /// empty both become null. Any other text goes through Convert.ToDateTime, which parses
        /// with the current culture and throws FormatException on text it cannot read. The strings
        /// that GetInfoByReader produces with ToString are therefore expected to parse back under
        /// the same culture.
        /// </summary>
        public DateTime? GetDateTimeFormat(string strDateTime)
        {
            if (!string.IsNullOrEmpty(strDateTime))
            {
                return Convert.ToDateTime(strDateTime);
            }

            return null;
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string packageID)
		{
            // Soft delete: the row stays in the table with F_DELETE_FLAG set to 1 and F_STATUS set
            // to 2. Because every read in this class filters on F_DELETE_FLAG=0, the package drops
            // out of all of them. The two literals are concatenated into the text, so only the
            // package ID is a bound parameter.
            string sql = "UPDATE  T_FEX_PACKAGE " +
                " SET F_DELETE_FLAG=" + 1 + ",F_STATUS =" + 2 + "" +
                "  WHERE F_PACKAGE_ID =:F_PACKAGE_ID";

            int rows = DB.ExecuteNonQuery(sql, p =>
            {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });

            // An unknown package ID matches no row and returns 0 rather than throwing.
            if (rows <= 0)
            {
                return 0;
            }

            return 1;
		}

        /// <summary>
        /// 修改文件包状态为过期
        /// </summary>
        public int ModifyPackageStatus(string packageID)
        {
            // Same shape as Delete, but it writes F_STATUS 3. The delete flag is also set to 1, so
            // a package marked this way is likewise hidden from every read here.
            string sql = "UPDATE  T_FEX_PACKAGE " +
                " SET F_DELETE_FLAG=" + 1 + ",F_STATUS =" + 3 + "" +
                "  WHERE F_PACKAGE_ID =:F_PACKAGE_ID";

            int rows = DB.ExecuteNonQuery(sql, p =>
            {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });

            if (rows <= 0)
            {
                return 0;
            }

            return 1;
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(FilePackageInfo info)
		{
			// Rewrites every column of the row with the given F_PACKAGE_ID, which only selects the
			// row and is never changed. Every field of info is written, so a partly filled object
			// overwrites stored values with empty strings, zeros or null times.
			string sql="\tUPDATE T_FEX_PACKAGE  SET F_PACKAGE_NAME=:F_PACKAGE_NAME,F_APP_ID=:F_APP_ID,F_PACKAGE_CATG_ID=:F_PACKAGE_CATG_ID,F_FOLDER_COUNT=:F_FOLDER_COUNT,F_FILE_TOTAL_SIZE=:F_FILE_TOTAL_SIZE,F_FILE_COUNT=:F_FILE_COUNT,F_STATUS=:F_STATUS,F_UPLOAD_TIME=:F_UPLOAD_TIME,F_EXPIRED_AUTO_DELETE=:F_EXPIRED_AUTO_DELETE,F_EXPIRED_TIME=:F_EXPIRED_TIME,F_DELETE_TIME=:F_DELETE_TIME,F_DOWNLOAD_ALL_TIME=:F_DOWNLOAD_ALL_TIME,F_TARGET_USER_COUNT=:F_TARGET_USER_COUNT,F_SOURCE_UPLOAD_TIME=:F_SOURCE_UPLOAD_TIME,F_SOURCE_UPLOAD_IP=:F_SOURCE_UPLOAD_IP,F_SOURCE_UPLOAD_IPV6=:F_SOURCE_UPLOAD_IPV6,F_SOURCE_PLAT_ID=:F_SOURCE_PLAT_ID,F_SOURCE_UPLOAD_USER_ID=:F_SOURCE_UPLOAD_USER_ID,F_SOURCE_UPLOAD_USER_CODE=:F_SOURCE_UPLOAD_USER_CODE,F_SOURCE_UPLOAD_USER_NAME=:F_SOURCE_UPLOAD_USER_NAME,F_SOURCE_ORG_ID=:F_SOURCE_ORG_ID,F_SOURCE_ORG_TYPE=:F_SOURCE_ORG_TYPE,F_SOURCE_ORG_NAME=:F_SOURCE_ORG_NAME,F_DELETE_FLAG=:F_DELETE_FLAG  WHERE F_PACKAGE_ID =:F_PACKAGE_ID";

		    int rows = DB.ExecuteNonQuery(sql, p =>
		    {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                p.AddWithValue("F_PACKAGE_NAME", DbType.String, info.PackageName);
                p.AddWithValue("F_APP_ID", DbType.String, info.AppID);
                p.AddWithValue("F_PACKAGE_CATG_ID", DbType.String, info.PackageCatgID);
                p.AddWithValue("F_FOLDER_COUNT", DbType.Int32, info.FolderCount);
                p.AddWithValue("F_FILE_TOTAL_SIZE", DbType.Int64, info.FileTotalSize);
                p.AddWithValue("F_FILE_COUNT", DbType.Int32, info.FileCount);
                // As in Insert, status and delete flag are set to Normal and UnDelete regardless
                // of info, overriding any flag that Delete or ModifyPackageStatus wrote on this
                // row.
                p.AddWithValue("F_STATUS", DbType.Int32, PackageStatus.Normal);
                p.AddWithValue("F_UPLOAD_TIME", DbType.DateTime, GetDateTimeFormat(info.UploadTime));
                p.AddWithValue("F_EXPIRED_AUTO_DELETE", DbType.Int32, info.ExpiredAutoDelete);
                p.AddWithValue("F_EXPIRED_TIME", DbType.DateTime, GetDateTimeFormat(info.ExpiredTime));
                p.AddWithValue("F_DELETE_TIME", DbType.DateTime, GetDateTimeFormat(info.DeleteTime));
                p.AddWithValue("F_DOWNLOAD_ALL_TIME", DbType.DateTime, GetDateTimeFormat(info.DownloadAllTime));
                p.AddWithValue("F_TARGET_USER_COUNT", DbType.Int64,info.TargetUserCount);
                p.AddWithValue("F_SOURCE_UPLOAD_TIME", DbType.DateTime, GetDateTimeFormat(info.UploadTime));
                p.AddWithValue("F_SOURCE_UPLOAD_IP", DbType.String, info.SourceUploadIP);
                p.AddWithValue("F_SOURCE_UPLOAD_IPV6", DbType.String, info.SourceUploadIPV6);
                p.AddWithValue("F_SOURCE_PLAT_ID", DbType.String, info.SourcePlatID);
                p.AddWithValue("F_SOURCE_UPLOAD_USER_ID", DbType.Int64, info.SourceUploadUserID);
                p.AddWithValue("F_SOURCE_UPLOAD_USER_CODE", DbType.String, info.SourceUploadUserCode);
                p.AddWithValue("F_SOURCE_UPLOAD_USER_NAME", DbType.String, info.SourceUploadUserName);
                p.AddWithValue("F_SOURCE_ORG_ID", DbType.Int64, info.SourceOrgID);
                p.AddWithValue("F_SOURCE_ORG_TYPE", DbType.Int32, info.SourceOrgType);
                p.AddWithValue("F_SOURCE_ORG_NAME", DbType.String, info.SourceOrgName);
                p.AddWithValue("F_DELETE_FLAG", DbType.Int32, PackageDeleteFlag.UnDelete);
            });
				
			// An ID that matches no row gives 0.
			if(rows <= 0){
				return 0;
			}
			
			return 1;
		}

        /// <summary>
        /// 根据分类ID查数据
        /// </summary>
        public List<FilePackageInfo> GetFilePackageListByCatgID(string packageCatgID)
        {
            // Returns only packages in the given category whose delete flag is 0. Each row is
            // mapped by GetInfoByReader.
            string strSql = "SELECT F_PACKAGE_ID,F_PACKAGE_NAME,F_APP_ID,F_PACKAGE_CATG_ID,F_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT,F_STATUS,F_UPLOAD_TIME,F_EXPIRED_AUTO_DELETE,F_EXPIRED_TIME,F_DELETE_TIME,F_DOWNLOAD_ALL_TIME,F_TARGET_USER_COUNT,F_SOURCE_UPLOAD_TIME,F_SOURCE_UPLOAD_IP,F_SOURCE_UPLOAD_IPV6,F_SOURCE_PLAT_ID,F_SOURCE_UPLOAD_USER_ID,F_SOURCE_UPLOAD_USER_CODE,F_SOURCE_UPLOAD_USER_NAME,F_SOURCE_ORG_ID,F_SOURCE_ORG_TYPE,F_SOURCE_ORG_NAME,F_DELETE_FLAG FROM T_FEX_PACKAGE " +
                 "  WHERE F_PACKAGE_CATG_ID=:F_PACKAGE_CATG_ID AND F_DELETE_FLAG=" + 0;
            var list = DB.ExecuteAndGetInstanceList<FilePackageInfo>(strSql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_PACKAGE_CATG_ID", DbType.String, packageCatgID);
            });
            return list;
        }

        /// <summary>
        /// Fetches one package by its ID and skips rows whose delete flag is not 0. A package
        /// flagged by Delete or ModifyPackageStatus is therefore not found, even though its row
        /// still exists.
        /// </summary>
        public FilePackageInfo GetSingleFilePackageByGuid(string packageID)
        {
            string strSql = "SELECT F_PACKAGE_ID,F_PACKAGE_NAME,F_APP_ID,F_PACKAGE_CATG_ID,F_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT,F_STATUS,F_UPLOAD_TIME,F_EXPIRED_AUTO_DELETE,F_EXPIRED_TIME,F_DELETE_TIME,F_DOWNLOAD_ALL_TIME,F_TARGET_USER_COUNT,F_SOURCE_UPLOAD_TIME,F_SOURCE_UPLOAD_IP,F_SOURCE_UPLOAD_IPV6,F_SOURCE_PLAT_ID,F_SOURCE_UPLOAD_USER_ID,F_SOURCE_UPLOAD_USER_CODE,F_SOURCE_UPLOAD_USER_NAME,F_SOURCE_ORG_ID,F_SOURCE_ORG_TYPE,F_SOURCE_ORG_NAME,F_DELETE_FLAG FROM T_FEX_PACKAGE " +
                "  WHERE F_PACKAGE_ID=:F_PACKAGE_ID AND F_DELETE_FLAG=" + 0;
            var info = DB.ExecuteAndGetInstance<FilePackageInfo>(strSql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });
            return info;
        }

        /// <summary>
        /// 发件箱
        /// </summary>
        public List<FilePackageInfo> GetOutboxPackageList(long fromUserID,string appID)
        {
            // Outbox: packages uploaded by fromUserID in appID that have no category, where both
            // NULL and an empty string count as no category. Packages that have a category are
            // returned by GetFilePackageListByCatgID.
            string strSql = "SELECT F_PACKAGE_ID,F_PACKAGE_NAME,F_APP_ID,F_PACKAGE_CATG_ID,F_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT,F_STATUS,F_UPLOAD_TIME,F_EXPIRED_AUTO_DELETE,F_EXPIRED_TIME,F_DELETE_TIME,F_DOWNLOAD_ALL_TIME,F_TARGET_USER_COUNT,F_SOURCE_UPLOAD_TIME,F_SOURCE_UPLOAD_IP,F_SOURCE_UPLOAD_IPV6,F_SOURCE_PLAT_ID,F_SOURCE_UPLOAD_USER_ID,F_SOURCE_UPLOAD_USER_CODE,F_SOURCE_UPLOAD_USER_NAME,F_SOURCE_ORG_ID,F_SOURCE_ORG_TYPE,F_SOURCE_ORG_NAME,F_DELETE_FLAG FROM T_FEX_PACKAGE " +
                "  WHERE  (F_PACKAGE_CATG_ID IS  NULL OR F_PACKAGE_CATG_ID='') AND  F_SOURCE_UPLOAD_USER_ID=:F_SOURCE_UPLOAD_USER_ID AND F_APP_ID=:F_APP_ID AND F_DELETE_FLAG=" + 0;
            var list = DB.ExecuteAndGetInstanceList<FilePackageInfo>(strSql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_SOURCE_UPLOAD_USER_ID", DbType.Int64, fromUserID);
                p.AddWithValue("F_APP_ID", DbType.String, appID);
            });
            return list;
        }

        /// <summary>
        /// 收件箱
        /// </summary>
        public List<FilePackageInfo> GetInboxPackageList(long targetUserID, string appID)
        {
            // Inbox: joins each package to its target-user rows and keeps those addressed to
            // targetUserID with F_RECEIVE_STATUS 1, package F_STATUS 1, no category and delete
            // flag 0. DISTINCT merges duplicate target-user rows for the same user and package
            // into one result. The extra u.F_USER_ID column has no effect on the mapping, because
            // GetInfoByReader reads only the package columns, by name.
            string strSql = "SELECT DISTINCT  u.F_USER_ID, p.F_PACKAGE_ID,p.F_PACKAGE_NAME,p.F_APP_ID,p.F_PACKAGE_CATG_ID,p.F_FOLDER_COUNT,p.F_FILE_TOTAL_SIZE,p.F_FILE_COUNT,p.F_STATUS,p.F_UPLOAD_TIME,p.F_EXPIRED_AUTO_DELETE,p.F_EXPIRED_TIME,p.F_DELETE_TIME,p.F_DOWNLOAD_ALL_TIME,p.F_TARGET_USER_COUNT,p.F_SOURCE_UPLOAD_TIME,p.F_SOURCE_UPLOAD_IP,p.F_SOURCE_UPLOAD_IPV6,p.F_SOURCE_PLAT_ID,p.F_SOURCE_UPLOAD_USER_ID,p.F_SOURCE_UPLOAD_USER_CODE,p.F_SOURCE_UPLOAD_USER_NAME,p.F_SOURCE_ORG_ID,p.F_SOURCE_ORG_TYPE,p.F_SOURCE_ORG_NAME,p.F_DELETE_FLAG FROM T_FEX_PACKAGE " +
                " p  INNER JOIN T_FEX_PACKAGE_TARGET_USERS u ON " +
                " p.F_PACKAGE_ID = u.F_PACKAGE_ID " +
                 " WHERE (p.F_PACKAGE_CATG_ID IS  NULL OR p.F_PACKAGE_CATG_ID='') AND  p.F_STATUS=1 AND u.F_RECEIVE_STATUS =1 AND u.F_USER_ID =:F_USER_ID AND p.F_APP_ID =:F_APP_ID AND p.F_DELETE_FLAG=" + 0;
            // The lambda's p shadows nothing outside it, but the SQL alias p refers to
            // T_FEX_PACKAGE inside the query text only.
            var list = DB.ExecuteAndGetInstanceList<FilePackageInfo>(strSql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_USER_ID", DbType.Int64, targetUserID);
                p.AddWithValue("F_APP_ID", DbType.String, appID);
            });
            return list;
        }

        /// <summary>
        /// 彻底删除文件包
        /// </summary>
        public int DeleteAllFilePackage(string packageID)
        {
            // Hard delete: removes rows from the file, folder, target-user, target and record
            // tables before the package row itself. All six statements are keyed by the same
            // F_PACKAGE_ID, which is bound once and referenced by each statement.
            StringBuilder builderSql = new StringBuilder();
            builderSql.Append("DELETE FROM T_FEX_FILE WHERE F_PACKAGE_ID =:F_PACKAGE_ID;");
            builderSql.Append("DELETE FROM T_FEX_FOLDER WHERE F_PACKAGE_ID =:F_PACKAGE_ID;");
            builderSql.Append("DELETE FROM T_FEX_PACKAGE_TARGET_USERS WHERE F_PACKAGE_ID =:F_PACKAGE_ID;");
            builderSql.Append("DELETE FROM T_FEX_PACKAGE_TARGET WHERE F_PACKAGE_ID =:F_PACKAGE_ID;");
            builderSql.Append("DELETE FROM T_FEX_RECORD WHERE F_PACKAGE_ID =:F_PACKAGE_ID;");
            builderSql.Append("DELETE FROM T_FEX_PACKAGE WHERE F_PACKAGE_ID =:F_PACKAGE_ID;");
            // The statements are sent as one semicolon-separated command text, so the provider
            // behind DB must accept several statements in a single command.
            int rows = DB.ExecuteNonQuery(builderSql.ToString(), p =>
            {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });
            // Whatever count the wrapper reports for the batch is collapsed to 1 or 0, as in the
            // other writes.
            if (rows <= 0)
            {
                return 0;
            }

            return 1;
        }
       
        /// <summary>
        /// 把一个IdataReader里面的记录到实体类
        /// <param name="dr"></param>
        /// <param name="info"></param>
        /// </summary>
        private void GetInfoByReader(IDataReader dr, FilePackageInfo info)
        {
            // Callback passed to ExecuteAndGetInstance and ExecuteAndGetInstanceList; it fills one
            // FilePackageInfo from the current row, and a null reader leaves info untouched.
            // String columns use ToString, so a NULL value (DBNull) becomes an empty string.
            // Numeric columns go through Convert.ToInt32 or Convert.ToInt64, which throw
            // InvalidCastException on DBNull. Among the numeric columns, only
            // F_EXPIRED_AUTO_DELETE is checked for an empty value first.
            if (dr != null)
            {
                info.PackageID = dr["F_PACKAGE_ID"].ToString();
                info.PackageName = dr["F_PACKAGE_NAME"].ToString();
                info.AppID = dr["F_APP_ID"].ToString();
                info.PackageCatgID = dr["F_PACKAGE_CATG_ID"].ToString();
                info.FolderCount = Convert.ToInt32(dr["F_FOLDER_COUNT"]);
                info.FileTotalSize = Convert.ToInt64(dr["F_FILE_TOTAL_SIZE"]);
                info.FileCount = Convert.ToInt32(dr["F_FILE_COUNT"]);
                info.Status = Convert.ToInt32(dr["F_STATUS"]);
                // Time columns are kept as the reader value's text form, which depends on the
                // column type and the current culture. Each is assigned only when non-empty, so a
                // NULL time leaves the property unchanged.
                if (!string.IsNullOrEmpty(dr["F_UPLOAD_TIME"].ToString()))
                {
                    info.UploadTime = (dr["F_UPLOAD_TIME"].ToString());
                }
                if (!string.IsNullOrEmpty(dr["F_EXPIRED_AUTO_DELETE"].ToString()))
                {
                    info.ExpiredAutoDelete = Convert.ToInt32(dr["F_EXPIRED_AUTO_DELETE"]);
                }
                if (!string.IsNullOrEmpty(dr["F_EXPIRED_TIME"].ToString()))
                {
                    info.ExpiredTime =(dr["F_EXPIRED_TIME"].ToString());
                }
                if (!string.IsNullOrEmpty(dr["F_DELETE_TIME"].ToString()))
                {
                    info.DeleteTime = (dr["F_DELETE_TIME"].ToString());
                }
                if (!string.IsNullOrEmpty(dr["F_DOWNLOAD_ALL_TIME"].ToString()))
                {
                    info.DownloadAllTime =(dr["F_DOWNLOAD_ALL_TIME"].ToString());
                }
                // Read with Convert.ToInt32 although written as Int64, so a stored count must fit
                // in Int32; a larger value throws OverflowException.
                info.TargetUserCount = Convert.ToInt32(dr["F_TARGET_USER_COUNT"]);
                if (!string.IsNullOrEmpty(dr["F_SOURCE_UPLOAD_TIME"].ToString()))
                {
                    info.SourceUploadTime = (dr["F_SOURCE_UPLOAD_TIME"].ToString());
                }
                info.SourceUploadIP =dr["F_SOURCE_UPLOAD_IP"].ToString();
                info.SourceUploadIPV6 =dr["F_SOURCE_UPLOAD_IPV6"].ToString();
                info.SourcePlatID =dr["F_SOURCE_PLAT_ID"].ToString();
                info.SourceUploadUserID = Convert.ToInt64(dr["F_SOURCE_UPLOAD_USER_ID"]);
                info.SourceUploadUserCode =dr["F_SOURCE_UPLOAD_USER_CODE"].ToString();
                info.SourceUploadUserName =dr["F_SOURCE_UPLOAD_USER_NAME"].ToString();
                info.SourceOrgID = Convert.ToInt64(dr["F_SOURCE_ORG_ID"]);
                info.SourceOrgType = Convert.ToInt32(dr["F_SOURCE_ORG_TYPE"]);
                info.SourceOrgName = dr["F_SOURCE_ORG_NAME"].ToString();
                // Rows that reach this method through the queries above always carry F_DELETE_FLAG
                // 0, because each query filters on it.
                info.Delete_Flag = Convert.ToInt32(dr["F_DELETE_FLAG"]);
            }
        }

    }
}
