/*
 * Thin business-layer wrapper over the tracking-user rows that belong to package targets. Each
 * method forwards its arguments to a DAL.FilePackageTargetUsers instance owned by the object and
 * adds no logic.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Core;
using VALRELIO.Services.FileExchange.DAL;

namespace VALRELIO.Services.FileExchange.Bll
{
    /// <summary>
    /// 目标对象追踪用户类
    /// </summary>
    public class FilePackageTargetUsers
    {
        /// <summary>
        /// Each wrapper object gets its own DAL instance, and callers such as FilePackageTarget and
        /// FileRecord create a new wrapper for each operation.
        /// </summary>
        private DAL.FilePackageTargetUsers TargetUsersDal = new DAL.FilePackageTargetUsers();
        /// <summary>
        /// 加入跟踪管理，插入传输目标对象用户表
        /// </summary>
        /// <param name="info">传输目标追踪用户对象</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int InsertTargetUsers(FilePackageTargetUsersInfo info)
        {
            return TargetUsersDal.InsertTargetUsers(info);
        }

        /// <summary>
        /// 根据传输目标Guid和UserID删除传输包目标用户对象(移除跟踪管理)
        /// </summary>
        /// <param name="targetID">传输目标Guid</param>
        /// <param name="userID">用户身份标识</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int DeleteTargetUsers(string targetID, long userID)
        {
            return TargetUsersDal.DeleteTargetUsers(targetID, userID);
        }

        /// <summary>
        /// 根据传输目标对象Guid删除传输包目标对象(目标对象下是否级联删除目标用户对象)
        /// </summary>
        /// <param name="targetID">传输目标Guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int DeleteAllUsersByGuid(string targetID)
        {
            // FilePackageTarget.Delete calls this with the same target id only after the target
            // row itself has been deleted.
            return TargetUsersDal.DeleteAllUsersByGuid(targetID);
        }

        /// <summary>
        /// 根据传输目标对象Guid获得传输包目标用户对象
        /// </summary>
        /// <param name="targetID">传输目标Guid</param>
        /// <returns>成功则返回FilePackageTargetUsersInfo，反之亦然</returns> 
        public List<FilePackageTargetUsersInfo> GetTargetUsersByTargetID(string targetID)
        {
            return TargetUsersDal.GetTargetUsersByTargetID(targetID);
        }

        /// <summary>
        /// 获得目标对象用户列表
        /// </summary>
        /// <param name="targetID">传输目标对象Guid</param>
        /// <param name="userID">User ID</param>
        /// <returns>成功则返回属性FilePackageTargetUsersInfo集合，反之亦然</returns> 
        public List<FilePackageTargetUsersInfo> GetTargetUsersList(string targetID, long userID)
        {
            return TargetUsersDal.GetTargetUsersList(targetID, userID);
        }

        /// <summary>
        /// 根据传输包ID获得传输包目标对象
        /// </summary>
        /// <param name="packageID">传输包ID</param>
        /// <returns>成功则返回FilePackageTargetUsersInfo集合，反之亦然</returns> 
        public List<FilePackageTargetUsersInfo> GetTargetUsersListByPackageID(string packageID)
        {
            return TargetUsersDal.GetTargetUsersListByPackageID(packageID);
        }

        /// <summary>
        /// 通过文件包查询没有签收的目标用户集合数量
        /// </summary>
        /// <param name="packageID">传输包ID</param>
        /// <returns>返回集合</returns> 
        public List<FilePackageTargetUsersInfo> GetResolvePackageList(string packageID)
        {
            // FileRecord.RecordDeleteOrRefuseOrDownloadByReceiver treats an empty list from this
            // call as no receiver being left unresolved, and only then changes the package status.
            return TargetUsersDal.GetResolvePackageList(packageID);
        }
    }
}
