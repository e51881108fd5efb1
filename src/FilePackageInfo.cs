using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 序列化对象，文件批量投递交流时使用的文件包对象
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName="package")]
    public class FilePackageInfo
    {
        //文件包必包括三大部分内容，"描述"，目标用户； "内容” 即文件或目录内容
        //文件包一个对象预留与实际文件包元数据相对应
        
        //元数据中的内容即为描述部分，目标文件为目标用户。内容为下列两个元素try，机其子集
        //<targets></targets> 
        //<packageContent>
        //  <file/>
        //   <folder>
        //          <file/> <file/>  <file/>....
        //          <folder>
        //            <file/> <file/>  <file/>....
        //            <folder>
        //                      <file/> <file/>  <file/>....
        //            </folder>
        //            <folder></folder>
        //          </folder>
        //    </folder>
        //
        //    <folder></folder>
        //    
        //    <file/><file/><file/>
        //
        //  </packageContent>

        /// <summary>
        /// 目标用户列表集合对象
        /// </summary>
        [XmlArray("targets")]
        [XmlArrayItem("target")]
        public List<FilePackageTargetInfo> TargetList { get; set; }

        /// <summary>
        /// 文件包内容列表集合对象
        /// </summary>
        [XmlElement(ElementName = "packageContent")]
        public PackageContent packageContent { get; set; }

        /// <summary>
        /// 文件包标识GUID
        /// </summary>
        [XmlAttribute("id")]
        public string PackageID { get; set; }

        /// <summary>
        /// 文件类别ID
        /// </summary>
        [XmlAttribute("categoryID")]
        public string PackageCatgID { get; set; }

        /// <summary>
        /// 文件包名称
        /// </summary>
        [XmlAttribute("title")]
        public string PackageName { get; set; }

        /// <summary>
        /// 文件包来源应用插件标识
        /// </summary>
        [XmlAttribute("fromAppID")]
        public string AppID { get; set; }

        /// <summary>
        /// 文件包内目录个数
        /// </summary>
        [XmlAttribute("folderCount")]
        public int FolderCount { get; set; }

        /// <summary>
        ///  文件包内文件总大小
        /// </summary>
        [XmlAttribute("totalSize")]
        public Int64 FileTotalSize { get; set; }

        /// <summary>
        /// 文件包文件个数
        /// </summary>
        [XmlAttribute("fileCount")]
        public int FileCount { get; set; }

        /// <summary>
        /// Status is left out of the XML, so a package sent over the wire never carries its
        /// PackageStatus. The receiving side has to set it again.
        /// </summary>
        [XmlIgnore]
        public int Status { get; set; }

        /// <summary>
        /// 文件包上传时间
        /// </summary>
        [XmlAttribute("uploadTime")]
        public string UploadTime { get; set; }
        
        /// <summary>
        /// 文件包过期时自动删除标识 
        /// 1 ---- 过期后自动删除
        /// 0 ---- 过期后不自动销毁
        /// </summary>
        [XmlAttribute("expiredAutoDelete")]
        public int ExpiredAutoDelete { get; set; }
        
        /// <summary>
        /// 文件包过期时间
        /// </summary>
        [XmlAttribute("expireTime")]
        public string ExpiredTime { get; set; }

        /// <summary>
        /// 文件包删除失效时间
        /// </summary>
         [XmlAttribute("deleteTime")]
        public string DeleteTime { get; set; }

        /// <summary>
         /// 文件包首个用户全部下载的时间
        /// </summary>
        [XmlAttribute("downloadAllTime")]
        public string DownloadAllTime { get; set; }

        /// <summary>
        /// 文件包最大有效收件人数量个数，此字段为最大可接收人数，每次建包后很少更改
        /// </summary>
        [XmlAttribute("targetUserCount")]
        public Int64 TargetUserCount { get; set; }

        /// <summary>
        /// 源数据上传时间
        /// </summary>
        [XmlIgnore]
        public string SourceUploadTime { get; set; }

        /// <summary>
        /// 文件包发送者上传IP
        /// </summary>
        [XmlAttribute("fromUploadIP")]
        public string SourceUploadIP { get; set; }

        /// <summary>
        /// 文件包发送者上传IP v6
        /// </summary>
        [XmlAttribute("fromUploadIPV6")]
        public string SourceUploadIPV6 { get; set; }

        /// <summary>
        /// 文件包发送平台ID（发送数据点返回的平台）
        /// </summary>
        [XmlAttribute("fromPlatID")]
        public string SourcePlatID { get; set; }

        /// <summary>
        /// 文件包发送者，用户ID
        /// </summary>
        [XmlAttribute("fromUser")]
        public Int64 SourceUploadUserID { get; set; }

        /// <summary>
        /// 文件包发送者，用户编码
        /// </summary>
        [XmlAttribute("fromUserCode")]
        public string SourceUploadUserCode { get; set; }

        /// <summary>
        /// 文件包发送者，用户名称
        /// </summary>
        [XmlAttribute("fromUserName")]
        public string SourceUploadUserName { get; set; }

        /// <summary>
        /// 文件包发送者，组织机构ID，securityAdmin的ID
        /// </summary>
        [XmlAttribute("fromOrgID")]
        public Int64 SourceOrgID { get; set; }

        /// <summary>
        /// 文件包发送者，机构类型:1 User,2 Dept,3 Role(和securityadmin一致) 目前实际未用到
        /// </summary>
        [XmlAttribute("fromOrgType")]
        public int SourceOrgType { get; set; }

        /// <summary>
        /// 文件包发送者，机构名称
        /// </summary>
        [XmlAttribute("fromOrgName")]
        public string SourceOrgName { get; set; }

        /// <summary>
        /// 序列化忽略，文件被删除 (备用)
        /// </summary>
        [XmlIgnore]
        public int Delete_Flag { get; set; }
    }
}
