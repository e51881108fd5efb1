/*
 * Business layer for package categories. Plain CRUD forwards to one shared static DAL instance,
 * while the application queries build a category tree. GetAppPackageCategoryList fetches the top
 * level, whose parent id is "root", for a given application, user and three flag values.
 * GetSubAppPackageCategoryList then recursively attaches each category's children, filtered by the
 * same values. Other methods add a category with a defaulted parent, move a package to another
 * category by rewriting its record, delete a package, and reuse FilePackage to list a category's
 * packages.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.FileExchange.DAL;

namespace VALRELIO.Services.FileExchange.Bll
{
    /// <summary>
    /// 文件包目录类
    /// </summary>
    public class FilePackageCategory
    {
        /// <summary>
        /// Static and readonly, so all callers share one DAL instance; the tree, move and delete
        /// methods create their own DAL objects instead.
        /// </summary>
        private static readonly DAL.FilePackageCategory CatgDal = new DAL.FilePackageCategory();

        /// <summary>
        /// 插入文件包目录对象
        /// </summary>
        /// <param name="info">FilePackageCategoryInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int Insert(FilePackageCategoryInfo info)
        {
            return CatgDal.Insert(info);
        }

        /// <summary>
        /// 根据文件包目录Guid删除文件包目录对象
        /// </summary>
        /// <param name="packageCatgID">文件包目录Guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int Delete(string packageCatgID)
        {
            return CatgDal.Delete(packageCatgID);
        }

        /// <summary>
        /// 根据文件包目录Guid更新文件包目录对象
        /// </summary>
        /// <param name="info">FilePackageCategoryInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int Update(FilePackageCategoryInfo info)
        {
            return CatgDal.Update(info);
        }

        /// <summary>
        /// 获得文件包目录列表
        /// </summary>
        /// <param name="appID">应用程序ID</param>
        /// <returns>成功则返回文件包目录集合，反之亦然</returns> 
        public static List<FilePackageCategoryInfo> GetFilePackageCategoryList(string appID)
        {
            return CatgDal.GetFilePackageCategoryList(appID);
        }

        /// <summary>
        /// 根据文件包目录Guid获得文件包目录对象
        /// </summary>
        /// <param name="packageCatgID">文件包目录Guid</param>
        /// <returns>成功则返回FilePackageCategoryInfo，反之亦然</returns> 
        public static FilePackageCategoryInfo GetSingleFilePackageCategoryByGuid(string packageCatgID)
        {
            return CatgDal.GetSingleFilePackageCategoryByGuid(packageCatgID);
        }

        /// <summary>
        /// 根据父目录Guid获得文件包目录对象集合
        /// </summary>
        /// <param name="parentGuid">父目录Guid</param>
        /// <returns>成功则返回文件包目录对象集合，反之亦然</returns> 
        public static List<FilePackageCategoryInfo> GetFilePackageCategoryListByParentGuid(string parentGuid)
        {
            return CatgDal.GetFilePackageCategoryListByParentGuid(parentGuid);
        }

        /// <summary>
        /// 应用列表模块查询文件包目录及子文件包目录
        /// </summary>
        /// <param name="appID">应用程序Guid</param>
        /// <param name="userID">获取User ID</param>
        /// <param name="parentGuid">parentGuid</param>
        /// <param name="flag1">文件包标志</param>
        /// <param name="flag2">文件包标志</param>
        /// <param name="flag3">文件包标志</param>
        /// <returns>成功则返回文件包目录对象集合，反之亦然</returns> 
        public static List<FilePackageCategoryInfo> GetSubAppPackageCategoryList(string appID, long userID, string parentGuid, string flag1, string flag2, string flag3)
        {
            DAL.FilePackageCategory catg = new DAL.FilePackageCategory();
            // Each call issues one query for the children of parentGuid, then one recursive call
            // per child, and ends at categories with no children. The app, user and flag filters
            // are passed down unchanged, so a child category that the query does not return hides
            // its whole subtree.
            List<FilePackageCategoryInfo> filePackageCategoryList = catg.GetAppPackageCategoryList(appID, userID, parentGuid, flag1, flag2, flag3);
            foreach (FilePackageCategoryInfo info in filePackageCategoryList)
            {
                info.SubCategoryList = GetSubAppPackageCategoryList(appID, userID, info.PackageCatgID, flag1, flag2, flag3);
            }
            return filePackageCategoryList;
        }


        /// <summary>
        /// 查询指定Flag指定应用程序下的目录
        /// </summary>
        /// <param name="appID">应用程序Guid</param>
        /// <param name="userID">User ID</param>
        /// <param name="flag1">文件包标志</param>
        /// <param name="flag2">文件包标志</param>
        /// <param name="flag3">文件包标志</param>
        /// <returns>成功则返回文件包目录集合，反之亦然</returns> 
        public static PackageCategory GetAppPackageCategoryList(string appID, long userID, string flag1, string flag2, string flag3)
        {
            DAL.FilePackageCategory catg = new DAL.FilePackageCategory();
            PackageCategory packageCatg = new PackageCategory();
            string parentCategoryID = "root";
            // The top level is the categories whose parent is the literal "root", the same value
            // AddAppPackageCategory stores when no parent is given.
            packageCatg.FilePackageCategoryList = catg.GetAppPackageCategoryList(appID, userID, parentCategoryID, flag1, flag2, flag3);
            // Does for the "root" level what GetSubAppPackageCategoryList does for any parent; the
            // only difference is that the result is wrapped in a PackageCategory.
            foreach (FilePackageCategoryInfo info in packageCatg.FilePackageCategoryList)
            {
                info.SubCategoryList = GetSubAppPackageCategoryList(appID, userID, info.PackageCatgID, flag1, flag2, flag3);
            }
            return packageCatg;
        }

        /// <summary>
        /// 应用程序添加自定义目录，如果父目录是根目录或则父目录为空则新增文件包目录的父Guid为"root"
        /// </summary>
        /// <param name="appID">应用程序Guid</param>
        /// <param name="userID">User ID</param>
        /// <param name="flag1">文件包标志</param>
        /// <param name="flag2">文件包标志</param>
        /// <param name="flag3">文件包标志</param>
        /// <param name="categoryID">目录Guid</param>
        /// <param name="categoryName">目录名称</param>
        /// <param name="categoryDesc">categoryDesc</param>
        /// <param name="parentCategoryID">父目录Guid</param> 
        /// <param name="dispOrder">dispOrder</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int AddAppPackageCategory(string appID, long userID, string flag1, string flag2, string flag3, string categoryID, string categoryName, string categoryDesc, string parentCategoryID, int dispOrder)
        {
            FilePackageCategoryInfo catg = new FilePackageCategoryInfo();
            // The category id is stored as passed; unlike the package save path, no Guid is
            // generated when it is empty.
            catg.PackageCatgID = categoryID;
            catg.PackageCatgName = categoryName;
            // A null or empty parent becomes "root", so the new category appears at the top level
            // of the tree queries. For example, parentCategoryID "" stores "root", and "abc"
            // stores "abc".
            if (String.IsNullOrEmpty(parentCategoryID))
            {
                catg.ParentPackageCatgID = "root";
            }
            else
            {
                catg.ParentPackageCatgID = parentCategoryID;
            }
            catg.UserID = userID;
            catg.AppID = appID;
            catg.Desc = categoryDesc;
            // The three flags go into the same three slots that the tree queries receive as flag1
            // to flag3.
            catg.AppCustomFlag = flag1;
            catg.AppCustomFlag2 = flag2;
            catg.AppCustomFlag3 = flag3;
            catg.DispOrder = dispOrder;
            return Insert(catg);
        }

        /// <summary> 
        /// 搬移文件包到其它目录 
        /// </summary> 
        /// <param name="packageID">文件包Guid</param>
        /// <param name="newCategoryID">新目录Guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int ModifyPackageCategory(string packageID, string newCategoryID)
        {
            DAL.FilePackage package = new DAL.FilePackage();
            // Read-modify-write of the whole package record: only PackageCatgID changes and every
            // other field is written back as read. The package must exist, because the lookup
            // result is used directly.
            FilePackageInfo filePackage = package.GetSingleFilePackageByGuid(packageID);
            filePackage.PackageCatgID = newCategoryID;
            return package.Update(filePackage);
        }

        /// <summary> 
        /// 删除文件包,级联对象,记录
        /// </summary> 
        /// <param name="packageID">文件包Guid</param>
        /// <param name="categoryID">文件包目录Guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int DeletePackageFromCategory(string packageID, string categoryID)
        {
            DAL.FilePackage package = new DAL.FilePackage();
            // Deletion is keyed by package id through a new DAL.FilePackage instance.
            return package.Delete(packageID);
        }

        /// <summary> 
        /// 取得文件包目录的文件包信息列表
        /// </summary> 
        /// <param name="categoryID">文件包目录Guid</param>
        /// <param name="listAllContent">是否取出所有内容</param>
        /// <returns>成功则返回传输包集合，反之亦然</returns> 
        public static List<FilePackageInfo> GetCategoryPackageList(string categoryID, bool listAllContent)
        {
            // Delegates to FilePackage.GetCategoryPackageList, so listAllContent loads targets and
            // full folder trees for every package in the category.
            List<FilePackageInfo> filePackageList = FilePackage.GetCategoryPackageList(categoryID, listAllContent);
            return filePackageList;
        }
    }
}
