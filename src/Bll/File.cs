/*
 * Thin business-layer wrapper that forwards file-row operations straight to a DAL.File instance
 * and adds no logic of its own. It covers insert, update, single lookup and delete by file id plus
 * package id, folder-based listings, and per-user totals of sent and received file sizes.
 */
namespace VALRELIO.Services.FileExchange.Bll
{
    using System.Collections.Generic;

    public class File
    {
        /// <summary>
        /// Each File object owns its own DAL instance. FilePackage and FileRecord create a new File
        /// for each operation instead of sharing one.
        /// </summary>
        private VALRELIO.Services.FileExchange.DAL.File fileDal = new VALRELIO.Services.FileExchange.DAL.File();

        public int Delete(long fileID, string packageID)
        {
            return this.fileDal.Delete(fileID, packageID);
        }

        public List<FileInfo> GetFileListByFolderID(string folderID)
        {
            return this.fileDal.GetFileListByFolderID(folderID);
        }

        public List<FileInfo> GetFileListByPackageIDAndFolderID(string packageID, string folderID)
        {
            return this.fileDal.GetFileListByPackageIDAndFolderID(packageID, folderID);
        }

        public long GetUserAllCustomFilesSize(long userId)
        {
            return this.fileDal.GetUserAllCustomFilesSize(userId);
        }

        public long GetUserAllSentoutFilesSize(long userId)
        {
            return this.fileDal.GetUserAllSentoutFilesSize(userId);
        }

        public int Insert(FileInfo info)
        {
            return this.fileDal.Insert(info);
        }

        public FileInfo GetSingleFile(long fileID, string packageID)
        {
            return this.fileDal.GetSingleFile(fileID, packageID);
        }

        public int Update(FileInfo info)
        {
            return this.fileDal.Update(info);
        }
    }
}
