/*
 * Holds the outcome of one item in a multiple-create operation: its asset ID, version and error
 * message, all kept in protected fields that subclasses share.
 */
using System;

namespace Jallavik.ASM.AssetConfig
{
    public class CreateMultipleResult
    {
        protected string _assetid;
        protected string _version;
        protected string _errorMessage;

        /// <summary>
        /// All three fields start as empty strings, not null, so callers can compare or measure
        /// them without a null check.
        /// </summary>
        public CreateMultipleResult()
        {
            _version = "";
            _errorMessage = "";
            _assetid = "";
        }
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public string AssetID
        {
            get { return _assetid; }
            set { _assetid = value; }
        }
    }
}
