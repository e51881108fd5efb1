using System;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 序列化类，文件包或文件包的内的文件或目录操作的记录
    /// </summary>
    [XmlRoot("record")] 
    public class FileRecordInfo
    {
        /// <summary>
        /// 文件包、文件、目录操作记录标识GUID 
        /// </summary>
         [XmlAttribute("id")]
        public string RecordID { get; set; }

        /// <summary>
         /// 记录对象（表示包、文件或目录）类型 1- package  2- folder  3-file 
        /// </summary>
         [XmlAttribute("recordObjectType")]
        public int RecordObjectType { get; set; }

        /// <summary>
        /// 文件包GUId
        /// </summary>
        [XmlAttribute("packageID")]
        public string PackageID { get; set; }

        /// <summary>
        /// 文件包标题
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// 目录GUID
        /// </summary>
        [XmlAttribute("folderID")]
        public string FolderID { get; set; }

        /// <summary>
        /// 目录名称
        /// </summary>
        [XmlAttribute("folderName")]
        public string FolderName { get; set; }

        /// <summary>
        /// 文件ID
        /// </summary>
        [XmlAttribute("fileID")]
        public Int64 FileID { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        [XmlAttribute("fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// 操作类型 1 -upload（上载）2 - download（下载） 30 - delete （发送者删除） 31 - restore（发送者恢复） 32- 文件包新增目标用户； 33-文件包修改目标用户，该方式暂仅针对文件包整体打包记录。文件和目录记录另外算法。
        /// </summary>
        [XmlAttribute("operationType")]
        public int OperationType { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        [XmlAttribute("timeStamp")]
        public DateTime OperationTime { get; set; }

        /// <summary>
        /// 操作者发生的平台标识
        /// </summary>
        [XmlAttribute("Plat")]
        public string OperatorPlatID { get; set; }

        /// <summary>
        /// 操作者的UserID
        /// </summary>
        [XmlAttribute("userID")]
        public Int64 OperatorUserID { get; set; }

        /// <summary>
        /// 操作者的用户编码
        /// </summary>
        [XmlAttribute("userCode")]
        public string OperatorUserCode { get; set; }

        /// <summary>
        /// 操作者的全名，组织机构名-用户真实姓名
        /// </summary>
        [XmlAttribute("userName")]
        public string OperatorUserName { get; set; }

        /// <summary>
        /// 操作者客户端上传IP
        /// </summary>
        [XmlAttribute("clientUploadIP")]
        public string CustomUploadIP { get; set; }

        /// <summary>
        /// 操作者自定义IPv6
        /// </summary>
        [XmlAttribute("clientUploadIPv6")]
        public string CustomUploadIPV6 { get; set; }
    }
}
