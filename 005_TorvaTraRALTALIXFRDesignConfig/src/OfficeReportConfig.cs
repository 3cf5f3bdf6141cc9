using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// Document properties of an Office report.
    /// </summary>
    [DataContract]
    public class OfficeReportConfig
    {
        [DataMember(Name = "Title")]
        public string Title { get; set; }

        [DataMember(Name = "Creator")]
        public string Creator { get; set; }

        [DataMember(Name = "LastModifiedBy")]
        public string LastModifiedBy { get; set; }

        [DataMember(Name = "Created")]
        public DateTime? Created { get; set; }

        [DataMember(Name = "Modified")]
        public DateTime? Modified { get; set; }

        [DataMember(Name = "CustomProperties")]
        public List<CustomDocumentPropertyConfig> CustomProperties { get; set; }

        /// <summary>
        /// Takes every value that is set in config. A custom property of config replaces the one
        /// of the same name here (names compared without case) and the others are added. A null
        /// config changes nothing.
        /// </summary>
        /// <param name="config">Settings that take precedence</param>
        public virtual void Overwrite(OfficeReportConfig config)
        {
            if (config == null)
            {
                return;
            }

            Title = config.Title ?? Title;
            Creator = config.Creator ?? Creator;
            LastModifiedBy = config.LastModifiedBy ?? LastModifiedBy;
            Created = config.Created ?? Created;
            Modified = config.Modified ?? Modified;

            if (config.CustomProperties != null && config.CustomProperties.Any())
            {
                var properties = CustomProperties?.ToList() ?? new List<CustomDocumentPropertyConfig>();
                foreach (var item in config.CustomProperties)
                {
                    properties.RemoveAll(o => string.Equals(o.Name, item.Name, StringComparison.OrdinalIgnoreCase));
                    properties.Add(item);
                }
                CustomProperties = properties;
            }
        }
    }
}
