using System;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 序列化类，代表文件包内的一个文件相关信息
    /// </summary>
    [Serializable]
    public class FileInfo
    {
        /// <summary>
        /// 本地文件ID唯一标识，采用索引自增涨ID标识
        /// </summary>
        [XmlIgnore]
        public Int64 ID { get; set; }

        /// <summary>
        /// 文件ID
        /// </summary>
        [XmlAttribute("fileID")]
        public Int64 FileID { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        [XmlAttribute("name")]
        public string FileName { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        [XmlAttribute("fileSize")]
        public Int64 FileSize { get; set; }

        /// <summary>
        /// 文件预览标识GUID
        /// </summary>
        [XmlAttribute("viewGUID")]
        public string ViewGuid { get; set; }


        /// <summary>
        /// 文件编辑GUID
        /// </summary>
        [XmlAttribute("editGUID")]
        public string EditGuid { get; set; }

        /// <summary>
        /// 文件包ID
        /// </summary>
        [XmlAttribute("packageID")]
        public string PackageID { get; set; }

        /// <summary>
        /// 文件目录ID
        /// </summary>
        [XmlAttribute("folderID")]
        public string FolderID { get; set; }

    }
}
