/*
 * Declares storage and lookup of operation records for packages, folders and files, plus bulk
 * recording calls keyed by package; LocalFileRecord forwards each one to static Bll.FileRecord
 * methods.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.Bll;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 文件包操作记录类接口类
    /// </summary>
    public interface IFileRecord
    {
        int Insert(FileRecordInfo info);
        int Delete(string recordID);
        int Update(FileRecordInfo info);
        List<FileRecordInfo> GetFileOperateRecord(string packageID, Int64 fileID);
        List<FileRecordInfo> GetFolderOperateRecord(string packageID, string folderID);
        List<FileRecordInfo> GetPackageOperateRecord(string packageID);
        FileRecordInfo GetFileRecord(string recordID);
        /// <summary>
        /// operateType is a string here, while FileRecordInfo.OperationType is an int.
        /// </summary>
        int RecordPackageDownloadOrDelete(Int64 receiverUserID, string operateType, string packageID);
        int RecordDeleteOrRefuseOrDownloadByReceiver(string packageID);
        int RecordPackageDeleteBySender(string packageID);
        int SendPackageOperateRecord(string packageRecord);
    }
}
