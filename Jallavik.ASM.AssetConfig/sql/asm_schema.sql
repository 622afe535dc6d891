-- Asset database of the asset server: assets, their revisions and the servers, with every stored
-- procedure that Jallavik.ASM.AssetConfig calls. The parameter names are those the code binds, and
-- each result set keeps the column order that its reader reads (AssetData 16 columns,
-- AssetRevision 8, ServerData the ID first). Load it into an empty database:
--   mariadb asm < Jallavik.ASM.AssetConfig/sql/asm_schema.sql

CREATE TABLE servers (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    site_address VARCHAR(255) NOT NULL,
    active BOOLEAN NOT NULL,
    callback_url VARCHAR(1024),
    date_modified DATETIME NOT NULL,
    custom_id INT NOT NULL
) ENGINE = InnoDB;

CREATE TABLE assets (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    handle VARCHAR(255) NOT NULL,
    name VARCHAR(255) NOT NULL,
    mime_type VARCHAR(255) NOT NULL,
    storage VARCHAR(1024) NOT NULL,
    length INT NOT NULL,
    version VARCHAR(255) NOT NULL,
    status VARCHAR(32) NOT NULL,
    date_modified DATETIME NOT NULL,
    label VARCHAR(255) NULL,
    language VARCHAR(32) NOT NULL,
    asset_type VARCHAR(255) NOT NULL,
    publish_name VARCHAR(255) NOT NULL,
    server_id VARCHAR(64) NOT NULL,
    publish_as_pdf BOOLEAN NULL,
    pub_folder_path VARCHAR(1024) NULL,
    pub_path VARCHAR(1024) NULL,
    storage_loc VARCHAR(1024) NULL
) ENGINE = InnoDB;

-- seq orders the revisions of an asset, the newest last.
CREATE TABLE revisions (
    seq INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    asset_id VARCHAR(64) NOT NULL,
    handle VARCHAR(255) NOT NULL,
    size INT NOT NULL,
    version VARCHAR(255) NOT NULL,
    status VARCHAR(32) NOT NULL,
    date_modified DATETIME NOT NULL,
    label VARCHAR(255) NULL,
    file_name VARCHAR(255) NULL,
    INDEX (asset_id)
) ENGINE = InnoDB;

-- The 16 columns that AssetData reads, and the 8 that AssetRevision reads.
CREATE VIEW asset_rows AS
    SELECT id, handle, name, mime_type, storage, length, version, status, date_modified, label,
           language, asset_type, publish_name, server_id, publish_as_pdf, pub_folder_path
    FROM assets;

CREATE VIEW revision_rows AS
    SELECT handle, size, version, status, date_modified, label, asset_id, file_name, seq
    FROM revisions;

DELIMITER //

-- Servers

CREATE PROCEDURE astserv_insert(IN inId VARCHAR(64), IN inSiteAddress VARCHAR(255), IN inActive BOOLEAN,
    IN inCallbackUrl VARCHAR(1024), IN inDateModified DATETIME, IN inCustomId INT)
BEGIN
    INSERT INTO servers (id, site_address, active, callback_url, date_modified, custom_id)
    VALUES (inId, inSiteAddress, inActive, inCallbackUrl, inDateModified, inCustomId);
END //

CREATE PROCEDURE get_server_rec(IN inMachineName VARCHAR(255))
BEGIN
    SELECT id, site_address, active, callback_url, date_modified FROM servers
    WHERE site_address = inMachineName ORDER BY date_modified;
END //

CREATE PROCEDURE get_server_reclist()
BEGIN
    SELECT id FROM servers ORDER BY date_modified, id;
END //

CREATE PROCEDURE does_server_exists(IN inServerId VARCHAR(64), OUT serverExists INT)
BEGIN
    SELECT COUNT(*) INTO serverExists FROM servers WHERE id = inServerId;
END //

-- Assets

