/*
 * Reads and writes rows of T_FEX_PACKAGE_TARGET_USERS, each linking a target ID, a package ID and
 * a user ID with a receive status, through the shared DB helper. The insert, delete and update
 * methods all turn the count returned by DB.ExecuteNonQuery into 1 when it is positive and 0
 * otherwise. The query methods select the same five columns and differ only in their WHERE clause.
 * Each query hands GetInfoByReader to DB.ExecuteAndGetInstanceList to fill its result objects.
 * UpdateResolvePackageStatus writes status 2, and GetResolvePackageList returns only rows still at
 * status 1, so the two work as a pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VALRELIO.Services.GSqlWraper;

namespace VALRELIO.Services.FileExchange.DAL
{
    public class FilePackageTargetUsers
    {
        /// <summary>
        /// 插入数据
        /// </summary>
        public int InsertTargetUsers(FilePackageTargetUsersInfo info)
        {
            // Every value goes in as a named parameter. F_ID is taken from info.ID rather than
            // generated here, so the caller must set it before calling.
            string insertSql = @"INSERT INTO T_FEX_PACKAGE_TARGET_USERS (F_ID,F_TARGET_ID,F_PACKAGE_ID,F_USER_ID,F_RECEIVE_STATUS) VALUES ( :F_ID,:F_TARGET_ID,:F_PACKAGE_ID,:F_USER_ID,:F_RECEIVE_STATUS)";

            int result = DB.ExecuteNonQuery(insertSql, p =>
                                                           {
                                                               p.AddWithValue("F_ID", DbType.String, info.ID);
                                                               p.AddWithValue("F_TARGET_ID", DbType.String, info.TargetID);
                                                               p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                                                               p.AddWithValue("F_USER_ID", DbType.Int64, info.UserID);
                                                               p.AddWithValue("F_RECEIVE_STATUS", DbType.Int32, info.ReceiveStatus);

                                                           });

            // A count of zero or less collapses to 0 and any positive count to 1, so callers get a
            // flag rather than the number of rows written.
            if (result <= 0)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int DeleteAllUsersByGuid(string targetID)
        {
            // Removes every user row for the target in one statement. A target with no user rows
            // gives a count of 0 and so returns 0, the same value a failed delete would give.
            string sql = @"DELETE FROM T_FEX_PACKAGE_TARGET_USERS WHERE  F_TARGET_ID=:F_TARGET_ID ";
            int result = DB.ExecuteNonQuery(sql, p =>
                                                     {
                                                         p.AddWithValue("F_TARGET_ID", DbType.String, targetID);
                                                     });
            if (result > 0)
            {
                return 1;
            }

            return 0;
        }


        /// <summary>
        /// 删除
        /// </summary>
        public int DeleteTargetUsers(string targetID, long userID)
        {
            // Narrows the delete to one user within the target. If several rows share the pair,
            // all of them are removed and the method still returns 1.
            string sql = @"DELETE FROM T_FEX_PACKAGE_TARGET_USERS WHERE  F_TARGET_ID=:F_TARGET_ID AND F_USER_ID=:F_USER_ID ";
            int result = DB.ExecuteNonQuery(sql, p =>
                                                     {
                                                         p.AddWithValue("F_USER_ID", DbType.Int64, userID);
                                                         p.AddWithValue("F_TARGET_ID", DbType.String, targetID);
                                                     });
            if (result > 0)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// 根据取件对象ID，获取取件对象信息
        /// </summary>
        public List<FilePackageTargetUsersInfo> GetTargetUsersByTargetID(string targetID)
        {
            // Returns every user row of the target, with GetInfoByReader mapping each row into a
            // FilePackageTargetUsersInfo.
            string sql = @" SELECT  F_ID,F_TARGET_ID,F_PACKAGE_ID,F_USER_ID,F_RECEIVE_STATUS" +
                         "  FROM  T_FEX_PACKAGE_TARGET_USERS " +
                         "   WHERE F_TARGET_ID=:F_TARGET_ID";
            List<FilePackageTargetUsersInfo> list = DB.ExecuteAndGetInstanceList<FilePackageTargetUsersInfo>(sql, GetInfoByReader, p =>
                                                                  {
                                                                      p.AddWithValue("F_TARGET_ID", DbType.String, targetID);
                                                                  });

            return list;
        }

        /// <summary>
        /// 获取取件人与传递箱的对应关系List
        /// </summary>
        public List<FilePackageTargetUsersInfo> GetTargetUsersList(string targetID, long userID)
        {
            // Filters by both target and user ID. The result is still a list because nothing here
            // stops the pair from appearing in more than one row.
            string sql = @" SELECT  F_ID,F_TARGET_ID,F_PACKAGE_ID,F_USER_ID,F_RECEIVE_STATUS" +
                         "  FROM  T_FEX_PACKAGE_TARGET_USERS " +
                         "   WHERE F_TARGET_ID=:F_TARGET_ID AND F_USER_ID=:F_USER_ID";
            List<FilePackageTargetUsersInfo> list = DB.ExecuteAndGetInstanceList<FilePackageTargetUsersInfo>(sql, GetInfoByReader, p =>
                                                                  {
                                                                      p.AddWithValue("F_USER_ID", DbType.Int64, userID);
                                                                      p.AddWithValue("F_TARGET_ID", DbType.String, targetID);
                                                                  });

            return list;
        }

        /// <summary>
        /// 根据packageID返回取件中对应取件人
        /// </summary>
        public List<FilePackageTargetUsersInfo> GetTargetUsersListByPackageID(string packageID)
        {
            // Selects by package instead of target, so it returns user rows across every target
            // that carries this package ID.
            string sql = @" SELECT  F_ID,F_TARGET_ID,F_PACKAGE_ID,F_USER_ID,F_RECEIVE_STATUS" +
                         "  FROM  T_FEX_PACKAGE_TARGET_USERS " +
                         "   WHERE F_PACKAGE_ID=:F_PACKAGE_ID";
            List<FilePackageTargetUsersInfo> list = DB.ExecuteAndGetInstanceList<FilePackageTargetUsersInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });

            return list;
        }

        /// <summary>
        /// Static, unlike the other members, so it can be called without an instance; it touches no
        /// instance state.
        /// </summary>
        public static int UpdateResolvePackageStatus(string packageID, long userID)
        {
            // The status is concatenated into the text, giving "SET F_RECEIVE_STATUS =2  WHERE
            // ...", and only the package and user IDs are bound. Every row matching that package
            // and user pair is changed.
            string updateSql = "UPDATE T_FEX_PACKAGE_TARGET_USERS"
                  + " SET F_RECEIVE_STATUS ="
                  + 2
                  + "  WHERE F_PACKAGE_ID=:F_PACKAGE_ID AND F_USER_ID =:F_USER_ID"
                  ;

            int result = DB.ExecuteNonQuery(updateSql, p =>
                                                       {
                                                           p.AddWithValue("F_USER_ID", DbType.Int64, userID);
                                                           p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
                                                       });
            // Zero rows matched, for example when the user is not listed for the package, returns
            // 0.
            if (result <= 0)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 判定领取人是否已领取
        /// </summary>
        /// <returns>未领取的取件人列表</returns>
        public List<FilePackageTargetUsersInfo> GetResolvePackageList(string packageID)
        {
            // Status 1 is appended as a literal, so the filter reads "F_RECEIVE_STATUS = 1". Rows
            // set to 2 by UpdateResolvePackageStatus drop out of this list, and a package whose
            // rows have all reached 2 gives no rows.
            string sql = @" SELECT  F_ID,F_TARGET_ID,F_PACKAGE_ID,F_USER_ID,F_RECEIVE_STATUS" +
                         "  FROM  T_FEX_PACKAGE_TARGET_USERS " +
                         "   WHERE F_PACKAGE_ID=:F_PACKAGE_ID AND F_RECEIVE_STATUS = " + 1;
            List<FilePackageTargetUsersInfo> list = DB.ExecuteAndGetInstanceList<FilePackageTargetUsersInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
            });

            return list;
        }

        

        /// <summary>
        /// Row mapper shared by every query above. It fills the caller-supplied info in place and
        /// leaves it untouched when dr is null.
        /// </summary>
        private void GetInfoByReader(IDataReader dr, FilePackageTargetUsersInfo info)
        {
            if (dr != null)
            {
                // ToString turns a database null into an empty string for the three ID text
                // columns. Convert.ToInt64 and Convert.ToInt32 throw InvalidCastException on a
                // null user ID or status.
                info.ID = dr["F_ID"].ToString();
                info.TargetID = dr["F_TARGET_ID"].ToString();
                info.PackageID = dr["F_PACKAGE_ID"].ToString();
                info.UserID = Convert.ToInt64(dr["F_USER_ID"]);
                info.ReceiveStatus = Convert.ToInt32(dr["F_RECEIVE_STATUS"]);
            }
        }
    }
}
