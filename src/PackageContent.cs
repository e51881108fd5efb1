using System.Collections.Generic;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
	/// <summary>
    /// 序列号对象，文件包内容，由该元素的子元素表示文件包内容
    /// </summary>
    public class PackageContent
    {
        /// <summary>
        /// 序列化对象，文件包中的子目录
        /// </summary>
        [XmlElement(ElementName = "folder")]
        public List<FolderInfo> FolderList { get; set; }

        /// <summary>
        /// 序列化对象，文件包中的根目录下的文件
        /// </summary>
        [XmlElement(ElementName = "file")]
        public List<FileInfo> RootFileList { get; set; }
    }
}
