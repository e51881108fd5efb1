/*
 * Declares category management: creating, updating and listing category records, moving packages
 * between categories and building an application's category tree; LocalFilePackageCategory
 * forwards each call to static Bll.FilePackageCategory methods.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.Bll;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 文件包类别（分类目录）接口类
    /// </summary>
    public interface IFilePackageCategory
    {
        int Insert(FilePackageCategoryInfo info);
        int Delete(string packageCatgID);
        int Update(FilePackageCategoryInfo info);
        List<FilePackageCategoryInfo> GetFilePackageCategoryList(string appID);
        List<FilePackageCategoryInfo> GetFilePackageCategoryListByParentGuid(string parentGuid);
        FilePackageCategoryInfo GetSingleFilePackageCategoryByGuid(string packageCatgID);
        int ModifyPackageCategory(string packageID, string newCategoryID);
        int DeletePackageFromCategory(string packageID, string categoryID);
        List<FilePackageInfo> GetCategoryPackageList(string categoryID, bool listAllContent);
        /// <summary>
        /// Returns a PackageCategory root object rather than a list; each of its
        /// FilePackageCategoryInfo entries carries its own sub-category list.
        /// </summary>
        PackageCategory GetAppPackageCategoryList(string appID, Int64 userID, string flag1, string flag2, string flag3);
    }
}
