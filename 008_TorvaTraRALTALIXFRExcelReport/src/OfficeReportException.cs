using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRExcelReport
{
    /// <summary>
    /// Excel报表异常
    /// </summary>
    [Serializable]
    public class OfficeReportException : Exception
    {
        /// <summary>
        /// Excel报表异常
        /// </summary>
        public OfficeReportException() { }

        /// <summary>
        /// Excel报表异常
        /// </summary>
        /// <param name="message">错误消息</param>
        public OfficeReportException(string message) : base(message) { }

        /// <summary>
        /// Excel报表异常
        /// </summary>
        /// <param name="message">错误消息</param>
        /// <param name="inner">内部异常</param>
        public OfficeReportException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Excel报表异常
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">上下文</param>
        protected OfficeReportException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
