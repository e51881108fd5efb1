/*
 * Serializes as a packageCategory root whose FilePackageCategoryList items appear as repeated
 * category elements directly under it, with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 文件包类别（分类目录）的根对象，即"共享"的一级目录处并列处理，可理解为已分类目录下的快捷方式，多个快捷方式集合，即此类型Category可导出多个Category
    /// 类别也支持4级子类别，类似一个树的结构，不同的应用在同一级的类别不能重名
    /// </summary>
	[XmlRoot("packageCategory")]
    public class PackageCategory
    {
        [XmlElement(ElementName = "category")]
        public List<FilePackageCategoryInfo> FilePackageCategoryList { get; set; }
    }
}