-- Writes the asset and its first revision: the revision's handle is the asset's name, its size 0,
-- and its status the asset's when that is checkedIn, published or saved, none otherwise.
CREATE PROCEDURE astdata_insert(IN inId VARCHAR(64), IN inHandle VARCHAR(255), IN inName VARCHAR(255),
    IN inMimeType VARCHAR(255), IN inStorage VARCHAR(1024), IN inLength INT, IN inVersion VARCHAR(255),
    IN inStatus VARCHAR(32), IN inDateModified DATETIME, IN inLabel VARCHAR(255), IN inAstLanguage VARCHAR(32),
    IN inAssetType VARCHAR(255), IN inPublishName VARCHAR(255), IN inServerId VARCHAR(64),
    IN inPublishAsPDF BOOLEAN, IN inPubPath VARCHAR(1024), IN inStorageLoc VARCHAR(1024),
    IN inPubFolderPath VARCHAR(1024))
BEGIN
    INSERT INTO assets (id, handle, name, mime_type, storage, length, version, status, date_modified, label,
        language, asset_type, publish_name, server_id, publish_as_pdf, pub_folder_path, pub_path, storage_loc)
    VALUES (inId, inHandle, inName, inMimeType, inStorage, inLength, inVersion, inStatus, inDateModified, inLabel,
        inAstLanguage, inAssetType, inPublishName, inServerId, inPublishAsPDF, inPubFolderPath, inPubPath, inStorageLoc);
    INSERT INTO revisions (asset_id, handle, size, version, status, date_modified)
    VALUES (inId, inName, 0, inVersion,
        IF(inStatus IN ('checkedIn', 'published', 'saved'), inStatus, 'none'), UTC_TIMESTAMP());
END //

-- Updates the asset and adds the revision of its new version, mapped as in astdata_insert.
CREATE PROCEDURE astdata_update(IN inId VARCHAR(64), IN inHandle VARCHAR(255), IN inName VARCHAR(255),
    IN inLength INT, IN inVersion VARCHAR(255), IN inStatus VARCHAR(32), IN inDateModified DATETIME,
    IN inLabel VARCHAR(255), IN inPublishName VARCHAR(255), IN inServerId VARCHAR(64),
    IN inPublishAsPDF BOOLEAN, IN inPubPath VARCHAR(1024), IN inStorageLoc VARCHAR(1024),
    IN inPubFolderPath VARCHAR(1024))
BEGIN
    UPDATE assets SET handle = inHandle, name = inName, length = inLength, version = inVersion,
        status = inStatus, date_modified = inDateModified, label = inLabel, publish_name = inPublishName,
        publish_as_pdf = inPublishAsPDF, pub_path = inPubPath, storage_loc = inStorageLoc,
        pub_folder_path = inPubFolderPath
    WHERE id = inId AND server_id = inServerId;
    IF ROW_COUNT() > 0 THEN
        INSERT INTO revisions (asset_id, handle, size, version, status, date_modified)
        VALUES (inId, inName, 0, inVersion,
            IF(inStatus IN ('checkedIn', 'published', 'saved'), inStatus, 'none'), UTC_TIMESTAMP());
    END IF;
END //

CREATE PROCEDURE astdata_delete(IN inId VARCHAR(64), IN inServerId VARCHAR(64))
BEGIN
    DELETE revisions FROM revisions JOIN assets ON assets.id = revisions.asset_id
    WHERE assets.id = inId AND assets.server_id = inServerId;
    DELETE FROM assets WHERE id = inId AND server_id = inServerId;
END //

CREATE PROCEDURE astdata_update_status(IN inId VARCHAR(64), IN inStatus VARCHAR(32), IN inDateModified DATETIME,
    IN inServerId VARCHAR(64), IN inPublishAsPDF BOOLEAN, IN inName VARCHAR(255), IN inPubPath VARCHAR(1024),
    IN inStorageLoc VARCHAR(1024), IN inPubFolderPath VARCHAR(1024))
BEGIN
    UPDATE assets SET status = inStatus, date_modified = inDateModified, publish_as_pdf = inPublishAsPDF,
        pub_path = inPubPath, storage_loc = inStorageLoc, pub_folder_path = inPubFolderPath
    WHERE id = inId AND server_id = inServerId;
END //

