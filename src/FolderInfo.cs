using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 序列化对象，文件包中的目录对象
    /// </summary>
    [Serializable]
    [XmlRoot("folder")]
    public class FolderInfo
    {
        /// <summary>
        /// 序列化对象，文件包中的子目录集合
        /// </summary>
        [XmlElement(ElementName = "folder")]
        public List<FolderInfo> SubFolderList { get; set; }

        /// <summary>
        /// 序列化对象，文件包中的文件集合
        /// </summary>
        [XmlElement(ElementName = "file")]
        public List<FileInfo> FileList { get; set; }

        /// <summary>
        /// 此目录GUID标识
        /// </summary>
        [XmlAttribute("id")]
        public string FolderID { get; set; }

        /// <summary>
        /// 父目录标识，最外层目录为packege的GUID
        /// </summary>
        [XmlAttribute("parentID")]
        public string ParentFolderID { get; set; }

        /// <summary>
        /// 文件包标识
        /// </summary>
        [XmlAttribute("packageID")]
        public string PackageID { get; set; }

        /// <summary>
        /// 目录名称
        /// </summary>
        [XmlAttribute("name")]
        public string FolderName { get; set; }

        /// <summary>
        /// 当前目录下的子目录个数
        /// </summary>
        [XmlAttribute("subFoldersCount")]
        public int SubFolderCount { get; set; }

        /// <summary>
        ///  当前目录下的子文件的总大小
        /// </summary>
        [XmlAttribute("totalSize")]
        public Int64 FileTotalSize { get; set; }

        /// <summary>
        /// 当前目录下的直接子文件的个数
        /// </summary>
        [XmlAttribute("subFilesCount")]
        public int FileCount { get; set; }

    }
}
