/*
 * Stores and reads operation records in T_FEX_RECORD through the shared DB helper. Insert, Delete
 * and Update reduce the affected-row count to 1 or 0, and Insert and Update bind the same thirteen
 * values. The read methods share one SELECT that left-joins T_FEX_FILE and T_FEX_FOLDER to add
 * file and folder names. They differ only in their filter: by file, by folder, by package with or
 * without an object-type literal, or by record ID. GetInfoByReader maps each row and also fetches
 * the package title through the package business layer, so every read reaches beyond this table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VALRELIO.Services.GSqlWraper;
namespace VALRELIO.Services.FileExchange.DAL
{
    public class FileRecord
    {
        /// <summary>
        /// Writes one record with all thirteen columns bound by name. RecordID comes from the
        /// caller and is not generated here, and the returned count is reduced to 1 when positive
        /// and 0 otherwise.
        /// </summary>
        public int Insert(FileRecordInfo info)
        {
            string insertSql =
                @"INSERT INTO T_FEX_RECORD (F_RECORD_ID,F_RECORD_OBJECT_TYPE,F_PACKAGE_ID,F_FOLDER_ID,F_FILE_ID,F_OPERATION_TYPE,F_OPERATION_TIME,F_OPERATOR_PLAT_ID,F_OPERATOR_USER_ID,F_OPERATOR_USER_CODE,F_OPERATOR_USER_NAME,F_CLIENT_UPLOAD_IP,F_CLIENT_UPLOAD_IPV6) VALUES ( :F_RECORD_ID,:F_RECORD_OBJECT_TYPE,:F_PACKAGE_ID,:F_FOLDER_ID,:F_FILE_ID,:F_OPERATION_TYPE,:F_OPERATION_TIME,:F_OPERATOR_PLAT_ID,:F_OPERATOR_USER_ID,:F_OPERATOR_USER_CODE,:F_OPERATOR_USER_NAME,:F_CLIENT_UPLOAD_IP,:F_CLIENT_UPLOAD_IPV6)";

            int result = DB.ExecuteNonQuery(insertSql, p =>
                                                {
                                                    p.AddWithValue("F_RECORD_ID", DbType.String, info.RecordID);
                                                    p.AddWithValue("F_RECORD_OBJECT_TYPE", DbType.Int32, info.RecordObjectType);
                                                    p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                                                    p.AddWithValue("F_FOLDER_ID", DbType.String, info.FolderID);
                                                    p.AddWithValue("F_FILE_ID", DbType.Int64, info.FileID);
                                                    p.AddWithValue("F_OPERATION_TYPE", DbType.Int32, info.OperationType);
                                                    // OperationTime is bound as DbType.DateTime exactly
                                                    // as it stands on info. GetInfoByReader only reads
                                                    // it back when the stored column is not null.
                                                    p.AddWithValue("F_OPERATION_TIME", DbType.DateTime, info.OperationTime);
                                                    p.AddWithValue("F_OPERATOR_PLAT_ID", DbType.String, info.OperatorPlatID);
                                                    p.AddWithValue("F_OPERATOR_USER_ID", DbType.Int64, info.OperatorUserID);
                                                    p.AddWithValue("F_OPERATOR_USER_CODE", DbType.String, info.OperatorUserCode);
                                                    p.AddWithValue("F_OPERATOR_USER_NAME", DbType.String, info.OperatorUserName);
                                                    // The CustomUploadIP and CustomUploadIPV6 properties
                                                    // feed the F_CLIENT_UPLOAD_IP and
                                                    // F_CLIENT_UPLOAD_IPV6 columns.
                                                    p.AddWithValue("F_CLIENT_UPLOAD_IP", DbType.String, info.CustomUploadIP);
                                                    p.AddWithValue("F_CLIENT_UPLOAD_IPV6", DbType.String, info.CustomUploadIPV6);
                                                });
            if (result <= 0)
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Removes the record by its ID. An ID that matches no row gives a count of 0 and so
        /// returns 0.
        /// </summary>
        public int Delete(string recordID)
        {
            string deleteSql =
                @"	DELETE FROM  T_FEX_RECORD WHERE F_RECORD_ID=:F_RECORD_ID";
            int result = DB.ExecuteNonQuery(deleteSql, p =>
                                                {
                                                    p.AddWithValue("F_RECORD_ID", DbType.String, recordID);

                                                });
            if (result <= 0)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Overwrites every column except F_RECORD_ID with the values on info, so any field left
        /// unset on info replaces what was stored. F_RECORD_ID serves only as the key in the WHERE
        /// clause.
        /// </summary>
        public int Update(FileRecordInfo info)
        {
            string updateSql =
              @"	UPDATE T_FEX_RECORD " +
              @" SET F_RECORD_OBJECT_TYPE=:F_RECORD_OBJECT_TYPE," +
              "F_PACKAGE_ID=:F_PACKAGE_ID," +
              "F_FOLDER_ID=:F_FOLDER_ID," +
              "F_FILE_ID=:F_FILE_ID," +
              "F_OPERATION_TYPE=:F_OPERATION_TYPE," +
              "F_OPERATION_TIME=:F_OPERATION_TIME," +
              "F_OPERATOR_PLAT_ID=:F_OPERATOR_PLAT_ID," +
              "F_OPERATOR_USER_ID=:F_OPERATOR_USER_ID," +
              "F_OPERATOR_USER_CODE=:F_OPERATOR_USER_CODE," +
              "F_OPERATOR_USER_NAME=:F_OPERATOR_USER_NAME," +
              "F_CLIENT_UPLOAD_IP=:F_CLIENT_UPLOAD_IP," +
              "F_CLIENT_UPLOAD_IPV6=:F_CLIENT_UPLOAD_IPV6" +
              " WHERE F_RECORD_ID=:F_RECORD_ID";
            int result = DB.ExecuteNonQuery(updateSql, p =>
                                                {
                                                    p.AddWithValue("F_RECORD_ID", DbType.String, info.RecordID);
                                                    p.AddWithValue("F_RECORD_OBJECT_TYPE", DbType.Int32, info.RecordObjectType);
                                                    p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                                                    p.AddWithValue("F_FOLDER_ID", DbType.String, info.FolderID);
                                                    p.AddWithValue("F_FILE_ID", DbType.Int64, info.FileID);
                                                    p.AddWithValue("F_OPERATION_TYPE", DbType.Int32, info.OperationType);
                                                    p.AddWithValue("F_OPERATION_TIME", DbType.DateTime, info.OperationTime);
                                                    p.AddWithValue("F_OPERATOR_PLAT_ID", DbType.String, info.OperatorPlatID);
                                                    p.AddWithValue("F_OPERATOR_USER_ID", DbType.Int64, info.OperatorUserID);
                                                    p.AddWithValue("F_OPERATOR_USER_CODE", DbType.String, info.OperatorUserCode);
                                                    p.AddWithValue("F_OPERATOR_USER_NAME", DbType.String, info.OperatorUserName);
                                                    p.AddWithValue("F_CLIENT_UPLOAD_IP", DbType.String, info.CustomUploadIP);
                                                    p.AddWithValue("F_CLIENT_UPLOAD_IPV6", DbType.String, info.CustomUploadIPV6);
                                                });
            // A count of zero or less becomes 0, for example when no row has the given record ID,
            // and nothing is changed in that case.
            if (result <= 0)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Lists the records of one file within one package, with the file and folder names joined
        /// in for display.
        /// </summary>
        public List<FileRecordInfo> GetFileOperateRecord(string packageID, long fileID)
        {
            // LEFT JOIN keeps records whose file or folder row no longer exists; their joined name
            // columns then come back null. The literal 3 is appended to the text, so the last
            // filter reads "r.F_RECORD_OBJECT_TYPE =3", and DISTINCT drops rows that repeat every
            // selected column.
            var sql =
                      @"SELECT DISTINCT r.F_RECORD_ID,F_RECORD_OBJECT_TYPE,r.F_PACKAGE_ID,r.F_FOLDER_ID,o.F_FOLDER_NAME,r.F_FILE_ID,f.F_FILE_NAME,F_OPERATION_TYPE,F_OPERATION_TIME,F_OPERATOR_PLAT_ID,F_OPERATOR_USER_ID,F_OPERATOR_USER_CODE,F_OPERATOR_USER_NAME,F_CLIENT_UPLOAD_IP,F_CLIENT_UPLOAD_IPV6"
        + " FROM T_FEX_RECORD " +
          " r LEFT JOIN "
          + " T_FEX_FILE"
          + " f ON r.F_FILE_ID = f.F_FILE_ID "
          + "LEFT JOIN "
          + " T_FEX_FOLDER"
          + " o ON r.F_FOLDER_ID =o.F_FOLDER_ID "
          + "  WHERE r.F_FILE_ID =:F_FILE_ID AND r.F_PACKAGE_ID =:F_PACKAGE_ID "
          + " AND "
          + " r.F_RECORD_OBJECT_TYPE ="
          + 3
          ;
            List<FileRecordInfo> infoList = DB.ExecuteAndGetInstanceList<FileRecordInfo>(sql, GetInfoByReader, p =>
                                                              {
                                                                  p.AddWithValue("F_FILE_ID", DbType.Int64, fileID);
                                                                  p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
                                                              });
            return infoList;
        }

        /// <summary>
        /// Same query as GetFileOperateRecord but keyed on folder ID with object type 2. Rows of
        /// any other object type for that folder are left out.
        /// </summary>
        public List<FileRecordInfo> GetFolderOperateRecord(string packageID, string folderID)
        {
            var sql =
                      @"SELECT DISTINCT r.F_RECORD_ID,F_RECORD_OBJECT_TYPE,r.F_PACKAGE_ID,r.F_FOLDER_ID,o.F_FOLDER_NAME,r.F_FILE_ID,f.F_FILE_NAME,F_OPERATION_TYPE,F_OPERATION_TIME,F_OPERATOR_PLAT_ID,F_OPERATOR_USER_ID,F_OPERATOR_USER_CODE,F_OPERATOR_USER_NAME,F_CLIENT_UPLOAD_IP,F_CLIENT_UPLOAD_IPV6"
        + " FROM T_FEX_RECORD " +
          " r LEFT JOIN "
          + " T_FEX_FILE"
          + " f ON r.F_FILE_ID = f.F_FILE_ID "
          + "LEFT JOIN "
          + " T_FEX_FOLDER"
          + " o ON r.F_FOLDER_ID =o.F_FOLDER_ID "
          + "  WHERE r.F_FOLDER_ID =:F_FOLDER_ID AND r.F_PACKAGE_ID =:F_PACKAGE_ID "
           + " AND "
          + " r.F_RECORD_OBJECT_TYPE ="
          + 2
          ;
            List<FileRecordInfo> infoList = DB.ExecuteAndGetInstanceList<FileRecordInfo>(sql, GetInfoByReader, p =>
                                                              {
                                                                  p.AddWithValue("F_FOLDER_ID", DbType.String, folderID);
                                                                  p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
                                                              });
            return infoList;
        }

        /// <summary>
        /// Has no object-type filter, so it returns every record of the package. That includes the
        /// rows the file, folder and single-package methods return separately.
        /// </summary>
        public List<FileRecordInfo> GetPackageOperateRecord(string packageID)
        {
            var sql =
                    "SELECT  DISTINCT r.F_RECORD_ID,F_RECORD_OBJECT_TYPE,r.F_PACKAGE_ID,r.F_FOLDER_ID,o.F_FOLDER_NAME,r.F_FILE_ID,f.F_FILE_NAME,F_OPERATION_TYPE,F_OPERATION_TIME,F_OPERATOR_PLAT_ID,F_OPERATOR_USER_ID,F_OPERATOR_USER_CODE,F_OPERATOR_USER_NAME,F_CLIENT_UPLOAD_IP,F_CLIENT_UPLOAD_IPV6"
        + " FROM T_FEX_RECORD " +
          " r LEFT JOIN "
          + " T_FEX_FILE"
          + " f ON r.F_FILE_ID = f.F_FILE_ID "
          + "LEFT JOIN "
          + " T_FEX_FOLDER"
          + " o ON r.F_FOLDER_ID =o.F_FOLDER_ID "
          + "  WHERE "
          + " r.F_PACKAGE_ID =:F_PACKAGE_ID"
          ;
            List<FileRecordInfo> infoList = DB.ExecuteAndGetInstanceList<FileRecordInfo>(sql, GetInfoByReader, p =>
                                                              {
                                                                  p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
                                                              });
            return infoList;
        }

        /// <summary>
        /// Restricts the package query to object type 1, so records of types 2 and 3 in the same
        /// package are excluded.
        /// </summary>
        public List<FileRecordInfo> GetSinglePackageOperateRecord(string packageID)
        {
            var sql =
                      @"SELECT DISTINCT r.F_RECORD_ID,F_RECORD_OBJECT_TYPE,r.F_PACKAGE_ID,r.F_FOLDER_ID,o.F_FOLDER_NAME,r.F_FILE_ID,f.F_FILE_NAME,F_OPERATION_TYPE,F_OPERATION_TIME,F_OPERATOR_PLAT_ID,F_OPERATOR_USER_ID,F_OPERATOR_USER_CODE,F_OPERATOR_USER_NAME,F_CLIENT_UPLOAD_IP,F_CLIENT_UPLOAD_IPV6"
        + " FROM T_FEX_RECORD " +
          " r LEFT JOIN "
          + " T_FEX_FILE"
          + " f ON r.F_FILE_ID = f.F_FILE_ID "
          + "LEFT JOIN "
          + " T_FEX_FOLDER"
          + " o ON r.F_FOLDER_ID =o.F_FOLDER_ID "
          + "  WHERE "
          + " r.F_PACKAGE_ID =:F_PACKAGE_ID AND "
          + " r.F_RECORD_OBJECT_TYPE ="
          + 1
          ;
            List<FileRecordInfo> infoList = DB.ExecuteAndGetInstanceList<FileRecordInfo>(sql, GetInfoByReader, p =>
                                                              {
                                                                  p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
                                                              });
            return infoList;
        }
        /// <summary>
        /// Fetches one record by ID through DB.ExecuteAndGetInstance, using the same joins and the
        /// same row mapper as the list queries.
        /// </summary>
        public FileRecordInfo GetFileRecord(string recordID)
        {
            var sql =
                      @"SELECT DISTINCT r.F_RECORD_ID,F_RECORD_OBJECT_TYPE,r.F_PACKAGE_ID,r.F_FOLDER_ID,o.F_FOLDER_NAME,r.F_FILE_ID,f.F_FILE_NAME,F_OPERATION_TYPE,F_OPERATION_TIME,F_OPERATOR_PLAT_ID,F_OPERATOR_USER_ID,F_OPERATOR_USER_CODE,F_OPERATOR_USER_NAME,F_CLIENT_UPLOAD_IP,F_CLIENT_UPLOAD_IPV6"
        + " FROM T_FEX_RECORD " +
          " r LEFT JOIN "
          + " T_FEX_FILE"
          + " f ON r.F_FILE_ID = f.F_FILE_ID "
          + "LEFT JOIN "
          + " T_FEX_FOLDER"
          + " o ON r.F_FOLDER_ID =o.F_FOLDER_ID "
          + "  WHERE "
          + " r.F_RECORD_ID =:F_RECORD_ID";

            FileRecordInfo info = DB.ExecuteAndGetInstance<FileRecordInfo>(sql, GetInfoByReader, p =>
                                                                  {
                                                                      p.AddWithValue("F_RECORD_ID", DbType.String, recordID);
                                                                  });
            return info;
        }
        /// <summary>
        /// Row mapper shared by every read in this class. It fills the caller-supplied info in
        /// place and does nothing when dr is null.
        /// </summary>
        private void GetInfoByReader(IDataReader dr, FileRecordInfo info)
        {
            if (dr != null)
            {
                info.RecordID = dr["F_RECORD_ID"].ToString();
                // Each Convert call throws InvalidCastException when its column is null, so a row
                // with a null object type, file ID, operation type or operator user ID cannot be
                // mapped. The text columns instead become empty strings.
                info.RecordObjectType = Convert.ToInt32(dr["F_RECORD_OBJECT_TYPE"]);
                info.PackageID = dr["F_PACKAGE_ID"].ToString();
                // Makes a separate package lookup for every row read, so a list of N records
                // issues N extra lookups. A deleted package gives no title.
                info.PackageName = VALRELIO.Services.FileExchange.Bll.FilePackage.GetSingleFilePackageByGuid(info.PackageID)?.PackageName;
                info.FolderID = dr["F_FOLDER_ID"].ToString();
                // F_FOLDER_NAME and F_FILE_NAME come from the left-joined tables, so they read as
                // empty strings when no matching folder or file row was found.
                info.FolderName = dr["F_FOLDER_NAME"].ToString();
                info.FileID = Convert.ToInt64(dr["F_FILE_ID"]);
                info.FileName = dr["F_FILE_NAME"].ToString();
                info.OperationType = Convert.ToInt32(dr["F_OPERATION_TYPE"]);
                // DBNull.ToString() returns an empty string, so a null operation time skips the
                // assignment and OperationTime keeps whatever value info already held.
                if (!string.IsNullOrEmpty(dr["F_OPERATION_TIME"].ToString()))
                {
                    info.OperationTime = Convert.ToDateTime(dr["F_OPERATION_TIME"]);
                }
                info.OperatorPlatID = dr["F_OPERATOR_PLAT_ID"].ToString();
                info.OperatorUserID = Convert.ToInt32(dr["F_OPERATOR_USER_ID"]);
                info.OperatorUserCode = dr["F_OPERATOR_USER_CODE"].ToString();
                info.OperatorUserName = dr["F_OPERATOR_USER_NAME"].ToString();
                info.CustomUploadIP = dr["F_CLIENT_UPLOAD_IP"].ToString();
                info.CustomUploadIPV6 = dr["F_CLIENT_UPLOAD_IPV6"].ToString();
            }
        }
    }
}
