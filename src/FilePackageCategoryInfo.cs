using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 文件包类别（分类目录），建议与"共享"的一级目录处并列处理，可理解为已分类目录下的快捷方式
    /// 类别也支持4级子类别，类似一个树的结构，不同的应用在同一级的类别不能重名
    /// </summary>
    [XmlRoot("category")]
    public class FilePackageCategoryInfo
    {

        /// <summary>
        /// 序列化忽略字段,文件包的集合对象
        /// </summary>
        [XmlIgnore]
        public List<FilePackageInfo> PackageList { get; set; }

        /// <summary>
        /// 子类别的集合对象
        /// </summary>
        [XmlElement(ElementName = "category")]
        public List<FilePackageCategoryInfo> SubCategoryList { get; set; }

        /// <summary>
        /// 文件包类别ID
        /// </summary>
        [XmlAttribute("id")]
        public string PackageCatgID { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        [XmlAttribute("name")]
        public string PackageCatgName { get; set; }

        /// <summary>
        /// 父类别ID
        /// </summary>
        [XmlAttribute("parentID")]
        public string ParentPackageCatgID { get; set; }

        /// <summary>
        /// 序列化忽略，应用插件ID，必须
        /// </summary>
        [XmlIgnore]
        public string AppID { get; set; }

        /// <summary>
        /// 序列化忽略，归属用户ID
        /// </summary>
        [XmlIgnore]
        public Int64 UserID { get; set; }

        /// <summary>
        /// 序列化忽略，用户自定义标记1
        /// </summary>
        [XmlIgnore]
        public string AppCustomFlag { get; set; }

        /// <summary>
        /// 序列化忽略，用户自定义标记2
        /// </summary>
        [XmlIgnore]
        public string AppCustomFlag2 { get; set; }

        /// <summary>
        /// 序列化忽略,用户自定义标记3
        /// </summary>
        [XmlIgnore]
        public string AppCustomFlag3 { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [XmlAttribute("desc")]
        public string Desc { get; set; }

        /// <summary>
        /// 显示排序,可选
        /// </summary>
        [XmlAttribute("dispOrder")]
        public int DispOrder { get; set; }
    }
}