-- Sets the status of the asset and of its newest revision whose handle is the asset's name.
CREATE PROCEDURE astdatarev_update_status(IN inId VARCHAR(64), IN inStatus VARCHAR(32), IN inDateModified DATETIME,
    IN inName VARCHAR(255), IN inServerId VARCHAR(64), IN inPublishAsPDF BOOLEAN, IN inPubPath VARCHAR(1024),
    IN inStorageLoc VARCHAR(1024), IN inPubFolderPath VARCHAR(1024))
BEGIN
    UPDATE assets SET status = inStatus, date_modified = inDateModified, publish_as_pdf = inPublishAsPDF,
        pub_path = inPubPath, storage_loc = inStorageLoc, pub_folder_path = inPubFolderPath
    WHERE id = inId AND server_id = inServerId;
    UPDATE revisions SET status = inStatus, date_modified = inDateModified
    WHERE asset_id = inId AND handle = inName ORDER BY seq DESC LIMIT 1;
END //

-- Sets the asset's status to that of its newest revision.
CREATE PROCEDURE astdata_update_status_fromrev(IN inId VARCHAR(64), IN inDateModified DATETIME,
    IN inName VARCHAR(255), IN inServerId VARCHAR(64))
BEGIN
    UPDATE assets SET date_modified = inDateModified,
        status = (SELECT status FROM revisions WHERE asset_id = inId ORDER BY seq DESC LIMIT 1)
    WHERE id = inId AND server_id = inServerId
        AND EXISTS (SELECT 1 FROM revisions WHERE asset_id = inId);
END //

CREATE PROCEDURE astdata_update_label(IN inId VARCHAR(64), IN inLabel VARCHAR(255), IN inDateModified DATETIME,
    IN inServerId VARCHAR(64))
BEGIN
    UPDATE assets SET label = inLabel, date_modified = inDateModified WHERE id = inId AND server_id = inServerId;
END //

CREATE PROCEDURE astdata_update_publishname(IN inId VARCHAR(64), IN inPublishName VARCHAR(255),
    IN inDateModified DATETIME, IN inServerId VARCHAR(64))
BEGIN
    UPDATE assets SET publish_name = inPublishName, date_modified = inDateModified
    WHERE id = inId AND server_id = inServerId;
END //

CREATE PROCEDURE get_asset_rec(IN inId VARCHAR(64))
BEGIN
    SELECT * FROM asset_rows WHERE id = inId;
END //

CREATE PROCEDURE get_asset_storage_rec(IN inStorage VARCHAR(1026))
BEGIN
    SELECT * FROM asset_rows WHERE storage LIKE inStorage ORDER BY date_modified DESC;
END //

CREATE PROCEDURE get_assetserver_reclist(IN inServerId VARCHAR(64))
BEGIN
    SELECT * FROM asset_rows WHERE server_id = inServerId ORDER BY date_modified, id;
END //

-- The list procedures take up to 80 IDs joined by commas (DatabaseManager.MakeParamForDb) and
-- return the assets in the order of the list.
CREATE PROCEDURE get_asset_reclist(IN inAssetIds TEXT)
BEGIN
    SELECT * FROM asset_rows WHERE FIND_IN_SET(id, inAssetIds) > 0 ORDER BY FIND_IN_SET(id, inAssetIds);
END //

CREATE PROCEDURE get_asset_label_reclist(IN inAssetIds TEXT, IN inLabel VARCHAR(255))
BEGIN
    SELECT * FROM asset_rows WHERE FIND_IN_SET(id, inAssetIds) > 0 AND label = inLabel
    ORDER BY FIND_IN_SET(id, inAssetIds);
END //

CREATE PROCEDURE get_asset_status_reclist(IN inAssetIds TEXT, IN inStatus VARCHAR(32))
BEGIN
    SELECT * FROM asset_rows WHERE FIND_IN_SET(id, inAssetIds) > 0 AND status = inStatus
    ORDER BY FIND_IN_SET(id, inAssetIds);
END //

