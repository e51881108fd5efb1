/*
 * Implements IFilePackage in-process by forwarding each call to the static methods of
 * Bll.FilePackage and returning their results unchanged. The class holds no fields, so all
 * instances behave alike. Only DeleteAllFilePackage checks its input before forwarding.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.Bll;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 文件包类接口类的本地实现，以静态方式提供对职责中各方法的实现
    /// 通过对FilePackage类的引用，加入FilePackage类中方法的静态引用
    /// </summary>
    public class LocalFilePackage : IFilePackage
    {
        #region IFilePackage 成员

        public int Delete(string packageID)
        {
            return FilePackage.Delete(packageID);
        }

        public int Update(FilePackageInfo info)
        {
            return FilePackage.Update(info);
        }

        /// <summary>
        /// The parameter is named FilePackage, which hides the Bll type of the same name inside
        /// this method, so the call has to be qualified as Bll.FilePackage.
        /// </summary>
        public int SendoutPackage(FilePackageInfo FilePackage)
        {
            return Bll.FilePackage.SendoutPackage(FilePackage);
        }


        public List<FilePackageInfo> GetOutboxPackageList(Int64 userID, string appID, bool listAllContent)
        {
            return FilePackage.GetOutboxPackageList(userID, appID, listAllContent);
        }

        public List<FilePackageInfo> GetInboxPackageList(Int64 userID, string appID, bool listAllContent)
        {
            return FilePackage.GetInboxPackageList(userID, appID, listAllContent);
        }

        public FilePackageInfo GetPackageContent(string packageID, bool listAllContent)
        {
            return FilePackage.GetPackageContent(packageID, listAllContent);
        }

        public FolderInfo GetFolderContent(string folderID, bool listAllContent)
        {
            return FilePackage.GetFolderContent(folderID, listAllContent);
        }

        public int ResetOrDeleteTargetUsersBySender(int type, string targetID, FilePackageTargetInfo targetInfo)
        {
            return FilePackage.ResetOrDeleteTargetUsersBySender(type, targetID, targetInfo);
        }

        /// <summary>
        /// None of the six arguments is checked here before forwarding.
        /// </summary>
        public int ModifyTargetUsersBySender(int type, string targetID, string packageID, string usersID, string usersName, string changeUserID)
        {
            return FilePackage.ModifyTargetUsersBySender(type, targetID, packageID, usersID, usersName, changeUserID);
        }


        public int DeleteAllFilePackage(string packageID)
        {
            // A null or empty packageID returns 0 at once, and
            // Bll.FilePackage.DeleteAllFilePackage is never called.
            if (string.IsNullOrEmpty(packageID))
            {
                return 0;
            }
            return FilePackage.DeleteAllFilePackage(packageID);
        }

        /// <summary>
        /// The interface method names end in TotalSize, but they forward to Bll methods named
        /// GetUserAllSentoutFilesSize and GetUserAllCustomFilesSize.
        /// </summary>
        public Int64 GetUserAllSentoutFilesTotalSize(Int64 userID)
        {
            return FilePackage.GetUserAllSentoutFilesSize(userID);
        }

        public Int64 GetUserAllCustomFilesTotalSize(Int64 userID)
        {
            return FilePackage.GetUserAllCustomFilesSize(userID);
        }
        


        #endregion
    }
}
