/*
 * Maps folder records of the T_FEX_FOLDER table to and from FolderInfo objects. The write methods
 * bind each FolderInfo property to a colon-prefixed named parameter and pass the SQL with that
 * binding callback to DB.ExecuteNonQuery, collapsing its result to 1 or 0. The read methods pass
 * GetInfoByReader as the per-row mapper, so every query fills FolderInfo the same way. No state is
 * kept between calls, and the SQL text is held in private constants.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange;
using VALRELIO.Services.GSqlWraper;

namespace VALRELIO.Services.FileExchange.DAL
{
    public class Folder
    {
        #region SQL命令
        //新增一条目录记录
        private const string INSERT_FOLDER =
            @"INSERT INTO T_FEX_FOLDER
                    (F_FOLDER_ID,F_PARENT_FOLDER_ID,F_PACKAGE_ID,F_FOLDER_NAME,F_SUB_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT)
                    VALUES(
                        :F_FOLDER_ID,:F_PARENT_FOLDER_ID,:F_PACKAGE_ID,:F_FOLDER_NAME,:F_SUB_FOLDER_COUNT,:F_FILE_TOTAL_SIZE,:F_FILE_COUNT  
                    )";
        //删除根据目录ID删除一条目录记录
        private const string DELETE_FOLDER =
            @"DELETE FROM T_FEX_FOLDER WHERE F_FOLDER_ID=:F_FOLDER_ID";
        //根据目录GUID更新一条文件目录记录
        private const string UPDATE_FOLDER =
            @"UPDATE  T_FEX_FOLDER  SET  
                    F_PARENT_FOLDER_ID=:F_PARENT_FOLDER_ID,F_PACKAGE_ID=:F_PACKAGE_ID,F_FOLDER_NAME=:F_FOLDER_NAME,F_SUB_FOLDER_COUNT=:F_SUB_FOLDER_COUNT,                                                  F_FILE_TOTAL_SIZE=:F_FILE_TOTAL_SIZE,F_FILE_COUNT=:F_FILE_COUNT WHERE F_FOLDER_ID=:F_FOLDER_ID";

        //根据文件包ID查询该包下的所有目录
        private const string SELECT_LIST_BY_PACKAGEID =
            @"SELECT F_FOLDER_ID,F_PARENT_FOLDER_ID,F_PACKAGE_ID,F_FOLDER_NAME,F_SUB_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT 
                    FROM T_FEX_FOLDER where F_PACKAGE_ID=:F_PACKAGE_ID";
        //根据目录ID查询一条目录
        private const string SELECT_SINGLE_FOLDER =
            @"SELECT F_FOLDER_ID,F_PARENT_FOLDER_ID,F_PACKAGE_ID,F_FOLDER_NAME,F_SUB_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT FROM T_FEX_FOLDER 
                    where F_FOLDER_ID=:F_FOLDER_ID";

        //根据该包的父目录ID查询该包下的其他目录
        private const string SELECT_FOLDER_LIST_BY_PARENTGUID =
            @"SELECT F_FOLDER_ID,F_PARENT_FOLDER_ID,F_PACKAGE_ID,F_FOLDER_NAME,F_SUB_FOLDER_COUNT,F_FILE_TOTAL_SIZE,F_FILE_COUNT FROM T_FEX_FOLDER 
                    where F_PARENT_FOLDER_ID=:F_PARENT_FOLDER_ID AND F_PACKAGE_ID=:F_PACKAGE_ID";
        #endregion

        #region 内部方法
        //向数据库执行新增命令
        public int Insert(FolderInfo info)
        {

            // A result of 1 or more returns 1 and anything else returns 0, so a result of 3 is
            // still reported as 1; callers only learn success or failure.
            if (DB.ExecuteNonQuery(INSERT_FOLDER, p=>
            {
                p.AddWithValue("F_FOLDER_ID", System.Data.DbType.String, info.FolderID );
                p.AddWithValue("F_PARENT_FOLDER_ID", System.Data.DbType.String, info.ParentFolderID );
                p.AddWithValue("F_PACKAGE_ID", System.Data.DbType.String, info.PackageID );
                p.AddWithValue("F_FOLDER_NAME", System.Data.DbType.String, info.FolderName );
                // The two count columns and the size column are stored exactly as given; nothing
                // here recomputes them from the folder's children.
                p.AddWithValue("F_SUB_FOLDER_COUNT", System.Data.DbType.Int32, info.SubFolderCount);
                p.AddWithValue("F_FILE_TOTAL_SIZE", System.Data.DbType.Int64, info.FileTotalSize);
                p.AddWithValue("F_FILE_COUNT", System.Data.DbType.Int32, info.FileCount);

            }) <= 0)
            {
                return 0;
            }
            return 1;
        }

        //根据目录ID向数据库执行删除命令
        public int Delete(string folderID)
        {
            // Only the row with this exact ID is deleted; rows whose F_PARENT_FOLDER_ID points at
            // it are left in place.
            if (DB.ExecuteNonQuery(DELETE_FOLDER, p =>
            {
                p.AddWithValue("F_FOLDER_ID", System.Data.DbType.String, folderID);
            }) <= 0)
            {
                return 0;
            }
            return 1;
        }

        //根据目录ID更新一条数据记录的命令
        public int Update(FolderInfo info)
        {

            // Every non-key column is overwritten from info, so a partly filled FolderInfo writes
            // null or zero values over the stored ones; F_FOLDER_ID only selects the row and is
            // not changed.
            if (DB.ExecuteNonQuery(UPDATE_FOLDER, p =>
            {
                p.AddWithValue("F_FOLDER_ID", System.Data.DbType.String, info.FolderID);
                p.AddWithValue("F_PARENT_FOLDER_ID", System.Data.DbType.String, info.ParentFolderID);
                p.AddWithValue("F_PACKAGE_ID", System.Data.DbType.String, info.PackageID);
                p.AddWithValue("F_FOLDER_NAME", System.Data.DbType.String, info.FolderName);
                p.AddWithValue("F_SUB_FOLDER_COUNT", System.Data.DbType.Int32, info.SubFolderCount);
                p.AddWithValue("F_FILE_TOTAL_SIZE", System.Data.DbType.Int64, info.FileTotalSize);
                p.AddWithValue("F_FILE_COUNT", System.Data.DbType.Int32, info.FileCount);
            }) <= 0)
            {
                return 0;
            }
            return 1;
        }

        //根据文件包GUID查询该包所有目录
        public List<FolderInfo> GetFolderListByPackageID(string packageID)
        {
            List<FolderInfo> list;
            // GetInfoByReader fills one FolderInfo for each returned row.
            list = DB.ExecuteAndGetInstanceList<FolderInfo>(SELECT_LIST_BY_PACKAGEID,
                    GetInfoByReader,
                    p =>
                    {
                        p.AddWithValue("F_PACKAGE_ID", System.Data.DbType.String, packageID);
                    });
            return list;
        }

        //根据文件目录GUID查询该目录
        public FolderInfo GetSingleFolder(string folderID)
        {
            FolderInfo info;
            // Uses the same mapper as the list queries, for the row keyed by this folder ID.
            info = DB.ExecuteAndGetInstance<FolderInfo>(SELECT_SINGLE_FOLDER,
                    GetInfoByReader,
                    p =>
                    {
                         p.AddWithValue("F_FOLDER_ID", System.Data.DbType.String, folderID);
                        
                    });
            return info;
        }

        //根据父目录GUID与包GUID查询次目录下的所有目录
        public List<FolderInfo> GetFolderListByParentID(string packageID, string parentGuid)
        {
            List<FolderInfo> list;
            // The argument order here is packageID first, while the SQL binds the parent ID first;
            // both filters must match, so a parent ID from another package matches no rows.
            list = DB.ExecuteAndGetInstanceList<FolderInfo>(SELECT_FOLDER_LIST_BY_PARENTGUID,
                    GetInfoByReader,
                    p =>
                    {
                        p.AddWithValue("F_PARENT_FOLDER_ID", System.Data.DbType.String, parentGuid);
                        p.AddWithValue("F_PACKAGE_ID", System.Data.DbType.String, packageID);
                    });
           
            return list;
        }

        //根据数据库查询到的记录集转化为目录对象
        private void GetInfoByReader(System.Data.IDataReader dr, FolderInfo info)
        {
            // A null reader leaves info untouched.
            if (dr != null)
            {
                // ToString turns a DBNull into an empty string, so a missing ID or name column
                // comes back as empty text rather than null.
                info.FolderID = dr["F_FOLDER_ID"].ToString();
                info.ParentFolderID = dr["F_PARENT_FOLDER_ID"].ToString();
                info.PackageID = dr["F_PACKAGE_ID"].ToString();
                info.FolderName = dr["F_FOLDER_NAME"].ToString();
                // The sub-folder count is converted without a DBNull check, so this column is
                // expected to hold a value in every row.
                info.SubFolderCount = Convert.ToInt32(dr["F_SUB_FOLDER_COUNT"]);
                // Size and file count are set only when the column holds a value; for example, a
                // row with a NULL size and a file count of 4 sets FileCount to 4 and leaves
                // FileTotalSize at whatever info already held.
                if (dr["F_FILE_TOTAL_SIZE"] != null && dr["F_FILE_TOTAL_SIZE"] != DBNull.Value)
                {
                    info.FileTotalSize = Convert.ToInt64(dr["F_FILE_TOTAL_SIZE"]);
                }
                if (dr["F_FILE_COUNT"] != null && dr["F_FILE_COUNT"] != DBNull.Value)
                {
                    info.FileCount = Convert.ToInt32(dr["F_FILE_COUNT"]);
                }
            }
            
        }
        #endregion
    }
}
