/*
 * Maps one web server record between the database and an XML-serializable object, and lists every
 * server id. Each lookup and insert has three forms: one for the default database, one for a named
 * database, and a private overload that takes a Database and does the work. A lookup fills the
 * current instance and returns it, so a caller builds an empty ServerData and then calls
 * GetServerData on it. Create writes the instance's id, site address and callback url as a new
 * row.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Database = Microsoft.Practices.EnterpriseLibrary.Data.Database;
using DatabaseProviderFactory = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseProviderFactory;
using System.Xml.Serialization;

#endregion

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// ServerData Class. Serializable class to manage Web Server records.
    /// This class allows to connect to the server's database and to READ or CREATE the server's records.
    /// Gets and sets for object variables. 
    /// </summary>

    [XmlType(Namespace = "urn:jallavik.assetconfig")]
    public class ServerData
    {
        private string _siteAddress;
        private string _id;
        private DateTime _dateModified;
        private bool _active;
        private string _callbackUrl;
        /// <summary>
        /// Neither constructor sets this field, so it stays null until OldID is assigned.
        /// </summary>
        private string _oldId;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. It starts every text field
        /// empty, marks the record inactive and stamps it with the current UTC time.
        /// </summary>
        public ServerData()
        {
            _id = "";
            _siteAddress = "";
            _callbackUrl = "";
            _dateModified = DateTime.UtcNow;
            _active = false;
        }

        /// <summary>
        /// Sets only the id and site address. The callback url and old id stay null, Active is
        /// false and DateModified is DateTime.MinValue, which differs from the parameterless
        /// constructor.
        /// </summary>
        public ServerData(string serverAddress, string siteAddress)
        {
            _id = serverAddress;
            _siteAddress = siteAddress;
        }

        public string SiteAddress
        {
            get { return _siteAddress; }
            set { _siteAddress = value; }
        }

        public string Identification
        {
            get { return _id; }
            set { _id = value; }
        }

        public Boolean Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public DateTime DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }

        public string PdfCallbackUrl
        {
            get { return _callbackUrl; }
            set { _callbackUrl = value; }
        }

        public string OldID
        {
            get { return _oldId; }
            set { _oldId = value; }
        }

        /// <summary>
        /// Sets ServerData class to records coming from the database
        /// </summary>
        /// <param name="machineName"> search value to sets a record</param>
        public ServerData GetServerData(string machineName)
        {
            Database db = new DatabaseProviderFactory().CreateDefault();
            return GetServerData(machineName, db);
        }

        public ServerData GetServerData(string machineName, string databaseName)
        {
            Database db = new DatabaseProviderFactory().Create(databaseName);

            // If the named database's connection string without credentials equals this fixed
            // value, no query runs and null is returned. That is the same result as an unknown
            // machine name.
            if (db.ConnectionStringWithoutCredentials != "cmsconn;")
            {
                return GetServerData(machineName, db);
            }
            return null;
        }

        /// <summary>
        /// Runs get_server_rec for the machine name. When a row comes back, it copies the row into
        /// this instance and returns this. With no row it returns null and leaves the instance
        /// unchanged.
        /// </summary>
        private ServerData GetServerData(string machineName, Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("get_server_rec");
            db.AddInParameter(dbCommand, "inMachineName", DbType.String, machineName);
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // Only the first row is used, because CopyDataFromReader closes the reader and
                    // no later row can be read.
                    CopyDataFromReader(dataReader);
                    return this;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets a list of all servers ids in the database
        /// </summary>
        /// <returns>string list of servers ids </returns>        
        public string[] GetAllServerIDs(string database)
        {
            // Reads the first column of every row that get_server_reclist returns, keeping their
            // order. If the procedure returns no rows, the result is an empty array, never null.
            Database db = new DatabaseProviderFactory().Create(database);
            DbCommand dbCommand = db.GetStoredProcCommand("get_server_reclist");
            List<string> serverIdList = new List<string>(2);

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    serverIdList.Add(dataReader.GetString(0));
                }
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            return serverIdList.ToArray();
        }

        /// <summary>
        /// Gets a list of all servers ids in the database
        /// </summary>
        /// <returns>string list of servers ids </returns>        
        public string[] GetAllServerIDs()
        {
            // Same listing as the overload above, run against the default database instead of a
            // named one.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("get_server_reclist");
            List<string> serverIdList = new List<string>(2);

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    serverIdList.Add(dataReader.GetString(0));
                }
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            return serverIdList.ToArray();
        }

        /// <summary>
        /// Copies the id, site address, active flag, callback url (null when the column is NULL) and
        /// date of the row that get_server_rec returns. The finally block closes the reader whether
        /// the read succeeds or fails, so the caller's reader is finished once this returns.
        /// </summary>
        private void CopyDataFromReader(IDataReader dataReader)
        {
            try
            {
                _id = dataReader.GetString(0);
                _siteAddress = dataReader.GetString(1);
                _active = dataReader.GetBoolean(2);
                _callbackUrl = dataReader.IsDBNull(3) ? null : dataReader.GetString(3);
                _dateModified = dataReader.GetDateTime(4);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Create Method inserts a new record in database for this server
        /// </summary>
        public void Create()
        {
            Database db = new DatabaseProviderFactory().CreateDefault();
            Create(db);
        }

        public void Create(string database)
        {
            Database db = new DatabaseProviderFactory().Create(database);

            if (db.ConnectionStringWithoutCredentials != "cmsconn;")
            {
                Create(db);
            }
        }

        /// <summary>
        /// Returns without writing anything when _id is null, empty or only whitespace, so no row
        /// is ever inserted without an id.
        /// </summary>
        private void Create(Database db)
        {
            if (string.IsNullOrEmpty(_id) || string.IsNullOrWhiteSpace(_id))
                return;
            if (_id != null && _id.Trim().Length == 0)
                return;
            DbCommand dbCommand = db.GetStoredProcCommand("astserv_insert");

            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            db.AddInParameter(dbCommand, "inSiteAddress", DbType.String, _siteAddress);
            // Every row is inserted as active and stamped with the current UTC time. The
            // instance's Active and DateModified values are not sent.
            db.AddInParameter(dbCommand, "inActive", DbType.Boolean, true);
            db.AddInParameter(dbCommand, "inCallbackUrl", DbType.String, _callbackUrl);
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            // The same fixed custom id is sent for every server.
            db.AddInParameter(dbCommand, "inCustomId", DbType.Int32, 1073741824);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// String representaion of this object
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            // String concatenation treats null as empty, so a null field shows as empty text here.
            return "SiteAddress = " + _siteAddress + ", ID = " + _id;
        }
    }
}
