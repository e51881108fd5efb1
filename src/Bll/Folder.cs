using System.Collections.Generic;
using VALRELIO.Services.FileExchange.DAL;

namespace VALRELIO.Services.FileExchange.Bll
{
    /// <summary>
    /// 文件夹类 
    /// </summary>
    public class Folder
    {
        /// <summary>
        /// Thin wrapper: each method forwards to the DAL and returns its result unchanged.
        /// </summary>
        private VALRELIO.Services.FileExchange.DAL.Folder FolderDal = new VALRELIO.Services.FileExchange.DAL.Folder();
        /// <summary>
        /// 插入文件夹对象
        /// </summary>
        /// <param name="info">文件夹对象</param>
        /// <returns>影响的行数</returns>
        public int Insert(FolderInfo info)
        {
            return FolderDal.Insert(info);
        }
        /// <summary>
        /// 根据文件夹Guid删除文件夹对象（根据业务规则，删除只会将XPath置空）
        /// </summary>
        /// <param name="folderID">文件夹Guid</param>
        /// <returns>影响的行数</returns>
        public int Delete(string folderID)
        {
            return FolderDal.Delete(folderID);
        }
        /// <summary>
        /// 更新文件夹
        /// </summary>
        /// <param name="info">文件夹对象</param>
        /// <returns>影响的行数</returns>
        public int Update(FolderInfo info)
        {
            return FolderDal.Update(info);
        }

        /// <summary>
        /// 查询传输包所有文件夹
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <returns>文件夹对象集合(无级联内容)</returns>
        public List<FolderInfo> GetFolderListByPackageID(string packageID)
        {
            return FolderDal.GetFolderListByPackageID(packageID);
        }

        /// <summary>
        /// 查询单一文件夹信息(无级联内容)
        /// </summary>
        /// <param name="folderID">文件夹Guid</param>
        /// <returns>文件夹对象</returns>
        public FolderInfo GetSingleFolder(string folderID)
        {
            return FolderDal.GetSingleFolder(folderID);
        }

        /// <summary>
        /// 查询带父Guid的文件夹
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <param name="parentGuid">父Guid</param>
        /// <returns>返回集合（无级联内容）</returns>
        public List<FolderInfo> GetFolderListByParentID(string packageID, string parentGuid)
        {
            // Passing "root" as parentGuid returns the top-level folders of the package.
            return FolderDal.GetFolderListByParentID(packageID, parentGuid);
        }
    }
}
