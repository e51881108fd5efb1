/*
 * Business layer for a package's transfer targets. Adding a target inserts its row and then
 * registers its tracking users through TrustPlatUsers; deleting one removes the row and then every
 * tracking-user row under it. ResetOrDeleteTargetUsersBySender chooses delete, delete-then-add or
 * add from a SenderOperateType value, and after a delete it may have FileRecord change the package
 * status. ModifyTargetUsersBySender updates a stored target and then passes the change on to
 * TrustPlatUsers. Each object holds its own DAL instance.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.DAL;
using VALRELIO.Runtime.Core;

namespace VALRELIO.Services.FileExchange.Bll
{
    /// <summary>
    /// 传输包目标类
    /// </summary>
    public class FilePackageTarget
    {
        private DAL.FilePackageTarget TargetDal = new DAL.FilePackageTarget();

        /// <summary>
        /// 增加传输包目标对象
        /// </summary>
        /// <param name="info">FilePackageTargetInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int Insert(FilePackageTargetInfo info)
        {
            return TargetDal.Insert(info);
        }

        /// <summary>
        /// 根据传输目标GUID删除传输包目标对象(会级联删除目标用户表)
        /// </summary>
        /// <param name="targetID">传输目标GUID</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int Delete(string targetID)
        {
            FilePackageTargetUsers users = new FilePackageTargetUsers();
            // User rows are removed only after the target delete reports more than 0, and the
            // value returned is the user-row delete's rather than the target delete's. A target
            // delete that affects nothing returns 0 and leaves user rows untouched.
            if (TargetDal.Delete(targetID) > 0)
            {
                return users.DeleteAllUsersByGuid(targetID);
            }
            return 0;

        }

        /// <summary>
        /// 新增目标信息（该目标用户是否加入追踪管理）
        /// </summary>
        /// <param name="info">FilePackageTargetInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int AddFilePackageTarget(FilePackageTargetInfo info)
        {
            int result = 0;
            result = TargetDal.Insert(info);
            //如果插入目标成功 插入目标用户表
            if (result > 0)
            {
                // Tracking users are registered only when the target insert returned more than 0,
                // and their result replaces the insert's as the return value.
                result = TrustPlatUsers.TrustPlatTargetUsers(info.PackageID, info.TargetID, info.IsTrustPlat, info.OrgType, info.OrgID,info.UserID);
            }
            return result;
        }

        /// <summary>
        /// 发件人重设/级联删除/添加传输目标对象
        /// </summary>
        /// <param name="type">
        ///1：删除流转标签下所有对象，删除文件包对应记录,并且文件包个数=0,(标签个数和对象个数=0,记录类型10).
        ///2：删除流转标签下所有对象，重新添加对象，重置文件包，消息队列(删除该文件包对应的记录)
        ///3：新增传输目标
        ///</param>
        /// <param name="targetID">传输目标Guid</param>
        /// <param name="info">FilePackageTargetInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int ResetOrDeleteTargetUsersBySender(int type, string targetID, FilePackageTargetInfo info)
        {
            int result = 0;
            // type is compared against SenderOperateType values; any other value does nothing and
            // returns 0.
            if (type == (int)SenderOperateType.Delete)
            {
                // The package is read before the target is removed. When the package exists and
                // has no category id, FileRecord checks whether any receiver is still unresolved
                // and, if none is, changes the package status.
                FilePackageInfo filePackage = FilePackage.GetSingleFilePackageByGuid(info.PackageID);
                result = Delete(targetID);
                if(filePackage!=null && String.IsNullOrEmpty(filePackage.PackageCatgID))
                {
                    FileRecord.RecordDeleteOrRefuseOrDownloadByReceiver(info.PackageID);
                }
            }
            else if (type == (int)SenderOperateType.Reset)
            {
                result = Delete(targetID);
                // Reset deletes the old target and adds info as a new one; the returned value is
                // the add's, and the delete result is discarded.
                result = AddFilePackageTarget(info);
            }
            else if (type == (int)SenderOperateType.Add)
            {
                result = AddFilePackageTarget(info);
            }
            return result;
        }
        /// <summary>
        /// 发件人修改（只能支持组织对象/单人对象）
        /// </summary>
        /// <param name="type">1：修改单一对象；2：中止追踪修改,会用复制一份目标对象,且isTrustPlat值为false，
        /// 更新对象修改流转标签下目标信息，不影响所修改的文件包/3：恢复追踪</param>
        /// <param name="targetID">传输目标Guid</param>
        /// <param name="packageID">传输包Guid</param>
        /// <param name="usersID">修改后USERID</param>
        /// <param name="usersName">修改后uSERNAME</param>
        /// <param name="changeUserID">组织对象身份标识</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int ModifyTargetUsersBySender(int type, string targetID, string packageID, string usersID, string usersName, string changeUserID)
        {
            int result = 0;
            // The target must exist for this package, because the lookup result is used directly.
            FilePackageTargetInfo target = GetSingleFilePackageTarget(packageID, targetID);
            //如果是单人对象修改，将目标用户userID,userName也将被修改
            if (target.IsTrustPlat)
            {
                // Only targets with IsTrustPlat set take the new user id and name; other targets
                // are written back with their stored values.
                target.UserID = usersID;
                target.UserName = usersName;
            }
            //修改传输目标对象表
            result = Update(target);
            FilePackageTargetUsers users = new FilePackageTargetUsers();
            //修改传输目标对象用户表
            if (result > 0)
            {
                // The tracking-user change, driven by type and changeUserID, runs only after the
                // target row update reports more than 0.
                result = TrustPlatUsers.ModifyTargetUsersBySender(type, packageID, targetID, changeUserID);
            }
            return result;
        }
        /// <summary>
        /// 修改传输包目标对象
        /// </summary>
        /// <param name="info">FilePackageTargetInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int Update(FilePackageTargetInfo info)
        {
            return TargetDal.Update(info);
        }

        /// <summary>
        /// 查询传输包目标对象列表(不加查询追踪用户表)
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <returns>成功则返回传输包目标对象集合，反之亦然</returns> 
        public List<FilePackageTargetInfo> GetFilePackageTargetList(string packageID)
        {
            return TargetDal.GetFilePackageTargetList(packageID);
        }

        /// <summary>
        /// 获得单一传输对象
        /// </summary>
        /// <param name="packageID">packageID</param>
        /// <param name="targetID">targetID</param>
        /// <returns>targetID</returns> 
        public FilePackageTargetInfo GetSingleFilePackageTarget(string packageID, string targetID)
        {
            return TargetDal.GetSingleFilePackageTarget(packageID, targetID);
        }
    }
}
