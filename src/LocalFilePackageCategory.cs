/*
 * Implements IFilePackageCategory by forwarding each call, with its arguments and result
 * unchanged, to the static Bll.FilePackageCategory methods. No argument is checked and no state is
 * kept.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.Bll;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 文件包类别（分类目录）接口类的本地实现，通过对库文件包类别接口的静态引用来实现各方法
    /// 通过文件包类别（分类目录）类的静态方法实现类别的管理
    /// </summary>
    public class LocalFilePackageCategory : IFilePackageCategory
    {
        #region IFilePackageCategory 成员

        public int Insert(FilePackageCategoryInfo info)
        {
            return FilePackageCategory.Insert(info);
        }

        public int Delete(string packageCatgID)
        {
            return FilePackageCategory.Delete(packageCatgID);
        }

        public int Update(FilePackageCategoryInfo info)
        {
            return FilePackageCategory.Update(info);
        }

        public List<FilePackageCategoryInfo> GetFilePackageCategoryList(string appID)
        {
            return FilePackageCategory.GetFilePackageCategoryList(appID);
        }

        public List<FilePackageCategoryInfo> GetFilePackageCategoryListByParentGuid(string parentGuid)
        {
            return FilePackageCategory.GetFilePackageCategoryListByParentGuid(parentGuid);
        }

        public FilePackageCategoryInfo GetSingleFilePackageCategoryByGuid(string packageCatgID)
        {
            return FilePackageCategory.GetSingleFilePackageCategoryByGuid(packageCatgID);
        }

        public List<FilePackageInfo> GetCategoryPackageList(string categoryID, bool listAllContent)
        {
            return FilePackageCategory.GetCategoryPackageList(categoryID, listAllContent);
        }

        #endregion

        /// <summary>
        /// ModifyPackageCategory, DeletePackageFromCategory and GetAppPackageCategoryList sit
        /// outside the interface region, but they are public and match IFilePackageCategory's
        /// signatures, so they still satisfy the interface implicitly.
        /// </summary>
        public int ModifyPackageCategory(string packageID, string newCategoryID)
        {
            return FilePackageCategory.ModifyPackageCategory(packageID, newCategoryID);
        }

        /// <summary>
        /// Both IDs are forwarded in the order received, packageID first and then categoryID.
        /// </summary>
        public int DeletePackageFromCategory(string packageID, string categoryID)
        {
            return FilePackageCategory.DeletePackageFromCategory(packageID, categoryID);
        }

        /// <summary>
        /// flag1, flag2 and flag3 are forwarded in the order they arrive, together with appID and
        /// userID.
        /// </summary>
        public PackageCategory GetAppPackageCategoryList(string appID, Int64 userID, string flag1, string flag2, string flag3)
        {
            return FilePackageCategory.GetAppPackageCategoryList(appID, userID, flag1, flag2, flag3);
        }
    }
}
