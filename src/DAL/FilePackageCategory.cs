/*
 * Reads and writes rows of T_FEX_PACKAGE_CATEGORY as FilePackageCategoryInfo objects, where each
 * category can point to a parent category through F_PARENT_PACKAGE_CATG_ID, giving a tree. Every
 * method builds a SQL string with colon-prefixed named placeholders and passes DB an anonymous
 * delegate that fills an IParameterSet. Writes run through DB.ExecuteNonQuery, and reads run
 * through DB.ExecuteAndGetInstance or DB.ExecuteAndGetInstanceList. Every read passes the same
 * private GetInfoByReader as the row mapper, so the SELECT column lists and that method must name
 * the same columns. The class has no fields, so calls share no state and need no particular order.
 */
using VALRELIO.Services.GSqlWraper;
using System;
using System.Collections.Generic;
using System.Data;

namespace VALRELIO.Services.FileExchange.DAL
{
    public class FilePackageCategory
    { 
        /// <summary>
        /// Binds all ten columns and returns the raw affected-row count from DB.ExecuteNonQuery.
        /// Delete and Update reduce their count to 0 or 1, so callers checking an insert should
        /// compare the result with zero, not with 1.
        /// </summary>
        public int Insert(FilePackageCategoryInfo info)
        {
            string sql = @"INSERT INTO T_FEX_PACKAGE_CATEGORY (F_PACKAGE_CATG_ID,F_PACKAGE_CATG_NAME,F_PARENT_PACKAGE_CATG_ID,F_APP_ID,F_USER_ID,F_APP_CUSTOM_FLAG,F_APP_CUSTOM_FLAG2,F_APP_CUSTOM_FLAG3,F_DESC,F_DISP_ORDER) VALUES ( :F_PACKAGE_CATG_ID,:F_PACKAGE_CATG_NAME,:F_PARENT_PACKAGE_CATG_ID,:F_APP_ID,:F_USER_ID,:F_APP_CUSTOM_FLAG,:F_APP_CUSTOM_FLAG2,:F_APP_CUSTOM_FLAG3,:F_DESC,:F_DISP_ORDER)";
            int effectCount = DB.ExecuteNonQuery(sql, delegate(IParameterSet p)
            {
                
                p.AddWithValue("F_PACKAGE_CATG_ID", DbType.String, info.PackageCatgID);
                p.AddWithValue("F_PACKAGE_CATG_NAME", DbType.String, info.PackageCatgName);
                p.AddWithValue("F_PARENT_PACKAGE_CATG_ID", DbType.String, info.ParentPackageCatgID);
                p.AddWithValue("F_APP_ID", DbType.String, info.AppID);
                // F_USER_ID is bound as Int64, which matches the Convert.ToInt64 that
                // GetInfoByReader uses to read it back.
                p.AddWithValue("F_USER_ID", DbType.Int64, info.UserID);
                p.AddWithValue("F_APP_CUSTOM_FLAG", DbType.String, info.AppCustomFlag);
                p.AddWithValue("F_APP_CUSTOM_FLAG2", DbType.String, info.AppCustomFlag2);
                p.AddWithValue("F_APP_CUSTOM_FLAG3", DbType.String, info.AppCustomFlag3);
                p.AddWithValue("F_DESC", DbType.String, info.Desc);
                p.AddWithValue("F_DISP_ORDER", DbType.Int32, info.DispOrder);
               
            });
            return effectCount;
        
        }

        /// <summary>
        /// Deletes the row with exactly this ID. Child rows whose F_PARENT_PACKAGE_CATG_ID names it
        /// are not touched by this statement.
        /// </summary>
        public int Delete(string packageCatgID)
        {
            string sql = @"	DELETE FROM T_FEX_PACKAGE_CATEGORY WHERE F_PACKAGE_CATG_ID =:F_PACKAGE_CATG_ID";
            int effectCount = DB.ExecuteNonQuery(sql, delegate(IParameterSet p)
            {
                p.AddWithValue("F_PACKAGE_CATG_ID", DbType.String, packageCatgID);
          
            });
            // Turns the count into a flag: 0 rows gives 0, and any positive count gives 1, so a
            // count of 2 also gives 1.
            if (effectCount <= 0)
            {
                return 0;
            }
            return 1;

        }

