/*
 * Declares the package operations, from sending and deleting packages to listing inbox and outbox
 * contents, editing target users and summing file sizes; LocalFilePackage implements each one by
 * forwarding to static methods of Bll.FilePackage.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.Bll;

namespace VALRELIO.Services.FileExchange
{
    public interface IFilePackage
    {
        int Delete(string packageID);
        int Update(FilePackageInfo info);
        int SendoutPackage(FilePackageInfo FilePackage);
        List<FilePackageInfo> GetOutboxPackageList(Int64 userID, string appID, bool listAllContent);
        List<FilePackageInfo> GetInboxPackageList(Int64 userID, string appID, bool listAllContent);
        FilePackageInfo GetPackageContent(string packageID, bool listAllContent);
        FolderInfo GetFolderContent(string folderID, bool listAllContent);
        int ResetOrDeleteTargetUsersBySender(int type, string targetID, FilePackageTargetInfo targetInfo);
        int ModifyTargetUsersBySender(int type, string targetID, string packageID, string usersID, string usersName, string changeUserID);
        /// <summary>
        /// In LocalFilePackage, a null or empty packageID returns 0 without reaching the business
        /// layer.
        /// </summary>
        int DeleteAllFilePackage(string packageID);
        Int64 GetUserAllSentoutFilesTotalSize(Int64 UserID);
        Int64 GetUserAllCustomFilesTotalSize(Int64 UserID);
        
    }
}
