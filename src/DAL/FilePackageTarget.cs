/*
 * Reads and writes rows of T_FEX_PACKAGE_TARGET as FilePackageTargetInfo objects; each row ties a
 * package, through F_PACKAGE_ID, to a platform, an organisation and a user. Insert, Update and
 * Delete run parameterised statements through DB.ExecuteNonQuery and reduce the affected-row count
 * to 0 or 1. The two reads use DB.ExecuteAndGetInstanceList or DB.ExecuteAndGetInstance with the
 * private GetInfoByReader as the row mapper. The two boolean flags are stored as Int16 values 0 or
 * 1 by DataFomatBoolToInt and decoded from the column's text by DataFomatIntToBool, so both
 * helpers must keep the same encoding.
 */
using VALRELIO.Services.GSqlWraper;
using System;
using System.Collections.Generic;
using System.Data;

namespace VALRELIO.Services.FileExchange.DAL
{
    public class FilePackageTarget
    {
        /// <summary>
        /// Binds all twelve columns. Unlike the category Insert, it returns 1 for any positive
        /// count and 0 otherwise.
        /// </summary>
        public int Insert(FilePackageTargetInfo info)
        {
            string sql = "INSERT INTO T_FEX_PACKAGE_TARGET (F_TARGET_ID,F_PACKAGE_ID,F_PLAT_ID,F_ORG_ID,F_ORG_TYPE,F_ORG_NAME,F_USER_ID,F_USER_NAME,F_IS_TRUST_PLAT,F_IS_TRUST_PLAT_NOTIFIED,F_TRUST_PLAT_NOTIFIED_TIME,F_DISP_ORDER) VALUES ( :F_TARGET_ID,:F_PACKAGE_ID,:F_PLAT_ID,:F_ORG_ID,:F_ORG_TYPE,:F_ORG_NAME,:F_USER_ID,:F_USER_NAME,:F_IS_TRUST_PLAT,:F_IS_TRUST_PLAT_NOTIFIED,:F_TRUST_PLAT_NOTIFIED_TIME,:F_DISP_ORDER)";    
            int effectCount = DB.ExecuteNonQuery(sql, delegate(IParameterSet p)
            {
               
                p.AddWithValue("F_TARGET_ID", DbType.String, info.TargetID);
                p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                p.AddWithValue("F_PLAT_ID", DbType.String, info.PlatID);
                p.AddWithValue("F_ORG_ID", DbType.Int64, info.OrgID);
                p.AddWithValue("F_ORG_TYPE", DbType.Int32, info.OrgType);
                p.AddWithValue("F_ORG_NAME", DbType.String, info.OrgName);
                // F_USER_ID is bound as a string in this table, and GetInfoByReader reads it back
                // with ToString.
                p.AddWithValue("F_USER_ID", DbType.String, info.UserID);
                p.AddWithValue("F_USER_NAME", DbType.String, info.UserName);
                // Booleans are stored as numbers, for example an IsTrustPlat of true becomes 1 and
                // false becomes 0.
                p.AddWithValue("F_IS_TRUST_PLAT", DbType.Int16, DataFomatBoolToInt(info.IsTrustPlat));
                p.AddWithValue("F_IS_TRUST_PLAT_NOTIFIED", DbType.Int16, DataFomatBoolToInt(info.IsTrustPlatNotified));
                // The notified time is bound as a DateTime in both Insert and Update, even when
                // IsTrustPlatNotified is false. On read it is only copied back when the column is
                // not empty.
                p.AddWithValue("F_TRUST_PLAT_NOTIFIED_TIME", DbType.DateTime, info.TrustPlatNotifiedTime);
                p.AddWithValue("F_DISP_ORDER", DbType.Int32, info.DispOrder);

            });
            if (effectCount <= 0)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Encodes true as 1 and false as 0 for the Int16 flag columns, and is the inverse of
        /// DataFomatIntToBool for those two values.
        /// </summary>
        public int DataFomatBoolToInt(bool b)
        {
            int r = 0;
            if (b)
            {
                r = 1;
            }
            return r;
        }

        /// <summary>
        /// Decodes a flag column's text. Null or empty gives false, "1" gives true, and any other
        /// integer such as "0" or "2" gives false. Text that is not an integer makes int.Parse
        /// throw FormatException.
        /// </summary>
        public bool DataFomatIntToBool(string i)
        {
            bool r = false;
            int type = 0;
            if (!string.IsNullOrEmpty(i))
            {
                type = int.Parse(i);
            }
            if (type == 1)
            {
                r = true;
            }
            return r;
        }

        /// <summary>
        /// Deletes one target by its ID without checking which package it belongs to. Returns 1 if
        /// at least one row was removed, otherwise 0.
        /// </summary>
        public int Delete(string targetID)
        {
            string sql = @"DELETE FROM T_FEX_PACKAGE_TARGET WHERE   F_TARGET_ID=:F_TARGET_ID";
            int effectCount = DB.ExecuteNonQuery(sql, delegate(IParameterSet p)
            {
                p.AddWithValue("F_TARGET_ID", DbType.String, targetID);
            });
            if (effectCount <= 0)
            {
                return 0;
            }
            return 1;

        }

        /// <summary>
        /// Rewrites every column except F_TARGET_ID, including F_PACKAGE_ID, so this call can also
        /// move a target to a different package.
        /// </summary>
        public int Update(FilePackageTargetInfo info)
        {
            string sql = @"  	UPDATE T_FEX_PACKAGE_TARGET SET   F_PACKAGE_ID=:F_PACKAGE_ID,F_PLAT_ID=:F_PLAT_ID,F_ORG_ID=:F_ORG_ID,F_ORG_TYPE=:F_ORG_TYPE,F_ORG_NAME=:F_ORG_NAME,F_USER_ID=:F_USER_ID,F_USER_NAME=:F_USER_NAME,F_IS_TRUST_PLAT=:F_IS_TRUST_PLAT,F_IS_TRUST_PLAT_NOTIFIED=:F_IS_TRUST_PLAT_NOTIFIED,F_TRUST_PLAT_NOTIFIED_TIME=:F_TRUST_PLAT_NOTIFIED_TIME,F_DISP_ORDER=:F_DISP_ORDER  WHERE F_TARGET_ID=:F_TARGET_ID";
            int effectCount = DB.ExecuteNonQuery(sql, delegate(IParameterSet p)
            {
                
                p.AddWithValue("F_TARGET_ID", DbType.String, info.TargetID);
                p.AddWithValue("F_PACKAGE_ID", DbType.String, info.PackageID);
                p.AddWithValue("F_PLAT_ID", DbType.String, info.PlatID);
                p.AddWithValue("F_ORG_ID", DbType.Int64, info.OrgID);
                p.AddWithValue("F_ORG_TYPE", DbType.Int32, info.OrgType);
                p.AddWithValue("F_ORG_NAME", DbType.String, info.OrgName);
                p.AddWithValue("F_USER_ID", DbType.String, info.UserID);
                p.AddWithValue("F_USER_NAME", DbType.String, info.UserName);
                p.AddWithValue("F_IS_TRUST_PLAT", DbType.Int16, DataFomatBoolToInt(info.IsTrustPlat));
                p.AddWithValue("F_IS_TRUST_PLAT_NOTIFIED", DbType.Int16, DataFomatBoolToInt(info.IsTrustPlatNotified));
                p.AddWithValue("F_TRUST_PLAT_NOTIFIED_TIME", DbType.DateTime, info.TrustPlatNotifiedTime);
                p.AddWithValue("F_DISP_ORDER", DbType.Int32, info.DispOrder);
               
            });

            if (effectCount <= 0)
            {
                return 0;
            }
            return 1;
        }

        public List<FilePackageTargetInfo> GetFilePackageTargetList(string packageID)
        {
            // Returns all targets of one package, sorted by F_DISP_ORDER.
            string sql = "	SELECT F_TARGET_ID,F_PACKAGE_ID,F_PLAT_ID,F_ORG_ID,F_ORG_TYPE,F_ORG_NAME,F_USER_ID,F_USER_NAME,F_IS_TRUST_PLAT,F_IS_TRUST_PLAT_NOTIFIED,F_TRUST_PLAT_NOTIFIED_TIME,F_DISP_ORDER  FROM T_FEX_PACKAGE_TARGET WHERE  F_PACKAGE_ID=:F_PACKAGE_ID   ORDER BY F_DISP_ORDER";
                    List<FilePackageTargetInfo> result = DB.ExecuteAndGetInstanceList<FilePackageTargetInfo>(sql, GetInfoByReader, delegate(IParameterSet p)
                    {
                      
                        p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
                      
                    });
                    return result;

                }

        /// <summary>
        /// Both IDs must match, so a targetID that exists only under another package returns no row
        /// from this query.
        /// </summary>
        public FilePackageTargetInfo GetSingleFilePackageTarget(string packageID, string targetID)
        {
            string sql = "	SELECT F_TARGET_ID,F_PACKAGE_ID,F_PLAT_ID,F_ORG_ID,F_ORG_TYPE,F_ORG_NAME,F_USER_ID,F_USER_NAME,F_IS_TRUST_PLAT,F_IS_TRUST_PLAT_NOTIFIED,F_TRUST_PLAT_NOTIFIED_TIME,F_DISP_ORDER FROM T_FEX_PACKAGE_TARGET WHERE F_TARGET_ID=:F_TARGET_ID AND F_PACKAGE_ID=:F_PACKAGE_ID    ORDER BY F_DISP_ORDER";

                    FilePackageTargetInfo result = DB.ExecuteAndGetInstance<FilePackageTargetInfo>(sql, GetInfoByReader, delegate(IParameterSet p)
                    {
                        
                        p.AddWithValue("F_TARGET_ID", DbType.String, targetID);
                        p.AddWithValue("F_PACKAGE_ID", DbType.String, packageID);
                        
                    });
                    return result;
        }

        /// <summary>
        /// Copies the current reader row into the supplied info. If dr is null, info is left
        /// unchanged.
        /// </summary>
        private void GetInfoByReader(IDataReader dr, FilePackageTargetInfo info)
        {
            if (dr != null)
            {
                info.TargetID = dr["F_TARGET_ID"].ToString();
                info.PackageID = dr["F_PACKAGE_ID"].ToString();
                info.PlatID = dr["F_PLAT_ID"].ToString();
                // Convert throws InvalidCastException on DBNull, so a NULL org ID, org type or
                // display order makes the read fail.
                info.OrgID = Convert.ToInt64(dr["F_ORG_ID"]);
                info.OrgType = Convert.ToInt32(dr["F_ORG_TYPE"]);
                info.OrgName = dr["F_ORG_NAME"].ToString();
                info.UserID = dr["F_USER_ID"].ToString();
                info.UserName = dr["F_USER_NAME"].ToString();
                // The flags are passed as text, so a NULL column (DBNull gives "") decodes to
                // false instead of throwing.
                info.IsTrustPlat = DataFomatIntToBool(dr["F_IS_TRUST_PLAT"].ToString());
                info.IsTrustPlatNotified = DataFomatIntToBool(dr["F_IS_TRUST_PLAT_NOTIFIED"].ToString());
                // A NULL notified time leaves info.TrustPlatNotifiedTime at whatever value the
                // object already held before mapping.
                if (!string.IsNullOrEmpty(dr["F_TRUST_PLAT_NOTIFIED_TIME"].ToString()))
                {
                    info.TrustPlatNotifiedTime = Convert.ToDateTime(dr["F_TRUST_PLAT_NOTIFIED_TIME"]);
                }
                info.DispOrder = Convert.ToInt32(dr["F_DISP_ORDER"]);
            }
        }
    }
}