        /// <summary>
        /// Overwrites every column except F_PACKAGE_CATG_ID, which only picks the row. Any field
        /// left empty in info is written empty, not kept from the stored row.
        /// </summary>
        public int Update(FilePackageCategoryInfo info)
        {
            string sql = @"  	UPDATE T_FEX_PACKAGE_CATEGORY SET F_PACKAGE_CATG_NAME=:F_PACKAGE_CATG_NAME,F_PARENT_PACKAGE_CATG_ID=:F_PARENT_PACKAGE_CATG_ID,F_APP_ID=:F_APP_ID,F_USER_ID=:F_USER_ID,F_APP_CUSTOM_FLAG=:F_APP_CUSTOM_FLAG,F_APP_CUSTOM_FLAG2=:F_APP_CUSTOM_FLAG2,F_APP_CUSTOM_FLAG3=:F_APP_CUSTOM_FLAG3,F_DESC=:F_DESC,F_DISP_ORDER=:F_DISP_ORDER  WHERE F_PACKAGE_CATG_ID=:F_PACKAGE_CATG_ID";
            int effectCount = DB.ExecuteNonQuery(sql, delegate(IParameterSet p)
            {
              
                p.AddWithValue("F_PACKAGE_CATG_ID", DbType.String, info.PackageCatgID);
                p.AddWithValue("F_PACKAGE_CATG_NAME", DbType.String, info.PackageCatgName);
                p.AddWithValue("F_PARENT_PACKAGE_CATG_ID", DbType.String, info.ParentPackageCatgID);
                p.AddWithValue("F_APP_ID", DbType.String, info.AppID);
                p.AddWithValue("F_USER_ID", DbType.Int64, info.UserID);
                p.AddWithValue("F_APP_CUSTOM_FLAG", DbType.String, info.AppCustomFlag);
                p.AddWithValue("F_APP_CUSTOM_FLAG2", DbType.String, info.AppCustomFlag2);
                p.AddWithValue("F_APP_CUSTOM_FLAG3", DbType.String, info.AppCustomFlag3);
                p.AddWithValue("F_DESC", DbType.String, info.Desc);
                p.AddWithValue("F_DISP_ORDER", DbType.Int32, info.DispOrder);
             
            });

            if (effectCount <= 0)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Returns the direct children of parentGuid that belong to one app and one user and match
        /// all three custom flags exactly. The parameters are added by name in a different order
        /// from the placeholders in the SQL.
        /// </summary>
        public List<FilePackageCategoryInfo> GetAppPackageCategoryList(string appID, long userID, string parentGuid,string flag1,string flag2,string flag3)
        {
            // Each filter is a plain '=' comparison, and in SQL that never matches a NULL column,
            // so rows with a NULL flag or parent are not returned.
            string sql = "	SELECT F_PACKAGE_CATG_ID,F_PACKAGE_CATG_NAME,F_PARENT_PACKAGE_CATG_ID,F_APP_ID,F_USER_ID,F_APP_CUSTOM_FLAG,F_APP_CUSTOM_FLAG2,F_APP_CUSTOM_FLAG3,F_DESC,F_DISP_ORDER FROM T_FEX_PACKAGE_CATEGORY " +
                                " WHERE F_APP_ID=:F_APP_ID AND " +
                                " F_USER_ID=:F_USER_ID AND F_APP_CUSTOM_FLAG=:F_APP_CUSTOM_FLAG AND F_APP_CUSTOM_FLAG2=:F_APP_CUSTOM_FLAG2 " +
                                " AND F_APP_CUSTOM_FLAG3 =:F_APP_CUSTOM_FLAG3 " +
                                " AND F_PARENT_PACKAGE_CATG_ID=:F_PARENT_PACKAGE_CATG_ID"; 

                    List<FilePackageCategoryInfo> result = DB.ExecuteAndGetInstanceList<FilePackageCategoryInfo>(sql, GetInfoByReader, delegate(IParameterSet p)
                    {
                       
                        p.AddWithValue("F_APP_ID", DbType.String, appID);
                        p.AddWithValue("F_USER_ID", DbType.Int64, userID);
                        p.AddWithValue("F_PARENT_PACKAGE_CATG_ID", DbType.String, parentGuid);
                        p.AddWithValue("F_APP_CUSTOM_FLAG", DbType.String, flag1);
                        p.AddWithValue("F_APP_CUSTOM_FLAG2", DbType.String, flag2);
                        p.AddWithValue("F_APP_CUSTOM_FLAG3", DbType.String, flag3);
                        
                    });
                    return result;
        }

        /// <summary>
        /// Returns every category of the app regardless of user, flags or parent. There is no ORDER
        /// BY, so the order is whatever the database yields, and F_DISP_ORDER is loaded but not
        /// used for sorting.
        /// </summary>
        public List<FilePackageCategoryInfo> GetFilePackageCategoryList(string appID) {
            string sql = "	SELECT F_PACKAGE_CATG_ID,F_PACKAGE_CATG_NAME,F_PARENT_PACKAGE_CATG_ID,F_APP_ID,F_USER_ID,F_APP_CUSTOM_FLAG,F_APP_CUSTOM_FLAG2,F_APP_CUSTOM_FLAG3,F_DESC,F_DISP_ORDER FROM T_FEX_PACKAGE_CATEGORY WHERE F_APP_ID=:F_APP_ID"; 

                    List<FilePackageCategoryInfo> result = DB.ExecuteAndGetInstanceList<FilePackageCategoryInfo>(sql, GetInfoByReader, delegate(IParameterSet p)
                    {
                       
                        p.AddWithValue("F_APP_ID", DbType.String, appID);
                        
                    });
                    return result;
            }

        /// <summary>
        /// Fetches one category by its key through DB.ExecuteAndGetInstance, mapped by the same
        /// GetInfoByReader as the list queries.
        /// </summary>
        public FilePackageCategoryInfo GetSingleFilePackageCategoryByGuid(string packageCatgID)
        {
            string sql = "	SELECT F_PACKAGE_CATG_ID,F_PACKAGE_CATG_NAME,F_PARENT_PACKAGE_CATG_ID,F_APP_ID,F_USER_ID,F_APP_CUSTOM_FLAG,F_APP_CUSTOM_FLAG2,F_APP_CUSTOM_FLAG3,F_DESC,F_DISP_ORDER FROM  T_FEX_PACKAGE_CATEGORY WHERE F_PACKAGE_CATG_ID=:F_PACKAGE_CATG_ID";

                    FilePackageCategoryInfo result = DB.ExecuteAndGetInstance<FilePackageCategoryInfo>(sql, GetInfoByReader, delegate(IParameterSet p)
                    {
                       
                        p.AddWithValue("F_PACKAGE_CATG_ID", DbType.String, packageCatgID);
                       
                    });
                    return result;	
                }

        /// <summary>
        /// Returns only the direct children of parentGuid, across all apps and users. Walking a
        /// whole subtree needs one call per level.
        /// </summary>
        public List<FilePackageCategoryInfo> GetFilePackageCategoryListByParentGuid(string parentGuid) {
            string sql = "	SELECT F_PACKAGE_CATG_ID,F_PACKAGE_CATG_NAME,F_PARENT_PACKAGE_CATG_ID,F_APP_ID,F_USER_ID,F_APP_CUSTOM_FLAG,F_APP_CUSTOM_FLAG2,F_APP_CUSTOM_FLAG3,F_DESC,F_DISP_ORDER FROM T_FEX_PACKAGE_CATEGORY "
                        +" WHERE F_PARENT_PACKAGE_CATG_ID=:F_PARENT_PACKAGE_CATG_ID";
                    List<FilePackageCategoryInfo> result = DB.ExecuteAndGetInstanceList<FilePackageCategoryInfo>(sql, GetInfoByReader, delegate(IParameterSet p)
                    {
                      
                        p.AddWithValue("F_PARENT_PACKAGE_CATG_ID", DbType.String, parentGuid);
                      
                    });
                    return result;
                }

        /// <summary>
        /// Copies the current reader row into the supplied info. If dr is null, info is left as it
        /// was.
        /// </summary>
        private void GetInfoByReader(IDataReader dr, FilePackageCategoryInfo info)
        {
            if (dr != null)
            {

                // ToString on a NULL column (DBNull) yields an empty string, so the text fields
                // come back as "" rather than null.
                info.PackageCatgID = dr["F_PACKAGE_CATG_ID"].ToString();
                info.PackageCatgName = dr["F_PACKAGE_CATG_NAME"].ToString();
                info.ParentPackageCatgID = dr["F_PARENT_PACKAGE_CATG_ID"].ToString();
                info.AppID = dr["F_APP_ID"].ToString();
                // Convert.ToInt64 and Convert.ToInt32 throw InvalidCastException on DBNull, so a
                // NULL F_USER_ID or F_DISP_ORDER makes the whole read fail.
                info.UserID = Convert.ToInt64(dr["F_USER_ID"]);
                info.AppCustomFlag = dr["F_APP_CUSTOM_FLAG"].ToString();
                info.AppCustomFlag2 = dr["F_APP_CUSTOM_FLAG2"].ToString();
                info.AppCustomFlag3 = dr["F_APP_CUSTOM_FLAG3"].ToString();
                info.Desc = dr["F_DESC"].ToString();
                info.DispOrder = Convert.ToInt32(dr["F_DISP_ORDER"]);
            }
        }
    }
}
