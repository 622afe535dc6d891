/*
 * Holds one forum post's notification details as plain get/set properties over private fields,
 * with no validation, so every value (null strings included) is stored as given; instances are
 * simply filled in and then read, with no required call order.
 */
using System;



namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// Class that holds the data of a Discussion Forum post for notification
    /// </summary>
    public class NotifyForumData
    {
        /// <summary>
        /// Numeric identifiers start at 0 and text fields at an empty string, so an object that is
        /// never filled in still reads back non-null values, except for the IP address.
        /// </summary>
        private long _messageID = 0;
        private long _topicID = 0;
        private bool _newTopic = false;
        private string _commentDisplayName = "";
        private long _userId = 0;
        private string _messageText = "";
        private string _topicTitle = "";
        /// <summary>
        /// The initialiser runs once per instance, so an unset MessageDate holds the UTC moment the
        /// object was created, not the time the post was written.
        /// </summary>
        private DateTime _messageDate = DateTime.UtcNow;
        private string _url = "";
        /// <summary>
        /// Has no initialiser, so MessageIPAddress returns null until it is assigned, unlike the
        /// other string properties.
        /// </summary>
        private string _messageIPAddress;
        private string _fileName = "";
        private string _boardName = "";
        private string _forumName = "";

        #region Properties

        /// <summary>
        /// Get or set for ID
        /// </summary>
        public long ID
        {
            // ID reads and writes the message identifier field, so ID and the message's identity
            // are one and the same value.
            get { return _messageID; }
            set { _messageID = value; }
        }

        /// <summary>
        /// Get or set for TopicID.
        /// </summary>
        public long TopicID
        {
            get { return _topicID; }
            set { _topicID = value; }
        }

        /// <summary>
        /// Get or set for NewTopic.
        /// </summary>
        public bool NewTopic
        {
            get { return _newTopic; }
            set { _newTopic = value; }
        }

        /// <summary>
        /// Get or set for sCommentDisplayName.
        /// </summary>
        public string CommentDisplayName
        {
            get { return _commentDisplayName; }
            set { _commentDisplayName = value; }
        }

        /// <summary>
        /// Get or set for iUserId.
        /// </summary>
        public long UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Get or set for sMessageText.
        /// </summary>
        public string MessageText
        {
            // MessageText is kept exactly as supplied; nothing here trims, encodes or shortens it.
            get { return _messageText; }
            set { _messageText = value; }
        }

        /// <summary>
        /// Get or set for sTopicTitle.
        /// </summary>
        public string TopicTitle
        {
            get { return _topicTitle; }
            set { _topicTitle = value; }
        }

        /// <summary>
        /// Get or set for dMessageDate.
        /// </summary>
        public DateTime MessageDate
        {
            get { return _messageDate; }
            set { _messageDate = value; }
        }

        /// <summary>
        /// Get or set for sURL.
        /// </summary>
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Get or set for sMessageIPAddress.
        /// </summary>
        public string MessageIPAddress
        {
            get { return _messageIPAddress; }
            set { _messageIPAddress = value; }
        }

        /// <summary>
        /// Get or set for sFileName.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Get or set for sBoardName.
        /// </summary>
        public string BoardName
        {
            get { return _boardName; }
            set { _boardName = value; }
        }

        /// <summary>
        /// Get or set for sForumName.
        /// </summary>
        public string ForumName
        {
            get { return _forumName; }
            // Like the other setters, this stores the value as given, so assigning null replaces
            // the empty-string default with null.
            set { _forumName = value; }
        }
        #endregion

    }
}
