/*
 * Builds one S3 bucket's CORS, lifecycle, replication and Intelligent-Tiering settings as AWS SDK
 * objects in memory. Each is wrapped in the matching CollectAwsModel data class, gathered in a
 * BucketData and printed as indented JSON. No S3 client is created, so nothing is sent over the
 * network and no credentials are needed.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Amazon.S3;
using Amazon.S3.Model;
using TorvaTra.RALTALIX.CollectAwsModel.S3;

namespace TorvaTra.RALTALIX.Examples
{
    /// <summary>
    /// 002 CollectAwsModel: S3 SDK objects made in memory turned into the flat data and printed as JSON.
    /// </summary>
    internal static class AwsExample
    {
        public static void Run()
        {
            // One CORS rule that lets the listed origin issue GET and PUT requests, with preflight
            // results cacheable for 3000 seconds.
            var cors = new CORSConfiguration
            {
                Rules = new List<CORSRule>
                {
                    new CORSRule { Id = "web", AllowedMethods = new List<string> { "GET", "PUT" }, AllowedOrigins = new List<string> { "https://example.com" }, MaxAgeSeconds = 3000 },
                },
            };

            // The filter nests an And operator around two predicates, so the rule covers only
            // objects whose key starts with logs/ and whose size is over 1024 bytes; those expire
            // 90 days after creation.
            var lifecycle = new LifecycleConfiguration
            {
                Rules = new List<LifecycleRule>
                {
                    new LifecycleRule
                    {
                        Id = "logs",
                        Status = LifecycleRuleStatus.Enabled,
                        Filter = new LifecycleFilter
                        {
                            LifecycleFilterPredicate = new LifecycleAndOperator
                            {
                                Operands = new List<LifecycleFilterPredicate>
                                {
                                    new LifecyclePrefixPredicate { Prefix = "logs/" },
                                    new LifecycleObjectSizeGreaterThanPredicate { ObjectSizeGreaterThan = 1024 },
                                },
                            },
                        },
                        Expiration = new LifecycleRuleExpiration { Days = 90 },
                    },
                },
            };

            // Replication rule with priority 1; delete markers are not replicated, and copies go
            // to the destination bucket in the Standard-IA storage class.
            var replication = new ReplicationConfiguration
            {
                Role = "arn:aws:iam::123456789012:role/replication",
                Rules = new List<ReplicationRule>
                {
                    new ReplicationRule
                    {
                        Id = "all",
                        Priority = 1,
                        Status = ReplicationRuleStatus.Enabled,
                        DeleteMarkerReplication = new DeleteMarkerReplication { Status = DeleteMarkerReplicationStatus.Disabled },
                        Destination = new ReplicationDestination { BucketArn = "arn:aws:s3:::backup-bucket", StorageClass = S3StorageClass.StandardInfrequentAccess },
                    },
                },
            };

            // The And operator joins a prefix and a tag predicate, so only objects under data/
            // that also carry the tag tier=cold move to the archive access tier, after 90 days
            // without access.
            var tiering = new IntelligentTieringConfiguration
            {
                IntelligentTieringId = "archive",
                Status = IntelligentTieringStatus.Enabled,
                IntelligentTieringFilter = new IntelligentTieringFilter
                {
                    IntelligentTieringFilterPredicate = new IntelligentTieringAndOperator(new List<IntelligentTieringFilterPredicate>
                    {
                        new IntelligentTieringPrefixPredicate("data/"),
                        new IntelligentTieringTagPredicate(new Tag { Key = "tier", Value = "cold" }),
                    }),
                },
                Tierings = new List<Tiering> { new Tiering { AccessTier = IntelligentTieringAccessTier.ARCHIVE_ACCESS, Days = 90 } },
            };

            // Each SDK object goes through its data class constructor; the tiering settings are a
            // list because a bucket can hold several.
            var bucket = new BucketData
            {
                Region = "us-east-1",
                CORSConfiguration = new CORSConfigurationData(cors),
                LifecycleConfiguration = new LifecycleConfigurationData(lifecycle),
                ReplicationConfiguration = new ReplicationConfigurationData(replication),
                IntelligentTieringConfigurationList = new List<IntelligentTieringConfigurationData> { new IntelligentTieringConfigurationData(tiering) },
            };

            // Output is indented for reading, and properties still null are left out of the JSON
            // instead of printed as null.
            var options = new JsonSerializerOptions { WriteIndented = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
            Console.WriteLine(JsonSerializer.Serialize(bucket, options));
        }
    }
}
