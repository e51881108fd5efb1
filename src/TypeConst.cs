namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// The values start at 1, so a stored 0 does not match any member.
    /// </summary>
    public enum ReceiveStatus
    {
        Unfinished = 1, //未处理

        Finished = 2, //处理完成
    }

    /// <summary>
    /// Delete, Reset and Add are distinct from SenderEditType, where Add is 2. The two enums must
    /// not be used in each other's place.
    /// </summary>
    public enum SenderOperateType
    {
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 1,

        /// <summary>
        /// 重置
        /// </summary>
        Reset = 2,

        /// <summary>
        /// 追加
        /// </summary>
        Add = 3
    }

    /// <summary>
    /// 目的用户编辑操作类型
    /// </summary>
    public enum SenderEditType
    {
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 1,
        /// <summary>
        /// 编辑添加
        /// </summary>
        Add = 2
    }

    /// <summary>
    /// FilePackege 发送状态
    /// </summary>
    public enum PackageStatus
    {
        /// <summary>
        /// 文件包处于正常状态，（可接收者可浏览与下载文件）
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 文件包被删除状态（①文件包直接被删除②文件包向包关联文件引用的内部数据删除）
        /// </summary>
        Delete = 2,

        /// <summary>
        /// 文件包内文件全部被下载
        /// </summary>
        Download = 3
    }

    /// <summary>
    /// 文件包删除状态标识
    /// </summary>
    public enum PackageDeleteFlag
    { 
        /// <summary>
        /// These values are 0 and 1, unlike the other status enums here, which start at 1.
        /// </summary>
        UnDelete = 0,

        Delete=1
    }

    /// <summary>
    /// 文件包内容记录对象类型
    /// </summary>
    public enum RecordType
    {
        /// <summary>
        /// These values match the documented codes of FileRecordInfo.RecordObjectType: 1 package, 2
        /// folder, 3 file.
        /// </summary>
        Package = 1,

        Folder = 2,

        File = 3
    }
}
