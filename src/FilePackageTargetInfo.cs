using System;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// 序列化文件包中的目标用户描述信息
    /// </summary>
    [Serializable]
    public class FilePackageTargetInfo
    {
        /// <summary>
        /// 目标用户集合表中单条记录标识GUID
        /// </summary>
        [XmlAttribute("id")]
        public string TargetID { get; set; }

        /// <summary>
        /// 文件包标识
        /// </summary>
        [XmlAttribute("packageID")]
        public string PackageID { get; set; }

        /// <summary>
        /// 信任点平台标识
        /// </summary>
        [XmlAttribute("trustPlatID")]
        public string PlatID { get; set; }

        /// <summary>
        /// 组织机构对象ID（securityAdmin的ID）在信任点信任树中与本平台绑定的ID
        /// </summary>
        [XmlAttribute("orgObjectID")]
        public Int64 OrgID { get; set; }

        /// <summary>
        /// 组织机构对象类型，同OrgObjType  1：机构 2：用户  3：角色
        /// </summary>
        [XmlAttribute("orgObjectType")]
        public int OrgType { get; set; }

        /// <summary>
        /// 组织机构对象名称 已号隔开,
        /// </summary>
        [XmlAttribute("orgObjectName")]
        public string OrgName { get; set; }

        /// <summary>
        /// 用户ID列表，已分好组别的用户列表，以"|"号隔开
        /// </summary>
        [XmlAttribute("userIDList")]
        public string UserID { get; set; }

        /// <summary>
        /// @', 并返回给信任点BizGroup 组内的用户列表，以"|"号隔开
        /// </summary>
        [XmlAttribute("userNameList")]
        public string UserName { get; set; }

        /// <summary>
        /// 是否为信任用户 true: 为信任用户  false：为未匹配到的用户
        /// </summary>
        [XmlAttribute("isTrust")]
        public bool IsTrustPlat { get; set; }

        /// <summary>
        /// 是否已被信任点平台通知 true：已收到通知 false：尚未收到通知
        /// </summary>
        [XmlAttribute("isTrustPlatNotified")]
        public bool IsTrustPlatNotified { get; set; }

        /// <summary>
        /// 序列化忽略字段，通知时间
        /// </summary>
        [XmlIgnore]
        public Nullable<DateTime> TrustPlatNotifiedTime { get; set; }
       
        /// <summary>
        /// 显示排序
        /// </summary>
        [XmlAttribute("dispOrder")]
        public int DispOrder { get; set; }
    }
    /// <summary>
    /// 用户列取类，主要用于基于裁剪目标用户列表字段的解析拆分判断。
    /// </summary>
    public class FilePackageTargetUsersInfo
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 目标ID
        /// </summary>
        public string TargetID { get; set; }
        /// <summary>
        /// 包ID
        /// </summary>
        public string PackageID { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public Int64 UserID { get; set; }
        /// <summary>
        /// 接收状态
        /// </summary>
        public int ReceiveStatus { get; set; }
    }
}
