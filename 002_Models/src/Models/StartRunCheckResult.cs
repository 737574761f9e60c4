namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 开始运行的检查结果
    /// </summary>
    public enum StartRunCheckResult
    {
        /// <summary>
        /// 成功可以开始运行
        /// </summary>
        Success,

        /// <summary>
        /// 无效机型
        /// </summary>
        DiagnosisVersion,

        /// <summary>
        /// 已运行完成，已有结果, 需要另存为试验才可重新开始运行
        /// </summary>
        HasResult,

        /// <summary>
        /// 需要先运行
        /// </summary>
        RunRequired,

        /// <summary>
        /// 没有连接上位机
        /// </summary>
        NotConnectUpper,

        /// <summary>
        /// 没有登录
        /// </summary>
        NotLogin,

        /// <summary>
        /// 没有连接上仪器
        /// </summary>
        NotConnectInstrument,

        /// <summary>
        /// 用户没有运行权限
        /// </summary>
        NoRunPermission,

        /// <summary>
        /// 仪器正忙
        /// </summary>
        InstrumentIsBusy,

        /// <summary>
        /// 无法连接上位机，用户选择放弃连接
        /// </summary>
        CanNotConnectUpper,

        /// <summary>
        /// 不能自动登录，用户选择放弃登录
        /// </summary>
        CanNotAutoLogin,

        /// <summary>
        /// 无法连接合适的仪器，用户选择放弃
        /// </summary>
        CanNotConnectSuitableInstrument
    }
}
