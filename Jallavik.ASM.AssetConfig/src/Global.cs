/*
 * Declares the enumerations shared across the asset configuration code: actions to perform, asset
 * and revision states, configuration keys, history and purge options, and search settings such as
 * query type, metadata field, comparison, instance and ordering. The types hold no logic of their
 * own. Four of them carry an XML type namespace, so XmlSerializer writes them under that
 * namespace. Because default(T) of an enum is its zero member, a field left unset reads as the
 * zero member of its type.
 */
namespace Jallavik.ASM.AssetConfig {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The Flags attribute lets members be combined with bitwise OR. The eighteen members from
    /// deleteContent through deleteUsers each hold a single bit, so publish | loadBalance gives 24.
    /// </summary>
    [Flags]
    public enum ActionToPerform {
        /// <summary>
        /// noAction has no bits set, so HasFlag(noAction) is true for every value. Test for it with
        /// equality instead.
        /// </summary>
        noAction = 0,
        deleteContent = 1,
        archiveContent = 2,
        publishAsPDF = 4,
        publish = 8,
        loadBalance = 16,
        loadBalancePDF = 32,
        deleteLoadalContent = 64,
        privateContent = 128,
        privateFolder = 256,
        publishPrivateLoadBal = 512,
        updateTaxanomy = 1024,
        privateToPublicContent = 2048,
        privateToPublicFolder = 4096,
        contentSearchable = 8192,
        forum = 16384,
        bestBets = 32768,
        addUpdateUsers = 65536,
        deleteUsers = 131072,
        deleteBestBets = 262154,
        addUpdateUserGroups = 524308,
        deleteUserGroups = 1048616,
        notifyWatch = 2097232,
        indexProduct = 2097233,
        moveDocument = 2097234,
        deleteFolder = 2097235,
        moveFolder = 2097236,
        copyFolder = 2097237,
        publishAsPDF_8_5 = 4000,
        publish_8_5 = 8000,
    }

    /// <summary>
    /// XmlSerializer writes these members by name, so renaming one changes the XML and stops
    /// earlier documents from reading back.
    /// </summary>
    [XmlType(Namespace = "urn:jallavik.assetconfig")]
    public enum AssetRevisionStatus {
        none = 0,
        saved = 1,
        checkedIn = 2,
        published = 3,
        staged = 4,
        pending = 5,
        /// <summary>
        /// deleted is 6 here but 7 in AssetStatus.
        /// </summary>
        deleted = 6,
        publishingPdf = 7,
        publishingHtml = 8,
    }

    [XmlType(Namespace = "urn:jallavik.assetconfig")]
    public enum AssetStatus {
        none = 0,
        saved = 1,
        checkedIn = 2,
        published = 3,
        staged = 4,
        pending = 5,
        /// <summary>
        /// AssetStatus inserts checkedOut at 6, so from here on its values run one above the same
        /// names in AssetRevisionStatus. A plain integer cast therefore maps revision deleted (6)
        /// to asset checkedOut; convert between the two by name.
        /// </summary>
        checkedOut = 6,
        deleted = 7,
        publishingPdf = 8,
        publishingHtml = 9,
    }

    /// <summary>
    /// Every value is assigned explicitly, so reordering or inserting members leaves the existing
    /// numbers unchanged.
    /// </summary>
    public enum ConfigType {
        storageLocation = 0,
        webShareDir = 1,
        catalogName = 2,
        catalogLoc = 3,
        domainName = 4,
        fileTypes = 5,
        userName = 6,
        versionInstalled = 7,
        password = 8,
        serverName = 9,
        loadBalanced = 10,
        pdfGenerator = 11,
    }

    [XmlType(Namespace = "urn:jallavik.assetconfig")]
    public enum HistoryType {
        internalVer = 0,
        labeledVer = 1,
    }

    public enum InstanceType {
        current = 0,
        version = 1,
        label = 2,
        publish = 3,
    }

    public enum PurgeHistoryType {
        purgeDefault = 0,
        purgeSize = 1,
        purgeLabel = 2,
        purgeState = 3,
        purgeDateModified = 4,
        purgeVersion = 5,
    }

    public enum UIType {
        html = 0,
        snippet = 1,
        url = 2,
    }

    public enum enAssetListType {
        assetIds = 0,
        assetIdsLabel = 1,
        assetIdsStatus = 2,
        assetIdsVersions = 3,
    }

    public enum enAssetRevisionListType {
        assetId = 0,
        assetIdLabelNotNull = 1,
        assetIdLabel = 2,
        assetIdVersion = 3,
        assetIdSize = 4,
        assetIdDateModified = 5,
        assetIdStatus = 6,
    }

    /// <summary>
    /// lessThan is 0, so an unset comparison means lessThan.
    /// </summary>
    public enum enComparision {
        lessThan = 0,
        lessThanEquals = 1,
        greaterThan = 2,
        greaterThanEquals = 3,
        Equals = 4,
        lessThanGreaterThan = 5,
        lessThanOrGreaterThanEquals = 6,
        notEquals = 7,
    }

    public enum enFindType {
        id = 0,
        name = 1,
    }

    public enum enLicenseStatus {
        enLicenseNotLegal = 0,
        enLicenseInValid = 1,
        enLicenseExpired = 2,
        enLicenseModifierExists = 3,
        enLicenseValid = 4,
    }

    public enum enMetaDataType {
        enCapabilities = 0,
        enSearchProperties = 1,
    }

    /// <summary>
    /// xml is 0, so an unset persist mode selects XML.
    /// </summary>
    public enum enPersistMode {
        xml = 0,
        database = 1,
    }

    public enum enQueryType {
        all = 0,
        any = 1,
        relational = 2,
        freeText = 3,
        without = 4,
        exactphrase = 5,
    }

    /// <summary>
    /// latest is 0, so a search instance left unset covers the latest instance.
    /// </summary>
    public enum enSearchInstance {
        latest = 0,
        publishedOnly = 1,
        checkedInOnly = 2,
        savedOnly = 3,
        allVersions = 4,
    }

    /// <summary>
    /// searchNone is 0, so an unset metadata field names no property.
    /// </summary>
    public enum enSearchMeta {
        searchNone = 0,
        docTitle = 1,
        docKeyWords = 2,
        docComments = 3,
        docRevNumber = 4,
        docSubject = 5,
        size = 6,
        write = 7,
        docPartTitles = 8,
        docAppName = 9,
        docAuthor = 10,
        docCompany = 11,
        docLastAuthor = 12,
        docManager = 13,
        docNoteCount = 14,
        docHiddenCount = 15,
        docPageCount = 16,
        docParaCount = 17,
        docSlideCount = 18,
        docTemplate = 19,
        docWordCount = 20,
        access = 21,
        create = 22,
    }

    /// <summary>
    /// descending is 0, so an unset search order is descending.
    /// </summary>
    public enum enSearchOrder {
        descending = 0,
        ascending = 1,
    }

    public enum enSortOrder {
        modified = 0,
        rank = 1,
    }

    public enum enViewType {
        document = 0,
        unknown = 1,
    }
}
