using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:vim25")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:vim25", IsNullable = false)]
    public class VirtualMachineConfigInfo : DynamicData
    {

        private string changeVersionField;

        private System.DateTime modifiedField;

        private string nameField;

        private string guestFullNameField;

        private string versionField;

        private string uuidField;

        private System.DateTime createDateField;

        private bool createDateFieldSpecified;

        private string instanceUuidField;

        private long[] npivNodeWorldWideNameField;

        private long[] npivPortWorldWideNameField;

        private string npivWorldWideNameTypeField;

        private short npivDesiredNodeWwnsField;

        private bool npivDesiredNodeWwnsFieldSpecified;

        private short npivDesiredPortWwnsField;

        private bool npivDesiredPortWwnsFieldSpecified;

        private bool npivTemporaryDisabledField;

        private bool npivTemporaryDisabledFieldSpecified;

        private bool npivOnNonRdmDisksField;

        private bool npivOnNonRdmDisksFieldSpecified;

        private string locationIdField;

        private bool templateField;

        private string guestIdField;

        private string alternateGuestNameField;

        private string annotationField;

        private VirtualMachineFileInfo filesField;

        private ToolsConfigInfo toolsField;

        private VirtualMachineFlagInfo flagsField;

        private VirtualMachineConsolePreferences consolePreferencesField;

        private VirtualMachineDefaultPowerOpInfo defaultPowerOpsField;

        private VirtualHardware hardwareField;

        private VirtualMachineVcpuConfig[] vcpuConfigField;

        private ResourceAllocationInfo cpuAllocationField;

        private ResourceAllocationInfo memoryAllocationField;

        private LatencySensitivity latencySensitivityField;

        private bool memoryHotAddEnabledField;

        private bool memoryHotAddEnabledFieldSpecified;

        private bool cpuHotAddEnabledField;

        private bool cpuHotAddEnabledFieldSpecified;

        private bool cpuHotRemoveEnabledField;

        private bool cpuHotRemoveEnabledFieldSpecified;

        private long hotPlugMemoryLimitField;

        private bool hotPlugMemoryLimitFieldSpecified;

        private long hotPlugMemoryIncrementSizeField;

        private bool hotPlugMemoryIncrementSizeFieldSpecified;

        private VirtualMachineAffinityInfo cpuAffinityField;

        private VirtualMachineAffinityInfo memoryAffinityField;

        private VirtualMachineNetworkShaperInfo networkShaperField;

        private OptionValue[] extraConfigField;

        private HostCpuIdInfo[] cpuFeatureMaskField;

        private VirtualMachineConfigInfoDatastoreUrlPair[] datastoreUrlField;

        private string swapPlacementField;

        private VirtualMachineBootOptions bootOptionsField;

        private FaultToleranceConfigInfo ftInfoField;

        private ReplicationConfigSpec repConfigField;

        private VmConfigInfo vAppConfigField;

        private bool vAssertsEnabledField;

        private bool vAssertsEnabledFieldSpecified;

        private bool changeTrackingEnabledField;

        private bool changeTrackingEnabledFieldSpecified;

        private string firmwareField;

        private int maxMksConnectionsField;

        private bool maxMksConnectionsFieldSpecified;

        private bool guestAutoLockEnabledField;

        private bool guestAutoLockEnabledFieldSpecified;

        private ManagedByInfo managedByField;

        private bool memoryReservationLockedToMaxField;

        private bool memoryReservationLockedToMaxFieldSpecified;

        private VirtualMachineConfigInfoOverheadInfo initialOverheadField;

        private bool nestedHVEnabledField;

        private bool nestedHVEnabledFieldSpecified;

        private bool vPMCEnabledField;

        private bool vPMCEnabledFieldSpecified;

        private ScheduledHardwareUpgradeInfo scheduledHardwareUpgradeInfoField;

        private VirtualMachineForkConfigInfo forkConfigInfoField;

        private long vFlashCacheReservationField;

        private bool vFlashCacheReservationFieldSpecified;

        private byte[] vmxConfigChecksumField;

        private bool messageBusTunnelEnabledField;

        private bool messageBusTunnelEnabledFieldSpecified;

        private string vmStorageObjectIdField;

        private string swapStorageObjectIdField;

        private CryptoKeyId keyIdField;

        private VirtualMachineGuestIntegrityInfo guestIntegrityInfoField;

        private string migrateEncryptionField;

        private VirtualMachineSgxInfo sgxInfoField;

        private VirtualMachineContentLibraryItemInfo contentLibItemInfoField;

        private string ftEncryptionModeField;

        private VirtualMachineGuestMonitoringModeInfo guestMonitoringModeInfoField;

        private bool sevEnabledField;

        private bool sevEnabledFieldSpecified;

        private bool pmemFailoverEnabledField;

        private bool pmemFailoverEnabledFieldSpecified;

        private bool vmOpNotificationToAppEnabledField;

        private bool vmOpNotificationToAppEnabledFieldSpecified;

        private VirtualMachineVirtualPMem pmemField;

        /// <remarks/>
        public string changeVersion
        {
            get
            {
                return this.changeVersionField;
            }
            set
            {
                this.changeVersionField = value;
            }
        }

        /// <remarks/>
        public System.DateTime modified
        {
            get
            {
                return this.modifiedField;
            }
            set
            {
                this.modifiedField = value;
            }
        }

        /// <remarks/>
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string guestFullName
        {
            get
            {
                return this.guestFullNameField;
            }
            set
            {
                this.guestFullNameField = value;
            }
        }

        /// <remarks/>
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        /// <remarks/>
        public string uuid
        {
            get
            {
                return this.uuidField;
            }
            set
            {
                this.uuidField = value;
            }
        }

        /// <remarks/>
        public System.DateTime createDate
        {
            get
            {
                return this.createDateField;
            }
            set
            {
                this.createDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createDateSpecified
        {
            get
            {
                return this.createDateFieldSpecified;
            }
            set
            {
                this.createDateFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string instanceUuid
        {
            get
            {
                return this.instanceUuidField;
            }
            set
            {
                this.instanceUuidField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("npivNodeWorldWideName")]
        public long[] npivNodeWorldWideName
        {
            get
            {
                return this.npivNodeWorldWideNameField;
            }
            set
            {
                this.npivNodeWorldWideNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("npivPortWorldWideName")]
        public long[] npivPortWorldWideName
        {
            get
            {
                return this.npivPortWorldWideNameField;
            }
            set
            {
                this.npivPortWorldWideNameField = value;
            }
        }

        /// <remarks/>
        public string npivWorldWideNameType
        {
            get
            {
                return this.npivWorldWideNameTypeField;
            }
            set
            {
                this.npivWorldWideNameTypeField = value;
            }
        }

        /// <remarks/>
        public short npivDesiredNodeWwns
        {
            get
            {
                return this.npivDesiredNodeWwnsField;
            }
            set
            {
                this.npivDesiredNodeWwnsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool npivDesiredNodeWwnsSpecified
        {
            get
            {
                return this.npivDesiredNodeWwnsFieldSpecified;
            }
            set
            {
                this.npivDesiredNodeWwnsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public short npivDesiredPortWwns
        {
            get
            {
                return this.npivDesiredPortWwnsField;
            }
            set
            {
                this.npivDesiredPortWwnsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool npivDesiredPortWwnsSpecified
        {
            get
            {
                return this.npivDesiredPortWwnsFieldSpecified;
            }
            set
            {
                this.npivDesiredPortWwnsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool npivTemporaryDisabled
        {
            get
            {
                return this.npivTemporaryDisabledField;
            }
            set
            {
                this.npivTemporaryDisabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool npivTemporaryDisabledSpecified
        {
            get
            {
                return this.npivTemporaryDisabledFieldSpecified;
            }
            set
            {
                this.npivTemporaryDisabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool npivOnNonRdmDisks
        {
            get
            {
                return this.npivOnNonRdmDisksField;
            }
            set
            {
                this.npivOnNonRdmDisksField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool npivOnNonRdmDisksSpecified
        {
            get
            {
                return this.npivOnNonRdmDisksFieldSpecified;
            }
            set
            {
                this.npivOnNonRdmDisksFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string locationId
        {
            get
            {
                return this.locationIdField;
            }
            set
            {
                this.locationIdField = value;
            }
        }

        /// <remarks/>
        public bool template
        {
            get
            {
                return this.templateField;
            }
            set
            {
                this.templateField = value;
            }
        }

        /// <remarks/>
        public string guestId
        {
            get
            {
                return this.guestIdField;
            }
            set
            {
                this.guestIdField = value;
            }
        }

        /// <remarks/>
        public string alternateGuestName
        {
            get
            {
                return this.alternateGuestNameField;
            }
            set
            {
                this.alternateGuestNameField = value;
            }
        }

        /// <remarks/>
        public string annotation
        {
            get
            {
                return this.annotationField;
            }
            set
            {
                this.annotationField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineFileInfo files
        {
            get
            {
                return this.filesField;
            }
            set
            {
                this.filesField = value;
            }
        }

        /// <remarks/>
        public ToolsConfigInfo tools
        {
            get
            {
                return this.toolsField;
            }
            set
            {
                this.toolsField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineFlagInfo flags
        {
            get
            {
                return this.flagsField;
            }
            set
            {
                this.flagsField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineConsolePreferences consolePreferences
        {
            get
            {
                return this.consolePreferencesField;
            }
            set
            {
                this.consolePreferencesField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineDefaultPowerOpInfo defaultPowerOps
        {
            get
            {
                return this.defaultPowerOpsField;
            }
            set
            {
                this.defaultPowerOpsField = value;
            }
        }

        /// <remarks/>
        public VirtualHardware hardware
        {
            get
            {
                return this.hardwareField;
            }
            set
            {
                this.hardwareField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vcpuConfig")]
        public VirtualMachineVcpuConfig[] vcpuConfig
        {
            get
            {
                return this.vcpuConfigField;
            }
            set
            {
                this.vcpuConfigField = value;
            }
        }

        /// <remarks/>
        public ResourceAllocationInfo cpuAllocation
        {
            get
            {
                return this.cpuAllocationField;
            }
            set
            {
                this.cpuAllocationField = value;
            }
        }

        /// <remarks/>
        public ResourceAllocationInfo memoryAllocation
        {
            get
            {
                return this.memoryAllocationField;
            }
            set
            {
                this.memoryAllocationField = value;
            }
        }

        /// <remarks/>
        public LatencySensitivity latencySensitivity
        {
            get
            {
                return this.latencySensitivityField;
            }
            set
            {
                this.latencySensitivityField = value;
            }
        }

        /// <remarks/>
        public bool memoryHotAddEnabled
        {
            get
            {
                return this.memoryHotAddEnabledField;
            }
            set
            {
                this.memoryHotAddEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool memoryHotAddEnabledSpecified
        {
            get
            {
                return this.memoryHotAddEnabledFieldSpecified;
            }
            set
            {
                this.memoryHotAddEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool cpuHotAddEnabled
        {
            get
            {
                return this.cpuHotAddEnabledField;
            }
            set
            {
                this.cpuHotAddEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cpuHotAddEnabledSpecified
        {
            get
            {
                return this.cpuHotAddEnabledFieldSpecified;
            }
            set
            {
                this.cpuHotAddEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool cpuHotRemoveEnabled
        {
            get
            {
                return this.cpuHotRemoveEnabledField;
            }
            set
            {
                this.cpuHotRemoveEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cpuHotRemoveEnabledSpecified
        {
            get
            {
                return this.cpuHotRemoveEnabledFieldSpecified;
            }
            set
            {
                this.cpuHotRemoveEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public long hotPlugMemoryLimit
        {
            get
            {
                return this.hotPlugMemoryLimitField;
            }
            set
            {
                this.hotPlugMemoryLimitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hotPlugMemoryLimitSpecified
        {
            get
            {
                return this.hotPlugMemoryLimitFieldSpecified;
            }
            set
            {
                this.hotPlugMemoryLimitFieldSpecified = value;
            }
        }

        /// <remarks/>
        public long hotPlugMemoryIncrementSize
        {
            get
            {
                return this.hotPlugMemoryIncrementSizeField;
            }
            set
            {
                this.hotPlugMemoryIncrementSizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hotPlugMemoryIncrementSizeSpecified
        {
            get
            {
                return this.hotPlugMemoryIncrementSizeFieldSpecified;
            }
            set
            {
                this.hotPlugMemoryIncrementSizeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public VirtualMachineAffinityInfo cpuAffinity
        {
            get
            {
                return this.cpuAffinityField;
            }
            set
            {
                this.cpuAffinityField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineAffinityInfo memoryAffinity
        {
            get
            {
                return this.memoryAffinityField;
            }
            set
            {
                this.memoryAffinityField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineNetworkShaperInfo networkShaper
        {
            get
            {
                return this.networkShaperField;
            }
            set
            {
                this.networkShaperField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("extraConfig")]
        public OptionValue[] extraConfig
        {
            get
            {
                return this.extraConfigField;
            }
            set
            {
                this.extraConfigField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cpuFeatureMask")]
        public HostCpuIdInfo[] cpuFeatureMask
        {
            get
            {
                return this.cpuFeatureMaskField;
            }
            set
            {
                this.cpuFeatureMaskField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("datastoreUrl")]
        public VirtualMachineConfigInfoDatastoreUrlPair[] datastoreUrl
        {
            get
            {
                return this.datastoreUrlField;
            }
            set
            {
                this.datastoreUrlField = value;
            }
        }

        /// <remarks/>
        public string swapPlacement
        {
            get
            {
                return this.swapPlacementField;
            }
            set
            {
                this.swapPlacementField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineBootOptions bootOptions
        {
            get
            {
                return this.bootOptionsField;
            }
            set
            {
                this.bootOptionsField = value;
            }
        }

        /// <remarks/>
        public FaultToleranceConfigInfo ftInfo
        {
            get
            {
                return this.ftInfoField;
            }
            set
            {
                this.ftInfoField = value;
            }
        }

        /// <remarks/>
        public ReplicationConfigSpec repConfig
        {
            get
            {
                return this.repConfigField;
            }
            set
            {
                this.repConfigField = value;
            }
        }

        /// <remarks/>
        public VmConfigInfo vAppConfig
        {
            get
            {
                return this.vAppConfigField;
            }
            set
            {
                this.vAppConfigField = value;
            }
        }

        /// <remarks/>
        public bool vAssertsEnabled
        {
            get
            {
                return this.vAssertsEnabledField;
            }
            set
            {
                this.vAssertsEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vAssertsEnabledSpecified
        {
            get
            {
                return this.vAssertsEnabledFieldSpecified;
            }
            set
            {
                this.vAssertsEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool changeTrackingEnabled
        {
            get
            {
                return this.changeTrackingEnabledField;
            }
            set
            {
                this.changeTrackingEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool changeTrackingEnabledSpecified
        {
            get
            {
                return this.changeTrackingEnabledFieldSpecified;
            }
            set
            {
                this.changeTrackingEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string firmware
        {
            get
            {
                return this.firmwareField;
            }
            set
            {
                this.firmwareField = value;
            }
        }

        /// <remarks/>
        public int maxMksConnections
        {
            get
            {
                return this.maxMksConnectionsField;
            }
            set
            {
                this.maxMksConnectionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxMksConnectionsSpecified
        {
            get
            {
                return this.maxMksConnectionsFieldSpecified;
            }
            set
            {
                this.maxMksConnectionsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool guestAutoLockEnabled
        {
            get
            {
                return this.guestAutoLockEnabledField;
            }
            set
            {
                this.guestAutoLockEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool guestAutoLockEnabledSpecified
        {
            get
            {
                return this.guestAutoLockEnabledFieldSpecified;
            }
            set
            {
                this.guestAutoLockEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public ManagedByInfo managedBy
        {
            get
            {
                return this.managedByField;
            }
            set
            {
                this.managedByField = value;
            }
        }

        /// <remarks/>
        public bool memoryReservationLockedToMax
        {
            get
            {
                return this.memoryReservationLockedToMaxField;
            }
            set
            {
                this.memoryReservationLockedToMaxField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool memoryReservationLockedToMaxSpecified
        {
            get
            {
                return this.memoryReservationLockedToMaxFieldSpecified;
            }
            set
            {
                this.memoryReservationLockedToMaxFieldSpecified = value;
            }
        }

        /// <remarks/>
        public VirtualMachineConfigInfoOverheadInfo initialOverhead
        {
            get
            {
                return this.initialOverheadField;
            }
            set
            {
                this.initialOverheadField = value;
            }
        }

        /// <remarks/>
        public bool nestedHVEnabled
        {
            get
            {
                return this.nestedHVEnabledField;
            }
            set
            {
                this.nestedHVEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nestedHVEnabledSpecified
        {
            get
            {
                return this.nestedHVEnabledFieldSpecified;
            }
            set
            {
                this.nestedHVEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool vPMCEnabled
        {
            get
            {
                return this.vPMCEnabledField;
            }
            set
            {
                this.vPMCEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vPMCEnabledSpecified
        {
            get
            {
                return this.vPMCEnabledFieldSpecified;
            }
            set
            {
                this.vPMCEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public ScheduledHardwareUpgradeInfo scheduledHardwareUpgradeInfo
        {
            get
            {
                return this.scheduledHardwareUpgradeInfoField;
            }
            set
            {
                this.scheduledHardwareUpgradeInfoField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineForkConfigInfo forkConfigInfo
        {
            get
            {
                return this.forkConfigInfoField;
            }
            set
            {
                this.forkConfigInfoField = value;
            }
        }

        /// <remarks/>
        public long vFlashCacheReservation
        {
            get
            {
                return this.vFlashCacheReservationField;
            }
            set
            {
                this.vFlashCacheReservationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vFlashCacheReservationSpecified
        {
            get
            {
                return this.vFlashCacheReservationFieldSpecified;
            }
            set
            {
                this.vFlashCacheReservationFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] vmxConfigChecksum
        {
            get
            {
                return this.vmxConfigChecksumField;
            }
            set
            {
                this.vmxConfigChecksumField = value;
            }
        }

        /// <remarks/>
        public bool messageBusTunnelEnabled
        {
            get
            {
                return this.messageBusTunnelEnabledField;
            }
            set
            {
                this.messageBusTunnelEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool messageBusTunnelEnabledSpecified
        {
            get
            {
                return this.messageBusTunnelEnabledFieldSpecified;
            }
            set
            {
                this.messageBusTunnelEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string vmStorageObjectId
        {
            get
            {
                return this.vmStorageObjectIdField;
            }
            set
            {
                this.vmStorageObjectIdField = value;
            }
        }

        /// <remarks/>
        public string swapStorageObjectId
        {
            get
            {
                return this.swapStorageObjectIdField;
            }
            set
            {
                this.swapStorageObjectIdField = value;
            }
        }

        /// <remarks/>
        public CryptoKeyId keyId
        {
            get
            {
                return this.keyIdField;
            }
            set
            {
                this.keyIdField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineGuestIntegrityInfo guestIntegrityInfo
        {
            get
            {
                return this.guestIntegrityInfoField;
            }
            set
            {
                this.guestIntegrityInfoField = value;
            }
        }

        /// <remarks/>
        public string migrateEncryption
        {
            get
            {
                return this.migrateEncryptionField;
            }
            set
            {
                this.migrateEncryptionField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineSgxInfo sgxInfo
        {
            get
            {
                return this.sgxInfoField;
            }
            set
            {
                this.sgxInfoField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineContentLibraryItemInfo contentLibItemInfo
        {
            get
            {
                return this.contentLibItemInfoField;
            }
            set
            {
                this.contentLibItemInfoField = value;
            }
        }

        /// <remarks/>
        public string ftEncryptionMode
        {
            get
            {
                return this.ftEncryptionModeField;
            }
            set
            {
                this.ftEncryptionModeField = value;
            }
        }

        /// <remarks/>
        public VirtualMachineGuestMonitoringModeInfo guestMonitoringModeInfo
        {
            get
            {
                return this.guestMonitoringModeInfoField;
            }
            set
            {
                this.guestMonitoringModeInfoField = value;
            }
        }

        /// <remarks/>
        public bool sevEnabled
        {
            get
            {
                return this.sevEnabledField;
            }
            set
            {
                this.sevEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sevEnabledSpecified
        {
            get
            {
                return this.sevEnabledFieldSpecified;
            }
            set
            {
                this.sevEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool pmemFailoverEnabled
        {
            get
            {
                return this.pmemFailoverEnabledField;
            }
            set
            {
                this.pmemFailoverEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pmemFailoverEnabledSpecified
        {
            get
            {
                return this.pmemFailoverEnabledFieldSpecified;
            }
            set
            {
                this.pmemFailoverEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool vmOpNotificationToAppEnabled
        {
            get
            {
                return this.vmOpNotificationToAppEnabledField;
            }
            set
            {
                this.vmOpNotificationToAppEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vmOpNotificationToAppEnabledSpecified
        {
            get
            {
                return this.vmOpNotificationToAppEnabledFieldSpecified;
            }
            set
            {
                this.vmOpNotificationToAppEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public VirtualMachineVirtualPMem pmem
        {
            get
            {
                return this.pmemField;
            }
            set
            {
                this.pmemField = value;
            }
        }


        public List<ExtraConfigValue> ExtraConfigValues => this.extraConfig?.Select(o => new ExtraConfigValue(o))?.ToList();
    }
}
