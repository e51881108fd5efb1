/*
 * Business layer for operation records on packages, folders and files. Reads assemble a record
 * history ordered from the package level down: a file's records are preceded by the records of
 * every enclosing folder, found by walking parent ids up to "root". Writes arrive as an XML string
 * of record nodes, which are parsed and inserted inside one transaction. A type "1" record either
 * deletes the package (sender path) or updates the receiver's resolve status and, for packages
 * without a category, changes the package status once no receiver is left unresolved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using VALRELIO.Runtime.Core.Transactions;
using VALRELIO.Runtime.Core;
using VALRELIO.Services.FileExchange.DAL;

namespace VALRELIO.Services.FileExchange.Bll
{
    /// <summary>
    /// 操作记录类
    /// </summary>
    public class FileRecord
    {
        private static readonly DAL.FileRecord RecordDal = new DAL.FileRecord();

        /// <summary>
        /// 插入文件操作记录对象
        /// </summary> 
        /// <param name="info">FileRecordInfo</param> 
        /// <returns>大于0为成功，反之亦然</returns> 
        public static Int32 Insert(FileRecordInfo info)
        {
            return RecordDal.Insert(info);
        }

        /// <summary>
        /// 根据文件记录Guid删除文件记录信息
        /// </summary> 
        /// <param name="recordID">文件记录ID</param> 
        /// <returns>大于0为成功，反之亦然</returns> 
        public static Int32 Delete(String recordID)
        {
            return RecordDal.Delete(recordID);
        }

        /// <summary>
        /// 更新文件操作记录对象
        /// </summary> 
        /// <param name="info">FileRecordInfo</param> 
        /// <returns>大于0为成功，反之亦然</returns> 
        public static Int32 Update(FileRecordInfo info)
        {
            return RecordDal.Update(info);
        }

        /// <summary>
        /// 按文件ID读取出传输包记录
        /// </summary>
        /// <param name="packageID">PackageID</param>
        /// <param name="fileID">fileID</param>
        /// <returns>FileRecordInfo集合</returns> 
        public static List<FileRecordInfo> GetFileOperateRecord(string packageID, long fileID)
        {
            File file = new File();
            FileInfo fileInfo = file.GetSingleFile(fileID, packageID);
            List<FileRecordInfo> fileRecordList = new List<FileRecordInfo>();
            if (fileInfo != null)
            {
                // A file inside a folder gets the records of each enclosing folder, and
                // GetFolderOperateRecord adds the package records itself; a root file, or a file
                // id that matches nothing, gets just the package records.
                if (fileInfo.FolderID != "root")
                {
                    List<FileRecordInfo> folderRecordList = GetFolderOperateRecord(packageID, fileInfo.FolderID);
                    fileRecordList.AddRange(folderRecordList);
                }
                else
                {
                    fileRecordList = RecordDal.GetSinglePackageOperateRecord(packageID);
                }
            }
            else
            {
                fileRecordList = RecordDal.GetSinglePackageOperateRecord(packageID);
            }
            // The file's own records always go last, so a file in folder B inside folder A yields
            // package records, then A's, then B's, then the file's.
            List<FileRecordInfo> fileRecords = RecordDal.GetFileOperateRecord(packageID, fileID);
            fileRecordList.AddRange(fileRecords);
            return fileRecordList;
        }

        /// <summary>
        /// 获得父文件夹Guid集合
        /// </summary>
        /// <param name="folderID">文件夹Guid</param>
        /// <param name="arrList">父文件夹Guid集合</param> 
        /// <returns>void</returns> 
        public static void GetFolderArrList(string folderID, ref System.Collections.ArrayList arrList)
        {
            // Walks upward one folder per call, adding the current id and stopping at the folder
            // whose parent is "root". Starting at C with the chain root, A, B, C, arrList ends as
            // C, B, A. A folder record with an empty FolderID adds nothing and ends the walk.
            FolderInfo folderInfo = FilePackage.GetFolderContent(folderID, false);

            if (!String.IsNullOrEmpty(folderInfo.FolderID))
            {
                arrList.Add(folderInfo.FolderID);
                if (folderInfo.ParentFolderID != "root")
                {
                    GetFolderArrList(folderInfo.ParentFolderID, ref arrList);
                }
            }
        }

        /// <summary>
        /// 按文件夹ID读取出传输包记录
        /// </summary>
        /// <param name="packageID">传输包Guid</param>
        /// <param name="folderID">文件夹Guid</param>
        /// <returns>FileRecordInfo集合</returns> 
        public static List<FileRecordInfo> GetFolderOperateRecord(string packageID, string folderID)
        {
            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            GetFolderArrList(folderID, ref arrList);
            // Reversed to outermost-first, so with the chain above the records for A, then B, then
            // C are appended after the package records.
            arrList.Reverse();
            List<FileRecordInfo> folderRecordList = RecordDal.GetSinglePackageOperateRecord(packageID);
            foreach (Object str in arrList)
            {
                List<FileRecordInfo> fileRecordList = RecordDal.GetFolderOperateRecord(packageID, str.ToString());
                folderRecordList.AddRange(fileRecordList);
            }
            return folderRecordList;
        }

        /// <summary>
        /// 按包读取出传输包记录
        /// </summary> 
        /// <param name="packageID">传输包Guid</param> 
        /// <returns>FileRecordInfo集合</returns> 
        public static List<FileRecordInfo> GetPackageOperateRecord(string packageID)
        {
            return RecordDal.GetPackageOperateRecord(packageID);
        }

        /// <summary>
        /// 按单个包读取出传输包记录
        /// </summary> 
        /// <param name="packageID">传输包Guid</param> 
        /// <returns>FileRecordInfo集合</returns> 
        public static List<FileRecordInfo> GetSinglePackageOperateRecord(string packageID)
        {
            return RecordDal.GetSinglePackageOperateRecord(packageID);
        }

        /// <summary>
        /// 按记录Guid获得文件操作记录对象
        /// </summary>
        /// <param name="recordID">文件操作记录Guid</param> 
        /// <returns>FileRecordInfo</returns> 
        public static FileRecordInfo GetFileRecord(string recordID)
        {
            return RecordDal.GetFileRecord(recordID);
        }

        /// <summary>
        /// 更新接收人对文件包的签收状态
        /// </summary>
        /// <param name="receiverUserID">User ID</param>
        /// <param name="operateType">操作类型</param>
        /// <param name="packageID">传输包Guid</param>
        /// <returns>inti</returns> 
        public static int RecordPackageDownloadOrDelete(long receiverUserID, String operateType, String packageID)
        {
            return DAL.FilePackageTargetUsers.UpdateResolvePackageStatus(packageID, receiverUserID);
        }

        /// <summary>
        /// 发件人删除自己的文件包：保存操作记录，删除类型的记录级联删除文件包
        /// </summary>
        /// <param name="packageRecord">传输记录集合</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int RecordPackageDeleteBySender(string packageRecord)
        {
            int result = 0;
            // Null or empty input returns 0 without opening a transaction.
            if (!String.IsNullOrEmpty(packageRecord))
            {
                using (DefaultTransactionScope scope = new DefaultTransactionScope(PropagationOption.RequiresNew, IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        // XmlResolver is cleared so that LoadXml does not resolve external
                        // resources referenced by the document.
                        document.XmlResolver = null;
                        document.LoadXml(packageRecord);
                        // ChildNodes[1] is taken as the root, so exactly one node, such as an XML
                        // declaration, must come before the root element. Each child of the root
                        // is one record, and result keeps only the last record's value.
                        foreach (XmlNode node in document.ChildNodes[1]) //Root
                        {
                            result = SavePackageOperateRecord(node);
                        }
                        // Completion is reached only when every record has been saved without an
                        // exception. Any failure, including a missing required attribute, sends
                        // control to the catch and returns 0.
                        scope.Complete();
                    }
                    catch
                    {
                        scope.Dispose();
                        result = 0;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 当级联删除记录时，记录发件人ID
        /// </summary>
        /// <param name="recordNode">recordNode</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SavePackageOperateRecord(XmlNode recordNode)
        {
            int result = 0;
            DAL.FileRecord record = new DAL.FileRecord();
            FileRecordInfo info = new FileRecordInfo();
            // id, clientUploadIP, clientUploadIPv6, Plat, userCode, userName, packageID and
            // recordObjectType are read directly and must be present. fileID, folderID,
            // operationType and userID are optional and leave their defaults when absent.
            info.RecordID = recordNode.Attributes["id"].Value;
            info.CustomUploadIP = recordNode.Attributes["clientUploadIP"].Value;
            info.CustomUploadIPV6 = recordNode.Attributes["clientUploadIPv6"].Value;
            if (recordNode.Attributes["fileID"] != null)
            {
                info.FileID = Convert.ToInt64(recordNode.Attributes["fileID"].Value);
            }
            if (recordNode.Attributes["folderID"] != null)
            {
                info.FolderID = recordNode.Attributes["folderID"].Value;
            }
            // The operation time is the server clock at parse time, not a value from the XML.
            info.OperationTime = DateTime.Now;
            //操作类型
            if (recordNode.Attributes["operationType"] != null)
            {
                info.OperationType = Convert.ToInt32(recordNode.Attributes["operationType"].Value);
            }
            info.OperatorPlatID = recordNode.Attributes["Plat"].Value;
            info.OperatorUserCode = recordNode.Attributes["userCode"].Value;
            if (recordNode.Attributes["userID"] != null)
            {
                info.OperatorUserID = Convert.ToInt64(recordNode.Attributes["userID"].Value);
            }
            info.OperatorUserName = recordNode.Attributes["userName"].Value;
            info.PackageID = recordNode.Attributes["packageID"].Value;
            // Convert.ToInt32 throws on non-numeric text, which aborts the whole batch through the
            // caller's catch.
            info.RecordObjectType = Convert.ToInt32(recordNode.Attributes["recordObjectType"].Value);
            result = record.Insert(info);
            //如果记录类型是删除，删除文件包
            if (recordNode.Attributes["recordObjectType"].Value == "1" && result == 1)
            {
                // The package is deleted only when the record type text is exactly "1" and the
                // insert returned exactly 1; the delete's result then becomes the return value.
                result = FilePackage.Delete(info.PackageID);
            }
            return result;
        }

        /// <summary>
        /// 通知发送人下载记录，更新记录，修改文件包状态
        /// </summary>
        /// <param name="packageRecord">传输包记录集合</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SendPackageOperateRecord(string packageRecord)
        {
            int result = 0;
            if (!String.IsNullOrEmpty(packageRecord))
            {
                using (DefaultTransactionScope scope = new DefaultTransactionScope(PropagationOption.RequiresNew, IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.XmlResolver = null;
                        document.LoadXml(packageRecord);
                        foreach (XmlNode node in document.ChildNodes[1]) //Root
                        {
                            // Each record goes through the status-updating variant. The
                            // empty-input check, the transaction and the failure result otherwise
                            // match RecordPackageDeleteBySender.
                            result = SavePackageOperateRecordAndModifyPackageStatus(node);
                        }
                        scope.Complete();
                    }
                    catch
                    {
                        scope.Dispose();
                        result = 0;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 通知发送人接收人文件包状态发送改变(记录)
        /// </summary>
        /// <param name="recordNode">recordNode</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int SavePackageOperateRecordAndModifyPackageStatus(XmlNode recordNode)
        {
            int result = 0;
            DAL.FileRecord record = new DAL.FileRecord();
            FileRecordInfo info = new FileRecordInfo();
            // Parses the same attributes as SavePackageOperateRecord, with the same split between
            // required and optional attributes.
            info.RecordID = recordNode.Attributes["id"].Value;
            info.CustomUploadIP = recordNode.Attributes["clientUploadIP"].Value;
            info.CustomUploadIPV6 = recordNode.Attributes["clientUploadIPv6"].Value;
            if (recordNode.Attributes["fileID"] != null)
            {
                info.FileID = Convert.ToInt64(recordNode.Attributes["fileID"].Value);
            }
            if (recordNode.Attributes["folderID"] != null)
            {
                info.FolderID = recordNode.Attributes["folderID"].Value;
            }
            info.OperationTime = DateTime.Now;
            //操作类型
            if (recordNode.Attributes["operationType"] != null)
            {
                info.OperationType = Convert.ToInt32(recordNode.Attributes["operationType"].Value);
            }
            info.OperatorPlatID = recordNode.Attributes["Plat"].Value;
            info.OperatorUserCode = recordNode.Attributes["userCode"].Value;
            if (recordNode.Attributes["userID"] != null)
            {
                info.OperatorUserID = Convert.ToInt64(recordNode.Attributes["userID"].Value);
            }
            info.OperatorUserName = recordNode.Attributes["userName"].Value;
            info.PackageID = recordNode.Attributes["packageID"].Value;
            info.RecordObjectType = Convert.ToInt32(recordNode.Attributes["recordObjectType"].Value);
            result = record.Insert(info);
            //如果记录类型是删除或下载，更新签收信息，修改文件包状态
            if (recordNode.Attributes["recordObjectType"].Value == "1" && result == 1)
            {
                // For a type "1" record whose insert returned exactly 1, the operator's resolve
                // status is updated and its result is returned. The package-status check that
                // follows runs only for an existing package without a category, and its return
                // value is not used.
                result = RecordPackageDownloadOrDelete(info.OperatorUserID, "", info.PackageID);

                FilePackageInfo filePackage = FilePackage.GetSingleFilePackageByGuid(info.PackageID);
                if (filePackage != null && String.IsNullOrEmpty(filePackage.PackageCatgID))
                {
                    RecordDeleteOrRefuseOrDownloadByReceiver(info.PackageID);
                }
            }
            return result;
        }

        /// <summary>
        /// 发件人收到下载或者删除文件包的请求，检查文件包对应的传输目标对象用户
        /// 是否都已经是下载或者删除，这种情况下，修改文件包状态
        /// </summary> 
        /// <param name="packageID">packageID</param>
        /// <returns>大于0为成功，反之亦然</returns> 
        public static int RecordDeleteOrRefuseOrDownloadByReceiver(string packageID)
        {
            FilePackageTargetUsers users = new FilePackageTargetUsers();
            List<FilePackageTargetUsersInfo> infoList = users.GetResolvePackageList(packageID);
            // An empty list means no receiver is left unresolved, so the package status changes;
            // if any receiver remains, the method returns 0 and changes nothing.
            if (infoList.Count == 0)
            {
                return FilePackage.ModifyPackageStatus(packageID);
            }
            return 0;
        }
    }
}
