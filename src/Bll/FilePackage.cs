/*
 * Business layer for transfer packages: it saves a package with its targets, nested folders and
 * files as one unit, and reads packages back as trees. SendoutPackage fixes the package id first,
 * inserts the package row, then hands that id to SavefilePackageTarget, SaveFolderAndFile and
 * SaveFile, which stamp it on every child row; top-level folders and loose files use the literal
 * parent id "root". The read side (outbox, inbox, category and single-package queries) starts from
 * the same "root" id. When listAllContent is true it recurses through GetFilePackageFolder and
 * GetSubFilePackageFolder, attaching targets, sub-folders and file lists to each package.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Core.Transactions;
using VALRELIO.Services.FileExchange.DAL;

namespace VALRELIO.Services.FileExchange.Bll
{
    /// <summary>
    /// 文件传输包类
    /// </summary>
    public class FilePackage
    {
        /// <summary>
        /// Static and readonly, so every static CRUD method here shares one DAL instance;
        /// GetOutboxPackageList and GetInboxPackageList create their own DAL.FilePackage instead.
        /// </summary>
        private static readonly DAL.FilePackage PackageDal = new DAL.FilePackage();

        /// <summary>
        /// 插入文件传输包
        /// </summary>
        /// <param name="info">FilePackageInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int Insert(FilePackageInfo info)
        {
            return PackageDal.Insert(info);
        }

        /// <summary>
        /// 根据传输包guid删除文件传输包
        /// </summary>
        /// <param name="packageID">传输包guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int Delete(string packageID)
        {
            return PackageDal.Delete(packageID);
        }

        /// <summary>
        /// 修改文件传输包
        /// </summary>
        /// <param name="info">FilePackageInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int Update(FilePackageInfo info)
        {
            return PackageDal.Update(info);
        }

        /// <summary>
        /// 当文件下载或者删除时，修改文件包状态
        /// </summary>
        /// <param name="packageID">传输包guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int ModifyPackageStatus(string packageID)
        {
            return PackageDal.ModifyPackageStatus(packageID);
        }

        /// <summary>
        /// 根据文件包目录guid获得文件传输包列表
        /// </summary>
        /// <param name="packageCatgID">文件包目录guid</param>
        /// <returns>成功则返回文件传输包列表,反之亦然</returns> 
        public static List<FilePackageInfo> GetFilePackageListByCatgID(string packageCatgID)
        {
            return PackageDal.GetFilePackageListByCatgID(packageCatgID);
        }

        /// <summary>
        /// 根据传输包guid获得文件传输包信息
        /// </summary>
        /// <param name="packageID">传输包guid</param>
        /// <returns>成功则返回文件传输包信息,反之亦然</returns> 
        public static FilePackageInfo GetSingleFilePackageByGuid(string packageID)
        {
            return PackageDal.GetSingleFilePackageByGuid(packageID);
        }

        /// <summary>
        /// 用户级联删除文件包
        /// </summary>
        /// <param name="packageID">传输包guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int DeleteAllFilePackage(string packageID)
        {
            return PackageDal.DeleteAllFilePackage(packageID);
        }

        /// <summary>
        /// 如果Guid为空创建新的Guid
        /// </summary>
        /// <param name="guid">Guid</param>
        /// <returns>guid</returns> 
        private static string CreateNewGuid(string guid)
        {
            // A caller-supplied id is kept as is; only null or empty input is replaced with a
            // fresh Guid string in the 36-character hyphenated form.
            if (string.IsNullOrEmpty(guid))
            {
                return Guid.NewGuid().ToString();
            }
            else
            {
                return guid;
            }
        }


        /// <summary>
        /// 外部发送文件包(接口)
        /// </summary>
        /// <param name="package">文件包字符串</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public int SendoutPackage(string package)
        {
            int result = 0;
            // Deserialization runs before the static overload's try block, so whatever the
            // deserializer does on malformed XML reaches the caller directly rather than becoming
            // a 0 result.
            FilePackageInfo filePackage = Xml.XmlDeserialize<FilePackageInfo>(package);
            result = SendoutPackage(filePackage);
            return result;
        }

        /// <summary>
        /// 外部发送文件包(本地)
        /// </summary>
        /// <param name="filePackage">FilePackageInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SendoutPackage(FilePackageInfo filePackage)
        {
            int result = 0;
            string rootFolderID = "root";
            // All inserts run in a new transaction at read-committed isolation, and the scope is
            // completed only after every save below has run without an exception.
            using (DefaultTransactionScope scope = new DefaultTransactionScope(PropagationOption.RequiresNew, IsolationLevel.ReadCommitted))
            {
                try
                {
                    // The package id must be settled before any child row is written, because
                    // targets, folders and files all copy it into their PackageID.
                    filePackage.PackageID = CreateNewGuid(filePackage.PackageID);
                    // The returned value is this package insert's result; the return values of the
                    // child saves that follow are not used, so a caller sees only this value, or 0
                    // after an exception.
                    result = Insert(filePackage);

                    if (filePackage.TargetList != null)
                    {
                        SavefilePackageTarget(filePackage.TargetList, filePackage.PackageID);
                    }
                    // packageContent is dereferenced directly, so a package sent with no content
                    // object raises an exception here, which the catch turns into a result of 0.
                    if (filePackage.packageContent.FolderList != null)
                    {
                        // Top-level folders get "root" as their parent, the same value the read
                        // methods use to find them again.
                        SaveFolderAndFile(filePackage.packageContent.FolderList, filePackage.PackageID, rootFolderID);
                    }
                    if (filePackage.packageContent.RootFileList != null)
                    {
                        // Files that sit in no folder are stored with FolderID "root".
                        SaveFile(filePackage.packageContent.RootFileList, filePackage.PackageID, rootFolderID);
                    }
                    scope.Complete();
                }
                catch
                {
                    // Any exception from the saves lands here: the scope is disposed without
                    // Complete, and the result is forced to 0 whatever Insert returned.
                    scope.Dispose();
                    result = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// 保存传输目标对象
        /// </summary>
        /// <param name="targetList">传输目标对象集合</param>
        /// <param name="packageID">传输包ID</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SavefilePackageTarget(List<FilePackageTargetInfo> targetList, string packageID)
        {
            int result = 0;
            int i = 0;
            FilePackageTarget target = new FilePackageTarget();
            foreach (FilePackageTargetInfo info in targetList)
            {
                // Missing target ids are generated, and every target is bound to the package id
                // passed in, overriding whatever the input carried.
                info.TargetID = CreateNewGuid(info.TargetID);
                info.PackageID = packageID;
                // result counts the targets already processed and doubles as the display order, so
                // the first target gets DispOrder 0, the second 1, and so on.
                info.DispOrder = result;
                i = target.Insert(info);
                // Each target row is inserted first, then its tracking users are registered
                // through TrustPlatUsers. i is overwritten on each pass, so the method returns the
                // last TrustPlatTargetUsers result, or 0 for an empty list.
                i = TrustPlatUsers.TrustPlatTargetUsers(packageID, info.TargetID, info.IsTrustPlat, info.OrgType, info.OrgID,info.UserID);
                result++;
            }
            return i;
        }

        /// <summary>
        /// 保存子目录及所有子目录下文件
        /// </summary>
        /// <param name="folderList">子目录集合</param>
        /// <param name="packageID">传输包ID</param>
        /// <param name="parentFolderID">子目录父Guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SaveSubFolderAndFile(List<FolderInfo> folderList, string packageID, string parentFolderID)
        {
            int result = 0;
            Folder folder = new Folder();
            foreach (FolderInfo info in folderList)
            {
                // The folder id must be settled before the insert and before recursing, because
                // child folders and files receive it as their parent or folder id.
                info.FolderID = CreateNewGuid(info.FolderID);
                info.PackageID = packageID;
                info.ParentFolderID = parentFolderID;
                folder.Insert(info);
                if (info.SubFolderList != null)
                {
                    // Each call descends one level and stops at folders whose SubFolderList is
                    // null, so the nesting depth of the input becomes the recursion depth.
                    result = SaveSubFolderAndFile(info.SubFolderList, packageID, info.FolderID);
                }

                if (info.FileList != null)
                {
                    result = SaveFile(info.FileList, packageID, info.FolderID);
                }
            }
            // result holds only the value of the last nested SaveSubFolderAndFile or SaveFile
            // call. A list with no sub-folders or files anywhere returns 0 even though its folders
            // were inserted, because folder.Insert's own return is not kept.
            return result;
        }

        /// <summary>
        /// 保存文件夹及文件夹下文件（子目录，根目录使用相同方法，只是传入的parentFolderID为”root“）
        /// </summary>
        /// <param name="folderList">文件夹集合</param>
        /// <param name="packageID">传输包ID</param>
        /// <param name="parentFolderID">子目录父Guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SaveFolderAndFile(List<FolderInfo> folderList, string packageID, string parentFolderID)
        {
            // Runs the same steps as SaveSubFolderAndFile; SendoutPackage calls it with
            // parentFolderID "root", and it passes deeper levels on to SaveSubFolderAndFile.
            int result = 0;
            Folder folder = new Folder();
            foreach (FolderInfo info in folderList)
            {
                info.FolderID = CreateNewGuid(info.FolderID);
                info.PackageID = packageID;
                info.ParentFolderID = parentFolderID;
                folder.Insert(info);
                if (info.SubFolderList != null)
                {
                    result = SaveSubFolderAndFile(info.SubFolderList, packageID, info.FolderID);
                }

                if (info.FileList != null)
                {
                    result = SaveFile(info.FileList, packageID, info.FolderID);
                }
            }
            return result;
        }

        /// <summary>
        /// 保存文件集合
        /// </summary>
        /// <param name="fileList">文件集合</param>
        /// <param name="packageID">传输包ID</param>
        /// <param name="folderID">子目录Guid</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SaveFile(List<FileInfo> fileList, string packageID, string folderID)
        {
            int result = 0;
            File file = new File();
            foreach (FileInfo info in fileList)
            {
                // Folder and package ids on the incoming file objects are overwritten, so each
                // file lands in the folder it was listed under.
                info.FolderID = folderID;
                info.PackageID = packageID;
                // Only the last insert's result survives, and an empty list returns 0.
                result = file.Insert(info);
            }
            return result;
        }

        /// <summary>
        /// 查询发件箱
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <param name="AppID">AppID</param>
        /// <param name="listAllContent">是否查询包内详细内容</param>
        /// <returns>成功则返回传输包集合，反之亦然</returns> 
        public static List<FilePackageInfo> GetOutboxPackageList(long userID, string AppID, bool listAllContent)
        {
            DAL.FilePackage package = new DAL.FilePackage();
            List<FilePackageInfo> packageList = package.GetOutboxPackageList(userID, AppID);
            // Without listAllContent only the package rows are returned; TargetList and
            // packageContent are not filled here.
            if (listAllContent)
            {
                string rootFolderID = "root";
                foreach (FilePackageInfo filePackage in packageList)
                {

                    filePackage.TargetList = GetFilePackageTarget(filePackage.PackageID);
                    PackageContent packageContent = new PackageContent();
                    // With listAllContent true the whole folder tree is loaded, which costs one
                    // folder query and one file query for each folder in the package, plus the
                    // root-level queries.
                    packageContent.FolderList = GetFilePackageFolder(filePackage.PackageID, rootFolderID, listAllContent);
                    packageContent.RootFileList = GetFilePackageFile(filePackage.PackageID, rootFolderID);
                    filePackage.packageContent = packageContent;
                }
            }
            return packageList;
        }
        /// <summary>
        /// 根据文件包目录Guid获得文件传输包列表
        /// </summary>
        /// <param name="categoryID">文件包目录Guid</param>
        /// <param name="listAllContent">是否查询包内详细内容</param>
        /// <returns>成功则返回传输包集合，反之亦然</returns> 
        public static List<FilePackageInfo> GetCategoryPackageList(string categoryID, bool listAllContent)
        {
            // Enriches packages the same way as the outbox query, but the list comes from the
            // category lookup on the shared DAL.
            List<FilePackageInfo> packageList = GetFilePackageListByCatgID(categoryID);
            if (listAllContent)
            {
                string rootFolderID = "root";
                foreach (FilePackageInfo filePackage in packageList)
                {

                    filePackage.TargetList = GetFilePackageTarget(filePackage.PackageID);
                    PackageContent packageContent = new PackageContent();
                    packageContent.FolderList = GetFilePackageFolder(filePackage.PackageID, rootFolderID, listAllContent);
                    packageContent.RootFileList = GetFilePackageFile(filePackage.PackageID, rootFolderID);
                    filePackage.packageContent = packageContent;
                }
            }
            return packageList;
        }

        /// <summary>
        /// 查询传输包接受者
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <returns>成功则返回传输包目标对象集合，反之亦然</returns> 
        public static List<FilePackageTargetInfo> GetFilePackageTarget(string packageID)
        {
            FilePackageTarget target = new FilePackageTarget();
            return target.GetFilePackageTargetList(packageID);
        }

        /// <summary>
        /// 查询文件传输包下一级文件夹
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <param name="parentGuid">上级文件夹Guid</param>
        /// <param name="listAllContent">是否查询内容</param>
        /// <returns>成功则返回文件夹集合，反之亦然</returns> 
        public static List<FolderInfo> GetFilePackageFolder(string packageID, string parentGuid, bool listAllContent)
        {
            Folder folder = new Folder();
            // Only the direct children of parentGuid are read; with listAllContent false they come
            // back with SubFolderList and FileList left unfilled.
            List<FolderInfo> folderList = folder.GetFolderListByParentID(packageID, parentGuid);
            if (listAllContent)
            {
                foreach (FolderInfo info in folderList)
                {
                    // GetSubFilePackageFolder always loads the full subtree beneath each child,
                    // whatever the flag.
                    info.SubFolderList = GetSubFilePackageFolder(packageID, info.FolderID);
                    info.FileList = GetFilePackageFile(packageID, info.FolderID);
                }
            }
            return folderList;
        }

        /// <summary>
        /// 查询传输包中文件夹及所有下级文件夹
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <param name="parentGuid">文件夹Guid</param>
        /// <returns>成功则返回文件夹集合，反之亦然</returns> 
        public static List<FolderInfo> GetSubFilePackageFolder(string packageID, string parentGuid)
        {
            Folder folder = new Folder();
            // Recursion ends at a folder with no children, because the loop body then never runs.
            // For example, starting at A, where A holds only B and B holds nothing, the method
            // makes two folder queries (children of A, then children of B) and one file query, for
            // B.
            List<FolderInfo> folderList = folder.GetFolderListByParentID(packageID, parentGuid);
            foreach (FolderInfo info in folderList)
            {
                info.SubFolderList = GetSubFilePackageFolder(packageID, info.FolderID);
                info.FileList = GetFilePackageFile(packageID, info.FolderID);
            }
            return folderList;
        }

        /// <summary>
        /// 根据文件夹Guid 查询文件集合
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <param name="folderID">文件夹Guid</param>
        /// <returns>成功则返回文件集合，反之亦然</returns> 
        public static List<FileInfo> GetFilePackageFile(string packageID, string folderID)
        {
            File file = new File();
            // Matches on package and folder id together, so "root" returns the package's loose
            // files and a folder id returns only that folder's direct files.
            return file.GetFileListByPackageIDAndFolderID(packageID, folderID);
        }

        /// <summary>
        /// 查询收件箱
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <param name="appID">AppID</param>
        /// <param name="listAllContent">是否查询内容</param>
        /// <returns>成功则返回传输包集合，反之亦然</returns> 
        public static List<FilePackageInfo> GetInboxPackageList(long userID, string appID, bool listAllContent)
        {
            DAL.FilePackage package = new DAL.FilePackage();
            // Same shape as the outbox query, but built from the DAL's inbox list for the user and
            // application.
            List<FilePackageInfo> packageList = package.GetInboxPackageList(userID, appID);
            if (listAllContent)
            {
                string rootFolderID = "root";
                foreach (FilePackageInfo filePackage in packageList)
                {
                    filePackage.TargetList = GetFilePackageTarget(filePackage.PackageID);
                    PackageContent packageContent = new PackageContent();
                    packageContent.FolderList = GetFilePackageFolder(filePackage.PackageID, rootFolderID, listAllContent);
                    packageContent.RootFileList = GetFilePackageFile(filePackage.PackageID, rootFolderID);
                    filePackage.packageContent = packageContent;
                }
            }
            return packageList;
        }

        /// <summary>
        /// 获得单一文件包信息
        /// </summary>
        /// <param name="packageID">文件包Guid</param>
        /// <param name="listAllContent">是否获得所有内容</param>
        /// <returns>成功返回FilePackageInfo信息，反之返回空 </returns>
        public static FilePackageInfo GetFilePackageInfo(string packageID, bool listAllContent)
        {
            FilePackageInfo filePackage = GetSingleFilePackageByGuid(packageID);
            // A missing package comes back as null with no further queries; content is loaded only
            // for an existing package, and only when listAllContent is true.
            if (listAllContent && filePackage != null)
            {
                string rootFolderID = "root";
                filePackage.TargetList = GetFilePackageTarget(packageID);
                PackageContent packageContent = new PackageContent();
                packageContent.FolderList = GetFilePackageFolder(packageID, rootFolderID, listAllContent);
                packageContent.RootFileList = GetFilePackageFile(packageID, rootFolderID);
                filePackage.packageContent = packageContent;
            }
            return filePackage;
        }

        /// <summary>
        /// 获得文件包所有内容
        /// </summary>
        /// <param name="packageID">文件包ID</param>
        /// <param name="listAllContent">listAllContent</param>
        /// <returns>FilePackageInfo</returns> 
        public static FilePackageInfo GetPackageContent(string packageID, bool listAllContent)
        {
            // Alias for GetFilePackageInfo, with the same null and listAllContent behaviour.
            return GetFilePackageInfo(packageID, listAllContent);
        }

        /// <summary>
        /// 获得文件夹包所有内容
        /// </summary>
        /// <param name="folderID">文件夹ID</param>
        /// <param name="listAllContent">listAllContent</param>
        /// <returns>FolderInfo</returns> 
        public static FolderInfo GetFolderContent(string folderID, bool listAllContent)
        {
            Folder folder = new Folder();
            FolderInfo folderInfo = folder.GetSingleFolder(folderID);
            if (folderInfo != null)
            {
                if (listAllContent)
                {
                    // Sub-content is filled only when the folder record carries a PackageID,
                    // because the file and folder queries are keyed by package and folder
                    // together. FileRecord.GetFolderArrList calls this with false just to read
                    // FolderID and ParentFolderID.
                    if (!String.IsNullOrEmpty(folderInfo.PackageID))
                    {
                        folderInfo.FileList = GetFilePackageFile(folderInfo.PackageID, folderID);
                        folderInfo.SubFolderList = GetSubFilePackageFolder(folderInfo.PackageID, folderID);
                    }
                }
            }
            return folderInfo;
        }

        /// <summary>
        /// 发件人级联删除/更新/插入传输目标对象
        /// type=1:删除流转标签下所有对象，删除文件包对应记录,并且文件包个数=0,(标签个数和对象个数=0,记录类型10).
        /// type=2:删除流转标签下所有对象，重新添加对象，重置文件包，消息队列(删除该文件包对应的记录)
        /// type=3:新增传输目标
        /// </summary>
        /// <param name="type">1/2/3</param>
        /// <param name="targetID">传输目标Guid</param>
        /// <param name="info">FilePackageTargetInfo</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int ResetOrDeleteTargetUsersBySender(int type, string targetID, FilePackageTargetInfo info)
        {
            FilePackageTarget packageTarget = new FilePackageTarget();
            // A new FilePackageTarget is created for each call, and the type value is interpreted
            // there against SenderOperateType.
            return packageTarget.ResetOrDeleteTargetUsersBySender(type, targetID, info);
        }

        /// <summary>
        /// 发件人修改（只能支持组织对象/单人对象）
        /// </summary>
        /// <param name="type">1：修改单一对象；2：中止追踪修改,会用复制一份目标对象,且isTrustPlat值为false，更新对象修改流转标签下目标信息，不影响所修改的文件包/3：恢复追踪</param>
        /// <param name="targetID">传输目标Guid</param>
        /// <param name="packageID">传输包Guid</param>
        /// <param name="usersID">修改后USERID</param>
        /// <param name="usersName">修改后uSERNAME</param>
        /// <param name="changeUserID">组织对象身份标识</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int ModifyTargetUsersBySender(int type, string targetID, string packageID, string usersID, string usersName, string changeUserID)
        {
            FilePackageTarget packageTarget = new FilePackageTarget();
            // Passes every argument unchanged to a fresh FilePackageTarget, which updates the
            // stored target before changing its tracking users.
            return packageTarget.ModifyTargetUsersBySender(type, targetID, packageID, usersID, usersName, changeUserID);
        }

        /// <summary>
        /// 读取本人(平台、外部号)发送文件大小
        /// </summary>
        /// <param name="userId">userId</param>
        /// <returns>所有包大小</returns>
        public static long GetUserAllSentoutFilesSize(long userId)
        {
            File file = new File();
            // Both size totals are read through a new File wrapper for each call, which forwards
            // to the DAL.
            return file.GetUserAllSentoutFilesSize(userId);
        }

        /// <summary>
        /// 读取本人(平台、外部号)收取文件大小
        /// </summary>
        /// <param name="userId">userId</param>
        /// <returns>所有包大小</returns>
        public static long GetUserAllCustomFilesSize(long userId)
        {
            File file = new File();
            return file.GetUserAllCustomFilesSize(userId);
        }

    }
}
