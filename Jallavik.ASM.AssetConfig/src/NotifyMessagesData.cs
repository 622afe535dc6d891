/*
 * Picks the right language variant of a notification message, falling back to a default language.
 * NotifyMessagesData holds an array of NotifyMessageData records, a default language ID and a
 * cached index of the default record. Setting DefaultLanguageId scans the array for that index.
 * GetMessage either uses the cached index or scans the array, filling the cache as it goes. Setting
 * Messages clears the cached index, and only the DefaultLanguageId setter scans eagerly.
 * NotifyMessageDataList is a typed list of the records.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;
namespace Jallavik.ASM.AssetConfig
{
	public class NotifyMessagesData
	{
        /// <summary>
        /// Starts as an empty array rather than null, so on a fresh object the position scan and
        /// GetMessage loop zero times instead of dereferencing null.
        /// </summary>
        private NotifyMessageData[] _messages = (NotifyMessageData[]) System.Array.CreateInstance(typeof(NotifyMessageData), 0);
        /// <summary>
        /// Cached index of the default-language record in _messages, where -1 means not found. It
        /// is only written while it is still -1, and setting DefaultLanguageId or Messages resets it.
        /// </summary>
        private int _deflangposition = -1;
        private int _deflangid = 0;

		public NotifyMessagesData()
        {
        }
        public NotifyMessageData[] Messages
        {
            get
            {
                return this._messages;
            }
            set
            {
                this._messages = value;
                this._deflangposition = -1;
            }
        }
        public int DefaultLanguageId
        {
            get
            {
                return this._deflangid;
            }
            set
            {
                this._deflangid = value;
                // This is the only place the cache is computed eagerly. Assigning Messages after
                // this clears the position, and GetMessage finds it again.
                this._deflangposition = -1;
                FindDefaultLanguagePosition();
            }
        }
        public NotifyMessageData GetMessage(int languageId)
        {
            try
            {
                // Language 0 is treated like the default language, so both take this fast path
                // once the default position is known.
                if ((languageId == this._deflangid) || (languageId == 0))
                {
                    if (_deflangposition > -1)
                    {
                        return this._messages[_deflangposition];
                    }
                }
                // The loop also fills the default position if it is still unknown, but only for
                // elements it passes before it returns. For example, languages [1036, 1033, 0]
                // with default 0 and a request for 1033 return index 1 and leave the position at
                // -1.
                for (int i = 0; i < this._messages.Length; i++)
                {
                    if (_deflangposition == -1 && _deflangid == this._messages[i].LanguageID)
                    {
                        _deflangposition = i;
                    }
                    if (this._messages[i].LanguageID == languageId)
                    {
                        return this._messages[i];
                    }
                }

                // Requested language isn't available, return the default language.
                return _messages[_deflangposition];
            }
            catch
            {
                // Reached when no default position was ever found (index -1 throws), the array is
                // empty, or the array or an element is null. The caller then gets a blank record
                // with constructor defaults instead of an exception.
                return new NotifyMessageData();
            }
        }
        private void FindDefaultLanguagePosition()
        {
            // Expect that the messages are in language id order starting with '0' for
            // generic language
            for (int i = 0; i < this._messages.Length; i++)
            {
                // Only a default record at the start of the array is found here, because the loop
                // breaks at the first element whose language differs. Default 1033 with languages
                // [1033, 1036] sets position 0. Default 1033 with [0, 1033] breaks at index 0 and
                // leaves -1, so GetMessage must find it later.
                if (_deflangposition == -1)
                {
                    if (_deflangid != this._messages[i].LanguageID)
                    {
                        break; // Exit for
                    }
                    else
                    {
                        _deflangposition = i;
                    }
                }
            }
        }
    }
    /// <summary>
    /// One notification text in a single language. The parameterless constructor gives empty
    /// strings, ID 0, language 0 and type 9, which is also what GetMessage returns when its lookup
    /// fails.
    /// </summary>
    public class NotifyMessageData
    {
        private long _messageID = 0;
        private string _title = "";
        private string _text = "";
        private string _subject = "";
        private int _languageid = 0;
        private int _msgtype = 9;

        public NotifyMessageData()
        {
            _messageID = 0;
            _title = "";
            _text = "";
            _subject = "";
            _languageid = 0;
            _msgtype = 9;
        }
        public long ID
        {
            get
            {
                return this._messageID;
            }
            set
            {
                this._messageID = value;
            }
        }
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }
        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                this._text = value;
            }
        }
        public string Subject
        {
            get
            {
                return this._subject;
            }
            set
            {
                this._subject = value;
            }
        }
        public int LanguageID
        {
            get
            {
                return this._languageid;
            }
            set { this._languageid = value; }
        }

        public int MessageType
        {
            get
            {
                return this._msgtype;
            }
            set
            {
                this._msgtype = value;
            }
        }

    }

    /// <summary>
    /// Strongly typed list of NotifyMessageData's.
    /// </summary>
    public class NotifyMessageDataList : List<NotifyMessageData>
    {
        public NotifyMessageDataList()
            : base()
        {
        }
        /// <summary>
        /// Initialize the collection with the specified items.
        /// </summary>
        /// <param name="searchCollection"></param>
        public NotifyMessageDataList(IEnumerable<NotifyMessageData> searchCollection)
            : base(searchCollection)
        {
        }
        /// <summary>
        /// Initialize the collection with the specified capacity.
        /// </summary>
        /// <param name="capacity"></param>
        public NotifyMessageDataList(int capacity)
            : base(capacity)
        {
        }
    }

}
