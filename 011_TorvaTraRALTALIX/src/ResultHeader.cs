using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
namespace TorvaTra.RALTALIX
{
    #region ResultDetail class
    /// <summary>
    /// It is a serialization structure of result of each process.
    /// </summary>
    [DataContract]
    public class ResultDetail
    {
        /// <summary>
        /// The process index number.
        /// </summary>
        [DataMember(Name = "index")]
        public int Index { get; set; }

        /// <summary>
        /// The process title(so called group).
        /// </summary>
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// The result output data type.
        /// </summary>
        [DataMember(Name = "type")]
        public string OutType { get; set; }

        /// <summary>
        /// The target path.
        /// </summary>
        [DataMember(Name = "source")]
        public string Source { get; set; }

        /// <summary>
        /// The output path.
        /// </summary>
        [DataMember(Name = "output")]
        public string Output { get; set; }

        /// <summary>
        /// The process status.
        /// </summary>
        [DataMember(Name = "status")]
        public int Status { get; set; }

        /// <summary>
        /// The process exception message.
        /// </summary>
        [DataMember(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// The process begin time.
        /// </summary>
        [DataMember(Name = "started")]
        public string Started { get; set; }

        /// <summary>
        /// The process end time.
        /// </summary>
        [DataMember(Name = "finished")]
        public string Finished { get; set; }
    }
    #endregion

    #region Jsoin struct
    /// <summary>
    /// It is a serialization structure of entire process info.
    /// </summary>
    [DataContract]
    class ResultHeader : JsonBase
    {
        /// <summary>
        /// The execute user.
        /// </summary>
        [DataMember(Name = "execuser")]
        internal string ExecUser { get; set; }

        /// <summary>
        /// The execute computer.
        /// </summary>
        [DataMember(Name = "execcomputer")]
        internal string ExecComputer { get; set; }

        [DataMember(Name = "host")]
        internal string Host { get; set; }

        [DataMember(Name = "target")]
        internal string Target { get; set; }

        /// <summary>
        /// The version of Raltalix.exe.
        /// </summary>
        [DataMember(Name = "version")]
        internal string Version { get; set; }

        [DataMember(Name = "started")]
        internal string Started { get; set; }

        [DataMember(Name = "finished")]
        internal string Finished { get; set; }

        /// <summary>
        /// The number of succeeded process
        /// </summary>
        [DataMember(Name = "succeed")]
        internal int Succeed { get; set; }

        /// <summary>
        /// The number of failed process.
        /// </summary>
        [DataMember(Name = "failed")]
        internal int Failed { get; set; }

        [DataMember(Name = "output")]
        internal string Output { get; set; }

        /// <summary>
        /// The list of each process result info.
        /// </summary>
        [DataMember(Name = "results")]
        internal List<ResultDetail> Details { get; set; }

        /// <summary>
        /// Construct function.
        /// </summary>
        public ResultHeader()
        {
            // Defaults describing the local machine and user. Output, Version and the time fields
            // are set by Program.
            Target = "windows";
            Details = new List<ResultDetail>();
            ExecComputer = Environment.MachineName;
            Host = Environment.MachineName;
            ExecUser = Environment.UserName;
        }

        /// <summary>
        /// Add each process info to the list and increase the count of succeeded or failed process.
        /// </summary>
        public void AddDetail(ResultDetail detail)
        {
            Details.Add(detail);

            // Both counts are recomputed from the whole list on every add, so they always match
            // Details.
            Succeed = Details.Count(o => o.Status == (int)CollectResultStatus.Success);
            Failed = Details.Count(o => o.Status != (int)CollectResultStatus.Success);
        }
    }
    #endregion

}
