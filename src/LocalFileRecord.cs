/*
 * Implements IFileRecord by handing each call, with its arguments and result unchanged, to the
 * static Bll.FileRecord methods; the class checks no input and holds no state.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.Bll;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 文件包操作记录类接口的本地实现类
    /// </summary>
    public class LocalFileRecord : IFileRecord
    {
        #region IFileRecord 成员

        public int Insert(FileRecordInfo info)
        {
            return FileRecord.Insert(info);
        }

        public int Delete(string recordID)
        {
            return FileRecord.Delete(recordID);
        }

        public int Update(FileRecordInfo info)
        {
            return FileRecord.Update(info);
        }

        /// <summary>
        /// Both packageID and fileID are forwarded as given; neither is checked here for null or
        /// empty values.
        /// </summary>
        public List<FileRecordInfo> GetFileOperateRecord(string packageID, Int64 fileID)
        {
            return FileRecord.GetFileOperateRecord(packageID, fileID);
        }

        public List<FileRecordInfo> GetFolderOperateRecord(string packageID, string folderID)
        {
            return FileRecord.GetFolderOperateRecord(packageID, folderID);
        }

        public List<FileRecordInfo> GetPackageOperateRecord(string packageID)
        {
            return FileRecord.GetPackageOperateRecord(packageID);
        }

        public FileRecordInfo GetFileRecord(string recordID)
        {
            return FileRecord.GetFileRecord(recordID);
        }

        /// <summary>
        /// receiverUserID, operateType and packageID are forwarded in that order, and operateType
        /// stays a string here.
        /// </summary>
        public int RecordPackageDownloadOrDelete(Int64 receiverUserID, string operateType, string packageID)
        {
            return FileRecord.RecordPackageDownloadOrDelete(receiverUserID, operateType, packageID);
        }

        public int RecordDeleteOrRefuseOrDownloadByReceiver(string packageID)
        {
            return FileRecord.RecordDeleteOrRefuseOrDownloadByReceiver(packageID);
        }

        public int RecordPackageDeleteBySender(string packageID)
        {
            return FileRecord.RecordPackageDeleteBySender(packageID);
        }

        #endregion

        /// <summary>
        /// SendPackageOperateRecord lies outside the interface region, yet it is public and matches
        /// IFileRecord's signature, so it completes the implicit implementation.
        /// </summary>
        public int SendPackageOperateRecord(string packageRecord)
        {
            return FileRecord.SendPackageOperateRecord(packageRecord);
        }
    }
}
