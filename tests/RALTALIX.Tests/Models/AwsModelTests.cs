/*
 * Tests that the S3 model wrappers copy SDK configuration objects into flat data classes. SDK
 * constant types become their string values, and each nested filter predicate keeps only the
 * members of its own kind. Unset lists and objects stay null, while empty lists stay empty. Some
 * members are derived, such as the inventory encryption type and the MFA delete flag. Each test
 * builds SDK objects in memory and reads the wrapper's properties.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3;
using Amazon.S3.Model;
using TorvaTra.RALTALIX.CollectAwsModel.S3;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Models
{
    public class AwsModelTests
    {
        [Fact]
        public void IntelligentTieringConfiguration_IsFlattenedWithConstantsAsStrings()
        {
            var tag = new Tag { Key = "tier", Value = "cold" };
            var data = new IntelligentTieringConfigurationData(new IntelligentTieringConfiguration
            {
                IntelligentTieringId = "archive",
                Status = IntelligentTieringStatus.Enabled,
                IntelligentTieringFilter = new IntelligentTieringFilter
                {
                    IntelligentTieringFilterPredicate = new IntelligentTieringAndOperator(new List<IntelligentTieringFilterPredicate>
                    {
                        new IntelligentTieringPrefixPredicate("data/"),
                        new IntelligentTieringTagPredicate(tag),
                    }),
                },
                Tierings = new List<Tiering> { new Tiering { AccessTier = IntelligentTieringAccessTier.DEEP_ARCHIVE_ACCESS, Days = 180 } },
            });

            // Status is an SDK constant object, and the wrapper holds its string value.
            Assert.Equal("Enabled", data.Status);
            var operands = data.IntelligentTieringFilter.IntelligentTieringFilterPredicate.Operands;
            // The prefix operand fills only Prefix and leaves Tag null. The tag operand holds the
            // very same Tag instance that was passed in.
            Assert.Equal("data/", operands[0].Prefix);
            Assert.Null(operands[0].Tag);
            Assert.Same(tag, operands[1].Tag);
            // Days is nullable in the wrapper, hence .Value.
            Assert.Equal(("DEEP_ARCHIVE_ACCESS", 180), (data.Tierings[0].AccessTier, data.Tierings[0].Days.Value));
        }

        [Fact]
        public void LifecycleFilter_NestedOperandsKeepOnlyTheirKindsMembers()
        {
            var predicate = new LifecycleFilterPredicateData(new LifecycleAndOperator
            {
                Operands = new List<LifecycleFilterPredicate>
                {
                    new LifecyclePrefixPredicate { Prefix = "logs/" },
                    new LifecycleObjectSizeGreaterThanPredicate { ObjectSizeGreaterThan = 10 },
                    new LifecycleObjectSizeLessThanPredicate { ObjectSizeLessThan = 20 },
                    new LifecycleAndOperator { Operands = new List<LifecycleFilterPredicate> { new LifecycleTagPredicate { Tag = new Tag { Key = "k" } } } },
                },
            });

            // The And operator carries no prefix of its own; its members are reached only through
            // Operands.
            Assert.Null(predicate.Prefix);
            var o = predicate.Operands;
            Assert.Equal(("logs/", null, null), (o[0].Prefix, o[0].ObjectSizeGreaterThan, o[0].ObjectSizeLessThan));
            // Every operand has all three members, and only the one that matches its predicate
            // type is set. Here, 10 appears only in ObjectSizeGreaterThan.
            Assert.Equal((null, 10L, null), (o[1].Prefix, o[1].ObjectSizeGreaterThan, o[1].ObjectSizeLessThan));
            Assert.Equal(20L, o[2].ObjectSizeLessThan);
            // A nested And operator is wrapped recursively, so its tag is reached through a second
            // level of Operands.
            Assert.Equal("k", o[3].Operands.Single().Tag.Key);
            // An InventoryFilter with no predicate gives a null predicate, not an empty one.
            Assert.Null(new InventoryFilterData(new InventoryFilter()).InventoryFilterPredicate);
            Assert.Equal("p/", new InventoryFilterData(new InventoryFilter { InventoryFilterPredicate = new InventoryPrefixPredicate("p/") }).InventoryFilterPredicate.Prefix);
        }

        [Fact]
        public void Constants_BecomeTheirStringValues_AndUnsetOnesStayNull()
        {
            var rule = new ReplicationRuleData(new ReplicationRule
            {
                Status = ReplicationRuleStatus.Enabled,
                Destination = new ReplicationDestination
                {
                    StorageClass = S3StorageClass.Glacier,
                    AccessControlTranslation = new AccessControlTranslation { Owner = OwnerOverride.Destination },
                },
                SourceSelectionCriteria = new SourceSelectionCriteria { SseKmsEncryptedObjects = new SseKmsEncryptedObjects() },
            });
            Assert.Equal(("Enabled", "GLACIER", "Destination"), (rule.Status, rule.Destination.StorageClass, rule.Destination.AccessControlTranslation.Owner));
            // An SseKmsEncryptedObjects whose status was never set gives a null status string,
            // with no default filled in.
            Assert.Null(rule.SourceSelectionCriteria.SseKmsEncryptedObjects.SseKmsEncryptedObjectsStatus);
            Assert.Null(rule.SourceSelectionCriteria.ReplicaModifications);

            var inventory = new InventoryConfigurationData(new InventoryConfiguration
            {
                IncludedObjectVersions = InventoryIncludedObjectVersions.Current,
                InventoryOptionalFields = new List<InventoryOptionalField> { InventoryOptionalField.Size, InventoryOptionalField.ETag },
                Schedule = new InventorySchedule { Frequency = InventoryFrequency.Weekly },
            });
            Assert.Equal("Current", inventory.IncludedObjectVersions);
            // List items are wrapped objects that carry a Value, not bare strings.
            Assert.Equal(new[] { "Size", "ETag" }, inventory.InventoryOptionalFields.Select(o => o.Value));
            Assert.Equal("Weekly", inventory.Schedule.Frequency);
            // Destination was never set, so the wrapper leaves it null.
            Assert.Null(inventory.Destination);
        }

        [Fact]
        public void NullLists_StayNull_EmptyListsStayEmpty()
        {
            // Only the lists set on the rule are copied. AllowedHeaders and ExposeHeaders were
            // never set, so they stay null, while the empty AllowedMethods stays empty.
            var empty = new CORSRuleData(new CORSRule { AllowedMethods = new List<string>(), AllowedOrigins = new List<string> { "*" } });
            Assert.Null(empty.AllowedHeaders);
            Assert.Null(empty.ExposeHeaders);
            Assert.Empty(empty.AllowedMethods);
            Assert.Equal("*", empty.AllowedOrigins.Single().Value);

            // Each configuration created without its list gives a null collection in the wrapper.
            Assert.Null(new CORSConfigurationData(new CORSConfiguration()).Rules);
            Assert.Null(new LifecycleConfigurationData(new LifecycleConfiguration()).Rules);
            Assert.Null(new ReplicationConfigurationData(new ReplicationConfiguration()).Rules);
            Assert.Null(new OwnershipControlsData(new OwnershipControls()).Rules);
            Assert.Null(new S3AccessControlListData(new S3AccessControlList()).Grants);
            Assert.Null(new IntelligentTieringConfigurationData(new IntelligentTieringConfiguration()).Tierings);
            Assert.Null(new InventoryConfigurationData(new InventoryConfiguration()).InventoryOptionalFields);
            // An empty Rules list set explicitly stays an empty list, not null.
            Assert.Empty(new OwnershipControlsData(new OwnershipControls { Rules = new List<OwnershipControlsRule>() }).Rules);
        }

        [Fact]
        public void InventoryEncryption_TypeIsSses3UnlessOnlySsekmsIsSet()
        {
            // SSES3 wins when both are set, and SSEKMS is reported only when it is the only one
            // set. When neither is set the type still reads SSES3, and a null encryption gives a
            // null Type.
            Assert.Equal("SSES3", new InventoryEncryptionData(new InventoryEncryption { SSES3 = new SSES3(), SSEKMS = new SSEKMS() }).Type);
            Assert.Equal("SSEKMS", new InventoryEncryptionData(new InventoryEncryption { SSEKMS = new SSEKMS { KeyId = "k" } }).Type);
            Assert.Equal("SSES3", new InventoryEncryptionData(new InventoryEncryption()).Type);
            Assert.Null(new InventoryEncryptionData(null).Type);
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData(true, true)]
        public void BucketVersioning_UnsetMfaDeleteReadsFalse(bool? mfaDelete, bool expected)
        {
            // EnableMfaDelete is a bool? in the SDK. The wrapper reads null as false and keeps
            // true as true.
            var data = new S3BucketVersioningConfigData(new S3BucketVersioningConfig { EnableMfaDelete = mfaDelete, Status = VersionStatus.Suspended });

            Assert.Equal((expected, "Suspended"), (data.EnableMfaDelete, data.Status));
        }
    }
}
