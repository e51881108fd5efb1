/*
 * Records which users receive a file package, writing one FilePackageTargetUsersInfo row per
 * resolved user through SaveTargetUsers. Each row gets a new Guid ID and an unfinished receive
 * status. Recipients come either from an explicit comma-separated user ID list or from an org
 * object (a single user, a department or a role), which IOrgObjectService expands into users.
 * ModifyTargetUsersBySender uses the same list format to add or delete recipients after sending.
 * Every method that loops returns only the result of the last insert or delete, not a count.
 */
using System;
using VALRELIO.Services.FileExchange;
using VALRELIO.Org.Entities;
using VALRELIO.Org.Services;
using VALRELIO.Runtime.Biz.Service;

namespace VALRELIO.Services.FileExchange.Bll
{
    public class TrustPlatUsers
    {
        /// <summary>
        /// 保存接收方信息  
        /// </summary>
        /// <param name="packageID"></param>
        /// <param name="targetID"></param>
        /// <param name="isTrust">接收方是否在用户定义下</param>
        /// <param name="orgType">组织结构类型</param>
        /// <param name="orgID">组织结构ID</param>
        /// <param name="trustUsers">定义用户</param>
        /// <returns></returns>
        public static int TrustPlatTargetUsers(string packageID, string targetID, bool isTrust, int orgType, long orgID, string trustUsers)
        {
            int num = 0;
            // isTrust picks where the recipients come from: when true, orgType and orgID are
            // ignored and trustUsers is parsed; when false, trustUsers is ignored.
            if (isTrust)
            {
                num = TrustPlatTargetUsers(packageID, targetID, trustUsers);
            }
            else
            {
                num = OrgObjectTargetUsers(packageID, targetID, orgType, orgID);
            }
            return num;
        }

        /// <summary>
        /// 定义用户主送方增加
        /// </summary>
        /// <param name="packageID"></param>
        /// <param name="targetID"></param>
        /// <param name="trustUsers"></param>
        /// <returns></returns>
        public static int TrustPlatTargetUsers(string packageID, string targetID, string trustUsers)
        {
            int num = 0;
            // A null or empty list inserts nothing and returns 0.
            if (!string.IsNullOrEmpty(trustUsers))
            {
                // Each comma-separated part goes through Convert.ToInt64, so surrounding spaces
                // are accepted but an empty part (as in "5,,6" or a trailing comma) throws
                // FormatException, and rows already inserted for earlier parts stay. Example:
                // "5,6" inserts two rows and returns the result of the insert for 6.
                foreach (string userid in trustUsers.Split(','))
                {
                    long userID = Convert.ToInt64(userid);
                    num = SaveTargetUsers(packageID, targetID, userID);
                }
            }
            return num;
        }

        public static int OrgObjectTargetUsers(string packageID, string targetID, int orgType, long orgID)
        {
            int num = 0;
            // orgType is compared with OrgObjectType values; any other value inserts nothing and
            // returns 0. For User, orgID is itself the user ID.
            if (orgType == (int)OrgObjectType.User)
            {

                num = SaveTargetUsers(packageID, targetID, orgID);
            }
            else if (orgType == (int)OrgObjectType.Dept)
            {
                num = SaveDeptTargetUsers(packageID, targetID, orgID);
            }
            else if (orgType == (int)OrgObjectType.Role)
            {
                num = SaveRoleTargetUsers(packageID, targetID, orgID);
            }
            return num;

        }

        public static int SaveDeptTargetUsers(string packageID, string targetID, long orgID)
        {
            int num = 0;
            // Every member returned for the department gets its own row; an empty array leaves num
            // at 0.
            QueryUser[] users = ServiceFactory.GetService<IOrgObjectService>().GetUserListByDeptId(orgID);

            foreach (QueryUser user in users)
            {
                num = SaveTargetUsers(packageID, targetID, user.UserId);
            }
            return num;
        }


        public static int SaveRoleTargetUsers(string packageID, string targetID, long orgID)
        {
            int num = 0;
            // Same expansion as for departments, but the role lookup returns User objects instead
            // of QueryUser.
            User[] userroles = ServiceFactory.GetService<IOrgObjectService>().GetUserListByRoleId(orgID);

            foreach (User userrole in userroles)
            {
                num = SaveTargetUsers(packageID, targetID, userrole.UserId);
            }
            return num;
        }
        /// <summary>
        /// 保存接收方人员信息
        /// </summary>
        /// <param name="packageID"></param>
        /// <param name="targetID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static int SaveTargetUsers(string packageID, string targetID, long userID)
        {
            FilePackageTargetUsersInfo userinfo = new FilePackageTargetUsersInfo();
            // A fresh Guid string keys each row, and nothing here checks for an existing row for
            // the same package, target and user.
            userinfo.ID = Guid.NewGuid().ToString();
            userinfo.PackageID = packageID;
            // Every recipient added by this class, including re-added ones, starts as unfinished.
            userinfo.ReceiveStatus = (int)ReceiveStatus.Unfinished;
            userinfo.TargetID = targetID;
            userinfo.UserID = userID;
            FilePackageTargetUsers targetUsers = new FilePackageTargetUsers();
            return targetUsers.InsertTargetUsers(userinfo);
        }
        /// <summary>
        /// 主送方修改接收方的状态(删除接收和拒绝接收)
        /// </summary>
        /// <param name="packageID"></param>
        /// <returns></returns>
        public static int ModifyTargetUsersBySender(int type, string packageID, string targetID, string trustUsers)
        {
            int num = 0;
            if (!string.IsNullOrEmpty(trustUsers))
            {
                foreach (string userid in trustUsers.Split(','))
                {
                    long userID = Convert.ToInt64(userid);
                    FilePackageTargetUsers targetUsers = new FilePackageTargetUsers();
                    // type selects the action for every listed user; a value that is neither
                    // Delete nor Add does nothing and leaves num at 0.
                    if (type == (int)SenderEditType.Delete)
                    {
                        // The package is looked up inside the loop, once for each listed user.
                        FilePackageInfo filePackage = FilePackage.GetSingleFilePackageByGuid(packageID);

                        num = targetUsers.DeleteTargetUsers(targetID, userID);
                        // The receiver's delete action is recorded only when the package exists
                        // and its PackageCatgID is null or empty; a missing package still has its
                        // target user row deleted.
                        if (filePackage != null && String.IsNullOrEmpty(filePackage.PackageCatgID))
                        {
                            //发送方文件包删除时,导出接收方的删除接收动作
                            FileRecord.RecordDeleteOrRefuseOrDownloadByReceiver(packageID);
                        }
                    }
                    else if (type == (int)SenderEditType.Add)
                    {
                        num = SaveTargetUsers(packageID, targetID, userID);
                    }
                }
            }
            return num;
        }
    }

        
}
