/*
 * Gathers everything known about one S3 bucket into a single object of settable properties. It has
 * no converting constructor, so each property is filled separately. Some properties hold this
 * namespace's Data types, which flatten SDK constant classes to strings. Others hold the SDK model
 * objects unchanged. Any property left unset stays null, except the two plain bool properties,
 * which default to false.
 */
using System.Collections.Generic;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class BucketData
    {
        /// <summary>
        /// List of Response records, each holding a type name and an HTTP status code as strings.
        /// </summary>
        public List<CollectAwsModel.Response> Responses { get; set; }
        public string Region { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays distinct from false.
        /// </summary>
        public bool? IsTargetRegion { get; set; }
        public S3Bucket S3Bucket { get; set; }
        public S3BucketVersioningConfigData BucketVersioningConfig { get; set; }
        public List<Tag> TagSet { get; set; }
        public ServerSideEncryptionConfiguration ServerSideEncryptionConfiguration { get; set; }
        public List<IntelligentTieringConfigurationData> IntelligentTieringConfigurationList { get; set; }
        public S3BucketLoggingConfig S3BucketLoggingConfig { get; set; }
        public List<LambdaFunctionConfiguration> LambdaFunctionConfigurations { get; set; }
        public List<TopicConfiguration> TopicConfigurations { get; set; }
        public List<QueueConfiguration> QueueConfigurations { get; set; }
        public EventBridgeConfiguration EventBridgeConfiguration { get; set; }
        public bool EventBridgeEnabled { get; set; }
        public string BucketAccelerateStatus { get; set; }
        public ObjectLockConfiguration ObjectLockConfiguration { get; set; }
        public string Payer { get; set; }
        public WebsiteConfiguration WebsiteConfiguration { get; set; }
        public PublicAccessBlockConfiguration PublicAccessBlockConfiguration { get; set; }
        public List<Line> Policy { get; set; }
        public OwnershipControlsData OwnershipControls { get; set; }
        public S3AccessControlListData AccessControlList { get; set; }
        public CORSConfigurationData CORSConfiguration { get; set; }
        public LifecycleConfigurationData LifecycleConfiguration { get; set; }
        public ReplicationConfigurationData ReplicationConfiguration { get; set; }
        public List<InventoryConfigurationData> InventoryConfigurationList { get; set; }
        public BucketData() { }
    }

}
