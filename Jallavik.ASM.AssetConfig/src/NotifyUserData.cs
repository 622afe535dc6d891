/*
 * Carries the identity, names, e-mail address and viewing language of a user to be notified, as a
 * plain property bag with no validation. NotifyUserDataList is a typed List of these records that
 * can start empty, from an existing sequence, or with a given capacity.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

namespace Jallavik.ASM.AssetConfig
{
    public class NotifyUserData
    {
        private string _userName = "";			// aka, Username
        private long _userID = 0;
        private string _firstName = "";
        private string _lastName = "";
        private string _displayName = "";
        private string _emailAddress = "";
        private int _languageid = 0;	// language being viewed

        /// <summary>
        /// Every string starts as empty rather than null, so a fresh record can be concatenated or
        /// compared without null checks. The setters store whatever they are given, including null,
        /// unchanged.
        /// </summary>
        public NotifyUserData()
        {
            _userName = "";
            _userID = 0;
            _firstName = "";
            _lastName = "";
            _displayName = "";
            _emailAddress = "";
            _languageid = 0;
        }
        public string UserName
        {
            get
            {
                return this._userName;
            }
            set
            {
                this._userName = value;
            }
        }
        /// <summary>
        /// Numeric user key, kept apart from the login name held in UserName.
        /// </summary>
        public long ID
        {
            get
            {
                return this._userID;
            }
            set
            {
                this._userID = value;
            }
        }
        public string FirstName
        {
            get
            {
                return this._firstName;
            }
            set
            {
                this._firstName = value;
            }
        }
        public string LastName
        {
            get
            {
                return this._lastName;
            }
            set
            {
                this._lastName = value;
            }
        }
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
            }
        }
        public string EmailAddress
        {
            get
            {
                return this._emailAddress;
            }
            set
            {
                this._emailAddress = value;
            }
        }
        /// <summary>
        /// Starts at 0. If the value is passed to NotifyMessagesData.GetMessage, 0 selects the
        /// default-language message there, just as an exact default-language ID does.
        /// </summary>
        public int LanguageId
        {
            set
            {
                _languageid = value;
            }
            get
            {
                return this._languageid;
            }
        }
    }
    /// <summary>
    /// Strongly typed list of NotifyUserData's.
    /// </summary>
    public class NotifyUserDataList : List<NotifyUserData>
    {
        /// <summary>
        /// Creates an empty list. The other two constructors copy a sequence or reserve a capacity.
        /// </summary>
        public NotifyUserDataList()
            : base()
        {
        }
        /// <summary>
        /// Initialize the collection with the specified items.
        /// </summary>
        /// <param name="searchCollection"></param>
        public NotifyUserDataList(IEnumerable<NotifyUserData> searchCollection)
            : base(searchCollection)
        {
        }
        /// <summary>
        /// Initialize the collection with the specified capacity.
        /// </summary>
        /// <param name="capacity"></param>
        public NotifyUserDataList(int capacity)
            : base(capacity)
        {
        }
    }
}
