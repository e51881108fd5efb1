/*
 * Data access for the T_FEX_FILE table, where each row links a file ID to a package ID and a
 * logical folder ID, and carries a name, a size and view/edit guid strings. Update, Delete and
 * GetSingleFile address a row by the pair F_FILE_ID and F_PACKAGE_ID. F_ID is a surrogate key that
 * is drawn from a named sequence on insert. Every list or single read maps columns into FileInfo
 * through GetInfoByReader. The two size queries sum file sizes over one uploader's packages, split
 * by whether the package has a category ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VALRELIO.Services.GSqlWraper;

namespace VALRELIO.Services.FileExchange.DAL
{
    public class File
    {
        public int Insert(FileInfo info)
        {
            // The key is drawn before the insert and is not copied back into info.ID, so the
            // caller never sees it.
            long fileKeyID = SequenceGenerator.Default.GetNextSequence("VALRELIO.Services.FileExchange.File.ID");
            string strSql = "INSERT INTO  T_FEX_FILE " +
                " (F_ID,F_FILE_ID,F_FILE_NAME," +
                "F_FILE_SIZE,F_VIEW_GUID,F_EDIT_GUID,F_PACKAGE_ID,F_FOLDER_ID) " + "VALUES " +
            "(:F_ID,:F_FILE_ID,:F_FILE_NAME,:F_FILE_SIZE,:F_VIEW_GUID,:F_EDIT_GUID,:F_PACKAGE_ID,:F_FOLDER_ID)";
            int num = DB.ExecuteNonQuery(strSql, p =>
            {
                p.AddWithValue("F_ID", DbType.Int64, fileKeyID);
                p.AddWithValue("F_FILE_ID", DbType.Int64, info.FileID);
                p.AddWithValue("F_FILE_NAME", DbType.String, info.FileName);
                p.AddWithValue("F_FILE_SIZE", DbType.Int64, info.FileSize);
                p.AddWithValue("F_VIEW_GUID", DbType.String, info.ViewGuid);
                p.AddWithValue("F_EDIT_GUID", DbType.String, info.EditGuid);
                p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                p.AddWithValue("F_FOLDER_ID", DbType.String, info.FolderID);
            });
            // The affected-row count is reduced to 1 or 0, so callers learn only whether any row
            // was written.
            if (num <= 0)
                return 0;
            else
                return 1;
        }

        public int Delete(long fileID, string packageID)
        {
            string strSql = "DELETE FROM T_FEX_FILE " +
                " WHERE F_FILE_ID =:F_FILE_ID AND F_PACKAGE_ID=:F_PACKAGE_ID";
            int num = DB.ExecuteNonQuery(strSql, p =>
            {
                p.AddWithValue("F_FILE_ID", DbType.Int64, fileID);
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });
            // A delete that matches several rows still returns 1; one that matches none returns 0.
            if (num <= 0)
                return 0;
            else
                return 1;
        }

        public int Update(FileInfo info)
        {
            // F_FILE_ID and F_PACKAGE_ID appear in both SET and WHERE with the same parameter
            // values, so an update can never move a row to another file or package. Only name,
            // size, guids and folder change, and F_ID is left alone.
            string strSql = @"  UPDATE T_FEX_FILE SET F_FILE_ID=:F_FILE_ID,F_FILE_NAME=:F_FILE_NAME," +
                "F_FILE_SIZE=:F_FILE_SIZE,F_VIEW_GUID=:F_VIEW_GUID,F_EDIT_GUID=:F_EDIT_GUID,F_PACKAGE_ID=:F_PACKAGE_ID,F_FOLDER_ID=:F_FOLDER_ID" +
                " WHERE F_FILE_ID=:F_FILE_ID AND  F_PACKAGE_ID=:F_PACKAGE_ID";
            int num = DB.ExecuteNonQuery(strSql, p =>
            {
                p.AddWithValue("F_FILE_ID", DbType.Int64, info.FileID);
                p.AddWithValue("F_FILE_NAME", DbType.String, info.FileName);
                p.AddWithValue("F_FILE_SIZE", DbType.Int64, info.FileSize);
                p.AddWithValue("F_VIEW_GUID", DbType.String, info.ViewGuid);
                p.AddWithValue("F_EDIT_GUID", DbType.String, info.EditGuid);
                p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                p.AddWithValue("F_FOLDER_ID", DbType.String, info.FolderID);
            });
            if (num <= 0)
                return 0;
            else
                return 1;
        }
        /// <summary>
        /// 根据处理后的文件夹id获取个人文件包中的文件信息
        /// </summary>
        /// <param name="folderID">文件包中的文件所在的逻辑文件夹id</param>
        /// <returns></returns>
        public List<FileInfo> GetFileListByFolderID(string folderID)
        {
            // This query filters on folder ID alone, so files from any package that shares that
            // folder ID are returned; no match gives an empty list.
            string strSql = "SELECT "+
                "F_ID,F_FILE_ID,F_FILE_NAME," +
                "F_FILE_SIZE,F_VIEW_GUID,F_EDIT_GUID,F_PACKAGE_ID,F_FOLDER_ID" +
                " FROM " +
         "T_FEX_FILE where F_FOLDER_ID=:F_FOLDER_ID";
            var list = DB.ExecuteAndGetInstanceList<FileInfo>(strSql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_FOLDER_ID", DbType.String, folderID);
            });
            return list;
        }

        /// <summary>
        /// 根据处理后的文件夹id和文件包id获取文件包中的文件信息
        /// </summary>
        /// <param name="folderID">文件包中的文件所在的逻辑文件夹id</param>
        /// <returns></returns>
        public List<FileInfo> GetFileListByPackageIDAndFolderID(string packageID, string folderID)
        {
            // Adding the package filter limits the result to that package's files in the folder.
            string strSql = "SELECT " +
                "F_ID,F_FILE_ID,F_FILE_NAME," +
                "F_FILE_SIZE,F_VIEW_GUID,F_EDIT_GUID,F_PACKAGE_ID,F_FOLDER_ID" +
                " FROM " +
         "T_FEX_FILE where F_FOLDER_ID=:F_FOLDER_ID AND F_PACKAGE_ID=:F_PACKAGE_ID";
            var list = DB.ExecuteAndGetInstanceList<FileInfo>(strSql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_FOLDER_ID", DbType.String, folderID);
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });
            return list;
        }
        /// <summary>
        /// 获取文件
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="packageID"></param>
        /// <returns></returns>
        public FileInfo GetSingleFile(long fileID, string packageID)
        {

            // This looks up the same file/package pair that Update and Delete use.
            string strSql = "SELECT " +
                 "F_ID,F_FILE_ID,F_FILE_NAME," +
                "F_FILE_SIZE,F_VIEW_GUID,F_EDIT_GUID,F_PACKAGE_ID,F_FOLDER_ID" +
                "  FROM " +
         "T_FEX_FILE where F_FILE_ID=:F_FILE_ID AND F_PACKAGE_ID=:F_PACKAGE_ID";
            var info = DB.ExecuteAndGetInstance<FileInfo>(strSql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_FILE_ID", DbType.Int64, fileID);
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });
            return info;

        }

        /// <summary>
        /// 个人文件包文件总容量，不统计自定义文件夹内的文件容量
        /// </summary>
        /// <returns></returns>
        public long GetUserAllSentoutFilesSize(long userId)
        {
            // The subquery picks this uploader's packages whose category ID is NULL or an empty
            // string, leaving out those with F_DELETE_FLAG 1 or F_STATUS 2. Rows where either
            // column is NULL also fail these <> tests and are excluded. The outer SUM then adds
            // the sizes of all their files. Example: qualifying packages holding files of 100 and
            // 250 give 350.
            string strSql = "SELECT "
                     + " SUM(f.F_FILE_SIZE) AS "
                     + " F_FILE_SIZE  "
                     + " FROM "
                     + "T_FEX_FILE "
                     + " f WHERE f.F_PACKAGE_ID IN "
                     + "(SELECT "
                     + " p.F_PACKAGE_ID FROM "
                     + "T_FEX_PACKAGE"
                     + " p WHERE p.F_SOURCE_UPLOAD_USER_ID ="
                     + ":F_SOURCE_UPLOAD_USER_ID" + " AND "
                     + "(F_PACKAGE_CATG_ID "
                     + " IS NULL or  F_PACKAGE_CATG_ID ='') "
                     + "AND  p.F_DELETE_FLAG <> 1"
                     + " AND p.F_STATUS <>2)";
            DataSet result = DB.ExecuteDataSet(strSql, p =>
            {
                p.AddWithValue("F_SOURCE_UPLOAD_USER_ID", DbType.Int64, userId);
            });
            // SUM over no rows yields one row holding NULL, which ToString turns into an empty
            // string, so the method returns 0 instead of failing in long.Parse. The column is
            // checked by name and read by index 0, which is the same single column.
            if (result.Tables[0].Rows.Count > 0 && !string.IsNullOrEmpty(result.Tables[0].Rows[0]["F_FILE_SIZE"].ToString()))
            {
                return long.Parse(result.Tables[0].Rows[0][0].ToString());
            }
            return 0;

        }


        /// <summary>
        /// 自定义文件夹中文件的总大小
        /// </summary>
        /// <returns></returns>
        public long GetUserAllCustomFilesSize(long userId)
        {

            // This mirrors the previous query with the category test inverted: only packages whose
            // category ID is neither NULL nor empty count. The two totals together cover every
            // qualifying package of the user exactly once.
            string strSql = "SELECT "
           + " SUM(f.F_FILE_SIZE) AS "
           + " F_FILE_SIZE "
           + "FROM "
           + " T_FEX_FILE "
           + " f WHERE f.F_PACKAGE_ID IN "
           + "(SELECT "
           + " p.F_PACKAGE_ID FROM "
           + " T_FEX_PACKAGE"
           + " p WHERE p.F_SOURCE_UPLOAD_USER_ID ="
           + ":F_SOURCE_UPLOAD_USER_ID" + "  AND "
           + "(F_PACKAGE_CATG_ID "
           + "  IS NOT NULL "
           + " AND F_PACKAGE_CATG_ID <>'' ) "
           + "AND  p.F_DELETE_FLAG <> 1"
           + " AND p.F_STATUS <>2)";

            DataSet result = DB.ExecuteDataSet(strSql, p =>
            {
                p.AddWithValue("F_SOURCE_UPLOAD_USER_ID", DbType.Int64, userId);
            });
            if (result.Tables[0].Rows.Count > 0 && !string.IsNullOrEmpty(result.Tables[0].Rows[0]["F_FILE_SIZE"].ToString()))
            {
                return long.Parse(result.Tables[0].Rows[0][0].ToString());
            }
            return 0;

        }
        /// <summary>
        /// 根据记录集填充 FileInfo 实体类
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="info"></param>
        private void GetInfoByReader(IDataReader dr, FileInfo info)
        {
            // A null reader leaves info unchanged. A DBNull in F_ID, F_FILE_ID or F_FILE_SIZE
            // makes Convert.ToInt64 throw, while DBNull in the string columns becomes an empty
            // string.
            if (dr != null)
            {
                info.ID = Convert.ToInt64(dr["F_ID"]);
                info.FileID = Convert.ToInt64(dr["F_FILE_ID"]);
                info.FileName = dr["F_FILE_NAME"].ToString();
                info.FileSize = Convert.ToInt64(dr["F_FILE_SIZE"]);
                info.ViewGuid = dr["F_VIEW_GUID"].ToString();
                info.EditGuid = dr["F_EDIT_GUID"].ToString();
                info.PackageID = dr["F_PACKAGE_ID"].ToString();
                info.FolderID = dr["F_FOLDER_ID"].ToString();
            }
        }
    }
}