-- inVersions holds, at the same position as each ID, the version asked for; each asset comes back
-- as of its newest revision of that version.
CREATE PROCEDURE get_asset_version_reclist(IN inAssetIds TEXT, IN inVersions TEXT)
BEGIN
    SELECT a.id, a.handle, r.handle, a.mime_type, a.storage, a.length, r.version, r.status, r.date_modified,
           r.label, a.language, a.asset_type, a.publish_name, a.server_id, a.publish_as_pdf, a.pub_folder_path
    FROM assets a JOIN revisions r ON r.asset_id = a.id
    WHERE FIND_IN_SET(a.id, inAssetIds) > 0
        AND r.version = SUBSTRING_INDEX(SUBSTRING_INDEX(inVersions, ',', FIND_IN_SET(a.id, inAssetIds)), ',', -1)
        AND r.seq = (SELECT MAX(n.seq) FROM revisions n WHERE n.asset_id = a.id AND n.version = r.version)
    ORDER BY FIND_IN_SET(a.id, inAssetIds);
END //

CREATE PROCEDURE does_asset_exists(IN inAssetId VARCHAR(64), OUT assetExists INT)
BEGIN
    SELECT COUNT(*) INTO assetExists FROM assets WHERE id = inAssetId;
END //

CREATE PROCEDURE does_asset_exists_name(IN inName VARCHAR(255), OUT assetExists INT)
BEGIN
    SELECT COUNT(*) INTO assetExists FROM assets WHERE name = inName;
END //

CREATE PROCEDURE does_asset_exists_nast(IN inName VARCHAR(255), IN inStatus VARCHAR(32), OUT assetExists INT)
BEGIN
    SELECT COUNT(*) INTO assetExists FROM assets WHERE name = inName AND status = inStatus;
END //

-- Revisions: single records come newest first, lists oldest first.

CREATE PROCEDURE get_assetrev_rec(IN inHandle VARCHAR(255))
BEGIN
    SELECT * FROM revision_rows WHERE handle = inHandle ORDER BY seq DESC;
END //

CREATE PROCEDURE get_assetrev_status_rec(IN inAssetId VARCHAR(64), IN inStatus VARCHAR(32))
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND status = inStatus ORDER BY seq DESC;
END //

CREATE PROCEDURE get_assetrev_label_rec(IN inAssetId VARCHAR(64), IN inLabel VARCHAR(255))
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND label = inLabel ORDER BY seq DESC;
END //

CREATE PROCEDURE astrev_delete(IN inHandle VARCHAR(255), IN inAssetId VARCHAR(64))
BEGIN
    DELETE FROM revisions WHERE handle = inHandle AND asset_id = inAssetId;
END //

CREATE PROCEDURE astrev_update_label(IN inHandle VARCHAR(255), IN inLabel VARCHAR(255), IN inDateModified DATETIME,
    IN inAssetId VARCHAR(64))
BEGIN
    UPDATE revisions SET label = inLabel, date_modified = inDateModified
    WHERE handle = inHandle AND asset_id = inAssetId;
END //

CREATE PROCEDURE get_assetrev_reclist(IN inAssetId VARCHAR(64))
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId ORDER BY seq;
END //

CREATE PROCEDURE get_assetrev_date_reclist(IN inAssetId VARCHAR(64), IN inDateModified DATETIME)
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND DATE(date_modified) = DATE(inDateModified) ORDER BY seq;
END //

CREATE PROCEDURE get_assetrev_label_reclist(IN inAssetId VARCHAR(64), IN inLabel VARCHAR(255))
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND label = inLabel ORDER BY seq;
END //

CREATE PROCEDURE get_assetrev_lbley_reclist(IN inAssetId VARCHAR(64))
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND label IS NOT NULL ORDER BY seq;
END //

CREATE PROCEDURE get_assetrev_length_reclist(IN inAssetId VARCHAR(64), IN inLength INT)
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND size = inLength ORDER BY seq;
END //

CREATE PROCEDURE get_assetrev_status_reclist(IN inAssetId VARCHAR(64), IN inStatus VARCHAR(32))
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND status = inStatus ORDER BY seq;
END //

CREATE PROCEDURE get_assetrev_handle_reclist(IN inAssetId VARCHAR(64), IN inHandle VARCHAR(255))
BEGIN
    SELECT * FROM revision_rows WHERE asset_id = inAssetId AND handle = inHandle ORDER BY seq;
END //

DELIMITER ;
